/*
 * Builds a fixed-size modal message window that holds only a label filling the form and an OK
 * button.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>Tells the user why a blast can't be sent for vibration modelling.</summary>
    public class frmVibValidate : XtraForm
    {
        /// <summary>
        /// The label is a public field, so its text can be set from outside the form.
        /// </summary>
        public readonly Label labelErrorMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };

        public frmVibValidate()
        {
            Text = "Blast Validation";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 180);
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The label is added before the bottom-docked button, so docking places the button
            // first and the label fills the rest.
            Controls.Add(labelErrorMessage);
            Controls.Add(btnOK);
            AcceptButton = CancelButton = btnOK;
        }
    }
}
