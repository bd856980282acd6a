/*
 * Builds a small row-based dialog for contour settings and hands the results back through out and
 * ref parameters. The constructor seeds the controls from the caller's current values. Execute
 * writes the edited values back only when the dialog is confirmed with a layer chosen; otherwise
 * the ref values stay as they were and layer is null.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the layer of the contours, the elevation range they cover and their spacing.</summary>
    public class frmSelectContourIntervals : XtraForm
    {
        private readonly ComboBox cbxLayer;
        private readonly NumericUpDown editMinZ, editMaxZ, editSpacing;

        private frmSelectContourIntervals(ILayerManager manager, ILayer current, double minZ, double maxZ, double spacing)
        {
            cbxLayer = DialogRows.LayerCombo(manager, current);
            editMinZ = DialogRows.Number(minZ, -100000, 100000, 2);
            editMaxZ = DialogRows.Number(maxZ, -100000, 100000, 2);
            editSpacing = DialogRows.Number(spacing, 0.01, 10000, 2);
            DialogRows.Build(this, "Contours", ("Layer", cbxLayer), ("From elevation (m)", editMinZ),
                             ("To elevation (m)", editMaxZ), ("Interval (m)", editSpacing));
        }

        public static bool Execute(IWin32Window owner, ILayerManager manager, ILayer current, out ILayer layer,
                                   ref double minZ, ref double maxZ, ref double spacing)
        {
            using (var dlg = new frmSelectContourIntervals(manager, current, minZ, maxZ, spacing))
            {
                layer = null;
                // A confirmed dialog with no layer chosen in the combo counts as cancelled.
                if (dlg.ShowDialog(owner) != DialogResult.OK || dlg.cbxLayer.SelectedItem == null) return false;
                layer = (ILayer)dlg.cbxLayer.SelectedItem;
                // Min and Max put the bounds in order whichever way they were typed: From 120 and
                // To 80 return minZ 80 and maxZ 120. The decimal control values are cast to
                // double.
                minZ = (double)System.Math.Min(dlg.editMinZ.Value, dlg.editMaxZ.Value);
                maxZ = (double)System.Math.Max(dlg.editMinZ.Value, dlg.editMaxZ.Value);
                spacing = (double)dlg.editSpacing.Value;
                return true;
            }
        }
    }
}
