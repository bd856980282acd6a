namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// This message is broadcast when horizons have been modified.
    /// Clients can subscribe to this message to be notified.
    /// </summary>
    public class NotifyHorizonsUpdated : Calnoza.WinForms.NotificationMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NotifyHorizonsUpdated()
        {

        }
    }
}
