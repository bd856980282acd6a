using System;

namespace Galmevo.SPCommon.Imports.DXF
{
    /// <summary>
    /// Raised by the DXF reader when the file does not follow the DXF group code/value structure
    /// (end of file inside a group, a non-numeric group code, a value that is no number).
    /// </summary>
    public class EDXFIOerror : Exception
    {
        public EDXFIOerror(string message) : base(message)
        {
        }
    }
}
