using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The blast's design data: the settings pages of its design data (initiation, loading, hole
    /// types, hole tolerances), edited in the settings dialog over that data alone.
    /// </summary>
    public static class frmDesignData
    {
        /// <summary>Returns true when the user closes the dialog with OK and the pages have written their values back.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast)
        {
            return AppSettingsMgr.EditDataCaption(StrResources.stDesign, "", blast.SPDesignData) == DialogResult.OK;
        }
    }
}
