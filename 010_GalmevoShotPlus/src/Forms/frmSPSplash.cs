/*
 * The startup code pushes progress text to this splash window through SetStatus; its only content
 * is a title and one status line.
 */
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.ShotPlus.Forms
{
    /// <summary>The window shown while the program starts: its name and the step it is at.</summary>
    public class frmSPSplash : SplashForm
    {
        private LabelControl labelTitle;
        private LabelControl labelStatus;

        public frmSPSplash()
        {
            InitializeComponent();
        }

        /// <summary>Shows the step the start is at; may be called from another thread.</summary>
        public override void SetStatus(string message)
        {
            if (InvokeRequired)
            {
                // Queues the call onto the UI thread without waiting, so a worker thread is not
                // blocked by the splash.
                BeginInvoke(new MethodInvoker(() => SetStatus(message)));
                return;
            }
            // A null message shows as an empty line.
            labelStatus.Text = message ?? "";
            // Repaints immediately instead of waiting for the next paint message.
            labelStatus.Refresh();
        }

        private void InitializeComponent()
        {
            this.labelTitle = new LabelControl();
            this.labelStatus = new LabelControl();
            this.SuspendLayout();
            // labelTitle
            this.labelTitle.Appearance.Font = new Font("Tahoma", 20F, FontStyle.Bold);
            this.labelTitle.Location = new Point(24, 40);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Text = "SHOTPlus";
            // labelStatus
            this.labelStatus.Location = new Point(24, 250);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Text = "";
            // frmSPSplash
            this.ClientSize = new Size(480, 290);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmSPSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SHOTPlus";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
