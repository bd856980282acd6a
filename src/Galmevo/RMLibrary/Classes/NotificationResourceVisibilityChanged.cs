/*
 * Adds nothing to NotificationMessage; only its type identifies the notification.
 */
using Calnoza.WinForms;

namespace Galmevo.RMLibrary.Classes
{
    public class NotificationResourceVisibilityChanged : NotificationMessage
    {
    }
}
