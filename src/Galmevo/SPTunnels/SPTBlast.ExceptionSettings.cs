using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>
        /// Opens the tunnel settings page, which holds the exception view thresholds; true when
        /// the user accepted changes.
        /// </summary>
        public bool EditExceptionsSettings()
        {
            return AppSettingsMgr.EditDataCaption(strResources.stExceptionView, SPTUserSettings.OPTION_PAGE_TUNNELSETTINGS, UserSettings) == DialogResult.OK;
        }
    }
}
