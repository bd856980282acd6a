/*
 * Draws one hole's loading as a vertical column of decks, and lets the user drag deck boundaries,
 * zoom and pan with the mouse. Render rebuilds the hotspot list on every paint. The mouse handlers
 * hit-test that list and move _MouseState from Default to OnHotspot to DragVert. MouseUp turns the
 * release point into a fraction of hole length and passes it to MoveTarget, which rewrites deck
 * lengths and raises OnUpdate. Positions are fractions of hole length, mapped to pixels through
 * _PanPos and _Scale. Every zoom and pan path clamps _PanPos between -MIN_PAN and 1 -
 * MIN_PAN/_Scale.
 */
using Galmevo.CommonDesign.Classes;
using Calnoza.WinForms;
using Galmevo.WinForms;
using Calnoza.Utils;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Timers;

using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign.Controls;
using DevExpress.XtraEditors;


namespace Galmevo.CommonDesign
{
    public class ucLoadingEditor3 : DevExpress.XtraEditors.XtraUserControl, IucTranslationCheck, ILoadingEditor
    {
        #region translation
        /// <summary>
        /// Reports a single translation view. ShowTranslationView has nothing to switch between, so
        /// it ignores its argument.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {

        }
        #endregion

        /// <summary>
        /// Builds the zoom, pan and select buttons and the bar dock controls, taking layout and
        /// text from resources through ApplyResources. It also wires every mouse, key, paint and
        /// resize event to the handlers below. DoubleBuffered is set because Render repaints the
        /// whole hole drawing on each invalidate.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLoadingEditor3));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnZoomIn = new DevExpress.XtraEditors.DropDownButton();
            this.btnZoomOut = new DevExpress.XtraEditors.DropDownButton();
            this.btnZoomAll = new DevExpress.XtraEditors.DropDownButton();
            this.btnDown = new DevExpress.XtraEditors.DropDownButton();
            this.btnUp = new DevExpress.XtraEditors.DropDownButton();
            this.btnSelect = new DevExpress.XtraEditors.DropDownButton();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.ActAsDropDown = false;
            this.btnZoomIn.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.btnZoomIn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.ImageOptions.Image")));
            resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.ActAsDropDown = false;
            this.btnZoomOut.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.btnZoomOut.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.ImageOptions.Image")));
            resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomAll
            // 
            this.btnZoomAll.ActAsDropDown = false;
            this.btnZoomAll.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.btnZoomAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomAll.ImageOptions.Image")));
            resources.ApplyResources(this.btnZoomAll, "btnZoomAll");
            this.btnZoomAll.Name = "btnZoomAll";
            this.btnZoomAll.Click += new System.EventHandler(this.btnZoomAll_Click);
            // 
            // btnDown
            // 
            this.btnDown.ActAsDropDown = false;
            this.btnDown.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.btnDown.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3493_Icons_Zoom_Down;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.ActAsDropDown = false;
            this.btnUp.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.btnUp.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3493_Icons_Zoom_Up;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.ActAsDropDown = false;
            this.btnSelect.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.btnSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.ImageOptions.Image")));
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // ucLoadingEditor3
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnZoomAll);
            this.Controls.Add(this.btnZoomOut);
            this.Controls.Add(this.btnZoomIn);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.Name = "ucLoadingEditor3";
            this.Load += new System.EventHandler(this.ucLoadingEditor_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucLoadingEditor_Paint);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ucLoadingEditor_KeyPress);
            this.Leave += new System.EventHandler(this.ucLoadingEditor_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucLoadingEditor_MouseDown);
            this.MouseLeave += new System.EventHandler(this.ucLoadingEditor_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ucLoadingEditor_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ucLoadingEditor_MouseUp);
            this.Resize += new System.EventHandler(this.ucLoadingEditor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region member vars

        private System.ComponentModel.IContainer components = null;
        DevExpress.XtraBars.BarManager barManager1;
        DevExpress.XtraBars.BarDockControl barDockControlTop;
        DevExpress.XtraBars.BarDockControl barDockControlBottom;
        DevExpress.XtraBars.BarDockControl barDockControlLeft;
        DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DropDownButton btnZoomOut;
        private DropDownButton btnZoomIn;
        private DropDownButton btnZoomAll;
        private DropDownButton btnUp;
        private DropDownButton btnDown;
        private DropDownButton btnSelect;

        /// <summary>
        /// Rebuilt from scratch by Render on every paint, so hit tests always match the last frame
        /// drawn. The sort at the end of Render fixes which overlapping hotspot a foreach finds
        /// first.
        /// </summary>
        private System.Collections.Generic.List<BaseHotspot> _Hotspots = new System.Collections.Generic.List<BaseHotspot>();
        /// <summary>
        /// Holds the point where a left press landed on a hotspot, or the last mouse position seen
        /// while panning. It is used for the drag tolerance test and for incremental pan deltas.
        /// </summary>
        private Point _StartCoords;
        /// <summary>
        /// Placeholder until SetupCoords runs on Resize. Its Top is where fraction _PanPos is
        /// drawn, and its Height is the pixel span of the whole hole at scale 1.
        /// </summary>
        private Rectangle _HoleOutline = new Rectangle(100, 100, 30, 400);
        /// <summary>
        /// Zoom factor, kept between MIN_ZOOM and MAX_ZOOM by every zoom path. At scale 2 only half
        /// of the hole's length fits in the outline.
        /// </summary>
        private double _Scale = 1;
        /// <summary>
        /// Holds the hotspot under the mouse while idle, or the one picked on press and then
        /// dragged. MouseUp passes its Target to MoveTarget.
        /// </summary>
        private BaseHotspot _ActiveHotSpot;
        /// <summary>
        /// Holds the hotspot whose info box is open, so ShowInfo can tell a new hotspot from the
        /// one already shown.
        /// </summary>
        private BaseHotspot _InfoHotSpot;

        private enum HotspotMouseStates { Default, OnHotspot, DragVert, DragHoriz, InsertDeck, InsertPt, Delete, Pan };
        /// <summary>
        /// Mouse state machine. MouseDown enters OnHotspot or Pan, MouseMove promotes OnHotspot to
        /// a drag, and MouseUp, Escape, Leave and btnSelect all return it to Default.
        /// </summary>
        private HotspotMouseStates _MouseState = HotspotMouseStates.Default;

        /// <summary>
        /// Hole-length fraction drawn at the top edge of the outline. For example, 0.25 means the
        /// top of the view shows the point a quarter of the way down the hole. Negative values show
        /// space above the hole.
        /// </summary>
        private double _PanPos;
        /// <summary>
        /// One-shot timer that closes the info box INFO_DECAY_TIME ms after ShowInfo starts it.
        /// </summary>
        private System.Timers.Timer _InfoHideTimer = new System.Timers.Timer(INFO_DECAY_TIME);
        /// <summary>
        /// Current drag position. X = -1 is a sentinel meaning "draw no drag preview", because
        /// Render only draws when X &gt; 0.
        /// </summary>
        private Point _MouseLoc;
        private const double MAX_ZOOM = 5;
        private const double MIN_ZOOM = 0.5;
        /// <summary>
        /// Lets the view scroll up to half a hole length above the top. At the deepest pan, the
        /// view bottom is at _PanPos + 1/_Scale = 1 + 0.5/_Scale. For example, at scale 2 the
        /// maximum pan is 0.75 and the view spans 0.75..1.25.
        /// </summary>
        private const double MIN_PAN = 0.5;
        private const int INFO_DECAY_TIME = 5000;

        private frmInfoBox _InfoBox;
        private HoleLoading _Loading;
        /// <summary>
        /// Restarted on every idle mouse move, so it fires only after the mouse has stayed still
        /// for INFO_STILL_TIME ms. It then opens the info box.
        /// </summary>
        private System.Timers.Timer _MoveTimer = new System.Timers.Timer(INFO_STILL_TIME);

        // Configurable properties

        private LoadDiaShowPosition _ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
        private LoadDiaShowPosition _DepthPosition = LoadDiaShowPosition.ShowOnLeft;
        private bool _ShowDiam = true;
        /// <summary>
        /// When true, Render also adds a draggable stretcher on the end of the last deck.
        /// </summary>
        private bool _AllowToeDrag = false;

        private const int INFO_STILL_TIME = 750;
        /// <summary>
        /// Manhattan distance in pixels that the mouse must exceed after a press on a movable
        /// hotspot before a drag starts.
        /// </summary>
        private const int DRAG_TOL = 5;
        private const int MIN_TEXT_WIDTH = 150;
        /// <summary>
        /// Used both as the tape stripe spacing and as a horizontal offset for tape ticks, fills
        /// and labels.
        /// </summary>
        private const int TAPE_WIDTH = 10;
        /// <summary>
        /// Pixel width of the drawn hole. Deck fills use widths of 28 or less so they stay inside
        /// the two 30-pixel walls.
        /// </summary>
        private const int HOLE_WIDTH = 30;
        private const int HOLE_EXTENSION = 30;
        private const int TOP_MARGIN = 45;
        private const int PRIMER_SIZE = 4;

        private const int MAX_HISTORY = 5;
        /// <summary>
        /// One hint string per deck, in deck order, rebuilt by UpdateDeckHints at the start of each
        /// Render. It is null when there is no loading.
        /// </summary>
        private string[] _DeckHints;

        #endregion

        #region info properties

        /// <summary>
        /// When true, Render draws the diameter label centred under the hole.
        /// </summary>
        [Browsable(true)]
        public bool ShowDiameter
        {
            get { return _ShowDiam; }
            set { _ShowDiam = value; }
        }

        /// <summary>
        /// Chooses where Render puts the deck labels: at x = 20 for ShowOnLeft, otherwise 20 px
        /// right of the hole.
        /// </summary>
        [Browsable(true)]
        public LoadDiaShowPosition ExplDataPosition
        {
            get { return _ExplDataPosition; }
            set { _ExplDataPosition = value; }
        }

        [Browsable(true)]
        public LoadDiaShowPosition DepthPosition
        {
            get { return _DepthPosition; }
            set { _DepthPosition = value; }
        }

        [Browsable(true)]
        public Cursor MovePtCur
        {
            get { return null; }
        }

        /// <summary>
        /// Read by Render to decide whether the last deck's end gets a drag stretcher.
        /// </summary>
        [Browsable(true)]
        public bool AllowToeDrag
        {
            get { return _AllowToeDrag; }
            set { _AllowToeDrag = value; }
        }

        #endregion

        /// <summary>
        /// Both timers are one-shot (AutoReset false), so each Start yields at most one Elapsed.
        /// The move timer is synchronized to this control so OnMoveTimer can touch the UI. The hide
        /// timer is synchronized later, in ShowInfo, to the info box. _MouseLoc starts at the
        /// no-preview sentinel.
        /// </summary>
        public ucLoadingEditor3()
        {
            InitializeComponent();
            _InfoHideTimer.Elapsed += new ElapsedEventHandler(OnInfoTimer);
            _InfoHideTimer.AutoReset = false;
            _MoveTimer.Elapsed += new ElapsedEventHandler(OnMoveTimer);
            _MoveTimer.AutoReset = false;
            _MoveTimer.SynchronizingObject = this;
            _MouseLoc = new Point(-1,0);
        }

        #region ILoadingEditor members

        /// <summary>
        /// Raised by MoveTarget after a boundary drag changes deck lengths, with null event data.
        /// </summary>
        public event LoadingEditorUpdateEventHandler OnUpdate;

        /// <summary>
        /// Returns the loading being drawn. MoveTarget edits its decks in place, so callers holding
        /// it see drag results directly.
        /// </summary>
        public HoleLoading Loading
        {
            get { return _Loading; }
        }

        public void InvalidateData()
        {
            Invalidate();
        }

        /// <summary>
        /// Stores the loading and repaints. Zoom and pan are left unchanged, so the previous view
        /// position carries over to the new loading.
        /// </summary>
        public void SetLoading(HoleLoading loading)
        {
            _Loading = loading;
            Invalidate();
        }

        /// <summary>
        /// Yields null when no loading is set. Render then falls back to calling ToStringX per
        /// deck.
        /// </summary>
        private void UpdateDeckHints()
        {
            _DeckHints = _Loading?.Decks.Select(d => d.ToStringX(false)).ToArray();
        }

        /// <summary>
        /// Pushes the new lengths into the loading when there is one. It repaints either way.
        /// </summary>
        public void UpdateLengths(double[] data)
        {
            if (_Loading != null)
            {
                _Loading.SetLengths(data);
            }
            Invalidate();
        }

        /// <summary>
        /// Renders the hole drawing onto a white bitmap the size of the client area and puts it on
        /// the clipboard. Child buttons are not painted into it, because Render draws only the
        /// hole. A zero-sized client area makes the Bitmap constructor throw.
        /// </summary>
        public void CopyToClipboard()
        {
            Bitmap bmp = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(Brushes.White, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                Render(g);
                Clipboard.SetImage(bmp);
            }
        }

        #endregion

        #region event handlers

        public override void Refresh()
        {
            base.Refresh();
        }

        private void ucLoadingEditor_Load(object sender, EventArgs e)
        {
                      
        }

        /// <summary>
        /// All drawing goes through Render, which CopyToClipboard also uses.
        /// </summary>
        private void ucLoadingEditor_Paint(object sender, PaintEventArgs e)
        {
            Render(e.Graphics);
        }

        /// <summary>
        /// Hides any info box first. While idle, the middle button starts a pan with a hand cursor,
        /// and the left button picks the first hotspot hit and enters OnHotspot. Pressing again
        /// during a drag only resets the cursor; the state is left alone.
        /// </summary>
        private void ucLoadingEditor_MouseDown(object sender, MouseEventArgs e)
        {
            HideInfo();
            switch (_MouseState)
            {
                case HotspotMouseStates.Default:
                    if (e.Button == MouseButtons.Middle)
                    {
                        _StartCoords = e.Location;
                        Cursor = Cursors.Hand;
                        _MouseState = HotspotMouseStates.Pan;
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        // Takes the first hit in list order, so Render's final rank sort decides
                        // which overlapping hotspot wins. A miss leaves the state at Default.
                        foreach (BaseHotspot h in _Hotspots)
                        {
                            if (h.HitTest(e.Location))
                            {
                                _MouseState = HotspotMouseStates.OnHotspot;
                                _ActiveHotSpot = h;
                                _StartCoords = e.Location;
                                return;
                            }
                        }
                    }
                    break;
                case HotspotMouseStates.OnHotspot:
                case HotspotMouseStates.DragVert:
                case HotspotMouseStates.DragHoriz:
                    Cursor = Cursors.Default;
                    break;
                case HotspotMouseStates.InsertDeck:
                case HotspotMouseStates.InsertPt:
                case HotspotMouseStates.Delete:
                    break;
            }

        }

        /// <summary>
        /// UpdateButtons runs on every move and gives btnSelect focus while idle.
        /// </summary>
        private void ucLoadingEditor_MouseMove(object sender, MouseEventArgs e)
        {
            UpdateButtons();
            switch (_MouseState)
            {
                // Re-hit-tests on every move to set the cursor and _ActiveHotSpot, then restarts
                // the still timer.
                case HotspotMouseStates.Default:
                    _ActiveHotSpot = null;
                    foreach (BaseHotspot h in _Hotspots)
                    {
                        if (h.HitTest(e.Location))
                        {
                            Cursor = h.MoveCursor(this);
                            _ActiveHotSpot = h;
                            break;
                        }
                    }
                    if (_ActiveHotSpot == null)
                    {
                        Cursor = Cursors.Default;
                    }
                    _MouseState = HotspotMouseStates.Default;
                    // Stop before Start restarts the countdown, so the info box waits for a full
                    // INFO_STILL_TIME of stillness.
                    _MoveTimer.Stop();
                    _MoveTimer.Start();
                    break;
                case HotspotMouseStates.OnHotspot:
                    // A drag starts only for a movable hotspot, once the Manhattan distance from
                    // the press exceeds DRAG_TOL. For example, moving 3 right and 3 down totals 6
                    // and starts a drag, while 2 and 3 totals 5 and does not.
                    if (_ActiveHotSpot.Direction != HotSpotMovementDir.None && (Math.Abs(e.X - _StartCoords.X) + Math.Abs(e.Y - _StartCoords.Y)) > DRAG_TOL)
                    {
                        if (_ActiveHotSpot.Direction == HotSpotMovementDir.Vertical)
                        {
                            _MouseState = HotspotMouseStates.DragVert;
                        }
                        else
                        {
                            _MouseState = HotspotMouseStates.DragHoriz;
                        }
                    }
                    else
                    {
                        Cursor = _ActiveHotSpot.MoveCursor(this);
                        _MouseState = HotspotMouseStates.OnHotspot;
                    }
                    break;
                case HotspotMouseStates.DragVert:
                    // Outside the hotspot's vertical Limits, the cursor becomes No and the preview
                    // is suppressed by the sentinel. Inside, the position is recorded for Render's
                    // preview. MouseUp tests the release against the hole outline, not these
                    // limits.
                    if (_ActiveHotSpot.Limits.Top > e.Location.Y || _ActiveHotSpot.Limits.Bottom < e.Location.Y)
                    {
                        Cursor = Cursors.No;
                        _MouseLoc = new Point(-1, 0);
                    }
                    else
                    {
                        Cursor = _ActiveHotSpot.MoveCursor(this);
                        _MouseLoc = e.Location;
                    }
                    Invalidate();
                    break;
                case HotspotMouseStates.DragHoriz:
                    break;
                case HotspotMouseStates.InsertDeck:
                    break;

                case HotspotMouseStates.InsertPt:
                    break;
                case HotspotMouseStates.Delete:
                    break;
                case HotspotMouseStates.Pan:
                    // Leaving Pan is handled in the else branch, when a move arrives without the
                    // middle button held.
                    if(e.Button == MouseButtons.Middle)
                    {
                        //If the scroll button is pressed and the mouse is moved, move down the page by the amount the mouse moves *only on the vertical axis
                        //the drawing doesnt have to be large enough for the page to be moved and moves continuously as long as the scroll button is pressed and mouse is moving
                        int diff = e.Y - _StartCoords.Y;
                        // Converts a pixel delta to a hole-length fraction by dividing by the
                        // outline height and then by the zoom. Dragging down lowers _PanPos, so
                        // the drawing follows the mouse. For example, height 400, scale 2 and a 40
                        // px drag down lower _PanPos by 0.05.
                        _PanPos = _PanPos + Convert.ToDouble(-diff) / Convert.ToDouble(_HoleOutline.Height) / _Scale;
                        if (_PanPos < -MIN_PAN)
                        {
                            _PanPos = -MIN_PAN;
                        }
                        if (_PanPos > (1 - (MIN_PAN / _Scale)))
                        {
                            _PanPos = 1 - (MIN_PAN / _Scale);
                        }
                        // Resets the origin so each move contributes only its own delta.
                        _StartCoords = e.Location;
                        // Refresh repaints synchronously, so the drawing keeps up with the pan.
                        Refresh();
                        Cursor = Cursors.Hand;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                        _MouseState = HotspotMouseStates.Default;
                    }
                    break;
            }
        }

        /// <summary>
        /// Ending DragVert inside the outline, or up to 200 px below it, converts the y position
        /// with the same formula as YFromScreen and moves the boundary there. Every release then
        /// resets the state, cursor and preview sentinel.
        /// </summary>
        private void ucLoadingEditor_MouseUp(object sender, MouseEventArgs e)
        {
            switch (_MouseState)
            {
                case HotspotMouseStates.DragVert:
                    if (_HoleOutline.Top <= e.Location.Y && (_HoleOutline.Bottom + 200) >= e.Location.Y)
                    {
                        // Worked example: Top 80, height 400, scale 1, pan 0. A release at y 280
                        // gives (280-80)/400 = 0.5, which is half the hole length.
                        MoveTarget(_ActiveHotSpot.Target, (Convert.ToDouble(e.Y - _HoleOutline.Top) / _Scale / Convert.ToDouble(_HoleOutline.Height)) + _PanPos);
                    }
                    Invalidate();
                    break;
                case HotspotMouseStates.DragHoriz:
                    break;
            }
            Cursor = Cursors.Default;
            _MouseState = HotspotMouseStates.Default;
            _MouseLoc = new Point(-1, 0);
        }

        /// <summary>
        /// Zooms only when no button is held and no drag or pan is active. _PanPos is not changed,
        /// so zooming keeps the top edge of the view fixed. Steps of 1.1 and 0.9 are not inverses:
        /// one notch in and one out gives 1 × 1.1 × 0.9 = 0.99.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None && _MouseState == HotspotMouseStates.Default)
            {
                //No mouse button is pressed and the loading editor itself is in a "Default" state
                //if the mouse wheel is scrolling down, the zoom most NOT go under 0.5 (zoom out)
                //if the mouse wheel is scrolling up, the zoom must NOT go over 5 (zoom in)
                if (e.Delta > 0)
                {
                    // Multiplies only while below the limit, then clamps the overshoot. For
                    // example, 4.8 × 1.1 = 5.28 becomes 5.
                    if (_Scale < MAX_ZOOM)
                    {
                        _Scale = _Scale * 1.1;
                    }
                    if (_Scale > MAX_ZOOM)
                    {
                        _Scale = MAX_ZOOM;
                    }
                }
                //mouse wheel scrolling down
                else
                {
                    if (_Scale > MIN_ZOOM)
                    {
                        _Scale = _Scale * 0.9;
                    }
                    if (_Scale < MIN_ZOOM)
                    {
                        _Scale = MIN_ZOOM;
                    }
                }
                // Pan must be re-clamped because its upper bound depends on the new scale. Zooming
                // out to 0.5 makes the bound 1 - 0.5/0.5 = 0, so a pan of 0.4 drops to 0.
                if (_PanPos < -MIN_PAN)
                {
                    _PanPos = -MIN_PAN;
                }
                if (_PanPos > (1 - (MIN_PAN / _Scale)))
                {
                    _PanPos = 1 - (MIN_PAN / _Scale);
                }
                Refresh();
            }

        }

        private void ucLoadingEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Char 27 is Escape. It cancels a drag or pan without moving anything, because MouseUp
            // then sees Default and skips MoveTarget.
            if (e.KeyChar == (char)27)
            {
                Cursor = Cursors.Default;
                _MouseState = HotspotMouseStates.Default;
                _MouseLoc = new Point(-1, 0);
            }
        }

        private void ucLoadingEditor_MouseLeave(object sender, EventArgs e)
        {
            // Stops the pending info box from popping up after the mouse has left the control.
            _MoveTimer.Stop();
        }

        /// <summary>
        /// Losing focus abandons any drag or pan the same way Escape does, and also stops the still
        /// timer.
        /// </summary>
        private void ucLoadingEditor_Leave(object sender, EventArgs e)
        {
            _MoveTimer.Stop();
            Cursor = Cursors.Default;
            _MouseState = HotspotMouseStates.Default;
            _MouseLoc = new Point(-1, 0);
        }

        private void ucLoadingEditor_Resize(object sender, EventArgs e)
        {
            //adjust the size and position of the hole and ends of hole
            SetupCoords();
            // SetupCoords has just moved the outline, so all cached pixel positions and hotspots
            // are stale until the repaint.
            Invalidate();
        }

        #endregion

        #region UI Manipulation

        /// <summary>
        /// Same reset as losing focus. The repaint clears any drag preview that is still drawn.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            _MoveTimer.Stop();
            Cursor = Cursors.Default;
            _MouseState = HotspotMouseStates.Default;
            _MouseLoc = new Point(-1, 0);
            Invalidate();
        }

        /// <summary>
        /// Same steps as a wheel notch up, but it repaints asynchronously with Invalidate.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            if (_Scale < MAX_ZOOM)
            {
                _Scale = _Scale * 1.1;
            }
            if (_Scale > MAX_ZOOM)
            {
                _Scale = MAX_ZOOM;
            }
            if (_PanPos < -MIN_PAN)
            {
                _PanPos = -MIN_PAN;
            }
            if (_PanPos > (1 - (MIN_PAN / _Scale)))
            {
                _PanPos = 1 - (MIN_PAN / _Scale);
            }
            Invalidate();
        }

        /// <summary>
        /// Same steps as a wheel notch down.
        /// </summary>
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            if (_Scale > MIN_ZOOM)
            {
                _Scale = _Scale * 0.9;
            }
            if (_Scale < MIN_ZOOM)
            {
                _Scale = MIN_ZOOM;
            }
            if (_PanPos < -MIN_PAN)
            {
                _PanPos = -MIN_PAN;
            }
            if (_PanPos > (1 - MIN_PAN / _Scale))
            {
                _PanPos = 1 - MIN_PAN / _Scale;
            }
            Invalidate();
        }

        /// <summary>
        /// Shows the whole hole again. Pan 0 and scale 1 lie inside every clamp.
        /// </summary>
        private void btnZoomAll_Click(object sender, EventArgs e)
        {
            _PanPos = 0;
            _Scale = 1;
            Invalidate();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // Adds a tenth of the visible span. Because the span is 1/_Scale, the drawing always
            // shifts up by 10% of the outline height; for a 400 px outline that is 40 px at any
            // zoom.
            _PanPos = _PanPos + 0.1 / _Scale;
            if (_PanPos < -MIN_PAN)
            {
                _PanPos = -MIN_PAN;
            }
            if (_PanPos > (1 - MIN_PAN / _Scale))
            {
                _PanPos = 1 - MIN_PAN / _Scale;
            }
            Invalidate();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // Mirror of btnUp: the drawing shifts down by 10% of the outline height, clamped at
            // -MIN_PAN.
            _PanPos = _PanPos - 0.1 / _Scale;
            if (_PanPos < -MIN_PAN)
            {
                _PanPos = -MIN_PAN;
            }
            if (_PanPos > (1 - MIN_PAN / _Scale))
            {
                _PanPos = 1 - MIN_PAN / _Scale;
            }
            Invalidate();
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// This function is called when the control is resized
        /// </summary>
        private void SetupCoords()
        {

            // Centres the 30-px hole horizontally, but never closer to the left edge than
            // MIN_TEXT_WIDTH + 25, leaving room for the depth labels. For example, a 300×600
            // client with a 30 px button gives xmid 175 and an outline of (160, 75, 30, 480).
            int xmid = ClientSize.Width / 2;
            if(xmid < (MIN_TEXT_WIDTH + 25))
            {
                xmid = MIN_TEXT_WIDTH + 25;
            }
            _HoleOutline = new Rectangle(xmid - 15, btnSelect.Size.Height + TOP_MARGIN, HOLE_WIDTH, ClientSize.Height - 90 - btnSelect.Size.Height);
            
        }


        private void UpdateButtons()
        {
            // Moves focus to btnSelect only while idle and only if it lacks focus, so repeated
            // moves don't refocus it.
            if (_MouseState == HotspotMouseStates.Default && !btnSelect.Focused)
            {
                btnSelect.Focus();
            }
        }

        private void ShowInfo(Point position)
        {
            // Builds a new info box only when none is open or the hotspot has changed. Otherwise
            // it just starts the hide timer again. Hotspots without info never open a box.
            if (_ActiveHotSpot != null && _ActiveHotSpot.HasInfo())
            {
                if (_InfoBox == null || _ActiveHotSpot != _InfoHotSpot)
                {
                    HideInfo();
                    _InfoBox = new frmInfoBox();
                    _ActiveHotSpot.AddInformation(_InfoBox.Lines);
                    _InfoHotSpot = _ActiveHotSpot;
                    _InfoBox.SetLocation(this, position);
                    _InfoBox.Show(this);
                    // Takes focus back from the newly shown box.
                    this.Focus();
                    // Points the hide timer at the box so its Elapsed runs on the box's UI thread.
                    _InfoHideTimer.SynchronizingObject = _InfoBox;
                    _InfoHideTimer.Start();
                }
                else
                {
                    _InfoHideTimer.Start();
                }
            }
        }

        /// <summary>
        /// Drops the box reference, so the next ShowInfo always builds a fresh box even for the
        /// same hotspot.
        /// </summary>
        private void HideInfo()
        {
            if (_InfoBox != null)
            {
                _InfoBox.Hide();
                _InfoBox = null;
            }
        }

        private void OnInfoTimer(object source, ElapsedEventArgs e)
        {
            HideInfo();
        }

        /// <summary>
        /// Cursor.Position is in screen coordinates, and it is passed as-is to the info box's
        /// SetLocation.
        /// </summary>
        private void OnMoveTimer(object source, ElapsedEventArgs e)
        {
            if (_MoveTimer.SynchronizingObject == null)
            {
                //Target disposed / closed before callback completes
                return;
            }
            if (_ActiveHotSpot != null)
            {
                ShowInfo(Cursor.Position);
            }
        }

        #endregion

        #region rendering helpers

        /// <summary>
        /// A fraction counts as visible when it falls between the outline's top (0) and bottom (1).
        /// The ±0.001 slack keeps points lying exactly on an edge.
        /// </summary>
        private bool YVisible(double v)
        {
            return YFract(v) >= -0.001 && YFract(v) <= 1.001;
        }

        /// <summary>
        /// Converts a fraction span to pixels. For example, 0.25 at scale 2 with a 400 px outline
        /// gives 200.
        /// </summary>
        private int YLength(double v)
        {
            return Convert.ToInt32(v * _Scale * (Convert.ToDouble(this._HoleOutline.Height)));
        }

        /// <summary>
        /// Takes a depth in length units. A zero-length loading reports not visible, which avoids
        /// dividing by zero.
        /// </summary>
        Boolean YVisibleDepth(double v)
        {
            return _Loading.Length != 0 && YVisible(v / _Loading.Length);
        }

        /// <summary>
        /// Maps a hole fraction to a view fraction, where 0 is the outline top and 1 is its bottom.
        /// For example, pan 0.5, scale 2 and v 0.75 give 0.5, the middle.
        /// </summary>
        private double YFract(double v)
        {
            return (v - _PanPos) * _Scale;
        }

        /// <summary>
        /// True when the interval overlaps the view at all, in either argument order. Partly
        /// visible decks therefore still get drawn.
        /// </summary>
        private bool YVisible(double v1, double v2)
        {
            if (v1 < v2)
            {
                return (YFract(v1) < 1.001 && YFract(v2) >= -0.001);
            }
            else
            {
                return (YFract(v2) < 1.001 && YFract(v1) >= -0.001);
            }
        }

        private bool YVisibleDepth(double v1, double v2)
        {
            return _Loading.Length != 0 && YVisible(v1 / _Loading.Length, v2 / _Loading.Length);
        }

        /// <summary>
        /// Inverse of YPos without clamping, so drag previews and drops can report depths beyond
        /// the view.
        /// </summary>
        double YFromScreen(int y)
        {
            return (Convert.ToDouble(y - _HoleOutline.Top) / Convert.ToDouble(_HoleOutline.Height) / _Scale) + _PanPos;
        }

        double DepthOfY(double y)
        {
            return y * _Loading.Length;
        }

        private int YPos(double v)
        {
            // Results are clamped to the outline, so off-view points pin to its edges and partly
            // visible decks get cut there. For example, top 75, height 480, scale 1, pan 0 and v
            // 0.5 give 315.
            int p = Convert.ToInt32(YLength(v - _PanPos) + Convert.ToDouble(_HoleOutline.Top));
            if (p < _HoleOutline.Top)
            {
                p = _HoleOutline.Top;
            }
            if (p > _HoleOutline.Bottom)
            {
                p = _HoleOutline.Bottom;
            }
            return p;
        }

        /// <summary>
        /// Returns 0, not the outline top, for a zero-length loading.
        /// </summary>
        private int YPosDepth(double d)
        {
            if (_Loading.Length != 0)
            {
                return YPos(d / _Loading.Length);
            }
            return 0;
        }

        private bool AllowSubMsTiming()
        {
            // Defaults to false when no design data is loaded.
            return BlastContext.Context.SPDesignData != null ? BlastContext.Context.SPDesignData.AllowSubMSTiming : false;
        }

        private string EbsTimeFormat()
        {
            if (AllowSubMsTiming())
            {
                return UIEditControlsMgr.
                    UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND");
            }
            else
            {
                return UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME");
            }
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Draws the hole walls, collar line and diameter, then each visible deck's fill, boundary
        /// line, labels and end depth. Along the way it rebuilds every hotspot: a stretcher on
        /// draggable boundaries and a body hotspot per visible deck. Afterwards it draws any drag
        /// preview and sorts the hotspots by Rank, descending.
        /// </summary>
        private void Render(Graphics g)
        {
            int x;
            int y1;
            int y2;
            int y3;
            int p;
            int h;
            int halfH;

            //Height of a line
            SizeF size = g.MeasureString("X", this.Font);
            // The line height is used to centre the end-depth labels vertically on the boundary
            // lines.
            h = Convert.ToInt32(size.Height);
            halfH = h / 2;

            UpdateDeckHints();

            // Cleared before the null check, so with no loading the list stays empty and the mouse
            // handlers find nothing.
            _Hotspots.Clear();

            using (Pen holePen = new Pen(Color.Black), capPen = new Pen(Color.Black), capPenDashed = new Pen(Color.Red),
                thickLinePen = new Pen(Color.Black, 2.0f), primerPen = new Pen(Color.Red, 2.0f), selectedOutline = new Pen(Color.LightSteelBlue, 3.0f))
            {
                HoleLoading holeLoading = _Loading;
                if (holeLoading == null)
                {
                    // Returning inside the using block still disposes the pens.
                    return;
                }
                // For a zero-length hole the walls, decks and labels are skipped, because the
                // depth helpers divide by length. The collar line and diameter are still drawn.
                Boolean isEmpty = (holeLoading?.Length ?? 0) == 0;
                Brush activeBrush = Brushes.LightSteelBlue;
                holePen.DashStyle = DashStyle.Dash;
                capPen.DashStyle = DashStyle.Dot;
                capPenDashed.DashStyle = DashStyle.Dot;
                if (!isEmpty)
                {
                    // YPos clamps both ends, so only the visible stretch of the walls is drawn.
                    g.DrawLine(thickLinePen, _HoleOutline.Left, YPos(0), _HoleOutline.Left, YPos(1));
                    g.DrawLine(thickLinePen, _HoleOutline.Right, YPos(0), _HoleOutline.Right, YPos(1));
                    // The bottom closing line is drawn only when the hole's end lies in view. The
                    // view bottom is _PanPos + 1/_Scale; for example, scale 2 and pan 0.6 give 0.6
                    // > 0.499.
                    if (_PanPos > 0.999 - (1 / _Scale))
                    {
                        g.DrawLine(thickLinePen, _HoleOutline.Left, YPos(1), _HoleOutline.Right, YPos(1));
                    }
                }

                // The collar line with its short tape ticks is drawn only when the top of the hole
                // is in view, including negative pans.
                if (_PanPos < 0.01)
                {
                    g.DrawLine(thickLinePen, _HoleOutline.Left - TAPE_WIDTH, YPos(0), _HoleOutline.Left, YPos(0));
                    g.DrawLine(thickLinePen, _HoleOutline.Right, YPos(0), _HoleOutline.Right + TAPE_WIDTH, YPos(0));
                    g.DrawLine(Pens.Black, _HoleOutline.Left, YPos(0), _HoleOutline.Right, YPos(0));
                }


                if (ShowDiameter)
                {
                    String label = "ø" + UnitsMgr.DisplayStrWithUnits(_Loading.Diameter, UnitType.Diameter,
                        UIEditControlsMgr.UINumberFormat("DIAMETER"));
                    
                    SizeF dimension = g.MeasureString(label, this.Font);
                    if (ShowDiameter)
                    {
                        // The label goes half a text height below the bottom of the hole, or below
                        // the top when the hole is empty. YPos(1) clamps, so when the end is off
                        // view the label sits at the outline bottom.
                        y1 = isEmpty ? YPos(0) + Convert.ToInt32(dimension.Height / 2) : YPos(1) + Convert.ToInt32(dimension.Height / 2);
                        // Left + 15 is the centre of the 30-px hole, so the label is centred under
                        // it.
                        x = (_HoleOutline.Left + 15) - Convert.ToInt32(dimension.Width / 2);
                        g.DrawString(label, this.Font, Brushes.Black, new PointF(x, y1));
                    }
                }

                if (holeLoading != null)
                {
                    String format = UIEditControlsMgr.UINumberFormat("HOLE_LENGTH");
                    if (!isEmpty)
                    {
                        //for each deck
                        for (int ix = 0; ix < holeLoading.NumDecks; ix++)
                        {
                            // Only decks overlapping the view are drawn or get hotspots, so decks
                            // scrolled out of view can't be hit or dragged.
                            HoleLoadingDeck deck = holeLoading.Decks[ix];
                            if (YVisibleDepth(deck.DeckStart, deck.DeckEnd))
                            {
                                // Fill style by explosive kind: loose non-air stemming gets a
                                // solid full fill, and packaged decoupled stemming gets a small
                                // ellipse at the top. Packaged explosive gets a solid fill,
                                // narrowed with white stripes when decoupled. Bulk explosive gets
                                // a hatch fill, narrowed and outlined when decoupled. Loose air
                                // and packaged non-decoupled stemming get no fill.
                                y1 = YPosDepth(deck.DeckStart);
                                y2 = YPosDepth(deck.DeckEnd);
                                // Pixels per 0.1 length units. For example, scale 1, length 10 and
                                // height 400 give 4. It insets a stretcher's limits from the
                                // previous deck's start and the next deck's end.
                                p = Convert.ToInt32(this._Scale / this._Loading.Length * this._HoleOutline.Height * 0.1);

                                //drawing the decks
                                if (deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.GetGRID() != ExplResource.GRID_AIR)
                                {
                                    using (Brush b = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                    {
                                        g.FillRectangle(b, (_HoleOutline.Left + 1), y1 + 1, 28, (y2 - y1) - 1);
                                    }
                                }
                                else
                                {
                                    if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
                                    {
                                        g.DrawEllipse(Pens.Black, (_HoleOutline.Left + 1), y1 + 1, 27, 8);
                                    }
                                    else
                                    {
                                        if (!deck.Explosive.Stemming && deck.Explosive.Packaged)
                                        {
                                            //Tape Img
                                            if (deck.Explosive.Decoupled || deck.Decoupled)
                                            {
                                                // The narrower band, 4 px in from the left wall,
                                                // marks a decoupled packaged deck.
                                                using (Brush b = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                                {
                                                    g.FillRectangle(b, (_HoleOutline.Left + TAPE_WIDTH - 6), y1 + 1, 22, (y2 - y1) - 1);
                                                }
                                                // White stripes run every TAPE_WIDTH px, starting
                                                // one stripe below the deck top and stopping before
                                                // its end.
                                                for (int tp = y1 + TAPE_WIDTH; tp < y2; tp += TAPE_WIDTH)
                                                {

                                                    g.DrawLine(Pens.White, (_HoleOutline.Left + TAPE_WIDTH - 6), tp,
                                                        (_HoleOutline.Left + 30 - 5), tp);
                                                }
                                            }
                                            else
                                            {
                                                using (Brush b = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                                {
                                                    g.FillRectangle(b, (_HoleOutline.Left + 1), y1 + 1, 28, (y2 - y1) - 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
                                            {
                                                using (Brush b = new HatchBrush(HatchStyle.ForwardDiagonal, LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                                                {
                                                    g.FillRectangle(b, (_HoleOutline.Left + TAPE_WIDTH - 6), y1 + 1, 21, (y2 - y1) - 1);
                                                    g.DrawRectangle(Pens.Black, (_HoleOutline.Left + TAPE_WIDTH - 6), y1, 21, (y2 - y1));
                                                }
                                                
                                            }
                                            else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
                                            {
                                                using (Brush b = new HatchBrush(HatchStyle.ForwardDiagonal, LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                                                {
                                                    g.FillRectangle(b, (_HoleOutline.Left + 1), y1 + 1, 28, (y2 - y1) - 1);
                                                }
                                            }                                                                                            
                                        }
                                    }
                                }

                                //deck end line and the stretcher used to drag it
                                if (YVisibleDepth(deck.DeckEnd))
                                {
                                    // Between decks, the boundary is dashed when the next deck has
                                    // the same explosive resource and is not a pillow; otherwise
                                    // it is solid.
                                    if (ix != holeLoading.NumDecks - 1)
                                    {
                                        HoleLoadingDeck deckH = holeLoading.Decks[ix + 1];
                                        Pen capPenSelect = (deck.Explosive.GetGRID() == deckH.Explosive.GetGRID() && !deckH.IsPillow) ? holePen : Pens.Black;
                                        g.DrawLine(capPenSelect, _HoleOutline.Left, y2, _HoleOutline.Right, y2);
                                        y3 = YPosDepth(deckH.DeckEnd);
                                        // The stretcher can range from this deck's start to the
                                        // next deck's end, less p at each side. For example, y1
                                        // 100, y3 300 and p 4 give top 104 and height 192.
                                        _Hotspots.Add(new Stretcher(2, deck, new Point(_HoleOutline.Left, y2), new Point(_HoleOutline.Right, y2), new Rectangle(_HoleOutline.Left, y1 + p, HOLE_WIDTH, (y3 - y1 - 2 * p)), HotSpotMovementDir.Vertical, 2, ""));
                                    }
                                    else
                                    {
                                        if (_AllowToeDrag)
                                        {
                                            // The last deck's end gets a stretcher only when toe
                                            // dragging is enabled. Its limits reach 200 px past
                                            // the boundary, matching the +200 allowance MouseUp
                                            // accepts.
                                            _Hotspots.Add(new Stretcher(2, deck, new Point(_HoleOutline.Left, y2), new Point(_HoleOutline.Right, y2), new Rectangle(_HoleOutline.Left, y1 + p, HOLE_WIDTH, (y2 + 200 - y1)), HotSpotMovementDir.Vertical, 2, ""));
                                        }
                                    }
                                }

                                // Uses the cached hint when one exists for this index, otherwise
                                // builds it directly.
                                String dehint = _DeckHints != null && ix < _DeckHints.Length ? _DeckHints[ix] : deck.ToStringX(false);
                                // The body hotspot has movement None, so pressing on it never
                                // starts a drag; it still drives the cursor and the info box.
                                _Hotspots.Add(new HotSpot(1, deck, new Rectangle(_HoleOutline.Left, y1, HOLE_WIDTH, y2 - y1), _HoleOutline, HotSpotMovementDir.None, 0, dehint));

                                String label1 = ((Galmevo.RMLibrary.BaseResource)deck.Explosive).Abbrev;
                                String label2 = "";
                                String label3 = "";
                                // Weight decimals come from the DECK_WEIGHT settings for the
                                // active unit system.
                                int numD = UnitsMgr.IsMetric ? ((UINumberEditSettings)UIEditControlsMgr.
                                    GetUIClassSettings("DECK_WEIGHT")).NumDecimal :
                                        ((UINumberEditSettings)UIEditControlsMgr.
                                    GetUIClassSettings("DECK_WEIGHT")).NumDecimalImperial;

                                // A weight counts as inferred unless it was entered as an actual.
                                // Loaded, non-empty stemming is never treated as inferred.
                                Boolean weightInferred = !deck.ActualsEnteredForProperties.
                                    HasFlag(DeckProperties.Weight);

                                Boolean isHoleComingFromActuals = HoleLoadingType.Actual == holeLoading.LoadingType;

                                if (deck.IsStemming && !deck.IsEmpty)
                                {
                                    weightInferred = false;
                                }

                                Boolean explisInferred = deck.ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl);

                                // For actual loadings where neither the explosive name nor the
                                // weight flag is set, a placeholder replaces the abbreviation.
                                if (isHoleComingFromActuals && !explisInferred && weightInferred)
                                {
                                    label1 = Galmevo.CommonDesign.Properties.StrResources.stInferredValuePlaceholder;
                                }
                                else
                                {
                                    // Stemming and explosive get the same label: the abbreviation,
                                    // with a deleted marker when the resource is deleted.
                                    if (deck.Explosive.Stemming) //stemming
                                    {
                                        label1 = deck.Explosive.Abbrev;
                                        if (deck.Explosive.IsDeleted)
                                        {
                                            label1 += String.Format("({0})", Galmevo.CommonDesign.Properties.StrResources.stDeleted);
                                        }
                                    }
                                    else //explosive
                                    {
                                        label1 = deck.Explosive.Abbrev;
                                        if (deck.Explosive.IsDeleted)
                                        {
                                            label1 += String.Format("({0})", Galmevo.CommonDesign.Properties.StrResources.stDeleted);
                                        }
                                    }
                                }

                                // Inferred actual weights show a placeholder with the unit.
                                // Stemming shows no weight, and explosive shows its converted
                                // weight.
                                if (isHoleComingFromActuals && weightInferred)
                                {
                                    label2 = Galmevo.CommonDesign.Properties.StrResources.stInferredValuePlaceholder +
                                        UnitsMgr.UnitStr(UnitType.DeckWeight);
                                }
                                else
                                {
                                    if (deck.Explosive.Stemming)
                                    {
                                        label2 = "";
                                    }
                                    else
                                    {
                                        // Weights under 10 get one extra decimal. For example,
                                        // with numD 1, 7.25 prints as F2 while 12.5 prints as F1.
                                        // The test uses the stored weight, before unit conversion.
                                        if (deck.Weight < 10)
                                        {
                                            numD++;
                                        }
                                        label2 = String.Format("{0:F" + numD.ToString() + "} {1}",
                                            UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight),
                                            UnitsMgr.UnitStr(UnitType.DeckWeight));
                                        if (deck.Explosive.Packaged)
                                        {
                                            // p is overwritten here with the item count. It was
                                            // only needed as an inset, and this deck's stretchers
                                            // are already built.
                                            p = (int)deck.RoundedNItems;
                                            label3 = String.Format("{0} {1}", p, Galmevo.CommonDesign.Properties.StrResources.stlcItems);
                                        }
                                    }
                                }

                                if (deck.Length > 0)
                                {
                                    Size textSize = Size.Truncate(g.MeasureString(label1, this.Font));
                                    
                                    // Centres the first text line vertically on the deck: (start +
                                    // end - text height) / 2.
                                    y1 = (YPosDepth(deck.DeckStart) + YPosDepth(deck.DeckEnd) - (int)(textSize.Height)) / 2;
                                    
                                    x = ExplDataPosition == LoadDiaShowPosition.ShowOnLeft ? 20 : _HoleOutline.Right + 20;
                                    
                                    //Draw a string showing what kind of deck this is.
                                    
                                    if (!deck.Explosive.IsValidCosmos)
                                    {
                                        // An invalid explosive gets a red cross right after its
                                        // name and a faint red box behind it. Alpha 31 of 255
                                        // keeps the text readable.
                                        Pen cosmosPen = new Pen(Color.Red, 2.0f);
                                        g.DrawLine(cosmosPen, x + textSize.Width, y1 + 2, x + textSize.Width + TAPE_WIDTH, y1 + 12);
                                        g.DrawLine(cosmosPen, x + textSize.Width + TAPE_WIDTH, y1 + 2, x + textSize.Width, y1 + 12);

                                        Brush activeCosmosBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0)); //incorporating an elt of transparency
                                        g.FillRectangle(activeCosmosBrush, new RectangleF(x, y1, textSize.Width, textSize.Height));
                                                                            
                                    }
                                    
                                    g.DrawString(label1, this.Font, Brushes.Black, new PointF(x, y1));

                                    // Inferred actual weights are drawn in italics.
                                    FontStyle emboldenValue = (weightInferred && isHoleComingFromActuals) ? FontStyle.Italic : FontStyle.Regular;

                                    using (Font f = new Font(this.Font, emboldenValue))
                                    {
                                        // The weight follows the name, placed after the name's
                                        // measured width plus a gap.
                                        g.DrawString(label2, f, Brushes.Black, new PointF(x + textSize.Width + TAPE_WIDTH + 3, y1));
                                    }
                                    
                                    // The item count goes on the next line. Moving y1 also moves
                                    // the length label drawn below it.
                                    if (label3 != "")
                                    {
                                        y1 += (int)(textSize.Height);
                                        g.DrawString(label3, this.Font, Brushes.Black, new PointF(x, y1));
                                    }
                                    
                                    // Deck length in display units, formatted with HOLE_LENGTH and
                                    // drawn right of the hole.
                                    double ld = UnitsMgr.Convert(deck.Length, UnitType.Length);
                                    String label = ld.ToString(format);
                                    x = (_HoleOutline.Right + 15);
                                    g.DrawString(label, this.Font, Brushes.Black, new PointF(x, y1));
                                }
                                
                                //Draw the depth of the end of the deck
                                if (YVisibleDepth(deck.DeckEnd))
                                {
                                    double ld = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length);
                                    String label = ld.ToString(format);
                                    SizeF textSize = g.MeasureString(label, this.Font);
                                    // Right-aligns the end depth 4 px left of the hole wall.
                                    x = (_HoleOutline.Left - 4) - Convert.ToInt32(textSize.Width);
                                    // Raises the label by half a line so it centres on the
                                    // boundary line.
                                    y2 = y2 - halfH;
                                    g.DrawString(label, this.Font, Brushes.Black, new PointF(x, y2));
                                }
                            }
                        }
                    }

                    //MOVE DECKS
                    if (_MouseState == HotspotMouseStates.DragHoriz || _MouseState == HotspotMouseStates.DragVert)
                    {
                        // Drawn only during a drag, and only inside the limits (sentinel X -1
                        // otherwise). The hotspot draws itself at the mouse with the depth derived
                        // from the unclamped screen y.
                        if (_ActiveHotSpot != null && _MouseLoc.X > 0)
                        {
                            _ActiveHotSpot.Draw(g, _MouseLoc, UnitsMgr.Convert(YFromScreen(_MouseLoc.Y) * holeLoading.Length, UnitType.Length), _HoleOutline.Right + TAPE_WIDTH, this.Font);
                        }
                    }
                    if (_MouseState == HotspotMouseStates.InsertPt || _MouseState == HotspotMouseStates.InsertDeck)
                    {
                        if (_MouseLoc.X > 0)
                        {
                            // A red dashed line across the hole, with the depth under the cursor
                            // to one decimal.
                            Point p1 = new Point(_HoleOutline.Left, _MouseLoc.Y);
                            Point p2 = new Point(_HoleOutline.Right, _MouseLoc.Y);
                            g.DrawLine(capPenDashed, p1, p2);
                            SizeF TextSize = g.MeasureString("1.1", this.Font);
                            double d = UnitsMgr.Convert(YFromScreen(_MouseLoc.Y) * holeLoading.Length, UnitType.Length);
                            g.DrawString(d.ToString("F1"), this.Font, Brushes.Red, _HoleOutline.Right + 5, _MouseLoc.Y - TextSize.Height / 2);
                        }
                    }
                    // Sorted by Rank, descending, so hit tests in the mouse handlers try higher
                    // ranks first.
                    _Hotspots.Sort(new DynamicComparer<BaseHotspot>("Rank DESC"));
                }
            }

        }
        #endregion

        /// <summary>
        /// loc is a hole-length fraction, and only deck targets are handled. Moving an inner
        /// boundary shifts length between the deck and its successor, keeping their total. Moving
        /// the last deck's end changes only that deck. Positions are updated after the lengths are
        /// written, and then OnUpdate is raised.
        /// </summary>
        private void MoveTarget(object target, double loc)
        {
            // Only reachable through a drag, which needs hotspots, and Render builds those only
            // when a loading exists.
            HoleLoading h = _Loading;
            if (target is HoleLoadingDeck)
            {
                double d = loc * _Loading.Length;
                HoleLoadingDeck dk = target as HoleLoadingDeck;
                HoleLoadingDeck dk1 = dk;
                // For the last deck, dk1 stays as dk. The range test below then relies on the
                // index check instead of dk1.
                if (dk.DeckInx < h.NumDecks - 1)
                {
                    dk1 = h.Decks[dk.DeckInx + 1];
                }


                // The drop must lie strictly below the deck's start, and strictly above the next
                // deck's end unless this is the last deck. Otherwise nothing changes and no event
                // is raised.
                if (dk.DeckStart < d && (dk1.DeckEnd > d || dk.DeckInx == h.NumDecks - 1))
                {
                    if (dk.DeckInx == h.NumDecks - 1)
                    {
                        dk.LengthSetter = (loc * _Loading.Length) - dk.DeckStart;
                        dk.UpdateDeckWeightNitems();
                        h.UpdatePositions();
                    }
                    else
                    {
                        // Worked example: deck start 2, next deck end 8, drop at 5 gives lengths 3
                        // and 3. Both fields are written directly before positions are recomputed.
                        dk._Length = (loc * _Loading.Length) - dk.DeckStart;
                        dk1._Length = dk1.DeckEnd - (loc * _Loading.Length);
                        dk.UpdateDeckWeightNitems();
                        dk1.UpdateDeckWeightNitems();
                        // Clears PFAdjusted on the following deck only.
                        dk1.PFAdjusted = false;
                        h.UpdatePositions();                        
                    }
                    Invalidate();
                    // Handlers run after Invalidate, so they see the edited loading.
                    if (OnUpdate != null)
                    {
                        OnUpdate(this, new LoadingEditorUpdateEventArgs(null));                        
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer-created components container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
