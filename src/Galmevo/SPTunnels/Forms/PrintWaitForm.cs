using System.Windows.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Shown while a report prints; its Cancel button sets cancelPressed, which the print
    /// thread and the editor's wait loop read.
    /// </summary>
    public class PrintWaitForm : Form
    {
        public static volatile bool cancelPressed;

        public bool usingFastReport;

        public PrintWaitForm()
        {
            Text = "Printing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 70);
            ShowInTaskbar = false;
            Button btnCancel = new Button { Text = "Cancel", Left = 90, Top = 20 };
            btnCancel.Click += (s, e) => cancelPressed = true;
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
        }
    }
}
