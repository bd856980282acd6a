/*
 * Shows a blast's production holes in an orthographic GL view, with the regions each hole breaks
 * on the front row levels. A grid lists each hole's volume against minimum and maximum targets
 * taken from the design defaults. Setting Blast, or calling Update, builds a
 * FrontRowBurdenCalculator from the chosen hole track, publishes its results into the list bound
 * to the grid and refills the level combo. RedrawScreen then rebuilds clone entities in a private
 * entity owner that the GL control draws. The form observes notifications and hides instead of
 * closing on a user close, so it lives on between showings until ForceClose. Printing goes through
 * the print tool added in SetAllTools, which draws holes by hand.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Calnoza.Utils;
using Calnoza.WinForms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Cosmos.Products.Contracts;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Tools;
using QuateLio;
using Galmevo.WinForms;
using SHOTPlus.Services;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// As a data view, the form sends painting to glControl but always keeps its own entity owner.
    /// As an observer, it redraws on selection changes.
    /// </summary>
    public class frmFrontRowBurdenView : DevExpress.XtraEditors.XtraForm, IFloatingWindow, INotifyObserver, Calnoza.WinForms.IFormTranslationCheck, IDataView
    {
        /// <summary>
        /// The identity reported through the UniqueID property. The setter can replace it.
        /// </summary>
        private string _UniqueID = "FRONT_ROW_BURDEN_VIEW";
        private SPBlast _Blast;
        /// <summary>
        /// Rebuilt from scratch by SetBlast and Update. Every level, region, colour and volume on
        /// screen and in the grid comes from this instance.
        /// </summary>
        private FrontRowBurdenCalculator _BurdenCalc;
        /// <summary>
        /// Readonly, so the list the grid is bound to is never replaced. Its order follows the
        /// calculator's ordered hole list, which gridView1_RowStyle relies on when it maps a grid
        /// row back to an index.
        /// </summary>
        private readonly List<FrontRowBurdenResult> _Results = new List<FrontRowBurdenResult>();
        public EVOpenGLControl _ParentWindow;
        /// <summary>
        /// True until SetupViewport first sets the ortho scale from the hole extents. After that,
        /// resets keep the user's zoom.
        /// </summary>
        private bool _FirstScale = true;
        private bool _FormLoaded;
        /// <summary>
        /// Set only by ForceClose. While it is set, FormClosing lets even a user close go through
        /// and unregisters the observers.
        /// </summary>
        private bool _ForcedClose;
        /// <summary>
        /// The hole track choice. It decides which layers PrepareScreenObjects shows and whether
        /// PrintRenderHole draws the design line or the actual track with charges.
        /// </summary>
        private HoleTrackSelection _HoleTrackSelection = HoleTrackSelection.BestAvailable;
        private bool _TransCheck;
        /// <summary>
        /// Restores and saves the form's position and size. It is made in the constructor and saved
        /// on every close, including the hide after a user close.
        /// </summary>
        private readonly UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Holds the clone holes, contours and region polygons that PrepareScreenObjects builds. It
        /// is cleared and refilled on every redraw.
        /// </summary>
        private readonly FrontRowBurdenViewEntityOwner _DataOwner = new FrontRowBurdenViewEntityOwner(true);
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private BarButtonItem mnuMainPrint;
        private BarButtonItem mnuMainCopy;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.Bar barStatus;
        private EVOpenGLControl glControl;
        private BarButtonItem mnuZoomInTool;
        private BarButtonItem mnuZoomOutTool;
        private BarButtonItem mnuZoomAllTool;
        private BarButtonItem mnuZoomTool;
        private BarButtonItem mnu3DRotateTool;
        private BarButtonItem mnuUndoZoomTool;
        private BarButtonItem mnuTextBigger;
        private BarButtonItem mnuTextSmaller;
        private PopupMenu popupMenuTools;
        private BarButtonItem mnuSelectTool;
        private BarButtonItem mnuPanTool;
        private BarButtonItem mnuViewPlanView;
        private BarButtonItem mnuViewResetOrientation;
        private BarStaticItem barStaticItem;
        private BarButtonItem mnuMeasureTool;
        private PrintingSystem printingSystem1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private RadioGroup radioGroupHoleTrack;
        /// <summary>
        /// Not readonly, because the ToolManager property can replace it. Load wires whatever
        /// instance is here at that time.
        /// </summary>
        private ToolManager _ToolManager = new ToolManager(); //ToolManager
        private BarButtonItem mnuRotateViewsTool;
        private ComboBoxEdit comboLevels;
        private CheckEdit checkShowSingleLevel;
        private LabelControl labelTotalOverVol;
        private LabelControl labelControl4;
        private LabelControl labelTotalUnderVol;
        private LabelControl labelControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColHoleId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColVolume;
        private LabelControl labelDefaultMaxVolume;
        private LabelControl labelControl3;
        private LabelControl labelDefaultMinVolume;
        private LabelControl labelControl6;
        private LabelControl labelDefaultBenchHeight;
        private LabelControl labelControl5;

        /// <summary>
        /// Only production holes take part in the calculation, extents and display.
        /// </summary>
        private IEnumerable<SPHole> SourceHoles
        {
            // Each use enumerates the blast again, so callers always see the current holes. _Blast
            // must be set first.
            get { return _Blast.Holes().OfType<SPHole>().Where(x => x.HoleType == 0); }
        }

        private enum HoleTrackSelection
        {
            Design,
            BestAvailable
        }

        public frmFrontRowBurdenView()
        {
            InitializeComponent();
            // Only the controls and the prefs manager are made here. Nothing is calculated or
            // drawn until Blast is assigned and the form is shown.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// This view contains an OpenGLControl that gives it's painting capabilities
        /// </summary>
        [Browsable(false)] public IDataView Viewer => glControl;

        /// <summary>
        /// Every assignment rebuilds through SetBlast, even when the same blast is assigned again.
        /// </summary>
        [Browsable(false)]
        public SPBlast Blast
        {
            get => _Blast;
            set => SetBlast(value);
        }

        private void frmFrontRowView_Load(object sender, EventArgs e)
        {
            // _TransCheck is set by GetNumTranslationViews. A form shown only for a translation
            // check skips prefs, observers and GL setup.
            if (_TransCheck) return;

            // Position and size are restored from the saved prefs before the form first appears.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            UIEditControlsMgr.SetUIEditors(this);

            //Special Code for handling tools in this type of Form.
            NotificationMgr.RegisterObserver(this);
            // The tool manager must be wired to the GL control, the entity owner and the bar
            // manager before SetAllTools adds tools on Shown.
            glControl.ToolManager = _ToolManager;
            _ToolManager.EntityOwner = _DataOwner;
            _ToolManager._ParentForm = this;
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;
            _DataOwner.AttachView(glControl);
            // Orthographic projection. The OrthoScale of 1 is a placeholder until SetupViewport
            // sizes the view to the holes.
            glControl.Perspective = false; //Orthagonal View
            glControl.Zoomable = ZoomMode.Full;
            glControl.AfterRender += AfterRender;
            glControl.Origin = new T3DVector(0, 0, 0);
            // The view starts looking straight down. SetupViewport later turns it to the elevation
            // slice direction.
            glControl.SetViewPlanDown();
            glControl.Viewport.OrthoScale = 1;
            glControl.SetupViewport();
            glControl.DataOwner = _DataOwner;
            // The background follows the user preference. Notification updates it again when
            // preferences change.
            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

            // The grid is bound to the same list that PublishResults clears and refills, so it
            // only needs RefreshDataSource.
            gridControl1.DataSource = _Results;
        }

        private void frmFrontRowView_Shown(object sender, EventArgs e)
        {
            if (_TransCheck) return;

            AnalyticsService.Instance.TrackFormView(this);

            // Tools are added once, on first show. Load and Shown come only once per form, because
            // a user close hides rather than disposes.
            SetAllTools();
            // These repeat what SetBlast did, now that the GL control has loaded. With no blast
            // yet, SetupViewport does nothing and RedrawScreen leaves the owner empty.
            SetControls();
            SetupViewport();
            RedrawScreen();
            UpdateEnableState();
        }

        private void frmRowView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck) return;

            // Prefs are saved on every close, including a user close that only hides the form.
            _UIPrefs.Save();

            // A user close only hides the form so it can be shown again. Observers are
            // unregistered only on a forced or non-user close, so a hidden form still receives
            // notifications.
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                //Prevent the form from actually closing
                e.Cancel = true;

                if (_ToolManager != null)
                    _ToolManager.CloseAllTools();

                // Tools were closed first, so no tool stays active on the hidden view.
                Hide(); //Hide it
                // After the hide, focus is handed back to the owning window.
                Owner.Focus();
            }
            else
            {
                NotificationMgr.UnRegisterObserver(this);
                NotificationMgr.UnRegisterObserver(_ToolManager);
            }
        }

        private void frmFrontRowView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // GL resources are released once the form has really closed. A hidden form keeps them.
            glControl.FreeGlResources();
        }

        private void SetBlast(SPBlast blast)
        {
            // The blast is stored first, because SourceHoles, and so the calculator built next,
            // read _Blast.
            _Blast = blast;
            // Index 1 is BestAvailable in the HoleTrackSelection order, so the radio items must
            // stay in the same order as the enum.
            _BurdenCalc = new FrontRowBurdenCalculator(_Blast, radioGroupHoleTrack.SelectedIndex == 1, SourceHoles);
            PublishResults();
            // Setting the radio index raises radioGroupHoleTrack_SelectedIndexChanged when the
            // value differs, which runs Update and rebuilds the calculator once more.
            SetControls();
            // Old levels are cleared so that a new blast never lists the previous blast's levels.
            comboLevels.Properties.Items.Clear();
            foreach (var level in _BurdenCalc.Levels.OrderByDescending(x => x.Elevation))
            {
                // Each combo item is the level object itself.
                comboLevels.Properties.Items.Add(level);
            }

            // Selects the highest level. Setting the index raises SelectedIndexChanged, which
            // redraws once before the redraw below.
            comboLevels.SelectedIndex = 0;
            SetControls();
            SetupViewport();
            RedrawScreen();
            UpdateEnableState();
        }

        private void PublishResults()
        {
            // Only the first hole-default set feeds the targets and the labels, so the blast needs
            // at least one.
            var defaults = _Blast.SPDesignData.HoleDefaults[0];
            // The ?? applies to the whole product, because a null factor makes the nullable
            // product null. Any missing default therefore shows 0.
            var defaultMinVol = defaults.MinBurden * defaults.Spacing * defaults.BenchHeight ?? 0;
            var defaultMaxVol = defaults.MaxBurden * defaults.Spacing * defaults.BenchHeight ?? 0;

            // The F0 format rounds the volumes to whole units, and F1 shows the bench height with
            // one decimal.
            labelDefaultMinVolume.Text = UnitsMgr.DisplayStrWithUnits(defaultMinVol, UnitType.Volume, "F0");
            labelDefaultMaxVolume.Text = UnitsMgr.DisplayStrWithUnits(defaultMaxVol, UnitType.Volume, "F0");
            labelDefaultBenchHeight.Text = UnitsMgr.DisplayStrWithUnits(defaults.BenchHeight, UnitType.Depth, "F1");

            _Results.Clear();
            // Rows are added in the calculator's order, which fixes the grid order and the index
            // gridView1_RowStyle uses.
            foreach (var hole in _BurdenCalc.OrderedHoleList)
            {
                // The targets use each hole's own design bench height, not the default bench
                // height shown in the labels above.
                var minVolume = defaults.MinBurden * defaults.Spacing * hole.DesignBenchHeight ?? 0;
                var maxVolume = defaults.MaxBurden * defaults.Spacing * hole.DesignBenchHeight ?? 0;

                if (_BurdenCalc.IsEndHole(hole))
                {
                    // End holes get half the min and max targets. For example, min burden 3,
                    // spacing 4 and bench height 10 give a min of 120, or 60 for an end hole.
                    minVolume *= 0.5;
                    maxVolume *= 0.5;
                }

                // A hole without a design bench height stores 0 here. Its targets are then 0 too,
                // so any positive volume counts as over.
                _Results.Add(new FrontRowBurdenResult
                {
                    HoleID = hole.HoleID,
                    BenchHeight = hole.DesignBenchHeight ?? 0,
                    Volume = _BurdenCalc.GetVolume(hole),
                    MinVolume = minVolume,
                    MaxVolume = maxVolume
                });
            }

            gridControl1.RefreshDataSource();

            var totalUnderBurden = 0.0;
            var totalOverBurden = 0.0;

            // The totals add each hole's full volume, not its shortfall or excess. A hole at 80
            // against a min of 120 adds 80 to the under total.
            foreach (var result in _Results)
            {
                if (result.Volume < result.MinVolume)
                    totalUnderBurden += result.Volume;

                if (result.Volume > result.MaxVolume)
                    totalOverBurden += result.Volume;
            }

            // The totals are shown in whole volume units, with the unit appended by UnitsMgr.
            labelTotalUnderVol.Text = UnitsMgr.DisplayStrWithUnits(totalUnderBurden, UnitType.Volume, "F0");
            labelTotalOverVol.Text = UnitsMgr.DisplayStrWithUnits(totalOverBurden, UnitType.Volume, "F0");
        }

        private void SetControls()
        {
            // The cast works because the enum values 0 and 1 match the radio item positions.
            radioGroupHoleTrack.SelectedIndex = (int) _HoleTrackSelection;
        }

        /// <summary>
        /// The reverse of SetControls. The radio handler calls it first, so the new choice is in
        /// _HoleTrackSelection before Update rebuilds.
        /// </summary>
        private void GetControls()
        {
            _HoleTrackSelection = (HoleTrackSelection) radioGroupHoleTrack.SelectedIndex;
        }

        private void UpdateEnableState()
        {
        }

        private void RedrawScreen()
        {
            // Entities are rebuilt first, then the layers are invalidated and the views refreshed,
            // so the GL control draws the new set.
            PrepareScreenObjects();

            _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _DataOwner.RefreshViews(false); //No Invalidate required
        }

        /// <summary>
        /// Prepare the glControl with a version of the model that did not affect the origianl model.
        /// </summary>
        private void PrepareScreenObjects()
        {
            // Entities are rebuilt from scratch on every redraw, so nothing accumulates across
            // level or selection changes.
            _DataOwner.ClearEntities();

            // With no blast, the owner stays empty because it was cleared just above.
            if (_Blast == null) return;

            // The design layers are shown only when Design is chosen; otherwise the best-available
            // layers are shown.
            _DataOwner.SetVisibilities(_HoleTrackSelection == HoleTrackSelection.Design);

            if (_Blast == null
                || SourceHoles.Count() == 0
                || !(_Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.FrontLine) is SPSurfaceClass))
            {
                // A blast with no production holes or no front line surface shows the no-data
                // state and adds no holes.
                glControl.NoDataToDisplay = true;
                return;
            }
            else
            {
                glControl.NoDataToDisplay = false;
            }

            foreach (var hole in SourceHoles)
            {
                // Clones are drawn so that moving them to this view's layer does not alter the
                // blast's own holes.
                var hc = (SPHole)hole.Clone();
                hc.Layer = null;
                hc.Layer = _DataOwner.LayerManager.LayerByID(FrontRowBurdenViewEntityOwner.LAYER_HOLETRACK_DATA);
                _DataOwner.AddEntity(hc);
            }

            // Level display is used unless exactly one hole is selected. With a single selected
            // hole, its regions on every level are shown instead, whatever the combo or check box
            // say.
            if (Blast.Selected().OfType<SPHole>().Count() != 1 && comboLevels.SelectedIndex != -1)
            {
                if (checkShowSingleLevel.Checked)
                {
                    // The combo is filled highest elevation first, so combo index i maps to
                    // Levels[Count - 1 - i]. This only holds while Levels is kept in ascending
                    // elevation order. With 4 levels, combo index 0 is Levels[3].
                    var selectedLevel = _BurdenCalc.Levels[_BurdenCalc.Levels.Count - 1 - comboLevels.SelectedIndex];
                    DisplaySingleLevel(selectedLevel);
                }
                else
                {
                    // Draws the chosen level and every level below it. With 4 levels and combo
                    // index 1, this draws Levels[2], Levels[1] and Levels[0], skipping the top
                    // level.
                    for (var i = comboLevels.SelectedIndex; i < _BurdenCalc.Levels.Count; i++)
                    {
                        DisplaySingleLevel(_BurdenCalc.Levels[_BurdenCalc.Levels.Count - 1 - i]);
                    }
                }
            }
            else
            {
                // This branch also runs when the combo has no selection. Then no selected hole
                // means nothing is drawn, and two or more selected holes show only the first one's
                // regions.
                var selectedHole = Blast.Selected().OfType<SPHole>().FirstOrDefault();
                if (selectedHole != null)
                {
                    foreach (var level in _BurdenCalc.Levels)
                    {
                        // A level without a region for this hole returns null and adds nothing.
                        var region = level.GetRegion(selectedHole);

                        if (region != null)
                        {
                            // Each region becomes a closed polygon on the regions layer, coloured
                            // by the calculator for that hole and level.
                            var pl = new PolylineClass(PolylineClassType.Polygon,
                                _DataOwner.LayerManager.LayerByID(FrontRowBurdenViewEntityOwner.LAYER_REGIONS), region);
                            pl.DrawingColor = _BurdenCalc.GetColor(selectedHole, level);
                            _DataOwner.AddEntity(pl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the level's front face contour, then one coloured region for each hole that has a
        /// region on that level.
        /// </summary>
        private void DisplaySingleLevel(FrontRowBurdenLevel level)
        {
            var contourPl = new PolylineClass(PolylineClassType.Polyline,
                _DataOwner.LayerManager.LayerByID(FrontRowBurdenViewEntityOwner.LAYER_FRONT_FACE), level.Contour);
            _DataOwner.AddEntity(contourPl);
            // Holes are taken in the calculator's order, the same order as the grid rows.
            foreach (var hole in _BurdenCalc.OrderedHoleList)
            {
                // Holes without a region on this level are skipped.
                var region = _BurdenCalc.GetRegion(hole, level);

                if (region != null)
                {
                    var pl = new PolylineClass(PolylineClassType.Polygon,
                        _DataOwner.LayerManager.LayerByID(FrontRowBurdenViewEntityOwner.LAYER_REGIONS), region);
                    pl.DrawingColor = _BurdenCalc.GetColor(hole, level);
                    _DataOwner.AddEntity(pl);
                }
            }
        }

        /// <summary>
        /// Determine the world coords and scale required to show all objects on the screen.
        /// </summary>
        private void SetupViewport()
        {
            // Needs at least two holes, because the extents and the plane fit below are not
            // meaningful for a single point.
            if (_Blast != null && SourceHoles.Count() > 1)
            {
                //Set the centre based on the extents of the spatial objects
                var ext = new T3DRectPrism();
                // The extents cover both collars and toes, so the full length of every hole is in
                // view.
                foreach (var hole in SourceHoles)
                {
                    ext.Include(hole.Coords);
                    ext.Include(hole.ToePt);
                }

                var cent = ext.Centre();

                // The eye distance and the ortho clip planes are fixed: the eye sits 5000 from the
                // centre, and only depths between 1 and 9999 from the eye are drawn.
                glControl.Viewport.EyeDistance = 5000;
                glControl.Viewport.NearClipOrtho = 1;
                glControl.Viewport.FarClipOrtho = 9999;

                glControl.Viewport.WorldCentre = cent;

                glControl.Viewport.WorldOrigin = glControl.Viewport.WorldOrigin;

                // The view is turned to look along the horizontal angle of the fitted plane's
                // normal, so the plane through the holes is seen face on.
                glControl.SetViewElevSliceDir(GetLineThroughHoles(SourceHoles).HorzAngle());

                // The scale is set only the first time, from the diagonal of the collar and toe
                // extents. Later resets recentre and reorient but keep the user's zoom.
                if (_FirstScale)
                    glControl.Viewport.OrthoScale = T3DVector.Distance3D(ext.MinPt, ext.MaxPt);
                    
                // This is cleared even when _FirstScale was already false, so every call after the
                // first leaves the scale alone.
                _FirstScale = false;
                // Both calls come after every viewport value is set, so the new centre, direction
                // and scale take effect together.
                glControl.SetupViewport();
                glControl.ProjectionChanged();
            }
        }

        private void AfterRender(EVOpenGLControl gl)
        {
        }

        private PolarVector GetLineThroughHoles(IEnumerable<SPHole> holes)
        {
            // Fits a plane through all collars and toes. The line from the centroid along the
            // plane normal gives the horizontal angle used as the elevation slice direction.
            EVGeometricAlgor.OrthogonalPlaneFit(
                     holes.Select(x => x.Coords).Concat(holes.Select(x => x.ToePt)).ToList(),
                out T3DVector normal, out T3DVector centroid);
            
            // Only the direction of this vector matters. It runs from the centroid to the centroid
            // plus the normal.
            return new PolarVector(centroid, centroid + normal);
        }

        private void gridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            if (e.RowHandle == -1)
                return;

            var index = this.gridView1.GetDataSourceRowIndex(e.RowHandle);
            // GetDataSourceRowIndex returns Int32.MinValue for rows with no data-source record,
            // such as the new-item row the grid allows. Indexing _Results with it would throw.
            if (index == Int32.MinValue) return;
            var result = _Results[index];

            // Under-target rows are light red and over-target rows light blue. Rows inside their
            // range keep the default appearance.
            if (result.Volume < result.MinVolume)
                e.Appearance.BackColor = Color.FromArgb(255, 128, 128);
            // This is checked after the under test. If a hole's min is above its max and both
            // tests hold, blue wins.
            if (result.Volume > result.MaxVolume)
                e.Appearance.BackColor = Color.FromArgb(128, 128, 255);
        }

        private void SetAllTools()
        {
            // The popup menu attached to the GL control in the designer becomes the tools' context
            // menu.
            _ToolManager.ContextMenu = popupMenuTools;
            // Viewport changes are passed to the tool manager, so tools follow zoom and pan.
            glControl._ViewportChanged += _ToolManager.ViewportChanged;

            // The print tool is handed this form's PrintRenderBeta and AfterPrintRenderBeta as its
            // render callbacks.
            _ToolManager.AddTool(MakePrintMgrTool());
            _ToolManager.AddTool(new SelectTool(mnuSelectTool));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));

            //Set the default mode for the tools
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuSelectTool);
            // The select tool starts as the current tool, so the view opens ready for selecting.
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        public string Caption
        {
            // The getter always returns the resource string. A value set through the setter
            // changes the window text but not what Caption returns.
            get { return StrResources.stFrontRowView; }
            set { Text = value; }
        }

        public string SubCaption => "";

        public Bitmap SmallImage => Resources.OR2746_Icons_Frontrow_16;

        public Bitmap LargeImage => Resources.OR2746_Icons_Frontrow_32;

        public void ForceClose()
        {
            // The flag must be set before Close, because FormClosing reads it to choose between
            // hiding and really closing.
            _ForcedClose = true;
            // Tells the tools the owner is closing for good, so closing does not fall back to
            // hiding.
            _ToolManager.OwnerForceClose = true;
            Close();
        }

        /// <summary>
        /// Notifications are handled by type, and a type not matched below is ignored.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            // A preferences change only updates the background colour and repaints; the data is
            // not rebuilt.
            if (anObject is NotifyPreferencesUpdated)
            {
                glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
                glControl.Invalidate();
                glControl.Refresh();
                return;
            }

            // A refresh request repaints only the control it names, which may belong to another
            // view. A null control is skipped.
            if (anObject is NotifyImmediateRefreshGLControl)
            {
                (anObject as NotifyImmediateRefreshGLControl)._glControl?.Refresh();
                return;
            }

            // A selection change redraws, so a single selected hole switches the view to its
            // regions on every level.
            if (anObject is NotificationSelectionChanged)
            {
                RedrawScreen();
            }
        }

        private void mnuMainCopy_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            // Copies the GL view's image; the grid and labels in the dock panel are not included.
            glControl.CopyToClipboard();
        }

        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            // Setting _FormLoaded here lets the Paint and Resize handlers run from now on.
            _FormLoaded = true;
            // Once the GL control has loaded, its viewport is set up again so it matches the
            // control's real size.
            glControl.SetupViewport();
        }

        /// <summary>
        /// Paint and resize are ignored until the GL control has loaded, because the GL context is
        /// not ready before then.
        /// </summary>
        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!_FormLoaded)
                return;

            glControl.DoPaint();
        }

        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded)
                return;

            // ResizeWindow fits the GL view to the new size, and Invalidate queues a repaint that
            // runs through the Paint handler.
            glControl.ResizeWindow();
            glControl.Invalidate();
        }

        public int GetNumTranslationViews()
        {
            // Calling this marks the form as a translation-check instance before it is shown, so
            // the load, shown and closing handlers do nothing.
            _TransCheck = true;
            // One view is reported, so a translation check shows the whole form once.
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            // The view number is ignored, because there is only one view.
            Show();
        }

        private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Turns the view back to plan; Reset Orientation returns it to the elevation slice.
            glControl.SetViewPlanDown();
        }

        private void mnuTextBigger_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Recentres the view and turns it back to the slice direction. Once the first scale is
            // set, the user's zoom is kept.
            SetupViewport();
        }

        private void radioGroupHoleTrack_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetControls();
            // Changing the track choice rebuilds the calculator and all results, not just the
            // display.
            Update(SPInvalidationSet.INVLD_ALL);
            UpdateEnableState();
        }

        private void checkShowSingleLevel_CheckedChanged(object sender, EventArgs e)
        {
            // Only the display is rebuilt here. The calculator, grid and totals stay as they were.
            RedrawScreen();
        }

        private void comboLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            RedrawScreen();
        }

        #region IDataView

        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }

        /// <summary>
        /// Each Data Viewer has it's own DataOwner.
        /// </summary>
        public IEntityOwner DataOwner
        {
            get { return _DataOwner; }
            // Assignment is ignored. The view always uses its own entity owner.
            set { /* Allocated Internally */ }
        }

        /// <summary>
        /// Any IEditView needs a ToolManager
        /// </summary>
        public ToolManager ToolManager
        {
            get { return _ToolManager; }
            // The setter only swaps the field. The wiring done in Load and SetAllTools is not
            // repeated for a new instance.
            set { _ToolManager = value; }
        }

        /// <summary>
        /// Immediately update the complete display. Forces an immediate refresh of the display
        /// </summary>
        public void Update(IInvalidationSet mask)
        {
            // Same rebuild as SetBlast, without resetting the controls or the viewport, so the
            // user's view is kept.
            _BurdenCalc = new FrontRowBurdenCalculator(_Blast, radioGroupHoleTrack.SelectedIndex == 1, SourceHoles);
            // Whatever the mask says, the calculator, results and levels are all rebuilt.
            PublishResults();
            comboLevels.Properties.Items.Clear();
            foreach (var level in _BurdenCalc.Levels.OrderByDescending(x => x.Elevation))
            {
                comboLevels.Properties.Items.Add(level);
            }

            // Resets to the top level after every rebuild, because the level list may have
            // changed.
            comboLevels.SelectedIndex = 0;
            RedrawScreen();
            // Only here does the mask matter: it is passed to the GL control after RedrawScreen
            // has rebuilt the entities.
            glControl.Update(mask);
        }

        /// <summary>
        /// Schedule a refresh on the data view
        /// </summary>
        public void RefreshView()
        {
            // Only schedules a repaint. Unlike Update, nothing is rebuilt.
            glControl.RefreshView();
        }

        #endregion

        private SPPrintMgrTool MakePrintMgrTool()
        {
            var tool = new SPPrintMgrTool(mnuMainPrint, null, PrintRenderBeta, AfterPrintRenderBeta, this);
            // The title is copied from Text when the tool is made, so a later change of Text
            // doesn't reach it.
            tool.Title = Text;
            return tool;
        }

        private void PrintRenderHole(SPHole hole, Graphics gr, Rectangle rect, IScalePrintViewport viewport)
        {
            // One pen, disposed at the end of this block, draws the collar, the grade mark, the
            // track and the charges.
            using (var pn = new Pen(hole.Layer.LayerColor))
            {
                //Coordinates
                var cpt = viewport.WorldToRect(hole.Coords, rect);
                // The collar is a small circle five pixels across around its mapped point.
                gr.DrawEllipse(pn, cpt.X - 2, cpt.Y - 2, 5, 5);

                //Grade
                var gpt = viewport.WorldToRect(hole.GradePt, rect);
                // The grade point is marked with a cross ten pixels wide and ten high.
                gr.DrawLine(pn, gpt.X - 5, gpt.Y, gpt.X + 5, gpt.Y);
                gr.DrawLine(pn, gpt.X, gpt.Y - 5, gpt.X, gpt.Y + 5);

                // The design track is drawn dashed, from the design collar to the design toe. If
                // either is missing, the actual point is used.
                if (_HoleTrackSelection == HoleTrackSelection.Design)
                {
                    pn.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                    var pt1 = viewport.WorldToRect(hole.DesignCoords ?? hole.Coords, rect);
                    var pt2 = viewport.WorldToRect(hole.DesignToe ?? hole.ToePt, rect);
                    gr.DrawLine(pn, pt1, pt2);
                }
                else
                {
                    // DrawLines needs at least two points, so a track with one point falls back to
                    // a straight collar-to-toe line.
                    if (hole.HasBoretrakData() && hole.Boretrack.TrakPolyline.Count > 1)
                    {
                        // Every boretrack point is mapped to the page, and the points are joined
                        // in order.
                        var pts = hole.Boretrack.TrakPolyline.Select(x => viewport.WorldToRect(x, rect)).ToArray();
                        gr.DrawLines(pn, pts);
                    }
                    else
                    {
                        var pt1 = viewport.WorldToRect(hole.Coords, rect);
                        var pt2 = viewport.WorldToRect(hole.ToePt, rect);
                        gr.DrawLine(pn, pt1, pt2);
                    }

                    //Charge Length
                    if (hole.Charges.Length > 0)
                    {
                        // The same pen is reused, so its colour, style and width are changed only
                        // after the track has been drawn. Charges are drawn only in best-available
                        // mode.
                        pn.Color = Color.Red;
                        pn.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        pn.Width = 2.0f;
                        for (int i = 0; i < hole.Charges.Length; i++)
                        {
                            // Depths are turned into points along the hole before mapping them to
                            // the page.
                            var startPt = hole.GetPointDownHole(hole.Charges[i].StartDepth, true);
                            var endPt = hole.GetPointDownHole(hole.Charges[i].EndDepth, true);
                            var pt1 = viewport.WorldToRect(startPt, rect);
                            var pt2 = viewport.WorldToRect(endPt, rect);
                            gr.DrawLine(pn, pt1, pt2);
                        }
                    }
                }
            }

            // Text
            var color = System.Drawing.Color.Blue;
            
            // The label shows the hole ID and the converted hole length in the current depth
            // units.
            var block = TextBlock.CreateRightBlock();
            // The ID goes on the first line and the depth on the second, both blue on white.
            block.Add(hole.HoleID, color, System.Drawing.Color.White);
            block.Add(string.Format(StrResources.stFrontRowDepthFormat, UnitsMgr.Convert(hole.Length, UnitType.Depth), UnitsMgr.UnitStr(UnitType.Depth)), color, System.Drawing.Color.White);
            
            // The text block is placed at the collar's mapped point on the page.
            var extPt = viewport.WorldToRect(hole.Coords, rect);
            
            block.PrintRender(gr, viewport, extPt, 0, 0, 0, 0);
        }

        /// <summary>
        /// Render the glControl onto a Graphics context for printing
        /// </summary>
        public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            // Entities are taken from the owner handed in by the print tool.
            foreach (var item in entityOwner.Entities())
            {
                // Holes get custom print drawing; every other entity prints itself.
                if (item is SPHole hole)
                {
                    PrintRenderHole(hole, gr, marginBounds, viewport);
                }
                else
                {
                    item.PrintRender(gr, marginBounds, viewport, pixelPerM);
                }
            }
        }

        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize, int logoHeight, bool screenPrint, int startY)
        {
            // The grid is printed only when it is showing on screen.
            if (glControl.ShowGrid)
            {
                glControl.GridObject.PrintPlanar(gr, rect, glControl, glControl);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components are disposed here. GL resources were already freed in
            // FormClosed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFrontRowBurdenView));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSelectTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRotateViewsTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.barStaticItem = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelDefaultMaxVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelTotalOverVol = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelDefaultMinVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelTotalUnderVol = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColHoleId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColVolume = new DevExpress.XtraGrid.Columns.GridColumn();
            this.comboLevels = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkShowSingleLevel = new DevExpress.XtraEditors.CheckEdit();
            this.radioGroupHoleTrack = new DevExpress.XtraEditors.RadioGroup();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.glControl = new EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.labelDefaultBenchHeight = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLevels.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShowSingleLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupHoleTrack.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.barStatus});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3")))});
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
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuZoomAllTool,
            this.mnuZoomTool,
            this.mnu3DRotateTool,
            this.mnuUndoZoomTool,
            this.mnuTextBigger,
            this.mnuTextSmaller,
            this.mnuSelectTool,
            this.mnuPanTool,
            this.mnuViewPlanView,
            this.mnuViewResetOrientation,
            this.barStaticItem,
            this.mnuMeasureTool,
            this.mnuRotateViewsTool});
            this.barManager1.MaxItemId = 50;
            this.barManager1.StatusBar = this.barStatus;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrint),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.mnuMainCopy, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSelectTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRotateViewsTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasureTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageOptions.DisabledImageIndex = 3;
            this.mnuMainPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainPrint.ImageOptions.ImageIndex")));
            this.mnuMainPrint.Name = "mnuMainPrint";
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageOptions.DisabledImageIndex = 42;
            this.mnuMainCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainCopy.ImageOptions.ImageIndex")));
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick_1);
            // 
            // mnuSelectTool
            // 
            this.mnuSelectTool.AllowAllUp = true;
            this.mnuSelectTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuSelectTool, "mnuSelectTool");
            this.mnuSelectTool.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuSelectTool.GroupIndex = 2;
            this.mnuSelectTool.Id = 34;
            this.mnuSelectTool.ImageOptions.DisabledImageIndex = 33;
            this.mnuSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuSelectTool.ImageOptions.ImageIndex")));
            this.mnuSelectTool.Name = "mnuSelectTool";
            // 
            // mnuZoomTool
            // 
            this.mnuZoomTool.AllowAllUp = true;
            this.mnuZoomTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomTool.GroupIndex = 2;
            this.mnuZoomTool.Id = 25;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 9;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomInTool.Id = 22;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomOutTool.Id = 23;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomAllTool.Id = 24;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 29;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnu3DRotateTool
            // 
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnu3DRotateTool.Id = 26;
            this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 19;
            this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            // 
            // mnuRotateViewsTool
            // 
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
            this.mnuRotateViewsTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuRotateViewsTool.Id = 49;
            this.mnuRotateViewsTool.ImageOptions.DisabledImageIndex = 45;
            this.mnuRotateViewsTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuRotateViewsTool.ImageOptions.ImageIndex")));
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuUndoZoomTool.Id = 29;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 31;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuPanTool.GroupIndex = 2;
            this.mnuPanTool.Id = 35;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 35;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuMeasureTool
            // 
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMeasureTool.Id = 39;
            this.mnuMeasureTool.ImageOptions.DisabledImageIndex = 37;
            this.mnuMeasureTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMeasureTool.ImageOptions.ImageIndex")));
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuTextBigger
            // 
            resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
            this.mnuTextBigger.CategoryGuid = new System.Guid("1cac199b-ad82-4553-b7ba-9dd1ba6eae64");
            this.mnuTextBigger.Id = 32;
            this.mnuTextBigger.ImageOptions.DisabledImageIndex = 21;
            this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
            this.mnuTextBigger.Name = "mnuTextBigger";
            this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
            // 
            // mnuTextSmaller
            // 
            resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
            this.mnuTextSmaller.CategoryGuid = new System.Guid("1cac199b-ad82-4553-b7ba-9dd1ba6eae64");
            this.mnuTextSmaller.Id = 33;
            this.mnuTextSmaller.ImageOptions.DisabledImageIndex = 23;
            this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
            this.mnuTextSmaller.Name = "mnuTextSmaller";
            this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            // 
            // barStaticItem
            // 
            resources.ApplyResources(this.barStaticItem, "barStaticItem");
            this.barStaticItem.Id = 38;
            this.barStaticItem.Name = "barStaticItem";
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
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel1});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl",
            "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
            "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"});
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("fa4f2a14-f9df-469c-a7cb-52efe689c23e");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(200, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.labelDefaultBenchHeight);
            this.dockPanel1_Container.Controls.Add(this.labelDefaultMaxVolume);
            this.dockPanel1_Container.Controls.Add(this.labelControl5);
            this.dockPanel1_Container.Controls.Add(this.labelTotalOverVol);
            this.dockPanel1_Container.Controls.Add(this.labelControl3);
            this.dockPanel1_Container.Controls.Add(this.labelControl4);
            this.dockPanel1_Container.Controls.Add(this.labelDefaultMinVolume);
            this.dockPanel1_Container.Controls.Add(this.labelTotalUnderVol);
            this.dockPanel1_Container.Controls.Add(this.labelControl6);
            this.dockPanel1_Container.Controls.Add(this.labelControl1);
            this.dockPanel1_Container.Controls.Add(this.gridControl1);
            this.dockPanel1_Container.Controls.Add(this.comboLevels);
            this.dockPanel1_Container.Controls.Add(this.checkShowSingleLevel);
            this.dockPanel1_Container.Controls.Add(this.radioGroupHoleTrack);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelDefaultMaxVolume
            // 
            this.labelDefaultMaxVolume.Appearance.Options.UseTextOptions = true;
            this.labelDefaultMaxVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelDefaultMaxVolume, "labelDefaultMaxVolume");
            this.labelDefaultMaxVolume.Name = "labelDefaultMaxVolume";
            // 
            // labelTotalOverVol
            // 
            this.labelTotalOverVol.Appearance.Options.UseTextOptions = true;
            this.labelTotalOverVol.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelTotalOverVol, "labelTotalOverVol");
            this.labelTotalOverVol.Name = "labelTotalOverVol";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelDefaultMinVolume
            // 
            this.labelDefaultMinVolume.Appearance.Options.UseTextOptions = true;
            this.labelDefaultMinVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelDefaultMinVolume, "labelDefaultMinVolume");
            this.labelDefaultMinVolume.Name = "labelDefaultMinVolume";
            // 
            // labelTotalUnderVol
            // 
            this.labelTotalUnderVol.Appearance.Options.UseTextOptions = true;
            this.labelTotalUnderVol.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelTotalUnderVol, "labelTotalUnderVol");
            this.labelTotalUnderVol.Name = "labelTotalUnderVol";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColHoleId,
            this.gridColVolume});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            // 
            // gridColHoleId
            // 
            resources.ApplyResources(this.gridColHoleId, "gridColHoleId");
            this.gridColHoleId.FieldName = "HoleID";
            this.gridColHoleId.Name = "gridColHoleId";
            // 
            // gridColVolume
            // 
            resources.ApplyResources(this.gridColVolume, "gridColVolume");
            this.gridColVolume.DisplayFormat.FormatString = "F0";
            this.gridColVolume.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColVolume.FieldName = "DisplayVolume";
            this.gridColVolume.Name = "gridColVolume";
            // 
            // comboLevels
            // 
            resources.ApplyResources(this.comboLevels, "comboLevels");
            this.comboLevels.MenuManager = this.barManager1;
            this.comboLevels.Name = "comboLevels";
            this.comboLevels.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboLevels.Properties.Buttons"))))});
            this.comboLevels.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboLevels.SelectedIndexChanged += new System.EventHandler(this.comboLevels_SelectedIndexChanged);
            // 
            // checkShowSingleLevel
            // 
            resources.ApplyResources(this.checkShowSingleLevel, "checkShowSingleLevel");
            this.checkShowSingleLevel.MenuManager = this.barManager1;
            this.checkShowSingleLevel.Name = "checkShowSingleLevel";
            this.checkShowSingleLevel.Properties.Caption = resources.GetString("checkShowSingleLevel.Properties.Caption");
            this.checkShowSingleLevel.CheckedChanged += new System.EventHandler(this.checkShowSingleLevel_CheckedChanged);
            // 
            // radioGroupHoleTrack
            // 
            resources.ApplyResources(this.radioGroupHoleTrack, "radioGroupHoleTrack");
            this.radioGroupHoleTrack.MenuManager = this.barManager1;
            this.radioGroupHoleTrack.Name = "radioGroupHoleTrack";
            this.radioGroupHoleTrack.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupHoleTrack.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupHoleTrack.Properties.Appearance.Options.UseTextOptions = true;
            this.radioGroupHoleTrack.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.radioGroupHoleTrack.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupHoleTrack.Properties.Items"), resources.GetString("radioGroupHoleTrack.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupHoleTrack.Properties.Items2"), resources.GetString("radioGroupHoleTrack.Properties.Items3"))});
            this.radioGroupHoleTrack.SelectedIndexChanged += new System.EventHandler(this.radioGroupHoleTrack_SelectedIndexChanged);
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Print_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_Polyline-previous.png");
            this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_Polyline-previous_disabled.png");
            this.imageCollection1.Images.SetKeyName(12, "OR2746_icons_Polyline-next.png");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_icons_Polyline-next_disabled.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_Delete.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_Delete_disabled.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_Line.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_Line_disabled.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Rotate3D.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_Rotate3D_disabled.png");
            this.imageCollection1.Images.SetKeyName(20, "OR2746_Icons_Textbigger.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_Icons_Textbigger_disabled.png");
            this.imageCollection1.Images.SetKeyName(22, "OR2746_Icons_Textsmaller.png");
            this.imageCollection1.Images.SetKeyName(23, "OR2746_Icons_Textsmaller_disabled.png");
            this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_Type.png");
            this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_Type_disabled.png");
            this.imageCollection1.Images.SetKeyName(26, "OR2746_icons_Undo.png");
            this.imageCollection1.Images.SetKeyName(27, "OR2746_icons_Undo_disabled.png");
            this.imageCollection1.Images.SetKeyName(28, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(29, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(30, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(31, "OR2746_icons_ZoomLast_disabled.png");
            this.imageCollection1.Images.SetKeyName(32, "OR2746_icons_pointer.png");
            this.imageCollection1.Images.SetKeyName(33, "OR2746_icons_pointer_disabled.png");
            this.imageCollection1.Images.SetKeyName(34, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(35, "OR2746_icons_Hand_disabled.png");
            this.imageCollection1.Images.SetKeyName(36, "OR2746_icons_Measure.png");
            this.imageCollection1.Images.SetKeyName(37, "OR2746_icons_Measure_disabled.png");
            this.imageCollection1.Images.SetKeyName(38, "OR2746_Icons_Printplan.png");
            this.imageCollection1.Images.SetKeyName(39, "OR2746_Icons_Printplan_disabled.png");
            this.imageCollection1.Images.SetKeyName(40, "OR2746_icons_Dimension_disabled.png");
            this.imageCollection1.Images.SetKeyName(41, "OR2746_icons_Dimension.png");
            this.imageCollection1.Images.SetKeyName(42, "OR2746_icons_Paste_disabled.png");
            this.imageCollection1.Images.SetKeyName(43, "OR2746_icons_Paste.png");
            this.imageCollection1.Images.SetKeyName(44, "SP_Icon_Rotate_Orthoganal_View.png");
            this.imageCollection1.Images.SetKeyName(45, "SP_Icon_Rotate_Orthoganal_View_Disabled.png");
            // 
            // mnuViewPlanView
            // 
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuViewPlanView.Id = 36;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuViewResetOrientation.Id = 37;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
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
            this.glControl.Load += new System.EventHandler(this.evOpenGLControl1_Load);
            this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.evOpenGLControl1_Paint);
            this.glControl.Resize += new System.EventHandler(this.evOpenGLControl1_Resize);
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // labelDefaultBenchHeight
            // 
            this.labelDefaultBenchHeight.Appearance.Options.UseTextOptions = true;
            this.labelDefaultBenchHeight.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelDefaultBenchHeight, "labelDefaultBenchHeight");
            this.labelDefaultBenchHeight.Name = "labelDefaultBenchHeight";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // frmFrontRowBurdenView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFrontRowBurdenView";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRowView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFrontRowView_FormClosed);
            this.Load += new System.EventHandler(this.frmFrontRowView_Load);
            this.Shown += new System.EventHandler(this.frmFrontRowView_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanel1_Container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLevels.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShowSingleLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupHoleTrack.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region IFormTranslationCheck Members

        /// <summary>
        /// These explicit implementations let a translation check hide, close and move the form
        /// through its own interface.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            Hide();
        }

        void IFormTranslationCheck.Close()
        {
            Close();
        }

        Point IFormTranslationCheck.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        #endregion
    }
}
