using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>An error message to show the user (posted, shown by the main window).</summary>
    public class NotificationInformError : NotificationMessage
    {
        public NotificationInformError(string message)
        {
            InformMessage = message;
        }

        public string InformMessage { get; }
    }

    /// <summary>A message from the program's assistant to show the user (shown by the main window).</summary>
    public class NotificationInformDave : NotificationMessage
    {
        public NotificationInformDave(string message)
        {
            InformMessage = message;
        }

        public string InformMessage { get; }
    }

    /// <summary>The blast file has been saved (the main window updates its caption).</summary>
    public class NotificationFileSaved : NotificationMessage
    {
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
