/*
 * Adds point entities with the mouse. Each left click snaps the position to a target and then to
 * the grid, and passes it to MarkPoint, which adds a point on the default layer as one undo step.
 * The tool stays active after each point. Its popup offers a close item, a coordinates check item
 * that is synced with the manager before each popup, and a close-menu item.
 */
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraBars;
using OpenTK;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Properties;
using QuateLio;

namespace Galmevo.EVLibrary
{
    public class PointTool : BaseTool
    {

        public PointTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stPointTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stPointToolHint;
        }

        public PointTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Galmevo.EVLibrary.Properties.strResources.stPointTool;
            _ToolHint = Galmevo.EVLibrary.Properties.strResources.stPointToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                Stream ms = new MemoryStream(Properties.Resources.PointTool);
                return new Cursor(ms);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem m = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
            m.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(m);

            // The check item is rebuilt each time the popup is populated and kept in _mnuCoords so
            // that BeforePopup can set its state; BeforePopup relies on this having run first.
            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = strResources.stCoordsBox;
            _mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);

            // This item is added without a click handler.
            m = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseMenu);
            popup.AddItem(m);
        }

        public override void BeforePopup(PopupMenu menu)
        {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector p = new T3DVector();                              
                // The target snap runs first and the grid snap second, so the grid has the final
                // say on the stored position.
                SnapToTarget(e.Location, p);
                _Manager.EditView.SnapPointToGrid(p);
                MarkPoint(p);
            }
        }

        public override void MouseStill(MouseEventArgs e)
        {
            base.MouseStill(e);
            // Between clicks, the snap target is refreshed from the current mouse position.
            SnapToTarget(e.Location);
        }

        /// <summary>
        /// Empty overrides mean that moves, releases, plain clicks and tool activation do nothing
        /// for this tool; points are placed only in MouseDown.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {
        }

        public override void MouseUp(MouseEventArgs e)
        {
        }

        public override void MouseClick(MouseEventArgs e)
        {
        }

        public override void OnClick()
        {
        }

        public override void MarkPoint(T3DVector coords)
        {
            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stAddPoint);
            PointClass pt = new PointClass(coords, _Manager.EntityOwner.LayerManager.DefaultLayer);
            _Manager.EntityOwner.AddEntity(pt, false);
            // The layer is made visible after the point is added, so a hidden default layer
            // becomes visible.
            pt.Layer.Visible = true;
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(pt);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // The new point becomes the edit view's mouse reference point for later input.
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews();
        }

    }
}
