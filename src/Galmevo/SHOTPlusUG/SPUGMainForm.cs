/*
 * Main application window, built on a DevExpress form and also registered as an observer of the
 * notification system. This part declares the window's constants, its designer-created menus,
 * docks and controls, its runtime state fields and its constructor. The constructor runs startup
 * in a fixed order: build the controls, set up logging and notifications, optionally synchronise
 * resources, load the resource library, apply user preferences, and then hide the splash screen.
 * Most runtime fields start at default values here and are changed elsewhere in the class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Diagnostics;

using System.Threading;
using System.Text;

using SPUground.Classes.Logic.Importing;
using SPUground.Classes.Logic.Blaster;
using SPUground.Classes.Logic.BlastingState;
using SPUground.Classes.Logic.DrillPlan;
using SPUground.Classes.Logic.EBS;

using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPUground;
using Galmevo.SPUground.Classes;
using Galmevo.SPUground.CommandPattern;
using Galmevo.SPUground.Controllers;
using Galmevo.SPUground.Forms;
using Galmevo.SPUground.Properties;
using QuateLio;
using Galmevo.CommonDesign;
using OpenTK;
using OpenTK.Graphics.OpenGL;

using Calnoza.WinForms;
using Calnoza.Utils;
using Calnoza.Utils.IO;

using C5;
using Galmevo.SPUground.Classes.Logic.EBS;
using Galmevo.QuateLio;
using Galmevo.ProtGalmevo;
using Galmevo.ProtGalmevo.Gel;
using Galmevo.SPUground.Controls;

namespace Galmevo.SHOTPlusUG
{
    public partial class SPUGMainForm : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.INotifyObserver
    {          
        /// <summary>
        /// Title text for the application. Because it is a const, its value is compiled into every
        /// place that uses it.
        /// </summary>
        private const string APP_DISPLAY_NAME = "SHOTPlus™ Underground";

        /// <summary>
        /// Help address kept as an instance field rather than a const, so each form instance can
        /// hold its own value.
        /// </summary>
        private string helpAddress = "https://www.blasting-help.example/link/shotplus-ug";
        private string releaseNotesAddress = "https://www.blasting-help.example/link/release-notes";

        /// <summary>
        /// Base numbers of the standard Win32 private message ranges: WM_USER is 0x0400 and WM_APP
        /// is 0x8000.
        /// </summary>
        public const int WM_USER = 1024; 
        public const int WM_APP = 32768; 

        /// <summary>
        /// Custom window message ids, offsets from the bases above: 1024 + 5 = 1029, 1024 + 6 =
        /// 1030, and 32768 + 6 = 32774. They are public so other code can post them to this window,
        /// for example through PostMessage.
        /// </summary>
        public const int WMUSER_UPDATECONFIG = WM_USER + 5; 
        public const int WMUSER_UPDATEAVAILABLESOFT = WM_USER + 6;
        public const int WMAPP_FORCECLOSE = WM_APP + 6;

        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it need no null
        /// check before a file is set.
        /// </summary>
        private string _FileName = "";
        private string _LastFilePath = "";
        /// <summary>
        /// Recent-file paths. The list is created empty at construction and is never null.
        /// </summary>
        private List<string> _MRUFiles = new List<string>(); 

        /// <summary>
        /// Created by a field initializer, so it exists before the constructor body runs and before
        /// InitializeComponent builds any control.
        /// </summary>
        ToolManager _ToolManager = new ToolManager();  

        private string _LayoutDefaultsRestore = "";

        private int _LegendBottom = 0;
          
        /// <summary>
        /// Starts false; the constructor shown never changes it.
        /// </summary>
        private bool _FormLoaded = false;

        private bool _FormClosing = false;
        private bool _ManualSet = false;
        /// <summary>
        /// Set once in the constructor from CheckBDIsRunning. When true, the startup resource
        /// synchronisation is skipped.
        /// </summary>
        private bool _BDIsRunning = false;

        /// <summary>
        /// Not assigned in the constructor, so it is null right after construction.
        /// </summary>
        private SPUGBlast _Project;
        
        private const int DOCK_PANEL_HEADER_HEIGHT = 46; 

        /// <summary>
        /// Fixed count of 10 for the recent-files feature.
        /// </summary>
        private const int MAX_RECENT_FILES = 10; 

        /// <summary>
        /// Static and not readonly, unlike the consts around it, so every instance of the form
        /// shares one value that can change at runtime.
        /// </summary>
        private static bool START_IN_PERSPECTIVE = false;   

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The designer-created bars, menus, dock panels and controls from here on are null until
        /// InitializeComponent assigns them. Nothing may touch them before that call.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barStandardButtons;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarStaticItem barStatusModified;
        private DevExpress.XtraBars.BarStaticItem barLocationLabel;
        private DevExpress.XtraBars.BarStaticItem barStatusLabel;
        private DevExpress.XtraBars.BarEditItem barProgressBar;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraBars.BarSubItem mnuFile;
        private DevExpress.XtraBars.BarButtonItem mnuFileNew;
        private DevExpress.XtraBars.BarButtonItem mnuFileOpen;
        private DevExpress.XtraBars.BarButtonItem mnuFileSave;
        private DevExpress.XtraBars.BarButtonItem mnuFileSaveAs;
        private DevExpress.XtraBars.BarButtonItem mnuFileClose;
        private DevExpress.XtraBars.BarSubItem mnuEdit;
        private DevExpress.XtraBars.BarButtonItem mnuEditCut;
        private DevExpress.XtraBars.BarButtonItem mnuEditCopy;
        private DevExpress.XtraBars.BarButtonItem mnuEditPaste;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarSubItem mnuHelp;
        private DevExpress.XtraBars.BarButtonItem mnuHelpAbout;
        private DevExpress.XtraBars.BarButtonItem mnuHelpContents;
        private DevExpress.XtraBars.BarSubItem mnuHelpLogfile;
        private DevExpress.XtraBars.BarButtonItem mnuHelpLogfileFind;
        private DevExpress.XtraBars.BarButtonItem mnuHelpLogfileOpen;
        private DevExpress.XtraBars.BarCheckItem mnuHelpLogfileDebug;
        private DevExpress.XtraBars.BarButtonItem mnuHelpOpenGLConsole;
        private DevExpress.XtraBars.BarSubItem mnuView;
        private DevExpress.XtraBars.BarSubItem mnuCalculations;
        private DevExpress.XtraBars.BarButtonItem mnuHelpRevisions;
        private DevExpress.XtraBars.BarButtonItem mnuHelpActivation;
        private DevExpress.XtraBars.BarButtonItem mnuHelpLogfileSessionLog;
        private DevExpress.XtraBars.BarButtonItem mnuHelpRestoreUILayout;
        private DevExpress.XtraBars.BarButtonItem mnuHelpCheckFormsTranslation;
        private DevExpress.XtraBars.BarButtonItem mnuHelpSendEmailSupport;
        private DevExpress.XtraBars.BarButtonItem mnuFileExit;
        private DevExpress.XtraBars.Bar barEBSTools;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarListItem mnuFileRecentFiles;
        private System.Windows.Forms.Timer timerNotificationMsg;
        private DevExpress.XtraBars.BarButtonItem mnuEditUndo;
        private DevExpress.XtraBars.BarButtonItem mnuEditRedo;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.BarButtonItem barButtonNotification;
        private DevExpress.XtraBars.BarSubItem mnuFileImport;
        private DevExpress.XtraBars.BarSubItem mnuFilePrint;
        private DevExpress.XtraBars.BarButtonItem mnuEditDelete;
        private DevExpress.XtraBars.BarButtonItem mnuFilePrintPlan;
        private DevExpress.XtraBars.BarButtonItem mnuFilePrintReports;
        private DevExpress.XtraBars.BarButtonItem mnuEditCopyImage;
        private DevExpress.XtraBars.BarSubItem mnuEditSelect;
        private DevExpress.XtraBars.BarButtonItem mnuEditEditSelected;
        private DevExpress.XtraBars.BarButtonItem mnuEditProgramSettings;
        private DevExpress.XtraBars.Bar barViewTools;
        private DevExpress.XtraBars.BarButtonItem mnuEVSelectTool;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarEditItem barLayerCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboLayers;
        private DevExpress.XtraBars.Docking.DockPanel dockLayerManager;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private EVLibrary.Forms.ucLayerManager frmLayerManager1;
        private EVLibrary.EVOpenGLControl glControl1;
        private DevExpress.XtraBars.Docking.DockPanel dockWindowManager;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private ucFloatingWindowManager ucFloatingWindowManager1;
        private DevExpress.XtraBars.Bar barDrawingTools;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuRotateViewsTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private DevExpress.XtraBars.BarButtonItem mnuNorthTool;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraBars.BarButtonItem mnuPointTool;
        private DevExpress.XtraBars.BarButtonItem mnuPolygonTool;
        private DevExpress.XtraBars.BarButtonItem mnuTextTool;
        private DevExpress.XtraBars.BarButtonItem mnuPolylineTool;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraBars.BarButtonItem mnuDimensionTool;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportDxfFiles;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportStrFiles;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportTxtFiles;
        private DevExpress.XtraBars.PopupMenu popupMenuTools2;
        private DevExpress.XtraBars.PopupMenu popupMenuTools3;
        private DevExpress.XtraBars.PopupMenu popupMenuUndoMenu;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dockViewDataMgr;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
        private ucSPUGViewCustomData ucSPUGViewCustomData1;
        private DevExpress.XtraBars.Docking.DockPanel dockEBSHoleView;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer4;
        private CommonDesign.Controls.LoadingChart loadingChart1;
        private DevExpress.XtraBars.Docking.DockPanel dockEBSControls;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer5;
        private ucEBSToolBar ucEBSTool1;
        private DevExpress.XtraBars.BarButtonItem mnuEBSSetTool;
        private DevExpress.XtraBars.Bar barLoadingTools;
        private DevExpress.XtraBars.BarButtonItem mnuHoleLabelTool;
        private DevExpress.XtraBars.BarButtonItem mnuToolsAutoLoadingEdit;
        private DevExpress.XtraBars.BarButtonItem mnuLoadingTool;
        private DevExpress.XtraBars.BarSubItem mnuTools;
        private DevExpress.XtraBars.BarSubItem mnuToolsAutoLoading;
        private DevExpress.XtraBars.BarButtonItem mnuToolsAutoLoadingApply;
        private DevExpress.XtraBars.BarButtonItem mnuToolsAutoLoadingClear;
        private DevExpress.XtraBars.BarButtonItem mnuTieTool;
        private DevExpress.XtraBars.BarButtonItem mnuLeadinTool;
        private DevExpress.XtraBars.Docking.DockPanel dockISPalette;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer6;
        private ucISPalette ucISPalette1;
        private DevExpress.XtraBars.BarButtonItem mnuViewAll;
        private DevExpress.XtraBars.BarButtonItem mnuViewZoomAll;
        private DevExpress.XtraBars.BarButtonItem mnuViewZoomIn;
        private DevExpress.XtraBars.BarButtonItem mnuViewZoomOut;
        private DevExpress.XtraBars.BarButtonItem mnuViewUndoZoom;
        private DevExpress.XtraBars.BarButtonItem mnuEditBlastProperties;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectAll;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectNone;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectLike;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectExact;
        private DevExpress.XtraBars.BarButtonItem mnuEditSelectInvert;
        private DevExpress.XtraBars.BarButtonItem mnuEditResourceAvailability;
        private DevExpress.XtraBars.BarButtonItem mnuCircleTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewViewEverything;
        private DevExpress.XtraBars.BarButtonItem mnuViewCollarsOnly;
        private DevExpress.XtraBars.BarButtonItem mnuViewLayerManager;
        private DevExpress.XtraBars.BarButtonItem mnuViewVisibilityManager;
        private DevExpress.XtraBars.BarButtonItem mnuViewWindowManager;
        private DevExpress.XtraBars.BarCheckItem mnuViewReverseDrawOrder;
        private DevExpress.XtraBars.Docking.DockPanel dockRingManager;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer7;
        private DevExpress.XtraBars.BarSubItem mnuToolsHoles;
        private DevExpress.XtraBars.BarSubItem mnuToolsConvert;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesMakeRingFromSelected;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertLineToHole;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesReverseHoles;
        private DevExpress.XtraBars.BarButtonItem mnuViewRingManager;
        private DevExpress.XtraBars.BarButtonItem mnuViewHoleLoading;
        private DevExpress.XtraBars.BarButtonItem mnuEditBlastOutcomes;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsQuantities;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsProjectCosts;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsVisualise;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsTimingEnvelope;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertSelectedToPoints;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertSelectedToGroupOfPoints;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertSelectedToPolyline;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertSelectedToPolygon;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertSelectedDummyHolesToHoles;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertHolesToDummyHoles;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertCirclesToPolygons;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertPolygonsToPolylines;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertPolylinesToPolygons;
        private DevExpress.XtraBars.BarSubItem mnuToolsEbs;
        private DevExpress.XtraBars.BarSubItem mnuToolsProducts;
        private DevExpress.XtraBars.BarButtonItem mnuToolsProductsReadFreshData;
        private DevExpress.XtraBars.BarButtonItem mnuToolsProductsRefreshAvailable;
        private DevExpress.XtraBars.BarSubItem mnuToolsGeneralFunctions;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralClipPolylines;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralCreateCentreOfMass;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralExpandPolygon;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralMoveCopyEntities;
        private DevExpress.XtraBars.BarSubItem mnuToolsTies;
        private DevExpress.XtraBars.BarButtonItem mnuToolsReportDesigner;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTiesShowPalette;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTiesFlipSelectedTies;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTiesDeleteTieup;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsEbsLoggingReport;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsEbsFieldReport;
        private DevExpress.XtraBars.Docking.DockPanel dockTimingDependency;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer8;
        private ucTimingDependency ucTimingDependency1;
        private DevExpress.XtraBars.BarButtonItem mnuViewTimingDependency;
        private DevExpress.XtraBars.BarButtonItem mnuHelpTestMethod;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesEmpty;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesRemoveTiming;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesEditLoading;
        private DevExpress.XtraBars.BarButtonItem mnuToolsFindEmptyHole;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesFindMisfire;
        private DevExpress.XtraBars.BarButtonItem mnuDummyTool;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsTimingDependency;
        private DevExpress.XtraBars.BarButtonItem mnuToolsHolesAddSelectedHolesToRing;
        private DevExpress.XtraBars.BarButtonItem mnuHelpManageProductKeys;
        private DevExpress.XtraBars.BarButtonItem mnuHelpCheckForUpdates;
        private DevExpress.XtraBars.BarButtonItem mnuViewLoggerAssignment;
        private DevExpress.XtraBars.Docking.DockPanel dockLoggerAssignment;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private ucLoggerAssignment ucLoggerAssignment1;
        private DevExpress.XtraBars.Docking.DockPanel dockRingViewControls;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer9;
        private DevExpress.XtraBars.BarButtonItem mnuEditResourceCostSchema;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsAddSubtractTimes;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsAdjustIntervals;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsDeprogramEbs;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsFindIkonId;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsRemoveTiming;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsPreferences;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsAddEbsDetonator;
        private DevExpress.XtraBars.BarButtonItem mnuArrowTool;
        private DevExpress.XtraBars.BarSubItem mnuFileExport;
        private DevExpress.XtraBars.BarButtonItem mnuFileExportTextFile;
        private DevExpress.XtraBars.BarButtonItem mnuFileExportDxf;
        private DevExpress.XtraBars.BarButtonItem mnuFileExportQuantities;
        private DevExpress.XtraBars.BarButtonItem mnuEbsLeadinTool;
        private ucRingManager ucRingManager1;
        private ucRingViewControls ucRingViewControls1;
        private DevExpress.XtraBars.BarButtonItem mnuEbsDeckSetTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewHoleTable;
        private DevExpress.XtraBars.BarButtonItem barButtonTargetRadius;
        private DevExpress.XtraBars.PopupControlContainer popupControlTargetRadius;
        /// <summary>
        /// The constructor fills this from the "AutoConnectDist" preference after converting it to
        /// display distance units.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinTargetRadius;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer1;
        private DevExpress.XtraEditors.SimpleButton btnTextCWise;
        private DevExpress.XtraEditors.SimpleButton btnTextDown;
        private DevExpress.XtraEditors.SimpleButton btnTextAntiCWise;
        private DevExpress.XtraEditors.SimpleButton btnTextRight;
        private DevExpress.XtraEditors.SimpleButton btnTextReset;
        private DevExpress.XtraEditors.SimpleButton btnTextLeft;
        private DevExpress.XtraEditors.SimpleButton btnTextLarger;
        private DevExpress.XtraEditors.SimpleButton btnTextUp;
        private DevExpress.XtraEditors.SimpleButton btnTextSmaller;
        private DevExpress.XtraBars.BarButtonItem barLegendEdit;
        private System.Windows.Forms.Timer timerHoleSearchRadius;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportSurpacDtm;
        private DevExpress.XtraBars.BarButtonItem mnuEbsAdjustTimingTool;
        private DevExpress.XtraBars.BarButtonItem mnuFilePrintRings;
        private DevExpress.XtraBars.BarButtonItem mnuViewGrid;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer2;
        private DevExpress.XtraEditors.RadioGroup radioGridSpacing;
        private DevExpress.XtraBars.BarSubItem mnuEditDisplayUnits;
        private DevExpress.XtraBars.BarCheckItem mnuEditDisplayUnitsMetric;
        private DevExpress.XtraBars.BarCheckItem mnuEditDisplayUnitsImperial;
        private DevExpress.XtraBars.BarCheckItem mnuDisplayUnitsImperialFeetAndInches;
        private DevExpress.XtraBars.Docking.DockPanel dockFilterAndSearch;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer10;
        private ucFilterAndSearch ucFilterAndSearch1;
        private DevExpress.XtraBars.BarButtonItem mnuViewFilterAndSearch;
        private DevExpress.XtraBars.BarButtonItem mnuFileSaveAsTemplate;
        private DevExpress.XtraBars.BarButtonItem mnuEditTemplates;
        private DevExpress.XtraBars.BarCheckItem mnuViewHoleIdsAtCollar;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertCompositeToPolyline;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertPolylinesToComposite;
        private DevExpress.XtraBars.BarButtonItem mnuToolsPlanTool;
        private DevExpress.XtraBars.BarButtonItem mnuToolsSectionTool;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertHolesToPolylines;
        private DevExpress.XtraBars.BarButtonItem mnuFileExportFiringDataCosines;
        private DevExpress.XtraBars.BarButtonItem mnuFileExportFiringExtendedCosines;
        private DevExpress.XtraBars.BarButtonItem mnuToolsEbsFindHolesInTimeWindow;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportSurpacStrings;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanViewWindow;
        private DevExpress.XtraBars.BarButtonItem mnuFileExportShotplusT;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportSptHoles;
        private DevExpress.XtraBars.BarButtonItem mnuDrillDirectionTool;
        private DevExpress.XtraBars.BarButtonItem mnuHelpRequestBlastIqLicence;
        
        #region Constructor

        /// <summary>
        /// Startup runs in a fixed order. InitializeComponent comes first, then logging, the
        /// internet and process checks, notification setup, optional resource sync, the resource
        /// library, user preferences, and status resets. The splash screen is hidden only after all
        /// of these, and a few UI registrations follow it.
        /// </summary>
        public SPUGMainForm()
        {

            // Must run first, because every later step reads or writes designer-created controls.
            InitializeComponent();

            // Leaves the constructor early inside the designer, so none of the runtime startup
            // below runs there.
            if (this.DesignMode)
                return;

            // Logging is set to the most detailed level before anything else is logged, so the
            // startup messages below are recorded at that level.
            LogFile.Instance.DiagnosticLevel = Calnoza.Utils.IO.LogLevel.DebugExtensive;

            // The internet flag is read once into a local variable and used only as one of the
            // conditions for the resource sync.
            bool bHasInternet = InternetConnection.Instance.UseInternet;
            
            _BDIsRunning = QuateLio.Utilities.CheckBDIsRunning();

            // The notification manager is initialised with this form before the form registers as
            // an observer. Registration depends on the manager having been set up first.
            NotificationMgr.Initialize(this);
            NotificationMgr.RegisterObserver(this);

            if (System.Diagnostics.Debugger.IsAttached)
                LogFile.Instance.DiagnosticLevel = Calnoza.Utils.IO.LogLevel.DebugExtensive;

            // All three conditions must hold. For example, with the feature flag on, internet
            // available and the other process not running, the sync runs. If any one of these
            // fails, such as being offline, the whole block is skipped.
            if (QuateLio.SPFeatures.ResourceUpdate && bHasInternet && _BDIsRunning == false)
            {
                AppUtils.LogDebug("Running resource system...");
                // The splash text is updated before the synchronise call, which runs on the
                // constructor's thread and blocks startup until it returns. The splash is shown
                // again afterwards.
                AppUtils.SplashStatus = Properties.strResources.stCheckResourceUpdates;
                

                QuateLio.ResourceSynchronise res = new QuateLio.ResourceSynchronise();
                res.PerformSynchronise();

                AppUtils.ReShowSplashForm();
            }
            
            // Created before LoadUserPreferences runs later in the constructor, and is passed this
            // form.
            this._UIPrefs = new UserInterfacePrefsMgr(this);

            AppUtils.SplashStatus = Properties.strResources.stInitializing;
            AppUtils.LogDebug("Initialising RM resource system...");
            
            // Initialize must come before the Instance access on the next line, which reads
            // ResourceRegion from the manager.
            RMLibraryMgr.Initialize();
            RMXMLInterface RMInterface = new RMXMLInterface(RMLibraryMgr.Instance.ResourceRegion);

            // Each call passes a one-item C5 set. The three categories are loaded in turn:
            // products, then cost schemas, then resources.
            RMInterface.EnsureResourcesLoaded(new Set<ResourceRead>(ResourceRead.Products));
            RMInterface.EnsureResourcesLoaded(new Set<ResourceRead>(ResourceRead.CostSchemas));
            RMInterface.EnsureResourcesLoaded(new Set<ResourceRead>(ResourceRead.Resources));

            // The interface is handed to the library only after all three resource categories have
            // been requested.
            RMLibraryMgr.Instance.DatabaseInterface = RMInterface;

            FloatingWindowManager.Initialize();
            PrintOptions.Initialize();

            // The loading-rules settings module is registered only when that feature flag is on,
            // so otherwise its settings are unavailable.
            if (QuateLio.SPFeatures.AdvLoadingRules)
                AppSettingsMgr.RegisterModule(new OldHoleLoadingRulesSettings());

            SetFormCaption();

            AppUtils.LogDebug("Main form ready.");

            // Passes false; this runs after the caption is set and before the status and undo UI
            // are reset.
            LoadUserPreferences(false);

            try
            {
                // The stored distance defaults to 1.0, is converted to display units and is cast
                // to decimal. Any exception is swallowed, so on failure the spin edit keeps its
                // earlier value and startup goes on.
                spinTargetRadius.Value = (decimal)QuateLio.UnitsMgr.Convert(PreferenceMgr.UserData.asDouble("AutoConnectDist", 1.0), UnitType.distance);
            }
            catch (Exception)
            {
            }

            // Reads the "General/MouseWheelZoom" setting, with false when the setting is absent.
            AppUtils.ReverseMouseWheelZoom = AppUtils.UserData.asBool("General/MouseWheelZoom", false);

            // Clears the status text, then refreshes the modified indicator and the undo state, so
            // the bars match the freshly built form.
            SetStatus("");
            SetModified();
            UndoStateChanged();

            // The splash screen is hidden only after the resource and preference work above has
            // finished.
            AppUtils.HideSplashForm();

            // The EBS toolbar control is registered as a second observer, after the form itself.
            NotificationMgr.RegisterObserver(ucEBSTool1);

            EVLibrary.Forms.ThumbnailWindow.Initialise(this);

            // Adds a numeric edit class under a new name. The next line looks up the existing
            // "SMALL_MEASURE" class by name and sets it to 3 decimals. The as-cast there expects
            // those settings to be a UINumberEditSettings.
            Galmevo.WinForms.UIEditControlsMgr.AddNumEditUIClass("EBSDELAY_TIME_SUBMILLISECOND", 1, 1, 0.0, 100000.0, 1.0, true);
            (Galmevo.WinForms.UIEditControlsMgr.GetUIClassSettings("SMALL_MEASURE") as Galmevo.WinForms.UINumberEditSettings).NumDecimal = 3;
        }
        #endregion

        private UserInterfacePrefsMgr _UIPrefs;
        private Forms.TaskbarNotifier _TaskbarNotifier;
        /// <summary>
        /// Defaults to DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _LastTaskbatNotifierTime;
        /// <summary>
        /// Caption and message start empty rather than null.
        /// </summary>
        private string _LastTaskbarNotifierCaption = "";
        private string _LastTaskbarNotifierMessage = "";
        private System.Windows.Forms.Form _TaskbarNotifierParent;

        #region Patterns

        /// <summary>
        /// Win32 PostMessage puts a message on a window's queue and returns at once, without
        /// waiting for the message to be handled. A nonzero return means the message was queued.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        #endregion

        #region Frequently-used Windows

        /// <summary>
        /// Each of these window references starts null and is only set where a window is created.
        /// </summary>
        private frmQuantitiesCalculation _QuantitiesCalculationWindow = null;
        private frmTimingOverlap _TimingOverlapWindow = null;
        private TimingOverviewWindow _TimingDependency = null;
        private frmVisualiseTiming _VisualiseTimingWindow = null;
        private frmEBSFiringSummary _EBSFiringSummaryWindow = null;
        private frmEBSFieldReport _EBSFieldReportWindow = null;
        private frmSingleHoleView _LoadingWindow = null;
        private frmProjectCosts _ProjectCostsWindow = null;
        private frmHoleTableView _HoleTableViewWindow = null;
        private frmLayoutViewWindow _PlanViewWindow = null;

        #endregion

        #region Dock Panel Visibility

        private bool _UserSetBarVisibility = true;
        /// <summary>
        /// Maps each bar to a visibility flag. It starts empty, and a bar with no entry has no
        /// stored value.
        /// </summary>
        private Dictionary<DevExpress.XtraBars.Bar, bool> _BarVisibility = new Dictionary<DevExpress.XtraBars.Bar, bool>();

        #endregion

        #region Variables

        private Galmevo.EVLibrary.BaseScalePrintManager _ProjectPrintManager;      

        // Currently selected/highlighted ringViewItem
        private IRingViewable _RingViewItem = null;

        /// <summary>
        /// Defaults to false.
        /// </summary>
        private bool _PopulatingLayers;

        #endregion

        #region Hole Searching

        private frmFindHoleByIDDlg findByHoleIDDialog;
        private frmFindHoleByEBSInitIDDlg findByEBSInitIDDialog;
        /// <summary>
        /// Holds a find mode, a text and a flag. It is null until a search stores its criteria.
        /// </summary>
        private Tuple<FindHoleMode, string, bool> lastFindHoleCriteria;

        #endregion

        #region DXF Import Settings

        /// <summary>
        /// Last point recorded during DXF import, used together with the minimum distance below.
        /// </summary>
        EVLibrary.T3DVector _DxfImportLastPoint;
        /// <summary>
        /// Defaults to 0.0 until assigned.
        /// </summary>
        double _DxfImportMinDist;

        #endregion

    }
}
