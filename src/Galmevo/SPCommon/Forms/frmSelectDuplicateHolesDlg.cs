/*
 * Asks for the distance within which holes count as duplicates and for a tick that includes
 * manually placed holes. The distance is typed in the display length unit named by the label, and
 * Execute converts it through UnitsMgr before returning. Both out values are filled whether or not
 * the dialog was confirmed, so callers must decide on the return value.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks how near two holes must stand to count as duplicates (in the display length unit) and
    /// whether manually placed holes are included.
    /// </summary>
    public class frmSelectDuplicateHolesDlg : XtraForm
    {
        /// <summary>
        /// Starts at 0.1 with two decimals. The lower bound is the NumericUpDown default of 0 and
        /// the upper bound is 1000, both in the display unit.
        /// </summary>
        private readonly NumericUpDown _Nearness = new NumericUpDown { Location = new Point(150, 12), Width = 90, DecimalPlaces = 2, Maximum = 1000, Value = 0.1M };
        private readonly CheckBox _IncludeManual = new CheckBox { Text = StrResources.stIncludeManuallyHoles, Location = new Point(12, 42), AutoSize = true };

        public frmSelectDuplicateHolesDlg()
        {
            Text = StrResources.stDuplicateId;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 110);
            // The label shows only the unit string, set once when the dialog is built.
            var label = new Label { Text = UnitsMgr.UnitStr(UnitType.Length), Location = new Point(12, 14), AutoSize = true };
            var ok = new Button { Text = "OK", Location = new Point(74, 76), Width = 80, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(160, 76), Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, _Nearness, _IncludeManual, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Returns false when cancelled; nearness comes back in metres.</summary>
        public static bool Execute(IWin32Window owner, out double nearness, out bool includeManual)
        {
            using (var dlg = new frmSelectDuplicateHolesDlg())
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                // Conversion runs after ShowDialog returns, even on cancel, and reads whatever the
                // box held when the dialog closed.
                nearness = UnitsMgr.ConvertExternal((double)dlg._Nearness.Value, UnitType.Length);
                includeManual = dlg._IncludeManual.Checked;
                return ok;
            }
        }
    }
}
