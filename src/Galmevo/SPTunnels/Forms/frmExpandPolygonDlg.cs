/*
 * Asks for an expansion distance, an expansion type and a keep-original flag, and returns them
 * through out parameters along with whether OK was pressed.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Asks how the selected polygons are expanded: by how far, horizontally (0) or along the slope
    /// direction (1), and whether the original polygons are kept.
    /// </summary>
    public class frmExpandPolygonDlg : XtraForm
    {
        /// <summary>
        /// Defaults to 1 m, with three decimals. Negative values down to -10000 are accepted as
        /// well.
        /// </summary>
        private readonly NumericUpDown editDistance = DialogRows.Number(1, -10000, 10000, 3);
        private readonly ComboBox cbxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox checkKeepOriginal = new CheckBox { Text = "Keep the original polygons", Checked = true };

        private frmExpandPolygonDlg()
        {
            cbxType.Items.AddRange(new object[] { "Horizontal", "Slope direction" });
            // Starts on Horizontal, so SelectedIndex is always 0 or 1 in this drop-down list.
            cbxType.SelectedIndex = 0;
            DialogRows.Build(this, "Expand Polygon", ("Distance (m)", editDistance), ("Expansion", cbxType), (null, checkKeepOriginal));
        }

        public static bool Execute(IWin32Window owner, out double distance, out int expansionType, out bool keepOriginal)
        {
            using (var dlg = new frmExpandPolygonDlg())
            {
                // The out values are filled even after Cancel, so callers must check the return
                // value before using them.
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                distance = (double)dlg.editDistance.Value;
                expansionType = dlg.cbxType.SelectedIndex;
                keepOriginal = dlg.checkKeepOriginal.Checked;
                return ok;
            }
        }
    }
}
