using Calnoza.WinForms;
using Galmevo.RMLibrary.Classes;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Notification message to broadcast to all dialogs that tolerances have been updated
    /// </summary>
    public class NotificationTolerancesUpdated : NotificationMessage
    {
    }
}
