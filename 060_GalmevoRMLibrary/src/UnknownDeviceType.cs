/*
 * Declares a serializable exception that adds no state beyond the message and inner exception of
 * System.Exception.
 */
namespace Galmevo.RMLibrary
{
    [System.Serializable]
    public class UnknownDeviceType : System.Exception
    {
        public UnknownDeviceType() { }
        public UnknownDeviceType(string message) : base(message) { }
        /// <summary>
        /// Passes both arguments to the base class, so the original failure stays reachable as
        /// InnerException.
        /// </summary>
        public UnknownDeviceType(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
