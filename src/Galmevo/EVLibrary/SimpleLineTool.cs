/*
 * Draws single straight segments with two clicks: the first click fixes _StartCoords, and the
 * second fixes the end, adds a SimpleLineClass and returns the tool to idle. Between the clicks,
 * MouseMove updates _CurrentCoords and the measurement vector, and AfterRender draws the segment
 * from the start to the pointer. Snapping, the V and H axis locks, Ctrl handling and the popup
 * menu follow the same pattern as the polyline tool. ToolBusy reports whether a first point is
 * waiting for its second.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using DevExpress.XtraBars;
using QuateLio;

namespace Galmevo.EVLibrary
{
    public class SimpleLineTool : BaseTool
    {
        /// <summary>
        /// Screen location of the last click, used by the V and H locks.
        /// </summary>
        Point _MouseStart;
        bool _Active;

        /// <summary>
        /// First point of the segment being drawn, in world space.
        /// </summary>
        T3DVector _StartCoords = new T3DVector();
        /// <summary>
        /// End point: the pointer position while drawing, and the clicked point once the segment is
        /// finished.
        /// </summary>
        T3DVector _CurrentCoords = new T3DVector();
        PolarVector _Vector = new PolarVector();

        public SimpleLineTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stSimpleLineTool;
            _ToolHint = Properties.strResources.stSimpleLineToolHint;
        }

        public SimpleLineTool(BarButtonItem button)
          : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stSimpleLineTool;
            _ToolHint = Properties.strResources.stSimpleLineToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                MemoryStream stream = new MemoryStream(Properties.Resources.PointTool);
                return new Cursor(stream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            BarItem item = (BarItem)(new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool));
            ((BarButtonItem)item).ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(item);
            item = (BarItem)(new BarButtonItem(_Manager._BarManager, Properties.strResources.stFinishEntry));
            ((BarButtonItem)item).ItemClick += new ItemClickEventHandler(mnuFinishEntry_Click);
            popup.AddItem(item);
            item = (BarItem)(new BarButtonItem(_Manager._BarManager, Properties.strResources.stCancelEntry));
            ((BarButtonItem)item).ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
            popup.AddItem(item);
            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            ((BarCheckItem)_mnuCoords).Caption = Properties.strResources.stCoordsBox;
            ((BarCheckItem)_mnuCoords).ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);
            item = (BarItem)(new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseMenu));
            popup.AddItem(item);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector coords = new T3DVector();
                int x = e.X;
                int y = e.Y;
                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;
                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;
                _Manager.EditView.ScreenToWorld(x, y, coords);
                SnapToTarget(x, y, coords);
                _Manager.EditView.SnapPointToGrid(coords);
                // The _Active flag decides which click this is: false means the segment starts
                // here, and true means it ends here.
                if (_Active)
                {   // endpoint
                    // The end takes the fully snapped click, not the unsnapped preview point from
                    // MouseMove.
                    _CurrentCoords.AssignData(coords);
                    AddEntity();
                    _Active = false;
                    SetProgressStatus(0, "");
                    _Manager.EditView.RefreshViewImmediate(null);
                    // Leaves the start equal to the end, so a later finish command measures zero
                    // length and adds nothing until a new start click.
                    _StartCoords.AssignData(_CurrentCoords);
                }
                else
                {   // start point
                    _Vector.AssignStart(coords);
                    _StartCoords.AssignData(coords);
                    _Active = true;
                    // The preview starts with zero length at the start point.
                    _CurrentCoords.AssignData(coords);
                    SetProgressStatus(0, Properties.strResources.stEndArrowTool);
                }
                // Updated on both clicks, so V and H lock to the most recent click.
                _MouseStart = e.Location;
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Active)
            {
                _TargetObject = null;
                int x = e.X;
                int y = e.Y;
                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;
                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;
                _Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);
                _Vector.AssignEnd(_CurrentCoords);
                _Manager.EditView.RefreshViewImmediate(null);
                SetProgressStatus(0, Galmevo.WinForms.UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - 1.5707963267948966));
            }
        }

        /// <summary>
        /// Closing discards an unfinished segment; unlike finishing, it adds nothing.
        /// </summary>
        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            _Active = false;
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate(null);
        }

        void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        public override void OnCancelEntry(bool esc)
        {
            if (_Active)
            {
                _Active = false;
                SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        /// <summary>
        /// Adds the segment from the start to the last pointer position, which is unsnapped because
        /// MouseMove does not snap.
        /// </summary>
        void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            AddEntity();
            _Active = false;
            SetProgressStatus(0, "");
            _Manager.EditView.RefreshViewImmediate(null);
        }

        void AddEntity()
        {
            // Segments shorter than 0.01 are dropped; for example, a start of (0,0,0) and an end
            // of (0.005,0,0) give 0.005 and no entity.
            double dist = EVGeometricAlgor.Distance3D(_CurrentCoords, _StartCoords);
            if (dist < 0.01)
                return;

            // The insert is one undoable transaction.
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAddSimpleLine);
            SimpleLineClass line = new SimpleLineClass(_StartCoords, _CurrentCoords, _Manager.EntityOwner.LayerManager.DefaultLayer);
            line.Layer.Visible = true;
            _Manager.EntityOwner.AddEntity(line, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(line);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // The finished end point becomes the view's reference point.
            _Manager.EditView.SetMouseRefPoint(_CurrentCoords);
            _Manager.EntityOwner.RefreshViews();
        }

        public override void KeyDown(KeyEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
            {
                // While Ctrl is held, the tool cursor replaces the join cross and the status is
                // cleared.
                if (e.Control)
                {
                    _Manager.EditView.ViewCursor = Cursor;
                    SetProgressStatus(0, "");
                }
            }
        }

        public override void KeyUp(KeyEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
            {
                // When Ctrl is released, the cross returns if a joinable target is still set.
                if ((!e.Control) && AllowSnap)
                {
                    if (_TargetObject != null && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                        _Manager.EditView.ViewCursor = Cursors.Cross;
                }
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        /// <summary>
        /// Needs _mnuCoords from PopulatePopupMenu; syncs its check mark with the manager's
        /// setting.
        /// </summary>
        public override void BeforePopup(PopupMenu menu)
        {
            ((BarCheckItem)_mnuCoords).Checked = _Manager.ShowCoordinates;
        }

        public override void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;
            base.MouseStill(e);
            // Join feedback is shown only when snapping is allowed, the target can join at the
            // current grip and Ctrl is not held.
            if (AllowSnap && _TargetObject != null && (!IsControlDown()) && _TargetObject.CanJoin(_TargetGrip))
            {
                _Manager.EditView.ViewCursor = Cursors.Cross;
                // With grip -1, the join point is computed from the pointer position; otherwise
                // the grip's own location is the reference point.
                if (_TargetGrip == -1)
                {
                    SetProgressStatus(0, Properties.strResources.stJoinPossible);
                    T3DVector coords = new T3DVector();
                    _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
                    _TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref coords);
                    _Manager.SetMouseRefPoint(coords, true);
                }
                else
                {
                    SetProgressStatus(0, Properties.strResources.stJoinPossibleGrip);
                    _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                }
            }
        }

        public override void AfterRender(EVOpenGLControl control)
        {
            if (_Active)
            {
                float wx, wy;
                // A fresh two-point list, holding the start and the live end, is built on each
                // render.
                List<Point> points = new List<Point>();
                _Manager.EditView.WorldToScreen(_StartCoords, out wx, out wy);
                points.Add(new Point(Convert.ToInt32(wx), Convert.ToInt32(wy)));
                _Manager.EditView.WorldToScreen(_CurrentCoords, out wx, out wy);
                points.Add(new Point(Convert.ToInt32(wx), Convert.ToInt32(wy)));
                // Draw mode 1, the same value the polyline tool uses for a plain polyline.
                _Manager.EditView.DrawPolyline(points, 1);
            }
        }

        public override bool ToolBusy()
        {
            return _Active;
        }

        /// <summary>
        /// Writes a label and the formatted coordinates to the console.
        /// </summary>
        void DebugCoord(string s, T3DVector p)
        {
            System.Console.WriteLine(s + "\t" + Galmevo.WinForms.UIEditControlsMgr.ShowCoords(null, p.X, p.Y, p.Z));
        }
    }
}
