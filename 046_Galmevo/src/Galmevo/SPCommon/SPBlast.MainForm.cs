using System.Linq;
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
    }
}
