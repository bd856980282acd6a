using System;

namespace Galmevo.SPTunnels.Imports.DXF
{
    /// <summary>
    /// Thrown by the DXF reader when the file does not follow the DXF structure (a bad number,
    /// an unexpected end of file).
    /// </summary>
    public class EDXFIOerror : Exception
    {
        public EDXFIOerror(string message) : base(message)
        {
        }
    }
}
