// Stand-in for Rebex ZIP (licensed, not served): a zip archive file, over System.IO.Compression.
using System;
using System.IO;
using System.Linq;

namespace Rebex.IO.Compression
{
    public class ZipArchive : IDisposable
    {
        private readonly System.IO.Compression.ZipArchive _Archive;

        public ZipArchive(string archivePath, ArchiveOpenMode openMode, ArchiveAccessMode accessMode)
        {
            FileMode fileMode = openMode == ArchiveOpenMode.Open ? FileMode.Open
                : openMode == ArchiveOpenMode.OpenOrCreate ? FileMode.OpenOrCreate
                : openMode == ArchiveOpenMode.Create ? FileMode.Create : FileMode.CreateNew;
            var mode = accessMode == ArchiveAccessMode.Read ? System.IO.Compression.ZipArchiveMode.Read
                : accessMode == ArchiveAccessMode.Write && openMode != ArchiveOpenMode.Open ? System.IO.Compression.ZipArchiveMode.Create
                : System.IO.Compression.ZipArchiveMode.Update;
            FileAccess access = accessMode == ArchiveAccessMode.Read ? FileAccess.Read : FileAccess.ReadWrite;
            _Archive = new System.IO.Compression.ZipArchive(new FileStream(archivePath, fileMode, access), mode, false);
        }

        /// <summary>The entry at the path ("\" or "/" separated, a leading one ignored, case ignored); null when there is none.</summary>
        public ZipItem GetItem(string path)
        {
            string wanted = path.Replace('\\', '/').TrimStart('/');
            var entry = _Archive.Entries.FirstOrDefault(e => string.Equals(e.FullName.Replace('\\', '/').TrimStart('/'), wanted, StringComparison.OrdinalIgnoreCase));
            return entry == null ? null : new ZipItem(entry);
        }

        public void Dispose()
        {
            _Archive.Dispose();
        }
    }
}
