// Stand-in for Rebex ZIP (licensed, not served): one entry of an archive.
using System.IO;

namespace Rebex.IO.Compression
{
    public class ZipItem
    {
        private readonly System.IO.Compression.ZipArchiveEntry _Entry;

        internal ZipItem(System.IO.Compression.ZipArchiveEntry entry)
        {
            _Entry = entry;
        }

        /// <summary>The entry's path in the archive.</summary>
        public string Path => _Entry.FullName;

        public long Length => _Entry.Length;

        /// <summary>A stream of the entry's (decompressed) contents.</summary>
        public Stream Open()
        {
            return _Entry.Open();
        }
    }
}
