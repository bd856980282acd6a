using System;

namespace Galmevo.Common.IO
{
    /// <summary>
    /// Thrown when a file read does not have the layout its reader expects.
    /// </summary>
    public class InvalidFileFormatException : Exception
    {
        public InvalidFileFormatException(string message)
            : base(message)
        {
        }
    }
}
