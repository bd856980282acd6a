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
            _Label.AutoSize = true;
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

        protected override void OnLoad(System.EventArgs e)
        {
            _Label.Text = string.Join("\n", Lines);
            Size = new Size(_Label.PreferredWidth + 6, _Label.PreferredHeight + 6);
            base.OnLoad(e);
        }
    }
}
