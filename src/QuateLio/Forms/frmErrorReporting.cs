/*
 * Builds a fixed-size confirmation dialog in code: a message label filling the window above a
 * strip of buttons. The caller sets the text with SetMessage and reads the ShowDialog result,
 * which is OK for Send and Cancel otherwise.
 */
using System.Windows.Forms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Asks the user whether an error report is sent: shows the warning, OK sends, Cancel does not.
    /// </summary>
    public class frmErrorReporting : Form
    {
        private readonly Label _Message = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };

        public frmErrorReporting()
        {
            Text = "Error reporting";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 160);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "Send", DialogResult = DialogResult.OK };
            // With right-to-left flow the first control added sits rightmost, so Cancel ends up to
            // the right of Send.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_Message);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public void SetMessage(string message)
        {
            _Message.Text = message;
        }
    }
}
