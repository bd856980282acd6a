/*
 * Lets the user draw a straight section line in the edit view and stores it as a section entity.
 * The first left click fixes the start point and sets _Active. MouseMove then tracks the cursor
 * into _CurrentCoords, and AfterRender draws the line between the two points. The second click, or
 * Finish Entry, calls AddEntity, which adds the section on layer 38 inside one undo transaction.
 * Holding V or H pins the screen X or Y to the last click, and MouseStill shows join feedback when
 * snapping is possible. A workbox form, created on the first OnClick and hidden when the tool
 * closes, supplies the ID of each new section.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Galmevo.WinForms;

namespace Galmevo.SPCommon
{
    public class SPSectionTool : BaseTool
    {
        /// <summary>
        /// Screen position of the most recent left click; the V and H locks measure from it.
        /// </summary>
        private Point _MouseStart;
        /// <summary>
        /// World start and end of the section being drawn. After a section is added the end is
        /// copied into the start, so both hold the same point until the next first click.
        /// </summary>
        private T3DVector _StartCoords = new T3DVector();
        private T3DVector _CurrentCoords = new T3DVector();
        /// <summary>
        /// Follows the same start and end, and is used only to report length and angles on the
        /// status bar while drawing.
        /// </summary>
        private PolarVector _Vector = new PolarVector();
        /// <summary>
        /// True between the first and second click of a section; ToolBusy reports it, and
        /// AfterRender draws only while it is set.
        /// </summary>
        private bool _Active;
        /// <summary>
        /// Created on the first OnClick and kept afterwards, so later activations reuse the same
        /// window.
        /// </summary>
        private System.Windows.Forms.Form _Workbox;

        public SPSectionTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stSectionTool;
            _ToolHint = StrResources.stSectionToolHint;
        }

        public SPSectionTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stSectionTool;
            _ToolHint = StrResources.stSectionToolHint;
        }

        // Properties:
        public override System.Windows.Forms.Cursor Cursor
        {
            // Builds a new Cursor from the embedded resource bytes on every read.
            get
            {
                Stream csrStream = new MemoryStream(Properties.Resources.PointTool);
                return new System.Windows.Forms.Cursor(csrStream);
            }
        }

        /// <summary>
        /// Null until OnClick has created the workbox.
        /// </summary>
        private frmSectionToolWorkbox _ToolWorkbox => _Workbox as frmSectionToolWorkbox;


        // Public Methods:
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // Menu order is close tool, finish, cancel, coordinates toggle, the view orientation
            // entries, then a last item with no click handler attached. _mnuCoords is created
            // here, so BeforePopup depends on this having run first.
            popup.ClearLinks();
            BarItem menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool); // 0
            menuItem.ItemClick += mnuClose_Click;
            popup.AddItem(menuItem);
            menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stFinishEntry); // 1
            menuItem.ItemClick += new ItemClickEventHandler(mnuFinishEntry_Click);
            popup.AddItem(menuItem);
            menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry); // 2
            menuItem.ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
            popup.AddItem(menuItem);
            _mnuCoords = new BarCheckItem(_Manager._BarManager) { Caption = StrResources.stCoordsBox };
            _mnuCoords.ItemClick += mnuCoords_Click;
            popup.AddItem(_mnuCoords);
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            menuItem = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(menuItem);
        }

        // Shows the section tool workbox
        public override void OnClick()
        {
            if (_Workbox == null)
            {
                _Workbox = new frmSectionToolWorkbox { Owner = AppUtils.MainForm };
                _ToolWorkbox.Tool = this;
            }
            _Workbox.Show(AppUtils.MainForm);
            // Layer 38 is the layer AddEntity puts new sections on.
            EnsureLayerVisible(38, true);
        }

        public override void Closing()
        {
            if (_Workbox != null)
            {
                _Workbox.Hide();
            }
        }

        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            // Clearing _Active first stops AfterRender from drawing a leftover line during the
            // refresh.
            _Active = false;
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate(null);
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            // Passing false means this menu item only abandons the current line and never closes
            // the tool.
            OnCancelEntry(false);
        }

        public override void OnCancelEntry(bool esc)
        {
            // Two-stage cancel: an unfinished line is dropped first, and only when nothing is in
            // progress does Escape close the tool.
            if (_Active)
            {
                _Active = false;
                BaseTool.SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate(null);
            }
            else
            {
                if (esc)
                {
                    _Manager.CloseTool(this);
                    _Manager.EditView.RefreshViewImmediate(null);
                }
            }
        }

        private void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            // Uses the end point from the last MouseMove. After a completed section the start and
            // end coincide, so finishing again without a new first click adds nothing, because
            // AddEntity rejects the line as too short.
            AddEntity();
            _Active = false;
            BaseTool.SetProgressStatus(0, "");
            _Manager.EditView.RefreshViewImmediate(null);
        }

        private void AddEntity()
        {
            var length = EVGeometricAlgor.Distance3D(_CurrentCoords, _StartCoords);

            // Lines shorter than 0.01 world units, such as a second click on the same spot, are
            // dropped without a message.
            if (length < 0.01) return;

            var id = _ToolWorkbox.GetNextSectionID();
            var blast = _Manager.EntityOwner as SPBlast;

            // A duplicate ID is accepted only if the user answers OK; Cancel returns before
            // anything is added.
            if (blast.Entities().OfType<SPSectionClass>().Any(x => x.ID == id))
            {
                if (XtraMessageBox.Show(StrResources.stSectionToolDuplicateID, StrResources.stWarning, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel) return;
            }

            // The section takes the current start and end and layer 38, and that layer is then
            // forced visible.
            var section = new SPSectionClass(_StartCoords, _CurrentCoords, _Manager.EntityOwner.LayerManager.LayerByID(38))
            {
                ID = id
            };

            var layer = section.Layer;
            layer.Visible = true;
            
            // Add the section
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddSection);
            // Adding, marking for undo and committing inside one transaction makes the section a
            // single undo step.
            _Manager.EntityOwner.AddEntity(section, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(section);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EditView.SetMouseRefPoint(_CurrentCoords);
            _Manager.EntityOwner.RefreshViews(false);
        }

        public override void KeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                // Character 27 is Escape. It drops an unfinished line, or closes the tool when
                // none is in progress, matching OnCancelEntry(true).
                if (e.KeyChar == 27)
                {
                    if (_Active)
                    {
                        _Active = false;
                        BaseTool.SetProgressStatus(0, "");
                        _Manager.EditView.RefreshViewImmediate(null);
                        BaseTool.SetProgressStatus(0, "");
                    }
                    else
                    {
                        _Manager.CloseTool(this);
                        _Manager.EditView.RefreshViewImmediate(null);
                    }
                }
            }
        }

        // Called when key held down
        public override void KeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                // MouseStill skips snap feedback while Control is down, so the tool's own cursor
                // replaces the snap cross and the status hint is cleared.
                if (e.Control)
                {
                    _Manager.EditView.ViewCursor = Cursor;
                    BaseTool.SetProgressStatus(0, "");
                }
            }
        }

        // Called when key released
        public override void KeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                // On releasing Control the cross cursor returns if the current target can still be
                // joined; the view is refreshed on every key release.
                if (!e.Control)
                {
                    if ((AllowSnap) && (_TargetObject != null) && (_TargetObject != null) && (_TargetObject.CanJoin(_TargetGrip)))
                    {
                        _Manager.EditView.ViewCursor = System.Windows.Forms.Cursors.Cross;
                    }
                }
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        public override void BeforePopup(PopupMenu menu)
        {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        public override void MouseStill(System.Windows.Forms.MouseEventArgs e)
        {
            if ((_Manager == null) || (_Manager.EditView == null) || (_Manager.EntityOwner == null)) return;
            base.MouseStill(e);
            // Snap feedback needs snapping allowed, a target that accepts a join at _TargetGrip,
            // and Control not held.
            if ((AllowSnap) && (_TargetObject != null) && (!IsControlDown()) && (_TargetObject.CanJoin(_TargetGrip)))
            {
                _Manager.EditView.ViewCursor = System.Windows.Forms.Cursors.Cross;
                // A grip index of -1 means no particular grip, so Join works out the point on the
                // target from the cursor position; otherwise the reference point is that grip's
                // own position.
                if (_TargetGrip == -1)
                {
                    BaseTool.SetProgressStatus(0, StrResources.stJoinPossible);
                    var coords = new T3DVector();
                    _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
                    _TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref coords);
                    _Manager.SetMouseRefPoint(coords, true);
                }
                else
                {
                    BaseTool.SetProgressStatus(0, StrResources.stJoinPossibleGrip);
                    _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                }
            }
        }

        // Handles mouse button presses
        public override void MouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                var coords = new T3DVector();
                int X = e.X;
                int Y = e.Y;

                // V keeps the screen X of the last click and H keeps its Y, so the point lines up
                // with it on screen; holding both repeats the last click position.
                if (IsKeyPressed(System.Windows.Forms.Keys.V))
                {
                    X = _MouseStart.X;

                }
                if (IsKeyPressed(System.Windows.Forms.Keys.H))
                {
                    Y = _MouseStart.Y;
                }

                _Manager.EditView.ScreenToWorld(X, Y, coords);
                // Snapping may move coords onto a nearby object before they are stored.
                SnapToTarget(X, Y, coords);

                // On the second click the end is stored, the section added, and the end copied
                // into the start. A new line still needs a fresh first click, because _Active is
                // cleared.
                if (_Active)
                {
                    _CurrentCoords.AssignData(coords);
                    AddEntity();

                    _Active = false;
                    BaseTool.SetProgressStatus(0, "");
                    _Manager.EditView.RefreshViewImmediate(null);
                    _StartCoords.AssignData(_CurrentCoords);
                }
                else
                {
                    // On the first click, start and end are both the click point, so the preview
                    // begins at zero length.
                    _Vector.AssignStart(coords);
                    _StartCoords.AssignData(coords);
                    _Active = true;
                    _CurrentCoords.AssignData(coords);
                    BaseTool.SetProgressStatus(0, StrResources.stSectionToolEnd);
                }
                // Updated after every left click, so the V and H locks always refer to the latest
                // click.
                _MouseStart = e.Location;
            }
        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (_Active)
            {
                // Drops the snap target found at an earlier pause, so it is not carried along
                // while the cursor moves.
                _TargetObject = null;
                int X = e.X;
                int Y = e.Y;

                if (IsKeyPressed(System.Windows.Forms.Keys.V)) X = _MouseStart.X;

                if (IsKeyPressed(System.Windows.Forms.Keys.H)) Y = _MouseStart.Y;

                // No snapping is applied here; the preview end follows the raw or axis-locked
                // cursor.
                _Manager.EditView.ScreenToWorld(X, Y, _CurrentCoords);
                _Vector.AssignEnd(_CurrentCoords);
                _Manager.EditView.RefreshViewImmediate(null);
                // The vertical angle is shifted down by π/2 before display.
                BaseTool.SetProgressStatus(0, UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), (_Vector.VertAngle() - System.Math.PI / 2)));
            }
        }

        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!_Active) return;

            {
                var points = new List<Point>();
                // Both world points are projected to the screen on every render, so the preview
                // stays in place when the view changes.
                _Manager.EditView.WorldToScreen(_StartCoords, out float X, out float Y);
                points.Add(new Point(Convert.ToInt32(X), Convert.ToInt32(Y)));
                _Manager.EditView.WorldToScreen(_CurrentCoords, out X, out Y);
                points.Add(new Point(Convert.ToInt32(X), Convert.ToInt32(Y)));
                _Manager.EditView.DrawPolyline(points, 1);
            }
        }

        public override bool ToolBusy()
        {
            return _Active;
        }

        private void DebugCoord(string s, T3DVector p)
        {
            Console.WriteLine(s + "\t" + UIEditControlsMgr.ShowCoords(null, p.X, p.Y, p.Z));
        }
    }
}
