/*
 * Hosts a DevExpress dialog for examining one blasthole at a time against the blast face surface,
 * using an OpenGL view, option panels and a table. The constructor creates the preferences
 * manager. Load wires the tool manager, the GL control and the entity owner to each other and
 * registers the form as a notification observer. Shown restores the splitter position and sets up
 * the tools. InitialiseData reads the current blast, its face triangulation and the step sizes
 * from the user settings, then fills the hole list. Hole changes go through the combo box and are
 * gated by TestRowChange. A user close hides the form instead of disposing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using C5;

using SHOTPlus.Services;

using Calnoza.Utils;
using Calnoza.WinForms;

using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Properties;
using Galmevo.WinForms;
using Galmevo.RMLibrary;

using DevExpress.XtraPrinting;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;

namespace Galmevo.SPCommon
{
    public partial class frmProfileToolWorkbox : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
    {

        private const double PROFILE_FLAG_MULTIPLIER = 2.0;

        /// <summary>
        /// Load copies this into timer1.Interval, so the timer ticks once per second.
        /// </summary>
        private const int REFRESH_TIME_MS = 1000;

        #region Fields

        /// <summary>
        /// Set in InitialiseData by casting the context with "as". InitialiseData and
        /// btnSettings_Click both read user settings through it, so they need the context to be an
        /// SPBlast.
        /// </summary>
        private SPBlast _Blast;

        private BaseTool _ProfileTool;

        /// <summary>
        /// btnSettings_Click recalculates the editable vertical burden data on this only when both
        /// it and a selected hole are present.
        /// </summary>
        private SPProfile _Profile;

        private List<BurdenValRec> _BurdenPoints;

        /// <summary>
        /// Created with the form. Load attaches the GL view and an SPProfileCalculation to it, sets
        /// UpdateTable as its screen-data callback, and makes it the tool manager's entity owner.
        /// </summary>
        private ProfileWorkboxEntityOwner _DataOwner = new ProfileWorkboxEntityOwner();

        /// <summary>
        /// Triangulation of the blast face surface. It is null when the context has no face surface
        /// or that surface is not an SPSurfaceClass, and a null value disables the Calculate
        /// button.
        /// </summary>
        private EVDelaunay _Face;

        private string _RowID = "";

        /// <summary>
        /// Copied from the blast's user settings in InitialiseData and copied again after the
        /// settings dialog closes. They are current only as of those two points.
        /// </summary>
        private double _MoveDelta;
        private double _AngleDelta;
        private double _MoveDeltaLarge;
        private double _AngleDeltaLarge;
        private double _BearingDelta;

        /// <summary>
        /// Index of the last combo entry that TestRowChange accepted. When a change is refused, the
        /// combo is set back to this index.
        /// </summary>
        private int _LastSelected;

        /// <summary>
        /// When set, the Load, Shown, VisibleChanged and FormClosing handlers all return early.
        /// </summary>
        private bool _TransCheck;
        private bool _FormLoaded;
        /// <summary>
        /// True from the constructor until the end of Load. radioBlastholeView_SelectedIndexChanged
        /// ignores changes while it is set, so setting up the radio group during load does not
        /// trigger viewport and redraw work.
        /// </summary>
        private bool _Loading;

        /// <summary>
        /// Shared with glControl. Load sets its entity owner, edit view and bar manager, and
        /// FormClosing closes its current tool.
        /// </summary>
        private readonly ToolManager _ToolManager = new ToolManager();

        /// <summary>
        /// Created in the constructor outside design mode. Load registers the form bounds and every
        /// option check box, Shown adds the splitter position, and FormClosing saves them all.
        /// </summary>
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Starts true, and btnOK_Click is the only place that clears it. Closing through the
        /// Cancel button or the window's close box leaves it true.
        /// </summary>
        private bool _UserCancelled = true;

        #endregion

        #region Controls

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraTab.XtraTabControl tabViews;
        private DevExpress.XtraTab.XtraTabPage TSData;
        private DevExpress.XtraTab.XtraTabPage TSViews;
        private EVOpenGLControl glControl;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraTab.XtraTabPage TSTable;
        private BarButtonItem mnuZoomInTool;
        private BarButtonItem mnuZoomOutTool;
        private BarButtonItem mnuUndoZoomTool;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private BarButtonItem mnuPrint;
        private BarButtonItem mnuCopy;
        private BarButtonItem mnuMeasure;
        private BarButtonItem mnuZoomPan;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraEditors.ComboBoxEdit comboHoleIDs;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelSliceDirection;
        private DevExpress.XtraEditors.LabelControl labelBenchHeight;
        private DevExpress.XtraEditors.LabelControl labelDrillDepth;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelMaxTolBurden;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelMinTolBurden;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelDesignBurden;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.SpinEdit spinAtDepth;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnPrev;
        private DevExpress.XtraEditors.SimpleButton btnMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnMoveUp;
        private DevExpress.XtraEditors.SimpleButton btnSettings;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private BarButtonItem mnuNullTool;
        private BarButtonItem mnuViewPlanView;
        private PrintingSystem printingSystem1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelArea;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.LabelControl labelMaxDepth;
        private DevExpress.XtraEditors.LabelControl labelMaxBurden;
        private DevExpress.XtraEditors.LabelControl labelMinDepth;
        private DevExpress.XtraEditors.LabelControl labelMinBurden;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.LabelControl labelDrillAngle;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl labelAverageBurden;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.LabelControl labelRowOffset;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelDistanceAlongRow;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.RadioGroup radioBlastholeView;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        /// <summary>
        /// The check boxes come in three parallel sets: no suffix, suffix 2 and suffix 3. Each set
        /// sits on its own page of xtraTabControl1, and Load remembers each box separately, so the
        /// three views keep independent option states.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkHorizontalProfile;
        private DevExpress.XtraEditors.CheckEdit checkProfileLimits;
        private DevExpress.XtraEditors.CheckEdit checkBurdenDistance;
        private DevExpress.XtraEditors.CheckEdit checkBurdenMarker;
        private DevExpress.XtraEditors.CheckEdit checkFaceTriangles;
        private DevExpress.XtraEditors.CheckEdit checkFixedDesignProfile;
        private DevExpress.XtraEditors.CheckEdit checkEditDesignProfile;
        private DevExpress.XtraEditors.CheckEdit checkMinMaxBurden;
        private DevExpress.XtraEditors.CheckEdit checkStemmingLevel;
        private DevExpress.XtraEditors.CheckEdit checkEditDevProfile;
        private DevExpress.XtraEditors.CheckEdit checkFixedDevProfile;
        private DevExpress.XtraEditors.CheckEdit checkGradeLevel;
        private DevExpress.XtraEditors.GroupControl groupAdjust;
        private DevExpress.XtraEditors.RadioGroup radioAdjustments;
        private DevExpress.XtraEditors.SimpleButton btnSetSliceDir;
        private DevExpress.XtraEditors.SpinEdit spinSliceDir;
        private DevExpress.XtraEditors.LabelControl labelMoveDelta;
        private DevExpress.XtraEditors.SimpleButton btnMoveAngleRight;
        private DevExpress.XtraEditors.SimpleButton btnMoveHoleRight;
        private DevExpress.XtraEditors.SimpleButton btnMoveHoleLeft;
        private DevExpress.XtraEditors.SimpleButton btnMoveAngleLeft;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.CheckEdit checkAuto;
        private DevExpress.XtraEditors.SimpleButton btnCalculate;
        private DevExpress.XtraEditors.CheckEdit checkHoleDevData;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.LabelControl labelElevation;
        private DevExpress.XtraEditors.LabelControl labelNorthing;
        private DevExpress.XtraEditors.LabelControl labelEasting;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private BarButtonItem mnuTextBigger;
        private BarButtonItem mnuTextSmaller;
        private BarButtonItem mnuZoom3DRotate;
        private BarButtonItem mnuViewResetOrientation;
        private BarButtonItem mnuSelectTool;
        private BarCheckItem mnuGrid;
        private DevExpress.XtraEditors.SimpleButton btnEditLoading;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.SimpleButton btnMoveAngleLeftLarge;
        private DevExpress.XtraEditors.SimpleButton btnMoveAngleRightLarge;
        private DevExpress.XtraEditors.SimpleButton btnMoveHoleRightLarge;
        private DevExpress.XtraEditors.SimpleButton btnMoveHoleLeftLarge;
        private DevExpress.XtraEditors.CheckEdit checkColouredBurden;
        private DevExpress.XtraEditors.LabelControl labelHoleTypeWarning;
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.LabelControl labelProfilePointsWarning;
        private Galmevo.CommonDesign.Controls.LoadingChart loadingChart1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private GridColumn gridColumnDist;
        private GridColumn gridColumnPerp;
        private GridColumn gridColumnAbs;
        private GridColumn gridColumn3D;
        private GridColumn gridColumnLoading;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.LabelControl labelNonDesignWarning;
        /// <summary>
        /// Load hides this control's tab headers. radioBlastholeView_SelectedIndexChanged sets its
        /// page index to the radio index, so its pages serve as the option panel for each view.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage TSProfileViewOptions;
        private DevExpress.XtraTab.XtraTabPage TSFaceViewOptions;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.CheckEdit checkColouredBurden2;
        private DevExpress.XtraEditors.CheckEdit checkHorizontalProfile2;
        private DevExpress.XtraEditors.CheckEdit checkProfileLimits2;
        private DevExpress.XtraEditors.CheckEdit checkBurdenDistance2;
        private DevExpress.XtraEditors.CheckEdit checkBurdenMarker2;
        private DevExpress.XtraEditors.CheckEdit checkFaceTriangles2;
        private DevExpress.XtraEditors.CheckEdit checkFixedDesignProfile2;
        private DevExpress.XtraEditors.CheckEdit checkEditDesignProfile2;
        private DevExpress.XtraEditors.CheckEdit checkMinMaxBurden2;
        private DevExpress.XtraEditors.CheckEdit checkStemmingLevel2;
        private DevExpress.XtraEditors.CheckEdit checkEditDevProfile2;
        private DevExpress.XtraEditors.CheckEdit checkFixedDevProfile2;
        private DevExpress.XtraEditors.CheckEdit checkGradeLevel2;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.SpinEdit spinAtDepth2;
        private DevExpress.XtraTab.XtraTabPage TSHorizontalSliceViewOptions;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.CheckEdit checkColouredBurden3;
        private DevExpress.XtraEditors.CheckEdit checkHorizontalProfile3;
        private DevExpress.XtraEditors.CheckEdit checkProfileLimits3;
        private DevExpress.XtraEditors.CheckEdit checkBurdenDistance3;
        private DevExpress.XtraEditors.CheckEdit checkBurdenMarker3;
        private DevExpress.XtraEditors.CheckEdit checkFaceTriangles3;
        private DevExpress.XtraEditors.CheckEdit checkFixedDesignProfile3;
        private DevExpress.XtraEditors.CheckEdit checkEditDesignProfile3;
        private DevExpress.XtraEditors.CheckEdit checkMinMaxBurden3;
        private DevExpress.XtraEditors.CheckEdit checkStemmingLevel3;
        private DevExpress.XtraEditors.CheckEdit checkEditDevProfile3;
        private DevExpress.XtraEditors.CheckEdit checkFixedDevProfile3;
        private DevExpress.XtraEditors.CheckEdit checkGradeLevel3;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.SpinEdit spinAtDepth3;
        private DevExpress.XtraEditors.CheckEdit checkStepDownBurden;
        private DevExpress.XtraEditors.CheckEdit checkStepDownBurden2;
        private DevExpress.XtraEditors.CheckEdit checkStepDownBurden3;
        private DevExpress.XtraEditors.CheckEdit checkChargeTrack;
        private DevExpress.XtraEditors.CheckEdit checkChargeTrack2;
        private DevExpress.XtraEditors.CheckEdit checkChargeTrack3;
        private DevExpress.XtraEditors.SimpleButton btnSliceFromFace;
        #endregion

        #region Constructors and Initialise

        /// <summary>
        /// Default constructor
        /// </summary>
        public frmProfileToolWorkbox()
        {
            // Controls are created first. In the designer the constructor stops right after this,
            // which leaves _UIPrefs null and _Loading false.
            InitializeComponent();

            if (DesignMode) return;

            // Stays true until the end of Load, after the view and tool wiring is finished.
            _Loading = true;

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Write-only. The tool stored here is closed every time FormClosing runs past its guards.
        /// </summary>
        public BaseTool ProfileTool
        {
            set { _ProfileTool = value; }
        }

        #endregion

        #region Property Access

        /// <summary>
        /// The getter returns the payload of the combo's selected item, or null when nothing is
        /// selected. The setter ignores null and any hole that TestRowChange refuses. Otherwise it
        /// selects the hole's index, and a change of index raises
        /// comboHoleIDs_SelectedIndexChanged, which calls TestRowChange again.
        /// </summary>
        public SPHole SelectedHole
        {
            get
            {
                // Every combo item is expected to be a ListItemHelper<SPHole>. An item of any
                // other type makes this cast throw InvalidCastException.
                ListItemHelper<SPHole> item = (ListItemHelper<SPHole>)comboHoleIDs.SelectedItem;
                return item == null ? null : item.Payload;
            }
            set
            {
                if (value != null && TestRowChange(value))
                    comboHoleIDs.SelectedIndex = (ListItemHelperBase<string, SPHole>.FindInList(comboHoleIDs.Properties.Items, value));
            }
        }


        #endregion

        #region Form event handlers

        private void frmProfileToolWorkbox_Load(object sender, EventArgs e)
        {
            if (_TransCheck || DesignMode) return;

            // Restores and later saves the window position and size.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            // Each check box's Checked state is remembered individually, including those in the 2
            // and 3 sets, so every view's options persist across sessions.
            _UIPrefs.RememberProperty(checkStemmingLevel, "Checked");
            _UIPrefs.RememberProperty(checkMinMaxBurden, "Checked");
            _UIPrefs.RememberProperty(checkGradeLevel, "Checked");
            _UIPrefs.RememberProperty(checkEditDesignProfile, "Checked");
            _UIPrefs.RememberProperty(checkFixedDesignProfile, "Checked");
            _UIPrefs.RememberProperty(checkEditDevProfile, "Checked");
            _UIPrefs.RememberProperty(checkFixedDevProfile, "Checked");
            _UIPrefs.RememberProperty(checkFaceTriangles, "Checked");
            _UIPrefs.RememberProperty(checkColouredBurden, "Checked");
            _UIPrefs.RememberProperty(checkBurdenMarker, "Checked");
            _UIPrefs.RememberProperty(checkBurdenDistance, "Checked");
            _UIPrefs.RememberProperty(checkProfileLimits, "Checked");
            _UIPrefs.RememberProperty(checkHorizontalProfile, "Checked");
            _UIPrefs.RememberProperty(checkStepDownBurden, "Checked");
            _UIPrefs.RememberProperty(checkChargeTrack, "Checked");

            _UIPrefs.RememberProperty(checkStemmingLevel2, "Checked");
            _UIPrefs.RememberProperty(checkMinMaxBurden2, "Checked");
            _UIPrefs.RememberProperty(checkGradeLevel2, "Checked");
            _UIPrefs.RememberProperty(checkEditDesignProfile2, "Checked");
            _UIPrefs.RememberProperty(checkFixedDesignProfile2, "Checked");
            _UIPrefs.RememberProperty(checkEditDevProfile2, "Checked");
            _UIPrefs.RememberProperty(checkFixedDevProfile2, "Checked");
            _UIPrefs.RememberProperty(checkFaceTriangles2, "Checked");
            _UIPrefs.RememberProperty(checkColouredBurden2, "Checked");
            _UIPrefs.RememberProperty(checkBurdenMarker2, "Checked");
            _UIPrefs.RememberProperty(checkBurdenDistance2, "Checked");
            _UIPrefs.RememberProperty(checkProfileLimits2, "Checked");
            _UIPrefs.RememberProperty(checkHorizontalProfile2, "Checked");
            _UIPrefs.RememberProperty(checkStepDownBurden2, "Checked");
            _UIPrefs.RememberProperty(checkChargeTrack2, "Checked");

            _UIPrefs.RememberProperty(checkStemmingLevel3, "Checked");
            _UIPrefs.RememberProperty(checkMinMaxBurden3, "Checked");
            _UIPrefs.RememberProperty(checkGradeLevel3, "Checked");
            _UIPrefs.RememberProperty(checkEditDesignProfile3, "Checked");
            _UIPrefs.RememberProperty(checkFixedDesignProfile3, "Checked");
            _UIPrefs.RememberProperty(checkEditDevProfile3, "Checked");
            _UIPrefs.RememberProperty(checkFixedDevProfile3, "Checked");
            _UIPrefs.RememberProperty(checkFaceTriangles3, "Checked");
            _UIPrefs.RememberProperty(checkColouredBurden3, "Checked");
            _UIPrefs.RememberProperty(checkBurdenMarker3, "Checked");
            _UIPrefs.RememberProperty(checkBurdenDistance3, "Checked");
            _UIPrefs.RememberProperty(checkProfileLimits3, "Checked");
            _UIPrefs.RememberProperty(checkHorizontalProfile3, "Checked");
            _UIPrefs.RememberProperty(checkStepDownBurden3, "Checked");
            _UIPrefs.RememberProperty(checkChargeTrack3, "Checked");

            // Registers the form to receive notifications through INotifyObserver.
            NotificationMgr.RegisterObserver(this);

            // The loading chart colours its strata with the context's default horizon colours.
            loadingChart1.StrataColors = Galmevo.CommonDesign.BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;

            // The form opens on the table tab. The option tab headers are hidden because the radio
            // group chooses the page.
            tabViews.SelectedTabPage = TSTable;
            xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            timer1.Interval = REFRESH_TIME_MS;

            // The GL control and the tool manager hold references to each other. Load runs before
            // Shown, so this wiring is in place by the time SetAllTools is called there.
            glControl.ToolManager = _ToolManager;

            _ToolManager.EntityOwner = _DataOwner;
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;

            // Uses an orthographic view with full zoom, a simple grid at spacing 2.0 and an eye
            // distance of 400.
            glControl.Perspective = false;                     // no Perspective !
            glControl.Zoomable = ZoomMode.Full;
            glControl.GridMode = EVGridMode.Simple;
            glControl.SimpleGridSpacing = 2.0;
            glControl.Viewport.EyeDistance = 400;
            glControl.AfterRender += AfterRender_HoleTypeWarning;

            // The data owner gets the view to draw into, the calculation to run, and UpdateTable
            // as the callback that pushes results to the screen.
            _DataOwner.AttachView(glControl);
            _DataOwner.AttachCalculation(new SPProfileCalculation());
            _DataOwner._UpdateScreenDataCallback = UpdateTable;

            // Registers the three depth spin editors, one per view options page, with the shared
            // edit-control manager.
            UIEditControlsMgr.SetUIEditor(spinAtDepth);
            UIEditControlsMgr.SetUIEditor(spinAtDepth2);
            UIEditControlsMgr.SetUIEditor(spinAtDepth3);

            loadingChart1.SetOptions(Context.SPDefaultValues.LoadingChartPrefs);

            // Cleared last, so the radio handler becomes active only after all the wiring above is
            // done.
            _Loading = false;
        }

        private void frmProfileToolWorkbox_Shown(object sender, EventArgs e)
        {
            // Runs before the guards, so the form view is tracked even during a translation check
            // or in design mode.
            AnalyticsService.Instance.TrackFormView(this);

            if (_TransCheck || DesignMode) return;

            // With no blast context, the splitter, tools and background are left as they are.
            if (BlastContext.Context == null) return;

            _UIPrefs.RememberProperty(splitContainerControl1, "SplitterPosition");

            SetAllTools();

            // The background colour comes from the stored user data key "General/BlackBackground"
            // each time the form is shown.
            glControl.BlackBackground = Calnoza.WinForms.AppUtils.UserData.asBool("General/BlackBackground");
        }


        /// <summary>
        /// Connects the GL test console while the form is visible and disconnects it when hidden.
        /// Because a user close only hides the form, that close also disconnects the console.
        /// </summary>
        private void frmProfileToolWorkbox_VisibleChanged(object sender, EventArgs e)
        {
            if (_TransCheck) return;

            if (Visible)
            {
                OpenGLTestConsole.Connect(glControl);
            }
            else
            {
                OpenGLTestConsole.Disconnect();
            }
        }

        private void frmProfileToolWorkbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck) return;

            if (BlastContext.Context == null) return;

            // Finalise runs only for a user close. Other close reasons skip it but still refresh
            // the views and save preferences, as long as a context exists.
            if (e.CloseReason == CloseReason.UserClosing) Finalise();

            Context.RefreshViews(false);

            _UIPrefs.Save();

            // A user close is cancelled and the form only hidden, so the same instance is
            // reused for the next session. Because of this, FormClosed is not reached by a user
            // close, and the GL resources freed there stay alive while the window is merely
            // hidden.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Hide();

            // Closes the current tool of the workbox's own manager first, then the external
            // profile tool.
            if (_ToolManager != null && _ToolManager.CurrentTool != null) _ToolManager.CurrentTool.Close();
            if (_ProfileTool != null) _ProfileTool.Close();

            // Returns focus to the owner only when the close was cancelled. This requires the form
            // to have been shown with an owner.
            if (e.Cancel) Owner.Focus();
        }

        /// <summary>
        /// Because FormClosing cancels user closes, this handler runs only for the other close
        /// reasons.
        /// </summary>
        private void frmProfileToolWorkbox_FormClosed(object sender, FormClosedEventArgs e)
        {
            glControl.FreeGlResources();
        }

        #endregion

        #region public operations

        /// <summary>
        /// Opens a transaction on the context's undo manager, named with the profile tool
        /// transaction string.
        /// </summary>
        public void Initialise()
        {
            Context.UndoManager.BeginTransaction(StrResources.stProfileToolTransaction);
        }

        /// <summary>
        /// Reads the current context on every call, so the same reused instance picks up whichever
        /// blast is active when this is called again.
        /// </summary>
        public void InitialiseData()
        {
            _Blast = BlastContext.Context as SPBlast;

            _Face = null;

            ISurface sface = BlastContext.Context.SurfaceMgr.SurfaceByID(SPSurfaceType.BlastFace);
            // Only an SPSurfaceClass supplies a triangulation. Any other ISurface implementation
            // leaves _Face null, exactly as a missing surface does.
            if (sface != null && sface is SPSurfaceClass) _Face = (sface as SPSurfaceClass).Delaunay;

            btnCalculate.Enabled = _Face != null;

            // The warning does not stop initialisation. The hole list and settings are still
            // loaded, with Calculate disabled.
            if (_Face == null)
                DevExpress.XtraEditors.XtraMessageBox.Show(this, StrResources.stProfileNoFaceSurface, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // _Loading is already false here, so if this changes the index the radio handler runs
            // and resets the viewport, screen data and enable state.
            radioBlastholeView.SelectedIndex = 0;

            PopulateHoleList();

            _MoveDelta = _Blast.UserSettings.MoveDelta;
            _AngleDelta = _Blast.UserSettings.AngleDelta;
            _MoveDeltaLarge = _Blast.UserSettings.MoveDeltaLarge;
            _AngleDeltaLarge = _Blast.UserSettings.AngleDeltaLarge;
            _BearingDelta = _Blast.UserSettings.BearingDelta;

            // The depth spinners step by the hole step-down setting. For example, a StepDownHole
            // of 0.5 makes each spin click move 0.5.
            spinAtDepth.Properties.Increment = (decimal)_Blast.UserSettings.StepDownHole;
            spinAtDepth2.Properties.Increment = (decimal)_Blast.UserSettings.StepDownHole;
            spinAtDepth3.Properties.Increment = (decimal)_Blast.UserSettings.StepDownHole;

            SetToolTips();

            UpdateEnableState();
        }

        #endregion

        #region View Controls

        /// <summary>
        /// Opens the survey settings page, then copies the same values that InitialiseData reads.
        /// If a profile and hole exist, it recalculates the burden data, then refreshes the grid,
        /// screen and enable state.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            AppSettingsMgr.EditData(SPUserSettings.OPTION_PAGE_SURVEYSETTINGS);

            _MoveDelta = _Blast.UserSettings.MoveDelta;
            _AngleDelta = _Blast.UserSettings.AngleDelta;
            _MoveDeltaLarge = _Blast.UserSettings.MoveDeltaLarge;
            _AngleDeltaLarge = _Blast.UserSettings.AngleDeltaLarge;
            _BearingDelta = _Blast.UserSettings.BearingDelta;

            spinAtDepth.Properties.Increment = (decimal)_Blast.UserSettings.StepDownHole;
            spinAtDepth2.Properties.Increment = (decimal)_Blast.UserSettings.StepDownHole;
            spinAtDepth3.Properties.Increment = (decimal)_Blast.UserSettings.StepDownHole;

            SetToolTips();

            // Deviation data is used only when its check box is both checked and enabled and the
            // selected hole has Boretrak data. Otherwise the calculation is called with false.
            if (_Profile != null && SelectedHole != null)
                _Profile.CalcEditVertBurdenData(checkHoleDevData.Checked && checkHoleDevData.Enabled && SelectedHole.HasBoretrakData());

            gridControl1.RefreshDataSource();

            UpdateScreenData();
            RedrawScreen();

            UpdateEnableState();
        }

        /// <summary>
        /// Wraps around. With 5 holes, index 0 goes to 4; with no selection (-1), it also goes to
        /// the last hole.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (comboHoleIDs.SelectedIndex > 0)
                comboHoleIDs.SelectedIndex = comboHoleIDs.SelectedIndex - 1;
            else
                comboHoleIDs.SelectedIndex = comboHoleIDs.Properties.Items.Count - 1;
        }

        /// <summary>
        /// Wraps around. With 5 holes, index 4 goes to 0; with no selection (-1), it goes to 0.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (comboHoleIDs.SelectedIndex < comboHoleIDs.Properties.Items.Count - 1)
                comboHoleIDs.SelectedIndex = comboHoleIDs.SelectedIndex + 1;
            else
                comboHoleIDs.SelectedIndex = 0;
        }

        /// <summary>
        /// Accepts the new hole only if its payload is not null and TestRowChange allows it. A
        /// refused change sets the index back to _LastSelected, which raises this handler again for
        /// the previous hole.
        /// </summary>
        private void comboHoleIDs_SelectedIndexChanged(object sender, EventArgs e)
        {
            SPHole newhole = ((ListItemHelper<SPHole>)comboHoleIDs.SelectedItem).Payload;

            if (newhole != null && (TestRowChange(newhole)))
            {
                ChangeSelectedHole();
                // Recorded only after ChangeSelectedHole has run, so a later refusal returns to a
                // hole that was actually loaded.
                _LastSelected = comboHoleIDs.SelectedIndex;
            }
            else
            {
                comboHoleIDs.SelectedIndex = _LastSelected;
            }
        }

        /// <summary>
        /// This is the only path that marks the session as not cancelled before closing.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            _UserCancelled = false;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mnuCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.CopyToClipboard();
        }

        #endregion

        #region  Display controls

        private void mnuTextBigger_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        private void radioBlastholeView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Loading) return;

            // The option page follows the radio index, so radio items and option pages must be
            // kept in the same order.
            xtraTabControl1.SelectedTabPageIndex = radioBlastholeView.SelectedIndex;

            SetViewport();

            UpdateScreenData();
            RedrawScreen();

            UpdateEnableState();
        }

        #endregion

        /// <summary>
        /// Walks the decks in order and uses the first one whose DeckEnd is at or beyond the depth.
        /// It returns a label such as "Deck 1: name (Bulk)" with a zero-based deck index. For
        /// example, with decks ending at 3.0 and 10.0, a depth of 5.0 picks deck 1, and a depth of
        /// 3.0 picks deck 0. A depth past the last DeckEnd, or a loading with no decks, falls
        /// through to "(Empty)".
        /// </summary>
        private string ExplosiveNameFromLoading(Galmevo.CommonDesign.HoleLoading loading, double depth)
        {
            foreach (Galmevo.CommonDesign.HoleLoadingDeck deck in loading.Decks)
            {
                if (depth <= deck.DeckEnd)
                {
                    // Without an explosive, s1 is empty, so most cases reduce to just the
                    // parenthesised type.
                    string s1 = deck.Explosive == null ? "" : string.Format("{0} {1:d}: {2} ", StrResources.stDeck, loading.Decks.IndexOf(deck), deck.Explosive.Name);
                    switch (deck.ExplosiveType())
                    {
                        case DeckExplosiveType.Empty:
                            // An empty deck gets the deck number and the empty text, even if an
                            // explosive is assigned.
                            return string.Format("{0} {1:d}: {2} ", StrResources.stDeck, loading.Decks.IndexOf(deck), StrResources.stEmpty);
                        case DeckExplosiveType.BulkStemming:
                            return s1 + "(" + StrResources.stBulkStemming + ")";
                        case DeckExplosiveType.AirBagDeck:
                            return s1 + "(" + StrResources.stAirBagDeck + ")";
                        case DeckExplosiveType.DecoupledPackaged:
                            return s1 + "(" + StrResources.stDecoupledPackaged + ")";
                        case DeckExplosiveType.CoupledPackaged:
                            return s1 + "(" + StrResources.stCoupledPackaged + ")";
                        case DeckExplosiveType.DecoupledBulk:
                            return s1 + "(" + StrResources.stDecoupledBulk + ")";
                        case DeckExplosiveType.Bulk:
                            return s1 + "(" + StrResources.stBulk + ")";
                        // Any type not listed above is labelled as empty, after the deck prefix.
                        default:
                            return s1 + "(" + StrResources.stEmpty + ")";
                    }
                }
            }

            return "(" + StrResources.stEmpty + ")";
        }


    }
}
