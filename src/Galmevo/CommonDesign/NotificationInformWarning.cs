using Calnoza.WinForms;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// A warning posted for the main window to show to the user; InformMessage is the text shown.
    /// </summary>
    public class NotificationInformWarning : NotificationMessage
    {
        public NotificationInformWarning(string informMessage)
        {
            InformMessage = informMessage;
        }

        public string InformMessage { get; private set; }
    }
}
