/*
 * Settings page for the server address held by WebServiceConnector.Instance. The test button
 * applies the typed address and shows the result text of a connection attempt. Accepting the page
 * applies the address again and saves the settings.
 */
using System.Windows.Forms;
using Calnoza.WinForms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Settings page of the update server address, with a connection test.
    /// </summary>
    public class ucWebServiceConnector : UserControl, IModuleAppSettingsPage
    {
        private readonly TextBox _Server = new TextBox { Dock = DockStyle.Top };
        private readonly Label _Result = new Label { Dock = DockStyle.Fill };

        public ucWebServiceConnector()
        {
            _Server.Text = WebServiceConnector.Instance.ServerAddress;
            var test = new Button { Text = "Test connection", Dock = DockStyle.Top };
            test.Click += (s, e) =>
            {
                // The test writes the trimmed address to the shared instance at once, not only
                // when the page is accepted.
                WebServiceConnector.Instance.ServerAddress = _Server.Text.Trim();
                WebServiceConnector.TestConnection(out string result);
                _Result.Text = result;
            };
            Controls.Add(_Result);
            Controls.Add(test);
            Controls.Add(_Server);
        }

        public string GetSettingsCaption()
        {
            return "Server";
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            // Trimmed the same way as in the test, so " host " and "host" are stored alike.
            WebServiceConnector.Instance.ServerAddress = _Server.Text.Trim();
            WebServiceConnector.SaveSettings();
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
        }

        public bool ProgramOnly()
        {
            return true;
        }

        public void CopyFromProgramSettings()
        {
        }
    }
}
