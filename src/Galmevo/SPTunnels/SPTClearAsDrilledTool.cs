/*
 * Removes deviation data from holes, one click at a time. MouseDown converts the click to world
 * coordinates and snaps it. When the snap lands on a hole, AddEntity wraps the mark-for-edit and
 * the clear in one undo transaction, then sets the mouse reference point, refreshes the views and
 * posts an update notification. MouseMove keeps _CurrentCoords following the cursor and drops the
 * snap target. Cancel and close only reset the status text and the hole reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;

namespace Galmevo.SPTunnels {
    /// <summary>
    /// Single-click tool that removes deviation data from a hole. It keeps no pending state between
    /// clicks.
    /// </summary>
    public class SPTClearAsDrilledTool : BaseTool {
        #region Fields

        /// <summary>
        /// Holds the clicked hole only for the length of one MouseDown.
        /// </summary>
        private SPTSimpleHole _Hole;
        
        /// <summary>
        /// Follows the cursor through MouseMove and each click. After a clear it becomes the mouse
        /// reference point.
        /// </summary>
        private T3DVector _CurrentCoords = new T3DVector();

        /// <summary>
        /// Recorded on every left click, whether or not a target was hit.
        /// </summary>
        private Point _MouseStart;
        #endregion

        public SPTClearAsDrilledTool() {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stClearAsDrilledTool;
            _ToolHint = Properties.strResources.stClearAsDrilledToolHint;
        }

        public SPTClearAsDrilledTool(BarButtonItem button) : base(button) {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stClearAsDrilledTool;
            _ToolHint = Properties.strResources.stClearAsDrilledToolHint;
        }

        public override Cursor Cursor {
            get {
                // A new Cursor is built from the ClearTool resource bytes on each read. KeyDown
                // reads it while Control is held.
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Properties.Resources.ClearTool);
                return new Cursor(cursorStream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup) {
            popup.ClearLinks();

            BarItem barItem = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
            barItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(barItem);

            barItem = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCancelEntry);
            barItem.ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
            popup.AddItem(barItem);

            barItem = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseMenu);
            popup.AddItem(barItem);
        }

        public override void MouseDown(MouseEventArgs e) {
            if(e.Button != MouseButtons.Left) return; else {

                T3DVector C = new T3DVector();
                int X = e.X, Y = e.Y;

                _Manager.EditView.ScreenToWorld(X, Y, C);
                // A click whose snap finds nothing leaves the tool unchanged.
                SnapToTarget(X, Y, C);

                if(_TargetObject != null) {
                    // The click position is copied before the type check, so clicking a non-hole
                    // target still moves _CurrentCoords.
                    _CurrentCoords.AssignData(C);

                    // Only holes react. Each click clears the hole immediately, with no
                    // confirmation.
                    if(_TargetObject.Entity is SPTSimpleHole) {
                        _Hole = _TargetObject.Entity as SPTSimpleHole;

                        AddEntity();

                        // After each clear, the status goes back to the start prompt for the next
                        // hole.
                        BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledStartTool);
                        _Manager.EditView.RefreshViewImmediate();
                    }

                }
                _MouseStart = e.Location;
            }
        }

        public override void MouseMove(MouseEventArgs e) {
            // Runs on every move, not just during a pick, and forces a redraw each time.
            _TargetObject = null;

            int X = e.X, Y = e.Y;
            _Manager.EditView.ScreenToWorld(X, Y, _CurrentCoords);
            _Manager.EditView.RefreshViewImmediate();
        }

        /// <summary>
        /// Closes the tool without touching the selection or the status text.
        /// </summary>
        protected override void mnuClose_Click(object sender, EventArgs e) {
            _Hole = null;
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate();
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e) {
            OnCancelEntry(false);
        }

        /// <summary>
        /// The tool holds no multi-step state, so cancelling only resets the status text.
        /// </summary>
        public override void OnCancelEntry(bool esc) {
            _Hole = null;
            BaseTool.SetProgressStatus(0, "");
            _Manager.EditView.RefreshViewImmediate();
        }

        /// <summary>
        /// The hole is marked for edit before it is cleared so that undo can restore the deviation
        /// data.
        /// </summary>
        private void AddEntity() {
            // Uses the disconnect label, so the undo step is named differently from the connect
            // tools.
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAsDrilledDisconnect);

            _Manager.EntityOwner.UndoManager.MarkForEditUndo(_Hole);
            _Hole.ClearHoleDeviationData();

            _Manager.EntityOwner.UndoManager.CommitTransaction();

            // The clicked location becomes the mouse reference point for the next click.
            _Manager.EditView.SetMouseRefPoint(_CurrentCoords);
            _Manager.EntityOwner.RefreshViews();
            Calnoza.WinForms.NotificationMgr.PostNotification(new NotificationUpdate());

            // The reference is dropped right away, so no hole stays held between clicks.
            _Hole = null;
        }

        public override void KeyDown(KeyEventArgs e) {
            if(_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            // While Control is held, the tool cursor is shown and the status text is blanked.
            if(e.Control) {
                _Manager.EditView.ViewCursor = Cursor;
                BaseTool.SetProgressStatus(0, "");
            }
        }

        public override void KeyUp(KeyEventArgs e) {
            if(_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            // Once Control is no longer held, the cross cursor returns if the snap target can be
            // joined at its grip.
            if(!e.Control && AllowSnap && _TargetObject != null && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                _Manager.EditView.ViewCursor = Cursors.Cross;

            _Manager.EditView.RefreshViewImmediate();
        }


        public override bool ToolBusy() {
            // Never busy, because every action completes within a single click.
            return false;
        }
    }
}
