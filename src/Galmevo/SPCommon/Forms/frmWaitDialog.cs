/*
 * Supplies the wait form that a DevExpress splash screen manager shows during a long task. The
 * manager passes its texts through the SetCaption and SetDescription overrides, and each puts the
 * text straight into its label. The marquee bar moves without any progress value.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The "please wait" form that a SplashScreenManager shows while a long task runs: a caption,
    /// a description and a running progress bar.
    /// </summary>
    public class frmWaitDialog : WaitForm
    {
        private readonly Label _Caption = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label _Description = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly ProgressBar _Progress = new ProgressBar { Dock = DockStyle.Bottom, Height = 16, Style = ProgressBarStyle.Marquee };

        public frmWaitDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 72);
            Padding = new Padding(8);
            _Caption.Text = "Please Wait";
            _Description.Text = "Loading ...";
            // Top-docked controls stack in reverse order of adding, so adding the description
            // before the caption places the caption above it; the bar docks at the bottom.
            Controls.Add(_Description);
            Controls.Add(_Caption);
            Controls.Add(_Progress);
        }

        public override void SetCaption(string caption)
        {
            // The base call runs first, then the bold label takes the same text.
            base.SetCaption(caption);
            _Caption.Text = caption;
        }

        public override void SetDescription(string description)
        {
            _Description.Text = description;
        }
    }
}
