using System.Windows.Forms;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Edits the tunnel view's slice width and the half length of its lines; OK also stores them as the user's choice.</summary>
    public class frmTunnelViewSettings : XtraForm
    {
        private readonly NumericUpDown editSliceWidth;
        private readonly NumericUpDown editLineHalfLength;

        private frmTunnelViewSettings(double sliceWidth, double lineHalfLength)
        {
            editSliceWidth = DialogRows.Number(sliceWidth, 0.1, 10000, 2);
            editLineHalfLength = DialogRows.Number(lineHalfLength, 0.1, 10000, 2);
            DialogRows.Build(this, "Tunnel View Settings", ("Slice width (m)", editSliceWidth), ("Line half length (m)", editLineHalfLength));
        }

        public static bool Execute(IWin32Window owner, ref double sliceWidth, ref double lineHalfLength)
        {
            using (var dlg = new frmTunnelViewSettings(sliceWidth, lineHalfLength))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                sliceWidth = (double)dlg.editSliceWidth.Value;
                lineHalfLength = (double)dlg.editLineHalfLength.Value;
                // The view reads these back when it opens next.
                AppUtils.UserData.SetDouble("TunnelViewOptions/SliceWidth", sliceWidth);
                AppUtils.UserData.SetDouble("TunnelViewOptions/HalfLineLength", lineHalfLength);
                return true;
            }
        }
    }
}
