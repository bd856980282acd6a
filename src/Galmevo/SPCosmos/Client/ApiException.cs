using System;

namespace Galmevo.SPCosmos.Client
{
    /// <summary>
    /// A failed API call: the HTTP status (or 0 when no answer came) and the body the server sent.
    /// </summary>
    public class ApiException : Exception
    {
        public int ErrorCode { get; set; }

        public string ErrorContent { get; private set; }

        public ApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public ApiException(int errorCode, string message, string errorContent) : base(message)
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }
    }
}
