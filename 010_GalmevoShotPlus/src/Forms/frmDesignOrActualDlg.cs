/*
 * Shows a small modal dialog with two radio buttons plus OK and Cancel, and hands the user's pick
 * back through the static Execute, which creates, shows and disposes it. The controls are built in
 * code.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks whether an export takes the holes as designed or as actually drilled.
    /// </summary>
    public class frmDesignOrActualDlg : XtraForm
    {
        /// <summary>
        /// Checked at start, so pressing OK without touching anything gives design = true. Both
        /// radio buttons sit on the same form, so checking one unchecks the other.
        /// </summary>
        private readonly RadioButton _Design = new RadioButton { Text = "Design", Location = new Point(12, 12), AutoSize = true, Checked = true };
        private readonly RadioButton _Actual = new RadioButton { Text = "Actual", Location = new Point(12, 38), AutoSize = true };

        public frmDesignOrActualDlg()
        {
            Text = "Design or Actual";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(220, 104);
            var ok = new Button { Text = "OK", Location = new Point(40, 70), Width = 80, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(128, 70), Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _Design, _Actual, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>False when cancelled; design is true for the design holes, false for the actual ones.</summary>
        public static bool Execute(IWin32Window owner, out bool design)
        {
            using (var dlg = new frmDesignOrActualDlg())
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                // Read before the using block disposes the form. It is set on Cancel too, so
                // callers must check the return value first.
                design = dlg._Design.Checked;
                return ok;
            }
        }
    }
}
