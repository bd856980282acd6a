/*
 * An editor tool that turns two clicked point entities into as-drilled data. The data either
 * becomes a new as-drilled entity or, when connect-to-hole is on, is appended to a clicked simple
 * hole as deviation data. MouseDown drives a small state machine (Ready, FirstPoint, then
 * optionally BothPoints) and calls AddEntity once enough picks exist, then resets the picks.
 * MouseMove keeps _CurrentCoords on the cursor, and AfterRender uses it to draw a rubber-band line
 * from the picked points. Cancel, close and toggling the option all return the tool to Ready, and
 * the option is persisted in user data under one key.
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
    public class SPTAsDrilledPointTool : BaseTool {
        #region Fields
        /// <summary>
        /// Picking progress: Ready waits for the first point, FirstPoint for the second, and
        /// BothPoints (connect-to-hole mode only) for the target hole.
        /// </summary>
        private enum ToolState {
            Ready,
            FirstPoint,
            BothPoints
        };

        private PointClass _Point1;
        private PointClass _Point2;

        private SPTSimpleHole _Hole;

        /// <summary>
        /// Shared end of the rubber band: MouseDown sets it at each accepted click, MouseMove
        /// overwrites it with the cursor position, AfterRender draws to it, and AddEntity uses it
        /// as the new mouse reference point.
        /// </summary>
        private T3DVector _CurrentCoords = new T3DVector();

        private Point _MouseStart;
        private ToolState _ToolState;

        private bool _ConnectToHole;
        private BarCheckItem _mnuConnectToHole;
        #endregion

        public SPTAsDrilledPointTool() {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stAsDrilledPointTool;
            _ToolHint = Properties.strResources.stAsDrilledPointToolHint;
        }

        public SPTAsDrilledPointTool(BarButtonItem button) : base(button) {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stAsDrilledPointTool;
            _ToolHint = Properties.strResources.stAsDrilledPointToolHint;

            // Only this constructor restores the saved option (false when nothing is stored); the
            // parameterless one leaves it false.
            _ConnectToHole = Calnoza.WinForms.AppUtils.UserData.asBool("AsDrilled/ConnectToHole", false);
        }

        #region Properties
        public bool ConnectToHole {
            get { return _ConnectToHole; }
            set { _ConnectToHole = value; }
        }
        #endregion

        public override Cursor Cursor {
            get {
                // A new Cursor is built from the embedded resource on every read of the property,
                // including each Control key press in KeyDown.
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Properties.Resources.AsDrilledPoints);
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

            // Kept in a field so BeforePopup can re-sync its check mark, because the flag can also
            // change through the ConnectToHole property.
            _mnuConnectToHole = new BarCheckItem(_Manager._BarManager, _ConnectToHole);
            _mnuConnectToHole.Caption = Properties.strResources.stAsDrilledConnectToHole;
            _mnuConnectToHole.ItemClick += new ItemClickEventHandler(mnuConnectToHole_Click);
            popup.AddItem(_mnuConnectToHole);

            // No click handler is attached to this item here.
            barItem = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseMenu);
            popup.AddItem(barItem);
        }

        public override void BeforePopup(PopupMenu menu) {
            _mnuConnectToHole.Checked = _ConnectToHole;
        }

        public override void MouseDown(MouseEventArgs e) {
            if(e.Button != MouseButtons.Left) return; else {

                T3DVector C = new T3DVector();
                int X = e.X, Y = e.Y;

                // The click is converted to world coordinates and may then be snapped; the
                // resulting _TargetObject decides what the click picked, and a click with no
                // target changes no state.
                _Manager.EditView.ScreenToWorld(X, Y, C);
                SnapToTarget(X, Y, C);

                if(_TargetObject != null) {
                    switch(_ToolState) {
                        case ToolState.Ready:   // get first point
                            // Only point entities can start an entry; clicks on anything else
                            // leave the tool in Ready.
                            if(_TargetObject.Entity is PointClass) {
                                _Point1 = _TargetObject.Entity as PointClass;

                                _Point1.Selected = true;

                                _ToolState = ToolState.FirstPoint;
                                _Point2 = null;
                                _Hole = null;

                                // Seeds the rubber band at the click so AfterRender has an end
                                // before the first mouse move.
                                _CurrentCoords.AssignData(C);
                                BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledPointEnd);
                            }
                            break;
                        case ToolState.FirstPoint:   // get second point
                            if(_TargetObject.Entity is PointClass) {
                                // Reference comparison: clicking the first point again is ignored,
                                // so both ends are always distinct entities.
                                if(_Point1 != (_TargetObject.Entity as PointClass)) {
                                    _Point2 = _TargetObject.Entity as PointClass;

                                    _Point2.Selected = true;

                                    if(_ConnectToHole) {
                                        _ToolState = ToolState.BothPoints;

                                        _CurrentCoords.AssignData(C);
                                        BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledPointHole);
                                    } else {
                                        // Without connect-to-hole, two points are enough, so the
                                        // entity is created immediately and the tool starts over.
                                        AddEntity();
                                        _ToolState = ToolState.Ready;

                                        BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledPointStart);
                                        _Manager.EditView.RefreshViewImmediate();

                                        // Cleared only after AddEntity, which reads both points.
                                        _Point1 = null;
                                        _Point2 = null;
                                    }
                                }
                            }
                            break;
                        case ToolState.BothPoints: // get third point
                            // The coordinates update on any targeted click, but the state stays
                            // BothPoints until an SPTSimpleHole is hit.
                            _CurrentCoords.AssignData(C);

                            if(_TargetObject.Entity is SPTSimpleHole) {
                                _Hole = _TargetObject.Entity as SPTSimpleHole;

                                AddEntity();
                                _ToolState = ToolState.Ready;

                                BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledPointStart);
                                _Manager.EditView.RefreshViewImmediate();

                                _Point1 = null;
                                _Point2 = null;
                                _Hole = null;
                            }
                            break;
                    }
                }
                _MouseStart = e.Location;
            }
        }

        public override void MouseMove(MouseEventArgs e) {
            if(_ToolState != ToolState.Ready) {
                // While an entry is in progress, any movement drops the snap target and writes the
                // raw cursor position into _CurrentCoords before redrawing.
                _TargetObject = null;

                int X = e.X, Y = e.Y;
                _Manager.EditView.ScreenToWorld(X, Y, _CurrentCoords);
                _Manager.EditView.RefreshViewImmediate();
            }
        }

        public override void MouseStill(MouseEventArgs e) {
            if(_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            base.MouseStill(e);

            // Snapping is skipped while Control is held. Grip -1 means join somewhere along the
            // target, computed from the cursor; otherwise the reference point is that grip's own
            // coordinate.
            if(AllowSnap && _TargetObject != null && (!IsControlDown())) {
                if(_TargetObject.CanJoin(_TargetGrip)) {
                    _Manager.EditView.ViewCursor = Cursors.Cross;
                    if(_TargetGrip == -1) {
                        T3DVector C = new T3DVector();
                        _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, C);
                        _TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref C);

                        _Manager.SetMouseRefPoint(C, true);
                    } else
                        _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                }
            }
        }

        /// <summary>
        /// Unlike cancel, closing resets even when the tool is idle, then deselects, closes the
        /// tool and clears the status text.
        /// </summary>
        protected override void mnuClose_Click(object sender, EventArgs e) {
            _ToolState = ToolState.Ready;
            _Hole = null;
            _Point1 = null;
            _Point2 = null;

            _Manager.EntityOwner.SelectNone();
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate();
            BaseTool.SetProgressStatus(0, "");
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e) {
            OnCancelEntry(false);
        }

        public override void OnCancelEntry(bool esc) {
            // Does nothing when idle; otherwise it drops all picks and selection and restores the
            // start prompt.
            if(_ToolState != ToolState.Ready) {
                _ToolState = ToolState.Ready;
                _Hole = null;
                _Point1 = null;
                _Point2 = null;

                _Manager.EntityOwner.SelectNone();
                BaseTool.SetProgressStatus(0, Properties.strResources.stAsDrilledPointStart);
                _Manager.EditView.RefreshViewImmediate();
            }
        }

        /// <summary>
        /// Wraps the change in one undo transaction. It expects _Point1 and _Point2 to be set, and
        /// _Hole too when connect-to-hole is on. The data is built by the current blast context
        /// from the two point coordinates, in pick order.
        /// </summary>
        private void AddEntity() {
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAsDrilledConnect);

            SPTAsDrilledClass data = (Galmevo.CommonDesign.BlastContext.Context as SPTBlast).FromPoleImport(_Point1.Coords, _Point2.Coords);

            if(_ConnectToHole) {
                // The hole is marked for edit undo before its deviation data changes, so undo can
                // restore its earlier state.
                _Manager.EntityOwner.UndoManager.MarkForEditUndo(_Hole);
                _Hole.AddHoleDeviationData(data);
            } else {
                SPTAsDrilled asDrilled = new SPTAsDrilled(data);

                // New as-drilled entities always go on the as-drilled layer looked up by its fixed
                // ID.
                asDrilled.Layer = _Manager.EntityOwner.LayerManager.LayerByID(AsDrilledEntityOwner.LAYER_AS_DRILLED);

                _Manager.EntityOwner.AddEntity(asDrilled);
                // Registered for undo after it has been added to the owner.
                _Manager.EntityOwner.UndoManager.MarkForAddUndo(asDrilled);                
            }

            _Manager.EntityOwner.UndoManager.CommitTransaction();

            _Manager.EntityOwner.SelectNone();
            // The reference point becomes the last accepted click, which is the hole click in
            // connect mode or the second point click otherwise.
            _Manager.EditView.SetMouseRefPoint(_CurrentCoords);
 
            _Manager.EntityOwner.RefreshViews();
            Calnoza.WinForms.NotificationMgr.PostNotification(new NotificationUpdate());
        }

        public override void KeyDown(KeyEventArgs e) {
            if(_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            // Holding Control shows the tool's own cursor and clears the prompt; MouseStill also
            // stops snapping while Control is down.
            if(e.Control) {
                _Manager.EditView.ViewCursor = Cursor;
                BaseTool.SetProgressStatus(0, "");
            }
        }

        public override void KeyUp(KeyEventArgs e) {
            if(_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            // On release, the cross cursor returns only if the current target can still be joined
            // at its grip.
            if(!e.Control && AllowSnap && _TargetObject != null && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                _Manager.EditView.ViewCursor = Cursors.Cross;

            _Manager.EditView.RefreshViewImmediate();
        }

        public override void AfterRender(EVOpenGLControl control) {
            // Draws only mid-entry. In FirstPoint the line has two vertices (first point to
            // cursor); in BothPoints it has three (first point, second point, cursor).
            if(_ToolState == ToolState.Ready) return;

            List<System.Drawing.Point> points = new List<System.Drawing.Point>();
            float X, Y;

            _Manager.EditView.WorldToScreen(_Point1.Coords, out X, out Y);
            // Screen floats are rounded to whole pixels with Convert.ToInt32, so 10.5 becomes 10
            // and 11.5 becomes 12.
            points.Add(new System.Drawing.Point(Convert.ToInt32(X), Convert.ToInt32(Y)));

            if(_Point2 != null) {
                _Manager.EditView.WorldToScreen(_Point2.Coords, out X, out Y);
                points.Add(new System.Drawing.Point(Convert.ToInt32(X), Convert.ToInt32(Y)));
            }

            _Manager.EditView.WorldToScreen(_CurrentCoords, out X, out Y);
            points.Add(new System.Drawing.Point(Convert.ToInt32(X), Convert.ToInt32(Y)));

            _Manager.EditView.DrawPolyline(points, 1);
        }

        public override bool ToolBusy() {
            // Reports busy while any pick is pending.
            return _ToolState != ToolState.Ready;
        }

        private void mnuConnectToHole_Click(object sender, EventArgs e) {
            // The new value is saved right away, and any partial entry is cancelled because the
            // two modes need different pick sequences.
            _ConnectToHole = !_ConnectToHole;
            Calnoza.WinForms.AppUtils.UserData.SetValue("AsDrilled/ConnectToHole", _ConnectToHole);

            OnCancelEntry(false);
        }
    }
}
