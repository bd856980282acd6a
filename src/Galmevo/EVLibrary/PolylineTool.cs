/*
 * Collects clicked points into a polyline, polygon or point set and adds them to the drawing as
 * one entity. MouseDown appends each snapped point to _Coords, MouseMove tracks the pointer in
 * _CurrentCoords, and AfterRender draws the committed points plus that live point as a rubber
 * band. Finishing from the menu, double-clicking or closing the tool calls AddEntity, which wraps
 * the insert in an undo transaction. Escape, cancel and Closing clear the list instead. _Active
 * marks an entry in progress and is what ToolBusy reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraBars;

using QuateLio;

namespace Galmevo.EVLibrary
{
    public class PolylineTool : BaseTool
    {
        /// <summary>
        /// Screen location of the last left click; while the V or H key is held, the pointer's x or
        /// y is pinned to it.
        /// </summary>
        Point _MouseStart;
        bool _Active;
        /// <summary>
        /// Chooses the kind of entity that is built and how the preview is drawn; setting it
        /// through the property or the constructor also updates the tool's name and hint.
        /// </summary>
        protected PolylineClassType _PolylineType = PolylineClassType.Polyline;

        /// <summary>
        /// Screen-space copy of the points, rebuilt from _Coords on every render.
        /// </summary>
        List<Point> _Points = new List<Point>();
        /// <summary>
        /// World coordinates of the points committed so far, in click order.
        /// </summary>
        protected List<T3DVector> _Coords = new List<T3DVector>();
        /// <summary>
        /// Live pointer position in world space, drawn as the last vertex while an entry is active.
        /// </summary>
        T3DVector _CurrentCoords = new T3DVector();
        /// <summary>
        /// Runs from the last committed point to the pointer; its length and angles are shown in
        /// the status bar.
        /// </summary>
        PolarVector _Vector = new PolarVector();

        public PolylineTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stPolyLineTool;
            _ToolHint = Properties.strResources.stPolyLineToolHint;
        }

        public PolylineTool(BarButtonItem button)
          : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stPolyLineTool;
            _ToolHint = Properties.strResources.stPolyLineToolHint;
        }

        public PolylineTool(BarButtonItem button, PolylineClassType polylineType)
          : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stPolyLineTool;
            _ToolHint = Properties.strResources.stPolyLineToolHint;
            _PolylineType = polylineType;
            // Must run after _PolylineType is set so the name and hint match the chosen kind.
            SetName();
        }

        public PolylineClassType PolylineType
        {
            get { return _PolylineType; }
            set
            {
                _PolylineType = value;
                SetName();
            }
        }

        /// <summary>
        /// Points and Polygon get their own captions; every other type falls back to the polyline
        /// caption.
        /// </summary>
        void SetName()
        {
            switch (_PolylineType)
            {
                case PolylineClassType.Points:
                    _ToolName = Properties.strResources.stPointCloudTool;
                    _ToolHint = Properties.strResources.stPointCloudToolHint;
                    break;
                case PolylineClassType.Polygon:
                    _ToolName = Properties.strResources.stPolygonTool;
                    _ToolHint = Properties.strResources.stPolygonToolHint;
                    break;
                default:
                    _ToolName = Properties.strResources.stPolyLineTool;
                    _ToolHint = Properties.strResources.stPolyLineToolHint;
                    break;
            }
        }

        public override Cursor Cursor
        {
            // Builds a new cursor from the embedded resource bytes each time the property is read.
            get
            {
                MemoryStream stream = new MemoryStream(Properties.Resources.LineTool);
                return new Cursor(stream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // Existing links are cleared and fresh items are created, so each call produces a
            // single set of entries.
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
            // Kept in a field so that BeforePopup can set its check state; BeforePopup therefore
            // relies on this method having run first.
            _mnuCoords = new BarCheckItem(_Manager._BarManager, false);
            ((BarCheckItem)_mnuCoords).Caption = Properties.strResources.stCoordsBox;
            ((BarCheckItem)_mnuCoords).ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);
            // No click handler is attached to this last entry.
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
                // Holding V keeps the x of the last click, so the point lies straight above or
                // below it; H does the same for y. Example: last click at (100, 40) and pointer at
                // (130, 75) with V held gives (100, 75).
                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;
                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;
                // Converts the point to world space, then applies target snapping and, after that,
                // grid snapping to the same vector.
                _Manager.EditView.ScreenToWorld(x, y, coords);
                SnapToTarget(x, y, coords);
                _Manager.EditView.SnapPointToGrid(coords);
                _Coords.Add(coords);
                // The live point starts at the new vertex, so the rubber band has zero length
                // until the mouse moves.
                _CurrentCoords.AssignData(coords);
                _MouseStart = e.Location;
                // Length and angle measurement restarts from this vertex.
                _Vector.AssignStart(coords);
                _Active = true;
                SetProgressStatus(0, Properties.strResources.stEndPolyTool);
            }
        }

        public override void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;
            base.MouseStill(e);
            // Holding Ctrl suppresses the join hint, which matches KeyDown restoring the normal
            // cursor while Ctrl is pressed.
            if (AllowSnap && _TargetObject != null && (!IsControlDown()) && _TargetObject.CanJoin(_TargetGrip))
            {
                _Manager.EditView.ViewCursor = Cursors.Cross;
                // A grip of -1 means a point along the object rather than a grip: the join
                // position is computed from the pointer and becomes the reference point. Otherwise
                // the grip's own position is used.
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

        public override void KeyDown(KeyEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
            {
                // Ctrl turns the join feedback off: the tool's own cursor comes back and the join
                // message is cleared.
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
                // When Ctrl is released, the cross cursor returns if a joinable target is still
                // set.
                if ((!e.Control) && AllowSnap)
                {
                    if (_TargetObject != null && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                        _Manager.EditView.ViewCursor = Cursors.Cross;
                }
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        public override void KeyPress(KeyPressEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
            {
                // S in either case toggles snapping to objects, whether or not an entry is active.
                if ((e.KeyChar == 'S') || (e.KeyChar == 's'))
                    ToggleSnapToObject();
                // Character 27 is Escape; it discards the points entered so far without adding an
                // entity.
                if ((e.KeyChar == (char)27) && _Active)
                {
                    _Active = false;
                    SetProgressStatus(0, "");
                    _Points.Clear();
                    _Coords.Clear();
                    _Manager.EditView.RefreshViewImmediate(null);
                    SetProgressStatus(0, "");
                }
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Active)
            {
                // The snap target is cleared on every move while an entry is active, so a target
                // found earlier does not carry into the KeyUp or MouseStill checks until it is set
                // again.
                _TargetObject = null;
                int x = e.X;
                int y = e.Y;
                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;
                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;
                // Unlike MouseDown, the live point gets no target or grid snapping, so the preview
                // can differ from where the next click lands.
                _Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);
                _Vector.AssignEnd(_CurrentCoords);
                _Manager.EditView.RefreshViewImmediate(null);
                // Shows the length, the horizontal angle and the vertical angle shifted by a
                // quarter turn (π/2 radians).
                SetProgressStatus(0, Galmevo.WinForms.UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - 1.5707963267948966));
            }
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

        /// <summary>
        /// Syncs the coordinates check item with the manager's setting each time the menu opens.
        /// </summary>
        public override void BeforePopup(PopupMenu menu)
        {
            ((BarCheckItem)_mnuCoords).Checked = _Manager.ShowCoordinates;
        }

        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            // Any points entered are turned into an entity before the tool closes; AddEntity adds
            // nothing if too few points remain.
            AddEntity();
            _Active = false;
            _Points.Clear();
            _Coords.Clear();
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate(null);

        }

        void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// The esc flag is not consulted, so a cancel from the menu and one from Escape behave
        /// alike.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (_Active)
            {
                _Active = false;
                _Points.Clear();
                _Coords.Clear();
                SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            AddEntity();
            _Active = false;
            _Points.Clear();
            _Coords.Clear();
            SetProgressStatus(0, "");
            _Manager.EditView.RefreshViewImmediate(null);
        }

        /// <summary>
        /// A double-click finishes the entry the same way as the menu's finish command.
        /// </summary>
        public override void DoubleClick(EventArgs e)
        {
            mnuFinishEntry_Click(this, e);
        }

        /// <summary>
        /// Adds a point given in world coordinates with grid snapping only, and starts an entry if
        /// none was active; _CurrentCoords is left unchanged.
        /// </summary>
        public override void MarkPoint(T3DVector coords)
        {
            _Manager.EditView.SnapPointToGrid(coords);
            _Coords.Add(coords);
            _Active = true;
        }

        protected virtual void AddEntity()
        {
            // Duplicates within a tolerance of 0.1 are removed first, so the counts below apply to
            // the remaining points.
            EVGeometricAlgor.RemoveDuplicates(_Coords, 0.1);
            // A line needs two points and a polygon needs three; below that, nothing is added and
            // _Coords is left for the caller to clear.
            if (_Coords.Count < 2)
                return;
            if ((_PolylineType == PolylineClassType.Polygon) && (_Coords.Count < 3))
                return;

            // BeginTransaction, MarkForAddUndo and CommitTransaction wrap the insert so that it
            // can be undone as one step.
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAddPolyObject);
            PolylineClass line = new PolylineClass(_PolylineType);
            line.Layer = _Manager.EntityOwner.LayerManager.DefaultLayer;
            foreach (T3DVector vector in _Coords)
                line.CoordsList.Add(vector);
            // The default layer is made visible so that the new entity shows up.
            line.Layer.Visible = true;
            _Manager.EntityOwner.AddEntity(line, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(line);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EntityOwner.RefreshViews();
        }

        public override void AfterRender(EVOpenGLControl control)
        {
            if (_Active)
            {
                // Maps the entity type to a draw mode: Points gives 0, Polyline gives 1, and
                // anything else, such as Polygon, gives 2.
                int polyType;
                if (_PolylineType == PolylineClassType.Points)
                    polyType = 0;
                else if (_PolylineType == PolylineClassType.Polyline)
                    polyType = 1;
                else
                    polyType = 2;
                _Points.Clear();
                float wx, wy;
                foreach (T3DVector vector in _Coords)
                {
                    _Manager.EditView.WorldToScreen(vector, out wx, out wy);
                    _Points.Add(new Point(Convert.ToInt32(wx), Convert.ToInt32(wy)));
                }
                // The live pointer position is appended as the last vertex, so with three
                // committed points, four are drawn.
                _Manager.EditView.WorldToScreen(_CurrentCoords, out wx, out wy);
                _Points.Add(new Point(Convert.ToInt32(wx), Convert.ToInt32(wy)));
                _Manager.EditView.DrawPolyline(_Points, polyType);
            }
        }

        /// <summary>
        /// Drops any unfinished entry without adding it.
        /// </summary>
        public override void Closing()
        {
            _Points.Clear();
            _Coords.Clear();
            _Active = false;
        }

        public override bool ToolBusy()
        {
            return _Active;
        }

    }
}
