/*
 * Modal read-only viewer: Execute puts lines into a monospaced box that does not wrap and shows it
 * until the user presses Close or Escape.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>Shows a block of text (a report, a list of problems) read-only for the user to read or copy.</summary>
    public class frmMemoOutput : Form
    {
        /// <summary>
        /// Monospaced and unwrapped, so fixed-width text such as TabSeparatedToFixedWidth builds
        /// keeps its columns aligned.
        /// </summary>
        private readonly TextBox txtContent = new TextBox
        {
            Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill,
            Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f)
        };

        public frmMemoOutput()
        {
            Text = "Output";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(560, 400);
            // The Cancel result together with CancelButton lets Escape close the form too.
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(txtContent);
            Controls.Add(btnClose);
            CancelButton = btnClose;
        }

        /// <summary>
        /// Reads and writes the whole text, for callers that create the form themselves.
        /// </summary>
        public string Content
        {
            get => txtContent.Text;
            set => txtContent.Text = value;
        }

        /// <summary>Shows the lines under the caption.</summary>
        public static void Execute(IWin32Window owner, string caption, List<string> lines)
        {
            using (var dlg = new frmMemoOutput { Text = caption })
            {
                // Lines replaces the whole content, one entry per line.
                dlg.txtContent.Lines = lines.ToArray();
                dlg.ShowDialog(owner);
            }
        }
    }
}
