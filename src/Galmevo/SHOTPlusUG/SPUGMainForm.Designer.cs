namespace Galmevo.SHOTPlusUG
{
    using Galmevo.CommonDesign.Controls;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraPrinting;
    using Galmevo.EVLibrary;
    using Galmevo.EVLibrary.Forms;
    using Galmevo.SPUground.Forms;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;

    public partial class SPUGMainForm : DevExpress.XtraEditors.XtraForm, System.ComponentModel.ISynchronizeInvoke, Calnoza.WinForms.INotifyObserver
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPUGMainForm));
            this.glControl1 = new Galmevo.EVLibrary.EVOpenGLControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barStandardButtons = new DevExpress.XtraBars.Bar();
            this.mnuFileNew = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileOpen = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileSave = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFilePrintReports = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFilePrintPlan = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditDelete = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditUndo = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuUndoMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mnuEditRedo = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditCut = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.mnuFile = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileSaveAsTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileClose = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImport = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileImportTxtFiles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportDxfFiles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportStrFiles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportSurpacDtm = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportSurpacStrings = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportSptHoles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExport = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileExportTextFile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExportDxf = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExportQuantities = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExportFiringDataCosines = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExportFiringExtendedCosines = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExportShotplusT = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFilePrint = new DevExpress.XtraBars.BarSubItem();
            this.mnuFilePrintRings = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileRecentFiles = new DevExpress.XtraBars.BarListItem();
            this.mnuEdit = new DevExpress.XtraBars.BarSubItem();
            this.mnuEditCopyImage = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelect = new DevExpress.XtraBars.BarSubItem();
            this.mnuEditSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectNone = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectLike = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectExact = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectInvert = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditEditSelected = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditProgramSettings = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditDisplayUnits = new DevExpress.XtraBars.BarSubItem();
            this.mnuEditDisplayUnitsMetric = new DevExpress.XtraBars.BarCheckItem();
            this.mnuEditDisplayUnitsImperial = new DevExpress.XtraBars.BarCheckItem();
            this.mnuDisplayUnitsImperialFeetAndInches = new DevExpress.XtraBars.BarCheckItem();
            this.mnuEditTemplates = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditBlastProperties = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditBlastOutcomes = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditResourceCostSchema = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditResourceAvailability = new DevExpress.XtraBars.BarButtonItem();
            this.mnuView = new DevExpress.XtraBars.BarSubItem();
            this.mnuViewViewEverything = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewCollarsOnly = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewReverseDrawOrder = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewLayerManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewVisibilityManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewWindowManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewFilterAndSearch = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewRingManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewTimingDependency = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewLoggerAssignment = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanViewWindow = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewHoleLoading = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculations = new DevExpress.XtraBars.BarSubItem();
            this.mnuCalculationsVisualise = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculationsTimingEnvelope = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculationsQuantities = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculationsProjectCosts = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculationsTimingDependency = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculationsEbsLoggingReport = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculationsEbsFieldReport = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTools = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsAutoLoading = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsAutoLoadingApply = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsAutoLoadingEdit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsAutoLoadingClear = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvert = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsConvertSelectedToPoints = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertSelectedToGroupOfPoints = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertSelectedToPolyline = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertSelectedToPolygon = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertCompositeToPolyline = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertPolylinesToComposite = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertSelectedDummyHolesToHoles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertHolesToDummyHoles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertHolesToPolylines = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertCirclesToPolygons = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertPolygonsToPolylines = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertPolylinesToPolygons = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertLineToHole = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbs = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsEbsAddSubtractTimes = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbsAdjustIntervals = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbsAddEbsDetonator = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbsDeprogramEbs = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbsFindIkonId = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbsRemoveTiming = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbsFindHolesInTimeWindow = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEbsPreferences = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHoles = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsHolesMakeRingFromSelected = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesAddSelectedHolesToRing = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesReverseHoles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesEmpty = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesRemoveTiming = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesEditLoading = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsFindEmptyHole = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesFindMisfire = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsProducts = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsProductsReadFreshData = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsProductsRefreshAvailable = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralFunctions = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsGeneralClipPolylines = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralCreateCentreOfMass = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralExpandPolygon = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralMoveCopyEntities = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsTies = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsTiesShowPalette = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsTiesFlipSelectedTies = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsTiesDeleteTieup = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsReportDesigner = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelp = new DevExpress.XtraBars.BarSubItem();
            this.mnuHelpContents = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpAbout = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpRevisions = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpCheckForUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpRequestBlastIqLicence = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpActivation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpManageProductKeys = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpLogfile = new DevExpress.XtraBars.BarSubItem();
            this.mnuHelpLogfileDebug = new DevExpress.XtraBars.BarCheckItem();
            this.mnuHelpLogfileFind = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpLogfileOpen = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpLogfileSessionLog = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpOpenGLConsole = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpCheckFormsTranslation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpTestMethod = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpRestoreUILayout = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHelpSendEmailSupport = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.barStatusModified = new DevExpress.XtraBars.BarStaticItem();
            this.barLocationLabel = new DevExpress.XtraBars.BarStaticItem();
            this.barProgressBar = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.barLayerCombo = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboLayers = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barStatusLabel = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonNotification = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonTargetRadius = new DevExpress.XtraBars.BarButtonItem();
            this.popupControlTargetRadius = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.spinTargetRadius = new DevExpress.XtraEditors.SpinEdit();
            this.barEBSTools = new DevExpress.XtraBars.Bar();
            this.mnuEbsLeadinTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEBSSetTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEbsDeckSetTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEbsAdjustTimingTool = new DevExpress.XtraBars.BarButtonItem();
            this.barViewTools = new DevExpress.XtraBars.Bar();
            this.mnuEVSelectTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRotateViewsTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuNorthTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
            this.barLegendEdit = new DevExpress.XtraBars.BarButtonItem();
            this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.btnTextCWise = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextAntiCWise = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextRight = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextReset = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextLeft = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextLarger = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnTextSmaller = new DevExpress.XtraEditors.SimpleButton();
            this.mnuViewGrid = new DevExpress.XtraBars.BarButtonItem();
            this.popupControlContainer2 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.radioGridSpacing = new DevExpress.XtraEditors.RadioGroup();
            this.mnuViewHoleIdsAtCollar = new DevExpress.XtraBars.BarCheckItem();
            this.barDrawingTools = new DevExpress.XtraBars.Bar();
            this.mnuPointTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPolylineTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPolygonTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCircleTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuArrowTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDimensionTool = new DevExpress.XtraBars.BarButtonItem();
            this.barLoadingTools = new DevExpress.XtraBars.Bar();
            this.mnuLeadinTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTieTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDummyTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHoleLabelTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsPlanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsSectionTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuLoadingTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDrillDirectionTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewHoleTable = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockWindowManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucFloatingWindowManager1 = new Galmevo.SPUground.Forms.ucFloatingWindowManager();
            this.dockRingManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer7 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucRingManager1 = new Galmevo.SPUground.Forms.ucRingManager();
            this.dockLoggerAssignment = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucLoggerAssignment1 = new Galmevo.SPUground.Forms.ucLoggerAssignment();
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockLayerManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.frmLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
            this.dockViewDataMgr = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucSPUGViewCustomData1 = new Galmevo.SPUground.Forms.ucSPUGViewCustomData();
            this.dockFilterAndSearch = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer10 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucFilterAndSearch1 = new Galmevo.SPUground.Forms.ucFilterAndSearch();
            this.dockEBSHoleView = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.loadingChart1 = new Galmevo.CommonDesign.Controls.LoadingChart(this.components);
            this.dockISPalette = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer6 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucISPalette1 = new Galmevo.SPUground.Forms.ucISPalette();
            this.dockRingViewControls = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer9 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucRingViewControls1 = new Galmevo.SPUground.Forms.ucRingViewControls();
            this.dockEBSControls = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer5 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucEBSTool1 = new Galmevo.SPUground.Forms.ucEBSToolBar();
            this.dockTimingDependency = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer8 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucTimingDependency1 = new Galmevo.SPUground.Forms.ucTimingDependency();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewZoomAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewZoomIn = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewZoomOut = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewUndoZoom = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuTools2 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenuTools3 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.timerNotificationMsg = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.timerHoleSearchRadius = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuUndoMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboLayers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlTargetRadius)).BeginInit();
            this.popupControlTargetRadius.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinTargetRadius.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
            this.popupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer2)).BeginInit();
            this.popupControlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGridSpacing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerLeft.SuspendLayout();
            this.dockWindowManager.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.dockRingManager.SuspendLayout();
            this.controlContainer7.SuspendLayout();
            this.dockLoggerAssignment.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            this.hideContainerRight.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.dockLayerManager.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.dockViewDataMgr.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            this.dockFilterAndSearch.SuspendLayout();
            this.controlContainer10.SuspendLayout();
            this.dockEBSHoleView.SuspendLayout();
            this.controlContainer4.SuspendLayout();
            this.dockISPalette.SuspendLayout();
            this.controlContainer6.SuspendLayout();
            this.dockRingViewControls.SuspendLayout();
            this.controlContainer9.SuspendLayout();
            this.dockEBSControls.SuspendLayout();
            this.controlContainer5.SuspendLayout();
            this.dockTimingDependency.SuspendLayout();
            this.controlContainer8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
            // 
            // glControl1
            // 
            this.glControl1.AllowTabSelected = false;
            this.glControl1.BackColor = System.Drawing.Color.Black;
            this.glControl1.BlackBackground = true;
            this.glControl1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.glControl1, "glControl1");
            this.glControl1.GridMode = Galmevo.EVLibrary.EVGridMode.Point;
            this.glControl1.Name = "glControl1";
            this.glControl1.Perspective = false;
            this.barManager1.SetPopupContextMenu(this.glControl1, this.popupMenuTools);
            this.glControl1.ShowAxes = true;
            this.glControl1.ViewCursor = System.Windows.Forms.Cursors.Default;
            this.glControl1.VSync = false;
            this.glControl1.Load += new System.EventHandler(this.GlControl1_Load);
            this.glControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.GlControl1_Paint);
            this.glControl1.Resize += new System.EventHandler(this.GlControl1_Resize);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barStandardButtons,
            this.barMainMenu,
            this.barStatus,
            this.barEBSTools,
            this.barViewTools,
            this.barDrawingTools,
            this.barLoadingTools});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories5"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories6"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories7"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories8")))});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barStatusModified,
            this.barLocationLabel,
            this.barStatusLabel,
            this.barProgressBar,
            this.mnuFile,
            this.mnuFileNew,
            this.mnuFileOpen,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.mnuFileClose,
            this.mnuEdit,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuHelp,
            this.mnuHelpAbout,
            this.mnuHelpContents,
            this.mnuHelpLogfile,
            this.mnuHelpLogfileFind,
            this.mnuHelpLogfileOpen,
            this.mnuHelpLogfileDebug,
            this.mnuHelpOpenGLConsole,
            this.mnuView,
            this.mnuCalculations,
            this.mnuHelpRevisions,
            this.mnuHelpActivation,
            this.mnuHelpLogfileSessionLog,
            this.mnuHelpRestoreUILayout,
            this.mnuHelpCheckFormsTranslation,
            this.mnuHelpSendEmailSupport,
            this.mnuFileExit,
            this.mnuFileRecentFiles,
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.barButtonNotification,
            this.mnuFileImport,
            this.mnuFilePrint,
            this.mnuEditDelete,
            this.mnuFilePrintPlan,
            this.mnuFilePrintReports,
            this.mnuEditCopyImage,
            this.mnuEditSelect,
            this.mnuEditEditSelected,
            this.mnuEditProgramSettings,
            this.mnuEVSelectTool,
            this.barLayerCombo,
            this.mnuZoomTool,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuUndoZoomTool,
            this.mnuRotateViewsTool,
            this.mnuPanTool,
            this.mnuZoomAllTool,
            this.mnu3DRotateTool,
            this.mnuNorthTool,
            this.mnuPointTool,
            this.mnuPolygonTool,
            this.mnuTextTool,
            this.mnuPolylineTool,
            this.mnuMeasureTool,
            this.mnuDimensionTool,
            this.mnuViewPlanView,
            this.mnuFileImportDxfFiles,
            this.mnuFileImportStrFiles,
            this.mnuFileImportTxtFiles,
            this.mnuEBSSetTool,
            this.mnuHoleLabelTool,
            this.mnuToolsAutoLoadingEdit,
            this.mnuLoadingTool,
            this.mnuTools,
            this.mnuToolsAutoLoading,
            this.mnuToolsAutoLoadingApply,
            this.mnuToolsAutoLoadingClear,
            this.mnuTieTool,
            this.mnuLeadinTool,
            this.mnuViewAll,
            this.mnuViewZoomAll,
            this.mnuViewZoomIn,
            this.mnuViewZoomOut,
            this.mnuViewUndoZoom,
            this.mnuEditBlastProperties,
            this.mnuEditSelectAll,
            this.mnuEditSelectNone,
            this.mnuEditSelectLike,
            this.mnuEditSelectExact,
            this.mnuEditSelectInvert,
            this.mnuEditResourceAvailability,
            this.mnuCircleTool,
            this.mnuViewViewEverything,
            this.mnuViewCollarsOnly,
            this.mnuViewLayerManager,
            this.mnuViewVisibilityManager,
            this.mnuViewWindowManager,
            this.mnuViewReverseDrawOrder,
            this.mnuToolsConvert,
            this.mnuToolsHoles,
            this.mnuToolsHolesMakeRingFromSelected,
            this.mnuToolsConvertLineToHole,
            this.mnuToolsHolesReverseHoles,
            this.mnuViewRingManager,
            this.mnuViewHoleLoading,
            this.mnuEditBlastOutcomes,
            this.mnuCalculationsQuantities,
            this.mnuCalculationsProjectCosts,
            this.mnuCalculationsVisualise,
            this.mnuCalculationsTimingEnvelope,
            this.mnuToolsConvertSelectedToPoints,
            this.mnuToolsConvertSelectedToGroupOfPoints,
            this.mnuToolsConvertSelectedToPolyline,
            this.mnuToolsConvertSelectedToPolygon,
            this.mnuToolsConvertSelectedDummyHolesToHoles,
            this.mnuToolsConvertHolesToDummyHoles,
            this.mnuToolsConvertCirclesToPolygons,
            this.mnuToolsConvertPolygonsToPolylines,
            this.mnuToolsConvertPolylinesToPolygons,
            this.mnuToolsEbs,
            this.mnuToolsProducts,
            this.mnuToolsProductsReadFreshData,
            this.mnuToolsProductsRefreshAvailable,
            this.mnuToolsGeneralFunctions,
            this.mnuToolsGeneralClipPolylines,
            this.mnuToolsGeneralCreateCentreOfMass,
            this.mnuToolsGeneralExpandPolygon,
            this.mnuToolsGeneralMoveCopyEntities,
            this.mnuToolsTies,
            this.mnuToolsReportDesigner,
            this.mnuToolsTiesShowPalette,
            this.mnuToolsTiesFlipSelectedTies,
            this.mnuToolsTiesDeleteTieup,
            this.mnuCalculationsEbsLoggingReport,
            this.mnuCalculationsEbsFieldReport,
            this.mnuViewTimingDependency,
            this.mnuHelpTestMethod,
            this.mnuToolsHolesEmpty,
            this.mnuToolsHolesRemoveTiming,
            this.mnuToolsHolesEditLoading,
            this.mnuToolsFindEmptyHole,
            this.mnuToolsHolesFindMisfire,
            this.mnuDummyTool,
            this.mnuCalculationsTimingDependency,
            this.mnuToolsHolesAddSelectedHolesToRing,
            this.mnuHelpManageProductKeys,
            this.mnuHelpCheckForUpdates,
            this.mnuViewLoggerAssignment,
            this.mnuEditResourceCostSchema,
            this.mnuToolsEbsAddSubtractTimes,
            this.mnuToolsEbsAdjustIntervals,
            this.mnuToolsEbsDeprogramEbs,
            this.mnuToolsEbsFindIkonId,
            this.mnuToolsEbsRemoveTiming,
            this.mnuToolsEbsPreferences,
            this.mnuToolsEbsAddEbsDetonator,
            this.mnuArrowTool,
            this.mnuFileExport,
            this.mnuFileExportTextFile,
            this.mnuFileExportDxf,
            this.mnuFileExportQuantities,
            this.mnuEbsLeadinTool,
            this.mnuEbsDeckSetTool,
            this.mnuViewHoleTable,
            this.barButtonTargetRadius,
            this.barLegendEdit,
            this.barButtonItem1,
            this.mnuFileImportSurpacDtm,
            this.mnuEbsAdjustTimingTool,
            this.mnuFilePrintRings,
            this.mnuViewGrid,
            this.mnuEditDisplayUnits,
            this.mnuEditDisplayUnitsMetric,
            this.mnuEditDisplayUnitsImperial,
            this.mnuDisplayUnitsImperialFeetAndInches,
            this.mnuViewFilterAndSearch,
            this.mnuFileSaveAsTemplate,
            this.mnuEditTemplates,
            this.mnuViewHoleIdsAtCollar,
            this.mnuToolsConvertCompositeToPolyline,
            this.mnuToolsConvertPolylinesToComposite,
            this.mnuToolsPlanTool,
            this.mnuToolsSectionTool,
            this.mnuToolsConvertHolesToPolylines,
            this.mnuFileExportFiringDataCosines,
            this.mnuFileExportFiringExtendedCosines,
            this.mnuToolsEbsFindHolesInTimeWindow,
            this.mnuFileImportSurpacStrings,
            this.mnuViewPlanViewWindow,
            this.mnuFileExportShotplusT,
            this.mnuFileImportSptHoles,
            this.mnuDrillDirectionTool,
            this.mnuHelpRequestBlastIqLicence});
            this.barManager1.MainMenu = this.barMainMenu;
            this.barManager1.MaxItemId = 212;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemComboLayers});
            this.barManager1.ShowFullMenus = true;
            this.barManager1.StatusBar = this.barStatus;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarManager1_ItemClick);
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // barStandardButtons
            // 
            this.barStandardButtons.BarName = "Standard buttons";
            this.barStandardButtons.DockCol = 0;
            this.barStandardButtons.DockRow = 1;
            this.barStandardButtons.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barStandardButtons.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrintReports, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrintPlan),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCut, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditPaste)});
            this.barStandardButtons.OptionsBar.AllowQuickCustomization = false;
            this.barStandardButtons.OptionsBar.DisableClose = true;
            this.barStandardButtons.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barStandardButtons, "barStandardButtons");
            this.barStandardButtons.VisibleChanged += new System.EventHandler(this.BarStandardButtons_VisibleChanged);
            // 
            // mnuFileNew
            // 
            resources.ApplyResources(this.mnuFileNew, "mnuFileNew");
            this.mnuFileNew.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileNew.Id = 5;
            this.mnuFileNew.ImageOptions.DisabledImageIndex = 13;
            this.mnuFileNew.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileNew.ImageOptions.ImageIndex")));
            this.mnuFileNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileNew_ItemClick);
            // 
            // mnuFileOpen
            // 
            resources.ApplyResources(this.mnuFileOpen, "mnuFileOpen");
            this.mnuFileOpen.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileOpen.Id = 6;
            this.mnuFileOpen.ImageOptions.DisabledImageIndex = 15;
            this.mnuFileOpen.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileOpen.ImageOptions.ImageIndex")));
            this.mnuFileOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O);
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileOpen_ItemClick);
            // 
            // mnuFileSave
            // 
            resources.ApplyResources(this.mnuFileSave, "mnuFileSave");
            this.mnuFileSave.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileSave.Id = 7;
            this.mnuFileSave.ImageOptions.DisabledImageIndex = 31;
            this.mnuFileSave.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileSave.ImageOptions.ImageIndex")));
            this.mnuFileSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileSave_ItemClick);
            // 
            // mnuFilePrintReports
            // 
            resources.ApplyResources(this.mnuFilePrintReports, "mnuFilePrintReports");
            this.mnuFilePrintReports.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFilePrintReports.Id = 42;
            this.mnuFilePrintReports.ImageOptions.DisabledImageIndex = 21;
            this.mnuFilePrintReports.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFilePrintReports.ImageOptions.ImageIndex")));
            this.mnuFilePrintReports.Name = "mnuFilePrintReports";
            this.mnuFilePrintReports.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFilePrintReports_ItemClick);
            // 
            // mnuFilePrintPlan
            // 
            resources.ApplyResources(this.mnuFilePrintPlan, "mnuFilePrintPlan");
            this.mnuFilePrintPlan.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFilePrintPlan.Id = 41;
            this.mnuFilePrintPlan.ImageOptions.DisabledImageIndex = 19;
            this.mnuFilePrintPlan.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFilePrintPlan.ImageOptions.ImageIndex")));
            this.mnuFilePrintPlan.Name = "mnuFilePrintPlan";
            this.mnuFilePrintPlan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFilePrintPlan_ItemClick);
            // 
            // mnuEditDelete
            // 
            resources.ApplyResources(this.mnuEditDelete, "mnuEditDelete");
            this.mnuEditDelete.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditDelete.Id = 40;
            this.mnuEditDelete.ImageOptions.DisabledImageIndex = 5;
            this.mnuEditDelete.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditDelete.ImageOptions.ImageIndex")));
            this.mnuEditDelete.Name = "mnuEditDelete";
            this.mnuEditDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuEditDelete_ItemClick);
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.mnuEditUndo, "mnuEditUndo");
            this.mnuEditUndo.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditUndo.DropDownControl = this.popupMenuUndoMenu;
            this.mnuEditUndo.Id = 34;
            this.mnuEditUndo.ImageOptions.DisabledImageIndex = 33;
            this.mnuEditUndo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditUndo.ImageOptions.ImageIndex")));
            this.mnuEditUndo.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuEditUndo_ItemClick);
            // 
            // popupMenuUndoMenu
            // 
            this.popupMenuUndoMenu.Manager = this.barManager1;
            this.popupMenuUndoMenu.Name = "popupMenuUndoMenu";
            this.popupMenuUndoMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.PopupMenuUndoMenu_BeforePopup);
            // 
            // mnuEditRedo
            // 
            resources.ApplyResources(this.mnuEditRedo, "mnuEditRedo");
            this.mnuEditRedo.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditRedo.Id = 35;
            this.mnuEditRedo.ImageOptions.DisabledImageIndex = 23;
            this.mnuEditRedo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditRedo.ImageOptions.ImageIndex")));
            this.mnuEditRedo.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y);
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuEditRedo_ItemClick);
            // 
            // mnuEditCut
            // 
            resources.ApplyResources(this.mnuEditCut, "mnuEditCut");
            this.mnuEditCut.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditCut.Id = 11;
            this.mnuEditCut.ImageOptions.DisabledImageIndex = 3;
            this.mnuEditCut.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditCut.ImageOptions.ImageIndex")));
            this.mnuEditCut.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X);
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuEditCut_ItemClick);
            // 
            // mnuEditCopy
            // 
            resources.ApplyResources(this.mnuEditCopy, "mnuEditCopy");
            this.mnuEditCopy.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditCopy.Id = 12;
            this.mnuEditCopy.ImageOptions.DisabledImageIndex = 17;
            this.mnuEditCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditCopy.ImageOptions.ImageIndex")));
            this.mnuEditCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuEditCopy_ItemClick);
            // 
            // mnuEditPaste
            // 
            resources.ApplyResources(this.mnuEditPaste, "mnuEditPaste");
            this.mnuEditPaste.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditPaste.Id = 13;
            this.mnuEditPaste.ImageOptions.DisabledImageIndex = 1;
            this.mnuEditPaste.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditPaste.ImageOptions.ImageIndex")));
            this.mnuEditPaste.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V);
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuEditPaste_ItemClick);
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuView),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculations),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTools),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuHelp)});
            this.barMainMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barMainMenu, "barMainMenu");
            // 
            // mnuFile
            // 
            resources.ApplyResources(this.mnuFile, "mnuFile");
            this.mnuFile.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFile.Id = 4;
            this.mnuFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSaveAsTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileClose),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileRecentFiles, true)});
            this.mnuFile.Name = "mnuFile";
            // 
            // mnuFileSaveAs
            // 
            resources.ApplyResources(this.mnuFileSaveAs, "mnuFileSaveAs");
            this.mnuFileSaveAs.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileSaveAs.Id = 8;
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileSaveAs_ItemClick);
            // 
            // mnuFileSaveAsTemplate
            // 
            resources.ApplyResources(this.mnuFileSaveAsTemplate, "mnuFileSaveAsTemplate");
            this.mnuFileSaveAsTemplate.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileSaveAsTemplate.Id = 187;
            this.mnuFileSaveAsTemplate.Name = "mnuFileSaveAsTemplate";
            this.mnuFileSaveAsTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileSaveAsTemplate_ItemClick);
            // 
            // mnuFileClose
            // 
            resources.ApplyResources(this.mnuFileClose, "mnuFileClose");
            this.mnuFileClose.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileClose.Id = 9;
            this.mnuFileClose.Name = "mnuFileClose";
            this.mnuFileClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileClose_ItemClick);
            // 
            // mnuFileImport
            // 
            resources.ApplyResources(this.mnuFileImport, "mnuFileImport");
            this.mnuFileImport.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileImport.Id = 37;
            this.mnuFileImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportTxtFiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportDxfFiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportStrFiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportSurpacDtm),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportSurpacStrings),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportSptHoles)});
            this.mnuFileImport.Name = "mnuFileImport";
            // 
            // mnuFileImportTxtFiles
            // 
            resources.ApplyResources(this.mnuFileImportTxtFiles, "mnuFileImportTxtFiles");
            this.mnuFileImportTxtFiles.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileImportTxtFiles.Id = 68;
            this.mnuFileImportTxtFiles.ImageOptions.DisabledImageIndex = 75;
            this.mnuFileImportTxtFiles.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileImportTxtFiles.ImageOptions.ImageIndex")));
            this.mnuFileImportTxtFiles.Name = "mnuFileImportTxtFiles";
            this.mnuFileImportTxtFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileImportTxtFiles_ItemClick);
            // 
            // mnuFileImportDxfFiles
            // 
            resources.ApplyResources(this.mnuFileImportDxfFiles, "mnuFileImportDxfFiles");
            this.mnuFileImportDxfFiles.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileImportDxfFiles.Id = 66;
            this.mnuFileImportDxfFiles.ImageOptions.DisabledImageIndex = 69;
            this.mnuFileImportDxfFiles.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileImportDxfFiles.ImageOptions.ImageIndex")));
            this.mnuFileImportDxfFiles.Name = "mnuFileImportDxfFiles";
            this.mnuFileImportDxfFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileImportDxfFiles_ItemClick);
            // 
            // mnuFileImportStrFiles
            // 
            resources.ApplyResources(this.mnuFileImportStrFiles, "mnuFileImportStrFiles");
            this.mnuFileImportStrFiles.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileImportStrFiles.Id = 67;
            this.mnuFileImportStrFiles.ImageOptions.DisabledImageIndex = 71;
            this.mnuFileImportStrFiles.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileImportStrFiles.ImageOptions.ImageIndex")));
            this.mnuFileImportStrFiles.Name = "mnuFileImportStrFiles";
            this.mnuFileImportStrFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuFileImportStrFiles_ItemClick);
            // 
            // mnuFileImportSurpacDtm
            // 
            resources.ApplyResources(this.mnuFileImportSurpacDtm, "mnuFileImportSurpacDtm");
            this.mnuFileImportSurpacDtm.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileImportSurpacDtm.Id = 176;
            this.mnuFileImportSurpacDtm.Name = "mnuFileImportSurpacDtm";
            this.mnuFileImportSurpacDtm.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportSurpacDtm_ItemClick);
            // 
            // mnuFileImportSurpacStrings
            // 
            resources.ApplyResources(this.mnuFileImportSurpacStrings, "mnuFileImportSurpacStrings");
            this.mnuFileImportSurpacStrings.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileImportSurpacStrings.Id = 206;
            this.mnuFileImportSurpacStrings.Name = "mnuFileImportSurpacStrings";
            this.mnuFileImportSurpacStrings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportSurpacStrings_ItemClick);
            // 
            // mnuFileImportSptHoles
            // 
            resources.ApplyResources(this.mnuFileImportSptHoles, "mnuFileImportSptHoles");
            this.mnuFileImportSptHoles.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileImportSptHoles.Id = 209;
            this.mnuFileImportSptHoles.Name = "mnuFileImportSptHoles";
            this.mnuFileImportSptHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportSptHoles_ItemClick);
            // 
            // mnuFileExport
            // 
            resources.ApplyResources(this.mnuFileExport, "mnuFileExport");
            this.mnuFileExport.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExport.Id = 166;
            this.mnuFileExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExportTextFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExportDxf),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExportQuantities),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExportFiringDataCosines),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExportFiringExtendedCosines),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExportShotplusT)});
            this.mnuFileExport.Name = "mnuFileExport";
            // 
            // mnuFileExportTextFile
            // 
            resources.ApplyResources(this.mnuFileExportTextFile, "mnuFileExportTextFile");
            this.mnuFileExportTextFile.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExportTextFile.Id = 167;
            this.mnuFileExportTextFile.Name = "mnuFileExportTextFile";
            this.mnuFileExportTextFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportText_ItemClick);
            // 
            // mnuFileExportDxf
            // 
            resources.ApplyResources(this.mnuFileExportDxf, "mnuFileExportDxf");
            this.mnuFileExportDxf.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExportDxf.Id = 168;
            this.mnuFileExportDxf.Name = "mnuFileExportDxf";
            this.mnuFileExportDxf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportDXF_ItemClick);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }
    }
}
