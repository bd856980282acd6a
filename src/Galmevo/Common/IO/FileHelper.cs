using System.IO;

namespace Galmevo.Common.IO
{
    /// <summary>
    /// File system calls the common code makes, in one place.
    /// </summary>
    public static class FileHelper
    {
        public static FileAttributes GetAttributes(string path)
        {
            return File.GetAttributes(path);
        }

        public static char[] GetInvalidFileNameChars()
        {
            return Path.GetInvalidFileNameChars();
        }

        public static string GetRandomFileName()
        {
            return Path.GetRandomFileName();
        }

        /// <summary>
        /// Creates an empty file with a unique name in the temp folder and returns its path.
        /// </summary>
        public static string GetTempFileName()
        {
            return Path.GetTempFileName();
        }

        public static string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
