/*
 * Places a north point entity where the user clicks in the design view. MouseDown turns the click
 * into a snapped point and passes it to MarkPoint. MarkPoint adds the entity and its undo record
 * in one transaction, then refreshes every view.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Galmevo.EVLibrary
{
    /// <summary>Design tool that places a north point arrow at the left-clicked point, snapped to a target and then to the grid.</summary>
    public class EVNorthPointTool : BaseTool
    {
        public EVNorthPointTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = "North Point";
            _ToolHint = "Click to place a north point";
        }

        public EVNorthPointTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = "North Point";
            _ToolHint = "Click to place a north point";
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector p = new T3DVector();
                // The target snap fills p first, and the grid snap is then applied to that
                // target-snapped point.
                SnapToTarget(e.Location, p);
                _Manager.EditView.SnapPointToGrid(p);
                MarkPoint(p);
            }
        }

        public override void MarkPoint(T3DVector coords)
        {
            // The addition and its undo record share one transaction named after the tool, so a
            // single undo step removes the north point.
            _Manager.EntityOwner.UndoManager.BeginTransaction(_ToolName);
            NorthPointClass np = new NorthPointClass(coords, 0, 10.0, _Manager.EntityOwner.LayerManager.DefaultLayer);
            _Manager.EntityOwner.AddEntity(np, false);
            // The default layer is made visible so that the new entity shows even if that layer
            // was hidden.
            np.Layer.Visible = true;
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(np);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // The placed point becomes the mouse reference point for later input.
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews();
        }
    }
}
