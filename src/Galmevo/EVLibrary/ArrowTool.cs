/*
 * Lets the user draw an arrow with two left clicks: the first click fixes the tail, mouse moves
 * stretch a rubber-band line to the cursor, and the second click creates the arrow entity inside
 * an undo transaction. _Active marks the span between the clicks, and MouseMove, AfterRender and
 * ToolBusy all depend on it. The cancel, finish and close menu items clear it. Click points go
 * through screen-to-world conversion, object snapping and grid snapping, and holding V or H pins
 * the screen x or y to the previous click. MouseStill and KeyUp switch the cursor to a cross when
 * a snap target can be joined.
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
    public class ArrowTool : BaseTool
    {
        /// <summary>
        /// Screen location of the last left click, used by the V and H constraints; it stores the
        /// raw click position, not the constrained one.
        /// </summary>
        Point _MouseStart;
        bool _Active;

		/// <summary>
		/// World points of the arrow's tail and head; _CurrentCoords follows the mouse while
		/// _Active is true.
		/// </summary>
		T3DVector _StartCoords = new T3DVector();
		T3DVector _CurrentCoords = new T3DVector();

		/// <summary>
		/// Tracks the same start and end as the two points, so MouseMove can report length and
		/// angles in the status bar.
		/// </summary>
		PolarVector _Vector = new PolarVector();

        public ArrowTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stArrowTool;
            _ToolHint = strResources.stArrowToolHint;
        }

        public ArrowTool(BarButtonItem button)
            : base((BarBaseButtonItem)button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stArrowTool;
            _ToolHint = strResources.stArrowToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                // Builds a new Cursor from the embedded resource bytes on every read of the
                // property.
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Resources.PointTool);
                return new Cursor(cursorStream);
            }
        }

        /// <summary>
        /// Rebuilds the right-click menu from scratch each time with close tool, finish entry and
        /// cancel entry items. It adds a coordinates check item, kept in _mnuCoords so BeforePopup
        /// can sync it, and a close-menu item that has no handler.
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

                // Holding V keeps x at the previous click, so with a last click at (100,50) and
                // the mouse at (130,80) the point used is (100,80); H does the same for y.
                if (IsKeyPressed(Keys.V))
                {
                    x = _MouseStart.X;
                }

                if (IsKeyPressed(Keys.H))
                {
                    y = _MouseStart.Y;
                }

                // Object snapping and grid snapping both act on the same coords in this order, so
                // grid snapping works on the result of object snapping.
                _Manager.EditView.ScreenToWorld(x, y, coords);
                SnapToTarget(x, y, coords);

                _Manager.EditView.SnapPointToGrid(coords);

                // Second click: commits the arrow from the stored tail to this point and ends the
                // entry.
                if (_Active)
                {
                    _CurrentCoords.AssignData(coords);
                    AddEntity();
                    _Active = false;
                    SetProgressStatus(0.0, "");
                    _Manager.EditView.RefreshViewImmediate();

                    // Copies the committed head into _StartCoords; the next first click overwrites
                    // both point fields.
                    _StartCoords.AssignData(_CurrentCoords);
                }
                else
                {
                    // First click: both points start equal, so the preview line has zero length
                    // until the mouse moves.
                    _Vector.AssignStart(coords);
                    _StartCoords.AssignData(coords);
                    _Active = true;
                    _CurrentCoords.AssignData(coords);
                    SetProgressStatus(0.0, strResources.stEndArrowTool);
                }

                _MouseStart = e.Location;
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Active)
            {
                // Drops any snap target found earlier; the move itself does no snapping, so the
                // preview follows the raw cursor.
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

                // Writes straight into _CurrentCoords without snapping, then re-renders so
                // AfterRender draws the new preview.
                _Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);

                _Vector.AssignEnd(_CurrentCoords);

                _Manager.EditView.RefreshViewImmediate();
                // The vertical angle is shown shifted by a quarter turn, so a vertical angle of
                // π/2 is displayed as 0.
                SetProgressStatus(0.0, UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - Math.PI / 2.0));
            }
        }

        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            _Active = false;
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate();
        }

        void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// Ends a pending entry without creating an arrow and does nothing when no entry is in
        /// progress; the esc flag is not read here.
        /// </summary>
        override public void OnCancelEntry(bool esc)
        {
            if (_Active)
            {
                _Active = false;
                SetProgressStatus(0.0, "");
                _Manager.EditView.RefreshViewImmediate();
            }
        }

        void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            // AddEntity's length check stops a zero-length arrow, for example when the tail and
            // head are still the same point.
            AddEntity();
            _Active = false;
            SetProgressStatus(0.0, "");
            _Manager.EditView.RefreshViewImmediate();
        }

        private void AddEntity()
        {
            // Arrows shorter than 0.01 world units are dropped without notice, so two clicks on
            // one spot add nothing.
            double len = EVGeometricAlgor.Distance3D(_CurrentCoords, _StartCoords);
            if (len < 0.01) return;
            // Begin, add, mark, then commit, so the new arrow is a single undoable step.
            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stAddArrow);
            ArrowClass anArrow = new ArrowClass(_StartCoords, _CurrentCoords, _Manager.EntityOwner.LayerManager.DefaultLayer);
            anArrow.Layer.Visible = true;
            _Manager.EntityOwner.AddEntity(anArrow, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(anArrow);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // Moves the view's reference point to the arrow head.
            _Manager.EditView.SetMouseRefPoint(_CurrentCoords);
            _Manager.EntityOwner.RefreshViews();
        }

        public override void KeyDown(KeyEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                if (e.Control)
                {
                    // While Ctrl is held, the tool's own cursor replaces any snap cross and the
                    // status text is cleared.
                    _Manager.EditView.ViewCursor = Cursor;
                    SetProgressStatus(0.0, "");
                }
            }
        }

        public override void KeyUp(KeyEventArgs e)
        {
            if ((_Manager != null) && (_Manager.EditView != null) && (_Manager.EntityOwner != null))
            {
                // Releasing Ctrl restores the cross cursor if snapping is allowed and the current
                // target can join at _TargetGrip.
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
                // Syncs the check item with the manager's setting before the menu opens; relies on
                // PopulatePopupMenu having already created _mnuCoords.
                _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        /// <summary>
        /// After the mouse rests, the base class runs first. Then, if a joinable target is set and
        /// Ctrl is up, the reference point moves to the join position.
        /// </summary>
        public override void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            base.MouseStill(e);

            if (AllowSnap == true && _TargetObject != null && IsControlDown() == false && (_TargetObject != null) && _TargetObject.CanJoin(_TargetGrip))
            {
                _Manager.EditView.ViewCursor = Cursors.Cross;
                // Grip index -1 takes the join path: the mouse point is converted to world
                // coordinates and handed to Join by reference, which may change it. Any other
                // index uses that grip's position.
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
        /// Draws the preview as a one-pixel, two-point polyline between the projected tail and
        /// head, only during an entry.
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
        /// Reports busy exactly while an entry is between its two clicks.
        /// </summary>
        public override bool ToolBusy()
        {
            return _Active;
        }

		/// <summary>
		/// Writes a label and a tab followed by the point formatted by ShowCoords to the console.
		/// </summary>
		void DebugCoord(string s, T3DVector p)
		{
			Console.WriteLine(s + "\t" + UIEditControlsMgr.ShowCoords(null, p.X, p.Y, p.Z));
		}
	}
}
