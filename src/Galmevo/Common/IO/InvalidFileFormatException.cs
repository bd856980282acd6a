using System;

namespace Galmevo.Common.IO
{
    /// <summary>
    /// Thrown when a file being read does not have the expected layout or content.
    /// </summary>
    public class InvalidFileFormatException : Exception
    {
        public InvalidFileFormatException(string message)
            : base(message)
        {
        }
    }
}
