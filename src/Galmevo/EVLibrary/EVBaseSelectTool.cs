/*
 * Implements the viewport selection tool as a small state machine held in _ToolState. MouseDown
 * picks or toggles objects, or clears the selection when empty space is hit. MouseMove turns a
 * drag from empty space into a lasso polygon, to which each later click adds a vertex until the
 * last edge crosses an earlier one. MouseUp returns the button-press states to Empty.
 * Shift-clicking starts a tape measure instead. Two one-shot timers pop up and remove hover hints,
 * and PopulatePopupMenu builds the context menu whose items BeforePopup enables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using Calnoza;
using Calnoza.WinForms;
using DevExpress.XtraBars;

using Galmevo.EVLibrary.Properties;
using Galmevo.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The tool used for selecting objects in the viewport
    /// </summary>
    public class EVBaseSelectTool : BaseTool
    {
        /// <summary>
        /// Select tool state
        /// </summary>
        private enum ToolState
        {
            /// <summary>
            /// No button held and nothing hovered; also the state after a lasso closes or a measure
            /// ends.
            /// </summary>
            Empty,
            /// <summary>
            /// Left button pressed on empty space; a drag past DRAG_TOLERANCE from here becomes a
            /// lasso.
            /// </summary>
            BtnEmpty,
            /// <summary>
            /// Pressed on a grip of an already selected object with Shift up.
            /// </summary>
            BtnOnGrip,
            /// <summary>
            /// Pressed on an already selected object away from a grip, or with Shift down.
            /// </summary>
            BtnOnObject,
            /// <summary>
            /// Mouse resting over an object (set by MouseStill); any move drops back to Empty.
            /// </summary>
            OnObject,
            /// <summary>
            /// Lasso being drawn; it survives MouseUp and ends only when the polygon closes, on
            /// Esc, on cancel or on Close.
            /// </summary>
            DrawPoly,
            /// <summary>
            /// Tape measure running from the Shift-click point; the next left press ends it.
            /// </summary>
            Measuring
        }

        /// <summary>
        /// Decay time in milliseconds for the information hints
        /// </summary>
        private const double INFO_DECAY_TIME = 50.0;

        /// <summary>
        /// Waiting time in milliseconds for the information hints
        /// to pop-up after a mouse still event.
        /// </summary>
        private const double INFO_START_TIME = 1000.0;

        /// <summary>
        /// Number of pixels to ignore to see if a drag starts
        /// </summary>
        private const int DRAG_TOLERANCE = 5;

        /// <summary>
        /// Internal tool state
        /// </summary>
        private ToolState _ToolState = ToolState.Empty;

        /// <summary>
        /// Start mouse position of a potential drag contour
        /// </summary>
        private Point _DragStart = new Point();

        /// <summary>
        /// Current mouse position during contour drawing
        /// </summary>
        private Point _MouseCoords = new Point();

        /// <summary>
        /// Position that hints are drawn on
        /// </summary>
        private Point _InfoPosition = Point.Empty;
        /// <summary>
        /// Grip index the current or pending hint belongs to; -1 when no hint is tracked.
        /// </summary>
        int _InfoGrip = -1;
        /// <summary>
        /// Object the current or pending hint belongs to; ShowInfo(Point) compares it with
        /// _TargetObject to decide whether to restart the pop-up delay.
        /// </summary>
        EVBaseViewObject _InfoObject;

        /// <summary>
        /// Screen coordinated of the contour lines and control points
        /// </summary>
        private List<Point> _PolyCoords = new List<Point>();

        /// <summary>
        /// World coordinated of the contour lines and control points
        /// </summary>
        private List<T3DVector> _PolyVectors = new List<T3DVector>();
        /// <summary>
        /// Measured vector from the Shift-click point to the current end; its length and angles
        /// feed the status bar in MouseMove.
        /// </summary>
        private PolarVector _Vector = new PolarVector();

        /// <summary>
        /// Object found by TestPickObject on the last left press; null when nothing was hit.
        /// </summary>
        private EVBaseViewObject _SelectedObject = null;

        /// <summary>
        /// Grip of _SelectedObject under the press, from CheckGrips; -1 is treated as no grip.
        /// </summary>
        private int _SelectedGrip = -1;

        /// <summary>
        /// Info box to display the information
        /// </summary>
        private frmInfoBox _InfoBox = null;

        /// <summary>
        /// Timer to handle hide messages
        /// </summary>
        private System.Timers.Timer _InfoTimerHide = new System.Timers.Timer(INFO_DECAY_TIME);

        /// <summary>
        /// Timer to handle show messages
        /// </summary>
        private System.Timers.Timer _InfoTimerShow = new System.Timers.Timer(INFO_START_TIME);

        /// <summary>
        /// Menu items that PopulatePopupMenu keeps so BeforePopup can enable or disable them; they
        /// stay null until the menu is first built.
        /// </summary>
        private BarItem _biHide = null;
        private BarItem _biLock = null;
        private BarItem _biUnLock = null;
        private BarItem _biSelectAll = null;
        private BarItem _biSelectNone = null;
        private BarItem _biSelectLike = null;
        private BarItem _biSelectExact = null;

        Point _RightClick;



        /// <summary>
        /// Both timers are one-shot (AutoReset false) and share OnInfoTimer, which tells them apart
        /// by the sender.
        /// </summary>
        public EVBaseSelectTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stSelectTool;
            _ToolHint = strResources.stSelectToolHint;
            _InfoTimerHide.Elapsed += OnInfoTimer;
            _InfoTimerHide.AutoReset = false;
            _InfoTimerShow.Elapsed += OnInfoTimer;
            _InfoTimerShow.AutoReset = false;
        }

        /// <summary>
        /// Same timer and name set-up as the parameterless constructor, with the bar button handed
        /// to the base tool.
        /// </summary>
        public EVBaseSelectTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stSelectTool;
            _ToolHint = strResources.stSelectToolHint;
            _InfoTimerHide.Elapsed += OnInfoTimer;
            _InfoTimerHide.AutoReset = false;
            _InfoTimerShow.Elapsed += OnInfoTimer;
            _InfoTimerShow.AutoReset = false;
        }

        /// <summary>
        /// The select tool of a button; allowLasso false keeps a drag from starting a lasso.
        /// </summary>
        public EVBaseSelectTool(DevExpress.XtraBars.BarButtonItem button, bool allowLasso)
            : this(button)
        {
            // Assigned after the chained constructor has run; a readonly field can still be set
            // here.
            _AllowLasso = allowLasso;
        }

        /// <summary>
        /// Read only in MouseMove's BtnEmpty case; when false, a drag from empty space never
        /// becomes a lasso.
        /// </summary>
        private readonly bool _AllowLasso = true;

        public override Cursor Cursor
        {
            get { return Cursors.Default; }
        }

        /// <summary>
        /// False when no manager is attached; otherwise follows the manager's ShowHints setting.
        /// </summary>
        public bool AllowHints
        {
            get
            {
                if (_Manager == null)
                    return false;
                else
                    return _Manager.ShowHints;
            }
        }

        /// <summary>
        /// When false, Ctrl-clicking an unselected object clears the selection first. Select All,
        /// Like and Exact in the menu also do nothing and are disabled.
        /// </summary>
        public bool AllowMultipleSelect
        {
            get { return _AllowMultipleSelect; }
            set { _AllowMultipleSelect = value; }
        }

        /// <summary>
        /// Even-odd crossing test: each edge that straddles p.X and lies on the smaller-Y side of p
        /// flips inside. With the square (0,0),(10,0),(10,10),(0,10) and p=(5,5), only the top edge
        /// passes both tests, so the result is true. Polygons with fewer than 3 points are never
        /// inside.
        /// </summary>
        public static bool PointInPolygon(Point p, List<Point> poly)
        {
            Point p1;
            Point p2;
            bool inside = false;

            if (poly.Count < 3)
            {
                return inside;
            }

            // Starting from the last vertex makes the first edge the closing edge from last to
            // first, so the polygon is treated as closed.
            Point oldPoint = new Point(poly[poly.Count - 1].X,
                                       poly[poly.Count - 1].Y);

            for (int i = 0; i < poly.Count; i++)
            {
                Point newPoint = new Point(poly[i].X, poly[i].Y);

                // Ordering the ends by X lets the cross-product test below keep one sign
                // convention for every edge.
                if (newPoint.X > oldPoint.X)
                {
                    p1 = oldPoint;
                    p2 = newPoint;
                }
                else
                {
                    p1 = newPoint;
                    p2 = oldPoint;
                }
                // The half-open X range counts a vertex shared by two edges only once, and
                // vertical edges never pass it. The long casts keep the products from overflowing
                // int.
                if ((newPoint.X < p.X) == (p.X <= oldPoint.X)
                    && ((long)p.Y - (long)p1.Y) * (p2.X - p1.X)
                    < ((long)p2.Y - (long)p1.Y) * (p.X - p1.X))
                {
                    inside = !inside;
                }
                oldPoint = newPoint;
            }

            return inside;
        }

        /// <summary>
        /// Precondition: a hovered target and an edit view, otherwise nothing happens. A new object
        /// or grip arms the 1000 ms show timer. A repeat call for the same target while a box is
        /// open arms the 50 ms hide timer.
        /// </summary>
        private void ShowInfo(Point position)
        {
            if (_TargetObject == null || _Manager == null || _Manager.EditView == null)
            {
                return;
            }

            // a new object or grip restarts the pop-up delay
            if (_InfoObject != _TargetObject || _InfoGrip != _TargetGrip)
            {
                HideInfo();

                _InfoObject = _TargetObject;
                _InfoGrip = _TargetGrip;
                _InfoPosition = position;

                // With the view as SynchronizingObject the Elapsed event runs on the view's UI
                // thread; if EditView is not a Control this is null and OnInfoTimer ignores the
                // tick.
                _InfoTimerShow.SynchronizingObject = (_Manager.EditView as Control);
                _InfoTimerShow.Start();
                return;
            }

            if (_InfoBox != null)
            {
                _InfoTimerHide.SynchronizingObject = (_Manager.EditView as Control);
                _InfoTimerHide.Start();
            }
        }

        /// <summary>
        /// Runs from the show timer: replaces any open box with a new one, lets the entity fill its
        /// lines for _InfoGrip, and places it at the stored screen position.
        /// </summary>
        private void ShowInfo()
        {
            if (_InfoObject == null)
            {
                return;
            }

            if (_InfoBox != null)
            {
                _InfoBox.Close();
                _InfoBox.Dispose();
                _InfoBox = null;
            }

            _InfoBox = new frmInfoBox();

            _InfoObject.Entity.AddInformation(_InfoBox.Lines, _InfoGrip);

            _InfoBox.SetLocation((_Manager.EditView as Control), _InfoPosition);
            _InfoBox.Show(_Manager.EditView as IWin32Window);
            // Showing the box moves focus away, so focus is handed back to the view to keep
            // keyboard input there.
            _Manager.EditView.Focus();
        }

        /// <summary>
        /// Sets the hide timer's UI-thread target even when no box is open, but starts the timer
        /// only when one is.
        /// </summary>
        private void StartHide()
        {
            _InfoTimerHide.SynchronizingObject = (_Manager.EditView as Control);

            if (_InfoBox == null)
            {
                return;
            }

            _InfoTimerHide.Start();
        }

        /// <summary>
        /// Clearing _InfoObject and _InfoGrip makes the next ShowInfo(Point) treat any target as
        /// new. Stopping both timers keeps a pending tick from reopening or closing a box later.
        /// </summary>
        private void HideInfo()
        {
            if (_InfoBox != null)
            {
                _InfoBox.Close();
                _InfoBox.Dispose();
                _InfoBox = null;
            }

            _InfoObject = null;
            _InfoGrip = -1;
            _InfoTimerShow.Stop();
            _InfoTimerHide.Stop();
        }

        /// <summary>
        /// _PolyCoords is only a screen projection of _PolyVectors, so both are emptied together.
        /// </summary>
        private void ClearPolygon()
        {
            _PolyCoords.Clear();
            _PolyVectors.Clear();
        }

        /// <summary>
        /// Selection hooks; each posts a NotificationSelectionChanged and may be overridden to add
        /// behaviour.
        /// </summary>
        public virtual void OnSingleObjectSelect(BaseEntity entity)
        {
            NotificationMgr.PostNotification(new NotificationSelectionChanged());
        }

        public virtual void OnSingleObjectDeselect(BaseEntity entity)
        {
            NotificationMgr.PostNotification(new NotificationSelectionChanged());
        }

        public virtual void OnAllObjectsDeselect()
        {
            NotificationMgr.PostNotification(new NotificationSelectionChanged());
        }

        public virtual void OnGroupSelect()
        {
            NotificationMgr.PostNotification(new NotificationSelectionChanged());
        }

        /// <summary>
        /// Removes any hint and stops both timers when the tool closes.
        /// </summary>
        public override void Closing()
        {
            HideInfo();
        }

        /// <summary>
        /// Rebuilds the whole menu each time, clearing old links first. Items that BeforePopup
        /// toggles are kept in fields, while Close and the view items are always enabled.
        /// BeginGroup starts each new group after a separator.
        /// </summary>
        public override void PopulatePopupMenu(DevExpress.XtraBars.PopupMenu popup)
        {
            BarItem item;

            popup.ClearLinks();
            _Manager._BarManager.ForceLinkCreate();

            item = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stCloseMenu);
            item.ItemClick += this.mnuClose_Click;
            popup.AddItem(item);

            _biHide = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stHideLayers);
            _biHide.ItemClick += this.mnuHide_Click;
            popup.AddItem(_biHide).BeginGroup = true;

            _biUnLock = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stUnlockLayers);
            _biUnLock.ItemClick += this.mnuUnlock_Click;
            popup.AddItem(_biUnLock);

            _biLock = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stLockLayers);
            _biLock.ItemClick += this.mnuLock_Click;
            popup.AddItem(_biLock);

            _biSelectAll = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stSelectAll);
            _biSelectAll.ItemClick += this.mnuAll_Click;
            popup.AddItem(_biSelectAll).BeginGroup = true;

            _biSelectLike = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stSelectLike);
            _biSelectLike.ItemClick += this.mnuLike_Click;
            popup.AddItem(_biSelectLike);

            _biSelectExact = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stSelectExact);
            _biSelectExact.ItemClick += this.mnuExact_Click;
            popup.AddItem(_biSelectExact);

            _biSelectNone = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stSelectNone);
            _biSelectNone.ItemClick += this.mnuNone_Click;
            popup.AddItem(_biSelectNone);

            item = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stViewLast);
            item.ItemClick += this.mnuViewLast_Click;
            popup.AddItem(item).BeginGroup = true;

            item = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stViewAll);
            item.ItemClick += this.mnuViewAll_Click;
            popup.AddItem(item);

            item = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, strResources.stReverseDraw);
            item.ItemClick += this.mnuReverseDraw_Click;
            popup.AddItem(item);
        }

        /// <summary>
        /// A tick from a timer without a synchronizing object is dropped; otherwise the hide timer
        /// removes the hint and the show timer opens it.
        /// </summary>
        private void OnInfoTimer(Object source, ElapsedEventArgs e)
        {
            if ((source as System.Timers.Timer).SynchronizingObject == null)
            {
                return;
            }

            if (source == _InfoTimerHide)
            {
                HideInfo();
            }
            else
            {
                ShowInfo();
            }
        }

        DateTime _LastUp;

        /// <summary>
        /// A right press only records its location. Presses without the left button are ignored.
        /// Without a manager, view or owner, the tool resets to Empty.
        /// </summary>
        public override void MouseDown(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Right) != 0)
            {
                _RightClick = e.Location;
                return;
            }

            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }

            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                _ToolState = ToolState.Empty;
                ClearPolygon();
                return;
            }

            // Shift-click starts a measure unless one is running. In that case the state is
            // Measuring, the condition fails, and the switch below ends the measure, so a second
            // click finishes it.
            if (_AllowMeasure && _ToolState != ToolState.Measuring && IsShiftDown())

            {
                _DragStart = e.Location;
                _MouseCoords = e.Location;

                HideInfo();
                ClearPolygon();
                _ToolState = ToolState.Measuring;
                _Manager.EditView.RefreshViewImmediate();

                T3DVector start = new T3DVector();
                int x = e.X;
                int y = e.Y;

                if (IsKeyPressed(Keys.V))
                {
                    x = _DragStart.X;
                }

                if (IsKeyPressed(Keys.H))
                {
                    y = _DragStart.Y;
                }

                // Start point in world space, snapped to a nearby target. Start and end are both
                // set to it, so the vector begins with zero length.
                _Manager.EditView.ScreenToWorld(x, y, start);

                SnapToTarget(x, y, start);

                _Vector.AssignStart(start);
                _Vector.AssignEnd(start);

                return;
            }

            // Needed by the lasso case to project entity grips to screen points.
            EVOpenGLControl view = _Manager.EditView as EVOpenGLControl;

            _SelectedGrip = -1;
            _SelectedObject = null;

            object obj;
            object prim;

            if (_Manager.EditView.TestPickObject(e.Location.X, e.Location.Y, out obj, out prim, false))
            {
                _SelectedObject = obj as EVBaseViewObject;
                _SelectedGrip = _SelectedObject.CheckGrips(e.Location.X, e.Location.Y);
            }

            // handle the mouse down event differently depending on the current tool state.
            // note that the actual tool state change takes place in the MouseUp event.
            switch (_ToolState)
            {
                case ToolState.Empty:
                case ToolState.OnObject:
                    //Stash the current state
                    _DragStart = e.Location;

                    HideInfo();

                    ClearPolygon();

                    // Empty space without Ctrl clears the selection. With Ctrl the selection
                    // stays, so a following lasso adds to it.
                    if (_SelectedObject == null)
                    {
                        _ToolState = ToolState.BtnEmpty;

                        if (!IsControlDown())
                        {
                            _Manager.EntityOwner.SelectNone();
                            _Manager.EntityOwner.RefreshViews();
                            OnAllObjectsDeselect();
                            SetProgressStatus(0, strResources.stSelectionClear);
                        }
                    }
                    else
                    {
                        // BtnOnGrip and BtnOnObject are only entered for an object that was
                        // already selected. Hitting an unselected object leaves the state as Empty
                        // or OnObject.
                        if (_SelectedObject.Entity.Selected)
                        {
                            if (_SelectedGrip != -1 && !IsShiftDown())
                            {
                                _ToolState = ToolState.BtnOnGrip;
                            }
                            else
                            {
                                _ToolState = ToolState.BtnOnObject;
                            }
                        }

                        // Ctrl toggles the hit object's selection and returns early, skipping the
                        // grip snap below.
                        if (IsControlDown())
                        {
                            if (_SelectedObject.Entity.Selected)
                            {
                                _SelectedObject.Entity.Selected = false;
                                OnSingleObjectDeselect(_SelectedObject.Entity);
                                SetProgressStatus(0, String.Format(strResources.stObjectDeselected, _SelectedObject.Entity.GetStatusString()));
                            }
                            else
                            {
                                if (!_AllowMultipleSelect)
                                {
                                    _Manager.EntityOwner.SelectNone();
                                    OnAllObjectsDeselect();
                                }

                                _SelectedObject.Entity.Selected = true;
                                OnSingleObjectSelect(_SelectedObject.Entity);
                                SetProgressStatus(0, String.Format(strResources.stObjectSelected, _SelectedObject.Entity.GetStatusString()));
                            }

                            _Manager.EntityOwner.RefreshViews();
                            return;
                        }
                        else
                        {
                            // A plain click on an unselected object makes it the only selection. A
                            // plain click on a selected object keeps the whole selection, for
                            // example a group.
                            if (!_SelectedObject.Entity.Selected)
                            {
                                _Manager.EntityOwner.SelectNone();
                                OnAllObjectsDeselect();
                                _SelectedObject.Entity.Selected = true;
                                OnSingleObjectSelect(_SelectedObject.Entity);
                                SetProgressStatus(0, String.Format(strResources.stObjectSelected, _SelectedObject.Entity.GetStatusString()));
                                _Manager.EntityOwner.RefreshViews();
                            }
                        }
                    }

                    // Pressing a joinable grip sets it as the mouse reference point, unless this
                    // is a double click or snapping is off.
                    if (_SelectedObject != null && !_Manager.IsDoubleClick() && AllowSnap && _SelectedGrip > -1 && _SelectedObject.CanJoin(_SelectedGrip))
                    {
                        _Manager.SetMouseRefPoint(_SelectedObject.Entity.GetGrip(_SelectedGrip), false);
                        return;
                    }

                    break;
                // Each click while a lasso is open either closes it or adds a vertex. Screen
                // points are rebuilt from world vectors because the view may have moved since they
                // were stored.
                case ToolState.DrawPoly:
                    Boolean closed = false;

                    _PolyCoords.Clear();
                    foreach (T3DVector vector in _PolyVectors)
                    {
                        _PolyCoords.Add(_Manager.EditView.WorldToScreen(vector));
                    }

                    int count = 0;
                    Double own_par = 0.0;
                    // The last edge (second-last to last point) is tested against earlier edges.
                    // With 5 points, count takes 0 and 1, so edges 0 and 1 are checked against
                    // edge 3.
                    while ((count < _PolyCoords.Count - 3) && !(closed)) // don't check first & second line
                    {
                        closed = EVVectorLib.LineIntersection(_PolyCoords[_PolyCoords.Count - 2].X, _PolyCoords[_PolyCoords.Count - 2].Y,
                            _PolyCoords[_PolyCoords.Count - 1].X, _PolyCoords[_PolyCoords.Count - 1].Y,
                            _PolyCoords[count].X,  _PolyCoords[count].Y,
                            _PolyCoords[count + 1].X, _PolyCoords[count + 1].Y,
                            1.0E-6, ref own_par);
                        count = count + 1;
                    }

                    // After the loop count is one past the crossed edge. own_par is used as the
                    // fraction along the last edge: from pp=(100,100) toward a click at (200,100),
                    // own_par 0.25 gives (125,100).
                    if (closed)
                    {
                        // make point removal a little more robust by using double number crunching
                        Point pp = _PolyCoords[_PolyCoords.Count - 2];
                        Double p = 1.0 - own_par;
                        Double x = Math.Round(e.Location.X * own_par + p * pp.X);
                        Double y = Math.Round(e.Location.Y * own_par + p * pp.Y);

                        // define the new point
                        _PolyCoords[_PolyCoords.Count - 1] = new Point(Convert.ToInt32(x), Convert.ToInt32(y));

                        // remove lines closer as far away than 2 points
                        for (Int32 i = 0; i < (count - 1); i++)
                        {
                            // Dropping count-1 leading points leaves the crossed edge's start
                            // first. Setting both ends to the crossing makes a closed loop; if
                            // count is 2, one point is removed.
                            _PolyCoords.RemoveAt(0);
                        }

                        // set the first point to the closing point
                        _PolyCoords[0] = new Point(Convert.ToInt32(x), Convert.ToInt32(y));

                        // Without Ctrl, or when only single selection is allowed, the lasso
                        // replaces the selection; with Ctrl and multi-select it toggles entities.
                        if (!IsControlDown() || !_AllowMultipleSelect)
                        {
                            _Manager.EntityOwner.SelectNone();
                            OnAllObjectsDeselect();
                        }

                        var layermanager = _Manager.EntityOwner.LayerManager as BaseLayerManager;
                        // Frozen layers and unselectable entities are skipped. An entity counts as
                        // inside if any non-null grip projects inside the polygon. The break after
                        // that grip toggles each entity at most once.
                        foreach (BaseEntity entity in layermanager.EnumerateVisibleEntities())
                        {
                            if (entity.Layer.Frozen || entity.UnSelectable)
                                continue;

                            foreach (T3DVector g in entity.Grips())
                            {
                                if (g != null)
                                {
                                    Point screen;
                                    view.WorldToScreen(g.X, g.Y, g.Z, out screen);

                                    if (PointInPolygon(screen, _PolyCoords))
                                    {
                                        if (!IsControlDown())
                                        {
                                            entity.Selected = true;
                                            OnSingleObjectSelect(entity);
                                            break;
                                        }
                                        else
                                        {
                                            if (entity.Selected)
                                            {
                                                entity.Selected = false;
                                                OnSingleObjectDeselect(entity);
                                            }
                                            else
                                            {
                                                entity.Selected = true;
                                                OnSingleObjectSelect(entity);
                                            }
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A grip outside the polygon: with single selection, an
                                        // entity that is already selected has its remaining grips
                                        // skipped.
                                        if (!_AllowMultipleSelect && entity.Selected)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // The group count message is only written when _AllowMultipleSelect is
                        // false.
                        if (!_AllowMultipleSelect)
                        {
                            SetProgressStatus(0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));
                        }

                        ClearPolygon();
                        _ToolState = ToolState.Empty;
                        _Manager.EntityOwner.RefreshViews();
                    }
                    else
                    {
                        // No crossing: the click is appended as a new vertex. The previous last
                        // vertex stays at the click, and the new one becomes the rubber-band end
                        // that MouseMove moves.
                        T3DVector vector = new T3DVector();
                        _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, vector);
                        _PolyVectors.Add(vector);
                    }

                    _Manager.EditView.RefreshViewImmediate();

                    break;
                // A press while measuring, or in any button state, returns to Empty and drops any
                // polygon.
                case ToolState.Measuring:
                default:
                    _ToolState = ToolState.Empty;
                    ClearPolygon();
                    _Manager.EditView.RefreshViewImmediate();
                    break;
            }
        }

        /// <summary>
        /// The base call runs first; hover handling then uses _TargetObject and _TargetGrip.
        /// </summary>
        public override void MouseStill(MouseEventArgs e)
        {
            base.MouseStill(e);

            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                _ToolState = ToolState.Empty;
                return;
            }

            switch (_ToolState)
            {
                case ToolState.Empty:
                case ToolState.OnObject:
                    // Hovering an object enters OnObject and may schedule a hint at the cursor's
                    // screen position. With Ctrl up, snapping on and a joinable grip, the grip
                    // becomes the reference point. With SnapSelectedOnly set, this applies only to
                    // selected objects.
                    if (_TargetObject != null)
                    {
                        _ToolState = ToolState.OnObject;

                        if (AllowHints)
                        {
                            ShowInfo(Cursor.Position);
                        }

                        if (!IsControlDown() && AllowSnap && _TargetGrip > -1 &&
                            _TargetObject.CanJoin(_TargetGrip) && (!SnapSelectedOnly || _TargetObject.Entity.Selected))
                        {
                            _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                        }
                    }
                    else
                    {
                        _ToolState = ToolState.Empty;
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Scrolling or leaving the view removes any hint.
        /// </summary>
        public override void MouseWheel(MouseEventArgs e)
        {
            HideInfo();
        }

        public override void MouseLeave(EventArgs e)
        {
            HideInfo();
        }

        /// <summary>
        /// Both the press point and the cursor are converted to world space on every move. Only the
        /// lasso start and rubber band use them.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                _ToolState = ToolState.Empty;
                return;
            }

            T3DVector start = new T3DVector();
            _Manager.EditView.ScreenToWorld(_DragStart.X, _DragStart.Y, start);

            T3DVector curr = new T3DVector();
            _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, curr);

            EVOpenGLControl glView = _Manager.EditView as EVOpenGLControl;

            switch (_ToolState)
            {
                case ToolState.BtnEmpty:
                    // _DragStart.X of -1 means no press is active; MouseUp sets it. Pressing at
                    // (100,100) and moving to (104,106) exceeds the 5 pixel tolerance in Y, so the
                    // lasso starts with those two points.
                    if (_AllowLasso && _DragStart.X > -1)
                    {
                        if ((Math.Abs(e.Location.X - _DragStart.X) > DRAG_TOLERANCE)
                          || (Math.Abs(e.Location.Y - _DragStart.Y) > DRAG_TOLERANCE))
                        {
                            // if we've moved more than the drag tolerance away, our action changes into
                            // drawing a polygon.
                            ClearPolygon();
                            _PolyVectors.Add(start);
                            _PolyVectors.Add(curr);
                            _ToolState = ToolState.DrawPoly;
                            SetProgressStatus(0, strResources.stPolyStart);
                            _Manager.EditView.RefreshViewImmediate();
                        }
                    }

                    break;

                // Any movement ends the hover state and its hint.
                case ToolState.OnObject:
                    HideInfo();
                    _ToolState = ToolState.Empty;
                    break;

                case ToolState.DrawPoly:
                    // The last vertex follows the cursor, so the open edge stretches until the
                    // next click fixes it.
                    if (_PolyVectors.Count > 1)
                    {
                        _PolyVectors[_PolyVectors.Count - 1] = curr;
                    }

                    _Manager.EditView.RefreshViewImmediate();
                    break;

                case ToolState.Measuring:
                    {
                        // V locks X to the start for a vertical measure and H locks Y for a
                        // horizontal one.
                        int x = e.X;
                        int y = e.Y;

                        if (IsKeyPressed(Keys.V))
                        {
                            x = _DragStart.X;
                        }

                        if (IsKeyPressed(Keys.H))
                        {
                            y = _DragStart.Y;
                        }

                        T3DVector end = new T3DVector();
                        _Manager.EditView.ScreenToWorld(x, y, end);
                        _Vector.AssignEnd(end);

                        _MouseCoords = new Point(x, y);

                        _Manager.EditView.RefreshViewImmediate();
                        // The status shows length, horizontal angle, and the vertical angle less
                        // π/2.
                        SetProgressStatus(0, UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - (Math.PI / 2)));
                    }

                    break;
            }
        }

        /// <summary>
        /// Only left-button releases count. Button-press states return to Empty and mark no active
        /// press with _DragStart.X = -1. DrawPoly and Measuring are left alone, so a lasso or
        /// measure outlives the release.
        /// </summary>
        public override void MouseUp(MouseEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            if ((e.Button & MouseButtons.Left) == 0)
                return;

            T3DVector start = new T3DVector();
            T3DVector curr = new T3DVector();
            EVOpenGLControl glView = (EVOpenGLControl)_Manager.EditView;

            switch (_ToolState)
            {
                case ToolState.OnObject:
                    HideInfo();
                    _ToolState = ToolState.Empty;
                    break;

                case ToolState.Empty:
                    _DragStart.X = -1;
                    break;

                case ToolState.BtnOnObject:
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    break;

                case ToolState.BtnOnGrip:
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    break;

                case ToolState.BtnEmpty:
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    break;
            }
        }

        public override void DoubleClick(EventArgs e)
        {
            HideInfo();
        }

        /// <summary>
        /// S or s toggles object snapping in any state. Esc (character 27) cancels only an open
        /// lasso and clears the status text.
        /// </summary>
        public override void KeyPress(KeyPressEventArgs e)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                return;
            }

            if (e.KeyChar == 's' || e.KeyChar == 'S')
            {
                ToggleSnapToObject();
            }

            if (e.KeyChar == (char)27)
            {
                switch (_ToolState)
                {
                    case ToolState.DrawPoly:
                        ClearPolygon();
                        _DragStart.X = -1;
                        _ToolState = ToolState.Empty;
                        _Manager.EditView.RefreshViewImmediate();
                        SetProgressStatus(0, "");
                        break;
                }
            }
        }

        /// <summary>
        /// Drops any lasso and resets the state before the base close handling.
        /// </summary>
        protected override void mnuClose_Click(object sender, EventArgs e)
        {
            ClearPolygon();
            _DragStart.X = -1;
            _ToolState = ToolState.Empty;
            _Manager.EditView.RefreshViewImmediate();

            base.mnuClose_Click(sender, e);
        }

        /// <summary>
        /// Layer actions require an entity owner and redraw the views afterwards.
        /// </summary>
        protected void mnuHide_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
            {
                return;
            }

            _Manager.EntityOwner.HideSelectLayers();
            _Manager.EntityOwner.RefreshViews();
        }

        protected void mnuLock_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
            {
                return;
            }

            _Manager.EntityOwner.LockSelectLayers();
            _Manager.EntityOwner.RefreshViews();
        }

        protected void mnuUnlock_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
            {
                return;
            }

            _Manager.EntityOwner.UnLockSelectLayers();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Select All, Like and Exact do nothing unless multiple selection is allowed. Each fires
        /// OnGroupSelect and reports the new selection count.
        /// </summary>
        protected void mnuAll_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
            {
                return;
            }

            if (!_AllowMultipleSelect)
            {
                return;
            }

            _Manager.EntityOwner.SelectAll();
            OnGroupSelect();
            SetProgressStatus(0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));
            _Manager.EntityOwner.RefreshViews();
        }

        protected void mnuLike_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
            {
                return;
            }

            if (!_AllowMultipleSelect)
            {
                return;
            }

            _Manager.EntityOwner.SelectLike();
            OnGroupSelect();
            SetProgressStatus(0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));
            _Manager.EntityOwner.RefreshViews();
        }

        protected void mnuExact_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
            {
                return;
            }

            if (!_AllowMultipleSelect)
            {
                return;
            }

            _Manager.EntityOwner.SelectExact();
            OnGroupSelect();
            SetProgressStatus(0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Clears the selection whatever the multi-select setting.
        /// </summary>
        protected void mnuNone_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
            {
                return;
            }

            _Manager.EntityOwner.SelectNone();
            OnAllObjectsDeselect();
            SetProgressStatus(0, strResources.stSelectionClear);
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Draws overlays after the scene. The lasso is reprojected from world points each frame so
        /// it stays aligned after the view changes, and needs at least two points to draw. The tape
        /// measure is drawn between the press point and the last (possibly locked) cursor point.
        /// </summary>
        public override void AfterRender(EVOpenGLControl control)
        {
            if (_Manager == null || _Manager.EditView == null)
            {
                return;
            }

            EVOpenGLControl glView = (EVOpenGLControl)_Manager.EditView;

            switch (_ToolState)
            {
                case ToolState.DrawPoly:
                    _PolyCoords.Clear();
                    foreach (T3DVector vector in _PolyVectors)
                    {
                        _PolyCoords.Add(_Manager.EditView.WorldToScreen(vector));
                    }

                    if (_PolyCoords.Count > 1)
                    {
                        glView.DrawPolyline(_PolyCoords, 1);
                    }

                    break;

                case ToolState.Measuring:
                    glView.DrawTapeMeasure(_DragStart, _MouseCoords);
                    break;
            }
        }

        /// <summary>
        /// Layer items need a non-empty selection, Select All, Like and Exact need multi-select,
        /// and every item needs an owner. Fields are null until PopulatePopupMenu has run once.
        /// </summary>
        public override void BeforePopup(DevExpress.XtraBars.PopupMenu menu)
        {
            if (_biHide != null)
            {
                _biHide.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            }

            if (_biLock != null)
            {
                _biLock.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            }

            if (_biUnLock != null)
            {
                _biUnLock.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            }

            if (_biSelectAll != null)
            {
                _biSelectAll.Enabled = (_Manager.EntityOwner != null) && _AllowMultipleSelect;
            }

            if (_biSelectNone != null)
            {
                _biSelectNone.Enabled = (_Manager.EntityOwner != null);
            }

            if (_biSelectExact != null)
            {
                _biSelectExact.Enabled = (_Manager.EntityOwner != null) && _AllowMultipleSelect;
            }

            if (_biSelectLike != null)
            {
                _biSelectLike.Enabled = (_Manager.EntityOwner != null) && _AllowMultipleSelect;
            }
        }

        public override void OnClick()
        {
        }

        /// <summary>
        /// Cancelling closes an open lasso the same way Esc does, whatever the esc flag.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                return;
            }

            switch (_ToolState)
            {
                case ToolState.DrawPoly:
                    ClearPolygon();
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    _Manager.EditView.RefreshViewImmediate();
                    SetProgressStatus(0, "");
                    break;
            }
        }
    }
}
