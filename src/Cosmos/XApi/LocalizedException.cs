using System;

namespace Cosmos.XApi
{
    /// <summary>
    /// An error whose message (in the invariant language, for the log) comes with a text meant
    /// for the user in the current language.
    /// </summary>
    public class LocalizedException : Exception
    {
        public LocalizedException(string message, string localizedMessage) : base(message)
        {
            LocalizedMessage = localizedMessage;
        }

        public string LocalizedMessage { get; }
    }
}
