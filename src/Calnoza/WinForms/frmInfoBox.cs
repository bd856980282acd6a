using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>
    /// A small borderless box of text lines shown beside the mouse (hints about the object under
    /// it). The lines are filled before it is shown; it does not take the focus.
    /// </summary>
    public class frmInfoBox : Form
    {
        private readonly Label _Label = new Label();

        public frmInfoBox()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            _Label.Location = new Point(3, 3);
            Controls.Add(_Label);
        }

        /// <summary>The lines shown, one a row.</summary>
        public List<string> Lines { get; } = new List<string>();

        protected override bool ShowWithoutActivation => true;

        /// <summary>Places the box just below and right of a screen point (its callers pass the cursor's).</summary>
        public void SetLocation(Control control, Point position)
        {
            Location = new Point(position.X + 12, position.Y + 16);
        }

        /// <summary>Wraps lines longer than half the cursor's screen and keeps the box inside its working area.</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            Rectangle area = Screen.FromPoint(Cursor.Position).WorkingArea;
            _Label.Text = string.Join("\n", Lines);
            _Label.Size = TextRenderer.MeasureText(_Label.Text, _Label.Font, new Size(area.Width / 2, 0), TextFormatFlags.WordBreak);
            Size = new Size(_Label.Width + 6, _Label.Height + 6);
            // A box that would run off the bottom stands above the cursor instead, so it never comes under it.
            Location = new Point(System.Math.Max(area.Left, System.Math.Min(Left, area.Right - Width)), Bottom > area.Bottom ? System.Math.Max(area.Top, Top - 20 - Height) : Top);
            base.OnLoad(e);
        }
    }
}
