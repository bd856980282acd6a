using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.ShotPlus.Forms
{
    /// <summary>
    /// The beta and customer experience agreement, asked for once: once accepted it is not shown
    /// again; declining it ends the program.
    /// </summary>
    public class frmEULA : XtraForm
    {
        private const string ACCEPTED_KEY = "General/EULAAccepted";

        public frmEULA()
        {
            Text = "Licence Agreement";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 170);
            var text = new Label
            {
                Text = "This program collects anonymous usage information to improve the product. Please accept the licence agreement and the customer experience programme to continue.",
                Location = new Point(12, 12),
                Size = new Size(436, 100)
            };
            var accept = new Button { Text = "Accept", Location = new Point(276, 130), Width = 80, DialogResult = DialogResult.OK };
            var decline = new Button { Text = "Decline", Location = new Point(368, 130), Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { text, accept, decline });
            AcceptButton = accept;
            CancelButton = decline;
        }

        /// <summary>True when the agreement is, or has been, accepted; the answer is kept in the user data.</summary>
        public static bool Execute(IWin32Window owner)
        {
            if (AppUtils.UserData.asBool(ACCEPTED_KEY, false))
                return true;
            using (var dlg = new frmEULA())
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
            }
            AppUtils.UserData.SetValue(ACCEPTED_KEY, true);
            AppUtils.SavePreferences();
            return true;
        }
    }
}
