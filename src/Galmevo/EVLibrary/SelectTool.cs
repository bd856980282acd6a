/*
 * Implements design-mode selection as a state machine over the ToolState values, driven by the
 * mouse, keyboard and render callbacks. MouseDown picks the object or grip under the cursor,
 * updates the selection and enters a button-down state. MouseMove turns that state into a move
 * (Dragging), a grip stretch (Stretching) or a lasso polygon (DrawPoly) once the pointer passes a
 * pixel tolerance. MouseUp commits moves and stretches inside undo transactions, and AfterRender
 * draws the live outlines or polygon from the shared drag offset and polygon lists. A hover info
 * box is shown and hidden by two one-shot timers. Context-menu items are built in
 * PopulatePopupMenu and only then enabled or disabled by BeforePopup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary.Properties;
using QuateLio;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The model select tool.
    /// </summary>
    public class SelectTool : BaseTool
    {
        /// <summary>
        /// Tool States.
        /// </summary>
        protected enum ToolState
        {
            /// <summary>
            /// Waiting, nothing interesting.
            /// </summary>
            Empty,
            /// <summary>
            /// Dragging a selection.
            /// </summary>
            Dragging,
            /// <summary>
            /// Stretching a selected object.
            /// </summary>
            Stretching,
            /// <summary>
            /// Stretching, with a target object.
            /// </summary>
            StretchingOnTarget,
            /// <summary>
            /// LeftDown, but not on an object.
            /// </summary>
            BtnEmpty,
            /// <summary>
            /// LeftDown, on a grip.
            /// </summary>
            BtnOnGrip,
            /// <summary>
            /// LeftDown, on an object.
            /// </summary>
            BtnOnObject,
            /// <summary>
            /// On an object.
            /// </summary>
            OnObject,
            /// <summary>
            /// Drawing a polygonal region to select.
            /// </summary>
            DrawPoly
        }

        // Hints
        private const double INFO_DECAY_TIME = 10000.0;
        /// <summary>
        /// Both intervals are in milliseconds, as System.Timers.Timer expects: the pointer must
        /// rest on an object for 2 seconds before its info box appears, and a shown box is closed
        /// by the hide timer 10 seconds after that timer is armed.
        /// </summary>
        private const double INFO_START_TIME = 2000;

        /// <summary>
        /// Screen-space copy of the polygon, rebuilt from _PolyVectors before each intersection
        /// test and each render so it matches the current view; the closing code in MouseDown edits
        /// it directly before the final containment test.
        /// </summary>
        private List<Point> _PolyCoords = new List<Point>();
        /// <summary>
        /// World-space polygon vertices. The first two are added when an empty-area drag passes the
        /// tolerance; the last entry always follows the mouse, and each DrawPoly click appends a
        /// new one, fixing the previous position as a vertex.
        /// </summary>
        private List<T3DVector> _PolyVectors = new List<T3DVector>();

        // For scaling to appropriate grid.
        private T3DVector _SnapToGridOffset = new T3DVector();

        /// <summary>
        /// Shared by every handler; the mouse, key and render callbacks branch on it and move it
        /// between states.
        /// </summary>
        protected ToolState _ToolState;

        /// <summary>
        /// Screen point of the last left press. X is set to -1 when a press ends, and MouseMove
        /// only promotes a button-down state while X is greater than -1.
        /// </summary>
        private Point _DragStart;
        /// <summary>
        /// Latest drag point after the H (keep the start Y) and V (keep the start X) constraints
        /// are applied.
        /// </summary>
        private Point _LastDrag;
        /// <summary>
        /// World position of the press, subtracted from the world position of _LastDrag to form the
        /// offset.
        /// </summary>
        private T3DVector _DragStartVector = new T3DVector();
        /// <summary>
        /// World-space delta from the press to the current drag point; AfterRender passes it to the
        /// drag and stretch outline drawing.
        /// </summary>
        private T3DVector _DragOffset = new T3DVector();
        /// <summary>
        /// Object hit by the last press (or by the right-click pick in mnuTransform_Click); null
        /// when the press landed on empty space.
        /// </summary>
        protected EVBaseViewObject _SelectedObject = null;
        /// <summary>
        /// Grip index on _SelectedObject, with -1 meaning no grip was hit.
        /// </summary>
        private int _SelectedGrip = -1;
        /// <summary>
        /// Pixel distance the pointer must exceed on either axis before a press becomes a drag. For
        /// a press at (100,100), a move to (105,100) is still a click, because 5 is not greater
        /// than 5, while (106,100) starts the drag.
        /// </summary>
        private const int DRAG_TOLERANCE = 5;
        /// <summary>
        /// When false, BtnOnObject and BtnOnGrip never turn into Dragging or Stretching, so objects
        /// can be selected but not moved or stretched.
        /// </summary>
        private bool _AllowMoves = true;
        private bool _AllowEdits = true;
        /// <summary>
        /// Both timers are made one-shot in the constructors and share OnInfoTimer, which tells
        /// them apart by the sender.
        /// </summary>
        private System.Timers.Timer _InfoTimerHide = new System.Timers.Timer(INFO_DECAY_TIME);
        private System.Timers.Timer _InfoTimerShow = new System.Timers.Timer(INFO_START_TIME);
        /// <summary>
        /// Object and grip whose info box is pending or showing; ShowInfo(Point) compares them with
        /// the current target to avoid restarting for the same hover.
        /// </summary>
        private EVBaseViewObject _InfoObject = null;
        private frmInfoBox _InfoBox = null;
        /// <summary>
        /// Position handed to the info box when it is shown, taken from Cursor.Position and so in
        /// screen coordinates.
        /// </summary>
        private Point _InfoPosition = Point.Empty;
        private int _InfoGrip = -1;
        /// <summary>
        /// Menu items are created anew by each PopulatePopupMenu call; BeforePopup dereferences
        /// them, so it must not run before the menu has been populated.
        /// </summary>
        protected BarItem _biEdit;
        protected BarItem _biDelete;
        private BarItem _biCopy;
        private BarItem _biCut;
        private BarItem _biHide;
        protected BarItem _biLock;
        protected BarItem _biUnLock;
        private BarItem _biTransform;
        private BarItem _biPaste;
        protected BarItem _biSelectAll;
        protected BarItem _biSelectNone;
        protected BarItem _biSelectInvert;
        protected BarItem _biSelectLike;
        protected BarItem _biSelectExact;
        private BarItem _biGroup;
        private BarItem _biUnGroup;
        /// <summary>
        /// Last right-button press location in view coordinates, used by mnuTransform_Click to find
        /// the object the menu was opened over.
        /// </summary>
        private Point _RightClick;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTool"/> class.
        /// </summary>
        public SelectTool()
            : base()
        {
            // The menu-less and button constructors perform the same setup, so changes to either
            // one must be copied to the other.
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stSelectTool;
            _ToolHint = strResources.stSelectToolHint;

            // AutoReset false makes each timer fire once per Start, so each show or hide happens
            // once per arming.
            _InfoTimerHide.Elapsed +=new ElapsedEventHandler(OnInfoTimer);
            _InfoTimerHide.AutoReset = false;
            _InfoTimerShow.Elapsed += new ElapsedEventHandler(OnInfoTimer);
            _InfoTimerShow.AutoReset = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTool"/> class.
        /// </summary>
        /// <param name="button">The <see cref="BarButtonItem"/> that activates the function.</param>
        public SelectTool(BarButtonItem button)
            : base(button)
        {
            // Same setup as the parameterless constructor, with the activating button passed to
            // the base class.
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stSelectTool;
            _ToolHint = strResources.stSelectToolHint;

            _InfoTimerHide.Elapsed += new ElapsedEventHandler(OnInfoTimer);
            _InfoTimerHide.AutoReset = false;
            _InfoTimerShow.Elapsed += new ElapsedEventHandler(OnInfoTimer);
            _InfoTimerShow.AutoReset = false;
        }

        /// <summary>
        /// The <see cref="Cursor"/> to be displayed during this function.
        /// </summary>
        public override Cursor Cursor
        {
            // The same default cursor is returned in every state; MouseStill switches the view's
            // own cursor to a cross while a join target is under the pointer.
            get { return Cursors.Default; }
        }

        /// <summary>
        /// Show hints while in this mode.
        /// May break in later versions.
        /// </summary>
        public bool AllowHints
        {
            get
            {
                // With no manager there is nowhere to read the setting from, so hints are off.
                if (_Manager == null)
                    return false;

                return _Manager.ShowHints;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether EVDat item can be edited.
        /// </summary>
        /// <CreateTime>2023/10/24</CreateTime>
        public bool AllowEdits
        {
            // Checked first by DoubleClick, KeyDown, KeyUp and OnCancelEntry; when false those
            // handlers return at once.
            get { return _AllowEdits; }
            set { _AllowEdits = value; }
        }

        /// <summary>
        /// Indicates if items should be moved.
        /// </summary>
        /// <CreateTime>2024/2/27</CreateTime>
        public bool AllowMoves
        {
            // Read by MouseMove before a button-down state may become a move or stretch.
            get { return _AllowMoves; }
            set { _AllowMoves = value; }
        }

        /// <summary>
        /// Test's a point to see if it's in a polygon.
        /// </summary>
        /// <param name="p">A <see cref="Point"/>.</param>
        /// <param name="poly">A list of <see cref="Point"/>.</param>
        /// <returns>True if the point is within the polygon.</returns>
        public static bool PointInPolygon(Point p, List<Point> poly)
        {
            // Polygons with fewer than three vertices enclose nothing.
            if (poly.Count < 3)
                return false;

            bool _result = false;
            // Starting with the last vertex as the previous point makes the first edge run from
            // the last vertex to the first, closing the polygon.
            Point _p2 = new Point(poly[poly.Count - 1].X, poly[poly.Count - 1].Y);

            for (int i = 0; i < poly.Count; i++)
            {
                // Each pass tests the edge from _p2 (previous vertex) to _p1 (current vertex); _p0
                // and _p3 are the same two ends ordered left to right.
                Point _p1 = new Point(poly[i].X, poly[i].Y);
                Point _p0, _p3;

                if (_p1.X > _p2.X)
                {
                    _p0 = _p2;
                    _p3 = _p1;
                }
                else
                {
                    _p0 = _p1;
                    _p3 = _p2;
                }

                // edge "open" at one end
                if ((_p1.X < p.X) == (p.X <= _p2.X))
                {
                    // With _p3.X > _p0.X, this holds when the edge's Y at p.X is greater than p.Y;
                    // each such edge toggles the result, and an odd count means inside. Y
                    // differences are widened to long so the products cannot overflow int.
                    // Example: square (0,0),(10,0),(10,10),(0,10) and p=(5,5): only the bottom
                    // edge passes, since -5*10 = -50 < 0*5 = 0, giving one toggle and true.
                    if (((long)p.Y - (long)_p0.Y) * (_p3.X - _p0.X) < ((long)_p3.Y - (long)_p0.Y) * (p.X - _p0.X))
                        _result = !_result;
                }
                // The current vertex becomes the start of the next edge.
                _p2 = _p1;
            }

            return _result;
        }

        /// <summary>
        /// Show information about the selected entity.
        /// This method attempts to redisplay if already displayed.
        /// </summary>
        /// <param name="position">The mouse position at the time.</param>
        private void ShowInfo(Point position)
        {
            // Nothing is scheduled unless a target is under the pointer and a view exists; the
            // existing box and timer are left as they are.
            if (_TargetObject != null && _Manager != null && _Manager.EditView != null)
            {
                // The show timer is restarted only when the hovered object or grip differs from
                // the stored one, so repeated still events on the same target do not push the box
                // further back.
                if (_TargetObject != _InfoObject || _TargetGrip != _InfoGrip)
                {

                    if (_InfoBox != null)
                    {
                        // A box for a previous target is closed at once, before the new delay
                        // starts.
                        _InfoBox.Dispose();
                        _InfoBox = null;
                    }

                    _InfoObject = _TargetObject;
                    _InfoGrip = _TargetGrip;
                    _InfoPosition = position;
                    // The view is the timer's synchronizing object, so the Elapsed call is
                    // marshalled onto the view's thread. If the view is not a Control, the cast
                    // yields null and OnInfoTimer ignores the tick.
                    _InfoTimerShow.SynchronizingObject = _Manager.EditView as Control;
                    _InfoTimerShow.Start();
                }
            }
        }

        /// <summary>
        /// Show the stored information box.
        /// </summary>
        private void ShowInfo()
        {
            // Called from the show timer. If HideInfo ran meanwhile, _InfoObject is null and
            // nothing is shown.
            _InfoTimerShow.Stop();
            
            if (_InfoObject != null)
            {
                if (_InfoBox != null)
                {
                    _InfoBox.Dispose();
                    _InfoBox = null;
                }

                _InfoBox = new frmInfoBox();
                // The entity fills the box lines itself, given the grip that was under the pointer
                // (-1 for none).
                _InfoObject.Entity.AddInformation(_InfoBox.Lines, _InfoGrip);
                _InfoBox.SetLocation(_Manager.EditView as Control, _InfoPosition);
                // The box is owned by the view window. Focus is then handed back to the view so it
                // keeps receiving mouse and key input.
                _InfoBox.Show(_Manager.EditView as IWin32Window);
                _Manager.EditView.Focus();
                // Each new box arms the hide timer, so the box closes on its own after
                // INFO_DECAY_TIME.
                StartHide(); 
            }
        }

        /// <summary>
        /// Starts the hide counter.
        /// </summary>
        private void StartHide()
        {
            // MouseMove calls this on every move, but the hide timer is only started while a box
            // is showing.
            _InfoTimerHide.SynchronizingObject = _Manager.EditView as Control;
            if (_InfoBox != null)
                _InfoTimerHide.Start();
        }

        /// <summary>
        /// Hide the stored information box.
        /// </summary>
        private void HideInfo()
        {
            // Stopping only the hide timer is enough: a pending show tick finds _InfoObject null
            // and does nothing.
            _InfoTimerHide.Stop();

            if (_InfoBox != null)
            {
                _InfoBox.Dispose();
                _InfoBox = null;
            }

            // Resetting the stored target makes the next ShowInfo(Point) treat any hovered object
            // as new and schedule it again.
            _InfoObject = null;
            _InfoGrip = -1;
        }

        /// <summary>
        /// Clears the polygon points.
        /// </summary>
        private void ClearPolygon()
        {
            // Both lists are cleared together so the screen copy never outlives the world vertices
            // it was built from.
            _PolyCoords.Clear();
            _PolyVectors.Clear();
        }

        /// <summary>
        /// called when this tool is about to change.
        /// </summary>
        public override void Closing()
        {
            // Closes any hint box so it does not stay on screen after another tool takes over.
            HideInfo();
        }

        /// <summary>
        /// Populates the popup menu.
        /// </summary>
        /// <param name="popup">The menu to populate.</param>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            // Existing links are removed and every item is recreated, so repeated calls do not
            // duplicate entries; the fields are reassigned to the new items.
            popup.ClearLinks();
            _Manager._BarManager.ForceLinkCreate();

            BarItem _item;
            _item = new BarButtonItem(_Manager._BarManager, strResources.stCloseMenu);
            _item.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(_item);

            _biEdit = new BarButtonItem(_Manager._BarManager, strResources.stEdit);
            _biEdit.ItemClick += new ItemClickEventHandler(mnuEdit_Click);
            popup.AddItem(_biEdit);

            _biCopy = new BarButtonItem(_Manager._BarManager, strResources.stCopy);
            _biCopy.ItemClick += new ItemClickEventHandler(mnuCopy_Click);
            // BeginGroup on the returned link starts a new visual group, putting a separator
            // before this item; the same is done for the hide, selection, view, transform and
            // group sections.
            popup.AddItem(_biCopy).BeginGroup = true;

            _biCut = new BarButtonItem(_Manager._BarManager, strResources.stCut);
            _biCut.ItemClick += new ItemClickEventHandler(mnuCut_Click);
            popup.AddItem(_biCut);

            _biPaste = new BarButtonItem(_Manager._BarManager, strResources.stPaste);
            _biPaste.ItemClick += new ItemClickEventHandler(mnuPaste_Click);
            popup.AddItem(_biPaste);

            _biDelete = new BarButtonItem(_Manager._BarManager, strResources.stDelete);
            _biDelete.ItemClick += new ItemClickEventHandler(mnuDelete_Click);
            popup.AddItem(_biDelete);


            _biHide = new BarButtonItem(_Manager._BarManager, strResources.stHideLayers);
            _biHide.ItemClick += new ItemClickEventHandler(mnuHide_Click);
            popup.AddItem(_biHide).BeginGroup = true;

            _biUnLock = new BarButtonItem(_Manager._BarManager, strResources.stUnlockLayers);
            _biUnLock.ItemClick += new ItemClickEventHandler(mnuUnlock_Click);
            popup.AddItem(_biUnLock);

            _biLock = new BarButtonItem(_Manager._BarManager, strResources.stLockLayers);
            _biLock.ItemClick += new ItemClickEventHandler(mnuLock_Click);
            popup.AddItem(_biLock);

            _biSelectAll = new BarButtonItem(_Manager._BarManager, strResources.stSelectAll);
            _biSelectAll.ItemClick += new ItemClickEventHandler(mnuAll_Click);
            popup.AddItem(_biSelectAll).BeginGroup = true;

            _biSelectLike = new BarButtonItem(_Manager._BarManager, strResources.stSelectLike);
            _biSelectLike.ItemClick += new ItemClickEventHandler(mnuLike_Click);
            popup.AddItem(_biSelectLike);

            _biSelectExact = new BarButtonItem(_Manager._BarManager, strResources.stSelectExact);
            _biSelectExact.ItemClick += new ItemClickEventHandler(mnuExact_Click);
            popup.AddItem(_biSelectExact);

            _biSelectNone = new BarButtonItem(_Manager._BarManager, strResources.stSelectNone);
            _biSelectNone.ItemClick += new ItemClickEventHandler(mnuNone_Click);
            popup.AddItem(_biSelectNone);

            _biSelectInvert = new BarButtonItem(_Manager._BarManager, strResources.stSelectInvert);
            _biSelectInvert.ItemClick += new ItemClickEventHandler(mnuInvert_Click);
            popup.AddItem(_biSelectInvert);

            _item = new BarButtonItem(_Manager._BarManager, strResources.stViewLast);
            _item.ItemClick += new ItemClickEventHandler(mnuViewLast_Click);
            popup.AddItem(_item).BeginGroup = true;

            _item = new BarButtonItem(_Manager._BarManager, strResources.stViewAll);
            _item.ItemClick += new ItemClickEventHandler(mnuViewAll_Click);
            popup.AddItem(_item);

            _item = new BarButtonItem(_Manager._BarManager, strResources.stReverseDraw);
            _item.ItemClick += new ItemClickEventHandler(mnuReverseDraw_Click);
            popup.AddItem(_item);

            // The transform item is only built when the feature variant's text is APT; otherwise
            // _biTransform is not assigned here, which is why BeforePopup checks it for null.
            if (SPFeatures.Variant.ToString() == "APT")
            {
                _biTransform = new BarButtonItem(_Manager._BarManager, strResources.stTransformCoords);
                _biTransform.ItemClick += new ItemClickEventHandler(mnuTransform_Click);
                popup.AddItem(_biTransform).BeginGroup = true;
            }

            // Group and UnGroup form the last section; BeforePopup enables Group only for two or
            // more selected items.
            _biGroup = new BarButtonItem(_Manager._BarManager, strResources.stGroup);
            _biGroup.ItemClick += new ItemClickEventHandler(mnuGroup_Click);
            popup.AddItem(_biGroup).BeginGroup = true;
            _biUnGroup = new BarButtonItem(_Manager._BarManager, strResources.stUnGroup);
            _biUnGroup.ItemClick += new ItemClickEventHandler(mnuUnGroup_Click);
            popup.AddItem(_biUnGroup);
        }

        /// <summary>
        /// Handles the <see cref="OnInfoTimer"/> of the ItemTimer object.
        /// </summary>
        /// <param name="source">The source the event came from.</param>
        /// <param name="e">Not used.</param>
        /// <CreateTime>2024/6/2</CreateTime>
        private void OnInfoTimer(object source, System.Timers.ElapsedEventArgs e)
        {
            // A tick from a timer without a synchronizing object is dropped, so the info box is
            // only touched on the view's thread.
            if ((source as System.Timers.Timer).SynchronizingObject == null)
                return;

            // One handler serves both timers: the hide timer closes the box and any other source
            // opens it.
            if (source == _InfoTimerHide)
                HideInfo();
            else
                ShowInfo();
        }

        /// <summary>
        /// Handles the <see cref="MouseDown"/> message.
        /// </summary>
        /// <CreateTime>2024/6/7</CreateTime>
        public override void MouseDown(MouseEventArgs e)
        {
            // A right press only records its position for the context menu and changes no state;
            // presses without the left button are ignored.
            if ((e.Button & MouseButtons.Right) != 0)
            {
                _RightClick = e.Location;
                return;
            }
            else if ((e.Button & MouseButtons.Left) == 0)
                return;

            // no selection lists anymore, for safety, cancel here.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                // Without a manager, view or entity owner the tool drops back to Empty and
                // discards any polygon or hint.
                _ToolState = ToolState.Empty;
                ClearPolygon();
                HideInfo();
                return;
            }

            // The OpenGL view is used below for screen-to-world conversion and for projecting
            // grips during polygon selection.
            EVOpenGLControl _glControl = _Manager.EditView as EVOpenGLControl;
            _SelectedGrip = -1;

            object _object;
            _SelectedObject = null;
            // Grips are tested first so a press on a grip reports both the object and the grip
            // index.
            if (_Manager.EditView.TestGripObject(e.Location.X, e.Location.Y, out _object, out _SelectedGrip))
            {
                _SelectedObject = _object as EVBaseViewObject;
            }
            else
            {
                // find the object, without concern for grips.
                object _layer;
                // Without a grip hit, the object itself is picked (passing false where MouseStill
                // and MouseUp pass SnapSelectedOnly) and its grips are checked at the press point.
                if (_Manager.EditView.TestPickObject(e.Location.X, e.Location.Y,
                    out _object, out _layer, false))
                {
                    _SelectedObject = _object as EVBaseViewObject;
                    _SelectedGrip = _SelectedObject.CheckGrips(e.Location.X, e.Location.Y);
                }
            }

            // MouseUp adds this offset to the move vector, so it must start at zero for each
            // press.
            _SnapToGridOffset.AssignValues(0, 0, 0);

            // Only Empty and OnObject begin a new press; in DrawPoly a press adds or closes a
            // vertex; any other state is treated as stale and reset to Empty.
            switch (_ToolState)
            {
                case ToolState.Empty:
                case ToolState.OnObject:
                    // Both the screen and world positions of the press are stored, so later drags
                    // can measure screen tolerance and world offset from the same point.
                    _DragStart = e.Location;
                    _LastDrag = e.Location;
                    _DragOffset.AssignValues(0, 0, 0);
                    _glControl.ScreenToWorld(e.Location.X, e.Location.Y, _DragStartVector);
                    HideInfo();
                    ClearPolygon();
                    // A press on empty space prepares a lasso; MouseMove turns BtnEmpty into
                    // DrawPoly once the tolerance is exceeded.
                    if (_SelectedObject == null)
                    {
                        // no item selected, set the tool state to prepare to drag a polygon.
                        _ToolState = ToolState.BtnEmpty;

                        // with ctrl down, don't clear when clicking down.
                        // this should never touch grips.
                        if (!IsControlDown())
                        {
                            // The views are refreshed and a notification is posted only when
                            // SelectNone reports a change.
                            if (_Manager.EntityOwner.SelectNone())
                            {
                                // clear the selection.
                                _Manager.EntityOwner.RefreshViews();
                                SetProgressStatus(0.0, strResources.stSelectionClear);
                                SelectionChanged();
                            }
                        }
                    }
                    else
                    {
                        // something's selected, check if it's by itself or if ctrl is down (toggle selection).
                        if (IsControlDown())
                        {
                            // handle toggles.
                            string _ss = _SelectedObject.Entity.Selected ? strResources.stObjectDeselected :
                                strResources.stObjectSelected;

                            // With Ctrl held, the hit entity's selection is flipped and _ToolState
                            // is left unchanged, so a toggle click never starts a move or stretch.
                            _Manager.EntityOwner.InvertSelection(_SelectedObject.Entity);
                            SelectionChanged();
                            SetProgressStatus(0.0, String.Format(_ss, _SelectedObject.Entity.GetStatusString()));
                            _Manager.EntityOwner.RefreshViews();
                        }
                        else
                        {
                            // Select with true is called on each plain press, while the
                            // notification, status text and refresh happen only when it returns
                            // true.
                            if (_Manager.EntityOwner.Select(_SelectedObject.Entity, true))
                            {
                                SelectionChanged();
                                SetProgressStatus(0.0, String.Format(strResources.stObjectSelected, _SelectedObject.Entity.GetStatusString()));
                                _Manager.EntityOwner.RefreshViews();
                            }


                            // Only a selected entity gets a button-down state. The grip rule: for
                            // multi-grip objects a grip press stretches and Shift makes it move;
                            // for single-grip objects a grip press moves and Shift makes it
                            // stretch. For example, NumGrips 3 without Shift gives false == true,
                            // which is false, so BtnOnGrip.
                            if (_SelectedObject.Entity.Selected)
                            {
                                if (_SelectedGrip == -1)
                                    _ToolState = ToolState.BtnOnObject;
                                else
                                    _ToolState = (IsShiftDown() == (_SelectedObject.NumGrips > 1)) ? ToolState.BtnOnObject : ToolState.BtnOnGrip;
                            }
                        }

                        // On the second press of a double-click the mouse reference is not
                        // snapped, so the grip press does not move the reference point before the
                        // edit opens.
                        if (AllowSnap && !_Manager.IsDoubleClick() && _SelectedGrip > -1 && _SelectedObject.CanJoin(_SelectedGrip))
                        {
                            // we clicked on a grip, and we can snap to it.
                            _Manager.SetMouseRefPoint(_SelectedObject.Entity.GetGrip(_SelectedGrip), false);
                        }
                    }

                    break;
                case ToolState.DrawPoly:
                    // hitting mousedown when it's polydraw mode means a vertice is being defined
                    // (or the region is being closed out).
                    bool _ints = false;
                    // The screen polygon is rebuilt from the world vertices so the intersection
                    // test uses the current view.
                    _PolyCoords.Clear();
                    foreach (T3DVector _vector in _PolyVectors)
                        _PolyCoords.Add(_Manager.EditView.WorldToScreen(_vector));

                    int _index = 0;
                    double _t = 0;
                    // The newest segment (second-last to last vertex) is tested against each
                    // earlier segment except the one next to it, which shares a vertex. With 4
                    // points only segment 0-1 is tested against 2-3. _index is also incremented
                    // after a hit, so it ends one past the start of the hit segment.
                    while (_index < _PolyCoords.Count - 3 && !_ints)
                    {
                        _ints = EVVectorLib.LineIntersection(
                            _PolyCoords[_PolyCoords.Count - 2].X, _PolyCoords[_PolyCoords.Count - 2].Y,
                            _PolyCoords[_PolyCoords.Count - 1].X, _PolyCoords[_PolyCoords.Count - 1].Y,
                            _PolyCoords[_index].X, _PolyCoords[_index].Y, _PolyCoords[_index + 1].X,
                            _PolyCoords[_index + 1].Y, 1E-6, ref _t);

                        _index++;
                    }

                    // When the newest segment crosses an earlier one, the loop is closed there and
                    // the selection is applied.
                    if (_ints)
                    {
                        // we've met up with a line - close the loop.
                        Point _polyEnd = _PolyCoords[_PolyCoords.Count - 2];
                        // _t is treated as the fraction along the new segment from _polyEnd toward
                        // the click. For example, _t = 0.25 with _polyEnd (100,100) and click
                        // (200,100) gives x = 200*0.25 + 0.75*100 = 125.
                        double _t1 = 1.0 - _t;

                        // snap final point to the line.
                        double _x = Math.Round((double)e.Location.X * _t + _t1 * (double)_polyEnd.X);
                        double _y = Math.Round((double)e.Location.Y * _t + _t1 * (double)_polyEnd.Y);
                        // The last vertex is moved onto the crossing point, so the polygon ends
                        // where it will start.
                        _PolyCoords[_PolyCoords.Count - 1] = new Point(Convert.ToInt32(_x), Convert.ToInt32(_y));

                        // eat the extra coordinates up until the actual intersection of the two lines.
                        for(int _i = 0; _i < _index - 1; _i++)  
                            _PolyCoords.RemoveAt(0);
                        // replace the intersection point with our new point as the start of the polygon.
                        _PolyCoords[0] = new Point(Convert.ToInt32(_x), Convert.ToInt32(_y));

                        // An entity is taken if it is visible, its layer is not frozen, it is
                        // selectable and at least one non-null grip projects inside the polygon;
                        // it does not have to lie wholly inside.
                        var _mvebM = (_Manager.EntityOwner.LayerManager as BaseLayerManager);
                        var _entities = _mvebM.EnumerateVisibleEntities()
                        .Where(x => !x.Layer.Frozen)
                        .Where(x => !x.UnSelectable)
                        .Where(_Entity =>
                        {
                            return _Entity.Grips()
                            .Where(x => x != null)
                            .Any(x =>
                            {
                                Point _sxy;
                                _glControl.WorldToScreen(x.X, x.Y, x.Z, out _sxy);
                                return PointInPolygon(_sxy, _PolyCoords);
                            });
                        })
                        .ToList();

                        // Ctrl flips the enclosed entities instead of selecting them. If nothing
                        // is enclosed, the existing selection is left alone.
                        bool _control = IsControlDown();
                        if (_entities.Any())
                            if (_control)
                            {
                                _Manager.EntityOwner.InvertSelection(_entities);
                                SelectionChanged();
                            }
                            else
                            {
                                // select what's enclosed.
                                if (_Manager.EntityOwner.SelectRange(_entities, true))
                                    SelectionChanged();
                            }

                        // Whatever was enclosed, the polygon is discarded and the tool returns to
                        // Empty, reporting the resulting selection count.
                        _ToolState = ToolState.Empty;
                        ClearPolygon();
                        HideInfo();
                        SetProgressStatus(0.0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));
                        _Manager.EntityOwner.RefreshViews();
                    }
                    else
                    {
                        // we haven't finished the loop - add a new vertice.

                        T3DVector _v = new T3DVector();
                        // The click becomes a new world vertex; MouseMove then drags this new last
                        // entry while the previous one stays fixed.
                        _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, _v);
                        _PolyVectors.Add(_v);
                        _Manager.EditView.RefreshViewImmediate();
                    }
                    break;
                default:
                    // Any other state, for example a button-down state left over from a missed
                    // MouseUp, is reset, and the view repaints if polygon data was still held.
                    _ToolState = ToolState.Empty;
                    HideInfo();
                    if (_PolyCoords.Any() || _PolyVectors.Any())
                    {
                        ClearPolygon();
                        _Manager.EditView.RefreshViewImmediate();
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the <see cref="MouseStill"/> message.
        /// </summary>
        public override void MouseStill(MouseEventArgs e)
        {
            // no selection lists anymore, for safety, cancel here.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                // Without the manager objects only the state is reset; the hint box is left as it
                // is.
                _ToolState = ToolState.Empty;
                return;
            }

            // _TargetObject and _TargetGrip describe what lies under the resting pointer,
            // honouring SnapSelectedOnly, and are later used by the key handlers and ShowInfo.
            _TargetGrip = -1;
            object _object, _layer;

            _TargetObject = null;
            if (_Manager.EditView.TestPickObject(e.Location.X, e.Location.Y,
                out _object, out _layer, SnapSelectedOnly))
            {
                _TargetObject = _object as EVBaseViewObject;
                _TargetGrip = _TargetObject.CheckGrips(e.Location.X, e.Location.Y);
            }

            switch (_ToolState)
            {
                default:
                    break;

                case ToolState.DrawPoly:
                    // Only the last screen point is moved here; AfterRender rebuilds the screen
                    // list from the world vertices on each draw.
                    if (_PolyCoords.Count > 1)
                        _PolyCoords[_PolyCoords.Count - 1] = e.Location;
                    _Manager.EditView.RefreshViewImmediate();
                    break;

                case ToolState.Empty:
                case ToolState.OnObject:
                    // just moved across an object.
                    if (_TargetObject != null)
                    {
                        // Cursor.Position is in screen coordinates and is stored for placing the
                        // box when the show timer fires.
                        if (AllowHints)
                            ShowInfo(Cursor.Position);

                        // Resting on a joinable grip, without Ctrl, sets the mouse reference point
                        // to that grip; with SnapSelectedOnly only grips of selected entities
                        // qualify.
                        if (_TargetObject != null && _TargetGrip > -1 && AllowSnap &&
                            !IsControlDown() && _TargetObject.CanJoin(_TargetGrip))
                        {
                            // we can snap to the grip.
                            if (!SnapSelectedOnly || _TargetObject.Entity.Selected)
                                _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                        }

                        // Hovering an object sets OnObject and empty space sets Empty, so
                        // DoubleClick and MouseUp can tell what the pointer was over.
                        _ToolState = ToolState.OnObject;
                    }
                    else
                        _ToolState = ToolState.Empty;
                    break;

                case ToolState.Dragging:
                    // Join snapping during a move only applies when the moved object has exactly
                    // one grip; Ctrl suppresses it.
                    if (_TargetObject != null && !IsControlDown() && AllowSnap 
                        && _TargetObject.CanJoin(_TargetGrip) && _SelectedObject !=  null && _SelectedObject.NumGrips == 1)
                    {
                        // we are dragging an object, but haven't started a drag loop yet.
                        _Manager.EditView.ViewCursor = Cursors.Cross;
                        
                        // Without a grip under the pointer, Join turns the pointer's world
                        // position into a point on the target, which becomes the mouse reference;
                        // with a grip, the grip itself is used.
                        if (_TargetGrip == -1)
                        {
                            SetProgressStatus(0.0, strResources.stJoinPossible);
                            T3DVector _vector = new T3DVector();
                            _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, _vector);
                            _TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref _vector);
                            _Manager.SetMouseRefPoint(_vector, true);
                        }
                        else
                        {
                            SetProgressStatus(0.0, strResources.stJoinPossibleGrip);
                            _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                        }
                    }
                    break;

                case ToolState.Stretching:
                case ToolState.StretchingOnTarget:
                    // we are stretching, with possible target display.
                    // check for target snap points.
                    if (_TargetObject != null && !IsControlDown() && AllowSnap && _TargetObject.CanJoin(_TargetGrip))
                    {
                        // check for current target/source entities.
                        _ToolState = ToolState.StretchingOnTarget;
                        _Manager.EditView.ViewCursor = Cursors.Cross;

                        if (_TargetGrip == -1)
                        {
                            SetProgressStatus(0.0, strResources.stJoinPossible);
                            T3DVector _vector = new T3DVector();
                            _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, _vector);
                            _TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref _vector);
                            _Manager.SetMouseRefPoint(_vector, true);
                        }
                        else
                        {
                            SetProgressStatus(0.0, strResources.stJoinPossibleGrip);
                            _Manager.SetMouseRefPoint(_TargetObject.Entity.GetGrip(_TargetGrip), true);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the <see cref="MouseWheel"/> message.
        /// </summary>
        public override void MouseWheel(MouseEventArgs e)
        {
            HideInfo();
        }

        /// <summary>
        /// Handles the <see cref="MouseLeave"/> message.
        /// </summary>
        public override void MouseLeave(EventArgs e)
        {
            // if we leave the control, then hide the info box.
            HideInfo();
        }

        /// <summary>
        /// Handles the <see cref="MouseMove"/> message.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {
            // as soon as the mouse moves, start the hint hide counter.
            // don't display until we stop again.
            
            // no selection lists anymore, for safety, cancel here.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
            {
                _ToolState = ToolState.Empty;
                return;
            }

            // World positions of the press and of the current pointer; the lasso uses them as its
            // first two vertices.
            T3DVector _dragStart = new T3DVector();
            _Manager.EditView.ScreenToWorld(_DragStart.X, _DragStart.Y, _dragStart);
            T3DVector _dragTo = new T3DVector();
            _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, _dragTo);

            // Each move arms the hide timer if a box is showing; a new box only appears after the
            // pointer rests again.
            StartHide();
            EVOpenGLControl _glControl = _Manager.EditView as EVOpenGLControl;

            switch (_ToolState)
            {
                default:
                    break;

                case ToolState.BtnEmpty:
                    // left button is currently down, but we're not attached to any
                    // object.  Starting drag to select multiple.
                    if (_DragStart.X > -1 && (
                        Math.Abs(e.Location.X - _DragStart.X) > DRAG_TOLERANCE ||
                        Math.Abs(e.Location.Y - _DragStart.Y) > DRAG_TOLERANCE))
                    {
                        // restart our polygon
                        ClearPolygon();
                        _PolyVectors.Add(_dragStart);
                        _PolyVectors.Add(_dragTo);
                        _ToolState = ToolState.DrawPoly;
                        SetProgressStatus(0.0, strResources.stPolyStart);
                        _Manager.EditView.RefreshViewImmediate();
                    } 
                    break;

                case ToolState.Dragging:
                    // H keeps the start Y and V keeps the start X. For example, from a press at
                    // (100,100) the pointer at (140,130) with H held gives (140,100).
                    _LastDrag = e.Location;
                    if (IsKeyPressed(Keys.H))
                        _LastDrag.Y = _DragStart.Y;

                    if (IsKeyPressed(Keys.V))
                        _LastDrag.X = _DragStart.X;

                    _Manager.EditView.ViewCursor = Cursor;
                    // The offset is world(_LastDrag) minus the world press point; AfterRender
                    // draws the dragged outlines shifted by it.
                    _glControl.ScreenToWorld(_LastDrag.X, _LastDrag.Y, _DragOffset);

                    _DragOffset.SubVector(_DragStartVector);
                    _Manager.EditView.RefreshViewImmediate();
                    break;

                case ToolState.StretchingOnTarget:
                    // we've changed to stretching.
                    _ToolState = ToolState.Stretching;
                    _TargetObject = null;
                    break;

                case ToolState.Stretching:
                    // The same H/V constraints and offset calculation as Dragging, drawn by the
                    // selected object's stretch outline.
                    _LastDrag = e.Location;
                    _LastDrag = e.Location;

                    if (IsKeyPressed(Keys.H))
                        _LastDrag.Y = _DragStart.Y;

                    if (IsKeyPressed(Keys.V))
                        _LastDrag.X = _DragStart.X;

                    _glControl.ScreenToWorld(_LastDrag.X, _LastDrag.Y, _DragOffset);
                    _DragOffset.SubVector(_DragStartVector);
                    _Manager.EditView.ViewCursor = Cursor;
                    SetProgressStatus(0.0, strResources.stStretchStart);
                    _Manager.EditView.RefreshViewImmediate();
                    break;

                case ToolState.BtnOnObject:
                    // A move starts only when moves are allowed, a press is active, the entity is
                    // not immobile and the tolerance is exceeded; otherwise the press stays a
                    // plain click.
                    if (_AllowMoves && _DragStart.X > -1 && !_SelectedObject.Entity.Immobile &&( 
                        Math.Abs(e.Location.X - _DragStart.X) > DRAG_TOLERANCE ||
                        Math.Abs(e.Location.Y - _DragStart.Y) > DRAG_TOLERANCE))
                    {
                        // we've slightly moved the mouse - switch to dragging.
                        ClearPolygon();
                        _ToolState = ToolState.Dragging;
                        SetProgressStatus(0.0, strResources.stDragStart);
                        _Manager.EditView.RefreshViewImmediate();
                    }
                    break;

                case ToolState.BtnOnGrip:
                    // Same conditions as for BtnOnObject, but the press on a grip becomes a
                    // stretch of that grip.
                    if (_AllowMoves && _DragStart.X > -1 && !_SelectedObject.Entity.Immobile && (
                        Math.Abs(e.Location.X - _DragStart.X) > DRAG_TOLERANCE ||
                        Math.Abs(e.Location.Y - _DragStart.Y) > DRAG_TOLERANCE))
                    {
                        // we've slightly moved the mouse - switch to stretching.
                        ClearPolygon();
                        SetProgressStatus(0.0, strResources.stStretchStart);
                        _ToolState = ToolState.Stretching;
                        _Manager.EditView.RefreshViewImmediate();
                    }
                    break;

                case ToolState.OnObject:
                    // Any move with no button down clears OnObject; MouseStill sets it again once
                    // the pointer rests on an object.
                    _ToolState = ToolState.Empty;
                    break;

                case ToolState.DrawPoly:
                    // The last world vertex follows the pointer, giving the rubber-band edge from
                    // the previous vertex.
                    if (_PolyVectors.Count > 1)
                        _PolyVectors[_PolyVectors.Count - 1] = _dragTo;
                    _Manager.EditView.RefreshViewImmediate();
                    break;

                case ToolState.Empty:
                    break;
            }
        }

        /// <summary>
        /// Handles the <see cref="MouseUp"/> message.
        /// </summary>
        public override void MouseUp(MouseEventArgs e)
        {
            // no selection lists anymore, for safety, cancel here.
            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            // only respond here if the mouse up is the left button.
            if ((e.Button & MouseButtons.Left) == 0)
                return;

            // _v becomes the final world offset of a move or stretch; _w is not used by the
            // branches below.
            T3DVector _v = new T3DVector();
            T3DVector _w = new T3DVector();
            EVOpenGLControl _glControl = (EVOpenGLControl)_Manager.EditView;

            switch (_ToolState)
            {
                default:
                    break;
                case ToolState.Empty:
                    // Clearing X marks that no press is active, so MouseMove no longer promotes a
                    // state.
                    _DragStart.X = -1;
                    return;
                case ToolState.Dragging:
                    _LastDrag = e.Location;
                    if (IsKeyPressed(Keys.H))
                        _LastDrag.Y = _DragStart.Y;

                    if (IsKeyPressed(Keys.V))
                        _LastDrag.X = _DragStart.X;

                    // The state is cleared before the move is applied; the final offset uses the
                    // same H/V constraints as the live outline.
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    _glControl.ScreenToWorld(_LastDrag.X, _LastDrag.Y, _v);
                    _v.SubVector(_DragStartVector);
                    // The snap offset is added to the world delta, shifting all entities by the
                    // same amount.
                    _v.AddVector(_SnapToGridOffset);

                    // order by rank.
                    int _mCount = 0;

                    // Only mobile selected entities are moved, and _mCount tracks how many there
                    // are.
                    List<BaseEntity> _selectedEntities = new List<BaseEntity>();
                    foreach (BaseEntity _entity in _Manager.EntityOwner.Selected())
                        if (!_entity.Immobile)
                        {
                            _mCount++;
                            // Flags are cleared first, so the check in the loop below only skips
                            // entities flagged during this loop by an earlier Move call.
                            _entity.MovedFlag = false;
                            _selectedEntities.Add(_entity);
                        }

                    // Entities are moved in descending Rank order.
                    _selectedEntities.Sort(new DynamicComparer<BaseEntity>("Rank DESC"));

                    if (_mCount > 0)
                    {
                        // All moves share one undo transaction, so one undo restores every moved
                        // entity; -1 is passed as the grip, the value this class uses for no grip.
                        _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stMove);
                        foreach (BaseEntity _entity in _selectedEntities)
                        {
                            if (!_entity.MovedFlag)
                                _entity.Move(_v, -1);
                        }

                        _Manager.EntityOwner.UndoManager.CommitTransaction();
                        _Manager.EditView.RefreshViewImmediate();
                        _Manager.EntityOwner.RefreshViews();
                    }
                    else
                        _Manager.EditView.RefreshViewImmediate();

                    // The status text is cleared once the move is finished.
                    SetProgressStatus(0.0, "");

                    break;
                case ToolState.Stretching:
                case ToolState.StretchingOnTarget:
                    _LastDrag = e.Location;
                    if (IsKeyPressed(Keys.H))
                        _LastDrag.Y = _DragStart.Y;

                    if (IsKeyPressed(Keys.V))
                        _LastDrag.X = _DragStart.X;

                    // The stretch offset is computed like a move offset but without the
                    // snap-to-grid offset.
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    _glControl.ScreenToWorld(_LastDrag.X, _LastDrag.Y, _v);
                    _v.SubVector(_DragStartVector);

                    // calculate whether we're going to do a target snap.
                    if (!IsControlDown() && AllowSnap)
                    {
                        object _object, _layer;
                        if (_Manager.EditView.TestPickObject(e.Location.X, e.Location.Y,
                            out _object, out _layer, SnapSelectedOnly))
                        {
                            _TargetObject = _object as EVBaseViewObject;
                            _TargetGrip = _TargetObject.CheckGrips(e.Location.X, e.Location.Y);
                            if (_TargetObject.Join(e.Location.X, e.Location.Y, _TargetGrip, ref _v))
                                _v.SubVector(_SelectedObject.Entity.GetGrip(_SelectedGrip));
                        }
                    }

                    // Only the grabbed grip of the pressed object is moved, inside its own undo
                    // transaction.
                    _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stStretch);
                    _SelectedObject.Entity.Move(_v, _SelectedGrip);
                    _Manager.EntityOwner.UndoManager.CommitTransaction();
                    _Manager.EditView.RefreshViewImmediate();
                    _Manager.EntityOwner.RefreshViews();
                    SetProgressStatus(0.0, "");

                    break;
                case ToolState.BtnOnObject:
                    // we're dealing with a mouse up over an object.
                    // we were just dealing with a single up-down press (not a drag).
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    break;
                case ToolState.BtnOnGrip:
                    // A release on a grip without dragging does nothing beyond ending the press.
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    break;
                case ToolState.BtnEmpty:
                    // A release on empty space before the lasso started ends the press; any
                    // clearing happened on the press itself.
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    break;
                case ToolState.OnObject:
                    // Leaving OnObject on release also closes any hint box.
                    HideInfo();
                    _ToolState = ToolState.Empty;
                    break;
            }
        }

        /// <summary>
        /// Handles the <see cref="DoubleClick"/> message.
        /// </summary>
        public override void DoubleClick(EventArgs e)
        {
            // Double-click editing is turned off entirely when edits are not allowed.
            if (!_AllowEdits)
                return;

            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            switch (_ToolState)
            {
                // Double-clicks during an active move, a stretch or with nothing under the pointer
                // are ignored.
                case ToolState.Empty:
                case ToolState.Dragging:
                case ToolState.Stretching:
                case ToolState.StretchingOnTarget:
                    break;

                case ToolState.BtnOnGrip:
                case ToolState.BtnOnObject:
                case ToolState.OnObject:
                    // The pressed object and grip are passed to the owner's edit, after the hint
                    // box is closed so it does not cover the editor.
                    HideInfo();
                    _Manager.EntityOwner.Edit(_Manager, _SelectedObject, _SelectedGrip);
                    _Manager.EntityOwner.RefreshViews();
                    break;

                case ToolState.BtnEmpty:
                    // A double-click on empty space only cancels the pending lasso press.
                    _ToolState = ToolState.Empty;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the <see cref="KeyDown"/> message.
        /// </summary>
        public override void KeyDown(KeyEventArgs e)
        {
            if (!_AllowEdits)
                return;

            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            // Holding Ctrl while a join target is shown drops the target and restores the normal
            // cursor; the state stays StretchingOnTarget until the next move.
            if (e.Control)
            {
                if (_ToolState == ToolState.StretchingOnTarget)
                {
                    // cancel "StretchingOnTarget" by setting the target Object member to null.
                    _Manager.EditView.ViewCursor = _Manager.CurrentCursor;
                    _TargetObject = null;
                }
            }
            
            // Every key press repaints the view, whatever the key.
            _Manager.EditView.RefreshViewImmediate();
        }

        /// <summary>
        /// Handles the <see cref="KeyUp"/> message.
        /// </summary>
        public override void KeyUp(KeyEventArgs e)
        {
            if (!_AllowEdits)
                return;

            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            // On release of Ctrl, the cross cursor comes back only if a joinable target is still
            // recorded.
            if (!e.Control)
            {
                if (_ToolState == ToolState.StretchingOnTarget && _TargetObject != null && _TargetObject.CanJoin(_TargetGrip))
                    _Manager.EditView.ViewCursor = Cursors.Cross;
            }

            _Manager.EditView.RefreshViewImmediate();
        }

        /// <summary>
        /// Handles the <see cref="OnCancelEntry"/> message.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (!_AllowEdits)
                return;

            if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
                return;

            // Escape or a cancel only aborts a move, stretch or lasso; button-down and hover
            // states are left as they are.
            switch (_ToolState)
            {
                case ToolState.Dragging:
                case ToolState.Stretching:
                case ToolState.StretchingOnTarget:
                case ToolState.DrawPoly:
                    // clear the polygon.
                    ClearPolygon();
                    _DragStart.X = -1;
                    _ToolState = ToolState.Empty;
                    _Manager.EditView.RefreshViewImmediate();
                    SetProgressStatus(0.0, "");
                    break;
            }
        }

        /// <summary>
        /// Notify raises when selection changed
        /// </summary>
        protected virtual void SelectionChanged()
        {
            // Virtual so derived tools can react to selection changes; by default it posts a
            // selection-changed notification.
            NotificationMgr.PostNotification(new NotificationSelectionChanged());
        }

        /// <summary>
        /// Closes the polygon if open.
        /// </summary>
        protected override void mnuClose_Click(System.Object sender, EventArgs e)
        {
            // Drops any lasso and pending press, returning the tool to Empty.
            ClearPolygon();
            _DragStart.X = -1;
            _ToolState = ToolState.Empty;
            _Manager.EditView.RefreshViewImmediate();         
        }

        /// <summary>
        /// Edits the selected item.
        /// </summary>
        protected void mnuEdit_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // Unlike DoubleClick, no object is passed and the grip is 0, leaving the owner to work
            // from its current selection.
            _Manager.EntityOwner.Edit(_Manager, null, 0);
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Deletes the selected items.
        /// </summary>
        protected void mnuDelete_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // The owner deletes the selection; each menu handler ends with RefreshViews so all
            // views show the change.
            _Manager.EntityOwner.Delete(true);
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Hides the selected items.
        /// </summary>
        protected void mnuHide_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // Hide, lock and unlock act on the layers of the selected items rather than on the
            // items themselves.
            _Manager.EntityOwner.HideSelectLayers();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Locks the selected items.
        /// </summary>
        protected void mnuLock_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            _Manager.EntityOwner.LockSelectLayers();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Unlocks all selected items.
        /// </summary>
        protected void mnuUnlock_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            _Manager.EntityOwner.UnLockSelectLayers();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Selects or unselects all items.
        /// </summary>
        protected void mnuAll_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // Passing null applies the selection command without a specific entity; the status bar
            // then shows the resulting count, as do the invert, like and exact handlers.
            _Manager.EntityOwner.SelectAll(null);
            SetProgressStatus(0.0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Inverts the selection.
        /// </summary>
        protected void mnuInvert_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            _Manager.EntityOwner.SelectInvert(null);
            SetProgressStatus(0.0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Selects all like the currently selected.
        /// </summary>
        protected void mnuLike_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            _Manager.EntityOwner.SelectLike(null);
            SetProgressStatus(0.0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));

            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Selects all exact like the currently selected.
        /// </summary>
        protected void mnuExact_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            _Manager.EntityOwner.SelectExact(null);
            SetProgressStatus(0.0, String.Format(strResources.stGroupSelected, _Manager.EntityOwner.SelectionCount));

            _Manager.EntityOwner.RefreshViews();
        }
        /// <summary>
        /// Selects none.
        /// </summary>
        protected void mnuNone_Click(object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // Uses the SelectNone overload taking null, unlike MouseDown, which calls the
            // parameterless one and checks its result.
            _Manager.EntityOwner.SelectNone(null);
            SetProgressStatus(0.0, strResources.stSelectionClear);

            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Groups items into a common group.
        /// </summary>
        protected void mnuGroup_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // BeforePopup only enables this item when more than one entity is selected.
            _Manager.EntityOwner.Group();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Removes selected items from any groups they are sitting in.
        /// </summary>
        protected void mnuUnGroup_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // BeforePopup enables this only when a group entity is in the selection.
            _Manager.EntityOwner.UnGroup();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Copies selected items to the global fragment.
        /// </summary>
        protected void mnuCopy_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // Copy, cut and paste go through the owner's fragment; BeforePopup enables paste only
            // when the owner reports something to paste.
            _Manager.EntityOwner.Copy();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Cuts the selected items and items the global fragment.
        /// </summary>
        protected void mnuCut_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            _Manager.EntityOwner.Cut();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Pastes the global fragment.
        /// </summary>
        protected void mnuPaste_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            _Manager.EntityOwner.Paste();
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Runs transforms on a selected section.
        /// </summary>
        protected void mnuTransform_Click(System.Object sender, EventArgs e)
        {
            if (_Manager.EntityOwner == null)
                return;

            // With an empty selection an error notification is posted, and the method still
            // continues.
            if(_Manager.EntityOwner.SelectionCount == 0)
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stNoObjectsSelected));

            object _object = null;
            object _layer;

            T3DVector _v = new T3DVector();

            // This replaces the object and grip chosen by the last left press, because the same
            // fields are reused for the right-click pick.
            _SelectedGrip = -1;
            _SelectedObject = null;

            // The pick uses the position saved by the last right press, that is, where the context
            // menu was opened.
            if (_Manager.EditView.TestPickObject(_RightClick.X, _RightClick.Y,
                out _object, out _layer, SnapSelectedOnly))
            {
                _SelectedObject = _object as EVBaseViewObject;
                _SelectedGrip = _SelectedObject.CheckGrips(_RightClick.X, _RightClick.Y);

                // Only when a grip was hit does _v take that grip's world position; otherwise it
                // keeps its initial value.
                if (_SelectedGrip > -1)
                    _v.AssignData(_SelectedObject.Entity.GetGrip(_SelectedGrip));
            }

            _Manager.EntityOwner.TransformCoordinates(_v);
            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Calls the object that has the mouse drag outline to draw same.
        /// </summary>
        public override void AfterRender(EVOpenGLControl control)
        {
            if (_Manager == null || _Manager.EditView == null)
                return;

            // Only Stretching, Dragging and DrawPoly draw anything; StretchingOnTarget and the
            // other states add nothing to the frame.
            EVOpenGLControl _glControl = (EVOpenGLControl)_Manager.EditView;
            switch (_ToolState)
            {
                case ToolState.Stretching:
                    // The selected object draws its own preview for the grabbed grip at the
                    // current offset.
                    _SelectedObject.DrawStretchOutline(_SelectedGrip, _DragOffset);
                    break;

                case ToolState.Dragging:
                    // The control draws the dragged outlines shifted by the current world offset.
                    _glControl.DrawDragOutlines(_DragOffset);
                    break;

                case ToolState.DrawPoly:
                    // The screen polygon is rebuilt from world vertices on each render so it
                    // follows pans and zooms; at least two points are needed to draw a line.
                    _PolyCoords.Clear();
                    foreach (T3DVector _vector in _PolyVectors)
                        _PolyCoords.Add(_Manager.EditView.WorldToScreen(_vector));

                    if (_PolyCoords.Count > 1)
                        _glControl.DrawPolyline(_PolyCoords, 1);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the <see cref="BeforePopup"/> message.
        /// </summary>
        public override void BeforePopup(PopupMenu menu)
        {
            // Item-level commands need at least one selected entity; Group needs two or more.
            _biEdit.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            _biDelete.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            _biCopy.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            _biCut.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            _biHide.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            _biLock.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            _biUnLock.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);
            _biGroup.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 1);

            // The transform item exists only when PopulatePopupMenu created it for the APT
            // variant.
            if (_biTransform != null)
                _biTransform.Enabled = (_Manager.EntityOwner != null) && (_Manager.EntityOwner.SelectionCount > 0);

            // The selection commands only need an entity owner, even when nothing is selected.
            _biSelectAll.Enabled = (_Manager.EntityOwner != null);
            _biSelectInvert.Enabled = (_Manager.EntityOwner != null);
            _biSelectNone.Enabled = (_Manager.EntityOwner != null);
            _biSelectExact.Enabled = (_Manager.EntityOwner != null);
            _biSelectLike.Enabled = (_Manager.EntityOwner != null);
            _biPaste.Enabled = (_Manager.EntityOwner != null) && _Manager.EntityOwner.PasteAvailable();

            // UnGroup is enabled as soon as one selected entity is a group; the loop stops at the
            // first one found.
            bool _anyGroups = false;
            if (_Manager.EntityOwner != null)
                foreach (BaseEntity _entity in _Manager.EntityOwner.Selected())
                    if (_entity is BaseGroupEntity)
                    {
                        _anyGroups = true;
                        break;
                    }

            _biUnGroup.Enabled = _anyGroups;
        }

        /// <summary>
        /// Handles Click Event.
        /// </summary>
        /// <remarks>
        ///     Creation date     : 03/12/2023
        /// </remarks>
        public override void OnClick()
        {
        }        
    }
}
