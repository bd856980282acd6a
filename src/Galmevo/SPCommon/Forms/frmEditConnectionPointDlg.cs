/*
 * Edits the X, Y and Z coordinates of one or more connection points. Each axis has a tick box, and
 * only ticked axes are written, so several points can share one value on chosen axes. The fields
 * start with the first point's coordinates. After OK, every point is changed inside one undo
 * transaction and the views are refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits the coordinates of the selected connection points (each coordinate only when ticked),
    /// as one undo step; the points' ties follow.
    /// </summary>
    public class frmEditConnectionPointDlg : SimpleEditDlg
    {
        private readonly CheckBox chkX, chkY, chkZ;
        private readonly NumericUpDown nudX, nudY, nudZ;

        private frmEditConnectionPointDlg(SPConnectionPoint first, bool single) : base("Edit Connection Point")
        {
            // X and Y start ticked only for a single point; with several points they start
            // unticked, so the first point's X and Y are not forced onto the others by default. Z
            // always starts ticked.
            chkX = AddCheck("Set X", single);
            nudX = AddRow("X", LengthNum(first.Coords.X));
            chkY = AddCheck("Set Y", single);
            nudY = AddRow("Y", LengthNum(first.Coords.Y));
            chkZ = AddCheck("Set Z", true);
            nudZ = AddRow("Z", LengthNum(first.Coords.Z));
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the connection points of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var points = group.OfType<SPConnectionPoint>().ToList();
            // With no connection points in the group, no dialog is shown and false is returned.
            if (points.Count == 0)
                return false;
            using (var frm = new frmEditConnectionPointDlg(points[0], points.Count == 1))
            {
                if (frm.ShowDialog(parent) != DialogResult.OK)
                    return false;
                // The transaction opens only after OK, so a cancel leaves no undo step.
                owner.UndoManager.BeginTransaction(frm.Text);
                foreach (SPConnectionPoint point in points)
                {
                    // Each point is marked before any coordinate changes. AfterMove then runs once
                    // per point, after all ticked axes have been set.
                    owner.UndoManager.MarkForEditUndo(point);
                    if (frm.chkX.Checked) point.Coords.X = LengthOf(frm.nudX);
                    if (frm.chkY.Checked) point.Coords.Y = LengthOf(frm.nudY);
                    if (frm.chkZ.Checked) point.Coords.Z = LengthOf(frm.nudZ);
                    point.AfterMove();
                    point.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                owner.UndoManager.CommitTransaction();
                owner.RefreshViews(false);
                return true;
            }
        }
    }
}
