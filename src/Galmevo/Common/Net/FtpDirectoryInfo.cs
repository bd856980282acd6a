/*
 * Represents a directory entry from an FTP listing and holds its child entries. Add appends a
 * child and sets that child's Directory back to this entry, which FullName then walks to build
 * paths.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.Common.Net
{
    public class FtpDirectoryInfo : FtpFileInfo
    {
        private List<FtpFileInfo> files;

        internal FtpDirectoryInfo()
        {
            files = new List<FtpFileInfo>();
        }

        public override bool IsDirectory
        {
            get { return true; }
        }

        public IList<FtpFileInfo> Files
        {
            // Returns a read-only view, so children can only be added through Add.
            get { return files.AsReadOnly(); }
        }

        internal void Add(FtpFileInfo file)
        {
            files.Add(file);
            file.Directory = this;
        }

        public override string ToString()
        {
            return String.Format("{0}            {1:yyyy MMM dd HH:mm} {2}",
                Access, LastModified, Name);
        }
    }
}
