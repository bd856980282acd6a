using System;

namespace Galmevo.Common.IO
{
    /// <summary>
    /// Thrown when a file is of a version this program cannot read.
    /// </summary>
    public class UnsupportedFileVersionException : Exception
    {
        public UnsupportedFileVersionException(string message)
            : base(message)
        {
        }
    }
}
