/*
 * Derives a notification from NotificationMessage without adding behaviour; its constructor is
 * empty.
 */
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    public class NotificationUpdateGeology : NotificationMessage
    {
        public NotificationUpdateGeology()
        {
        }
    }
}
