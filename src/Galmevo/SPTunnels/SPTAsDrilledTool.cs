/*
 * Attaches deviation data to holes through two click paths picked at run time by
 * System.Diagnostics.Debugger.IsAttached. In the two-click path, MouseDown stores the picked trace
 * in _AsDrilled and sets _Active. MouseMove and AfterRender then draw a line from the trace to the
 * cursor until a hole is clicked and AddEntity moves the data across. In the single-click path,
 * _Active stays false and AddEntity2 edits the hole straight away. OnCancelEntry, mnuClose_Click
 * and the end of each successful pick all return the tool to inactive with both references null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;

namespace Galmevo.SPTunnels {
    /// <summary>
    /// Attaches deviation data to a hole. With a debugger attached, the user picks an existing
    /// as-drilled entity and then a hole, and the entity is consumed. Otherwise, clicking a hole
    /// calls the parameterless AddHoleDeviationData directly.
    /// </summary>
    public class SPTAsDrilledTool : BaseTool {
        #region Fields
        /// <summary>
        /// The trace chosen by the first click of the two-click path. It is set together with
        /// _Active, read by AfterRender and AddEntity, and deleted by AddEntity.
        /// </summary>
        private SPTAsDrilled _AsDrilled;
        /// <summary>
        /// Set only just before AddEntity or AddEntity2 runs and nulled right after, so between
        /// clicks it is always null.
        /// </summary>
        private SPTSimpleHole _Hole;

        /// <summary>
        /// True only between the first and second click of the two-click path. It gates MouseMove,
        /// AfterRender, OnCancelEntry and ToolBusy.
        /// </summary>
        private bool _Active;

        /// <summary>
        /// Live end of the preview line. After a successful connect, it also becomes the mouse
        /// reference point.
        /// </summary>
        private T3DVector _CurrentCoords = new T3DVector();
        #endregion

        public SPTAsDrilledTool() {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stAsDrilledTool;
            _ToolHint = Properties.strResources.stAsDrilledToolHint;
        }
    
        public SPTAsDrilledTool(BarButtonItem button) : base(button) {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stAsDrilledTool;
            _ToolHint = Properties.strResources.stAsDrilledToolHint;
        }

        /// <summary>
        /// Builds a new Cursor from the PointTool resource bytes on each read. KeyDown reads it to
        /// restore the tool cursor.
        /// </summary>
        public override Cursor Cursor {
            get {
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Properties.Resources.PointTool);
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
                T3DVector C = _Manager.EditView.ScreenToWorld(e.Location);

                SnapToTarget(e.X, e.Y, C);

                // A click that snaps to nothing is dropped in both paths and leaves all state
                // unchanged.
                if(_TargetObject != null) {
                    // The two-click flow runs only under a debugger. Normal runs take the
                    // single-click branch below.
                    if(System.Diagnostics.Debugger.IsAttached) {
                        if(_Active) {
                            _CurrentCoords.AssignData(C);

                            // While active, clicks that hit anything other than a hole keep the
                            // picked trace and wait.
                            if(_TargetObject.Entity is SPTSimpleHole) {
                                _Hole = _TargetObject.Entity as SPTSimpleHole;

                                // AddEntity reads _Hole and _AsDrilled, so they are cleared only
                                // after it returns.
                                AddEntity();
                                _Active = false;

                                BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledStartTool);
                                _Manager.EditView.RefreshViewImmediate();

                                _AsDrilled = null;
                                _Hole = null;
                            }
                        } else {
                            // The first click must hit an as-drilled entity. Other targets are
                            // ignored.
                            if(_TargetObject.Entity is SPTAsDrilled) {
                                _AsDrilled = _TargetObject.Entity as SPTAsDrilled;
                                _Active = true;

                                _Hole = null;

                                _CurrentCoords.AssignData(C);
                                BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledEndTool);
                            }
                        }
                    } else {
                        // Single-click path: _Active never becomes true here, so no preview line
                        // is drawn and the status prompt set by OnClick is left as it is.
                        if(_TargetObject.Entity is SPTSimpleHole) {
                            _Hole = _TargetObject.Entity as SPTSimpleHole;

                            AddEntity2();
                            _Active = false;
                            _Manager.EditView.RefreshViewImmediate();

                            _AsDrilled = null;
                            _Hole = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inactive moves do nothing. While active, the snap target is dropped so the preview line
        /// follows the unsnapped cursor position.
        /// </summary>
        public override void MouseMove(MouseEventArgs e) {
            if(_Active) {
                _TargetObject = null;

                _Manager.EditView.ScreenToWorld(e.X, e.Y, _CurrentCoords);
                _Manager.EditView.RefreshViewImmediate();
            }
        }

        /// <summary>
        /// Resets the pending pick and closes the tool. Unlike OnCancelEntry, it does not change
        /// the status text.
        /// </summary>
        protected override void mnuClose_Click(object sender, EventArgs e) {
            _Active = false;
            _Hole = null;
            _AsDrilled = null;

            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate();
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e) {
            OnCancelEntry(false);
        }

        /// <summary>
        /// Sets the start prompt when the tool is chosen.
        /// </summary>
        public override void OnClick() {
            BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledStartTool1);
        }

        /// <summary>
        /// Only a pick in progress is undone. The status text is blanked rather than set back to a
        /// prompt.
        /// </summary>
        public override void OnCancelEntry(bool esc) {
            if(_Active) {
                _Active = false;
                _Hole = null;
                _AsDrilled = null;

                BaseTool.SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate();
            }
        }

        /// <summary>
        /// Copies the trace's data to the hole and then deletes the trace inside the same
        /// transaction, so one undo restores both the hole and the trace.
        /// </summary>
        private void AddEntity() {
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAsDrilledConnect);

            // The hole is marked before its data changes so the undo step captures its prior
            // deviation data.
            _Manager.EntityOwner.UndoManager.MarkForEditUndo(_Hole);
            _Hole.AddHoleDeviationData(_AsDrilled.AsDrilled);

            _AsDrilled.Delete(true, false);

            _Manager.EntityOwner.UndoManager.CommitTransaction();

            // The click that chose the hole becomes the mouse reference point.
            _Manager.EditView.SetMouseRefPoint(_CurrentCoords);
            _Manager.EntityOwner.RefreshViews();
            Calnoza.WinForms.NotificationMgr.PostNotification(new NotificationUpdate());
        }

        /// <summary>
        /// Single-click path with no source trace. Only the hole edit is recorded for undo.
        /// </summary>
        private void AddEntity2() {
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAsDrilledConnect);

            _Manager.EntityOwner.UndoManager.MarkForEditUndo(_Hole);
            // Called with no arguments, so nothing picked by this tool is passed to the hole.
            _Hole.AddHoleDeviationData();
            _Manager.EntityOwner.UndoManager.CommitTransaction();

            // This path sets no mouse reference point, unlike AddEntity.
            _Manager.EntityOwner.RefreshViews();
            Calnoza.WinForms.NotificationMgr.PostNotification(new NotificationUpdate());
        }

        public override void KeyDown(KeyEventArgs e) {
            if(_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            // While Control is held, the tool cursor is restored and the status text is blanked.
            if(e.Control) {
                _Manager.EditView.ViewCursor = Cursor;
                BaseTool.SetProgressStatus(0, "");
            }
        }

        public override void KeyUp(KeyEventArgs e) {
            if(_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            // Once Control is no longer held, the cross cursor returns if the current snap target
            // can be joined at its grip.
            if(!e.Control && AllowSnap && _TargetObject != null && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                _Manager.EditView.ViewCursor = Cursors.Cross;

            _Manager.EditView.RefreshViewImmediate();
        }

        public override void AfterRender(EVOpenGLControl control) {
            if(!_Active) return;

            // _AsDrilled is non-null whenever _Active is true, because both are set together in
            // MouseDown.
            List<System.Drawing.Point> points = new List<System.Drawing.Point> {
                _Manager.EditView.WorldToScreen(_AsDrilled.Coords),
                _Manager.EditView.WorldToScreen(_CurrentCoords)
            };

            // Draws a single segment from the trace's Coords to the cursor.
            _Manager.EditView.DrawPolyline(points, 1);
        }

        public override bool ToolBusy() {
            // Busy only between the two clicks of the two-click path.
            return _Active;
        }
    }
}
