/*
 * Collects clicked world points into a timing line, draws a live preview while points are entered,
 * and creates the entity when entry ends. MouseDown stores snapped points and starts the distance
 * readout. MouseMove moves the preview end point and updates the status text. AfterRender projects
 * the stored points plus that end point to the screen. Close, finish, double-click and reaching
 * MAX_POINTS all call AddEntity inside one undo transaction and then close the tool. Closing then
 * opens the new line's editor and undoes the addition if the edit is refused, while cancel only
 * discards the points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPCommon
{
    public class SPEBSTimeLineTool : BaseTool
    {
        /// <summary>
        /// When MouseDown brings the point count to exactly this value, the entry is committed and
        /// the tool closes without waiting for a finish command.
        /// </summary>
        private const int MAX_POINTS = 4;

        /// <summary>
        /// Live cursor position in world units, overwritten in place by each mouse move;
        /// AfterRender draws it as the last preview vertex.
        /// </summary>
        private readonly T3DVector _CurrentCoords = new T3DVector();
        /// <summary>
        /// Entered vertices in click order; AddEntity turns N of them into N vertices and N−1
        /// timing items.
        /// </summary>
        private readonly List<T3DVector> _Coords = new List<T3DVector>();
        /// <summary>
        /// Screen-space buffer rebuilt from scratch on every AfterRender.
        /// </summary>
        private readonly List<Point> _Points = new List<Point>();

        /// <summary>
        /// Start is set at each click and end at each move, so the status readout measures from the
        /// last point to the cursor.
        /// </summary>
        private readonly PolarVector _Vector = new PolarVector();

        /// <summary>
        /// True from the first point until commit or cancel; it gates preview drawing, move
        /// tracking and ToolBusy.
        /// </summary>
        private bool _Active;
        /// <summary>
        /// Screen location of the last click, used as the anchor for V/H axis locking; it is (0,0)
        /// before any click.
        /// </summary>
        private Point _MouseStart;
        /// <summary>
        /// Picks the preview draw mode in AfterRender; when Separated, AddEntity needs at least
        /// three points instead of two.
        /// </summary>
        private PolylineClassType _PolylineType = PolylineClassType.Joined;
        /// <summary>
        /// Entity made by the last AddEntity, kept only so Closing can open its editor and undo it
        /// if needed.
        /// </summary>
        private SPEBSTimingLine _TimingLine;

        public SPEBSTimeLineTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSTimelineTool;
            _ToolHint = StrResources.stEBSTimelineToolHint;
        }

        public SPEBSTimeLineTool(BarButtonItem button) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSTimelineTool;
            _ToolHint = StrResources.stEBSTimelineToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                var stream = new MemoryStream(Resources.SPEBSTimelineTool);
                return new Cursor(stream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem bi = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            bi.ItemClick += mnuClose_Click;
            popup.AddItem(bi);

            bi = new BarButtonItem(_Manager._BarManager, StrResources.stFinishEntry);
            bi.ItemClick += mnuFinishEntry_Click;
            popup.AddItem(bi);

            bi = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
            bi.ItemClick += mnuCancelEntry_Click;
            popup.AddItem(bi);

            _mnuCoords = new BarCheckItem(_Manager._BarManager, false)
            {
                Caption = StrResources.stCoordsBox
            };
            _mnuCoords.ItemClick += mnuCoords_Click;
            popup.AddItem(_mnuCoords);

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            bi = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(bi);
        }

        /// <summary>
        /// Layer 9 is the layer AddEntity puts new timing lines on; the owner must be an SPBlast
        /// for the visibility call.
        /// </summary>
        public override void OnClick()
        {
            EnsureLayerVisible(9, false);
            EnsureLayerVisible(2, true);
            var blast = _Manager.EntityOwner as SPBlast;
            blast.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.InholeNominal, true);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            // Only left clicks add points; holding V reuses the previous click's screen X and H
            // its Y, e.g. previous (100,50), click (130,80) with V gives (100,80).
            if (e.Button == MouseButtons.Left)
            {
                var coords = new T3DVector();

                //emulate orthogonal line to X or Y axes
                var x = e.X;
                var y = e.Y;
                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;
                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;

                // The locked screen position is converted first, and the same coords object is
                // then handed to SnapToTarget before it is stored.
                _Manager.EditView.ScreenToWorld(x, y, coords);
                SnapToTarget(x, y, coords);

                // Each click stores a new vector; _CurrentCoords receives its data separately, so
                // later mouse moves don't change stored points.
                _Coords.Add(coords);
                _CurrentCoords.AssignData(coords);

                // The raw click location is kept, not the locked x/y, so the next V/H lock anchors
                // to where the mouse actually was.
                _MouseStart = e.Location;
                _Vector.AssignStart(coords);
                _Active = true;

                SetProgressStatus(0, StrResources.stEndEBSTimingLineTool);

                // The check runs after the add, so the fourth click is itself stored before the
                // entity is committed.
                if (_Coords.Count == MAX_POINTS)
                    // maximum points entered
                    mnuClose_Click(null, e);
            }
        }

        public override void MouseStill(MouseEventArgs e)
        {
        }

        public override void KeyDown(KeyEventArgs e)
        {
            // Ctrl down restores the tool cursor and clears the status; nothing happens without a
            // manager, view and owner.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            if (e.Control)
            {
                _Manager.EditView.ViewCursor = Cursor;
                SetProgressStatus(0, "");
            }
        }

        public override void KeyUp(KeyEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null) return;

            // On Ctrl release the cross cursor is shown only when snapping is on and the current
            // target can join at its grip.
            if (e.Control == false && AllowSnap && _TargetObject != null && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                _Manager.EditView.ViewCursor = Cursors.Cross;

            _Manager.EditView.RefreshViewImmediate(null);
        }

        public override void MouseMove(MouseEventArgs e)
        {
            // The end point follows the cursor with the same V/H locks but without snapping; the
            // vertical angle is shown offset by π/2, so a value of π/2 displays as 0.
            if (_Active)
            {
                _TargetObject = null;

                var x = e.X;
                var y = e.Y;
                if (IsKeyPressed(Keys.V))
                    x = _MouseStart.X;
                if (IsKeyPressed(Keys.H))
                    y = _MouseStart.Y;

                _Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);
                _Vector.AssignEnd(_CurrentCoords);
                _Manager.EditView.RefreshViewImmediate(null);
                SetProgressStatus(0, UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - Math.PI / 2));
            }
        }

        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            // AddEntity reads _Coords, so it must run before the lists are cleared.
            AddEntity();
            _Active = false;
            _Points.Clear();
            _Coords.Clear();
            _Manager.CloseTool(this);
            _Manager.EditView.RefreshViewImmediate(null);
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry();
        }

        /// <summary>
        /// Discards pending points without creating anything and keeps the tool open; the esc flag
        /// isn't used.
        /// </summary>
        public override void OnCancelEntry(bool esc = false)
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

        private void mnuFinishEntry_Click(object sender, EventArgs e)
        {
            AddEntity();
            _Active = false;
            _Points.Clear();
            _Coords.Clear();
            _Manager.CloseTool(this);
            SetProgressStatus(0, "");
            _Manager.EditView.RefreshViewImmediate(null);
        }

        public override void DoubleClick(EventArgs e)
        {
            mnuFinishEntry_Click(this, e);
        }

        /// <summary>
        /// Points given here are stored as the same instance, without snapping, the MAX_POINTS
        /// check or an update of the preview end.
        /// </summary>
        public override void MarkPoint(T3DVector coords)
        {
            _Coords.Add(coords);
            _Active = true;
        }

        private void AddEntity()
        {
            // The count checks below apply to the list as RemoveDuplicates leaves it; too few
            // points means no transaction is opened.
            EVGeometricAlgor.RemoveDuplicates(_Coords, 0.1);
            if (_Coords.Count < 2)
                return;
            if (_PolylineType == PolylineClassType.Separated && _Coords.Count < 3)
                return;

            // The add and its undo mark share one transaction, which Closing may roll back with a
            // single Undo.
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stEBSAddTimingLine);

            _TimingLine = new SPEBSTimingLine();
            _TimingLine.Layer = _Manager.EntityOwner.LayerManager.LayerByID(9);
            _TimingLine.Offset = Context.SPDesignData.EBSToolStartOffset;

            // Every vertex after the first adds one item with the current design defaults, e.g.
            // three points give three vertices and two items.
            bool first = true;
            foreach (var coords in _Coords)
            {
                _TimingLine.CoordsList.Add(coords);
                if (first)
                {
                    first = false;
                }
                else
                    _TimingLine.Data.Add(new SPEBSTimingLineItem(Context.SPDesignData.EBSToolBurnRate, Context.SPDesignData.EBSToolRelief,
                                                                 Context.SPDesignData.EBSToolProgress, _TimingLine.Data));

            }

            _Manager.EntityOwner.AddEntity(_TimingLine);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(_TimingLine);
            _Manager.EntityOwner.UndoManager.CommitTransaction();

            // Timing data of the blast is invalidated so it is recomputed with the new line.
            var blast = Context as SPBlast;
            blast.Invalidate(SPInvalidationSet.INVLD_TIMING);

            _Manager.EntityOwner.RefreshViews();
        }

        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!_Active)
                return;

            int polyType;
            // Polyline maps to 0, Joined to 1, and Separated or any other value to 2.
            if (_PolylineType == PolylineClassType.Polyline)
                polyType = 0;
            else if (_PolylineType == PolylineClassType.Joined)
                polyType = 1;
            else
                polyType = 2;

            // The cursor point is appended last, so a single stored point previews as a segment to
            // the cursor; Convert.ToInt32 rounds halves to even, e.g. 2.5 to 2.
            _Points.Clear();
            float x, y;
            foreach (var coords in _Coords)
            {
                _Manager.EditView.WorldToScreen(coords, out x, out y);
                _Points.Add(new Point(Convert.ToInt32(x), Convert.ToInt32(y)));
            }

            _Manager.EditView.WorldToScreen(_CurrentCoords, out x, out y);
            _Points.Add(new Point(Convert.ToInt32(x), Convert.ToInt32(y)));

            _Manager.EditView.DrawPolyline(_Points, polyType);
        }

        public override void Closing()
        {
            base.Closing();
            if (_TimingLine == null)
                return;
            // Edit returning false rolls back the transaction from AddEntity; the reference is
            // then dropped so a later close won't reopen it.
            if (_TimingLine.Edit(_Manager, null, null, -1) == false)
            {
                _Manager.EntityOwner.UndoManager.Undo();
                _Manager.EntityOwner.RefreshViews();
            }
            _TimingLine = null;
        }

        public override bool ToolBusy()
        {
            return _Active;
        }
    }
}
