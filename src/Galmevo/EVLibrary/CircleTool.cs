/*
 * Lets the user draw a circle by clicking its centre and then a point on its rim; the distance
 * between the two world points becomes the radius. The first left click sets _Active, MouseMove
 * updates the rim point and status text, and AfterRender draws a centre-to-rim preview line. The
 * second click, Finish or Close commits the circle through AddEntity. The circle's normal is the
 * view's ScreenNormal at commit time, and _FineMode is passed on to the circle unchanged. V and H
 * pin the screen x or y to the previous click, and S toggles snapping to objects.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using System;
using System.Drawing;
using DevExpress.XtraBars;
using Galmevo.EVLibrary.Properties;
using QuateLio;
using Galmevo.WinForms;


namespace Galmevo.EVLibrary
{
    public class CircleTool : BaseTool
    {
        /// <summary>
        /// Screen location of the last left click, read by the V and H constraints.
        /// </summary>
        Point _MouseStart = new Point();
        bool _Active = false;
        /// <summary>
        /// Set only by the three-argument constructor and only forwarded to CircleClass.
        /// </summary>
        bool _FineMode = false;

		T3DVector _StartCoords = new T3DVector();
		T3DVector _CurrentCoords = new T3DVector();

        public CircleTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCircleTool;
            _ToolHint = strResources.stCircleToolHint;
        }

        public CircleTool(BarButtonItem button)
            : base((BarBaseButtonItem)button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCircleTool;
            _ToolHint = strResources.stCircleToolHint;
        }

        public CircleTool(BarButtonItem button, bool fineMode)
            : base((BarBaseButtonItem)button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCircleTool;
            _ToolHint = strResources.stCircleToolHint;
            _FineMode = fineMode;
        }

        public override Cursor Cursor
        {
            get
            {
                // Builds a new Cursor from the embedded resource bytes on every read.
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Resources.PointTool);
                return new System.Windows.Forms.Cursor(cursorStream);
            }
        }

        /// <summary>
        /// Rebuilds the menu on each call; _mnuCoords is kept so BeforePopup can set its check
        /// state, and the last item has no handler.
        /// </summary>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem menuItem = new BarButtonItem( _Manager._BarManager, strResources.stCloseTool );
            menuItem.ItemClick += mnuClose_Click;
            popup.AddItem(menuItem);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stFinishEntry);
            menuItem.ItemClick += mnuFinishEntry_Click;
            popup.AddItem(menuItem);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCancelEntry);
            menuItem.ItemClick += mnuCancelEntry_Click;
            popup.AddItem(menuItem);

            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = strResources.stCoordsBox;
            _mnuCoords.ItemClick += mnuCoords_Click;
            popup.AddItem(_mnuCoords);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCloseMenu);
            popup.AddItem(menuItem);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector coords = new T3DVector();
                
                int x = e.X;
                int y = e.Y;

                // With a last click at (100,50), the mouse at (130,80) and V held, the point used
                // is (100,80); H pins y the same way.
                if (IsKeyPressed(Keys.V))
                {
                    x = _MouseStart.X;
                }

                if (IsKeyPressed(Keys.H))
                {
                    y = _MouseStart.Y;
                }

                // Object snapping and then grid snapping both act on coords, so the grid step
                // works on the object-snapped point.
                _Manager.EditView.ScreenToWorld(x, y, coords);
                SnapToTarget(x, y, coords);

                _Manager.EditView.SnapPointToGrid(coords);

                // Second click: the snapped point fixes the radius and the circle is committed.
                if (_Active)
                {
                    _CurrentCoords.AssignData(coords);
                    AddEntity();
                    _Active = false;
                    SetProgressStatus(0.0, "");
                    _Manager.EditView.RefreshViewImmediate();

                    // Collapses the rim point back onto the centre once the circle is committed.
                    _CurrentCoords.AssignData(_StartCoords);
                }
                else
                {
                    // First click fixes the centre; the rim starts on it, so the preview and the
                    // radius are zero until the mouse moves.
                    _StartCoords.AssignData(coords);
                    _Active = true;
                    _CurrentCoords.AssignData(coords);
                    SetProgressStatus(0.0, strResources.stEndCircleTool);
                }

                _MouseStart = e.Location;
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Active)
            {
                // Clears any earlier snap target; moving does no snapping, so the rim follows the
                // raw cursor.
                _TargetObject = null;

                int x = e.X;
                int y = e.Y;

                if (IsKeyPressed(Keys.V))
                {
                    x = _MouseStart.X;
                }

                if (IsKeyPressed(Keys.H))
                {
                    y = _MouseStart.Y;
                }

                // The unsnapped cursor position becomes the rim point.
                _Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);
                _Manager.EditView.RefreshViewImmediate();
                // The status shows the live radius (the 3D distance from centre to rim), formatted
                // by ShowMeasure and inserted into the end-of-tool prompt.
                SetProgressStatus(0.0, String.Format(strResources.stEndCircleTool, UIEditControlsMgr.ShowMeasure( "{0} {1}", T3DVector.Distance3D(_StartCoords, _CurrentCoords)) ));
            }
        }

        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            // Closing while a circle is pending commits it rather than discarding it.
            if (_Active) AddEntity();
            _Active = false;

            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate();
        }

        /// <summary>
        /// Discards the pending centre without creating a circle.
        /// </summary>
        void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            _Active = false;
            SetProgressStatus(0.0, "");
            _Manager.EditView.RefreshViewImmediate();
        }

        void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            // Commits only when an entry is pending, so Finish with no centre set adds nothing.
            if (_Active) AddEntity();
            _Active = false;
            SetProgressStatus(0.0, "");
            _Manager.EditView.RefreshViewImmediate();
        }

        private void AddEntity()
        {
            // A radius below 0.01 drops the entry; otherwise it is clamped into 0.1 to
            // CircleClass.MAX_RADIUS, so 0.05 becomes 0.1 and 0.5 is kept.
            double aRadius = EVGeometricAlgor.Distance3D(_CurrentCoords, _StartCoords);
            if (aRadius < 0.01) return;
            aRadius = System.Math.Max(0.1, aRadius);
            aRadius = System.Math.Min(CircleClass.MAX_RADIUS, aRadius);
            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stAddCircle);
            // The plane normal comes from the current screen normal, so the circle's orientation
            // depends on the view at commit time.
            CircleClass aCircle = new CircleClass(_StartCoords, _Manager.EditView.ScreenNormal, aRadius,
                _Manager.EntityOwner.LayerManager.DefaultLayer, _FineMode);
            aCircle.Layer.Visible = true;
            _Manager.EntityOwner.AddEntity(aCircle, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(aCircle);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // Moves the view's reference point to the rim point.
            _Manager.EditView.SetMouseRefPoint(_CurrentCoords);
            _Manager.EntityOwner.RefreshViews();
        }

        public override void KeyPress(KeyPressEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                // S in either case flips snap-to-object while manager, view and owner are all set.
                if ((e.KeyChar == 's') || (e.KeyChar == 'S'))
                {
                    ToggleSnapToObject();
                }

                // Escape the tool
                if (e.KeyChar == (char)27 && _Active == true)
                {
                    // Drops the pending circle without committing it, the same as Cancel.
                    _Active = false;
                    SetProgressStatus(0.0, "");
                    _Manager.EditView.RefreshViewImmediate();
                    SetProgressStatus(0.0, "");
                }
            }
        }

        public override void KeyDown(KeyEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                if (e.Control)
                {
                    // While Ctrl is held, the tool's own cursor replaces any snap cross.
                    _Manager.EditView.ViewCursor = Cursor;
                    SetProgressStatus(0.0, "");
                }
            }
        }

        public override void KeyUp(KeyEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                // Releasing Ctrl restores the cross cursor when snapping is allowed and the target
                // can join at _TargetGrip.
                if (e.Control == false && AllowSnap == true)
                {
                    if ((_TargetObject != null) && (_TargetObject != null))
                        if (_TargetObject.CanJoin(_TargetGrip))
                        {
                            _Manager.EditView.ViewCursor = Cursors.Cross;
                        }
                }

                _Manager.EditView.RefreshViewImmediate();
            }
        }

        public override void BeforePopup(PopupMenu menu)
        {
            // Needs _mnuCoords from PopulatePopupMenu before the menu first opens.
            _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        public override void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            base.MouseStill(e);

            if (AllowSnap == true && _TargetObject != null && IsControlDown() == false && (_TargetObject != null) && _TargetObject.CanJoin(_TargetGrip))
            {
                _Manager.EditView.ViewCursor = Cursors.Cross;
                // Grip -1 takes the join path: the mouse point is passed by reference to Join and
                // becomes the reference point. Any other grip index uses that grip's position.
                if (_TargetGrip == -1)
                {
                    SetProgressStatus(0.0, strResources.stJoinPossible);

                    T3DVector realWorldCoords = new T3DVector();
                    _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, realWorldCoords);

                    _TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref realWorldCoords);
                    _Manager.SetMouseRefPoint(realWorldCoords, true);
                }
                else
                {
                    SetProgressStatus(0.0, strResources.stJoinPossibleGrip);
                    _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                }
            }
        }

        
        /// <summary>
        /// The preview is a straight centre-to-rim radius line, drawn only while an entry is
        /// pending.
        /// </summary>
        public override void AfterRender( EVOpenGLControl control )
        {
			if (!_Active)
			{
				return;
			}

			float x;
			float y;
			List<Point> list = new List<Point>();

			_Manager.EditView.WorldToScreen(_StartCoords, out x, out y);
			list.Add(new Point(Convert.ToInt32(x), Convert.ToInt32(y)));

			_Manager.EditView.WorldToScreen(_CurrentCoords, out x, out y);
			list.Add(new Point(Convert.ToInt32(x), Convert.ToInt32(y)));

			_Manager.EditView.DrawPolyline(list, 1);
        }

        /// <summary>
        /// Busy exactly between the centre click and the commit or cancel.
        /// </summary>
        public override bool ToolBusy()
        {
            return _Active;
        }
	}
}
