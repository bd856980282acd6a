using System.Windows.Forms;
using Calnoza.Utils.IO;

namespace QuateLio.Forms
{
    /// <summary>
    /// Lets the user pick the language at first start; the choice is stored as the culture
    /// preference that LocalizationMgr.SetLanguage reads.
    /// </summary>
    public class frmPickCultureDlg : Form
    {
        private readonly ListBox _Languages = new ListBox { Dock = DockStyle.Fill };

        public frmPickCultureDlg(string applicationName)
        {
            Text = applicationName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(300, 260);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            _Languages.Items.AddRange(LocalizationMgr.ListOfLanguages);
            int current = System.Array.IndexOf(LocalizationMgr.ListOfCultures,
                PreferenceMgr.UserData.asString(LocalizationMgr.PREF_NODENAME + "/" + LocalizationMgr.PREF_CULTURE, LocalizationMgr.DEFAULT_CULTURE));
            _Languages.SelectedIndex = current >= 0 ? current : (_Languages.Items.Count > 0 ? 0 : -1);
            Controls.Add(_Languages);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>
        /// Shows the dialog; on OK the picked culture is saved. Returns true when one was picked.
        /// </summary>
        public static bool Execute(IWin32Window owner, string applicationName)
        {
            using (var dlg = new frmPickCultureDlg(applicationName))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK || dlg._Languages.SelectedIndex < 0)
                    return false;
                PreferenceMgr.UserData.SetValue(LocalizationMgr.PREF_NODENAME + "/" + LocalizationMgr.PREF_CULTURE,
                    LocalizationMgr.ListOfCultures[dlg._Languages.SelectedIndex]);
                return true;
            }
        }
    }
}
