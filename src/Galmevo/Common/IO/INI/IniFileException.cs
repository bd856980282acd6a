/*
 * Exception subclass whose constructors pass a message, and optionally an inner cause, straight to
 * the base Exception.
 */
using System;

namespace Galmevo.Common.IO.INI
{
    public class IniFileException : Exception
    {
        #region Constructors (2) 

        public IniFileException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// The cause becomes InnerException, keeping its stack trace.
        /// </summary>
        public IniFileException(string message, Exception ex)
            : base(message, ex)
        {
        }

        #endregion Constructors
    }
}
