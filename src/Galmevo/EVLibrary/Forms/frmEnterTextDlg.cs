/*
 * Asks for the words and size of a text at a chosen screen point: EnterNewText fills the dialog
 * from the text's current values, shows it modally and, on OK, writes the words back and converts
 * a positive size back through UnitsMgr; Cancel leaves the text untouched.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// Asks for the words and height of a new 3D text, shown at the place that was clicked.
    /// </summary>
    public class frmEnterTextDlg : Form
    {
        private readonly TextBox _Text = new TextBox();
        private readonly TextBox _Size = new TextBox();

        public frmEnterTextDlg(TextClass text)
        {
            Text = Properties.strResources.stTextTool;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            // Manual placement keeps the Location that EnterNewText sets before showing; other
            // start positions would move the dialog elsewhere.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 110);
            _Text.Location = new Point(10, 10);
            _Text.Width = 240;
            _Text.Text = text.Text;
            Controls.Add(_Text);
            Controls.Add(new Label { Text = "Size", Location = new Point(10, 43), AutoSize = true });
            _Size.Location = new Point(100, 40);
            _Size.Width = 150;
            // Shown with two decimals, so accepting unedited writes back the rounded value, e.g.
            // 1.2371 becomes 1.24.
            _Size.Text = QuateLio.UnitsMgr.Convert(text.TextSize, QuateLio.UnitType.Length).ToString("f2");
            Controls.Add(_Size);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 75) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(172, 75) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Fills the text in when the user accepts; a size that is not a positive number keeps the
        /// text's own size.
        /// </summary>
        public static bool EnterNewText(IEntityOwner owner, TextClass text, Point screenLocation)
        {
            using (var dlg = new frmEnterTextDlg(text))
            {
                dlg.Location = screenLocation;
                if (dlg.ShowDialog() != DialogResult.OK) return false;
                // The words are replaced on OK even when the box is empty.
                text.Text = dlg._Text.Text;
                // Parsed with the user's culture, so the decimal separator follows their locale;
                // text, zero or negatives keep the old size.
                if (double.TryParse(dlg._Size.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double size) && size > 0)
                {
                    text.TextSize = QuateLio.UnitsMgr.ConvertExternal(size, QuateLio.UnitType.Length);
                }
                return true;
            }
        }
    }
}
