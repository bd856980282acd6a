/*
 * Serializable exception type with the three standard constructors, each passing its arguments to
 * the base Exception.
 */
using System;

namespace Galmevo.CommonDesign
{
    [Serializable]
    public class InternalError : Exception
    {
        public InternalError()
        {
        }

        public InternalError(string message)
            : base(message)
        {
        }

        public InternalError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}
