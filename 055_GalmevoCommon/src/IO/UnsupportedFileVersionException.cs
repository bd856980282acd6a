using System;

namespace Galmevo.Common.IO
{
    /// <summary>
    /// Thrown when a file was written in a version newer than its reader supports.
    /// </summary>
    public class UnsupportedFileVersionException : Exception
    {
        public UnsupportedFileVersionException(string message)
            : base(message)
        {
        }
    }
}
