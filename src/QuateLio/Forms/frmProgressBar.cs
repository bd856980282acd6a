/*
 * Shows one progress bar in a small tool window kept off the taskbar. The caller chooses a
 * percentage bar or a marquee through IsProgress and pushes values through Progress.
 */
using System.Windows.Forms;

namespace QuateLio.Forms
{
    /// <summary>
    /// Small window showing the progress (0 to 100) of a long job, or a marquee when IsProgress is false.
    /// </summary>
    public partial class frmProgressBar : Form
    {
        private readonly ProgressBar _Bar = new ProgressBar { Dock = DockStyle.Fill, Minimum = 0, Maximum = 100 };

        public frmProgressBar()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(300, 24);
            ShowInTaskbar = false;
            Controls.Add(_Bar);
        }

        public bool IsProgress
        {
            get { return _Bar.Style != ProgressBarStyle.Marquee; }
            set { _Bar.Style = value ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee; }
        }

        public int Progress
        {
            get { return _Bar.Value; }
            set
            {
                // Out-of-range values are clamped instead of throwing, so 150 becomes 100 and -5
                // becomes 0.
                _Bar.Value = System.Math.Max(_Bar.Minimum, System.Math.Min(_Bar.Maximum, value));
                // Pumps pending window messages so the bar repaints while the caller's job keeps
                // the UI thread busy.
                Application.DoEvents();
            }
        }
    }
}
