using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Expands surfaces outwards: rings of points are grown round each surface's outline (the
    /// ring distance apart, points on a ring no more than the spacing apart) and the surface is
    /// triangulated again with them, as one undo step.
    /// </summary>
    public class frmDelaunayExtrapolate : SimpleEditDlg
    {
        private readonly NumericUpDown nudDistance, nudSpacing, nudRings;
        private readonly CheckBox chkKeepElevation;

        private frmDelaunayExtrapolate() : base("Expand Surface")
        {
            nudDistance = AddRow("Ring distance", LengthNum(5, 0));
            nudSpacing = AddRow("Point spacing", LengthNum(5, 0));
            nudRings = AddRow("Rings", Num(1, 0, 1, 1000));
            chkKeepElevation = AddCheck("Take the level of the nearest point (else the mean level)", true);
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the surfaces are expanded and true is returned.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, IEnumerable<SPSurfaceClass> surfaces)
        {
            using (var frm = new frmDelaunayExtrapolate())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                double distance = LengthOf(frm.nudDistance);
                double spacing = LengthOf(frm.nudSpacing);
                if (distance <= 0 || spacing <= 0)
                    return false;
                blast.UndoManager.BeginTransaction(StrResources.stExpandSurfaceUndo);
                foreach (SPSurfaceClass surface in surfaces.ToList())
                {
                    blast.UndoManager.MarkForEditUndo(surface);
                    var points = surface.Delaunay.GrowOutwards(distance, spacing, (int)frm.nudRings.Value, true, frm.chkKeepElevation.Checked, true);
                    surface.Delaunay = new EVDelaunay(points, true);
                    surface.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                blast.UndoManager.CommitTransaction();
                blast.IsDirty = true;
                return true;
            }
        }
    }
}
