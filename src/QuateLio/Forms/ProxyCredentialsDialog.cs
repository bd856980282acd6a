/*
 * Shows a ProxyCredentials object in stacked controls and writes the edits back into that same
 * object when OK is clicked. The Credentials setter fills the controls and Apply copies them back.
 * Closing the dialog any other way leaves the object as it was.
 */
using System.Windows.Forms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Edits the proxy host, port and credentials of a ProxyCredentials; OK writes them back.
    /// </summary>
    public class ProxyCredentialsDialog : Form
    {
        private readonly ComboBox _Type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox _Host = new TextBox { Dock = DockStyle.Top };
        private readonly NumericUpDown _Port = new NumericUpDown { Maximum = 65535, Dock = DockStyle.Top };
        private readonly TextBox _User = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox _Password = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
        private ProxyCredentials _Credentials;

        public ProxyCredentialsDialog()
        {
            Text = "Proxy settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 200);
            _Type.Items.AddRange(new object[] { ProxyCredentialType.AutoRemoteProxy, ProxyCredentialType.RemoteProxyNetworkCredentials, ProxyCredentialType.RemoteProxyNewCredentials, ProxyCredentialType.NoRemoteProxy });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Apply runs on the click, and the button's DialogResult then closes the dialog with
            // OK.
            ok.Click += (s, e) => Apply();
            // Top-docked controls are added in reverse, so they display in the order Type, Host,
            // Port, User, Password.
            Controls.Add(_Password);
            Controls.Add(_User);
            Controls.Add(_Port);
            Controls.Add(_Host);
            Controls.Add(_Type);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public ProxyCredentials Credentials
        {
            get { return _Credentials; }
            set
            {
                // The value must not be null, since its properties are read straight away.
                _Credentials = value;
                _Type.SelectedItem = value.ProxyAccessType;
                _Host.Text = value.ProxyHost;
                // The port is clamped into 0..65535 because NumericUpDown rejects values outside
                // its range: −1 becomes 0 and 70000 becomes 65535.
                _Port.Value = System.Math.Max(0, System.Math.Min(65535, value.ProxyPort));
                _User.Text = value.ProxyUser;
                _Password.Text = value.ProxyPassword;
            }
        }

        private void Apply()
        {
            if (_Credentials == null)
                return;
            // With no selection, the access type is left as it was.
            if (_Type.SelectedItem != null)
                _Credentials.ProxyAccessType = (ProxyCredentialType)_Type.SelectedItem;
            // Only the host is trimmed; user name and password are kept exactly as typed.
            _Credentials.ProxyHost = _Host.Text.Trim();
            _Credentials.ProxyPort = (int)_Port.Value;
            _Credentials.ProxyUser = _User.Text;
            _Credentials.ProxyPassword = _Password.Text;
        }
    }
}
