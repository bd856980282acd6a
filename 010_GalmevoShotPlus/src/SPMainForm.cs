/*
 * Declares the state of the program's main form: window-message constants, the open SPBlast
 * project, one field per secondary window or tool, a few flags and cached lists, and the controls
 * that make up its menus, toolbars, docking panels, popups and timers. The class is an XtraForm
 * and also implements ISynchronizeInvoke, INotifyObserver, IProgressStatusControl and
 * IHasToolManager. Most fields here are reference types with no initializer, so each is null until
 * assigned. A user32 PostMessage import lets code queue a message, such as one of the constants
 * below, to a window handle without waiting for it to be handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;

using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Tools;

using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using frmHoleTableView = Galmevo.SPTunnels.Forms.frmHoleTableView;

namespace Galmevo.ShotPlus
{

	public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
	{
		/// <summary>
		/// Win32 base value for private window-class messages. Values below it are reserved for
		/// system messages, so custom codes are built as offsets from it.
		/// </summary>
		public const Int32 WM_USER = 0x400;
		/// <summary>
		/// Win32 base value for application-defined messages. It is separate from the WM_USER
		/// range, so an offset from here cannot equal one from WM_USER.
		/// </summary>
		public const Int32 WM_APP = 0x8000;

		/// <summary>
		/// 0x400 + 5 = 0x405, decimal 1029. Public const values are copied into any assembly that
		/// references them, so changing one means rebuilding every caller that posts it.
		/// </summary>
		public const Int32 WMUSER_UPDATECONFIG = WM_USER + 5;
		/// <summary>
		/// 0x400 + 6 = 0x406, decimal 1030.
		/// </summary>
		public const Int32 WMUSER_UPDATEAVAILABLESOFT = WM_USER + 6;
		/// <summary>
		/// 0x8000 + 6 = 0x8006, decimal 32774. It uses the same offset as
		/// WMUSER_UPDATEAVAILABLESOFT but a different base, so the two codes stay distinct.
		/// </summary>
		public const Int32 WMAPP_FORCECLOSE = WM_APP + 6;

		private const Int32 DOCK_PANEL_HEADER_HEIGHT = 46;

		/// <summary>
		/// This flag and the next are explicitly false, so any check made before they are set sees
		/// the form as neither loaded nor closing.
		/// </summary>
		private Boolean _FormLoaded = false;
		private Boolean _FormClosing = false;

		/// <summary>
		/// The open project. It is a reference field with no initializer, so code that reads it
		/// must allow for null.
		/// </summary>
		private SPBlast _Project;
		/// <summary>
		/// These three menu items are declared apart from the main block of control fields below.
		/// Like the others, each is null until assigned.
		/// </summary>
		private BarButtonItem mnuSetHorizon;
		private BarButtonItem mnuSetTopIntercept;
		private BarButtonItem mnuCreateMidPoint;

		private SPMainSelectTool _SelectTool;

		/// <summary>
		/// From here down to _ClearActualsDlg, each field holds at most one reference to its window
		/// or tool type. Keeping that reference gives the form a single instance per field to reuse
		/// or close, and null means none is held.
		/// </summary>
		private frmOverviewWindow _OverviewWindow;

		/// <summary>
		/// This field and the next two have the same type, frmTimingCalculation. Because they are
		/// separate fields, up to three timing windows can exist at the same time, one per field.
		/// </summary>
		private frmTimingCalculation _BurdenReliefWindow;

		private frmTimingCalculation _FirstMovementWindow;

		private frmTimingCalculation _TimingContourWindow;

		/// <summary>
		/// The quantities window and the dashboard window have different types and are held
		/// independently.
		/// </summary>
		private frmQuantitiesCalculation _QuantitiesCalculationWindow;
		private frmDashboard _DashboardCalculationWindow;

		private frmTimingOverlap _TimingOverlapWindow;

		private frmTimeEnvelopeOverview _TimeEnvelopeOverviewWindow;

		private frmVisualiseTiming _VisualiseTimingWindow;

		private frmEBSFiringSummary _EBSFiringSummaryWindow;

		private frmEBSFieldReport _EBSFieldReportWindow;

		/// <summary>
		/// The type name here is the alias from the using directives, so it binds to
		/// Galmevo.SPTunnels.Forms.frmHoleTableView whatever the other imported namespaces contain.
		/// </summary>
		private frmHoleTableView _HoleTableViewWindow;

		/// <summary>
		/// The field name and its type, frmSingleHoleView, differ. Code that uses this field gets a
		/// frmSingleHoleView.
		/// </summary>
		private frmSingleHoleView _LoadingWindow;

		private frmAnalyticsView _AnalyticsView;

		private frmBullseyeView _BullseyeView;

		private frmRowView _RowView;

		private frmBurdenCheckView _BurdenCheckView;

		private frmFrontRowBurdenView _FrontRowBurdenView;

		private frmHorizontalSliceView _HorizontalSliceView;

		private frmFlyThroughView _FlyThroughView;

		private frmRowCheckView _RowCheckView;

		private frmSectionView _SectionView;

		private frmVibrationTraceSwift _VibrationTraceWindow;

		private frmProjectCosts _ProjectCostsWindow;

		/// <summary>
		/// This field and the next hold tool objects rather than forms. Each is still null until
		/// assigned.
		/// </summary>
		private SPEncodingPathTool _EncodingPathTool;

		private SPEBSAdvTimingLineTool _EBSAdvTimingLineTool;

		private frmHolesButtCheck _ButtCheckTool;

		private frmVolumeOverview _VolumeOverview;
		/// <summary>
		/// The volume overview window and the blast-bounds tool are kept as separate single
		/// references.
		/// </summary>
		private frmMakeBlastBounds _BlastBoundsTool;

		private frmClearActualOptionsDlg _ClearActualsDlg;

		/// <summary>
		/// A compile-time limit. Being a private const, it can only be read inside this class.
		/// </summary>
		private const Int32 MAX_RECENT_TOOLS = 5;

		/// <summary>
		/// A compile-time limit of ten. It is separate from the limit of five above, so the two
		/// counts can be changed independently.
		/// </summary>
		private const Int32 MAX_RECENT_FILES = 10;

		/// <summary>
		/// An Int32 field with no initializer, so it reads 0 until something stores a position in
		/// it.
		/// </summary>
		private Int32 _SavedSummaryBlockPosition;

		/// <summary>
		/// Held in minutes as a double. A Windows Forms Timer interval is in milliseconds, so using
		/// this value there means converting it: 60 × 60 × 1000 = 3,600,000, which fits in an
		/// Int32.
		/// </summary>
		private const double Licence_Check_Interval_Mins = 60;

		/// <summary>
		/// A static readonly field can only be assigned in its declaration or in a static
		/// constructor. Without such an assignment it stays false for every instance.
		/// </summary>
		private static readonly bool START_IN_PERSPECTIVE;
		/// <summary>
		/// Readonly, so it can only be assigned in a constructor or initializer. After construction
		/// the reference cannot be replaced, although the object it points to can still change.
		/// </summary>
		private readonly UserInterfacePrefsMgr _UIPrefs;

		private TaskbarNotifier frmTaskbarNotifier;

		/// <summary>
		/// A DateTime field with no initializer starts at DateTime.MinValue. Any elapsed time
		/// measured from it before its first assignment will be very large.
		/// </summary>
		private DateTime _LastTaskbatNotifierTime;
		/// <summary>
		/// This flag and the next default to false. They are plain fields, with no locking.
		/// </summary>
		private bool _PopulatingLayers;
		private bool _PopulatingHorizons;
		/// <summary>
		/// Explicitly false, which is the same value a bool field would have by default.
		/// </summary>
		private bool _ManualSet = false;

		/// <summary>
		/// The tool reference is kept in its own field, so a single instance can be held.
		/// </summary>
		private SPRelabelDuplTool _RelabelDuplTool;

		/// <summary>
		/// Each find dialog has its own field, so searching by hole ID and searching by EBS
		/// initiator ID can each keep a dialog of its own.
		/// </summary>
		private frmFindHoleByIDDlg findByHoleIDDialog;
		private frmFindHoleByEBSInitIDDlg findByEBSInitIDDialog;
		/// <summary>
		/// Tuple is immutable, so changing the remembered criteria means storing a new tuple. Item1
		/// is the FindHoleMode, Item2 the string and Item3 the bool. It is null until the first
		/// assignment, so readers must allow for no saved search.
		/// </summary>
		private Tuple<FindHoleMode, string, bool> lastFindHoleCriteria;

		/// <summary>
		/// This polygon list, the Delaunay surface and the extra entity below are separate
		/// references, so any of them can be set or cleared without affecting the other two.
		/// </summary>
		private List<EVPolyline> _DisplayPolygon;
		private EVDelaunay _DisplaySurface;
		private BaseEntity _DisplayExtraEntity;

		/// <summary>
		/// Both lists are null until assigned, which is a different state from an empty list.
		/// </summary>
		private List<BaseHole> _Sorted;
		private List<DuplicateItem> _Duplicates;
		/// <summary>
		/// In the Windows Forms designer pattern, components added to this container are disposed
		/// along with it, which covers non-visual parts such as the timers declared below.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The DevExpress BarManager owns the bars and bar items that follow. Items must be
		/// registered with it before they can appear on a bar or menu.
		/// </summary>
		private BarManager barManager1;
		/// <summary>
		/// The standard toolbar, the main menu bar and the status bar are three separate Bar
		/// objects under the same manager.
		/// </summary>
		private Bar barStandardButtons;
		private Bar barMainMenu;
		private Bar barStatus;
		private BarStaticItem barStaticItemModified;
		private BarStaticItem barLocationLabel;
		/// <summary>
		/// The four dock controls, one for each edge, are the areas where the manager's bars can be
		/// docked.
		/// </summary>
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		/// <summary>
		/// One of four progress-bar repository items declared in this class (1 to 4). Repository
		/// items hold editor settings that bar edit items can share.
		/// </summary>
		private RepositoryItemProgressBar repositoryItemProgressBar1;
		private BarStaticItem barStatusLabel;
		private BarButtonItem mnuFileNew;
		private BarSubItem mnuFile;
		private BarButtonItem mnuFileOpen;
		private BarButtonItem mnuFileSave;
		private BarButtonItem mnuFileSaveAs;
		private BarButtonItem mnuFileClose;
		private BarButtonItem mnuFileProperties;
		private BarButtonItem mnuFileExit;
		private BarSubItem mnuEdit;
		private BarButtonItem mnuEditCut;
		private BarButtonItem mnuEditCopy;
		private BarButtonItem mnuEditPaste;
		private BarSubItem mnuView;
		private BarSubItem mnuHelp;
		private BarButtonItem mnuHelpAbout;
		private BarSubItem mnuHelpLogfile;
		private BarCheckItem mnuHelpLogfileDebug;
		private BarButtonItem mnuHelpLogfileOpen;
		private BarButtonItem mnuHelpLogfileFind;
		private BarSubItem mnuTools;
		/// <summary>
		/// The printing system object for the DevExpress printing library imported above.
		/// </summary>
		private PrintingSystem printingSystem1;
		private BarButtonItem mnuEditUndo;
		private BarButtonItem mnuEditRedo;
		private BarListItem mnuFileRecentFiles;
		/// <summary>
		/// DefaultLookAndFeel sets the default DevExpress skin for controls that do not override
		/// it.
		/// </summary>
		private DefaultLookAndFeel defaultLookAndFeel1;
		private BarButtonItem mnuEditOptions;
		private BarButtonItem mnuHelpTestException;
		private BarButtonItem barButtonNotification;
		private Timer timerNotificationMsg;
		private BarButtonItem mnuViewLayerManager;
		private BarButtonItem mnuLoadingRules;
		private BarAndDockingController barAndDockingController1;
		/// <summary>
		/// The DevExpress dock manager hosts the DockPanel fields below, each of which holds its
		/// content in a ControlContainer.
		/// </summary>
		private DevExpress.XtraBars.Docking.DockManager dockManager1;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
		/// <summary>
		/// The scenario list box has six named buttons. listBoxControl1 and panelControl2 have six
		/// buttons named simpleButton1 to simpleButton6.
		/// </summary>
		private ListBoxControl listBoxScenarios;
		private PanelControl panelControl1;
		private SimpleButton btnRename;
		private SimpleButton btnHide;
		private SimpleButton btnDisplay;
		private SimpleButton btnDuplicateScenario;
		private SimpleButton btnDeleteScenario;
		private SimpleButton btnNewScenario;
		private ListBoxControl listBoxControl1;
		private PanelControl panelControl2;
		private SimpleButton simpleButton1;
		private SimpleButton simpleButton2;
		private SimpleButton simpleButton3;
		private SimpleButton simpleButton4;
		private SimpleButton simpleButton5;
		private SimpleButton simpleButton6;
		private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
		/// <summary>
		/// The layer manager dock panel. Its content container and the ucLayerManager control are
		/// declared further down.
		/// </summary>
		private DevExpress.XtraBars.Docking.DockPanel dockLayerManager;
		private DevExpress.XtraBars.Docking.ControlContainer conLayerMgr;
		private BarButtonItem mnuTestCreatePoints;
		private BarButtonItem mnuTestCreateSurface;
		private BarButtonItem mnuEVSelectTool;
		private Bar barViewTools;
		private BarButtonItem mnu3DRotateTool;
		private BarButtonItem mnuZoomTool;
		private BarButtonItem mnuZoomInTool;
		private BarButtonItem mnuZoomOutTool;
		private BarButtonItem mnuUndoZoomTool;
		private BarButtonItem mnuRotateViewsTool;
		private BarButtonItem mnuMeasureTool;
		private BarButtonItem mnuPanTool;
		private BarButtonItem mnuZoomAllTool;
		private BarButtonItem mnuNorthTool;
		private BarButtonItem mnuUnlockHoles;
		private Bar barSurveyTools;
		private BarButtonItem mnuPointTool;
		private BarButtonItem mnuTextTool;
		private BarButtonItem mnuTextBigger;
		private BarButtonItem mnuArrowTool;
		private BarButtonItem mnuLaserWizard;
		private BarButtonItem mnuSurveyPtTool;
		private BarButtonItem mnuSurfaceManager;
		private BarButtonItem mnuPolyLineTool;
		private BarButtonItem mnuPolyGonTool;
		private BarButtonItem mnuBaselineTool;
		private BarButtonItem mnuGradePegTool;
		private BarButtonItem mnuCircleTool;
		private Bar barBlastDesignTools;
		private BarButtonItem mnuHoleTool;
		private BarButtonItem mnuRowTool;
		private BarButtonItem mnuProfileTool;
		private BarButtonItem mnuOptimizeTool;
		private BarButtonItem mnuHoleMeasureTool;
		private BarButtonItem mnuVolumeTool;
		private BarButtonItem mnuTableView;
		private BarButtonItem mnuDummyTool;
		private BarButtonItem mnuPatternTool;
		private BarButtonItem mnuPackRowsTool;
		private BarButtonItem mnuMarkOutTool;
		private BarButtonItem mnuFrontRowTool;
		private BarButtonItem mnuBoreTrackTool;
		private Bar barLoadingTools;
		private BarButtonItem mnuLoadingTool;
		private BarButtonItem mnuTieTool;
		private BarButtonItem mnuLeadinTool;
		private BarButtonItem mnuInHoleDetLoadingTool;
		private BarButtonItem mnuHoleLabelTool;
		private BarButtonItem mnuIkonLoggerTool;
		private BarButtonItem mnuMonitorPtTool;
		private BarButtonItem mnuEBSSetTool;
		private BarButtonItem mnuEBSVeeSetTool;
		private BarButtonItem mnuEBSTimeSetTool;
		private BarButtonItem mnuEBSRowSetTool;
		private BarButtonItem mnuEBSOpeningPtTool;
		private Bar barEBSTools;
		private DevExpress.XtraBars.Docking.DockPanel dockWindowManager;
		private DevExpress.XtraBars.Docking.ControlContainer conWindowMgr;
		private ucFloatingWindowManager ucFloatingWindowManager1;
		private DevExpress.XtraBars.Docking.DockPanel dockISPalette;
		private DevExpress.XtraBars.Docking.ControlContainer conISPalette;
		private BarButtonItem mnuViewWindowManager;
		private BarSubItem mnuFilePrintSub;
		private BarButtonItem mnuFilePrintReports;
		private BarButtonItem mnuEditProperties;
		private BarButtonItem mnuHelpSessionLog;
		private BarButtonItem mnuHelpRevisions;
		private BarButtonItem mnuFileSaveAsTemplate;
		private BarSubItem mnuFileImport;
		private BarSubItem mnuFileExport;
		private BarButtonItem mnuEditCopyImage;
		private BarButtonItem mnuFileMerge;
		private BarButtonItem mnuFileImportText;
		private BarButtonItem mnuFileImportDXF;
		private BarButtonItem mnuFileExportText;
		private BarButtonItem mnuFileExportDXF;
		private BarSubItem mnuEditSelect;
		private BarButtonItem mnuEditSelectAll;
		private BarButtonItem mnuEditSelectNone;
		private BarButtonItem mnuEditSelectLike;
		private BarButtonItem mnuEditSelectExactly;
		private BarButtonItem mnuEditSelectReverseOrder;
		private BarButtonItem mnuEditEdit;
		private BarButtonItem mnuEditDelete;
		private BarButtonItem mnuEditBlastOutcomes;
		private BarButtonItem mnuEditResourceAvailability;
		private BarButtonItem mnuViewAll;
		private BarButtonItem mnuViewCollarsOnly;
		private BarButtonItem mnuViewBlastView;
		private BarButtonItem mnuViewVisibilityManager;
		private BarCheckItem mnuViewLoading;
		private BarSubItem mnuCalculations;
		private BarButtonItem mnuCalculationsVisualize;
		private BarButtonItem mnuCalculationsAngleInitiation;
		private BarButtonItem mnuCalculationsFirstMovement;
		private BarButtonItem mnuCalculationsBurdenRelief;
		private BarButtonItem mnuCalculationsTimeEnvelope;
		private BarButtonItem mnuCalculationsQuantities;
		private BarSubItem mnuCalculationsEnvironmental;
		private BarButtonItem mnuCalculationsEnvironmentalVibrationPrediction;
		private BarButtonItem mnuCalculationsEnvironmentalVibrationMap;
		private BarButtonItem mnuCalculationsEnvironmentalAirblastPrediction;
		private BarButtonItem mnuCalculationsEnvironmentalAirblastMap;
		private BarSubItem mnuToolsHoles;
		private BarSubItem mnuToolsRows;
		private BarSubItem mnuToolsTies;
		private BarSubItem mnuToolsEBS;
		private BarSubItem mnuToolsAutoLoading;
		private BarSubItem mnuToolsSurfaces;
		private BarSubItem mnuToolsConvert;
		private BarSubItem mnuToolsProducts;
		private BarButtonItem mnuToolsHolesAddAtPoints;
		private BarButtonItem mnuToolsHolesAddAlongPolyline;
		private BarButtonItem mnuToolsHolesEmpty;
		private BarButtonItem mnuToolsHolesEditLoading;
		private BarButtonItem mnuToolsHolesCheckForDuplicates;
		private BarButtonItem mnuToolsHolesFindHolesByID;
		private BarButtonItem mnuToolsHolesFindHolesEmpty;
		private BarButtonItem mnuToolsHolesFindHolesMisfires;
		private BarButtonItem mnuToolsHolesMoveToSelectedPoints;
		private BarButtonItem mnuToolsHolesCreatePointsAtGrade;
		private BarButtonItem mnuToolsHolesCreatePointsAtGradeWithBoretrak;
		private BarButtonItem mnuFileImportSurpac;
		private BarButtonItem mnuFileExportQuantities;
		private BarButtonItem mnuFileExportFiringDataCosines;
		private BarButtonItem mnuToolsRowsCreateRow;
		private BarButtonItem mnuToolsRowsAddHolesToRow;
		private BarButtonItem mnuToolsTiesShowPalette;
		private BarButtonItem mnuToolsTiesFlipTies;
		private BarButtonItem mnuToolsTiesDeleteTieUp;
		private BarButtonItem mnuToolsEBSDeprogramEBS;
		private BarButtonItem mnuToolsTiesDeprogramManuallySetHoles;
		private BarButtonItem mnuToolsTiesConvertPyroToEBS;
		private BarButtonItem mnuToolsTiesAddSubtractTime;
		private BarButtonItem mnuToolsTiesReprogramEBS;
		private BarButtonItem mnuToolsTiesCopyTimesBetweenHorizons;
		private BarButtonItem mnuToolsAutoLoadingApply;
		private BarButtonItem mnuToolsAutoloadingEdit;
		private BarButtonItem mnuToolsAutoloadingClear;
		/// <summary>
		/// The OpenGL view control from EVLibrary. It is one of the form's controls, like those
		/// around it.
		/// </summary>
		private EVOpenGLControl glControl1;
		private Bar barDrawingTools;
		private BarButtonItem mnuDimensionTool;
		private Bar barBlastManagement;
		/// <summary>
		/// Written with its full namespace even though Galmevo.EVLibrary is imported, because
		/// ucLayerManager sits in the nested Forms namespace, which is not imported.
		/// </summary>
		private Galmevo.EVLibrary.Forms.ucLayerManager frmLayerManager1;
		private PopupMenu popupMenuUndoMenu;
		/// <summary>
		/// A bar edit item for choosing a layer. Its editor settings come from a repository combo
		/// box item such as the one declared just after.
		/// </summary>
		private BarEditItem barLayerCombo;
		private RepositoryItemProgressBar repositoryItemProgressBar2;
		private RepositoryItemComboBox repositoryItemComboLayers;
		private PopupMenu popupMenuTools;
		private BarButtonItem barButtonItem2;
		private BarSubItem barSubItem1;
		private BarButtonItem mnuFilePrintView;
		private BarButtonItem mnuViewOverviewWindow;
		private BarButtonItem mnuLockHolesTool;
		private BarButtonItem mnuNorthPointTool;
		/// <summary>
		/// The target-radius button. The popup container and spin editor for the radius are
		/// declared further down.
		/// </summary>
		private BarButtonItem barButtonTargetRadius;
		private RepositoryItemSpinEdit repositoryItemSpinEdit1;
		private BarLargeButtonItem mnuISPaletteAddProduct;
		private BarButtonItem barPopupISPaletteSelect;
		private BarButtonItem barPopupISPaletteClear;
		/// <summary>
		/// Public, unlike most controls here, so code outside this class can reach this palette
		/// control directly.
		/// </summary>
		public ucISPalette ucISPalette1;
		private BarButtonItem mnuViewFlyThru;
		private BarButtonItem mnuViewBullseye;
		private BarButtonItem mnuEditDesignData;
		private BarButtonItem mnuToolsSurfacesBatterTool;
		private BarButtonItem mnuViewHorizontalSlice;
		private BarButtonItem mnuToolsCrossSection;
		private BarButtonItem mnuTestReport;
		/// <summary>
		/// The right and left auto-hide containers hold dock panels that are collapsed to an edge.
		/// </summary>
		private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
		private DevExpress.XtraBars.Docking.DockPanel dockViewDataMgr;
		private DevExpress.XtraBars.Docking.ControlContainer conViewDataMgr;
		/// <summary>
		/// A progress bar on a bar edit item. The class implements IProgressStatusControl, and this
		/// status-bar item is one of the places progress can be shown.
		/// </summary>
		private BarEditItem barProgressBar;
		private RepositoryItemProgressBar repositoryItemProgressBar3;
		private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
		private BarButtonItem mnuCalculationsLoggers;
		private BarButtonItem mnuCalculationsFieldReport;
		private BarButtonItem mnuEditTemplates;
		private BarButtonItem mnuToolsConvertObjectToPoint;
		private BarButtonItem mnuToolsConvertSelectedToGroup;
		private BarButtonItem mnuToolsConvertSelectedToPolyline;
		private BarButtonItem mnuToolsConvertSelectedToPolygon;
		private BarButtonItem mnuToolsConvertDummyHolesToHoles;
		private BarButtonItem mnuToolsConvertHolesToDummyHoles;
		private BarButtonItem mnuToolsProductsNewSurfaceType;
		private BarButtonItem mnuToolsProductsChangeSurfaceProductType;
		private BarButtonItem mnuToolsProductsDeleteSurfaceProductType;
		private BarButtonItem mnuToolsProductsRefreshProductList;
		private BarButtonItem mnuToolsProductsReadFreshData;
		private RepositoryItemComboBox repositoryItemComboVibCurrentSite;
		private RepositoryItemSpinEdit repositoryItemSpinEdit2;
		private RepositoryItemSpinEdit repositoryItemSpinEdit3;
		private RepositoryItemProgressBar repositoryItemProgressBar4;
		private RepositoryItemComboBox repositoryItemComboVibrationSites;
		private BarButtonItem barButtonItem4;
		/// <summary>
		/// A second timer, separate from the notification timer. Each timer has its own interval
		/// and Tick handler.
		/// </summary>
		private Timer timerHoleSearchRadius;
		private BarButtonItem mnuHelpOpenGLConsole;

		private DevExpress.XtraBars.Docking.DockPanel dockEBSHoleView;
		private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
		private BarButtonItem mnuTestEBSHoleView;
	    /// <summary>
	    /// Public, so other classes can reach this loading chart directly.
	    /// </summary>
	    public Galmevo.CommonDesign.Controls.LoadingChart loadingChart1;
	    private BarButtonItem mnuTBTestMethod;
	    private DevExpress.XtraBars.Docking.DockPanel dockEBSControls;
	    private DevExpress.XtraBars.Docking.ControlContainer conEBSToolbar;
	    private ucEBSToolBar ucEBSTool1;
	    private BarButtonItem mnuToolsEBSOptions;
	    private BarButtonItem mnuFileExportDeckTable;
	    private BarButtonItem mnuToolsHolesSetLoadingF;
	    private BarButtonItem mnuToolsEBSAdjustIntervals;
	    private BarButtonItem mnuToolHolesConcatenate;
	    private BarButtonItem mnuToolsConvertCirclesToPolygons;
	    private BarButtonItem mnuToolsSurfaceCreateSurface;
	    private BarButtonItem mnuToolsSurfaceCreateBreaklines;
	    private BarButtonItem mnuToolsSurfaceCreatePointSet;
	    private BarButtonItem mnuToolsConvertCreateContours;
	    private BarButtonItem mnuToolsSurfaceCreateSegmentPoints;
	    private BarButtonItem mnuToolsConvertExpandSurface;
	    private BarButtonItem mnuToolsConvertSimplifySurface;
	    private BarButtonItem mnuToolsSurfaceSimplifyWithSmoothing;
	    private BarButtonItem mnuToolsSurfaceDecimateSurface;
	    private BarButtonItem mnuToolsSurfaceMoveOntoSurface;
	    private BarButtonItem mnuToolsSurfaceClipSurfaceToPolygon;
	    private BarButtonItem mnuToolsConvertCreateIntersectionLineAndSurface;
	    private BarButtonItem mnuToolsSurfaceIntersectionGradePegSurface;
	    private BarButtonItem mnuToolsSurfaceIntersectionMultipleSurfaces;
	    private BarButtonItem mnuToolsSurfaceBenchLayoutPolyline;
	    private BarButtonItem mnuToolsSurfaceSectionXYExport;
	    private BarButtonItem mnuToolsSurveyCentreGravityPolygons;
	    private BarButtonItem mnuToolsSurveyClipPolylineInsidePolygon;
	    private BarButtonItem mnuHelpRestoreLayout;
	    private BarButtonItem mnuToolsReportDesigner;
	    private BarButtonItem mnuHelpCheckTranslation;
	    private BarButtonItem mnuCalculationsExceptions;
	    private BarCheckItem mnuReverseDrawOrder;
	    private BarButtonItem mnuToolsSurveyStations;
	    /// <summary>
	    /// A horizon selector placed on a bar, with the combo box repository item declared on the
	    /// next line.
	    /// </summary>
	    private BarEditItem barHorizonSelect;
	    private RepositoryItemComboBox repositoryItemComboHorizons;
	    private BarStaticItem barNoStrataMode;
	    /// <summary>
	    /// A popup container that holds the spin editor for the target radius declared next.
	    /// </summary>
	    private PopupControlContainer popupControlTargetRadius;
	    private SpinEdit spinTargetRadius;
	    private BarButtonItem mnuViewRowCheckView;
	    private BarSubItem mnuToolsGeneralFunctions;
	    private BarButtonItem mnuToolsGeneralExpandPolygon;
	    private BarButtonItem mnuToolsGeneralMoveCopyEntities;
	    private BarButtonItem mnuEditSelectInvert;
	    private BarButtonItem mnuViewSectionView;
	    private BarButtonItem mnuFileImportIntercepts;
	    private BarButtonItem mnuToolsHolesCreatePolylineOfBoretrak;
	    private BarButtonItem mnuToolsHolesResetDesignTrack;
	    private BarButtonItem mnuHelpContents;
	    private BarButtonItem mnuFileExportIredes;
	    private BarButtonItem mnuFileImportBlastMetrixObj;
	    private BarButtonItem mnuToolsConvertToPolylines;
	    private BarButtonItem mnuToolsConvertToPolygons;
	    private BarButtonItem mnuToolsCreateIntersectionTwoSurfaces2;
	    private BarButtonItem mnuToolsHolesCreatePointsAtToe;
	    private BarButtonItem mnuConvertPtsMonitorPts;
	    private BarButtonItem mnuToolsHolesClearIntercepts;
	    private BarButtonItem mnuToolsRowsDetachHoles;
	    /// <summary>
	    /// A BackgroundWorker runs its DoWork handler on a thread-pool thread. Its progress and
	    /// completion events run on the synchronization context that started it, which is the UI
	    /// thread when started from the form.
	    /// </summary>
	    private System.ComponentModel.BackgroundWorker backgroundWorker1;
	    private BarButtonItem mnuToolsHolesCorrectSliceDirection;
	    private BarButtonItem mnuFileExportLoadSheet;
	    private BarButtonItem mnuSnapToObject;
	    private BarButtonItem barDoNothing;
	    private PopupControlContainer popupControlContainer1;
	    private BarButtonItem barLegendEdit;
	    private SimpleButton btnTextCWise;
	    private SimpleButton btnTextDown;
	    private SimpleButton btnTextAntiCWise;
	    private SimpleButton btnTextRight;
	    private SimpleButton btnTextReset;
	    private SimpleButton btnTextLeft;
	    private SimpleButton btnTextLarger;
	    private SimpleButton btnTextUp;
	    private SimpleButton btnTextSmaller;
	    private BarSubItem mnuCalculationsBlis;
	    /// <summary>
	    /// Two separate save dialogs, one for overlays and one for POI files, so each can keep its
	    /// own filter and last path.
	    /// </summary>
	    private SaveFileDialog saveBLISOverlayDialog;
	    private SaveFileDialog saveBLISPOIDialog;
	    private BarButtonItem mnuHelpFindMissingObjects;
	    private BarButtonItem mnuToolsGeneralPolygonArea;
	    private BarButtonItem barButtonItem5;
	    private BarButtonItem mnuToolsEBSEditIncrements;
	    private BarButtonItem mnuToolsBlisLogoff;
	    private BarButtonItem mnuFileImportXolFile;
	    private BarButtonItem mnuFileMineSight3D;
	    private BarButtonItem mnuFileExportMineSight3D;
	    private BarButtonItem mnuToolsProjectLineToSurface;
	    private BarButtonItem mnuFillPolygonWizard;
	    private BarButtonItem mnuViewSetBlastOrientation;
	    private BarButtonItem mnuBlisGetAvmTemplates;
	    private BarButtonItem mnuBlisPutAvmTemplate;
	    private BarButtonItem mnuBlisExportOverlay;
	    private BarButtonItem mnuBlisExportPOI;
	    private BarButtonItem mnuToolsDrillBetweenLinesTool;
	    private BarButtonItem barButtonItem6;
	    private BarButtonItem mnuToolsRelabelDuplicates;
	    private BarButtonItem mnuToolsEBSCLearFlags;
	    private BarButtonItem mnuToolsVibrationAnalysis;
	    private BarButtonItem mnuEditResourceCostScheme;
	    private BarButtonItem mnuEditSiteCoordinateSystem;
	    private BarButtonItem mnuCalculationsProjectCosts;
	    private BarButtonItem mnuToolsGeneralMarkClearanceZone;
	    private BarSubItem mnuCalculationsMSWVibration;
	    private BarButtonItem mnuCalculationsMSWVibrationModel;
	    private BarButtonItem mnuCalculationsMSWAutoVibrationModel;
	    private BarButtonItem mnuCalculationsMSWScaleLawCalculator;
	    private BarButtonItem mnuFileImportCBlast;
	    private BarButtonItem mnuFileExportEls;
	    private BarButtonItem mnuFileExportSurpac;
	    private BarButtonItem mnuFileImportDxfHoleTracks;
	    private BarButtonItem mnuCalculationsFragmentationMap;
	    private BarButtonItem mnuToolsRockManager;
	    private BarButtonItem mnuFileImportIKN;
	    private BarButtonItem mnuHelpCheckForUpdates;
	    private BarButtonItem mnuCosmosExportDrillPlan;
	    private BarButtonItem mnuCosmosImportDrillPlan;
	    private BarSubItem mnuCosmosEnvironment;
	    /// <summary>
	    /// Four environment check items. Each BarCheckItem has its own checked state, so choosing
	    /// one item does not uncheck the others.
	    /// </summary>
	    private BarCheckItem mnuCheckCosmosDevelopmentEnvironment;
	    private BarCheckItem mnuCheckCosmosTestEnvironment;
	    private BarCheckItem mnuCheckCosmosProductionEnvironment;
	    private BarCheckItem mnuCheckCosmosLocalEnvironment;
	    private BarButtonItem mnuViewPlanView;
	    private BarCheckItem mnuCheckIconsNew;
	    private BarSubItem mnuToolbarIconStyle;
	    private BarCheckItem mnuCheckIconsClassic;
	    private BarButtonItem mnuToolsMWDClearEnergy;
	    private BarButtonItem mnuToolsHolesFindHolesNext;
	    private BarSubItem mnuToolsHoleFindHoles;
	    private ucViewCustomData ucViewCustomData2;
	    private BarButtonItem mnuToolsHolesFindHolesWithChargingData;
	    private BarStaticItem barStatusEnd;
	    private BarButtonItem mnuToolsHolesFindHolesUnprogrammedEBSInits;
	    private BarButtonItem mnuToolsHolesFindHolesNoInitiators;
	    private BarSubItem mnuLanguage;
	    /// <summary>
	    /// Nine language check items follow, from English to Norwegian.
	    /// </summary>
	    private BarCheckItem mnuLanguageEnglish;
	    private BarCheckItem mnuLanguageSpanish;
	    private BarCheckItem mnuLanguageFrench;
	    private BarCheckItem mnuLanguageRussian;
	    private BarCheckItem mnuLanguageGerman;
	    private BarCheckItem mnuLanguageIndonesian;
	    private BarCheckItem mnuLanguageSimplifiedChinese;
	    private BarCheckItem mnuLanguageSwedish;
	    private BarCheckItem mnuLanguageNorwegian;
	    /// <summary>
	    /// Three display-unit check items: metric, imperial, and imperial in feet and inches. The
	    /// parent sub-menu is declared between them.
	    /// </summary>
	    private BarCheckItem mnuDisplayUnitsMetric;
	    private BarCheckItem mnuDisplayUnitsImperial;
	    private BarSubItem mnuDisplayUnits;
	    private BarCheckItem mnuDisplayUnitsImperialFeetAndInches;
	    private BarButtonItem mnuToolsHolesFindHolesByEBSInitID;
	    private BarButtonItem mnuToolsHolesFindHolesWirelessDrxID;
	    private BarButtonItem mnuToolsHolesFindHolesWirelessBoosterID;
	    private BarButtonItem mnuFileExportLeica;
	    private BarButtonItem mnuFileExportStrataIntercepts;
	    private BarStaticItem barStaticItem1;
	    private BarSubItem barFileExportStrataIntercepts;
	    private BarButtonItem mnuFileNewFromTemplate;
	    private PopupMenu popupMenuLoadingTool;
	    private BarButtonItem btnApplyHoles;
	    private Bar barBlastIqTools;
	    private BarButtonItem mnuToolsHolesDeleteOutsidePolygon;
	    private BarButtonItem mnuToolsLoadingReapply;
	    private BarButtonItem mnuToolsGeneralCreateBlastBounds;
	    private BarButtonItem mnuViewGrid;
	    /// <summary>
	    /// The grid popup holds the radio group of spacing choices declared next. The snap and
	    /// volume-calculator popups below pair with their radio groups in the same way.
	    /// </summary>
	    private PopupControlContainer popupShowGrid;
	    private RadioGroup radioGridSpacing;
	    private BarButtonItem mnuViewFilterAndSearch;
	    /// <summary>
	    /// The filter-and-search dock panel. Its container and control follow it.
	    /// </summary>
	    private DevExpress.XtraBars.Docking.DockPanel dockFilterAndSearch;
	    private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
	    private ucFilterAndSearch ucFilterAndSearch1;
	    private PopupControlContainer popupControlContainer3;
	    private RadioGroup radioSnapToOptions;
	    private BarButtonItem mnuFileImportLasFiles;
	    private BarButtonItem mnuToolsHolesClearAllIntercepts;
	    private BarButtonItem mnuFileImportIredesMwd;
	    private BarButtonItem mnuToolsAutoLoadingInitiationRules;
	    private BarButtonItem mnuToolsApplyInitRules;
	    private BarButtonItem mnuToolsHolesGammaProfileLogging;
	    private BarButtonItem mnuToolsSurfacesExpandSurface;
	    private BarButtonItem mnuToolsSurfacesImproveSurface;
	    private BarButtonItem mnuGammaProfileTool;
	    private BarButtonItem mnuFileImportMwdSingleFile;
	    private BarButtonItem btnFilterSelected;
	    private BarButtonItem mnuFileImportDeviShotBoretrakStrFile;
	    private BarButtonItem mnuFileImportDeviShotBoretrakCsvFile;
	    private BarButtonItem mnuFileImportDeviGyroBoretrakCsvFile;
	    private BarSubItem mnuFileImportHoleDeviationFiles;
	    private BarButtonItem mnuCalculationsDashboard;
	    private BarButtonItem mnuToolsHolesSetTopIntercept;
	    private BarButtonItem mnuBlastiqMoveHoles;
	    private BarButtonItem mnuFileImportBoretrakCarlsonDRL;
	    private BarButtonItem mnuBlastIQExportHoleHistories;
	    private BarButtonItem mnuBlastIQSetSiteAndResources;
	    private BarButtonItem mnuBlastIQExportDeckHistories;
	    private BarButtonItem mnuBlastIQBlastProperties;
	    private BarButtonItem mnuBlastIQPlanNotes;
	    private BarButtonItem mnuFileImportLasLidarFiles;
	    private BarButtonItem mnuVolumeOverviewTool;
	    private BarSubItem mnuBlastIQAvm;
	    private BarButtonItem mnuBlastIQAvmSelectDomain;
	    private BarButtonItem mnuBlastIQAvmSubmitJob;
	    private BarButtonItem mnuFileExportFiringExtendedCosines;
	    private BarButtonItem mnuEncodingPathTool;
	    /// <summary>
	    /// The encoding-path dock panel and its bar control sit alongside the _EncodingPathTool
	    /// field declared near the top.
	    /// </summary>
	    private DevExpress.XtraBars.Docking.DockPanel dockEncodingPath;
	    private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
	    private ucEncodingPathBar ucEncodingPathBar1;
	    private BarButtonItem mnuFileImportObjFile;
	    private BarButtonItem mnuBlastIQAvmJobQueue;
	    private BarButtonItem mnuFileImportIredesPlanFile;
	    private BarButtonItem mnuFileExportStrataPositions;
	    private BarButtonItem mnuFileExportStrataDepths;
	    private BarButtonItem mnuToolsGeneralCreateMidpoints;
	    private BarButtonItem mnuToolsHolesCreateFromLines;
	    private BarButtonItem mnuToolsGeneralBulkEdit;
	    private BarButtonItem mnuToolsSurfaceMinimum;
	    private BarButtonItem mnuToolsSurfaceMaximum;
	    private BarButtonItem mnuToolsExtendLineToIntersection;
	    private BarButtonItem mnuHelpTestIkonTiming;
	    private BarButtonItem mnuBlastIQImportFiredHolePositions;
	    private BarButtonItem mnuFlyrockCalculatorTool;
	    private BarButtonItem mnuEBSAdvTimingLineTool;
	    private BarButtonItem mnuFileImportRhinoData;
	    private BarButtonItem mnuBlastIQEditActualLoading;
	    private BarButtonItem mnuFileImportSurpacDtm;
	    private BarButtonItem mnuHelpSelectVisualStyle;
	    private BarButtonItem mnuPrintMgrTool;
	    private BarButtonItem mnuViewSummaryBlock;
	    private BarButtonItem mnuFileImportIredesSandvik;
	    private BarButtonItem mnuFileImportIredesQuality;
	    private BarButtonItem mnuBlastIqBlastReport;
	    private BarButtonItem mnuToolsHolesCreatePointsAtChargeToe;
	    private BarButtonItem mnuFileImportImageOverlay;
	    private BarButtonItem mnuFileExportKml;
	    private BarButtonItem mnuToolsHolesButtCheck;
	    private BarButtonItem mnuFileImportGeoTif;
	    private BarButtonItem mnuViewVolumeOverview;
	    private BarButtonItem mnuHelpRequestBlastiqLicence;
	    private BarButtonItem mnuFileExportProfileLogs;
	    private BarButtonItem mnuToolsHolesClearProfileLogging;
	    private BarButtonItem mnuToolsClearActuals;
	    private BarButtonItem mnuToolsSurveyAssessment;
	    /// <summary>
	    /// Written in full even though DevExpress.Utils is imported. The full name resolves to the
	    /// same type.
	    /// </summary>
	    private DevExpress.Utils.ToolTipController toolTipController1;
	    private BarButtonItem mnuVolumeCalculatorMode3;
	    private PopupControlContainer popupControlContainer2;
	    private RadioGroup radioVolumeCalculatorMode;
	    /// <summary>
	    /// The licence revocation timer. It is declared in the same way as the other timers.
	    /// </summary>
	    private Timer timerLicenceRevocation;
	    private BarButtonItem barButtonItem1;
	    private BarButtonItem mnuFileImportIredesQualityUpdate;
	    private BarButtonItem mnuFileExportKmz;
	    private BarButtonItem mnuToolsProductsRefreshProducts;
	    private BarButtonItem mnuToolsProductsUpdateProducts;
	    private BarButtonItem mnuFileImportBulkRhinoData;
	    private BarButtonItem mnuFileImportMonitoringPoints;
	    private BarButtonItem mnuCalculationsTimeEnvelopeOverview;
	    private BarButtonItem mnuFileImportKml;
	    private BarButtonItem mnuHelpSendFeedback;
	    private BarButtonItem mnuViewBurdenCheckView;
	    private BarButtonItem mnuViewFrontRowVolumeView;
	    private BarButtonItem mnuToolsGeneralOffsetPolyline;
	    private BarButtonItem mnuToolsGeneralCurvedReference;
	    private BarButtonItem mnuBlastIQDownloadHelixFile;
	    private BarButtonItem mnuBlastIQSelectHelixSite;
	    private BarButtonItem mnuBlastIQUploadHelixFile;
	    private BarButtonItem mnuFilePrintBlastReport;
	    private BarButtonItem mnuSwapProducts;

		/// <summary>
		/// user32 PostMessage adds a message to the queue of the thread that owns hWnd and returns
		/// without waiting for it to be handled. The Int32 result is the Win32 BOOL: nonzero if the
		/// message was queued, zero if not. For example, posting WMAPP_FORCECLOSE with zero wParam
		/// and lParam queues message 0x8006 to the target window.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		public static extern Int32 PostMessage(IntPtr hWnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);
	}
}
