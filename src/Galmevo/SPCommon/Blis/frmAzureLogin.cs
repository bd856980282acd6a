using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>Shows the identity provider's sign-out page in a browser window.</summary>
    public class frmAzureLogin : XtraForm
    {
        private readonly WebBrowser _Browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };

        private frmAzureLogin(string url)
        {
            Text = "Sign out";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 520);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_Browser);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            if (!string.IsNullOrEmpty(url))
                _Browser.Navigate(new Uri(url));
        }

        /// <summary>Opens the sign-out page; true when the user confirms with OK.</summary>
        public static bool ExecuteLogout(IWin32Window owner, string logoutUrl)
        {
            using (var frm = new frmAzureLogin(logoutUrl))
                return frm.ShowDialog(owner) == DialogResult.OK;
        }
    }
}
