using System;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>
    /// A small window shown while a long job runs on the caller's thread: a status line and a
    /// progress bar the job reports to. Execute shows it; disposing it closes it.
    /// </summary>
    public class frmPopupProgress : Form, IProgressStatusControl
    {
        private readonly Label lblStatus = new Label { Dock = DockStyle.Top, Height = 36 };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Minimum = 0, Maximum = 1000 };

        private frmPopupProgress()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 64);
            Controls.Add(progressBar);
            Controls.Add(lblStatus);
        }

        /// <summary>Shows the window over owner and gives it back for the job to report to.</summary>
        public static frmPopupProgress Execute(IWin32Window owner)
        {
            var form = new frmPopupProgress();
            if (owner is Form ownerForm)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new System.Drawing.Point(ownerForm.Left + (ownerForm.Width - form.Width) / 2,
                                                         ownerForm.Top + (ownerForm.Height - form.Height) / 2);
            }
            form.Show(owner);
            form.Refresh();
            return form;
        }

        /// <summary>Sets the bar to progress, 0.0 to 1.0.</summary>
        public void SetProgress(double progress)
        {
            progressBar.Value = (int)Math.Round(Math.Max(0.0, Math.Min(1.0, progress)) * progressBar.Maximum);
            Refresh();
        }

        public void SetStatus(string status)
        {
            lblStatus.Text = status;
            Refresh();
        }

        public void SetCoordinates(double x, double y, double z)
        {
        }

        public string GetStatus()
        {
            return lblStatus.Text;
        }
    }
}
