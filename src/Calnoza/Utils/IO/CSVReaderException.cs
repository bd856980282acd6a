/*
 * Exception that carries only a message and derives from ApplicationException.
 */
namespace Calnoza.Utils.IO
{
    using System;

    public class CSVReaderException : System.ApplicationException
    {
        public CSVReaderException(string message) : base(message) { }
    }
}
