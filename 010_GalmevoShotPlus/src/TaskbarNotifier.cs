/*
 * Shows a borderless, always-on-top pop-up that fades in, stays, then fades out, driven by one 20
 * ms timer. Show sets the text and timings, places the window and starts the timer. Each tick
 * measures the time since the current phase began, sets Opacity from it, and moves Appearing to
 * Visible to Disappearing, then hides the window. Any hide stops the timer and returns the state
 * to Hidden. SetBackgroundBitmap and SetCloseBitmap should come before Show, as they set the size
 * and the close mark the paint and click handling use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// A small window that fades in above the bottom-right corner of the main window, shows a title
    /// and a message on its background image for a while, then fades out. A click on its close mark
    /// hides it at once.
    /// </summary>
    public class TaskbarNotifier : Form
    {
        private enum NotifierState { Hidden, Appearing, Visible, Disappearing }

        private readonly Timer _Timer = new Timer();
        private NotifierState _State = NotifierState.Hidden;
        private Image _Background;
        private Color? _TransparencyColor;
        private Color _CloseColor;
        private Rectangle _CloseRectangle = Rectangle.Empty;
        private string _Title = "";
        private string _Content = "";
        /// <summary>
        /// Milliseconds for the fade-in, the stay and the fade-out; Show sets all three.
        /// </summary>
        private int _TimeToShow, _TimeToStay, _TimeToHide;
        /// <summary>
        /// When the current phase began; each phase's elapsed time is measured from it.
        /// </summary>
        private DateTime _StateStart;

        public Rectangle TitleRectangle { get; set; }
        public Rectangle ContentRectangle { get; set; }
        public bool CloseClickable { get; set; }

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            DoubleBuffered = true;
            Size = new Size(320, 130);
            BackColor = SystemColors.Info;
            _Timer.Interval = 20;
            _Timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// The pop-up appears without taking the focus from the window the user is working in.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        /// <summary>Sets the image drawn behind the text; the window takes its size. A null image keeps a plain window.</summary>
        public void SetBackgroundBitmap(Image image, Color? transparencyColor)
        {
            _Background = image;
            _TransparencyColor = transparencyColor;
            if (image != null)
                Size = image.Size;
            if (transparencyColor.HasValue)
                TransparencyKey = transparencyColor.Value;
        }

        /// <summary>Places the close mark (a 12 x 12 cross) with its top-left corner at position; transparencyColor is kept off its colour.</summary>
        public void SetCloseBitmap(Color transparencyColor, Point position)
        {
            // The mark is black unless the transparency colour is black, when it is dim grey, so
            // the mark itself never turns see-through.
            _CloseColor = transparencyColor.ToArgb() == Color.Black.ToArgb() ? Color.DimGray : Color.Black;
            _CloseRectangle = new Rectangle(position, new Size(12, 12));
        }

        /// <summary>
        /// Shows title and content: fades in over timeToShow ms, stays timeToStay ms and fades out
        /// over timeToHide ms. The window's bottom-right corner is put at anchor.
        /// </summary>
        public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide, Point anchor)
        {
            _Title = title ?? "";
            _Content = content ?? "";
            // The fade times are at least 1 ms, so the divisions in Timer_Tick are never by zero;
            // a stay of 0 leaves Visible on the next tick.
            _TimeToShow = Math.Max(timeToShow, 1);
            _TimeToStay = Math.Max(timeToStay, 0);
            _TimeToHide = Math.Max(timeToHide, 1);
            // The anchor is the bottom-right corner: a 320 x 130 window at anchor (1000, 700) gets
            // its top-left at (680, 570).
            Location = new Point(anchor.X - Width, anchor.Y - Height);
            Opacity = 0;
            _State = NotifierState.Appearing;
            _StateStart = DateTime.Now;
            Invalidate();
            Show();
            _Timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            double elapsed = (DateTime.Now - _StateStart).TotalMilliseconds;
            switch (_State)
            {
                case NotifierState.Appearing:
                    // Opacity grows linearly: with timeToShow 500, a tick 250 ms in gives 0.5, and
                    // it is capped at 1.
                    Opacity = Math.Min(1.0, elapsed / _TimeToShow);
                    if (elapsed >= _TimeToShow)
                        NextState(NotifierState.Visible);
                    break;
                case NotifierState.Visible:
                    if (elapsed >= _TimeToStay)
                        NextState(NotifierState.Disappearing);
                    break;
                case NotifierState.Disappearing:
                    // With timeToHide 400, a tick 100 ms into the fade-out gives 0.75, down to 0.
                    Opacity = Math.Max(0.0, 1.0 - elapsed / _TimeToHide);
                    if (elapsed >= _TimeToHide)
                        Hide();
                    break;
            }
        }

        private void NextState(NotifierState state)
        {
            _State = state;
            // Restarting the clock makes the next phase count its own time from zero.
            _StateStart = DateTime.Now;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Every path that hides the window (end of fade, close mark, caller) ends here, so the
            // timer stops and Hidden has no case in Timer_Tick.
            if (!Visible)
            {
                _Timer.Stop();
                _State = NotifierState.Hidden;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A click only closes when clicking is allowed and SetCloseBitmap has placed the mark;
            // the mark's rectangle is empty before that.
            if (CloseClickable && _CloseRectangle.Contains(e.Location))
                Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            if (_Background != null)
                g.DrawImage(_Background, 0, 0, Width, Height);
            else
                g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            if (!_CloseRectangle.IsEmpty)
            {
                using (var pen = new Pen(_CloseColor, 2))
                {
                    g.DrawLine(pen, _CloseRectangle.Left, _CloseRectangle.Top, _CloseRectangle.Right, _CloseRectangle.Bottom);
                    g.DrawLine(pen, _CloseRectangle.Right, _CloseRectangle.Top, _CloseRectangle.Left, _CloseRectangle.Bottom);
                }
            }
            using (var bold = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(g, _Title, bold, TitleRectangle, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(g, _Content, Font, ContentRectangle, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
