/*
 * Turns the selected polylines into a new surface when the tool is clicked. Every vertex of every
 * selected polyline is pooled, and other selected entities are ignored. Fewer than three points
 * shows a message and changes nothing. Otherwise the surface is created on the default layer,
 * added to the blast and marked for undo within one transaction, then the views refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Batter wizard: builds a new surface through the selected batter lines (crest and toe
    /// polylines), on the default layer, as one undo step.
    /// </summary>
    public class SPBatterTool : EVBaseSelectTool
    {
        public SPBatterTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stBatterWizard;
            _ToolHint = StrResources.stBatterWizardHint;
        }

        public override void OnClick()
        {
            var blast = _Manager?.EntityOwner as SPBlast;
            if (blast == null) return;
            // Vertices from all selected polylines go into one list, each wrapped in a new
            // T3DVector, in selection order.
            List<T3DVector> points = blast.Selected().OfType<PolylineClass>().SelectMany(p => p.CoordsList).Select(c => new T3DVector(c)).ToList();
            // For example, a single two-point line gives only two points and ends here with the
            // message.
            if (points.Count < 3)
            {
                XtraMessageBox.Show(StrResources.stBatterNothingToDo);
                return;
            }
            // Surface creation, adding and undo marking happen inside one transaction, so they
            // undo together.
            blast.UndoManager.BeginTransaction(StrResources.stBatterNewSurface);
            var surface = new SPSurfaceClass();
            surface.Layer = blast.LayerManager.DefaultLayer;
            surface.CreateSurfaceFromPoints(points);
            blast.AddEntity(surface, false);
            blast.UndoManager.MarkForAddUndo(surface);
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews(false);
        }
    }
}
