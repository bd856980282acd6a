using System.Linq;
using System.IO;
using System;
using System.Collections.Generic;
using System.Text;
using Galmevo.Common.Utilities;

namespace Galmevo.Common.IO
{
    public static class FileSystemUtilities
    {

        /// <summary>
        /// Check if the directory a exists. If not, create it.
        /// </summary>
        /// <param name="path"></param>
        public static void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Checks whether the given path refers to a directory
        /// or not. Returns false if the attributes cannot be read.
        /// </summary>
        /// <param name="path">The path to check.</param>
        public static bool IsDirectory(string path)
        {
            try
            {
                return ((FileHelper.GetAttributes(path)
                    & FileAttributes.Directory)
                    == FileAttributes.Directory);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name. The replacement character must
        /// itself be valid, otherwise the result would still be invalid. Path separators are not
        /// preserved.
        /// </summary>
        public static string MakeFileNameValid(string fileName, char replacementChar)
        {
            var allInvalid = FileHelper.GetInvalidFileNameChars();
            if (allInvalid.Contains(replacementChar))
            {
                throw new ArgumentException("The specified replacementChar value is in the list of invalid characters.",
                                            "replacementChar");
            }
            foreach (var invalidChar in allInvalid)
            {
                fileName = fileName.Replace(invalidChar, replacementChar);
            }

            return fileName;
        }

        /// <summary>
        /// Copy a folder using the System.IO directory classes
        /// </summary>
        /// <param name="source">Folder to be copied</param>
        /// <param name="destination">Where to copy to</param>
        /// <param name="recursive">Copy nested folder</param>
        /// <param name="allowOverwrite">Overwrite files</param>
        public static void CopyFiles(DirectoryInfo source, DirectoryInfo destination, bool recursive,
                                        bool allowOverwrite)
        {
            CopyFiles(source, destination, recursive, allowOverwrite, null);
        }

        /// <summary>
        /// Copy a folder using the System.IO directory classes
        /// </summary>
        /// <param name="source">Folder to be copied</param>
        /// <param name="destination">Where to copy to</param>
        /// <param name="recursive">Copy nested folder</param>
        /// <param name="allowOverwrite">Overwrite files</param>
        /// <param name="searchPattern">An optional search pattern to filter the files to copy</param>
        public static void CopyFiles(DirectoryInfo source, DirectoryInfo destination, bool recursive,
                                        bool allowOverwrite, string searchPattern)
        {
            // Copying a folder onto itself would re-copy files it had just written, so that case
            // returns early. The comparison ignores case, which matches the case-insensitive
            // Windows file system.
            if (source.FullName.ToLower() == destination.FullName.ToLower())
            {
                return;
            }

            // Check if the target directory exists, if not, create it.
            if (Directory.Exists(destination.FullName) == false)
            {
                Directory.CreateDirectory(destination.FullName);
            }

            // Copy each file into it 
            FileInfo[] files;
            if (string.IsNullOrEmpty(searchPattern))
            {
                files = source.GetFiles();
            }
            else
            {
                files = source.GetFiles(searchPattern);
            }

            // The search pattern filters files only. When recursive is true, every subfolder is
            // still visited and created, even if it ends up empty.
            foreach (FileInfo fileToCopy in files)
            {
                // Check if the file exists first so we don't overwrite it
                var newPath = Path.Combine(destination.FullName, fileToCopy.Name);
                // A non-short-circuit OR; the result is the same as ||. An existing file is
                // skipped unless allowOverwrite is true.
                if ((!File.Exists(newPath)) | allowOverwrite)
                {
                    fileToCopy.CopyTo(newPath, true);
                }
            }

            if (recursive)
            {
                // process subdirectories
                foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
                {
                    // CreateSubdirectory is a no-op for a folder that already exists, so copying
                    // into a partly populated target works.
                    DirectoryInfo nextTargetSubDir = destination.CreateSubdirectory(diSourceSubDir.Name);
                    CopyFiles(diSourceSubDir, nextTargetSubDir, true, allowOverwrite, searchPattern);
                }
            }
        }

        /// <summary>
        /// Creates a unique temporary directory, inside the default temp directory, eg /temp/tmp8b3b30
        /// </summary>
        /// <returns></returns>
        public static string CreateTempDirectory()
        {
            // The loop draws random names until one is not already taken. Another process could
            // still create the same name between the check and CreateDirectory.
            string temp;
            do
            {
                temp = Path.Combine(Path.GetTempPath(), FileHelper.GetRandomFileName());
            }
            while (Directory.Exists(temp));
            Directory.CreateDirectory(temp);

            return temp;
        }

        public static string GetShortPath(string path, int maxLength)
        {
            // The buffer is sized generously for the native call. The compacted path is returned
            // only when the call succeeds; otherwise the input path comes back unchanged.
            var sb = new StringBuilder(2 * maxLength + 2);
            if (WinAPI.PathCompactPathEx(sb, path, maxLength, 0))
            {
                return sb.ToString();
            }
            else
            {
                return path;
            }
        }

        /// <summary>
        /// Get the ProgramFiles path, taking into account 32 vs 64 bit builds
        /// </summary>
        public static string ProgramFilesX86Folder
        {
            get
            {
                string sEnvVar = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
                // A 64-bit process, or a 32-bit process on 64-bit Windows (PROCESSOR_ARCHITEW6432
                // is set), reads ProgramFiles(x86). Only 32-bit Windows falls back to
                // ProgramFiles.
                if (IntPtr.Size == 8 || (!String.IsNullOrEmpty(sEnvVar)))
                    return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                else
                    return Environment.GetEnvironmentVariable("ProgramFiles");
            }
        }

        public static List<string> SplitPath(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException();
            }

            char[] charSeparators = new[] { Path.DirectorySeparatorChar };

            if (Path.IsPathRooted(path))
            {
                // Only leading separators are removed. A drive root such as "C:" stays as the
                // first segment, so "C:\a\b" gives ["C:", "a", "b"].
                path = path.TrimStart(charSeparators);
            }

            // Repeated separators produce empty entries. For example, "a\\b" gives ["a", "", "b"].
            return new List<string>(path.Split(charSeparators));
        }

        /// <summary>
        /// Only the ReadOnly attribute is checked; permissions are not. A path that does not exist
        /// reports true, because it has no ReadOnly attribute set.
        /// </summary>
        public static bool IsDirectoryWriteable(string path)
        {
            try
            {
                var di = new DirectoryInfo(path);
                if ((di.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public static bool IsFileWriteable(string path)
        {
            try
            {
                var fi = new FileInfo(path);
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
