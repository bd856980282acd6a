/*
 * A NotificationMessage subtype carrying no data; only its type identifies it.
 */
using Calnoza.WinForms;

namespace Galmevo.RMLibrary
{
    public class RMLibrarySettingsChange : NotificationMessage
    {
        #region Constructors

        public RMLibrarySettingsChange()
        {
        }

        #endregion
    }
}
