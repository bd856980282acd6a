/*
 * Shows a tunnel project as a 3D OpenGL view with a chart of section sizes along the tunnel line.
 * The current position along the line is held in _AtDistance and can be set from the spin box, the
 * slider, a chart click or SetDistance. Each of these paths moves the view centre to that point,
 * turns the eye, and sets two clip planes so that only a slice of _SliceWidth is drawn. They also
 * mark the same slice as a red band on the chart. Setup is split between Load (wiring and
 * attaching views) and Shown (baseline, then chart, then clip planes), and FormClosing undoes what
 * Load attached. The flags _ThisChangeValue and _ThisChangedViewport stop the controls and the
 * viewport event from calling each other in a loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Calnoza.WinForms;
using Calnoza.Utils;

using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.ViewObjects;
using DevExpress.XtraCharts;

namespace Galmevo.SPTunnels.Forms
    {
    /// <summary>
    /// Receives project notifications through Notification as an INotifyObserver, and can be shown
    /// for a layout check through IFormTranslationCheck.
    /// </summary>
    public class frmTunnelView : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
        {
        /// <summary>
        /// Current position along the tracking line in the line's own length units, converted with
        /// UnitsMgr only for the spin box, slider and chart.
        /// </summary>
        private double _AtDistance;
        /// <summary>
        /// Index of the line segment that holds _AtDistance. SetSegment keeps it up to date, and
        /// SetBaseline resets it to 0.
        /// </summary>
        private int _Segment;
        
        /// <summary>
        /// Sideways pan of the view centre in line-local coordinates. AfterViewportChanged captures
        /// it and SetSegment reapplies it.
        /// </summary>
        private double _xOffset;
        /// <summary>
        /// Vertical pan of the view centre in line-local coordinates, kept and reapplied together
        /// with _xOffset.
        /// </summary>
        private double _yOffset;

        /// <summary>
        /// Null when the project has no tunnel line of at least two points. Most position methods
        /// return at once in that case.
        /// </summary>
        private PolylineClass _TrackingLine;
        /// <summary>
        /// Length of the tracking line. It is 0 when there is no line, and it sets the chart axis
        /// range and the slider maximum.
        /// </summary>
        private double _LineLength;
        /// <summary>
        /// Loaded from user data in Load and edited in place by the settings dialog.
        /// </summary>
        private double _LineHalfLength = 15;
        /// <summary>
        /// Thickness of the slice between the two clip planes. It is also the width, in line units,
        /// of the red band on the chart.
        /// </summary>
        private double _SliceWidth = 15;
        /// <summary>
        /// Pixel rectangle of the slice band on the chart. Rectangle.Empty means no band is drawn.
        /// </summary>
        private Rectangle _LastDrawBounds = Rectangle.Empty;

        /// <summary>
        /// Holds the tools used on the GL view. It is wired to the view and the bars in Load, and
        /// SetAllTools fills it in Shown.
        /// </summary>
        private ToolManager _ToolManager = new ToolManager();

        /// <summary>
        /// The project being viewed. Load uses it without a null check, so it must be set before
        /// the form loads.
        /// </summary>
        private SPTProject _DataOwner;
        /// <summary>
        /// Becomes true only when the GL control raises its own Load. Painting and resizing the GL
        /// view wait for it.
        /// </summary>
        private bool _FormLoaded = false;
        /// <summary>
        /// Set while SetClipPlanes calls into the GL control, so that the viewport event raised by
        /// that call does not run SetClipPlanes again.
        /// </summary>
        private bool _ThisChangedViewport = false;
        /// <summary>
        /// Set while code writes to the spin box or slider. The slider's change handler then leaves
        /// _AtDistance as it is.
        /// </summary>
        private bool _ThisChangeValue = false;
        /// <summary>
        /// Set by GetNumTranslationViews. Load, Shown and FormClosing then skip their work.
        /// </summary>
        private bool _TransCheck = false;

        private UserInterfacePrefsMgr _UIPrefs;

        #region Constructors and Initialisation

        /// <summary>
        /// The chart's built-in wheel zoom is turned off in InitializeComponent, so the wheel
        /// handler attached here does all of the chart's wheel zooming.
        /// </summary>
        public frmTunnelView()
            {
            this.InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);

            chartTunnel.MouseWheel += chartControl1_MouseWheel;
            }

        /// <summary>
        /// Shows the form modally for the given project. The project is assigned before ShowDialog
        /// so that Load and Shown can use it.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPTProject project)
            {
            // The using block disposes the form and its controls once the dialog has closed.
            using (frmTunnelView dlg = new frmTunnelView())
                {
                dlg._DataOwner = project;
                // Returns true only when the dialog closes with OK.
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                    {
                    return true;
                    }
                return false;
                }
            }
        #endregion

        #region Instance members
        /// <summary>
        /// Exposes the GL control as the form's data view and hides the property from the
        /// designer's property grid.
        /// </summary>
        [Browsable(false)]
        public IDataView Viewer => glControl;


        [Browsable(false)]
        public IEntityOwner DataOwner
            {
            get { return _DataOwner; }
            // Any owner that is not an SPTProject is stored as null.
            set { _DataOwner = value as SPTProject; }
            }
        #endregion

        #region Event Handlers And associated functions

        private void frmRowCheckView_Load(object sender, EventArgs e)
            {
            // _TransCheck is set by GetNumTranslationViews. In that mode the form is shown only
            // for its layout, so project setup, observer registration and saving of preferences
            // are skipped.
            if (_TransCheck)
                return;

            // The preferences manager records position and size, and _UIPrefs.Save in FormClosing
            // writes them.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            // Registers the form so that project messages reach Notification. FormClosing
            // unregisters it.
            NotificationMgr.RegisterObserver(this);

            // The GL view and the tool manager refer to each other, and the manager also needs the
            // project, the bars for its buttons, and this form.
            glControl.ToolManager = _ToolManager;

            _ToolManager.EntityOwner = _DataOwner;
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;
            _ToolManager._ParentForm = this;

            // The section manager panel gets the same project and a reference to this form.
            ucTunnelSectionMgr1.Project = _DataOwner;
            ucTunnelSectionMgr1.TunnelViewForm = this;


            // Views attached here are released in FormClosing. The observer registration is paired
            // the same way.
            _DataOwner.AttachView(glControl);
            _DataOwner.AttachView(ucLayerManager1);

            // An orthographic view with full zoom. The clip plane slice then shows a flat
            // cross-section rather than a perspective.
            glControl.Perspective = false;
            glControl.Zoomable = ZoomMode.Full;

            // Adds layer drawing to the GL view's modes.
            glControl.ViewMode.Add(ViewObjectMode.eLayers);
            // Combining the delegates adds this form's handler to any handler already set instead
            // of replacing it. The same holds on the next line.
            glControl.BeforeRender = glControl.BeforeRender + new AfterRenderDelegate(BeforeRender);
            glControl.AfterRender = glControl.AfterRender + new AfterRenderDelegate(AfterRender);
            // Each viewport change records the pan offsets and resets the clip planes.
            glControl._ViewportChanged += AfterViewportChanged;
            // Starting eye distance of 400 from the view centre. SetClipPlanes measures the eye's
            // position, so this value moves the slice centre.
            glControl.Viewport.EyeDistance = 400.0;
            glControl.TunnelsMode = false;

            // Starting orthographic scale of the GL view.
            glControl.Viewport.OrthoScale = 20.0;
            // Saved user settings replace the defaults of 15 for slice width and half line length,
            // and the field values are used when no setting is stored.
            _SliceWidth = AppUtils.UserData.asDouble("TunnelViewOptions/SliceWidth", _SliceWidth);
            _LineHalfLength = AppUtils.UserData.asDouble("TunnelViewOptions/HalfLineLength", _LineHalfLength);

            // Clears any selection in the project before the view is shown.
            _DataOwner.SelectNone();
            }

        /// <summary>
        /// Shown runs after Load and does the steps that need the project's line and scan data.
        /// Their order is set out in the comments below.
        /// </summary>
        private void frmRowCheckView_Shown(object sender, EventArgs e)
            {
            if (_TransCheck)
                return;
            // Without a project there is nothing to set up, so the form stays empty.
            if (_DataOwner == null)
                return;

            // Tools are added here, after Load has connected the tool manager to the view and the
            // bars.
            SetAllTools();

            // Passes the current project again, which attaches the check boxes to its visibility
            // manager.
            AttachVisibilityItems(_DataOwner);

            // Background colour comes from the user's general setting.
            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

            // Applies the shared editor setup to this form's controls.
            UIEditControlsMgr.SetUIEditors(this);

            // The baseline must be set before the chart is filled, because PopulateChart uses
            // _LineLength for the axis range.
            SetBaseline(_DataOwner.TunnelLineEntity);

            PopulateChart();

            // Sets each section series' colour and visibility from the project's visibility
            // manager.
            SetChartColorAndVisibility();

            // Runs after every position change too. It runs after the chart is filled and before
            // the clip planes are set.
            PrepareScreenObjects();
            // SetClipPlanes needs the tracking line and a chart with its axes already filled.
            SetClipPlanes();

            // The layers are invalidated before RefreshViews so that the attached views redraw
            // their layers.
            _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _DataOwner.RefreshViews();

            // Sets only the visibility of the five section series, with no colour change.
            UpdateEnableState();
            }

        /// <summary>
        /// Releases the two views attached in Load and removes the observer, so the project stops
        /// sending to a closed form. Preferences are saved last.
        /// </summary>
        private void frmRowCheckView_FormClosing(object sender, FormClosingEventArgs e)
            {
            if (_TransCheck)
                return;

            // Released in the same order they were attached in Load.
            _DataOwner.ReleaseView(glControl);
            _DataOwner.ReleaseView(ucLayerManager1);
            NotificationMgr.UnRegisterObserver(this);
            _UIPrefs.Save();
            }

        /// <summary>
        /// Gives the GL control the project as its data owner.
        /// </summary>
        public void InitialiseView()
            {
            glControl.DataOwner = _DataOwner;
            }

        public void ZoomAll()
            {
            glControl.ZoomAll();
            }

        public void InvalidateView()
            {
            glControl.InvalidateView();
            }

        #endregion

        /// <summary>
        /// Returns the start of the line segment at the current distance, or null when there is no
        /// line.
        /// </summary>
        private T3DVector CentreOfView()
            {
            if (_TrackingLine == null)
                return null;

            return _TrackingLine.GetStartOfSegment(_AtDistance);
            }


        /// <summary>
        /// Points the eye along the line at _AtDistance and sets an up vector square to both the
        /// line point and its horizontal normal. Both SetBaseline and SetSegment call it after
        /// moving the view centre.
        /// </summary>
        private void SetTrackingAngles()
            {
            if (_TrackingLine == null)
                return;

            // This is where 2D point displaced from our line
            T3DVector AtPoint = _TrackingLine.FindPointAlong(_AtDistance).StartPt;

            // The eye is turned to look along the line at the current distance, with angles taken
            // from the point's vertical and horizontal angles.
            glControl.UpdateEyePosition(AtPoint.VertAngle() - Math.PI / 2.0, Math.PI + AtPoint.HorzAngle());

            // First get the vector normal to track z=0, x==const by cross product of (0,0,1) and the AtPoint vector
            // The cross product of (0, 0, 1) and (x, y, z) is ( (0*z - 1*y), -(0*z - 1*x), 0 )
            // Remember that y + i.x is initially Northing + Easting i.e. Y=X, X=Y
            double rtFlat = Math.Sqrt(AtPoint.X * AtPoint.X + AtPoint.Y * AtPoint.Y);
            // This is the horizontal unit vector at right angles to the point's plan direction,
            // (−y, x, 0) scaled by its plan length. Together with the point it gives an up vector
            // that is square to both.
            T3DVector uvAtStart = new T3DVector(-AtPoint.Y / rtFlat, AtPoint.X / rtFlat, 0.0);

            // Get the vector normal to the position vector and the normal to track
            T3DVector uvNormal = AtPoint.CrossProduct(uvAtStart);
            // The cross product has the length of AtPoint, so it is normalised to give a unit up
            // vector.
            uvNormal.Normalize();

            glControl.UpVector = uvNormal;
            }
        

        /// <summary>
        /// Builds the local coordinate system of the line at _AtDistance. Returns null when there
        /// is no line, so callers check _TrackingLine first.
        /// </summary>
        private T3DTransform LineTransform()
            {
            if (_TrackingLine == null)
                return null;

            return _TrackingLine.MakeLCSTransform(_AtDistance);
            }

        /// <summary>
        /// Links each of seven check boxes to its visibility type in the project's visibility
        /// manager.
        /// </summary>
        private void AttachVisibilityItems()
            {
            if (_DataOwner == null)
                return;

            _DataOwner.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionProfile, checkSectionProfile);
            _DataOwner.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionAsDrilled, checkSectionAsDrilled);
            _DataOwner.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionBlasted, checkSectionBlasted);
            _DataOwner.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionDesigned, checkSectionDesigned);
            _DataOwner.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.SectionShotcrete, checkSectionShotcrete);
            _DataOwner.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.Face, checkBlastedFace);
            _DataOwner.ProjectVisibilityMgr.AttachCheckEdit(SPTProjectVisibilityType.Shell, checkShells);
            }



        /// <summary>
        /// Stores the given project as _DataOwner. It does nothing in the designer, where there is
        /// no project.
        /// </summary>
        private void AttachVisibilityItems(SPTProject ablast)
            {
            if (DesignMode)
                return;

            _DataOwner = ablast;

            if (_DataOwner != null)
                AttachVisibilityItems();

            // The check boxes can only be used while a project is attached.
            foreach (Control c in this.Controls)
                {
                if (c is DevExpress.XtraEditors.CheckEdit)
                    c.Enabled = _DataOwner != null;
                }
            }


        /// <summary>
        /// Adds eight tools, each bound to its toolbar button. The null tool is the default and the
        /// starting tool.
        /// </summary>
        private void SetAllTools()
            {
            _ToolManager.ContextMenu = popupMenuTools;

            // The null tool's button is used below to look the tool up again as the default.
            _ToolManager.AddTool(new NullTool(mnuMainNullTool));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            // The measurement tool gets false as its second argument.
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));

            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuMainNullTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
            }


        /// <summary>
        /// Series indices are fixed by the designer. Series 0 sets the axis range, series 1 holds
        /// the blast bars, and series 2 to 6 hold the five section types.
        /// </summary>
        private void PopulateChart()
            {
            // BeginInit and EndInit batch all series changes into one chart update.
            chartTunnel.BeginInit();

            // ------ Initialise series with x-range
            //
            Series axisCurve = chartTunnel.Series[0];
            // BeginUpdate and EndUpdate on each series' points hold back redraws while points are
            // cleared and added.
            axisCurve.Points.BeginUpdate();
            axisCurve.Points.Clear();
            // This two-point series spans 0 to the line length, so the X axis covers the whole
            // tunnel even when no other series has data.
            axisCurve.Points.Add(new SeriesPoint(0, 0.0));
            axisCurve.Points.Add(new SeriesPoint(UnitsMgr.Convert(_LineLength, UnitType.Length), 0.0));
            axisCurve.Points.EndUpdate();

            // ------ Blast area series
            //
            Series blastAreaCurve = chartTunnel.Series[1];
            blastAreaCurve.Points.BeginUpdate();
            blastAreaCurve.Points.Clear();
            foreach (BlastSummary aBlast in _DataOwner.Blasts)
            {
                if (aBlast._Coordinates != null)
                {
                    // Chainage gives the blast's distance along the tunnel line from its
                    // coordinates.
                    double location = _DataOwner.TunnelCoordinates.Chainage(aBlast._Coordinates);
                    // Blasts without coordinates cannot be placed along the line and are skipped.
                    // The same square-root scaling as the scan series is used, with Abs to guard
                    // against a negative signed area.
                    blastAreaCurve.Points.Add(new SeriesPoint(UnitsMgr.Convert(location, UnitType.Length), Math.Sqrt(Math.Abs(aBlast.ProfileArea()))));
                }
            }

            blastAreaCurve.Points.EndUpdate();


            // ------ Scan series
            //
            SPTTunnelScanEntity bundle = _DataOwner.GetScan(_DataOwner.CurrentBlast);
            // The null-conditional operator makes profiles null when no scan exists for the
            // current blast.
            SPTTunnelScan profiles = bundle?.Scan;

            // With no scan for the current blast, all five section series are emptied so that data
            // from an earlier call is not left showing.
            if (profiles != null)
            {
                // Each section list is drawn into its own series, in the same index order used by
                // UpdateEnableState and SetChartColorAndVisibility.
                AddSeries(profiles.ExtrudedSections, chartTunnel.Series[2]);
                AddSeries(profiles.DesignedSections, chartTunnel.Series[3]);
                AddSeries(profiles.AsDrilledSections, chartTunnel.Series[4]);
                AddSeries(profiles.BlastedSections, chartTunnel.Series[5]);
                AddSeries(profiles.ShotcreteSections, chartTunnel.Series[6]);
            }
            else
            {
                chartTunnel.Series[2].Points.Clear();
                chartTunnel.Series[3].Points.Clear();
                chartTunnel.Series[4].Points.Clear();
                chartTunnel.Series[5].Points.Clear();
                chartTunnel.Series[6].Points.Clear();
            }
            chartTunnel.EndInit();


            // Set the range so that it cannot go outside the bounds specified
            ((SPDiagram as XYDiagram).AxisX.WholeRange).Auto = false;
            (SPDiagram as XYDiagram).AxisX.WholeRange.MinValue = 0;
            (SPDiagram as XYDiagram).AxisX.WholeRange.MaxValue = UnitsMgr.Convert(_LineLength, UnitType.Length);

        }

        /// <summary>
        /// Fills a series from the profiles in list order, with one point per profile. A gap point
        /// goes between profiles of different blasts, so lines from separate blasts are not joined.
        /// </summary>
        private void AddSeries(List<SPTTunnelScanProfile> sections, Series series)
        {
            series.Points.BeginUpdate();
            series.Points.Clear();

            Guid lastBlastGuid = Guid.Empty;
            bool first = true;
            foreach (SPTTunnelScanProfile s in sections)
            {
                // The tunnel direction at the profile's offset is made unit length so the area
                // below is a projection only.
                PolarVector pv = _DataOwner.TunnelCoordinates.GetProjectOriginVector(s.TunnelLineOffset);
                pv.Normalize();

                // Area is projected onto the plane normal to the tunnel direction at that offset.
                // Abs makes the result independent of the profile's winding order.
                double chartArea = Math.Abs(EVGeometricAlgor.Get3DArea(s.Profile, pv));

                // The point's distance along the line is the profile's line offset plus its own
                // offset. For example, 120 plus 2.5 gives 122.5.
                double location = s.TunnelLineOffset + s.Offset;

                if (first) // First point added only needs the actual value
                    first = false;
                else if (s.BlastGuid != lastBlastGuid) // A graph needs to be disconnected from the previous blast by an empty point if the blast guids are different
                    series.Points.Add(new SeriesPoint(location));

                // The square root plots a length rather than an area, so sizes compare linearly.
                // For example, an area of 64 m² plots as 8.
                series.Points.Add(new SeriesPoint(UnitsMgr.Convert(location, UnitType.Length), Math.Sqrt(chartArea)));

                // The next profile's blast is compared with this one to decide on a gap.
                lastBlastGuid = s.BlastGuid;
            }

            series.Points.EndUpdate();
            }


        /// <summary>
        /// Chooses the line that the view tracks and sizes the position controls to it. With no
        /// usable line, the GL view shows no data and the length is 0.
        /// </summary>
        private void SetBaseline(StaticPolylineClass polyline)
            {
            // Pan offsets are cleared, so the view starts centred on the new line.
            _xOffset = 0.0;
            _yOffset = 0.0;

            // A line of fewer than two points (a project with no tunnel line) is no line to track.
            _TrackingLine = polyline?.CoordsList.Count > 1 ? polyline : null;

            if (_TrackingLine == null)
                {
                glControl.NoDataToDisplay = true;
                _LineLength = 0.0;
                return;
                }

            // The length is read from the line as given.
            _LineLength = polyline.Length;
            glControl.NoDataToDisplay = false;
            // The eye is aimed once the line is known. This call comes before the transform below
            // and before the world centre is set.
            SetTrackingAngles();
            // The spin box and slider work in display units, while _LineLength and _AtDistance
            // stay in metres.
            repositoryItemSpinEdit2.MaxValue = Convert.ToDecimal(UnitsMgr.Convert(_LineLength, UnitType.Length));
            repositoryItemTrackBar1.Maximum = Convert.ToInt32(UnitsMgr.Convert(_LineLength, UnitType.Length));
            // Integer division: a 1000 m line gives ticks every 50, a small step of 20 and a large
            // step of 50. A line shorter than 20 units gives a tick frequency of 0.
            repositoryItemTrackBar1.TickFrequency = repositoryItemTrackBar1.Maximum / 20;
            repositoryItemTrackBar1.SmallChange = repositoryItemTrackBar1.Maximum / 50;
            repositoryItemTrackBar1.LargeChange = repositoryItemTrackBar1.Maximum / 20;
            // The spin box goes back to 0 and the segment to the first one.
            barSpinDepth.EditValue = 0;
            _Segment = 0;

            // Uses the transform at the current _AtDistance.
            T3DTransform tfm = LineTransform();
            // The local point is (along, across, up) with along = 0, so the view centre sits on
            // the line at the current distance, shifted by the saved pan offsets.
            T3DVector pt = new T3DVector(0.0, _xOffset, _yOffset);
            tfm.ApplyTransform(pt);
            glControl.Viewport.WorldCentre = pt;
            // The eye direction and up vector are set again now that the world centre has moved.
            SetTrackingAngles();
            }

        /// <summary>
        /// Runs on every viewport change, including pans and zooms made with the GL tools.
        /// </summary>
        private void AfterViewportChanged(EVOpenGLControl openGLControl)
            {
            if (_TrackingLine != null)
                {
                // The world centre is converted back into line-local coordinates and its across
                // and up parts are kept. A later move along the line then keeps the same sideways
                // pan.
                T3DTransform tfm = LineTransform();
                T3DVector pt = new T3DVector(openGLControl.Viewport.WorldCentre);
                tfm.ApplyInversion(pt);
                _xOffset = pt.Y;
                _yOffset = pt.Z;
                }
            
            // Resets the slice for the new eye position. The _ThisChangedViewport guard stops this
            // when the change came from SetClipPlanes itself.
            SetClipPlanes();
            openGLControl.InvalidateView();
            }

        /// <summary>
        /// Maps true to Always and false to Never for bar item visibility.
        /// </summary>
        private BarItemVisibility IsVisible(bool b)
            {
            if (b)
                return BarItemVisibility.Always;
            return BarItemVisibility.Never;
            }

        /// <summary>
        /// Each section series follows the project's visibility setting for its section type.
        /// </summary>
        private void UpdateEnableState()
            {
            chartTunnel.Series[2].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionProfile);
            chartTunnel.Series[3].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionDesigned);
            chartTunnel.Series[4].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionAsDrilled);
            chartTunnel.Series[5].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionBlasted);
            chartTunnel.Series[6].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionShotcrete);
            }

        /// <summary>
        /// Added to glControl.AfterRender in Load, so it runs after each GL render.
        /// </summary>
        private void AfterRender(EVOpenGLControl openGLControl)
            {
            }

        /// <summary>
        /// Added to glControl.BeforeRender in Load, so it runs before each GL render.
        /// </summary>
        private void BeforeRender(EVOpenGLControl openGLControl)
            {
            }

        /// <summary>
        /// Called after each position or slice change, following SetClipPlanes.
        /// </summary>
        private void PrepareScreenObjects()
            {
            }

        /// <summary>
        /// Receives the mouse's real-world position from NotifyMouseRealCoords and writes it to the
        /// status bar item.
        /// </summary>
        private void SetCoordinates(double x, double y, double z)
            {
            barStaticItem1.Caption = UIEditControlsMgr.ShowCoords(null, x, y, z);
            // DoEvents lets the status bar text repaint at once while the mouse is still moving
            // over the GL view.
            Application.DoEvents();
            }

        /// <summary>
        /// Records the segment, moves the world centre to the line point at _AtDistance plus the
        /// saved pan, and then turns the eye.
        /// </summary>
        private void SetSegment(int segment)
            {
            _Segment = segment;

            // The pan offsets from AfterViewportChanged are reapplied at the new position before
            // the eye angles are reset.
            T3DTransform tfm = LineTransform();
            T3DVector pt = new T3DVector(0.0, _xOffset, _yOffset);

            tfm.ApplyTransform(pt);

            glControl.Viewport.WorldCentre = pt;

            SetTrackingAngles();
            }

        /// <summary>
        /// Finds which segment holds _AtDistance and moves the view there. It does nothing without
        /// a line.
        /// </summary>
        private void SetSegment() // Changed position, update PolyPoints into display coordinates
            {
            if (_TrackingLine == null)
                return;

            int segment;
            double distanceAlongSegment, x, y;
            // Only the segment index is used here. The other outputs from GetAngles are ignored.
            _TrackingLine.GetAngles(_AtDistance, out segment, out distanceAlongSegment, out x, out y);
            SetSegment(segment);
            }

        /// <summary>
        /// Sets the GL clip planes around the eye's distance along the line, then works out the
        /// pixel rectangle of the slice band on the chart. It returns at once when re-entered, and
        /// shows no data without a line.
        /// </summary>
        private void SetClipPlanes()
            {
            if (_ThisChangedViewport)
                return;

            if (_TrackingLine == null)
                {
                glControl.NoDataToDisplay = true;
                return;
                }

            glControl.NoDataToDisplay = false;

            // Where do we put the centre of rotation
            T3DTransform tfm = LineTransform();
            // The eye point is taken into world coordinates and then into line-local coordinates,
            // so its magnitude is a distance from the local origin.
            T3DVector pt = glControl.Vector3ToWorld(glControl.Viewport.EyePoint);
            pt = tfm.Invert(pt);

            // Distance already covered within the segment that holds _AtDistance.
            double alongLength = _TrackingLine.GetDistanceAlongSegment(_AtDistance);
            // The clip planes are measured along the local line axis. The eye's distance from the
            // local origin is added to the distance already covered within the current segment.
            // For example, an eye 400 from the origin at 12.5 along the segment gives a centre of
            // 412.5, and a 15 wide slice gives planes at 405 and 420.
            double centrePoint = pt.Magnitude() + alongLength;
            // SetClipPlanes on the GL control can raise the viewport-changed event, which calls
            // back into this method. The flag makes that nested call return at once instead of
            // recursing.
            _ThisChangedViewport = true;
            // The planes straddle the centre by half the slice width each side, so only that
            // thickness of the model along the line is drawn.
            glControl.SetClipPlanes(centrePoint - _SliceWidth / 2.0, centrePoint + _SliceWidth / 2.0);
            _ThisChangedViewport = false;

            // ------ Data for pseudo-updating bounds
            // 
            ControlCoordinates startPos = (chartTunnel.Diagram as XYDiagram).DiagramToPoint
                (UnitsMgr.Convert(_AtDistance - _SliceWidth / 2, UnitType.Length), (double)(chartTunnel.Diagram as XYDiagram).AxisY.VisualRange.MaxValue);
            // The chart's diagram maps the slice ends, in display units, to pixels. The Y range
            // comes from the visible Y axis limits.
            ControlCoordinates endPos = (chartTunnel.Diagram as XYDiagram).DiagramToPoint
                (UnitsMgr.Convert(_AtDistance + _SliceWidth / 2, UnitType.Length), (double) (chartTunnel.Diagram as XYDiagram).AxisY.VisualRange.MinValue);
            // startPos is the top-left corner (left edge of the slice, top of the Y range) and
            // endPos is the bottom-right corner. Width and height are therefore positive while the
            // axes keep their usual direction. The chart Paint handler draws this rectangle.
            _LastDrawBounds = new Rectangle(startPos.Point.X, startPos.Point.Y, endPos.Point.X - startPos.Point.X, endPos.Point.Y - startPos.Point.Y);




            // Graph zoom area
            //
            chartTunnel.Refresh();
            }

        #region Event Handlers to Chart Group Controls
        /// <summary>
        /// Draws the GL view only after its Load has set up the viewport.
        /// </summary>
        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
            {
            // Painting and resizing wait for the GL control's Load, which sets up the viewport.
            if (!_FormLoaded)
                return;
            // The GL control draws its own scene.
            glControl.DoPaint();
            }

        /// <summary>
        /// The flag is set before SetupViewport, which lets later Paint and Resize calls through.
        /// </summary>
        private void evOpenGLControl1_Load(object sender, EventArgs e)
            {
            _FormLoaded = true;
            glControl.SetupViewport();
            }


        /// <summary>
        /// Resizes the GL viewport to the control and requests a repaint, but not before the GL
        /// control has loaded.
        /// </summary>
        private void evOpenGLControl1_Resize(object sender, EventArgs e)
            {
            if (!_FormLoaded)
                return;
            glControl.ResizeWindow();
            glControl.Invalidate();
            }

        /// <summary>
        /// Copies the GL view's image to the clipboard.
        /// </summary>
        private void mnuMainCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
            glControl.CopyToClipboard();
            }

        /// <summary>
        /// Opens a print preview of the GL view's bitmap through the form's printing system.
        /// </summary>
        private void mnuMainPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
            glControl.PrintPreviewBitmap(printingSystem1, this);
            }

        /// <summary>
        /// Turns the view to look straight down, then zooms to fit everything.
        /// </summary>
        private void mnuViewResetOrientation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
            glControl.SetViewPlanDown();
            glControl.ZoomAll();
            }

        /// <summary>
        /// Makes the GL view's text larger. The next handler makes it smaller.
        /// </summary>
        private void mnuTextBigger_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
            glControl.IncreaseFontSize();
            }

        private void mnuTextSmaller_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
            glControl.DecreaseFontSize();
            }

        /// <summary>
        /// Turns the view to look straight down but keeps the current zoom.
        /// </summary>
        private void mnuViewPlanView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
            {
            glControl.SetViewPlanDown();
            }

        /// <summary>
        /// Uses NewValue, the value being typed or spun, before the spin box commits it.
        /// </summary>
        private void repositoryItemSpinEdit2_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
            {
            // The spin box holds display units, which are converted to metres for _AtDistance.
            _AtDistance = UnitsMgr.ConvertExternal(Convert.ToDouble(e.NewValue), UnitType.Length);
            // The view centre moves to the new distance before SetClipPlanes measures the eye
            // position.
            SetSegment();
            _ThisChangeValue = true;
            // The slider is set while the flag is on, so its handler does not recompute the
            // distance from the rounded slider value.
            mnuTrackBar.EditValue = Convert.ToInt32(UnitsMgr.Convert(_AtDistance, UnitType.Length));
            _ThisChangeValue = false;
            // The slice is recomputed after the slider update, once the view is at the new
            // position.
            SetClipPlanes();
            PrepareScreenObjects();
            glControl.InvalidateView();
            }


        private void repositoryItemTrackBar1_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
            {
            // Code that moves the slider sets this flag first, so the slider's own change handler
            // does not convert the value back and overwrite the distance just set elsewhere.
            if (_ThisChangeValue)
                return;

            // The maximum is read from the sender's own properties, which share the Maximum set in
            // SetBaseline.
            DevExpress.XtraEditors.TrackBarControl tb = sender as DevExpress.XtraEditors.TrackBarControl;

            // The track bar position is a fraction of its Maximum, which is the line length in
            // display units, so the fraction is applied to the length in metres. For example, with
            // a 600 m line shown in metres, Maximum is 600 and a value of 150 gives 600 × 150 /
            // 600 = 150 m.
            _AtDistance = _LineLength * (Convert.ToDouble(e.NewValue) / Convert.ToDouble(tb.Properties.Maximum));

            // The same update order as the spin box: segment, then the other control under the
            // flag, then the clip planes.
            SetSegment();

            _ThisChangeValue = true;
            // The spin box gets the exact distance in display units, not a rounded slider value.
            barSpinDepth.EditValue = UnitsMgr.Convert(_AtDistance, UnitType.Length);
            _ThisChangeValue = false;
            SetClipPlanes();
            PrepareScreenObjects();
            glControl.InvalidateView();
            }



        /// <summary>
        /// Reports one view, and switches the form into translation-check mode as it does so.
        /// </summary>
        public int GetNumTranslationViews()
            {
            // This call has a side effect: it switches the form into translation-check mode before
            // it is shown.
            _TransCheck = true;
            return 1;
            }

        /// <summary>
        /// There is only one view, so the argument does not change what is shown. The form is shown
        /// modelessly.
        /// </summary>
        public void ShowTranslationView(int view)
            {
            this.Show();
            }

        private void mnuSettings_ItemClick(object sender, ItemClickEventArgs e)
            {
            // The settings dialog edits the two fields in place. The slice is redrawn only when it
            // returns true.
            if (frmTunnelViewSettings.Execute(this, ref _SliceWidth, ref _LineHalfLength))
                {
                // The new slice width takes effect through SetClipPlanes, which redraws the chart
                // band at the new width.
                SetClipPlanes();
                PrepareScreenObjects();
                glControl.InvalidateView();
                }
            }

        /// <summary>
        /// This cleans up the native resources from the GLControl.
        /// </summary>
        private void frmRowCheckView_FormClosed(object sender, FormClosedEventArgs e)
            {
            // GL resources are freed after the form has closed, once it can no longer paint.
            glControl.FreeGlResources();
            }
        #endregion

        #region Chart event handlers
        /// <summary>
        /// Draws the slice band over the chart after the chart has painted itself.
        /// </summary>
        private void chartTunnel_Paint(object sender, PaintEventArgs e)
            {
            // Rectangle.Empty means nothing is marked. It is set whenever the chart is resized,
            // zoomed or scrolled, because the stored pixel bounds no longer match the axes.
            if (!_LastDrawBounds.Equals(Rectangle.Empty))
                {
                // An alpha of 40 out of 255 gives a faint red fill that leaves the plotted lines
                // visible under the slice band.
                SolidBrush transparentBrush = new SolidBrush(Color.FromArgb(40, Color.Red));

                // Fills the band first and outlines it in solid red after, so the outline stays
                // sharp.
                e.Graphics.FillRectangle(transparentBrush, _LastDrawBounds);
                e.Graphics.DrawRectangle(Pens.Red, _LastDrawBounds);
                // The brush is created on each paint and disposed here.
                transparentBrush.Dispose();
                }
            }

        /// <summary>
        /// A left click inside the diagram moves the current position to the clicked X value.
        /// Clicks elsewhere are ignored.
        /// </summary>
        private void chartTunnel_MouseClick(object sender, MouseEventArgs e)
            {
            if (e.Button != MouseButtons.Left)
                return;
            ChartHitInfo hitChart = chartTunnel.CalcHitInfo(e.Location, true);
            if (hitChart.Diagram == null)
                return;

            // The clicked pixel becomes a diagram value. NumericalArgument is the X value in
            // display units.
            DiagramCoordinates dPos = (chartTunnel.Diagram as XYDiagram).PointToDiagram(e.Location);
            _AtDistance = UnitsMgr.ConvertExternal(dPos.NumericalArgument, UnitType.Length);
            _ThisChangeValue = true;
            // The chart argument is already in display units, so it goes straight into the spin
            // box, while _AtDistance holds the metre value.
            barSpinDepth.EditValue = dPos.NumericalArgument;
            _ThisChangeValue = false;

            // The view moves after the spin box is set, and the slider is then set to the rounded
            // display value.
            SetSegment();
            _ThisChangeValue = true;
            mnuTrackBar.EditValue = Convert.ToInt32(UnitsMgr.Convert(_AtDistance, UnitType.Length));
            _ThisChangeValue = false;
            SetClipPlanes();
            PrepareScreenObjects();
            glControl.InvalidateView();
            }

        /// <summary>
        /// Public entry point that moves the view to a distance given in line units. It follows the
        /// same steps as a chart click.
        /// </summary>
        public void SetDistance(double atDistance)
            {
            _AtDistance = atDistance;
            _ThisChangeValue = true;
            // SetDistance takes metres and converts them for the spin box.
            barSpinDepth.EditValue = UnitsMgr.Convert(atDistance, UnitType.Length);
            _ThisChangeValue = false;

            SetSegment();
            _ThisChangeValue = true;
            mnuTrackBar.EditValue = Convert.ToInt32(UnitsMgr.Convert(_AtDistance, UnitType.Length));
            _ThisChangeValue = false;
            SetClipPlanes();
            PrepareScreenObjects();
            glControl.InvalidateView();
            }

        /// <summary>
        /// Resizing the chart changes its pixel mapping, so the band is cleared.
        /// </summary>
        private void chartTunnel_Resize(object sender, EventArgs e)
            {
            ClearSelection();
            }

        private void chartTunnel_Zoom(object sender, ChartZoomEventArgs e)
            {
            ClearSelection();
            }

        private void chartTunnel_Scroll(object sender, ChartScrollEventArgs e)
            {
            ClearSelection();
            }

        /// <summary>
        /// Only forgets the band. It disappears when the chart next paints.
        /// </summary>
        private void ClearSelection()
        {
            _LastDrawBounds = Rectangle.Empty;
        }

        /// <summary>
        /// The chart's diagram as an XYDiagram, used for axis ranges and pixel conversion.
        /// </summary>
        private XYDiagram SPDiagram
            {
            get { return chartTunnel.Diagram as XYDiagram; }
            }

        /// <summary>
        /// Builds a rectangle from any two opposite corners. For example, (10,50) and (30,20) give
        /// x 10, y 20, width 20, height 30.
        /// </summary>
        private Rectangle CreateRectangle(Point corner1, Point corner2)
            {
            int x = Math.Min(corner1.X, corner2.X);
            int y = Math.Min(corner1.Y, corner2.Y);
            int w = Math.Abs(corner1.X - corner2.X);
            int h = Math.Abs(corner1.Y - corner2.Y);
            return new Rectangle(x, y, w, h);
            }

        /// <summary>
        /// Pixel bounds of the visible plot area. The minimum Y maps to a lower point on screen
        /// than the maximum, so CreateRectangle puts the corners in order.
        /// </summary>
        private Rectangle CalculateDiagramBounds()
            {
            Point r1 = SPDiagram.DiagramToPoint(SPDiagram.AxisX.VisualRange.MinValueInternal, SPDiagram.AxisY.VisualRange.MinValueInternal).Point;
            Point r2 = SPDiagram.DiagramToPoint(SPDiagram.AxisX.VisualRange.MaxValueInternal, SPDiagram.AxisY.VisualRange.MaxValueInternal).Point;
            return CreateRectangle(r1, r2);
            }

        private void chartControl1_MouseWheel(object sender, MouseEventArgs e)
            {
            // Wheel events outside the plot area, such as over the axis labels, are ignored, so
            // the chart only zooms when the pointer is over the data.
            Rectangle r = CalculateDiagramBounds();
            if (!r.Contains(e.Location))
                return;

            // The X value under the pointer, in display units, which stays fixed while zooming.
            double focalPoint = SPDiagram.PointToDiagram(e.Location).NumericalArgument;
            // A standard wheel notch has a Delta of 120, so the factor is 1.12 or 0.88 depending
            // on the user's reverse-wheel preference. A factor above 1 widens the visible range
            // (zooms out).
            double zoomFactor = AppUtils.ReverseMouseWheelZoom ? 1.0 - e.Delta / 1000.0 : 1.0 + e.Delta / 1000.0;
            // The current visible limits are read before the new ones are set.
            AxisX xAxis = SPDiagram.AxisX;
            double currentMax = (double)xAxis.VisualRange.MaxValue;
            double currentMin = (double)xAxis.VisualRange.MinValue;

            // New limits are focal + factor × (limit − focal), which keeps the value under the
            // pointer fixed on screen. For example, a range of 0 to 100 with the focal point at 50
            // and a factor of 0.88 becomes 6 to 94.
            double tBase = focalPoint * (1.0 - zoomFactor);
            // Only the visible range changes. The whole range set in PopulateChart still limits
            // it.
            xAxis.VisualRange.SetMinMaxValues(tBase + zoomFactor * currentMin, tBase + zoomFactor * currentMax);

            // The pixel bounds of the slice band are stale after the range changes, so the band is
            // dropped until the position is set again.
            ClearSelection();
            }

        /// <summary>
        /// Series 2 to 6 take their visibility from the project and their colours from the scan
        /// view object's colour constants, so the chart matches the 3D view.
        /// </summary>
        private void SetChartColorAndVisibility()
            {
            chartTunnel.Series[2].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionProfile);
            chartTunnel.Series[2].View.Color = SPTTunnelScanViewObj.PROFILE_COLOR; 
            chartTunnel.Series[3].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionDesigned);
            chartTunnel.Series[3].View.Color = SPTTunnelScanViewObj.DESIGNED_COLOR;
            chartTunnel.Series[4].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionAsDrilled);
            chartTunnel.Series[4].View.Color = SPTTunnelScanViewObj.ASDRILLED_COLOR;
            chartTunnel.Series[5].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionBlasted);
            chartTunnel.Series[5].View.Color = SPTTunnelScanViewObj.BLASTED_COLOR;
            chartTunnel.Series[6].Visible = _DataOwner.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionShotcrete);
            chartTunnel.Series[6].View.Color = SPTTunnelScanViewObj.SHOTCRETE_COLOR;
            }

        #endregion

        #region Notifications
        /// <summary>
        /// Handles three message types and ignores all others. Each branch returns after its own
        /// work.
        /// </summary>
        public void Notification(NotificationMessage anObject)
            {
            // Mouse positions from the GL view go to the status bar.
            if (anObject is NotifyMouseRealCoords)
                {
                SetCoordinates((anObject as NotifyMouseRealCoords).X, (anObject as NotifyMouseRealCoords).Y, (anObject as NotifyMouseRealCoords).Z);
                return;
                }

            if (anObject is NotifyOwnerRefreshed)
                {
                // Series colours are applied again along with visibility, because a refresh may
                // change either.
                SetChartColorAndVisibility();
                return;
                }

            if (anObject is NotifyProjectVisibilityChanged)
                {
                // Layer properties are invalidated so that views redraw with the new section
                // visibility.
                _DataOwner.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
                _DataOwner.RefreshViews();
                return;
                }
            }

        /// <summary>
        /// Setting the check box raises its CheckedChanged, which sets the toggle to the value it
        /// already has.
        /// </summary>
        private void toggleSwitch1_Toggled(object sender, EventArgs e)
            {
            // The toggle and the Shells check box mirror each other, and each handler sets the
            // other control.
            checkShells.Checked = toggleSwitch1.IsOn;
            }

        private void checkShells_CheckedChanged(object sender, EventArgs e)
            {
            toggleSwitch1.IsOn = checkShells.Checked;
            }

        #endregion

        /// <summary>
        /// Disposes the components container made in InitializeComponent, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Holds the components that take it in their constructors, such as the bar manager, dock
        /// manager, images and printing system.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem mnuMainPrint;
        private DevExpress.XtraBars.BarButtonItem mnuMainCopy;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private Galmevo.EVLibrary.EVOpenGLControl glControl;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarButtonItem mnuPopupCloseTool;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem mnuMainSelect;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuMainNullTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuTextBigger;
        private DevExpress.XtraBars.BarButtonItem mnuTextSmaller;
        /// <summary>
        /// Toolbar spin box that shows and sets the position along the line in display units.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barSpinDepth;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        /// <summary>
        /// Toolbar slider for the position. Its maximum is the line length in display units.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem mnuTrackBar;
        private Calnoza.WinForms.WinControls.RepositoryItemClickableTrackBarControl repositoryItemTrackBar1;
        private DevExpress.XtraBars.BarButtonItem mnuSettings;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private DevExpress.XtraCharts.ChartControl chartTunnel;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private Galmevo.EVLibrary.Forms.ucLayerManager ucLayerManager1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit checkBlastedFace;
        private DevExpress.XtraEditors.CheckEdit checkSectionProfile;
        private DevExpress.XtraEditors.CheckEdit checkSectionShotcrete;
        private DevExpress.XtraEditors.CheckEdit checkSectionBlasted;
        private DevExpress.XtraEditors.CheckEdit checkSectionAsDrilled;
        private DevExpress.XtraEditors.CheckEdit checkSectionDesigned;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelProfiles;
        private DevExpress.XtraEditors.ToggleSwitch toggleSwitch1;
        private DevExpress.XtraEditors.CheckEdit checkShells;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private Galmevo.SPTunnels.Forms.ucTunnelSectionMgr ucTunnelSectionMgr1;

        /// <summary>
        /// Builds the form. The chart and the GL view are stacked in a split container, with dock
        /// panels for the section manager and the layers and check boxes, and a toolbar and status
        /// bar. It also wires all event handlers. The chart's own wheel zoom and mouse scrolling
        /// are turned off, so only chartControl1_MouseWheel zooms the chart. The spin box maximum
        /// of 100 and slider maximum of 20 set here are replaced in SetBaseline when a line exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTunnelView));
            XYDiagram xyDiagram1 = new XYDiagram();
            Series series1 = new Series();
            PointSeriesLabel pointSeriesLabel1 = new PointSeriesLabel();
            ScatterLineSeriesView scatterLineSeriesView1 = new ScatterLineSeriesView();
            Series series2 = new Series();
            SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new SideBySideBarSeriesLabel();
            SideBySideBarSeriesView sideBySideBarSeriesView1 = new SideBySideBarSeriesView();
            Series series3 = new Series();
            PointSeriesLabel pointSeriesLabel2 = new PointSeriesLabel();
            ScatterLineSeriesView scatterLineSeriesView2 = new ScatterLineSeriesView();
            Series series4 = new Series();
            PointSeriesLabel pointSeriesLabel3 = new PointSeriesLabel();
            ScatterLineSeriesView scatterLineSeriesView3 = new ScatterLineSeriesView();
            Series series5 = new Series();
            PointSeriesLabel pointSeriesLabel4 = new PointSeriesLabel();
            ScatterLineSeriesView scatterLineSeriesView4 = new ScatterLineSeriesView();
            Series series6 = new Series();
            PointSeriesLabel pointSeriesLabel5 = new PointSeriesLabel();
            ScatterLineSeriesView scatterLineSeriesView5 = new ScatterLineSeriesView();
            Series series7 = new Series();
            PointSeriesLabel pointSeriesLabel6 = new PointSeriesLabel();
            ScatterLineSeriesView scatterLineSeriesView6 = new ScatterLineSeriesView();
            PointSeriesLabel pointSeriesLabel7 = new PointSeriesLabel();
            LineSeriesView lineSeriesView1 = new LineSeriesView();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.chartTunnel = new DevExpress.XtraCharts.ChartControl();
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainSelect = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barSpinDepth = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.mnuTrackBar = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTrackBar1 = new Calnoza.WinForms.WinControls.RepositoryItemClickableTrackBarControl();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelProfiles = new DevExpress.XtraEditors.LabelControl();
            this.toggleSwitch1 = new DevExpress.XtraEditors.ToggleSwitch();
            this.checkShells = new DevExpress.XtraEditors.CheckEdit();
            this.checkBlastedFace = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionProfile = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionShotcrete = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionBlasted = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionAsDrilled = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionDesigned = new DevExpress.XtraEditors.CheckEdit();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuPopupCloseTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainNullTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucTunnelSectionMgr1 = new Galmevo.SPTunnels.Forms.ucTunnelSectionMgr();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTunnel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toggleSwitch1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShells.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastedFace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionProfile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionShotcrete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionBlasted.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionAsDrilled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionDesigned.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.dockPanel2.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Horizontal = false;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.chartTunnel);
            resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.glControl);
            resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
            // 
            // chartTunnel
            // 
            this.chartTunnel.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.False;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.EnableAxisXScrolling = true;
            xyDiagram1.EnableAxisXZooming = true;
            xyDiagram1.ScrollingOptions.UseMouse = false;
            xyDiagram1.ZoomingOptions.UseMouseWheel = false;
            this.chartTunnel.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartTunnel, "chartTunnel");
            this.chartTunnel.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartTunnel.Name = "chartTunnel";
            this.chartTunnel.RuntimeHitTesting = true;
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Label = pointSeriesLabel1;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series1, "series1");
            scatterLineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series1.View = scatterLineSeriesView1;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            sideBySideBarSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.Label = sideBySideBarSeriesLabel1;
            series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series2, "series2");
            sideBySideBarSeriesView1.BarWidth = 0.1D;
            series2.View = sideBySideBarSeriesView1;
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series3.Label = pointSeriesLabel2;
            resources.ApplyResources(series3, "series3");
            series3.View = scatterLineSeriesView2;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series4.Label = pointSeriesLabel3;
            resources.ApplyResources(series4, "series4");
            series4.View = scatterLineSeriesView3;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel4.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series5.Label = pointSeriesLabel4;
            resources.ApplyResources(series5, "series5");
            series5.View = scatterLineSeriesView4;
            series6.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel5.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series6.Label = pointSeriesLabel5;
            resources.ApplyResources(series6, "series6");
            series6.View = scatterLineSeriesView5;
            series7.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel6.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series7.Label = pointSeriesLabel6;
            resources.ApplyResources(series7, "series7");
            series7.View = scatterLineSeriesView6;
            this.chartTunnel.SeriesSerializable = new Series[] {
        series1,
        series2,
        series3,
        series4,
        series5,
        series6,
        series7};
            pointSeriesLabel7.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartTunnel.SeriesTemplate.Label = pointSeriesLabel7;
            this.chartTunnel.SeriesTemplate.View = lineSeriesView1;
            this.chartTunnel.Scroll += new ChartScrollEventHandler(this.chartTunnel_Scroll);
            this.chartTunnel.Zoom += new ChartZoomEventHandler(this.chartTunnel_Zoom);
            this.chartTunnel.Paint += new PaintEventHandler(this.chartTunnel_Paint);
            this.chartTunnel.MouseClick += new MouseEventHandler(this.chartTunnel_MouseClick);
            this.chartTunnel.Resize += new EventHandler(this.chartTunnel_Resize);
            // 
            // glControl
            // 
            this.glControl.AllowTabSelected = false;
            this.glControl.BackColor = System.Drawing.Color.Black;
            this.glControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.glControl, "glControl");
            this.glControl.GridMode = Galmevo.EVLibrary.EVGridMode.Simple;
            this.glControl.Name = "glControl";
            this.glControl.Perspective = false;
            this.barManager1.SetPopupContextMenu(this.glControl, this.popupMenuTools);
            this.glControl.ShowAxes = true;
            this.glControl.ViewCursor = System.Windows.Forms.Cursors.Default;
            this.glControl.VSync = false;
            this.glControl.Load += new EventHandler(this.evOpenGLControl1_Load);
            this.glControl.Paint += new PaintEventHandler(this.evOpenGLControl1_Paint);
            this.glControl.Resize += new EventHandler(this.evOpenGLControl1_Resize);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
        this.bar1,
        this.bar3});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
        ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
        ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1")))});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
        this.mnuMainPrint,
        this.mnuMainCopy,
        this.mnuZoomAllTool,
        this.barStaticItem1,
        this.mnuPopupCloseTool,
        this.mnuMainSelect,
        this.mnuZoomInTool,
        this.mnuZoomOutTool,
        this.mnuViewResetOrientation,
        this.mnuUndoZoomTool,
        this.mnuMainNullTool,
        this.mnuPanTool,
        this.mnuViewPlanView,
        this.mnuZoomTool,
        this.mnuTextBigger,
        this.mnuTextSmaller,
        this.barSpinDepth,
        this.mnuTrackBar,
        this.mnuSettings,
        this.mnuMeasureTool});
            this.barManager1.MaxItemId = 39;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
        this.repositoryItemSpinEdit2,
        this.repositoryItemTrackBar1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuMainPrint),
            new LinkPersistInfo(this.mnuMainCopy),
            new LinkPersistInfo(this.mnuMainSelect, true),
            new LinkPersistInfo(this.mnuZoomTool),
            new LinkPersistInfo(this.mnuZoomInTool),
            new LinkPersistInfo(this.mnuZoomOutTool),
            new LinkPersistInfo(this.mnuUndoZoomTool),
            new LinkPersistInfo(this.mnuPanTool),
            new LinkPersistInfo(this.mnuZoomAllTool),
            new LinkPersistInfo(this.mnuTextBigger, true),
            new LinkPersistInfo(this.mnuTextSmaller),
            new LinkPersistInfo(this.mnuMeasureTool),
            new LinkPersistInfo(this.mnuSettings, true),
            new LinkPersistInfo(this.barSpinDepth),
            new LinkPersistInfo(this.mnuTrackBar, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageOptions.DisabledImageIndex = 5;
            this.mnuMainPrint.ImageOptions.ImageIndex = 4;
            this.mnuMainPrint.Name = "mnuMainPrint";
            this.mnuMainPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainPrint_ItemClick);
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageOptions.DisabledImageIndex = 15;
            this.mnuMainCopy.ImageOptions.ImageIndex = 14;
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick);
            // 
            // mnuMainSelect
            // 
            this.mnuMainSelect.AllowAllUp = true;
            this.mnuMainSelect.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuMainSelect, "mnuMainSelect");
            this.mnuMainSelect.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainSelect.GroupIndex = 2;
            this.mnuMainSelect.Id = 20;
            this.mnuMainSelect.ImageOptions.ImageIndex = 13;
            this.mnuMainSelect.Name = "mnuMainSelect";
            // 
            // mnuZoomTool
            // 
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomTool.Id = 30;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 28;
            this.mnuZoomTool.ImageOptions.ImageIndex = 27;
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomInTool.Id = 21;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 19;
            this.mnuZoomInTool.ImageOptions.ImageIndex = 18;
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomOutTool.Id = 22;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 17;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = 16;
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuUndoZoomTool.Id = 24;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 38;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = 37;
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuPanTool.Id = 27;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 22;
            this.mnuPanTool.ImageOptions.ImageIndex = 21;
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomAllTool.Id = 2;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = 6;
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnuTextBigger
            // 
            resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
            this.mnuTextBigger.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextBigger.Id = 32;
            this.mnuTextBigger.ImageOptions.ImageIndex = 29;
            this.mnuTextBigger.Name = "mnuTextBigger";
            this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
            // 
            // mnuTextSmaller
            // 
            resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
            this.mnuTextSmaller.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextSmaller.Id = 33;
            this.mnuTextSmaller.ImageOptions.ImageIndex = 30;
            this.mnuTextSmaller.Name = "mnuTextSmaller";
            this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
            // 
            // mnuMeasureTool
            // 
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMeasureTool.Id = 37;
            this.mnuMeasureTool.ImageOptions.DisabledImageIndex = 33;
            this.mnuMeasureTool.ImageOptions.ImageIndex = 34;
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuSettings
            // 
            resources.ApplyResources(this.mnuSettings, "mnuSettings");
            this.mnuSettings.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuSettings.Id = 36;
            this.mnuSettings.ImageOptions.DisabledImageIndex = 31;
            this.mnuSettings.ImageOptions.ImageIndex = 32;
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSettings_ItemClick);
            // 
            // barSpinDepth
            // 
            resources.ApplyResources(this.barSpinDepth, "barSpinDepth");
            this.barSpinDepth.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.barSpinDepth.Edit = this.repositoryItemSpinEdit2;
            this.barSpinDepth.EditValue = 0;
            this.barSpinDepth.Id = 34;
            this.barSpinDepth.Name = "barSpinDepth";
            this.barSpinDepth.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.barSpinDepth.Tag = "DEPTH";
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.DisplayFormat.FormatString = "f1";
            this.repositoryItemSpinEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit2.EditFormat.FormatString = "f1";
            this.repositoryItemSpinEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit2.Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            this.repositoryItemSpinEdit2.Tag = "DEPTH";
            this.repositoryItemSpinEdit2.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemSpinEdit2_EditValueChanging);
            // 
            // mnuTrackBar
            // 
            resources.ApplyResources(this.mnuTrackBar, "mnuTrackBar");
            this.mnuTrackBar.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTrackBar.Edit = this.repositoryItemTrackBar1;
            this.mnuTrackBar.Id = 35;
            this.mnuTrackBar.Name = "mnuTrackBar";
            this.mnuTrackBar.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemTrackBar1
            // 
            this.repositoryItemTrackBar1.LargeChange = 50;
            this.repositoryItemTrackBar1.Maximum = 20;
            this.repositoryItemTrackBar1.Name = "repositoryItemTrackBar1";
            this.repositoryItemTrackBar1.SmallChange = 5;
            this.repositoryItemTrackBar1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemTrackBar1_EditValueChanging);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new LinkPersistInfo(this.barStaticItem1)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.barStaticItem1.Id = 10;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // dockManager1
            // 
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
        this.dockPanel1,
        this.dockPanel2});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
        "DevExpress.XtraBars.BarDockControl",
        "DevExpress.XtraBars.StandaloneBarDockControl",
        "System.Windows.Forms.StatusBar",
        "System.Windows.Forms.MenuStrip",
        "System.Windows.Forms.StatusStrip",
        "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
        "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("e9dfa189-dd78-4039-b55d-b432472757e0");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(231, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.ucLayerManager1);
            this.dockPanel1_Container.Controls.Add(this.groupControl1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // ucLayerManager1
            // 
            this.ucLayerManager1.DataOwner = null;
            resources.ApplyResources(this.ucLayerManager1, "ucLayerManager1");
            this.ucLayerManager1.Name = "ucLayerManager1";
            this.ucLayerManager1.ToolManager = null;
            this.ucLayerManager1.UniqueID = "LAYER_MANAGER";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelProfiles);
            this.groupControl1.Controls.Add(this.toggleSwitch1);
            this.groupControl1.Controls.Add(this.checkShells);
            this.groupControl1.Controls.Add(this.checkBlastedFace);
            this.groupControl1.Controls.Add(this.checkSectionProfile);
            this.groupControl1.Controls.Add(this.checkSectionShotcrete);
            this.groupControl1.Controls.Add(this.checkSectionBlasted);
            this.groupControl1.Controls.Add(this.checkSectionAsDrilled);
            this.groupControl1.Controls.Add(this.checkSectionDesigned);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelProfiles
            // 
            this.labelProfiles.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelProfiles, "labelProfiles");
            this.labelProfiles.Name = "labelProfiles";
            // 
            // toggleSwitch1
            // 
            resources.ApplyResources(this.toggleSwitch1, "toggleSwitch1");
            this.toggleSwitch1.MenuManager = this.barManager1;
            this.toggleSwitch1.Name = "toggleSwitch1";
            this.toggleSwitch1.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("toggleSwitch1.Properties.GlyphAlignment")));
            this.toggleSwitch1.Properties.OffText = resources.GetString("toggleSwitch1.Properties.OffText");
            this.toggleSwitch1.Properties.OnText = resources.GetString("toggleSwitch1.Properties.OnText");
            this.toggleSwitch1.Toggled += new EventHandler(this.toggleSwitch1_Toggled);
            // 
            // checkShells
            // 
            resources.ApplyResources(this.checkShells, "checkShells");
            this.checkShells.MenuManager = this.barManager1;
            this.checkShells.Name = "checkShells";
            this.checkShells.Properties.Caption = resources.GetString("checkShells.Properties.Caption");
            this.checkShells.CheckedChanged += new EventHandler(this.checkShells_CheckedChanged);
            // 
            // checkBlastedFace
            // 
            resources.ApplyResources(this.checkBlastedFace, "checkBlastedFace");
            this.checkBlastedFace.MenuManager = this.barManager1;
            this.checkBlastedFace.Name = "checkBlastedFace";
            this.checkBlastedFace.Properties.Caption = resources.GetString("checkBlastedFace.Properties.Caption");
            // 
            // checkSectionProfile
            // 
            resources.ApplyResources(this.checkSectionProfile, "checkSectionProfile");
            this.checkSectionProfile.MenuManager = this.barManager1;
            this.checkSectionProfile.Name = "checkSectionProfile";
            this.checkSectionProfile.Properties.Caption = resources.GetString("checkSectionProfile.Properties.Caption");
            // 
            // checkSectionShotcrete
            // 
            resources.ApplyResources(this.checkSectionShotcrete, "checkSectionShotcrete");
            this.checkSectionShotcrete.MenuManager = this.barManager1;
            this.checkSectionShotcrete.Name = "checkSectionShotcrete";
            this.checkSectionShotcrete.Properties.Caption = resources.GetString("checkSectionShotcrete.Properties.Caption");
            // 
            // checkSectionBlasted
            // 
            resources.ApplyResources(this.checkSectionBlasted, "checkSectionBlasted");
            this.checkSectionBlasted.MenuManager = this.barManager1;
            this.checkSectionBlasted.Name = "checkSectionBlasted";
            this.checkSectionBlasted.Properties.Caption = resources.GetString("checkSectionBlasted.Properties.Caption");
            // 
            // checkSectionAsDrilled
            // 
            resources.ApplyResources(this.checkSectionAsDrilled, "checkSectionAsDrilled");
            this.checkSectionAsDrilled.MenuManager = this.barManager1;
            this.checkSectionAsDrilled.Name = "checkSectionAsDrilled";
            this.checkSectionAsDrilled.Properties.Caption = resources.GetString("checkSectionAsDrilled.Properties.Caption");
            // 
            // checkSectionDesigned
            // 
            resources.ApplyResources(this.checkSectionDesigned, "checkSectionDesigned");
            this.checkSectionDesigned.MenuManager = this.barManager1;
            this.checkSectionDesigned.Name = "checkSectionDesigned";
            this.checkSectionDesigned.Properties.Caption = resources.GetString("checkSectionDesigned.Properties.Caption");
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_RotateNorth.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_RotateNorth_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_Print_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "aqua.bmp");
            this.imageCollection1.Images.SetKeyName(9, "blue.bmp");
            this.imageCollection1.Images.SetKeyName(10, "lime.bmp");
            this.imageCollection1.Images.SetKeyName(11, "red.bmp");
            this.imageCollection1.Images.SetKeyName(12, "yellow.bmp");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_icons_pointer.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_Paste.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_Paste_disabled.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(20, "Camera-32.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_Hand_disabled.png");
            this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(26, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(27, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(28, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(29, "OR2746_Icons_Textbigger.png");
            this.imageCollection1.Images.SetKeyName(30, "OR2746_Icons_Textsmaller.png");
            this.imageCollection1.Images.SetKeyName(31, "OR2746_Icons_Preferences_disabled.png");
            this.imageCollection1.Images.SetKeyName(32, "OR2746_Icons_Preferences.png");
            this.imageCollection1.Images.SetKeyName(33, "OR2746_icons_Measure_disabled.png");
            this.imageCollection1.Images.SetKeyName(34, "OR2746_icons_Measure.png");
            this.imageCollection1.Images.SetKeyName(35, "view-refresh-7.png");
            this.imageCollection1.Images.SetKeyName(36, "view-refresh-3.png");
            this.imageCollection1.Images.SetKeyName(37, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(38, "OR2746_icons_ZoomLast_disabled.png");
            // 
            // mnuPopupCloseTool
            // 
            resources.ApplyResources(this.mnuPopupCloseTool, "mnuPopupCloseTool");
            this.mnuPopupCloseTool.Id = 15;
            this.mnuPopupCloseTool.Name = "mnuPopupCloseTool";
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.Id = 23;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            // 
            // mnuMainNullTool
            // 
            resources.ApplyResources(this.mnuMainNullTool, "mnuMainNullTool");
            this.mnuMainNullTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainNullTool.Id = 25;
            this.mnuMainNullTool.Name = "mnuMainNullTool";
            // 
            // mnuViewPlanView
            // 
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuViewPlanView.Id = 28;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel2.ID = new System.Guid("298853cb-1107-4d9f-978c-3d3d9e17f5f5");
            resources.ApplyResources(this.dockPanel2, "dockPanel2");
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.OriginalSize = new System.Drawing.Size(200, 200);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.ucTunnelSectionMgr1);
            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // ucTunnelSectionMgr1
            // 
            resources.ApplyResources(this.ucTunnelSectionMgr1, "ucTunnelSectionMgr1");
            this.ucTunnelSectionMgr1.Name = "ucTunnelSectionMgr1";
            // 
            // frmTunnelView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.dockPanel2);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimizeBox = false;
            this.Name = "frmTunnelView";
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.frmRowCheckView_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.frmRowCheckView_FormClosed);
            this.Load += new EventHandler(this.frmRowCheckView_Load);
            this.Shown += new EventHandler(this.frmRowCheckView_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTunnel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toggleSwitch1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShells.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastedFace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionProfile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionShotcrete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionBlasted.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionAsDrilled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionDesigned.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.dockPanel2.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Explicit interface implementation to avoid public methods.
        void IFormTranslationCheck.Hide()
            {
            // Hides the form through the base Form.
            base.Hide();
            }

        /// <summary>
        /// Closes through the base Form, which raises FormClosing. In translation mode that handler
        /// returns at once.
        /// </summary>
        void IFormTranslationCheck.Close()
            {
            base.Close();
            }

        /// <summary>
        /// Reads and writes the form's own screen location.
        /// </summary>
        Point IFormTranslationCheck.Location
            {
            get { return Location; }
            set { Location = value; }
            }
    }
}
