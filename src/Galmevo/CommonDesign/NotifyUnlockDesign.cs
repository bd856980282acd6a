using QuateLio;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign
{
    // Product lengths updated scan trigger,
    public class NotifyProductLengthsUpdate : NotificationMessage
    {
        /// <summary>
        /// Carries no data; the message type alone is the signal.
        /// </summary>
        public NotifyProductLengthsUpdate()
        {
            
        }
    }

    // Unlocking a design which was locked to lock new editings
    public class NotifyUnlockDesign : NotificationMessage
    {
        /// <summary>
        /// Carries no data; receiving the message is the signal to unlock.
        /// </summary>
        public NotifyUnlockDesign()
        {
        }
    }
}
