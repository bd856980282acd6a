using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>
    /// Lists the fragmentation curves shown on the map, each with a tick; gives back the indices of
    /// the curves the user keeps ticked.
    /// </summary>
    public class frmManageFragmentationCurves : XtraForm
    {
        private readonly CheckedListBox listCurves = new CheckedListBox { CheckOnClick = true, Height = 160 };

        private frmManageFragmentationCurves(List<FragmentationResultCurve> curves)
        {
            foreach (var curve in curves)
                listCurves.Items.Add(curve.ToString(), true);
            Galmevo.SPCommon.Forms.DialogRows.Build(this, "Fragmentation Curves", ("Curves to keep", listCurves));
        }

        public static bool Execute(IWin32Window owner, List<FragmentationResultCurve> curves, out List<int> keep)
        {
            using (var dlg = new frmManageFragmentationCurves(curves))
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                keep = dlg.listCurves.CheckedIndices.Cast<int>().ToList();
                return ok;
            }
        }
    }
}
