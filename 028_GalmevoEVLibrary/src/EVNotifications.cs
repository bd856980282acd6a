using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>An error message to show the user (posted, shown by the main window).</summary>
    public class NotificationInformError : NotificationMessage
    {
        public NotificationInformError(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    /// <summary>An entity owner has refreshed its views.</summary>
    public class NotifyOwnerRefreshed : NotificationMessage
    {
        public NotifyOwnerRefreshed(IEntityOwner owner)
        {
            Owner = owner;
        }

        public IEntityOwner Owner { get; }
    }
}
