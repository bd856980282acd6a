/*
 * Provides a tape-measure tool that can also act as a dimension tool. The first left click fixes a
 * start point and sets _Active. While the tool is active, mouse moves and snapping update the
 * current point, the polar vector between the two points, the workbox form and the status bar, and
 * AfterRender draws the tape between them. The second click ends the measurement and, in dimension
 * mode, adds a dimension entity from start to end. Holding V or H locks the x or y screen
 * coordinate to the start position. The workbox is created by OnClick and fed coordinates while
 * measuring.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Calnoza;
using Calnoza.WinForms;
using Galmevo.EVLibrary.Forms;
using Galmevo.EVLibrary.Properties;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.EVLibrary
{
    public class MeasurementTool : BaseTool
    {
        /// <summary>
        /// Chooses dimension mode: the second click then adds an EVDimensionClass, and the popup
        /// leaves out the add-point item.
        /// </summary>
        private bool _IsDimensionTool = false;
        /// <summary>
        /// Screen position used by the V and H locks. It is set from the last click and, while a
        /// measurement is active, re-derived from the start point in AfterRender.
        /// </summary>
        private Point _MouseStart;
        private Point _MouseEnd;
        /// <summary>
        /// True between the first and second click of a measurement; ToolBusy also reports this
        /// value.
        /// </summary>
        private bool _Active = false;

        private Form _Workbox;

        private T3DVector _StartCoords = new T3DVector();
        private T3DVector _CurrentCoords = new T3DVector();
        private IEditView _StartView;
        /// <summary>
        /// When false, the popup hides the add-point item.
        /// </summary>
        private bool _AllowNewPoints = true;

        private ILayer _DimensionLayer;
        /// <summary>
        /// When set, this supplies the layer for new points and dimensions and takes precedence
        /// over _DimensionLayer.
        /// </summary>
        private readonly GetLayerDelegate _GetLayerDelegate;

        public delegate ILayer GetLayerDelegate();

        /// <summary>
        /// Holds the start and end of the measurement; its length and angles feed the status-bar
        /// text.
        /// </summary>
        private PolarVector _Vector = new PolarVector();

        public MeasurementTool(BarButtonItem button, bool isDimension = false) : base(button)
        {
            _IsDimensionTool = isDimension;
            _ToolType = ToolMode.Design;
            _ToolName = _IsDimensionTool ? Galmevo.EVLibrary.Properties.strResources.stDimensionTool : Galmevo.EVLibrary.Properties.strResources.stMeasurementTool;
            _ToolHint = _IsDimensionTool ? Galmevo.EVLibrary.Properties.strResources.stDimensionToolHint : Galmevo.EVLibrary.Properties.strResources.stMeasurementToolHint;
        }

        public MeasurementTool(BarButtonItem button, bool isDimension, ILayer dimensionLayer) : this(button, isDimension)
        {
            _DimensionLayer = dimensionLayer;
        }

        public MeasurementTool(BarButtonItem button, bool isDimension, GetLayerDelegate getDimensionLayer) : this(button, isDimension)
        {
            // Clears any fixed layer so that the delegate alone picks the layer each time an
            // entity is created.
            _DimensionLayer = null;
            _GetLayerDelegate = getDimensionLayer;
        }

        public MeasurementTool(BarButtonItem button, bool isDimension, bool allowNewPoints) : this(button, isDimension)
        {
            _AllowNewPoints = allowNewPoints;
        }

        public ILayer DimensionLayer
        {
            get { return _DimensionLayer; }
            set { _DimensionLayer = value; }
        }

        public override Cursor Cursor
        {
            get
            {
                // A new cursor is built from the MeasureTool resource on each read.
                Stream ms = new MemoryStream(Properties.Resources.MeasureTool);
                return new Cursor(ms);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem closeMenu = new BarButtonItem(_Manager._BarManager, strResources.stCloseTool);
            closeMenu.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(closeMenu);

            if (!_IsDimensionTool && _AllowNewPoints)
            {
                BarItem addPoint = new BarButtonItem(_Manager._BarManager, strResources.stPopupAddPoint);
                addPoint.ItemClick += new ItemClickEventHandler(mnuAddPoint_Click);
                popup.AddItem(addPoint);
            }

            BarItem m = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCancelEntry);
            m.ItemClick += new ItemClickEventHandler(CancelEntry_Click);
            popup.AddItem(m);

            popup.AddItem(_Manager._BarManager.Items["mnuZoomAllTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomInTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomOutTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuUndoZoomTool"]);
        }

        private void CancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// Only an active measurement is cancelled, which drops the start point and clears the
        /// status text; an idle tool ignores the call.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (_Active)
            {
                _Active = false;
                SetProgressStatus(0.0, "");
                _Manager.EditView.RefreshViewImmediate();
                SetProgressStatus(0.0, "");
            }
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector coords = new T3DVector();
                int x = e.X;
                int y = e.Y;

                // V keeps the x coordinate of the previous click, giving a vertical line, and H
                // keeps its y coordinate; holding both pins the point to the previous click
                // position.
                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;
                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;
                _Manager.EditView.ScreenToWorld(x, y, coords);
                SnapToTarget(x, y, coords);

                // Second click: finish the current measurement.
                if (_Active)
                {
                    _CurrentCoords.AssignData(coords);
                    // Only dimension mode creates an entity; a plain measurement just ends.
                    if (_IsDimensionTool)
                        AddEntity();
                    _Active = false;
                    SetProgressStatus(0.0, "");
                    _Manager.EditView.RefreshViewImmediate();


                    // The end point becomes the stored start, so the vector and _StartView
                    // describe the last point; the next click still starts afresh through the else
                    // branch.
                    _StartCoords.AssignData(_CurrentCoords);
                    _Vector.AssignStart(_CurrentCoords);
                    _StartView = _Manager.EditView;
                }
                else
                {
                    IEditView view = _Manager.EditView;

                    // First click: start and end both begin at the clicked point, giving a
                    // zero-length vector until the mouse moves.
                    _Vector.AssignStart(coords);
                    _StartCoords.AssignData(coords);
                    _Active = true;
                    _CurrentCoords.AssignData(coords);
                    _Vector.AssignEnd(coords);
                    SetProgressStatus(0.0, strResources.stEndDimensionTool);
                    _MouseEnd = e.Location;
                }

                // Recorded after either branch so that the V and H locks refer to this click.
                _MouseStart = e.Location;
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Active)
            {
                // Clears the snap target on each move; MouseStill checks it again after calling
                // base.MouseStill.
                _TargetObject = null;

                int x = e.X;
                int y = e.Y;

                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;

                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;

                _Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);

                _Vector.AssignEnd(_CurrentCoords);
                _MouseEnd = new Point(x, y);

                _Manager.EditView.RefreshViewImmediate();

                (_Workbox as frmMeasurementWorkbox).SetCoordinates(_StartCoords, _CurrentCoords);

                // The vertical angle is shifted by π/2 before display; for example, a VertAngle of
                // π/2 is shown as 0.
                string s = UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - (Math.PI / 2));
                SetProgressStatus(0.0, s);
            }
        }

        public override void OnClick()
        {
            // The workbox is created once and then reused; ClearProject drops it so that a fresh
            // one is made on the next click.
            if (_Workbox == null)
            {
                _Workbox = new frmMeasurementWorkbox(this);
                // The workbox is owned by the manager's parent form, or by the application main
                // form when there is none.
                _Workbox.Owner = _Manager._ParentForm ?? AppUtils.MainForm;
            }

            _Workbox.WindowState = FormWindowState.Normal;
            _Workbox.Text = _IsDimensionTool ? strResources.stDimensionToolCaption : strResources.stMeasurementToolCaption;
            _Workbox.Show(_Manager._ParentForm ?? AppUtils.MainForm);
        }

        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            // Closing from the popup also ends any measurement in progress and redraws the view to
            // remove the tape.
            _Active = false;
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate();
        }

        protected void mnuAddPoint_Click(object sender, EventArgs e)
        {
            // Adds a point at _CurrentCoords, the last tracked or snapped position, on the layer
            // chosen by GetLayer, as one undo step.
            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stAddPoint);
            PointClass pt = new PointClass(_CurrentCoords, GetLayer());
            _Manager.EntityOwner.AddEntity(pt, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(pt);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EntityOwner.RefreshViews();
        }

        private void AddEntity()
        {
            // Skips dimensions shorter than 0.01 world units, such as a second click on the start
            // point.
            double dist = EVGeometricAlgor.Distance3D(_CurrentCoords, _StartCoords);
            if (dist < 0.01)
                return;
            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stAddDimension);
            EVDimensionClass di = new EVDimensionClass(_StartCoords, _CurrentCoords, GetLayer());
            // The target layer is made visible so that the new dimension shows.
            di.Layer.Visible = true;
            _Manager.EntityOwner.AddEntity(di, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(di);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EntityOwner.RefreshViews();
        }

        public override void KeyDown(KeyEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
            {
                // Pressing Control restores the tool's own cursor and clears the status text.
                if (e.Control)
                {
                    _Manager.EditView.ViewCursor = Cursor;
                    SetProgressStatus(0.0, "");
                }
            }
        }

        public override void KeyUp(KeyEventArgs e)
        {
            if (_Manager != null && _Manager.EditView != null && _Manager.EntityOwner != null)
            {
                // On key release with Control not held, the cross cursor returns if snapping is
                // allowed and the target can join at its grip.
                if (!e.Control)
                    if ((AllowSnap) && (_TargetObject != null) && (_TargetObject != null) && (_TargetObject.CanJoin(_TargetGrip)))
                        _Manager.EditView.ViewCursor = Cursors.Cross;

                _Manager.EditView.RefreshViewImmediate();
            }
        }

        public override void MouseStill(MouseEventArgs e)
        {
            // Runs whether or not a measurement is active, so _CurrentCoords also follows snapping
            // while idle; mnuAddPoint uses that position.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            T3DVector coords = new T3DVector();
            int x = e.X;
            int y = e.Y;

            if (IsKeyPressed(Keys.V))
                x = _MouseStart.X;

            if (IsKeyPressed(Keys.H))
                y = _MouseStart.Y;
            _Manager.EditView.ScreenToWorld(x, y, coords);

            base.MouseStill(e);
            // Snapping applies only when it is allowed, a target exists, Control is not held and
            // the target can join at the grip; Join then replaces coords with the snapped
            // position.
            if ((AllowSnap) && (_TargetObject != null) && (!IsControlDown()) && (_TargetObject.CanJoin(_TargetGrip)))
            {
                _Manager.EditView.ViewCursor = Cursors.Cross;
                _TargetObject.Join(x, y, _TargetGrip, ref coords);
                _Manager.SetMouseRefPoint(coords, true);
                _CurrentCoords.AssignData(coords);

                _Vector.AssignEnd(_CurrentCoords);
                _MouseEnd = new Point(x, y);

                _Manager.EditView.RefreshViewImmediate();

                // The workbox and status bar update only when the snapped point is more than 0.1
                // away from the start.
                if (!_StartCoords.Equals(_CurrentCoords, 0.1))
                {
                    (_Workbox as frmMeasurementWorkbox).SetCoordinates(_StartCoords, _CurrentCoords);
                    string s = UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - (Math.PI / 2));
                    SetProgressStatus(0.0, s);
                }

            }
        }

        public override void AfterRender(EVOpenGLControl control)
        {
            // Nothing is drawn while idle. Otherwise both ends are projected from world
            // coordinates on each frame, so the tape follows zoom and pan.
            if (!_Active) return;

            _MouseStart = _Manager.EditView.WorldToScreen(_StartCoords);
            _MouseEnd = _Manager.EditView.WorldToScreen(_CurrentCoords);
            ((EVOpenGLControl)_Manager.EditView).DrawTapeMeasure(_MouseStart, _MouseEnd);
        }

        public override void Closing()
        {
            if (_Workbox != null)
                _Workbox.Hide();
            _Active = false;
        }

        /// <summary>
        /// Writes a labelled, tab-separated coordinate to the console.
        /// </summary>
        private void DebugCoord(String s, T3DVector p)
        {
            Console.WriteLine(s + "\t" + UIEditControlsMgr.ShowCoords(null, p.X, p.Y, p.Z));
        }

        public override bool ToolBusy()
        {
            return _Active;
        }

        public override void ClearProject()
        {
            // Drops the workbox reference so that OnClick builds a new one.
            _Workbox = null;
        }

        private ILayer GetLayer()
        {
            // Layer choice order: the delegate result first, then the assigned DimensionLayer,
            // then the owner's default layer.
            if (_GetLayerDelegate != null)
                return _GetLayerDelegate();
            return _DimensionLayer ?? _Manager.EntityOwner.LayerManager.DefaultLayer;
        }

    }
}
