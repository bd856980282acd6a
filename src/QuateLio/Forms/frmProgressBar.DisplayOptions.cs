using System.Windows.Forms;

namespace QuateLio.Forms
{
    public partial class frmProgressBar
    {
        private Label _MarqueeLabel;

        /// <summary>
        /// Whether the window offers to cancel the job: shows the close box when true.
        /// </summary>
        public bool CanCancel
        {
            get { return ControlBox; }
            set { ControlBox = value; }
        }

        /// <summary>
        /// Window title.
        /// </summary>
        public string FormCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Marquee style (no known end) instead of a percentage.
        /// </summary>
        public bool IsMarquee
        {
            get { return !IsProgress; }
            set { IsProgress = !value; }
        }

        /// <summary>
        /// Text shown above the bar.
        /// </summary>
        public string MarqueeText
        {
            get { return _MarqueeLabel == null ? string.Empty : _MarqueeLabel.Text; }
            set
            {
                if (_MarqueeLabel == null)
                {
                    _MarqueeLabel = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
                    Controls.Add(_MarqueeLabel);
                    ClientSize = new System.Drawing.Size(ClientSize.Width, 24 + _MarqueeLabel.Height);
                }
                _MarqueeLabel.Text = value;
            }
        }

        /// <summary>
        /// Whether the text line above the bar is shown.
        /// </summary>
        public bool ShowExtra
        {
            get { return _MarqueeLabel != null && _MarqueeLabel.Visible; }
            set
            {
                if (value && _MarqueeLabel == null) MarqueeText = string.Empty;
                if (_MarqueeLabel != null) _MarqueeLabel.Visible = value;
            }
        }
    }
}
