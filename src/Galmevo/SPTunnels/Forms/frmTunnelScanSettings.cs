/*
 * Shows a blast's scan settings, and on OK compares the new values with the old ones to set four
 * out flags before storing the new values. Changing the range sets clear. Changing the slice width
 * or smoothness sets reprocess. Any change at all sets recalculate and redraw.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Edits the tunnel scan settings of a blast and tells the scan window what must follow:
    /// a new calculation range clears the sections, a new slice width or smoothness processes the
    /// scans again, a new floor height recalculates the metrics; any change redraws the volumes.
    /// </summary>
    public class frmTunnelScanSettings : XtraForm
    {
        private readonly NumericUpDown editSliceWidth, editSmoothness, editHeightFromFloor, editCalcStart, editCalcEnd;
        private readonly CheckBox checkHeightFromFloorVolume = new CheckBox { Text = "Use the floor height for volumes" };

        private frmTunnelScanSettings(SPTBlast blast)
        {
            var s = blast.UserSettings;
            editSliceWidth = DialogRows.Number(s.ScanSliceWidth, 0.001, 100, 3);
            editSmoothness = DialogRows.Number(s.ScanSectionSmoothness, 0, 1000, 3);
            editHeightFromFloor = DialogRows.Number(s.ScanHeightFromFloor, 0, 1000, 3);
            checkHeightFromFloorVolume.Checked = s.ScanHeightFromFloorVolume;
            editCalcStart = DialogRows.Number(s.ScanCalcStart, -100000, 100000, 3);
            editCalcEnd = DialogRows.Number(s.ScanCalcEnd, -100000, 100000, 3);
            DialogRows.Build(this, "Tunnel Scan Settings", ("Slice width (m)", editSliceWidth), ("Section smoothness", editSmoothness),
                             ("Height from floor (m)", editHeightFromFloor), (null, checkHeightFromFloorVolume),
                             ("Calculate from (m)", editCalcStart), ("Calculate to (m)", editCalcEnd));
        }

        public static bool Execute(IWin32Window owner, SPTBlast blast, out bool clear, out bool recalculate, out bool reprocess, out bool redraw)
        {
            // All flags start false, so Cancel reports that nothing needs doing.
            clear = recalculate = reprocess = redraw = false;
            using (var dlg = new frmTunnelScanSettings(blast))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                var s = blast.UserSettings;
                double sliceWidth = (double)dlg.editSliceWidth.Value, smoothness = (double)dlg.editSmoothness.Value;
                double height = (double)dlg.editHeightFromFloor.Value, start = (double)dlg.editCalcStart.Value, end = (double)dlg.editCalcEnd.Value;
                clear = start != s.ScanCalcStart || end != s.ScanCalcEnd;
                reprocess = sliceWidth != s.ScanSliceWidth || smoothness != s.ScanSectionSmoothness;
                // Recalculate also covers clear and reprocess. For example, toggling only the
                // checkbox gives clear false, reprocess false, recalculate true and redraw true.
                recalculate = clear || reprocess || height != s.ScanHeightFromFloor || dlg.checkHeightFromFloorVolume.Checked != s.ScanHeightFromFloorVolume;
                redraw = recalculate;
                // The settings are written only after all the comparisons, because writing first
                // would make every flag read as unchanged. All six values are written on OK, even
                // the ones that did not change.
                s.ScanSliceWidth = sliceWidth;
                s.ScanSectionSmoothness = smoothness;
                s.ScanHeightFromFloor = height;
                s.ScanHeightFromFloorVolume = dlg.checkHeightFromFloorVolume.Checked;
                s.ScanCalcStart = start;
                s.ScanCalcEnd = end;
                return true;
            }
        }
    }
}
