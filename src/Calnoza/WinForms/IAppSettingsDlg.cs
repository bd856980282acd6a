using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>
    /// Interface to manage application settings dialog.
    /// </summary>
    public interface IAppSettingsDlg
    {
        /// <summary>
        /// Add another application module.
        /// </summary>
        void AddPage(IModuleAppSettingsPage page);
        /// <summary>
        /// Show the dialog box.
        /// </summary>
        /// <returns></returns>
        DialogResult ShowDialog();
        /// <summary>
        /// If only a single app setting is available don't show the page list box and instead bring up the module settings directly.
        /// </summary>
        bool ShowSinglePage { get; set; }
        /// <summary>
        /// If true will expose the restore default settings button. If this setting is false, the Setting dialog box won't show this button. 
        /// </summary>
        bool ShowRestoreDefaults { get; set; }
    }
}
