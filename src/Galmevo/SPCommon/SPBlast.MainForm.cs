using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>The blast commands the main window's menus call.</summary>
    public partial class SPBlast
    {
        /// <summary>Zooms every attached 3D view to show the whole blast.</summary>
        public void ZoomAll()
        {
            foreach (var view in Views().OfType<EVOpenGLControl>())
                view.ZoomAll();
        }

        /// <summary>Reverses the direction of each selected tie, as one undo step.</summary>
        public void FlipSelectedTies()
        {
            var ties = Selected().OfType<BaseTie>().ToList();
            if (ties.Count == 0)
                return;
            UndoManager.BeginTransaction(StrResources.stFlipSelectedTies);
            foreach (var tie in ties)
            {
                UndoManager.MarkForEditUndo(tie);
                tie.Flip();
                tie.Invalidate(UndoOperation.UndoOperationType.Edit);
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Deletes the tie-up of the blast (all ties) or only the selected ties and the ties
        /// between selected holes, as one undo step.
        /// </summary>
        public void DeleteTieUp(bool all)
        {
            var ties = Ties.Where(t => all || t.Selected || (t.Node1 != null && t.Node1.Selected && t.Node2 != null && t.Node2.Selected)).ToList();
            if (ties.Count == 0)
                return;
            UndoManager.BeginTransaction(StrResources.stDeleteTieUp);
            foreach (var tie in ties)
                tie.Delete(true, false);
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Replaces each selected hole with a dummy hole (connection point) in the same place and
        /// row position; its ties and lead-in are cloned onto the dummy hole, then the hole is
        /// deleted, all in one undo transaction. Returns the number of holes converted.
        /// </summary>
        public int ConvertToDummy()
        {
            List<SPHole> holes = Selected().OfType<SPHole>().ToList();
            if (holes.Count == 0)
            {
                XtraMessageBox.Show(StrResources.stNoneSelected);
                return 0;
            }
            SelectNone();

            UndoManager.BeginTransaction(StrResources.stConvertToDummy);
            foreach (SPHole hole in holes)
            {
                var point = new SPConnectionPoint(new T3DVector(hole.Coords), LayerManager.LayerByID(91));
                AddEntity(point, false);
                point.Invalidate(UndoOperation.UndoOperationType.Add);
                UndoManager.MarkForAddUndo(point);
                point.Selected = true;
                if (hole.Row != null)
                    (point as BaseNode).SetPlaceInRow(hole.Row, hole.RowIndex);

                foreach (BaseTie tie in hole.ForwardTies.ToList())
                {
                    SPTie newTie = (SPTie)tie.Clone();
                    newTie.Node1 = point;
                    newTie.Link();
                    AddEntity(newTie, false);
                    UndoManager.MarkForAddUndo(newTie);
                    newTie.UpdatePosition();
                    newTie.InvalidateDisplay();
                }
                foreach (BaseTie tie in hole.BackwardTies.ToList())
                {
                    SPTie newTie = (SPTie)tie.Clone();
                    newTie.Node2 = point;
                    newTie.Link();
                    AddEntity(newTie, false);
                    UndoManager.MarkForAddUndo(newTie);
                    newTie.UpdatePosition();
                    newTie.InvalidateDisplay();
                }
                if (hole.Leadin != null)
                {
                    BaseLeadin newLeadin = (BaseLeadin)hole.Leadin.Clone();
                    newLeadin.Node = point;
                    newLeadin.Link();
                    AddEntity(newLeadin, false);
                    UndoManager.MarkForAddUndo(newLeadin);
                    newLeadin.InvalidateDisplay();
                }
                // The hole goes last, because the clones read from it.
                hole.Delete(true, false);
            }
            UndoManager.CommitTransaction();
            return holes.Count;
        }
    }
}
