/*
 * Shows a 2D cross-section of a tunnel scan for a chosen blast and design-section offset, with
 * volume and distance metrics comparing two profile types. Execute opens the form modally for a
 * project. Load wires the tool manager, the data owner's views and the GL render callbacks, and
 * Shown fills the profile-pair combo and the blast tree. Each user change runs the same chain:
 * CalculateMetrics fills _MetricText, the volume labels and any missing-profile messages;
 * PrepareScreenObjects rebuilds every entity in _DataOwner inside one undo transaction; then the
 * views are invalidated, refreshed and zoomed. The camera is kept in the tunnel line's local frame
 * at _AtDistance through _xOffset/_yOffset, so a pan carries over when the blast changes. When
 * _TransCheck is set, Load, Shown and FormClosing skip all project work.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Linq;


using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.LookAndFeel;

using Galmevo.SPTunnels.ViewObjects;

using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;

using Galmevo.EVLibrary;
using Galmevo.EVLibrary.TextPrinter.Graphics;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.Forms;

using QuateLio;

using Galmevo.WinForms;

using Calnoza.WinForms;

using System.IO;
using Galmevo.SPTunnels.Properties;


namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// The tunnel section viewer 
    /// </summary>
    public partial class frmTunnelSectionView : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {
        /// <summary>
        /// Tags for the two top tree nodes. They are negative so they never equal the zero-based
        /// blast and section indices stored as tags on deeper nodes, although FocusedNodeChanged
        /// tells nodes apart by Level.
        /// </summary>
        const int ROOT_NODE    = -1;
        const int BLASTS_NODE  = -2;
        #region Fields

        /// <summary>
        /// Holds every entity drawn in the section (profiles, dimension lines, hole dots) together
        /// with its layers and undo manager; Load attaches glControl and ucLayerManager1 as its
        /// views.
        /// </summary>
        private SPTSectionViewOwner      _DataOwner          = new SPTSectionViewOwner();
        /// <summary>
        /// Distance along the tunnel line of the selected blast, taken from its coordinates in
        /// ChangeBlast, and 0 when nothing is selected.
        /// </summary>
        private double                   _AtDistance         = 0.0;
        /// <summary>
        /// Both offsets are the Y and Z parts of the camera centre in the line-local frame, written
        /// by AfterViewportChanged and turned back into world space by SetSegment and SetBaseline.
        /// </summary>
        private double                   _xOffset            = 0.0;           //current position of camera in metres
        private double                   _yOffset            = 0.0;           //current position of camera in metres
        /// <summary>
        /// The project's tunnel line set by SetBaseline; while it is null, the camera helpers
        /// return early and the view shows no data.
        /// </summary>
        private PolylineClass            _TrackingLine       = null;

        private SPTProject               _Project;

        /// <summary>
        /// Set through ChangeBlast or cleared in the tree handler; ChangeBlast sets a non-null
        /// _SelectedScan only after setting this, which is why DrawHoleTracks can read it once the
        /// scan check in PrepareScreenObjects has passed.
        /// </summary>
        private BlastSummary             _SelectedBlast      = null;
        internal BlastSummary SelectedBlast => _SelectedBlast;
        /// <summary>
        /// Scan of the selected blast, null when the blast has none; a null scan makes
        /// CalculateMetrics zero the labels and PrepareScreenObjects leave the view empty.
        /// </summary>
        private SPTTunnelScan            _SelectedScan       = null;
        /// <summary>
        /// Offset of the chosen designed section from the blast's distance; ChangeBlast resets it
        /// to 0 when a different blast is picked.
        /// </summary>
        private double                   _SelectedOffset     = 0.0;
        /// <summary>
        /// Set by the GL control's Load event; Paint and Resize are ignored until then because the
        /// viewport does not exist yet.
        /// </summary>
        private bool                     _FormLoaded         = false;             
        /// <summary>
        /// Both messages are non-empty only when the left or right profile of the chosen pair is
        /// missing; AfterRender then draws them in red instead of the metric labels.
        /// </summary>
        private string                   _Message1           = "";
        private string                   _Message2           = "";
        /// <summary>
        /// Raised around the programmatic selection in FillCombo so that
        /// comboMetrics_SelectedIndexChanged does not recalculate during setup.
        /// </summary>
        private bool                     _ThisChangeValue    = false;
        /// <summary>
        /// Comparison results from CalculateMetrics. They drive the distance labels in AfterRender,
        /// the dimension lines in ShowMetrics, the CSV rows in mnuFileExportText and whether that
        /// menu item is enabled.
        /// </summary>
        private List<SPTTunnelScan.SectionComparison> _MetricText = new List<SPTTunnelScan.SectionComparison>();

        /// <summary>
        /// Routes mouse input in the GL view to the active tool; Load links it to the control, data
        /// owner and bar manager, and SetAllTools fills it on Shown.
        /// </summary>
        ToolManager _ToolManager = new ToolManager();

        /// <summary>
        /// Set by GetNumTranslationViews so the form can be shown for translation without a
        /// project; Load, Shown and FormClosing return at once while it is true.
        /// </summary>
        private bool _TransCheck = false;
        private UserInterfacePrefsMgr _UIPrefs;

        #endregion Fields
        #region Public Functions

        /// <summary>
        /// Function to create this dialog and open a specified blasting project
        /// </summary>
        /// <param name="project">the project to be opened</param>
        public static bool Execute(IWin32Window owner, SPTProject project)
        {
            // The using block disposes the form once the modal dialog closes, which runs Dispose
            // and frees the designer components.
            using (frmTunnelSectionView dlg = new frmTunnelSectionView())
            {
                // The project must be assigned before ShowDialog, because Load and Shown return
                // early when _Project is null.
                dlg._Project = project;
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion Public Functions
        #region Constructor 

        /// <summary>
        /// a standard windows form constructor
        /// </summary>
        public frmTunnelSectionView()
        {
            //
            // Required for Designer support
            //
            InitializeComponent();
            // Created after InitializeComponent so it sees the built form; Load asks it to
            // remember position and size and FormClosing saves them.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// the 3D view 
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IDataView Viewer { get { return (IDataView)this.glControl; } }
        #endregion Properties
        #region Form Functions

        /// <summary>
        /// form load event
        /// setup the form language etc
        /// </summary>
        private void frmRowCheckView_Load(object sender, EventArgs e)
        {
            // Translation-check mode: no project is attached, so none of the setup below applies.
            if (_TransCheck)
                return;

            // Without a project nothing is wired; Shown makes the same check, so the view stays
            // empty.
            if (this._Project == null)
                return;

            btnExportMetrics.Visible = false;   // SPTT-1147.  Temporarily hide the button: it no worky yet,

            // Position and size are restored here and written back by _UIPrefs.Save in
            // FormClosing.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            // register an observer (any coord changes will call Notification()
            Calnoza.WinForms.NotificationMgr.RegisterObserver(this);

            // All four unit labels show the volume unit, matching the UnitType.Volume formatting
            // of the values in CalculateMetrics.
            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Volume);
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Volume);
            labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.Volume);
            labelUnitStr4.Text = UnitsMgr.UnitStr(UnitType.Volume);

            // The GL control and tool manager reference each other; tools get _DataOwner as their
            // entity source and the bar manager and form for their UI. These links must exist
            // before SetAllTools runs on Shown.
            this.glControl.ToolManager = this._ToolManager;
            this._ToolManager.EntityOwner = _DataOwner;
            this._ToolManager.EditView = glControl;
            this._ToolManager._BarManager = barManager1;
            this._ToolManager._ParentForm = this;


            // Attaching both views means each _DataOwner.RefreshViews redraws the GL section and
            // the layer list together.
            _DataOwner.AttachView(glControl);
            _DataOwner.AttachView(ucLayerManager1);

            // At load _AtDistance is still 0, so the overview starts at the beginning of the line
            // until a blast is chosen.
            ucTunnelLineOverview1.Project = _Project;
            ucTunnelLineOverview1.AtDistance = _AtDistance;
            
            //draw the view in plan view, fixed perspective, no zooming or rotating
            glControl.Perspective = false;
            glControl.Zoomable = ZoomMode.Full;
            glControl.ViewMode.Add(ViewObjectMode.view2D);
            glControl.GridMode = EVGridMode.Simple;
            glControl.GridObject.SimpleGridSpacing = 2.0;
            glControl.ShowGrid = true;
            // Delegates run in subscription order, so AfterRender draws messages or metric labels
            // first and the colour legend is drawn over them afterwards.
            glControl.BeforeRender += new AfterRenderDelegate(BeforeRender);
            glControl.AfterRender += new AfterRenderDelegate(AfterRender);
            glControl.AfterRender += new AfterRenderDelegate(AfterRender_ColourLegend);
            // Every pan or zoom feeds back into AfterViewportChanged, which keeps _xOffset and
            // _yOffset in step with the camera.
            glControl._ViewportChanged += new ViewportChangedDelegate(AfterViewportChanged);
            this.glControl.Viewport.EyeDistance = 100.0;
            glControl.TunnelsMode = false;

            // Shown does not zoom, so this scale stays in effect until one of the handlers that
            // call ZoomAll runs.
            glControl.Viewport.OrthoScale = 20;
            _DataOwner.SelectNone(null);
        }

        /// <summary>
        /// initialize the GL controls and other UI control styles, read from user properties
        /// update the labels and buttons based on the |Alignment data
        /// plot the initial tunnel face and render
        /// </summary>
        void frmRowCheckView_Shown(object sender, EventArgs e)
        {
            if (_TransCheck)
                return;

            if (this._Project == null)
                return;


            // Tools are added on Shown, after Load has linked the tool manager and the data
            // owner's layers exist for the dimension tool.
            SetAllTools();

            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

            Galmevo.WinForms.UIEditControlsMgr.SetUIEditors(this);

            // The baseline must be set before ChangeBlast, because ChangeBlast calls SetSegment,
            // which needs _TrackingLine to build the line transform.
            SetBaseline(this._Project.TunnelLineEntity);

            // The combo is filled and given a selection before the tree, so GetLeftType and
            // GetRightType have a pair to return when metrics are next calculated.
            FillCombo();
            FillTree();
            ChangeBlast(null);

            // Layers are invalidated before the refresh so the layer manager and GL view both
            // rebuild their layer state.
            _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _DataOwner.RefreshViews();
            // Enables the comparison controls according to the radio state the designer loaded.
            UpdateEnableState();
        }

        private void frmRowCheckView_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (_TransCheck)
                return;

            // Matches the registration in Load; after this the form gets no more mouse or
            // visibility notifications. In translation mode both calls are skipped.
            Calnoza.WinForms.NotificationMgr.UnRegisterObserver(this);                  //remove the observer

            //***********************Write User Values to Properties Files*****************************

            _UIPrefs.Save();
        }

        /// <summary>
        /// point in tunnel where the current offsets will return the camera to
        /// </summary>
        private T3DVector CentreOfView()
        {
            // Returns the start of the tracking line's segment at _AtDistance, or null when no
            // line is set.
            if (_TrackingLine == null)
                return null;

            return _TrackingLine.GetStartOfSegment(_AtDistance);
        }

        /// <summary>
        /// update the camera vertical and horizontal angles to the alignment azimuth and gradient plus the user balance
        /// also update up vector
        /// </summary>
        private void SetTrackingAngles()
        {
            // Without a line there is no direction to align the camera to, so the current angles
            // stay.
            if (_TrackingLine == null)
                return;

            // The eye's vertical angle is the point's vertical angle less a right angle, and its
            // horizontal angle is turned half a turn from the point's horizontal angle.
            T3DVector pointOnLine = _TrackingLine.FindPointAlong(_AtDistance).StartPt;  // a point just along the line
            glControl.UpdateEyePosition(pointOnLine.VertAngle() - (Math.PI / 2.0), Math.PI + pointOnLine.HorzAngle());

            // Modulus is the length of the point's horizontal (X, Y) part, and Tangent is that
            // part turned a quarter turn and scaled to unit length; for a point (3, 4, z) the
            // modulus is 5 and the tangent is (-0.8, 0.6, 0).
            double Modulus = Math.Sqrt(pointOnLine.X * pointOnLine.X + pointOnLine.Y * pointOnLine.Y);
            // note that there is an issue with some gimbal lock angles where 'up' doesn't work,
            T3DVector Tangent = new T3DVector(-pointOnLine.Y / Modulus, pointOnLine.X / Modulus, 0.0);
            // The cross product is perpendicular to both the point vector and the horizontal
            // tangent; once normalized it becomes the camera's up direction.
            T3DVector normalTangent = pointOnLine.CrossProduct(Tangent);
            normalTangent.Normalize();
            glControl.UpVector = normalTangent;
        }

        /// <summary>
        /// Builds the line's local coordinate transform at _AtDistance, or returns null without a
        /// line. SetSegment and SetBaseline apply it forward; AfterViewportChanged applies its
        /// inverse.
        /// </summary>
        private T3DTransform LineTransform()
        {
            if (_TrackingLine == null)
                return null;
            return _TrackingLine.MakeLCSTransform(_AtDistance);
        }

        /// <summary>
        /// draw the initial view, render it
        /// </summary>
        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
        {
            // Paint can arrive before the GL control's Load has set up its viewport; drawing is
            // skipped until then.
            if (!_FormLoaded)
                return;

            glControl.DoPaint();
        }


        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            // The flag is set before SetupViewport so the Paint and Resize handlers act from here
            // on.
            _FormLoaded = true;
            glControl.SetupViewport();
        }

        /// <summary>
        /// This function is called by the display control to resize the viewport after the display control has been resized. 
        /// </summary>
        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded)
                return;

            // The viewport is resized to the new control size, then invalidated so the next Paint
            // redraws at that size.
            glControl.ResizeWindow();
            this.glControl.Invalidate();
        }

        #endregion Form Functions
        #region GL and UI Utility Functions

        /// <summary>
        /// add tools to the toolmanager
        /// </summary>
        private void SetAllTools()
        {
            // Each tool is bound to its toolbar button. NullTool is added first and becomes both
            // the default and the starting tool, so no mouse tool is active after setup.
            _ToolManager.ContextMenu = popupMenuTools;
            _ToolManager.AddTool(new NullTool(mnuMainNullTool));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));
            // Both measuring buttons use MeasurementTool; the dimension button passes true and the
            // dimensions layer, which is also the layer ShowMetrics draws its comparison lines
            // into.
            _ToolManager.AddTool(new MeasurementTool(mnuDimensionTool, true, _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_DIMENSIONS)));
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuMainNullTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// Unlike SetSegment, this zeroes both offsets first, so the camera centre lands back on
        /// the line at _AtDistance.
        /// </summary>
        private void SetBaseline(StaticPolylineClass polyline)
        {
            //this resets alignment and all offsets
            _xOffset = 0.0;
            _yOffset = 0.0;
            _TrackingLine = polyline;

            // A project without a tunnel line shows the control's no-data state and leaves the
            // camera as it is.
            if (_TrackingLine == null)
            {
                glControl.NoDataToDisplay = true;
                return;
            }
            glControl.NoDataToDisplay = false;
            SetTrackingAngles();

            // With the offsets just zeroed, the local point is (0, 0, 0); mapping it through the
            // line transform gives the world point at the frame origin for _AtDistance.
            T3DTransform Trans = LineTransform();
            //add in local offsets in x and y
            T3DVector reOrigin = new T3DVector(0.0, _xOffset, _yOffset);
            Trans.ApplyTransform(reOrigin);
            glControl.Viewport.WorldCentre = reOrigin;
            SetTrackingAngles();
        }

        /// <summary>
        /// Maps the new world centre back into the line-local frame and keeps its Y and Z as
        /// offsets, dropping X. A later SetSegment at another blast's distance re-applies the same
        /// sideways and vertical pan.
        /// </summary>
        private void AfterViewportChanged(EVOpenGLControl openGLControl)
        {
            if (_TrackingLine != null)
            {
                T3DTransform Trans = LineTransform();

                T3DVector localCamera = new T3DVector(openGLControl.Viewport.WorldCentre);
                Trans.ApplyInversion(localCamera);

                _xOffset = localCamera.Y;
                _yOffset = localCamera.Z;
            }
            // The view is invalidated even without a tracking line, so zooming still repaints.
            openGLControl.InvalidateView();
        }

        
        /// <summary>
        /// Converts a flag to the bar item visibility values Always and Never.
        /// </summary>
        private DevExpress.XtraBars.BarItemVisibility IsVisible(bool b)
        {
            if (b)
                return DevExpress.XtraBars.BarItemVisibility.Always;
            else
                return DevExpress.XtraBars.BarItemVisibility.Never;
        }

        /// <summary>
        /// The combo and volume panel work only in compare mode. Export also needs results:
        /// comparing a pair with a missing profile leaves _MetricText empty, so the export item
        /// stays disabled.
        /// </summary>
        private void UpdateEnableState()
        {
            this.comboMetrics.Enabled = radioCompare.Checked;
            this.panelVolumes.Enabled = radioCompare.Checked;
            this.mnuFileExportText.Enabled = radioCompare.Checked && this._MetricText.Count > 0;
        }

        /// <summary>
        /// Draws the scan colour legend on every render, after AfterRender because of the
        /// subscription order in Load.
        /// </summary>
        private void AfterRender_ColourLegend(EVOpenGLControl openGLControl)
        {
            SPTTunnelScanViewObj.DrawColourLegend(openGLControl);
        }

        private void AfterRender(EVOpenGLControl openGLControl)
        {
            // Missing-profile messages take priority: when either is set, no metric labels are
            // drawn in that frame.
            if (_Message1 != "" || _Message2 != "")
            {
                // if we have messages display them instead
                this.glControl.Prepare2DGraphics();
                // The first message is placed 10 pixels in from the left and from the bottom edge;
                // the second is shifted by the first message's measured height so the two do not
                // overlap.
                Point msgPosn = new Point(10, this.glControl.Height - 10);
                if (_Message1 != "")
                {
                    this.glControl.DrawString(_Message1, msgPosn, System.Drawing.Color.Red);
                    msgPosn.Offset(0, Convert.ToInt32(this.glControl.MeasureString(_Message1).Height));
                }
                if (_Message2 != "")
                    this.glControl.DrawString(_Message2, msgPosn, System.Drawing.Color.Red);

                this.glControl.End2DGraphics();
            }
            else
            {
                // Each comparison's distance is drawn at its text point, rotated to the angle of
                // its local projection, in red when negative and blue otherwise, with three
                // decimals; -0.1234 shows as red "-0.123".
                foreach (SPTTunnelScan.SectionComparison comparison in _MetricText)
                {
                    double angle = Math.Atan2(comparison._LocalProjection.Y, comparison._LocalProjection.X);
                    Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment alignment = Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Near;

                    // Points on the left half are turned half a turn and anchored at the far end
                    // so the text stays upright. A projection (-1, 1) gives atan2 135°, reduced to
                    // -45°, so the text is drawn at +45° ending at the point.
                    if (comparison._LocalProjection.X < 0)
                    {
                        angle -= Math.PI;
                        alignment = Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Far;
                    }

                    this.glControl.DrawStringTrue(comparison._Distance.ToString("f3"), comparison._TextPoint,
                                                   comparison._Distance < 0 ? System.Drawing.Color.Red : System.Drawing.Color.Blue,
                                                   null, -angle, alignment, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Near);
                }
            }
        }

        private void BeforeRender(EVOpenGLControl openGLControl)
        {
        }

        /// <summary>
        /// Needs a non-null _SelectedScan; its only caller is PrepareScreenObjects, after its null
        /// check. A missing profile is skipped silently here, while CalculateMetrics reports it as
        /// a message.
        /// </summary>
        private void ShowSection(SPTTunnelScanProfileType type)
        {
            SPTTunnelScanProfile section = _SelectedScan.GetSection(type, _SelectedOffset);

            if (section != null)
            {
                // The profile goes on the layer for its type, so the layer manager can show or
                // hide each kind separately.
                PolylineClass line = new PolylineClass(PolylineClassType.Polyline, LayerFromType(type));
                line.CoordsList.AddRange(section.Profile);

                // Each addition is marked for undo inside the transaction that
                // PrepareScreenObjects opened.
                _DataOwner.AddEntity(line, false);
                _DataOwner.UndoManager.MarkForAddUndo(line);
            }
        }

        /// <summary>
        /// Maps a profile type to its display layer. Extruded and every other value, including None
        /// from an empty combo, fall to the default branch and use the extruded layer.
        /// </summary>
        private ILayer LayerFromType(SPTTunnelScanProfileType type)
        {
            switch (type)
            {
            case SPTTunnelScanProfileType.Designed:
                return _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_DESIGN_PROFILE);
            case SPTTunnelScanProfileType.AsDrilled:
                return _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_AS_DRILLED_PROFILE);
            case SPTTunnelScanProfileType.Blasted:
                return _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_BLASTED_PROFILE);
            case SPTTunnelScanProfileType.Shotcrete:
                return _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_SHOTCRETE_PROFILE);
            default:
                return _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_EXTRUDED_PROFILE);
            }
        }

        private void PrepareScreenObjects()
        {
            // Entities are cleared first, so each call rebuilds the section from scratch; without
            // a scan the view is left empty.
            _DataOwner.ClearEntities();
            if (_SelectedScan == null)
                return;

            // Groups every entity added below into one undo transaction, committed at the end.
            _DataOwner.UndoManager.BeginTransaction("");

            // Show-all draws all five profile types; compare mode draws only the combo's pair plus
            // the comparison lines.
            if (radioShowAll.Checked)
            {
                //Line and hole tracks are held in screen coords y and z up. Visualization has z along line
                ShowSection(SPTTunnelScanProfileType.Extruded);
                ShowSection(SPTTunnelScanProfileType.Designed);
                ShowSection(SPTTunnelScanProfileType.AsDrilled);
                ShowSection(SPTTunnelScanProfileType.Blasted);
                ShowSection(SPTTunnelScanProfileType.Shotcrete);
            }
            else
            {
                ShowSection(GetLeftType());
                ShowSection(GetRightType());

                // ShowMetrics reads _MetricText, so every caller runs CalculateMetrics before this
                // method.
                ShowMetrics();
            }

            // Hole dots are drawn in both modes.
            DrawHoleTracks();

            _DataOwner.UndoManager.CommitTransaction();
        }

        private void ShowMetrics()
        {
            // Needs a blast, a scan and a combo selection. Each comparison then becomes one line
            // from its left point to its right point on the dimensions layer.
            if (_SelectedBlast == null || _SelectedScan == null || comboMetrics.SelectedIndex == -1)
                return;

            ILayer layer = _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_DIMENSIONS);

            foreach (SPTTunnelScan.SectionComparison comparison in _MetricText)
            {
                SimpleLineClass line = new SimpleLineClass(comparison._LeftPoint, comparison._RightPoint, layer);
                _DataOwner.AddEntity(line, false);
                _DataOwner.UndoManager.MarkForAddUndo(line);
            }            
        }

        /// <summary>
        /// Each blasts hole tracks are held in a separate view object as they can be turned on/off
        /// </summary>
        private void DrawHoleTracks()
        {
            // Dots are drawn only when both design and as-drilled tracks are stored for the
            // blast's GUID; ChangeBlast calls _Project.GetHoleTracks for that blast before this
            // runs.
            if (_Project.HoleTracks.ContainsKey(this._SelectedBlast._Guid) &&
                _Project.AsDrilledTracks.ContainsKey(this._SelectedBlast._Guid))
            {
                List<SimpleLineSegment> design      = _Project.HoleTracks[this._SelectedBlast._Guid];
                List<SimpleLineSegment> asDrilled   = _Project.AsDrilledTracks[this._SelectedBlast._Guid];
                // Each segment is moved into the scan's line frame, cut at Z = -_SelectedOffset,
                // and the cut point is moved back to world space for the dot.
                T3DTransform            transform   = _SelectedScan.LineVectorTransform;
                
                foreach (SimpleLineSegment hole in design)
                {
                    T3DVector          at    = FindInterceptAtZ(hole.InvTransform(transform), -_SelectedOffset);

                    // Segments lying within 0.0001 of parallel to that plane give null and get no
                    // dot.
                    if (at != null)
                    {
                        PointClass dot       = new PointClass(transform.Transform(at), _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_DESIGN_HOLES));
                        _DataOwner.AddEntity(dot, false);
                        _DataOwner.UndoManager.MarkForAddUndo(dot);
                    }
                }

                foreach (SimpleLineSegment hole in asDrilled)
                {
                    T3DVector          at    = FindInterceptAtZ(hole.InvTransform(transform), -_SelectedOffset);

                    if (at != null)
                    {
                        PointClass dot       = new PointClass(transform.Transform(at), _DataOwner.LayerManager.LayerByID(SPTSectionViewOwner.LAYER_AS_DRILLED_HOLES));
                        _DataOwner.AddEntity(dot, false);
                        _DataOwner.UndoManager.MarkForAddUndo(dot);
                    }                
                }
            }
        }

        /// <summary>
        /// point on the segment where it crosses the given x value, null if the segment runs parallel to that plane
        /// </summary>
        private T3DVector FindInterceptAtX(SimpleLineSegment line, double xValue)
        {
            // The segment parameter is (xValue - start.X) / deltaX; for start X 2, end X 6 and
            // xValue 3 it is 0.25, passed to PointAlongLineSegmentClipped.
            double deltaX = line.End.X - line.Start.X;
            if (Math.Abs(deltaX) < 0.0001)
                return null;

            return line.PointAlongLineSegmentClipped((xValue - line.Start.X) / deltaX);
        }

        /// <summary>
        /// point on the segment where it crosses the given z value, null if the segment runs parallel to that plane
        /// </summary>
        private T3DVector FindInterceptAtZ(SimpleLineSegment line, double zValue)
        {
            // Same as FindInterceptAtX on Z: start Z 2, end Z 6 and zValue 3 give a parameter of
            // 0.25, and a nearly flat segment gives null.
            double deltaZ = line.End.Z - line.Start.Z;
            if (Math.Abs(deltaZ) < 0.0001)
                return null;

            return line.PointAlongLineSegmentClipped((zValue - line.Start.Z) / deltaZ);
        }
        #endregion

        #region Coordinate and mouse geo
        
        /// <summary>
        /// on mouse move event - update the optional coordinate status bar, if set 
        /// </summary>
        /// <param name="x">the real value of x</param>
        /// <param name="y">the real value of y</param>
        /// <param name="z">the real value of y</param>
        private void SetCoordinates(double x, double y, double z)
        {
            // The caption is formatted by UIEditControlsMgr. DoEvents then processes pending
            // window messages so the status bar repaints while mouse notifications keep arriving.
            barStaticItem1.Caption = Galmevo.WinForms.UIEditControlsMgr.ShowCoords(null, x, y, z);
            Application.DoEvents();
        }
        #endregion Coordinate and mouse geo
        #region transformations and segments - data source maintenance
        
        /// <summary>
        /// Called on every blast change. Unlike SetBaseline it keeps the stored offsets, so the
        /// user's pan is re-applied at the new distance; with no line it does nothing.
        /// </summary>
        private void SetSegment()
        {
            //transform to LCS also rotates the model so we need to reset the camera to zero out that rotation
            T3DTransform Trans = LineTransform();
            if (Trans == null)
                return;
            //add in local offsets in x and y
            T3DVector reOrigin = new T3DVector(0.0, _xOffset, _yOffset);
            Trans.ApplyTransform(reOrigin);
            glControl.Viewport.WorldCentre = reOrigin;
            SetTrackingAngles();
        }




        #endregion transformations and segments - data source maintenance
        #region Dialog functions
        private void mnuMainCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Copies the rendered view to the clipboard.
            this.glControl.CopyToClipboard();
        }

        private void mnuMainPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens a print preview of the view's bitmap through the form's printing system.
            glControl.PrintPreviewBitmap(printingSystem1, this);
        }

        private void mnuViewResetOrientation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Resets to the plan orientation and fits everything; the plan-view item below only
            // resets the orientation.
            glControl.SetViewPlanDown();
            glControl.ZoomAll();
        }

        private void mnuTextBigger_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        private void mnuViewPlanView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.SetViewPlanDown();
        }
        #endregion Dialog functions
        /*********Routines for Translation checking / applying*************/
        public int GetNumTranslationViews()
        {
            // Sets the flag before the form is shown, so Load, Shown and FormClosing skip all
            // project work.
            _TransCheck = true;
            return 1;  // the number of times this dialog will open itself for translation checking and updating
        }
        public void ShowTranslationView(int view)
        {
            // Shown modelessly for the translation check, unlike the modal Execute path.
            this.Show();
        }
        /*********Translation checking routines - end***********************/
        private void mnuSettings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only a confirmed settings dialog triggers a recalculation and rebuild; no ZoomAll
            // follows, so the camera stays where it is.
            if (frmTunnelSectionViewSettings.Execute(this))
            {
                CalculateMetrics();
                PrepareScreenObjects();
                glControl.InvalidateView();
            }
        }
        #region INotifyObserver
        private void frmRowCheckView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // GL resources are released after the form has closed; the observer was already
            // removed in FormClosing.
            glControl.FreeGlResources();
        }

        public void Notification(NotificationMessage anObject)
        {
            // Mouse coordinates update the status bar, owner-refresh messages are ignored, and any
            // other type not listed here does nothing.
            if (anObject is NotifyMouseRealCoords)                                        //a point update is required
                SetCoordinates((anObject as NotifyMouseRealCoords).X, (anObject as NotifyMouseRealCoords).Y, (anObject as NotifyMouseRealCoords).Z);
            else if (anObject is NotifyOwnerRefreshed)
            {
                return;
            }
            else if (anObject is NotifyProjectVisibilityChanged)
            {
                // We want to call a full refresh but don't want the camera to jump around.  Seems hacky and having date through
                // the SPTSectionViewOwner was more complicated
                _DataOwner.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
                // Refreshes layer properties without rebuilding entities or zooming, so the camera
                // does not move.
                _DataOwner.RefreshViews();
            }

        }
        #endregion INotifyObserver
        #region Setup UI

        private void FillTree()
        {
            // Begin/EndUnboundLoad sit in try/finally, so the batch update also ends on the early
            // return when there is no project.
            treeList1.BeginUnboundLoad();
            try
            {
                treeList1.ClearNodes();
                if (_Project == null)
                    return;

                // The tree has four levels: project root (0), blasts group (1), one node per blast
                // tagged with its index in _Project.Blasts (2), and one node per designed section
                // tagged with its index in DesignedSections (3).
                string title = String.IsNullOrEmpty(_Project.FileHeader.Title) ? strResources.stProject : _Project.FileHeader.Title;
                DevExpress.XtraTreeList.Nodes.TreeListNode root = treeList1.AppendNode(new string[] { title }, null, ROOT_NODE);
                DevExpress.XtraTreeList.Nodes.TreeListNode blasts = treeList1.AppendNode(new string[] { strResources.stProjectBlasts }, root, BLASTS_NODE);

                
                int blastCount = 0;
                foreach(BlastSummary blast in _Project.Blasts)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode blastnode = treeList1.AppendNode(new string[] { blast._Name }, blasts, blastCount);
                    blastCount++;

                    SPTTunnelScanEntity scanEntity = _Project.GetScan(blast._Guid);
                    // Blasts without a scan still get a node, but it has no section children.
                    if (scanEntity != null && scanEntity.Scan != null)
                    {
                        int sectionCount = 0;

                        foreach (SPTTunnelScanProfile section in scanEntity.Scan.DesignedSections)
                        {
                            treeList1.AppendNode(new string[] { section.Offset.ToString("f2") }, blastnode, sectionCount);
                            sectionCount++;
                        }
                    }
                }

                // Root and blasts group open expanded, with each blast collapsed so only blast
                // names are visible at first.
                root.Expanded = true;
                blasts.Expanded = true;

                foreach(DevExpress.XtraTreeList.Nodes.TreeListNode node in blasts.Nodes)
                    node.Expanded = false;
            }
            finally
            {
                treeList1.EndUnboundLoad();
            }
        }

        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // A blast node selects that blast; ChangeBlast resets the offset to 0 only when the
            // blast differs from the current one.
            if(e.Node.Level == 2)       //blast node. get the blast and set that one
            {
                int blastIndex = (Int32)e.Node.Tag;

                if (blastIndex >= 0 && blastIndex < _Project.Blasts.Count)
                {
                    ChangeBlast(_Project.Blasts[blastIndex]);

                    ucTunnelLineOverview1.AtDistance = _AtDistance;
                }
            }
            else if (e.Node.Level == 3)       //section node. get the blast and section, then set that one
            {
                // A section node reads the blast index from its parent's tag and the section index
                // from its own tag, both bounds-checked before use.
                int blastIndex = (Int32)e.Node.ParentNode.Tag;

                if (blastIndex >= 0 && blastIndex < _Project.Blasts.Count)
                {
                    BlastSummary         blast = _Project.Blasts[blastIndex];

                    ChangeBlast(blast);

                    if (_SelectedScan != null)
                    {
                        int sectionIndex = (Int32)e.Node.Tag;                    
                        if (sectionIndex >= 0 && sectionIndex < _SelectedScan.DesignedSections.Count)
                        {
                            _SelectedOffset = _SelectedScan.DesignedSections[sectionIndex].Offset;

                            // The overview marks the section itself: a blast at 120.0 with a
                            // section offset of 1.5 is shown at 121.5.
                            ucTunnelLineOverview1.AtDistance = _AtDistance + _SelectedOffset;
                        }
                    }
                }
            }
            else
            {
                // The root or blasts node clears the selection directly, without ChangeBlast, so
                // the camera is not moved by SetSegment.
                this._SelectedBlast = null;
                this._SelectedScan = null;
                this._SelectedOffset = 0.0;
                this._AtDistance = 0.0;
                ucTunnelLineOverview1.AtDistance = 0.0;
            }

            // Metrics are calculated before the screen objects are rebuilt because ShowMetrics
            // draws from _MetricText; the view is then refreshed, zoomed to fit, and the controls
            // enabled to match.
            CalculateMetrics();
            PrepareScreenObjects();
            _DataOwner.Invalidate(SPInvalidationSet.INVLD_ALL);
            _DataOwner.RefreshViews();
            glControl.ZoomAll();
            UpdateEnableState();
        }

        /// <summary>Set a custom style for the focused node</summary>
        private void treeList1_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            // Paints the focused node with the tree's focused-row colours from its current paint
            // appearance.
            if (e.Node == treeList1.FocusedNode)
            {
                e.Appearance.BackColor = treeList1.ViewInfo.PaintAppearance.FocusedRow.BackColor;
                e.Appearance.ForeColor = treeList1.ViewInfo.PaintAppearance.FocusedRow.ForeColor;
            }
        }

        private void checkShowAll_CheckedChanged(object sender, EventArgs e)
        {
            // Switching to show-all makes CalculateMetrics zero the labels and empty _MetricText;
            // the same refresh chain as the tree handler follows.
            CalculateMetrics();
            PrepareScreenObjects();
            _DataOwner.Invalidate(SPInvalidationSet.INVLD_ALL);
            _DataOwner.RefreshViews();
            glControl.ZoomAll();
            UpdateEnableState();
        }

        private void checkCompare_CheckedChanged(object sender, EventArgs e)
        {
            // Same refresh chain; UpdateEnableState then enables the combo and volume panel only
            // while compare is checked.
            CalculateMetrics();
            PrepareScreenObjects();
            _DataOwner.Invalidate(SPInvalidationSet.INVLD_ALL);
            _DataOwner.RefreshViews();
            glControl.ZoomAll();
            UpdateEnableState();
        }

        private void ChangeBlast(BlastSummary blast)
        {
            // Picking the same blast again keeps the current offset, scan and camera.
            if (this._SelectedBlast == blast)
                return;

            this._SelectedBlast = blast;
            if(this._SelectedBlast == null)
            {
                this._SelectedScan = null;
                this._SelectedOffset = 0.0;
                this._AtDistance = 0.0;
            }
            else
            {
                SPTTunnelScanEntity scanEntity = _Project.GetScan(this._SelectedBlast._Guid);
                // A new blast starts at offset 0, its scan or null, and its own distance along the
                // line.
                this._SelectedOffset = 0.0;
                this._SelectedScan = (scanEntity == null) ? null : scanEntity.Scan;
                this._AtDistance = _SelectedBlast._Coordinates.DistanceAlongLine;
                if (this._SelectedScan != null)
                {
                    // The scan is given the project's tunnel coordinates and the blast's
                    // coordinates before any GetSection or CompareSections call on it.
                    this._SelectedScan.SetCoordinates(this._Project.TunnelCoordinates, _SelectedBlast._Coordinates);
                }
            }

            // Moves the camera to the new distance, keeping the stored pan offsets.
            this.SetSegment();

            // Fetches the blast's hole tracks, which DrawHoleTracks looks up by the same GUID.
            if(_SelectedBlast != null)
                this._Project.GetHoleTracks(_SelectedBlast._Guid);
        }

        public void FillCombo()
        {
            // Each unordered pair i < j of the five types becomes one item, giving 5 × 4 / 2 = 10
            // entries, from Extruded against Designed to Blasted against Shotcrete.
            SPTTunnelScanProfileType[] types = new SPTTunnelScanProfileType[5] { SPTTunnelScanProfileType.Extruded, 
                                                                                 SPTTunnelScanProfileType.Designed, 
                                                                                 SPTTunnelScanProfileType.AsDrilled, 
                                                                                 SPTTunnelScanProfileType.Blasted,
                                                                                 SPTTunnelScanProfileType.Shotcrete };

            for (int i = 0; i < types.Length - 1; ++i)
            {
                for (int j = i + 1; j < types.Length; ++j)
                {
                    comboMetrics.Properties.Items.Add(new ListItemHelper<ProfileTypePair>(
                                       string.Format("{0} v. {1}",
                                       ProfileTypePair.SPTTunnelScanProfileTypeToString(types[i]),
                                       ProfileTypePair.SPTTunnelScanProfileTypeToString(types[j])),
                                       new ProfileTypePair(types[i], types[j])));
                }
            }

            // The guard stops the selection change from running a recalculation before the tree
            // and scan are set up.
            _ThisChangeValue = true;
            comboMetrics.SelectedIndex = 0;
            _ThisChangeValue = false;
        }

        public SPTTunnelScanProfileType GetLeftType()
        {
            // Returns the first type of the selected pair, or None when nothing is selected.
            ListItemHelper<ProfileTypePair> item = (ListItemHelper<ProfileTypePair>)comboMetrics.SelectedItem;
            if (item == null)
                return SPTTunnelScanProfileType.None;

            return item.Payload._Left;
        }

        public SPTTunnelScanProfileType GetRightType()
        {
            // Returns the second type of the selected pair, or None when nothing is selected.
            ListItemHelper<ProfileTypePair> item = (ListItemHelper<ProfileTypePair>)comboMetrics.SelectedItem;
            if (item == null)
                return SPTTunnelScanProfileType.None;

            return item.Payload._Right;
        }

        private void comboMetrics_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the programmatic selection made in FillCombo; user changes run the full
            // refresh chain.
            if (_ThisChangeValue)
                return;

            CalculateMetrics();
            PrepareScreenObjects();
            _DataOwner.Invalidate(SPInvalidationSet.INVLD_ALL);
            _DataOwner.RefreshViews();
            glControl.ZoomAll();
            UpdateEnableState();
        }

        private void CalculateMetrics()
        {            
            // Results and messages are cleared first, so a failed or skipped calculation never
            // leaves stale labels or lines.
            this._MetricText.Clear();
            this._Message1 = "";
            this._Message2 = "";

            // In show-all mode, or without a scan, there is no pair to compare, so all four
            // volumes show 0.0.
            if(radioShowAll.Checked || _SelectedScan == null)
            {
                this.labelUnderVolume.Text      = "0.0";
                this.labelOverVolume.Text       = "0.0";
                this.labelUnderVolumeFloor.Text = "0.0";
                this.labelOverVolumeFloor.Text  = "0.0";
                return;
            }

            // If we can't get a section, stuff a message somehwere and stop so we don't have null reference exceptions
            SPTTunnelScanProfile left = _SelectedScan.GetSection(GetLeftType(), _SelectedOffset);
            if (left == null)
                this._Message1 = string.Format(strResources.stTunnelSectionViewMissing, ProfileTypePair.SPTTunnelScanProfileTypeToString(GetLeftType()));

            SPTTunnelScanProfile right = _SelectedScan.GetSection(GetRightType(), _SelectedOffset);
            if (right == null)
                this._Message2 = string.Format(strResources.stTunnelSectionViewMissing, ProfileTypePair.SPTTunnelScanProfileTypeToString(GetRightType()));

            // Both messages can be set at once; the volumes are zeroed and _MetricText stays
            // empty.
            if (left == null || right == null)
            {
                this.labelUnderVolume.Text      = "0.0";
                this.labelOverVolume.Text       = "0.0";
                this.labelUnderVolumeFloor.Text = "0.0";
                this.labelOverVolumeFloor.Text  = "0.0";
                return;
            }

            // The scan needs the blast's scan height before CalculateAreas uses it.
            _SelectedScan.HeightAboveFloor = this._SelectedBlast._ScanHeightFromFloor;

            double underVolume, overVolume, overVolumeFloor, underVolumeFloor;
            _SelectedScan.CalculateAreas(left, right, out underVolume, out overVolume, out overVolumeFloor, out underVolumeFloor);

            // Each area is multiplied by the scan's slice width to give a volume, shown with one
            // decimal in the current volume unit; an area of 0.8 with a slice width of 0.5 shows
            // as 0.4.
            this.labelUnderVolume.Text      = UnitsMgr.DisplayStr(underVolume      * _SelectedScan.SliceWidth(), UnitType.Volume, "f1");
            this.labelOverVolume.Text       = UnitsMgr.DisplayStr(overVolume       * _SelectedScan.SliceWidth(), UnitType.Volume, "f1");
            this.labelUnderVolumeFloor.Text = UnitsMgr.DisplayStr(overVolumeFloor  * _SelectedScan.SliceWidth(), UnitType.Volume, "f1");
            this.labelOverVolumeFloor.Text  = UnitsMgr.DisplayStr(underVolumeFloor * _SelectedScan.SliceWidth(), UnitType.Volume, "f1");

            // The centroid of the blast profile and the scan height are passed with the offset to
            // CompareSections, whose list replaces _MetricText.
            double height = this._SelectedBlast._ScanHeightFromFloor;      // A good start
            T3DVector centroid = EVGeometricAlgor.Centroid(this._SelectedBlast._Profile);
            this._MetricText = _SelectedScan.CompareSections(left, right, centroid, _SelectedOffset, height);            
        }

        #endregion

        private void mnuFileExportText_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string file = "";
            using (SaveFileDialog tSaveFileDialog = new SaveFileDialog())
            {
                // The dialog opens in the folder of the current context file, or in the default
                // folder when no file name is set.
                tSaveFileDialog.InitialDirectory = string.IsNullOrEmpty(Galmevo.CommonDesign.BlastContext.Context.FileName) ? "" : Path.GetDirectoryName(Galmevo.CommonDesign.BlastContext.Context.FileName);
                tSaveFileDialog.Filter = Utilities.BuildFilter(strResources.stTextFiles, "*.csv");
                tSaveFileDialog.DefaultExt = ".csv";
                // Cancelling returns before anything is written.
                if (tSaveFileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                file = tSaveFileDialog.FileName;
            }


            StringBuilder sb = new StringBuilder();

            foreach (SPTTunnelScan.SectionComparison comparison in this._MetricText)
            {
                // The angle is measured from +Y towards +X: a projection (1, 0) gives 90 and (0,
                // 1) gives 0. The wrap below keeps it within ±180, so (-1, -1) gives 225, which
                // becomes -135.
                double angleDegrees = 90.0 - Math.Atan2(comparison._LocalProjection.Y, comparison._LocalProjection.X) * 180.0 / Math.PI;

                // We really don't have to do this, but it's nice to have them right-way-round, rather than upside down.
                if (angleDegrees < -180)
                    angleDegrees += 360;
                if (angleDegrees > 180)
                    angleDegrees -= 360;

                // Each row is the angle in whole degrees and the distance to three decimals.
                sb.AppendLine($"{angleDegrees:f0}, {comparison._Distance:f3}");                
            }

            // WriteAllText creates or overwrites the chosen file.
            File.WriteAllText(file, sb.ToString());
        }

        private void btnExportMetrics_Click(object sender, EventArgs e)
        {
            string metricsFile;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                // Cancel returns before the hourglass and the export loop.
                sfd.DefaultExt = "CSV";
                sfd.Filter = Utilities.BuildFilter(strResources.stCsvFiles, "*.csv");
                if (sfd.ShowDialog(this) == DialogResult.Cancel)
                    return;

                metricsFile = sfd.FileName;
            }

            using (Hourglass hg = new Hourglass())
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("Distance,Extruded,Designed,AsDrilled,Blasted,Shotcrete");

                // Walks every blast with a scan and every designed section whose left and right
                // profiles both exist, using the combo's current pair.
                foreach (BlastSummary blast in _Project.Blasts)
                {
                    SPTTunnelScanEntity scanEntity = _Project.GetScan(blast._Guid);
                    if (scanEntity != null && scanEntity.Scan != null)
                    {
                        SPTTunnelScan scan = scanEntity.Scan;

                        foreach (SPTTunnelScanProfile designSection in scanEntity.Scan.DesignedSections)
                        {
                            SPTTunnelScanProfile left = scan.GetSection(GetLeftType(), designSection.Offset);
                            SPTTunnelScanProfile right = scan.GetSection(GetRightType(), designSection.Offset);
                            if (left == null || right == null)
                            {
                                continue;     // no sense doing anything as we don't have our data
                            }

                            // The distance along the centreline is the blast's distance plus the
                            // section offset: 250.0 and 2.25 give 252.25.
                            double distanceAlongCL = blast._Coordinates.DistanceAlongLine + designSection.Offset;


                            // Each row holds that distance to two decimals followed by a comma.
                            sb.AppendLine($"{distanceAlongCL:f2},");
                        }
                    }
                }

                // The file is written while the hourglass is still shown and replaces any existing
                // file.
                File.WriteAllText(metricsFile, sb.ToString());
            }

        }
    }
}
