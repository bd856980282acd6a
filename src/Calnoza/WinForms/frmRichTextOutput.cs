/*
 * Modal message box that shows text with <b> bold spans in a read-only rich text box, with an
 * optional picture on the left and a row of buttons matching MessageBoxButtons. Execute builds the
 * dialog, shows it and returns the result of the button that was pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>
    /// A message box for long formatted text (as HtmlFormattedText gives it: one line a line,
    /// &lt;b&gt;...&lt;/b&gt; for bold), with an optional image and the usual buttons.
    /// </summary>
    public class frmRichTextOutput : Form
    {
        private readonly RichTextBox richText = new RichTextBox { ReadOnly = true, Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };

        private frmRichTextOutput(string caption, MessageBoxButtons buttons, string text, Image image)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(520, 340);
            SetText(text ?? "");
            // Buttons flow right to left, so the first one added sits at the far right.
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button first = null, last = null;
            foreach (var result in ButtonsOf(buttons))
            {
                var button = new Button { Text = result.ToString(), DialogResult = result };
                buttonPanel.Controls.Add(button);
                first = first ?? button;
                last = button;
            }
            // The last button added (OK, Yes, Retry or Abort) answers Enter. The first (Cancel, No
            // or Ignore) answers Escape, except with OK alone, where the single button does both.
            AcceptButton = last;
            CancelButton = buttons == MessageBoxButtons.OK ? last : first;
            // Docking runs in reverse of the add order: the button panel claims the bottom first,
            // then the picture takes the left, and the text box fills what remains.
            Controls.Add(richText);
            if (image != null)
                Controls.Add(new PictureBox { Image = image, Dock = DockStyle.Left, Width = image.Width + 16, SizeMode = PictureBoxSizeMode.CenterImage });
            Controls.Add(buttonPanel);
        }

        /// <summary>The buttons right to left (the panel flows that way), so the first is the cancelling one.</summary>
        private static DialogResult[] ButtonsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                default: return new[] { DialogResult.OK };
            }
        }

        private void SetText(string text)
        {
            var regular = richText.Font;
            // Bold is built from the box's own font, so only the style differs.
            var bold = new Font(regular, FontStyle.Bold);
            // Split keeps empty pieces, so the alternation holds even when the text starts with a
            // tag: "<b>x</b> y" gives "", "x" and " y". CRLF is reduced to LF first.
            string[] parts = text.Replace("\r\n", "\n").Split(new[] { "<b>", "</b>" }, StringSplitOptions.None);
            for (int i = 0; i < parts.Length; i++)
            {
                // Split alternates plain and bold text, starting with plain.
                richText.SelectionFont = i % 2 == 1 ? bold : regular;
                richText.AppendText(parts[i]);
            }
        }

        /// <summary>
        /// Returns the DialogResult of the button clicked. Escape gives the cancelling button's
        /// result, and closing with the title-bar button gives Cancel.
        /// </summary>
        public static DialogResult Execute(IWin32Window owner, string caption, MessageBoxButtons buttons, string text, Image image = null)
        {
            using (var dlg = new frmRichTextOutput(caption, buttons, text, image))
                return dlg.ShowDialog(owner);
        }
    }
}
