namespace Calnoza.WinForms
{
    /// <summary>
    /// Interface to be implemented by notifiable user forms.
    /// </summary>
    public interface INotifyObserver
    {
        /// <summary>
        /// Callback to receive a message.
        /// </summary>
        /// <param name="anObject"></param>
        void Notification(NotificationMessage anObject);
    }
}
