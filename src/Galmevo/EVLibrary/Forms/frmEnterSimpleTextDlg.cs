/*
 * Shows a small dialog at a given screen point to edit a SimpleText's words, point size and bold
 * style. EnterNewText opens it with the text's current values and, on OK, writes the entries back
 * into the same object, returning whether the user accepted.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// Asks for the words, point size and bold style of a new screen-facing text, shown at the
    /// place that was clicked.
    /// </summary>
    public class frmEnterSimpleTextDlg : Form
    {
        private readonly TextBox _Text = new TextBox();
        private readonly TextBox _Size = new TextBox();
        private readonly CheckBox _Bold = new CheckBox();

        public frmEnterSimpleTextDlg(SimpleText text)
        {
            Text = Properties.strResources.stTextTool;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            // Manual placement lets the Location set in EnterNewText take effect.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 110);
            _Text.Location = new Point(10, 10);
            _Text.Width = 240;
            _Text.Text = text.Text;
            Controls.Add(_Text);
            _Size.Location = new Point(10, 40);
            _Size.Width = 80;
            // The size is shown in the current culture, the same culture used to parse it back.
            _Size.Text = text.TextSize.ToString(CultureInfo.CurrentCulture);
            Controls.Add(_Size);
            _Bold.Text = "B";
            _Bold.Location = new Point(100, 40);
            _Bold.Checked = (text.TextStyle & FontStyle.Bold) != 0;
            Controls.Add(_Bold);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 75) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(172, 75) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Fills the text in when the user accepts; a size that is not a positive number is left as it was.</summary>
        public static bool EnterNewText(SimpleText text, Point screenLocation)
        {
            using (var dlg = new frmEnterSimpleTextDlg(text))
            {
                dlg.Location = screenLocation;
                // Cancelling leaves the text untouched.
                if (dlg.ShowDialog() != DialogResult.OK) return false;
                text.Text = dlg._Text.Text;
                // An empty, non-numeric, zero or negative size keeps the old one; in a culture
                // with a decimal comma, "12,5" gives 12.5.
                if (float.TryParse(dlg._Size.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out float size) && size > 0)
                {
                    text.TextSize = size;
                }
                // Only the bold bit changes; italic or other style bits already set are kept.
                text.TextStyle = dlg._Bold.Checked ? (text.TextStyle | FontStyle.Bold) : (text.TextStyle & ~FontStyle.Bold);
                return true;
            }
        }
    }
}
