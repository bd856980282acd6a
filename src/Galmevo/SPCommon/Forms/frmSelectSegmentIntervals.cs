/*
 * Asks for a target layer and a point spacing for points made along lines. When cancelled or when
 * no layer is chosen, Execute returns false and a null layer and leaves interval as the caller
 * passed it. On success it writes back the chosen layer and the spacing, cast from decimal to
 * double.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the layer of the points made along the selected lines and their spacing.</summary>
    public class frmSelectSegmentIntervals : XtraForm
    {
        private readonly ComboBox cbxLayer;
        private readonly NumericUpDown editInterval;

        private frmSelectSegmentIntervals(ILayerManager manager, ILayer current, double interval)
        {
            cbxLayer = DialogRows.LayerCombo(manager, current);
            editInterval = DialogRows.Number(interval, 0.01, 100000, 2);
            DialogRows.Build(this, "Points Along Lines", ("Layer", cbxLayer), ("Interval (m)", editInterval));
        }

        public static bool Execute(IWin32Window owner, ILayerManager manager, ILayer current, out ILayer layer, ref double interval)
        {
            using (var dlg = new frmSelectSegmentIntervals(manager, current, interval))
            {
                layer = null;
                // A confirmed dialog with an empty layer combo is treated like a cancel.
                if (dlg.ShowDialog(owner) != DialogResult.OK || dlg.cbxLayer.SelectedItem == null) return false;
                layer = (ILayer)dlg.cbxLayer.SelectedItem;
                interval = (double)dlg.editInterval.Value;
                return true;
            }
        }
    }
}
