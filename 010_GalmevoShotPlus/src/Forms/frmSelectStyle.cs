/*
 * Lists a fixed set of skin names in a drop-down. When the user confirms a choice, it switches the
 * given DefaultLookAndFeel to that skin and saves the name under General/SkinName in the user
 * data. Nothing changes on Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Lets the user pick the program's skin; the choice is applied to the default look and feel and
    /// kept in the user data.
    /// </summary>
    public class frmSelectStyle : XtraForm
    {
        /// <summary>
        /// These names go unchanged into SkinName. The drop-down-list style means only these can be
        /// picked.
        /// </summary>
        private static readonly string[] SKINS = { "Office 2016 Colorful", "Office 2016 Dark", "Office 2016 Black", "Office 2019 Colorful", "The Bezier", "Basic" };
        private readonly ComboBox _Skins = new ComboBox { Location = new Point(12, 12), Width = 236, DropDownStyle = ComboBoxStyle.DropDownList };

        public frmSelectStyle()
        {
            Text = "Select Style";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 80);
            _Skins.Items.AddRange(SKINS);
            var ok = new Button { Text = "OK", Location = new Point(80, 46), Width = 80, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(168, 46), Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _Skins, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, DefaultLookAndFeel lookAndFeel)
        {
            using (var dlg = new frmSelectStyle())
            {
                // Preselects the current skin. If that name is not in SKINS, nothing is selected.
                dlg._Skins.SelectedItem = lookAndFeel.LookAndFeel.SkinName;
                // Returns without changes on Cancel, or on OK with nothing selected.
                if (dlg.ShowDialog(owner) != DialogResult.OK || dlg._Skins.SelectedItem == null)
                    return;
                // The style is set to Skin first so the skin name takes effect whatever style was
                // active.
                lookAndFeel.LookAndFeel.Style = LookAndFeelStyle.Skin;
                lookAndFeel.LookAndFeel.SkinName = (string)dlg._Skins.SelectedItem;
                // Saved after applying, so the stored value (e.g. "Office 2016 Dark") is the skin
                // now in use.
                AppUtils.UserData.SetValue("General/SkinName", lookAndFeel.LookAndFeel.SkinName);
            }
        }
    }
}
