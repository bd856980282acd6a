/*
 * Shows a small modal message that the job was submitted, with the job ID in a read-only box so it
 * can be selected and copied. Execute creates, shows and disposes the form in one call.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>Tells the user the vibration modelling job was sent, with the job ID to look it up by.</summary>
    public class frmJobStatus : XtraForm
    {
        private frmJobStatus(Guid jobId)
        {
            Text = "Job Status";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(380, 110);
            var lblStatus = new Label { Text = "The job was submitted.", Dock = DockStyle.Top, Height = 28, Padding = new Padding(8, 8, 8, 0) };
            // Guid.Empty shows an empty box instead of a formatted ID.
            var txtJobID = new TextBox { ReadOnly = true, Text = jobId == Guid.Empty ? "" : jobId.ToString(), Dock = DockStyle.Top };
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docking is laid out from the last-added control back to the first. The bottom button
            // is placed first, then the label at the top, then the ID box just below the label.
            Controls.Add(txtJobID);
            Controls.Add(lblStatus);
            Controls.Add(btnOK);
            // The OK button answers both Enter and Esc.
            AcceptButton = CancelButton = btnOK;
        }

        public static void Execute(IWin32Window owner, Guid jobId)
        {
            using (var dlg = new frmJobStatus(jobId))
                dlg.ShowDialog(owner);
        }
    }
}
