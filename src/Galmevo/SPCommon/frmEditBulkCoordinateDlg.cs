/*
 * Gathers the coordinate points of the given polylines and points, lets the user choose X, Y and Z
 * values, and writes the ticked ones to every point. The dialog opens showing the first point's
 * coordinates. Execute wraps all writes in one undo transaction, marking each entity before its
 * points change and invalidating it afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Sets one or more coordinates (X, Y, Z, each only when ticked) of every point of the given
    /// polylines and points, as one undo step.
    /// </summary>
    public class frmEditBulkCoordinateDlg : SimpleEditDlg
    {
        private readonly CheckBox chkX, chkY, chkZ;
        private readonly NumericUpDown nudX, nudY, nudZ;

        private frmEditBulkCoordinateDlg(T3DVector first) : base("Edit Coordinates")
        {
            chkX = AddCheck("Set X", false);
            nudX = AddRow("X", LengthNum(first?.X ?? 0));
            chkY = AddCheck("Set Y", false);
            nudY = AddRow("Y", LengthNum(first?.Y ?? 0));
            // Only Z starts ticked, so X and Y are written only after the user ticks them.
            chkZ = AddCheck("Set Z", true);
            nudZ = AddRow("Z", LengthNum(first?.Z ?? 0));
            AddOkCancel();
        }

        /// <summary>
        /// Any other entity type yields no points, so it is still marked for undo and invalidated,
        /// but left unchanged.
        /// </summary>
        private static IEnumerable<T3DVector> Points(BaseEntity entity)
        {
            if (entity is PolylineClass poly)
                return poly.CoordsList;
            if (entity is PointClass point)
                return new[] { point.Coords };
            return Enumerable.Empty<T3DVector>();
        }

        /// <summary>Shows the dialog; on OK the chosen coordinates are set on all points and true returned.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> entities)
        {
            // The fields start from the first point found across all entities. With no points at
            // all, they start at 0.
            using (var frm = new frmEditBulkCoordinateDlg(entities.SelectMany(Points).FirstOrDefault()))
            {
                if (frm.ShowDialog(parent) != DialogResult.OK)
                    return false;
                owner.UndoManager.BeginTransaction(frm.Text);
                foreach (BaseEntity entity in entities)
                {
                    // Each entity is marked before any of its points is written, so undo can
                    // restore its earlier state.
                    owner.UndoManager.MarkForEditUndo(entity);
                    foreach (T3DVector p in Points(entity))
                    {
                        if (frm.chkX.Checked) p.X = LengthOf(frm.nudX);
                        if (frm.chkY.Checked) p.Y = LengthOf(frm.nudY);
                        if (frm.chkZ.Checked) p.Z = LengthOf(frm.nudZ);
                    }
                    // The invalidation is an edit, sent once per entity after all its points have
                    // been written.
                    entity.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                owner.UndoManager.CommitTransaction();
                return true;
            }
        }
    }
}
