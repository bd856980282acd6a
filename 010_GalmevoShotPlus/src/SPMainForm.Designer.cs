// The designer part of the main window: builds its menus, tool bars, status bar, dock panels, pop-ups
// and timers, and joins each command to its handler in the other parts of SPMainForm.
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

namespace Galmevo.ShotPlus
{
	partial class SPMainForm
	{
		/// <summary>Creates the window's components; called once from the constructor.</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.barManager1 = new BarManager(this.components);
			this.barStandardButtons = new Bar();
			this.barMainMenu = new Bar();
			this.barStatus = new Bar();
			this.barStaticItemModified = new BarStaticItem();
			this.barLocationLabel = new BarStaticItem();
			this.barDockControlTop = new BarDockControl();
			this.barDockControlBottom = new BarDockControl();
			this.barDockControlLeft = new BarDockControl();
			this.barDockControlRight = new BarDockControl();
			this.repositoryItemProgressBar1 = new RepositoryItemProgressBar();
			this.barStatusLabel = new BarStaticItem();
			this.mnuFileNew = new BarButtonItem();
			this.mnuFile = new BarSubItem();
			this.mnuFileOpen = new BarButtonItem();
			this.mnuFileSave = new BarButtonItem();
			this.mnuFileSaveAs = new BarButtonItem();
			this.mnuFileClose = new BarButtonItem();
			this.mnuFileProperties = new BarButtonItem();
			this.mnuFileExit = new BarButtonItem();
			this.mnuEdit = new BarSubItem();
			this.mnuEditCut = new BarButtonItem();
			this.mnuEditCopy = new BarButtonItem();
			this.mnuEditPaste = new BarButtonItem();
			this.mnuView = new BarSubItem();
			this.mnuHelp = new BarSubItem();
			this.mnuHelpAbout = new BarButtonItem();
			this.mnuHelpLogfile = new BarSubItem();
			this.mnuHelpLogfileDebug = new BarCheckItem();
			this.mnuHelpLogfileOpen = new BarButtonItem();
			this.mnuHelpLogfileFind = new BarButtonItem();
			this.mnuTools = new BarSubItem();
			this.printingSystem1 = new PrintingSystem(this.components);
			this.mnuEditUndo = new BarButtonItem();
			this.mnuEditRedo = new BarButtonItem();
			this.mnuFileRecentFiles = new BarListItem();
			this.defaultLookAndFeel1 = new DefaultLookAndFeel(this.components);
			this.mnuEditOptions = new BarButtonItem();
			this.mnuHelpTestException = new BarButtonItem();
			this.barButtonNotification = new BarButtonItem();
			this.timerNotificationMsg = new Timer(this.components);
			this.mnuViewLayerManager = new BarButtonItem();
			this.mnuLoadingRules = new BarButtonItem();
			this.barAndDockingController1 = new BarAndDockingController(this.components);
			this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
			this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.listBoxScenarios = new ListBoxControl();
			this.panelControl1 = new PanelControl();
			this.btnRename = new SimpleButton();
			this.btnHide = new SimpleButton();
			this.btnDisplay = new SimpleButton();
			this.btnDuplicateScenario = new SimpleButton();
			this.btnDeleteScenario = new SimpleButton();
			this.btnNewScenario = new SimpleButton();
			this.listBoxControl1 = new ListBoxControl();
			this.panelControl2 = new PanelControl();
			this.simpleButton1 = new SimpleButton();
			this.simpleButton2 = new SimpleButton();
			this.simpleButton3 = new SimpleButton();
			this.simpleButton4 = new SimpleButton();
			this.simpleButton5 = new SimpleButton();
			this.simpleButton6 = new SimpleButton();
			this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.dockLayerManager = new DevExpress.XtraBars.Docking.DockPanel();
			this.conLayerMgr = new DevExpress.XtraBars.Docking.ControlContainer();
			this.mnuTestCreatePoints = new BarButtonItem();
			this.mnuTestCreateSurface = new BarButtonItem();
			this.mnuEVSelectTool = new BarButtonItem();
			this.barViewTools = new Bar();
			this.mnu3DRotateTool = new BarButtonItem();
			this.mnuZoomTool = new BarButtonItem();
			this.mnuZoomInTool = new BarButtonItem();
			this.mnuZoomOutTool = new BarButtonItem();
			this.mnuUndoZoomTool = new BarButtonItem();
			this.mnuRotateViewsTool = new BarButtonItem();
			this.mnuMeasureTool = new BarButtonItem();
			this.mnuPanTool = new BarButtonItem();
			this.mnuZoomAllTool = new BarButtonItem();
			this.mnuNorthTool = new BarButtonItem();
			this.mnuUnlockHoles = new BarButtonItem();
			this.barSurveyTools = new Bar();
			this.mnuPointTool = new BarButtonItem();
			this.mnuTextTool = new BarButtonItem();
			this.mnuTextBigger = new BarButtonItem();
			this.mnuArrowTool = new BarButtonItem();
			this.mnuLaserWizard = new BarButtonItem();
			this.mnuSurveyPtTool = new BarButtonItem();
			this.mnuSurfaceManager = new BarButtonItem();
			this.mnuPolyLineTool = new BarButtonItem();
			this.mnuPolyGonTool = new BarButtonItem();
			this.mnuBaselineTool = new BarButtonItem();
			this.mnuGradePegTool = new BarButtonItem();
			this.mnuCircleTool = new BarButtonItem();
			this.barBlastDesignTools = new Bar();
			this.mnuHoleTool = new BarButtonItem();
			this.mnuRowTool = new BarButtonItem();
			this.mnuProfileTool = new BarButtonItem();
			this.mnuOptimizeTool = new BarButtonItem();
			this.mnuHoleMeasureTool = new BarButtonItem();
			this.mnuVolumeTool = new BarButtonItem();
			this.mnuTableView = new BarButtonItem();
			this.mnuDummyTool = new BarButtonItem();
			this.mnuPatternTool = new BarButtonItem();
			this.mnuPackRowsTool = new BarButtonItem();
			this.mnuMarkOutTool = new BarButtonItem();
			this.mnuFrontRowTool = new BarButtonItem();
			this.mnuBoreTrackTool = new BarButtonItem();
			this.barLoadingTools = new Bar();
			this.mnuLoadingTool = new BarButtonItem();
			this.mnuTieTool = new BarButtonItem();
			this.mnuLeadinTool = new BarButtonItem();
			this.mnuInHoleDetLoadingTool = new BarButtonItem();
			this.mnuHoleLabelTool = new BarButtonItem();
			this.mnuIkonLoggerTool = new BarButtonItem();
			this.mnuMonitorPtTool = new BarButtonItem();
			this.mnuEBSSetTool = new BarButtonItem();
			this.mnuEBSVeeSetTool = new BarButtonItem();
			this.mnuEBSTimeSetTool = new BarButtonItem();
			this.mnuEBSRowSetTool = new BarButtonItem();
			this.mnuEBSOpeningPtTool = new BarButtonItem();
			this.barEBSTools = new Bar();
			this.dockWindowManager = new DevExpress.XtraBars.Docking.DockPanel();
			this.conWindowMgr = new DevExpress.XtraBars.Docking.ControlContainer();
			this.ucFloatingWindowManager1 = new ucFloatingWindowManager();
			this.dockISPalette = new DevExpress.XtraBars.Docking.DockPanel();
			this.conISPalette = new DevExpress.XtraBars.Docking.ControlContainer();
			this.mnuViewWindowManager = new BarButtonItem();
			this.mnuFilePrintSub = new BarSubItem();
			this.mnuFilePrintReports = new BarButtonItem();
			this.mnuEditProperties = new BarButtonItem();
			this.mnuHelpSessionLog = new BarButtonItem();
			this.mnuHelpRevisions = new BarButtonItem();
			this.mnuFileSaveAsTemplate = new BarButtonItem();
			this.mnuFileImport = new BarSubItem();
			this.mnuFileExport = new BarSubItem();
			this.mnuEditCopyImage = new BarButtonItem();
			this.mnuFileMerge = new BarButtonItem();
			this.mnuFileImportText = new BarButtonItem();
			this.mnuFileImportDXF = new BarButtonItem();
			this.mnuFileExportText = new BarButtonItem();
			this.mnuFileExportDXF = new BarButtonItem();
			this.mnuEditSelect = new BarSubItem();
			this.mnuEditSelectAll = new BarButtonItem();
			this.mnuEditSelectNone = new BarButtonItem();
			this.mnuEditSelectLike = new BarButtonItem();
			this.mnuEditSelectExactly = new BarButtonItem();
			this.mnuEditSelectReverseOrder = new BarButtonItem();
			this.mnuEditEdit = new BarButtonItem();
			this.mnuEditDelete = new BarButtonItem();
			this.mnuEditBlastOutcomes = new BarButtonItem();
			this.mnuEditResourceAvailability = new BarButtonItem();
			this.mnuViewAll = new BarButtonItem();
			this.mnuViewCollarsOnly = new BarButtonItem();
			this.mnuViewBlastView = new BarButtonItem();
			this.mnuViewVisibilityManager = new BarButtonItem();
			this.mnuViewLoading = new BarCheckItem();
			this.mnuCalculations = new BarSubItem();
			this.mnuCalculationsVisualize = new BarButtonItem();
			this.mnuCalculationsAngleInitiation = new BarButtonItem();
			this.mnuCalculationsFirstMovement = new BarButtonItem();
			this.mnuCalculationsBurdenRelief = new BarButtonItem();
			this.mnuCalculationsTimeEnvelope = new BarButtonItem();
			this.mnuCalculationsQuantities = new BarButtonItem();
			this.mnuCalculationsEnvironmental = new BarSubItem();
			this.mnuCalculationsEnvironmentalVibrationPrediction = new BarButtonItem();
			this.mnuCalculationsEnvironmentalVibrationMap = new BarButtonItem();
			this.mnuCalculationsEnvironmentalAirblastPrediction = new BarButtonItem();
			this.mnuCalculationsEnvironmentalAirblastMap = new BarButtonItem();
			this.mnuToolsHoles = new BarSubItem();
			this.mnuToolsRows = new BarSubItem();
			this.mnuToolsTies = new BarSubItem();
			this.mnuToolsEBS = new BarSubItem();
			this.mnuToolsAutoLoading = new BarSubItem();
			this.mnuToolsSurfaces = new BarSubItem();
			this.mnuToolsConvert = new BarSubItem();
			this.mnuToolsProducts = new BarSubItem();
			this.mnuToolsHolesAddAtPoints = new BarButtonItem();
			this.mnuToolsHolesAddAlongPolyline = new BarButtonItem();
			this.mnuToolsHolesEmpty = new BarButtonItem();
			this.mnuToolsHolesEditLoading = new BarButtonItem();
			this.mnuToolsHolesCheckForDuplicates = new BarButtonItem();
			this.mnuToolsHolesFindHolesByID = new BarButtonItem();
			this.mnuToolsHolesFindHolesEmpty = new BarButtonItem();
			this.mnuToolsHolesFindHolesMisfires = new BarButtonItem();
			this.mnuToolsHolesMoveToSelectedPoints = new BarButtonItem();
			this.mnuToolsHolesCreatePointsAtGrade = new BarButtonItem();
			this.mnuToolsHolesCreatePointsAtGradeWithBoretrak = new BarButtonItem();
			this.mnuFileImportSurpac = new BarButtonItem();
			this.mnuFileExportQuantities = new BarButtonItem();
			this.mnuFileExportFiringDataCosines = new BarButtonItem();
			this.mnuToolsRowsCreateRow = new BarButtonItem();
			this.mnuToolsRowsAddHolesToRow = new BarButtonItem();
			this.mnuToolsTiesShowPalette = new BarButtonItem();
			this.mnuToolsTiesFlipTies = new BarButtonItem();
			this.mnuToolsTiesDeleteTieUp = new BarButtonItem();
			this.mnuToolsEBSDeprogramEBS = new BarButtonItem();
			this.mnuToolsTiesDeprogramManuallySetHoles = new BarButtonItem();
			this.mnuToolsTiesConvertPyroToEBS = new BarButtonItem();
			this.mnuToolsTiesAddSubtractTime = new BarButtonItem();
			this.mnuToolsTiesReprogramEBS = new BarButtonItem();
			this.mnuToolsTiesCopyTimesBetweenHorizons = new BarButtonItem();
			this.mnuToolsAutoLoadingApply = new BarButtonItem();
			this.mnuToolsAutoloadingEdit = new BarButtonItem();
			this.mnuToolsAutoloadingClear = new BarButtonItem();
			this.glControl1 = new EVOpenGLControl();
			this.barDrawingTools = new Bar();
			this.mnuDimensionTool = new BarButtonItem();
			this.barBlastManagement = new Bar();
			this.frmLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
			this.popupMenuUndoMenu = new PopupMenu(this.components);
			this.barLayerCombo = new BarEditItem();
			this.repositoryItemProgressBar2 = new RepositoryItemProgressBar();
			this.repositoryItemComboLayers = new RepositoryItemComboBox();
			this.popupMenuTools = new PopupMenu(this.components);
			this.barButtonItem2 = new BarButtonItem();
			this.barSubItem1 = new BarSubItem();
			this.mnuFilePrintView = new BarButtonItem();
			this.mnuViewOverviewWindow = new BarButtonItem();
			this.mnuLockHolesTool = new BarButtonItem();
			this.mnuNorthPointTool = new BarButtonItem();
			this.barButtonTargetRadius = new BarButtonItem();
			this.repositoryItemSpinEdit1 = new RepositoryItemSpinEdit();
			this.mnuISPaletteAddProduct = new BarLargeButtonItem();
			this.barPopupISPaletteSelect = new BarButtonItem();
			this.barPopupISPaletteClear = new BarButtonItem();
			this.ucISPalette1 = new ucISPalette();
			this.mnuViewFlyThru = new BarButtonItem();
			this.mnuViewBullseye = new BarButtonItem();
			this.mnuEditDesignData = new BarButtonItem();
			this.mnuToolsSurfacesBatterTool = new BarButtonItem();
			this.mnuViewHorizontalSlice = new BarButtonItem();
			this.mnuToolsCrossSection = new BarButtonItem();
			this.mnuTestReport = new BarButtonItem();
			this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
			this.dockViewDataMgr = new DevExpress.XtraBars.Docking.DockPanel();
			this.conViewDataMgr = new DevExpress.XtraBars.Docking.ControlContainer();
			this.barProgressBar = new BarEditItem();
			this.repositoryItemProgressBar3 = new RepositoryItemProgressBar();
			this.hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
			this.mnuCalculationsLoggers = new BarButtonItem();
			this.mnuCalculationsFieldReport = new BarButtonItem();
			this.mnuEditTemplates = new BarButtonItem();
			this.mnuToolsConvertObjectToPoint = new BarButtonItem();
			this.mnuToolsConvertSelectedToGroup = new BarButtonItem();
			this.mnuToolsConvertSelectedToPolyline = new BarButtonItem();
			this.mnuToolsConvertSelectedToPolygon = new BarButtonItem();
			this.mnuToolsConvertDummyHolesToHoles = new BarButtonItem();
			this.mnuToolsConvertHolesToDummyHoles = new BarButtonItem();
			this.mnuToolsProductsNewSurfaceType = new BarButtonItem();
			this.mnuToolsProductsChangeSurfaceProductType = new BarButtonItem();
			this.mnuToolsProductsDeleteSurfaceProductType = new BarButtonItem();
			this.mnuToolsProductsRefreshProductList = new BarButtonItem();
			this.mnuToolsProductsReadFreshData = new BarButtonItem();
			this.repositoryItemComboVibCurrentSite = new RepositoryItemComboBox();
			this.repositoryItemSpinEdit2 = new RepositoryItemSpinEdit();
			this.repositoryItemSpinEdit3 = new RepositoryItemSpinEdit();
			this.repositoryItemProgressBar4 = new RepositoryItemProgressBar();
			this.repositoryItemComboVibrationSites = new RepositoryItemComboBox();
			this.barButtonItem4 = new BarButtonItem();
			this.timerHoleSearchRadius = new Timer(this.components);
			this.mnuHelpOpenGLConsole = new BarButtonItem();
			this.dockEBSHoleView = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.mnuTestEBSHoleView = new BarButtonItem();
			this.loadingChart1 = new Galmevo.CommonDesign.Controls.LoadingChart();
			this.mnuTBTestMethod = new BarButtonItem();
			this.dockEBSControls = new DevExpress.XtraBars.Docking.DockPanel();
			this.conEBSToolbar = new DevExpress.XtraBars.Docking.ControlContainer();
			this.ucEBSTool1 = new ucEBSToolBar();
			this.mnuToolsEBSOptions = new BarButtonItem();
			this.mnuFileExportDeckTable = new BarButtonItem();
			this.mnuToolsHolesSetLoadingF = new BarButtonItem();
			this.mnuToolsEBSAdjustIntervals = new BarButtonItem();
			this.mnuToolHolesConcatenate = new BarButtonItem();
			this.mnuToolsConvertCirclesToPolygons = new BarButtonItem();
			this.mnuToolsSurfaceCreateSurface = new BarButtonItem();
			this.mnuToolsSurfaceCreateBreaklines = new BarButtonItem();
			this.mnuToolsSurfaceCreatePointSet = new BarButtonItem();
			this.mnuToolsConvertCreateContours = new BarButtonItem();
			this.mnuToolsSurfaceCreateSegmentPoints = new BarButtonItem();
			this.mnuToolsConvertExpandSurface = new BarButtonItem();
			this.mnuToolsConvertSimplifySurface = new BarButtonItem();
			this.mnuToolsSurfaceSimplifyWithSmoothing = new BarButtonItem();
			this.mnuToolsSurfaceDecimateSurface = new BarButtonItem();
			this.mnuToolsSurfaceMoveOntoSurface = new BarButtonItem();
			this.mnuToolsSurfaceClipSurfaceToPolygon = new BarButtonItem();
			this.mnuToolsConvertCreateIntersectionLineAndSurface = new BarButtonItem();
			this.mnuToolsSurfaceIntersectionGradePegSurface = new BarButtonItem();
			this.mnuToolsSurfaceIntersectionMultipleSurfaces = new BarButtonItem();
			this.mnuToolsSurfaceBenchLayoutPolyline = new BarButtonItem();
			this.mnuToolsSurfaceSectionXYExport = new BarButtonItem();
			this.mnuToolsSurveyCentreGravityPolygons = new BarButtonItem();
			this.mnuToolsSurveyClipPolylineInsidePolygon = new BarButtonItem();
			this.mnuHelpRestoreLayout = new BarButtonItem();
			this.mnuToolsReportDesigner = new BarButtonItem();
			this.mnuHelpCheckTranslation = new BarButtonItem();
			this.mnuCalculationsExceptions = new BarButtonItem();
			this.mnuReverseDrawOrder = new BarCheckItem();
			this.mnuToolsSurveyStations = new BarButtonItem();
			this.barHorizonSelect = new BarEditItem();
			this.repositoryItemComboHorizons = new RepositoryItemComboBox();
			this.barNoStrataMode = new BarStaticItem();
			this.popupControlTargetRadius = new PopupControlContainer();
			this.spinTargetRadius = new SpinEdit();
			this.mnuViewRowCheckView = new BarButtonItem();
			this.mnuToolsGeneralFunctions = new BarSubItem();
			this.mnuToolsGeneralExpandPolygon = new BarButtonItem();
			this.mnuToolsGeneralMoveCopyEntities = new BarButtonItem();
			this.mnuEditSelectInvert = new BarButtonItem();
			this.mnuViewSectionView = new BarButtonItem();
			this.mnuFileImportIntercepts = new BarButtonItem();
			this.mnuToolsHolesCreatePolylineOfBoretrak = new BarButtonItem();
			this.mnuToolsHolesResetDesignTrack = new BarButtonItem();
			this.mnuHelpContents = new BarButtonItem();
			this.mnuFileExportIredes = new BarButtonItem();
			this.mnuFileImportBlastMetrixObj = new BarButtonItem();
			this.mnuToolsConvertToPolylines = new BarButtonItem();
			this.mnuToolsConvertToPolygons = new BarButtonItem();
			this.mnuToolsCreateIntersectionTwoSurfaces2 = new BarButtonItem();
			this.mnuToolsHolesCreatePointsAtToe = new BarButtonItem();
			this.mnuConvertPtsMonitorPts = new BarButtonItem();
			this.mnuToolsHolesClearIntercepts = new BarButtonItem();
			this.mnuToolsRowsDetachHoles = new BarButtonItem();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.mnuToolsHolesCorrectSliceDirection = new BarButtonItem();
			this.mnuFileExportLoadSheet = new BarButtonItem();
			this.mnuSnapToObject = new BarButtonItem();
			this.barDoNothing = new BarButtonItem();
			this.popupControlContainer1 = new PopupControlContainer();
			this.barLegendEdit = new BarButtonItem();
			this.btnTextCWise = new SimpleButton();
			this.btnTextDown = new SimpleButton();
			this.btnTextAntiCWise = new SimpleButton();
			this.btnTextRight = new SimpleButton();
			this.btnTextReset = new SimpleButton();
			this.btnTextLeft = new SimpleButton();
			this.btnTextLarger = new SimpleButton();
			this.btnTextUp = new SimpleButton();
			this.btnTextSmaller = new SimpleButton();
			this.mnuCalculationsBlis = new BarSubItem();
			this.saveBLISOverlayDialog = new SaveFileDialog();
			this.saveBLISPOIDialog = new SaveFileDialog();
			this.mnuHelpFindMissingObjects = new BarButtonItem();
			this.mnuToolsGeneralPolygonArea = new BarButtonItem();
			this.barButtonItem5 = new BarButtonItem();
			this.mnuToolsEBSEditIncrements = new BarButtonItem();
			this.mnuToolsBlisLogoff = new BarButtonItem();
			this.mnuFileImportXolFile = new BarButtonItem();
			this.mnuFileMineSight3D = new BarButtonItem();
			this.mnuFileExportMineSight3D = new BarButtonItem();
			this.mnuToolsProjectLineToSurface = new BarButtonItem();
			this.mnuFillPolygonWizard = new BarButtonItem();
			this.mnuViewSetBlastOrientation = new BarButtonItem();
			this.mnuBlisGetAvmTemplates = new BarButtonItem();
			this.mnuBlisPutAvmTemplate = new BarButtonItem();
			this.mnuBlisExportOverlay = new BarButtonItem();
			this.mnuBlisExportPOI = new BarButtonItem();
			this.mnuToolsDrillBetweenLinesTool = new BarButtonItem();
			this.barButtonItem6 = new BarButtonItem();
			this.mnuToolsRelabelDuplicates = new BarButtonItem();
			this.mnuToolsEBSCLearFlags = new BarButtonItem();
			this.mnuToolsVibrationAnalysis = new BarButtonItem();
			this.mnuEditResourceCostScheme = new BarButtonItem();
			this.mnuEditSiteCoordinateSystem = new BarButtonItem();
			this.mnuCalculationsProjectCosts = new BarButtonItem();
			this.mnuToolsGeneralMarkClearanceZone = new BarButtonItem();
			this.mnuCalculationsMSWVibration = new BarSubItem();
			this.mnuCalculationsMSWVibrationModel = new BarButtonItem();
			this.mnuCalculationsMSWAutoVibrationModel = new BarButtonItem();
			this.mnuCalculationsMSWScaleLawCalculator = new BarButtonItem();
			this.mnuFileImportCBlast = new BarButtonItem();
			this.mnuFileExportEls = new BarButtonItem();
			this.mnuFileExportSurpac = new BarButtonItem();
			this.mnuFileImportDxfHoleTracks = new BarButtonItem();
			this.mnuCalculationsFragmentationMap = new BarButtonItem();
			this.mnuToolsRockManager = new BarButtonItem();
			this.mnuFileImportIKN = new BarButtonItem();
			this.mnuHelpCheckForUpdates = new BarButtonItem();
			this.mnuCosmosExportDrillPlan = new BarButtonItem();
			this.mnuCosmosImportDrillPlan = new BarButtonItem();
			this.mnuCosmosEnvironment = new BarSubItem();
			this.mnuCheckCosmosDevelopmentEnvironment = new BarCheckItem();
			this.mnuCheckCosmosTestEnvironment = new BarCheckItem();
			this.mnuCheckCosmosProductionEnvironment = new BarCheckItem();
			this.mnuCheckCosmosLocalEnvironment = new BarCheckItem();
			this.mnuViewPlanView = new BarButtonItem();
			this.mnuCheckIconsNew = new BarCheckItem();
			this.mnuToolbarIconStyle = new BarSubItem();
			this.mnuCheckIconsClassic = new BarCheckItem();
			this.mnuToolsMWDClearEnergy = new BarButtonItem();
			this.mnuToolsHolesFindHolesNext = new BarButtonItem();
			this.mnuToolsHoleFindHoles = new BarSubItem();
			this.ucViewCustomData2 = new ucViewCustomData();
			this.mnuToolsHolesFindHolesWithChargingData = new BarButtonItem();
			this.barStatusEnd = new BarStaticItem();
			this.mnuToolsHolesFindHolesUnprogrammedEBSInits = new BarButtonItem();
			this.mnuToolsHolesFindHolesNoInitiators = new BarButtonItem();
			this.mnuLanguage = new BarSubItem();
			this.mnuLanguageEnglish = new BarCheckItem();
			this.mnuLanguageSpanish = new BarCheckItem();
			this.mnuLanguageFrench = new BarCheckItem();
			this.mnuLanguageRussian = new BarCheckItem();
			this.mnuLanguageGerman = new BarCheckItem();
			this.mnuLanguageIndonesian = new BarCheckItem();
			this.mnuLanguageSimplifiedChinese = new BarCheckItem();
			this.mnuLanguageSwedish = new BarCheckItem();
			this.mnuLanguageNorwegian = new BarCheckItem();
			this.mnuDisplayUnitsMetric = new BarCheckItem();
			this.mnuDisplayUnitsImperial = new BarCheckItem();
			this.mnuDisplayUnits = new BarSubItem();
			this.mnuDisplayUnitsImperialFeetAndInches = new BarCheckItem();
			this.mnuToolsHolesFindHolesByEBSInitID = new BarButtonItem();
			this.mnuToolsHolesFindHolesWirelessDrxID = new BarButtonItem();
			this.mnuToolsHolesFindHolesWirelessBoosterID = new BarButtonItem();
			this.mnuFileExportLeica = new BarButtonItem();
			this.mnuFileExportStrataIntercepts = new BarButtonItem();
			this.barStaticItem1 = new BarStaticItem();
			this.barFileExportStrataIntercepts = new BarSubItem();
			this.mnuFileNewFromTemplate = new BarButtonItem();
			this.popupMenuLoadingTool = new PopupMenu(this.components);
			this.btnApplyHoles = new BarButtonItem();
			this.barBlastIqTools = new Bar();
			this.mnuToolsHolesDeleteOutsidePolygon = new BarButtonItem();
			this.mnuToolsLoadingReapply = new BarButtonItem();
			this.mnuToolsGeneralCreateBlastBounds = new BarButtonItem();
			this.mnuViewGrid = new BarButtonItem();
			this.popupShowGrid = new PopupControlContainer();
			this.radioGridSpacing = new RadioGroup();
			this.mnuViewFilterAndSearch = new BarButtonItem();
			this.dockFilterAndSearch = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.ucFilterAndSearch1 = new ucFilterAndSearch();
			this.popupControlContainer3 = new PopupControlContainer();
			this.radioSnapToOptions = new RadioGroup();
			this.mnuFileImportLasFiles = new BarButtonItem();
			this.mnuToolsHolesClearAllIntercepts = new BarButtonItem();
			this.mnuFileImportIredesMwd = new BarButtonItem();
			this.mnuToolsAutoLoadingInitiationRules = new BarButtonItem();
			this.mnuToolsApplyInitRules = new BarButtonItem();
			this.mnuToolsHolesGammaProfileLogging = new BarButtonItem();
			this.mnuToolsSurfacesExpandSurface = new BarButtonItem();
			this.mnuToolsSurfacesImproveSurface = new BarButtonItem();
			this.mnuGammaProfileTool = new BarButtonItem();
			this.mnuFileImportMwdSingleFile = new BarButtonItem();
			this.btnFilterSelected = new BarButtonItem();
			this.mnuFileImportDeviShotBoretrakStrFile = new BarButtonItem();
			this.mnuFileImportDeviShotBoretrakCsvFile = new BarButtonItem();
			this.mnuFileImportDeviGyroBoretrakCsvFile = new BarButtonItem();
			this.mnuFileImportHoleDeviationFiles = new BarSubItem();
			this.mnuCalculationsDashboard = new BarButtonItem();
			this.mnuToolsHolesSetTopIntercept = new BarButtonItem();
			this.mnuBlastiqMoveHoles = new BarButtonItem();
			this.mnuFileImportBoretrakCarlsonDRL = new BarButtonItem();
			this.mnuBlastIQExportHoleHistories = new BarButtonItem();
			this.mnuBlastIQSetSiteAndResources = new BarButtonItem();
			this.mnuBlastIQExportDeckHistories = new BarButtonItem();
			this.mnuBlastIQBlastProperties = new BarButtonItem();
			this.mnuBlastIQPlanNotes = new BarButtonItem();
			this.mnuFileImportLasLidarFiles = new BarButtonItem();
			this.mnuVolumeOverviewTool = new BarButtonItem();
			this.mnuBlastIQAvm = new BarSubItem();
			this.mnuBlastIQAvmSelectDomain = new BarButtonItem();
			this.mnuBlastIQAvmSubmitJob = new BarButtonItem();
			this.mnuFileExportFiringExtendedCosines = new BarButtonItem();
			this.mnuEncodingPathTool = new BarButtonItem();
			this.dockEncodingPath = new DevExpress.XtraBars.Docking.DockPanel();
			this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.ucEncodingPathBar1 = new ucEncodingPathBar();
			this.mnuFileImportObjFile = new BarButtonItem();
			this.mnuBlastIQAvmJobQueue = new BarButtonItem();
			this.mnuFileImportIredesPlanFile = new BarButtonItem();
			this.mnuFileExportStrataPositions = new BarButtonItem();
			this.mnuFileExportStrataDepths = new BarButtonItem();
			this.mnuToolsGeneralCreateMidpoints = new BarButtonItem();
			this.mnuToolsHolesCreateFromLines = new BarButtonItem();
			this.mnuToolsGeneralBulkEdit = new BarButtonItem();
			this.mnuToolsSurfaceMinimum = new BarButtonItem();
			this.mnuToolsSurfaceMaximum = new BarButtonItem();
			this.mnuToolsExtendLineToIntersection = new BarButtonItem();
			this.mnuHelpTestIkonTiming = new BarButtonItem();
			this.mnuBlastIQImportFiredHolePositions = new BarButtonItem();
			this.mnuFlyrockCalculatorTool = new BarButtonItem();
			this.mnuEBSAdvTimingLineTool = new BarButtonItem();
			this.mnuFileImportRhinoData = new BarButtonItem();
			this.mnuBlastIQEditActualLoading = new BarButtonItem();
			this.mnuFileImportSurpacDtm = new BarButtonItem();
			this.mnuHelpSelectVisualStyle = new BarButtonItem();
			this.mnuPrintMgrTool = new BarButtonItem();
			this.mnuViewSummaryBlock = new BarButtonItem();
			this.mnuFileImportIredesSandvik = new BarButtonItem();
			this.mnuFileImportIredesQuality = new BarButtonItem();
			this.mnuBlastIqBlastReport = new BarButtonItem();
			this.mnuToolsHolesCreatePointsAtChargeToe = new BarButtonItem();
			this.mnuFileImportImageOverlay = new BarButtonItem();
			this.mnuFileExportKml = new BarButtonItem();
			this.mnuToolsHolesButtCheck = new BarButtonItem();
			this.mnuFileImportGeoTif = new BarButtonItem();
			this.mnuViewVolumeOverview = new BarButtonItem();
			this.mnuHelpRequestBlastiqLicence = new BarButtonItem();
			this.mnuFileExportProfileLogs = new BarButtonItem();
			this.mnuToolsHolesClearProfileLogging = new BarButtonItem();
			this.mnuToolsClearActuals = new BarButtonItem();
			this.mnuToolsSurveyAssessment = new BarButtonItem();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.mnuVolumeCalculatorMode3 = new BarButtonItem();
			this.popupControlContainer2 = new PopupControlContainer();
			this.radioVolumeCalculatorMode = new RadioGroup();
			this.timerLicenceRevocation = new Timer(this.components);
			this.barButtonItem1 = new BarButtonItem();
			this.mnuFileImportIredesQualityUpdate = new BarButtonItem();
			this.mnuFileExportKmz = new BarButtonItem();
			this.mnuToolsProductsRefreshProducts = new BarButtonItem();
			this.mnuToolsProductsUpdateProducts = new BarButtonItem();
			this.mnuFileImportBulkRhinoData = new BarButtonItem();
			this.mnuFileImportMonitoringPoints = new BarButtonItem();
			this.mnuCalculationsTimeEnvelopeOverview = new BarButtonItem();
			this.mnuFileImportKml = new BarButtonItem();
			this.mnuHelpSendFeedback = new BarButtonItem();
			this.mnuViewBurdenCheckView = new BarButtonItem();
			this.mnuViewFrontRowVolumeView = new BarButtonItem();
			this.mnuToolsGeneralOffsetPolyline = new BarButtonItem();
			this.mnuToolsGeneralCurvedReference = new BarButtonItem();
			this.mnuBlastIQDownloadHelixFile = new BarButtonItem();
			this.mnuBlastIQSelectHelixSite = new BarButtonItem();
			this.mnuBlastIQUploadHelixFile = new BarButtonItem();
			this.mnuFilePrintBlastReport = new BarButtonItem();
			this.mnuSwapProducts = new BarButtonItem();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
			this.SuspendLayout();
			// barManager1
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
				this.barStandardButtons,
				this.barMainMenu,
				this.barStatus,
				this.barViewTools,
				this.barSurveyTools,
				this.barBlastDesignTools,
				this.barLoadingTools,
				this.barEBSTools,
				this.barDrawingTools,
				this.barBlastManagement,
				this.barBlastIqTools});
			this.barManager1.Controller = this.barAndDockingController1;
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.DockManager = this.dockManager1;
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.barStaticItemModified,
				this.barLocationLabel,
				this.barStatusLabel,
				this.mnuFileNew,
				this.mnuFile,
				this.mnuFileOpen,
				this.mnuFileSave,
				this.mnuFileSaveAs,
				this.mnuFileClose,
				this.mnuFileProperties,
				this.mnuFileExit,
				this.mnuEdit,
				this.mnuEditCut,
				this.mnuEditCopy,
				this.mnuEditPaste,
				this.mnuView,
				this.mnuHelp,
				this.mnuHelpAbout,
				this.mnuHelpLogfile,
				this.mnuHelpLogfileDebug,
				this.mnuHelpLogfileOpen,
				this.mnuHelpLogfileFind,
				this.mnuTools,
				this.mnuEditUndo,
				this.mnuEditRedo,
				this.mnuFileRecentFiles,
				this.mnuEditOptions,
				this.mnuHelpTestException,
				this.barButtonNotification,
				this.mnuViewLayerManager,
				this.mnuLoadingRules,
				this.mnuTestCreatePoints,
				this.mnuTestCreateSurface,
				this.mnuEVSelectTool,
				this.mnu3DRotateTool,
				this.mnuZoomTool,
				this.mnuZoomInTool,
				this.mnuZoomOutTool,
				this.mnuUndoZoomTool,
				this.mnuRotateViewsTool,
				this.mnuMeasureTool,
				this.mnuPanTool,
				this.mnuZoomAllTool,
				this.mnuNorthTool,
				this.mnuUnlockHoles,
				this.mnuPointTool,
				this.mnuTextTool,
				this.mnuTextBigger,
				this.mnuArrowTool,
				this.mnuLaserWizard,
				this.mnuSurveyPtTool,
				this.mnuSurfaceManager,
				this.mnuPolyLineTool,
				this.mnuPolyGonTool,
				this.mnuBaselineTool,
				this.mnuGradePegTool,
				this.mnuCircleTool,
				this.mnuHoleTool,
				this.mnuRowTool,
				this.mnuProfileTool,
				this.mnuOptimizeTool,
				this.mnuHoleMeasureTool,
				this.mnuVolumeTool,
				this.mnuTableView,
				this.mnuDummyTool,
				this.mnuPatternTool,
				this.mnuPackRowsTool,
				this.mnuMarkOutTool,
				this.mnuFrontRowTool,
				this.mnuBoreTrackTool,
				this.mnuLoadingTool,
				this.mnuTieTool,
				this.mnuLeadinTool,
				this.mnuInHoleDetLoadingTool,
				this.mnuHoleLabelTool,
				this.mnuIkonLoggerTool,
				this.mnuMonitorPtTool,
				this.mnuEBSSetTool,
				this.mnuEBSVeeSetTool,
				this.mnuEBSTimeSetTool,
				this.mnuEBSRowSetTool,
				this.mnuEBSOpeningPtTool,
				this.mnuViewWindowManager,
				this.mnuFilePrintSub,
				this.mnuFilePrintReports,
				this.mnuEditProperties,
				this.mnuHelpSessionLog,
				this.mnuHelpRevisions,
				this.mnuFileSaveAsTemplate,
				this.mnuFileImport,
				this.mnuFileExport,
				this.mnuEditCopyImage,
				this.mnuFileMerge,
				this.mnuFileImportText,
				this.mnuFileImportDXF,
				this.mnuFileExportText,
				this.mnuFileExportDXF,
				this.mnuEditSelect,
				this.mnuEditSelectAll,
				this.mnuEditSelectNone,
				this.mnuEditSelectLike,
				this.mnuEditSelectExactly,
				this.mnuEditSelectReverseOrder,
				this.mnuEditEdit,
				this.mnuEditDelete,
				this.mnuEditBlastOutcomes,
				this.mnuEditResourceAvailability,
				this.mnuViewAll,
				this.mnuViewCollarsOnly,
				this.mnuViewBlastView,
				this.mnuViewVisibilityManager,
				this.mnuViewLoading,
				this.mnuCalculations,
				this.mnuCalculationsVisualize,
				this.mnuCalculationsAngleInitiation,
				this.mnuCalculationsFirstMovement,
				this.mnuCalculationsBurdenRelief,
				this.mnuCalculationsTimeEnvelope,
				this.mnuCalculationsQuantities,
				this.mnuCalculationsEnvironmental,
				this.mnuCalculationsEnvironmentalVibrationPrediction,
				this.mnuCalculationsEnvironmentalVibrationMap,
				this.mnuCalculationsEnvironmentalAirblastPrediction,
				this.mnuCalculationsEnvironmentalAirblastMap,
				this.mnuToolsHoles,
				this.mnuToolsRows,
				this.mnuToolsTies,
				this.mnuToolsEBS,
				this.mnuToolsAutoLoading,
				this.mnuToolsSurfaces,
				this.mnuToolsConvert,
				this.mnuToolsProducts,
				this.mnuToolsHolesAddAtPoints,
				this.mnuToolsHolesAddAlongPolyline,
				this.mnuToolsHolesEmpty,
				this.mnuToolsHolesEditLoading,
				this.mnuToolsHolesCheckForDuplicates,
				this.mnuToolsHolesFindHolesByID,
				this.mnuToolsHolesFindHolesEmpty,
				this.mnuToolsHolesFindHolesMisfires,
				this.mnuToolsHolesMoveToSelectedPoints,
				this.mnuToolsHolesCreatePointsAtGrade,
				this.mnuToolsHolesCreatePointsAtGradeWithBoretrak,
				this.mnuFileImportSurpac,
				this.mnuFileExportQuantities,
				this.mnuFileExportFiringDataCosines,
				this.mnuToolsRowsCreateRow,
				this.mnuToolsRowsAddHolesToRow,
				this.mnuToolsTiesShowPalette,
				this.mnuToolsTiesFlipTies,
				this.mnuToolsTiesDeleteTieUp,
				this.mnuToolsEBSDeprogramEBS,
				this.mnuToolsTiesDeprogramManuallySetHoles,
				this.mnuToolsTiesConvertPyroToEBS,
				this.mnuToolsTiesAddSubtractTime,
				this.mnuToolsTiesReprogramEBS,
				this.mnuToolsTiesCopyTimesBetweenHorizons,
				this.mnuToolsAutoLoadingApply,
				this.mnuToolsAutoloadingEdit,
				this.mnuToolsAutoloadingClear,
				this.mnuDimensionTool,
				this.barLayerCombo,
				this.barButtonItem2,
				this.barSubItem1,
				this.mnuFilePrintView,
				this.mnuViewOverviewWindow,
				this.mnuLockHolesTool,
				this.mnuNorthPointTool,
				this.barButtonTargetRadius,
				this.mnuISPaletteAddProduct,
				this.barPopupISPaletteSelect,
				this.barPopupISPaletteClear,
				this.mnuViewFlyThru,
				this.mnuViewBullseye,
				this.mnuEditDesignData,
				this.mnuToolsSurfacesBatterTool,
				this.mnuViewHorizontalSlice,
				this.mnuToolsCrossSection,
				this.mnuTestReport,
				this.barProgressBar,
				this.mnuCalculationsLoggers,
				this.mnuCalculationsFieldReport,
				this.mnuEditTemplates,
				this.mnuToolsConvertObjectToPoint,
				this.mnuToolsConvertSelectedToGroup,
				this.mnuToolsConvertSelectedToPolyline,
				this.mnuToolsConvertSelectedToPolygon,
				this.mnuToolsConvertDummyHolesToHoles,
				this.mnuToolsConvertHolesToDummyHoles,
				this.mnuToolsProductsNewSurfaceType,
				this.mnuToolsProductsChangeSurfaceProductType,
				this.mnuToolsProductsDeleteSurfaceProductType,
				this.mnuToolsProductsRefreshProductList,
				this.mnuToolsProductsReadFreshData,
				this.barButtonItem4,
				this.mnuHelpOpenGLConsole,
				this.mnuTestEBSHoleView,
				this.mnuTBTestMethod,
				this.mnuToolsEBSOptions,
				this.mnuFileExportDeckTable,
				this.mnuToolsHolesSetLoadingF,
				this.mnuToolsEBSAdjustIntervals,
				this.mnuToolHolesConcatenate,
				this.mnuToolsConvertCirclesToPolygons,
				this.mnuToolsSurfaceCreateSurface,
				this.mnuToolsSurfaceCreateBreaklines,
				this.mnuToolsSurfaceCreatePointSet,
				this.mnuToolsConvertCreateContours,
				this.mnuToolsSurfaceCreateSegmentPoints,
				this.mnuToolsConvertExpandSurface,
				this.mnuToolsConvertSimplifySurface,
				this.mnuToolsSurfaceSimplifyWithSmoothing,
				this.mnuToolsSurfaceDecimateSurface,
				this.mnuToolsSurfaceMoveOntoSurface,
				this.mnuToolsSurfaceClipSurfaceToPolygon,
				this.mnuToolsConvertCreateIntersectionLineAndSurface,
				this.mnuToolsSurfaceIntersectionGradePegSurface,
				this.mnuToolsSurfaceIntersectionMultipleSurfaces,
				this.mnuToolsSurfaceBenchLayoutPolyline,
				this.mnuToolsSurfaceSectionXYExport,
				this.mnuToolsSurveyCentreGravityPolygons,
				this.mnuToolsSurveyClipPolylineInsidePolygon,
				this.mnuHelpRestoreLayout,
				this.mnuToolsReportDesigner,
				this.mnuHelpCheckTranslation,
				this.mnuCalculationsExceptions,
				this.mnuReverseDrawOrder,
				this.mnuToolsSurveyStations,
				this.barHorizonSelect,
				this.barNoStrataMode,
				this.mnuViewRowCheckView,
				this.mnuToolsGeneralFunctions,
				this.mnuToolsGeneralExpandPolygon,
				this.mnuToolsGeneralMoveCopyEntities,
				this.mnuEditSelectInvert,
				this.mnuViewSectionView,
				this.mnuFileImportIntercepts,
				this.mnuToolsHolesCreatePolylineOfBoretrak,
				this.mnuToolsHolesResetDesignTrack,
				this.mnuHelpContents,
				this.mnuFileExportIredes,
				this.mnuFileImportBlastMetrixObj,
				this.mnuToolsConvertToPolylines,
				this.mnuToolsConvertToPolygons,
				this.mnuToolsCreateIntersectionTwoSurfaces2,
				this.mnuToolsHolesCreatePointsAtToe,
				this.mnuConvertPtsMonitorPts,
				this.mnuToolsHolesClearIntercepts,
				this.mnuToolsRowsDetachHoles,
				this.mnuToolsHolesCorrectSliceDirection,
				this.mnuFileExportLoadSheet,
				this.mnuSnapToObject,
				this.barDoNothing,
				this.barLegendEdit,
				this.mnuCalculationsBlis,
				this.mnuHelpFindMissingObjects,
				this.mnuToolsGeneralPolygonArea,
				this.barButtonItem5,
				this.mnuToolsEBSEditIncrements,
				this.mnuToolsBlisLogoff,
				this.mnuFileImportXolFile,
				this.mnuFileMineSight3D,
				this.mnuFileExportMineSight3D,
				this.mnuToolsProjectLineToSurface,
				this.mnuFillPolygonWizard,
				this.mnuViewSetBlastOrientation,
				this.mnuBlisGetAvmTemplates,
				this.mnuBlisPutAvmTemplate,
				this.mnuBlisExportOverlay,
				this.mnuBlisExportPOI,
				this.mnuToolsDrillBetweenLinesTool,
				this.barButtonItem6,
				this.mnuToolsRelabelDuplicates,
				this.mnuToolsEBSCLearFlags,
				this.mnuToolsVibrationAnalysis,
				this.mnuEditResourceCostScheme,
				this.mnuEditSiteCoordinateSystem,
				this.mnuCalculationsProjectCosts,
				this.mnuToolsGeneralMarkClearanceZone,
				this.mnuCalculationsMSWVibration,
				this.mnuCalculationsMSWVibrationModel,
				this.mnuCalculationsMSWAutoVibrationModel,
				this.mnuCalculationsMSWScaleLawCalculator,
				this.mnuFileImportCBlast,
				this.mnuFileExportEls,
				this.mnuFileExportSurpac,
				this.mnuFileImportDxfHoleTracks,
				this.mnuCalculationsFragmentationMap,
				this.mnuToolsRockManager,
				this.mnuFileImportIKN,
				this.mnuHelpCheckForUpdates,
				this.mnuCosmosExportDrillPlan,
				this.mnuCosmosImportDrillPlan,
				this.mnuCosmosEnvironment,
				this.mnuCheckCosmosDevelopmentEnvironment,
				this.mnuCheckCosmosTestEnvironment,
				this.mnuCheckCosmosProductionEnvironment,
				this.mnuCheckCosmosLocalEnvironment,
				this.mnuViewPlanView,
				this.mnuCheckIconsNew,
				this.mnuToolbarIconStyle,
				this.mnuCheckIconsClassic,
				this.mnuToolsMWDClearEnergy,
				this.mnuToolsHolesFindHolesNext,
				this.mnuToolsHoleFindHoles,
				this.mnuToolsHolesFindHolesWithChargingData,
				this.barStatusEnd,
				this.mnuToolsHolesFindHolesUnprogrammedEBSInits,
				this.mnuToolsHolesFindHolesNoInitiators,
				this.mnuLanguage,
				this.mnuLanguageEnglish,
				this.mnuLanguageSpanish,
				this.mnuLanguageFrench,
				this.mnuLanguageRussian,
				this.mnuLanguageGerman,
				this.mnuLanguageIndonesian,
				this.mnuLanguageSimplifiedChinese,
				this.mnuLanguageSwedish,
				this.mnuLanguageNorwegian,
				this.mnuDisplayUnitsMetric,
				this.mnuDisplayUnitsImperial,
				this.mnuDisplayUnits,
				this.mnuDisplayUnitsImperialFeetAndInches,
				this.mnuToolsHolesFindHolesByEBSInitID,
				this.mnuToolsHolesFindHolesWirelessDrxID,
				this.mnuToolsHolesFindHolesWirelessBoosterID,
				this.mnuFileExportLeica,
				this.mnuFileExportStrataIntercepts,
				this.barStaticItem1,
				this.barFileExportStrataIntercepts,
				this.mnuFileNewFromTemplate,
				this.btnApplyHoles,
				this.mnuToolsHolesDeleteOutsidePolygon,
				this.mnuToolsLoadingReapply,
				this.mnuToolsGeneralCreateBlastBounds,
				this.mnuViewGrid,
				this.mnuViewFilterAndSearch,
				this.mnuFileImportLasFiles,
				this.mnuToolsHolesClearAllIntercepts,
				this.mnuFileImportIredesMwd,
				this.mnuToolsAutoLoadingInitiationRules,
				this.mnuToolsApplyInitRules,
				this.mnuToolsHolesGammaProfileLogging,
				this.mnuToolsSurfacesExpandSurface,
				this.mnuToolsSurfacesImproveSurface,
				this.mnuGammaProfileTool,
				this.mnuFileImportMwdSingleFile,
				this.btnFilterSelected,
				this.mnuFileImportDeviShotBoretrakStrFile,
				this.mnuFileImportDeviShotBoretrakCsvFile,
				this.mnuFileImportDeviGyroBoretrakCsvFile,
				this.mnuFileImportHoleDeviationFiles,
				this.mnuCalculationsDashboard,
				this.mnuToolsHolesSetTopIntercept,
				this.mnuBlastiqMoveHoles,
				this.mnuFileImportBoretrakCarlsonDRL,
				this.mnuBlastIQExportHoleHistories,
				this.mnuBlastIQSetSiteAndResources,
				this.mnuBlastIQExportDeckHistories,
				this.mnuBlastIQBlastProperties,
				this.mnuBlastIQPlanNotes,
				this.mnuFileImportLasLidarFiles,
				this.mnuVolumeOverviewTool,
				this.mnuBlastIQAvm,
				this.mnuBlastIQAvmSelectDomain,
				this.mnuBlastIQAvmSubmitJob,
				this.mnuFileExportFiringExtendedCosines,
				this.mnuEncodingPathTool,
				this.mnuFileImportObjFile,
				this.mnuBlastIQAvmJobQueue,
				this.mnuFileImportIredesPlanFile,
				this.mnuFileExportStrataPositions,
				this.mnuFileExportStrataDepths,
				this.mnuToolsGeneralCreateMidpoints,
				this.mnuToolsHolesCreateFromLines,
				this.mnuToolsGeneralBulkEdit,
				this.mnuToolsSurfaceMinimum,
				this.mnuToolsSurfaceMaximum,
				this.mnuToolsExtendLineToIntersection,
				this.mnuHelpTestIkonTiming,
				this.mnuBlastIQImportFiredHolePositions,
				this.mnuFlyrockCalculatorTool,
				this.mnuEBSAdvTimingLineTool,
				this.mnuFileImportRhinoData,
				this.mnuBlastIQEditActualLoading,
				this.mnuFileImportSurpacDtm,
				this.mnuHelpSelectVisualStyle,
				this.mnuPrintMgrTool,
				this.mnuViewSummaryBlock,
				this.mnuFileImportIredesSandvik,
				this.mnuFileImportIredesQuality,
				this.mnuBlastIqBlastReport,
				this.mnuToolsHolesCreatePointsAtChargeToe,
				this.mnuFileImportImageOverlay,
				this.mnuFileExportKml,
				this.mnuToolsHolesButtCheck,
				this.mnuFileImportGeoTif,
				this.mnuViewVolumeOverview,
				this.mnuHelpRequestBlastiqLicence,
				this.mnuFileExportProfileLogs,
				this.mnuToolsHolesClearProfileLogging,
				this.mnuToolsClearActuals,
				this.mnuToolsSurveyAssessment,
				this.mnuVolumeCalculatorMode3,
				this.barButtonItem1,
				this.mnuFileImportIredesQualityUpdate,
				this.mnuFileExportKmz,
				this.mnuToolsProductsRefreshProducts,
				this.mnuToolsProductsUpdateProducts,
				this.mnuFileImportBulkRhinoData,
				this.mnuFileImportMonitoringPoints,
				this.mnuCalculationsTimeEnvelopeOverview,
				this.mnuFileImportKml,
				this.mnuHelpSendFeedback,
				this.mnuViewBurdenCheckView,
				this.mnuViewFrontRowVolumeView,
				this.mnuToolsGeneralOffsetPolyline,
				this.mnuToolsGeneralCurvedReference,
				this.mnuBlastIQDownloadHelixFile,
				this.mnuBlastIQSelectHelixSite,
				this.mnuBlastIQUploadHelixFile,
				this.mnuFilePrintBlastReport,
				this.mnuSwapProducts});
			this.barManager1.MainMenu = this.barMainMenu;
			this.barManager1.StatusBar = this.barStatus;
			this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.repositoryItemProgressBar1,
				this.repositoryItemProgressBar2,
				this.repositoryItemComboLayers,
				this.repositoryItemSpinEdit1,
				this.repositoryItemProgressBar3,
				this.repositoryItemComboVibCurrentSite,
				this.repositoryItemSpinEdit2,
				this.repositoryItemSpinEdit3,
				this.repositoryItemProgressBar4,
				this.repositoryItemComboVibrationSites,
				this.repositoryItemComboHorizons});
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Manager = this.barManager1;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Manager = this.barManager1;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Manager = this.barManager1;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Manager = this.barManager1;
			// barStandardButtons
			this.barStandardButtons.BarName = "Standard Buttons";
			this.barStandardButtons.Text = "Standard Buttons";
			this.barStandardButtons.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barStandardButtons.DockCol = 0;
			this.barStandardButtons.DockRow = 1;
			this.barStandardButtons.AddItem(this.mnuFileNew);
			this.barStandardButtons.AddItem(this.mnuFileOpen);
			this.barStandardButtons.AddItem(this.mnuFileSave);
			this.barStandardButtons.AddItem(this.mnuFilePrintView);
			this.barStandardButtons.AddItem(this.mnuPrintMgrTool);
			this.barStandardButtons.AddItem(this.mnuEditCut);
			this.barStandardButtons.AddItem(this.mnuEditCopy);
			this.barStandardButtons.AddItem(this.mnuEditPaste);
			this.barStandardButtons.AddItem(this.mnuEditUndo);
			this.barStandardButtons.AddItem(this.mnuEditRedo);
			this.barStandardButtons.AddItem(this.mnuEditProperties);
			this.barStandardButtons.AddItem(this.barButtonTargetRadius);
			this.barStandardButtons.AddItem(this.mnuSnapToObject);
			this.barStandardButtons.AddItem(this.mnuViewGrid);
			// barMainMenu
			this.barMainMenu.BarName = "Main Menu";
			this.barMainMenu.Text = "Main Menu";
			this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barMainMenu.DockCol = 0;
			this.barMainMenu.DockRow = 0;
			this.barMainMenu.AddItem(this.mnuFile);
			this.barMainMenu.AddItem(this.mnuEdit);
			this.barMainMenu.AddItem(this.mnuView);
			this.barMainMenu.AddItem(this.mnuTools);
			this.barMainMenu.AddItem(this.mnuCalculations);
			this.barMainMenu.AddItem(this.mnuHelp);
			// barStatus
			this.barStatus.BarName = "Status";
			this.barStatus.Text = "Status";
			this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.barStatus.AddItem(this.barStatusLabel);
			this.barStatus.AddItem(this.barProgressBar);
			this.barStatus.AddItem(this.barStaticItemModified);
			this.barStatus.AddItem(this.barNoStrataMode);
			this.barStatus.AddItem(this.barLocationLabel);
			this.barStatus.AddItem(this.barButtonNotification);
			this.barStatus.AddItem(this.barStatusEnd);
			// barViewTools
			this.barViewTools.BarName = "View Tools";
			this.barViewTools.Text = "View Tools";
			this.barViewTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barViewTools.DockCol = 1;
			this.barViewTools.DockRow = 1;
			this.barViewTools.AddItem(this.mnuEVSelectTool);
			this.barViewTools.AddItem(this.mnu3DRotateTool);
			this.barViewTools.AddItem(this.mnuZoomTool);
			this.barViewTools.AddItem(this.mnuZoomInTool);
			this.barViewTools.AddItem(this.mnuZoomOutTool);
			this.barViewTools.AddItem(this.mnuUndoZoomTool);
			this.barViewTools.AddItem(this.mnuRotateViewsTool);
			this.barViewTools.AddItem(this.mnuMeasureTool);
			this.barViewTools.AddItem(this.mnuPanTool);
			this.barViewTools.AddItem(this.mnuZoomAllTool);
			this.barViewTools.AddItem(this.mnuNorthTool);
			this.barViewTools.AddItem(this.mnuUnlockHoles);
			// barSurveyTools
			this.barSurveyTools.BarName = "Survey Tools";
			this.barSurveyTools.Text = "Survey Tools";
			this.barSurveyTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barSurveyTools.DockCol = 0;
			this.barSurveyTools.DockRow = 2;
			this.barSurveyTools.AddItem(this.mnuPointTool);
			this.barSurveyTools.AddItem(this.mnuTextTool);
			this.barSurveyTools.AddItem(this.mnuTextBigger);
			this.barSurveyTools.AddItem(this.mnuArrowTool);
			this.barSurveyTools.AddItem(this.mnuLaserWizard);
			this.barSurveyTools.AddItem(this.mnuSurveyPtTool);
			this.barSurveyTools.AddItem(this.mnuSurfaceManager);
			this.barSurveyTools.AddItem(this.mnuPolyLineTool);
			this.barSurveyTools.AddItem(this.mnuPolyGonTool);
			this.barSurveyTools.AddItem(this.mnuBaselineTool);
			this.barSurveyTools.AddItem(this.mnuGradePegTool);
			this.barSurveyTools.AddItem(this.mnuCircleTool);
			this.barSurveyTools.AddItem(this.mnuFillPolygonWizard);
			// barBlastDesignTools
			this.barBlastDesignTools.BarName = "Blast Design Tools";
			this.barBlastDesignTools.Text = "Blast Design Tools";
			this.barBlastDesignTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barBlastDesignTools.DockCol = 1;
			this.barBlastDesignTools.DockRow = 2;
			this.barBlastDesignTools.AddItem(this.mnuHoleTool);
			this.barBlastDesignTools.AddItem(this.mnuRowTool);
			this.barBlastDesignTools.AddItem(this.mnuProfileTool);
			this.barBlastDesignTools.AddItem(this.mnuOptimizeTool);
			this.barBlastDesignTools.AddItem(this.mnuHoleMeasureTool);
			this.barBlastDesignTools.AddItem(this.mnuVolumeTool);
			this.barBlastDesignTools.AddItem(this.mnuTableView);
			this.barBlastDesignTools.AddItem(this.mnuDummyTool);
			this.barBlastDesignTools.AddItem(this.mnuPatternTool);
			this.barBlastDesignTools.AddItem(this.mnuPackRowsTool);
			this.barBlastDesignTools.AddItem(this.mnuMarkOutTool);
			this.barBlastDesignTools.AddItem(this.mnuFrontRowTool);
			this.barBlastDesignTools.AddItem(this.mnuBoreTrackTool);
			this.barBlastDesignTools.AddItem(this.mnuLockHolesTool);
			this.barBlastDesignTools.AddItem(this.mnuToolsDrillBetweenLinesTool);
			this.barBlastDesignTools.AddItem(this.mnuVolumeOverviewTool);
			this.barBlastDesignTools.AddItem(this.mnuGammaProfileTool);
			this.barBlastDesignTools.AddItem(this.mnuVolumeCalculatorMode3);
			// barLoadingTools
			this.barLoadingTools.BarName = "Loading Tools";
			this.barLoadingTools.Text = "Loading Tools";
			this.barLoadingTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barLoadingTools.DockCol = 0;
			this.barLoadingTools.DockRow = 3;
			this.barLoadingTools.AddItem(this.mnuLoadingTool);
			this.barLoadingTools.AddItem(this.mnuTieTool);
			this.barLoadingTools.AddItem(this.mnuLeadinTool);
			this.barLoadingTools.AddItem(this.mnuInHoleDetLoadingTool);
			this.barLoadingTools.AddItem(this.mnuHoleLabelTool);
			this.barLoadingTools.AddItem(this.mnuIkonLoggerTool);
			this.barLoadingTools.AddItem(this.mnuMonitorPtTool);
			this.barLoadingTools.AddItem(this.mnuEBSSetTool);
			this.barLoadingTools.AddItem(this.mnuEBSVeeSetTool);
			this.barLoadingTools.AddItem(this.mnuEBSTimeSetTool);
			this.barLoadingTools.AddItem(this.mnuEBSRowSetTool);
			this.barLoadingTools.AddItem(this.mnuEBSOpeningPtTool);
			// barEBSTools
			this.barEBSTools.BarName = "EBS Tools";
			this.barEBSTools.Text = "EBS Tools";
			this.barEBSTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barEBSTools.DockCol = 1;
			this.barEBSTools.DockRow = 3;
			this.barEBSTools.AddItem(this.mnuEncodingPathTool);
			this.barEBSTools.AddItem(this.mnuEBSAdvTimingLineTool);
			// barDrawingTools
			this.barDrawingTools.BarName = "Drawing Tools";
			this.barDrawingTools.Text = "Drawing Tools";
			this.barDrawingTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barDrawingTools.DockCol = 2;
			this.barDrawingTools.DockRow = 3;
			this.barDrawingTools.AddItem(this.mnuDimensionTool);
			this.barDrawingTools.AddItem(this.mnuNorthPointTool);
			this.barDrawingTools.AddItem(this.barLegendEdit);
			// barBlastManagement
			this.barBlastManagement.BarName = "Blast Management";
			this.barBlastManagement.Text = "Blast Management";
			this.barBlastManagement.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barBlastManagement.DockCol = 0;
			this.barBlastManagement.DockRow = 4;
			this.barBlastManagement.AddItem(this.barLayerCombo);
			this.barBlastManagement.AddItem(this.barHorizonSelect);
			this.barBlastManagement.AddItem(this.mnuViewLayerManager);
			this.barBlastManagement.AddItem(this.btnFilterSelected);
			// barBlastIqTools
			this.barBlastIqTools.BarName = "Blast Iq Tools";
			this.barBlastIqTools.Text = "BlastIQ Tools";
			this.barBlastIqTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barBlastIqTools.DockCol = 1;
			this.barBlastIqTools.DockRow = 4;
			this.barBlastIqTools.AddItem(this.mnuToolsHolesDeleteOutsidePolygon);
			this.barBlastIqTools.AddItem(this.mnuToolsLoadingReapply);
			this.barBlastIqTools.AddItem(this.mnuToolsGeneralCreateBlastBounds);
			this.barBlastIqTools.AddItem(this.mnuViewGrid);
			this.barBlastIqTools.AddItem(this.mnuFlyrockCalculatorTool);
			this.barBlastIqTools.AddItem(this.mnuBlastiqMoveHoles);
			this.barBlastIqTools.AddItem(this.mnuBlastIQExportHoleHistories);
			this.barBlastIqTools.AddItem(this.mnuBlastIQSetSiteAndResources);
			this.barBlastIqTools.AddItem(this.mnuBlastIQExportDeckHistories);
			this.barBlastIqTools.AddItem(this.mnuBlastIQBlastProperties);
			this.barBlastIqTools.AddItem(this.mnuBlastIQPlanNotes);
			this.barBlastIqTools.AddItem(this.mnuBlastIQImportFiredHolePositions);
			this.barBlastIqTools.AddItem(this.mnuBlastIQEditActualLoading);
			this.barBlastIqTools.AddItem(this.mnuBlastIqBlastReport);
			this.barBlastIqTools.AddItem(this.mnuBlastIQDownloadHelixFile);
			this.barBlastIqTools.AddItem(this.mnuBlastIQSelectHelixSite);
			this.barBlastIqTools.AddItem(this.mnuBlastIQUploadHelixFile);
			// barStaticItemModified
			this.barStaticItemModified.Caption = "Modified";
			this.barStaticItemModified.Name = "barStaticItemModified";
			// barLocationLabel
			this.barLocationLabel.Caption = "";
			this.barLocationLabel.Name = "barLocationLabel";
			// barStatusLabel
			this.barStatusLabel.Caption = "";
			this.barStatusLabel.Name = "barStatusLabel";
			// mnuFileNew
			this.mnuFileNew.Caption = "New";
			this.mnuFileNew.Name = "mnuFileNew";
			this.mnuFileNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileNew_ItemClick);
			// mnuFile
			this.mnuFile.Caption = "File";
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.AddItem(this.mnuFileNew);
			this.mnuFile.AddItem(this.mnuFileOpen);
			this.mnuFile.AddItem(this.mnuFileSave);
			this.mnuFile.AddItem(this.mnuFileSaveAs);
			this.mnuFile.AddItem(this.mnuFileClose);
			this.mnuFile.AddItem(this.mnuFileProperties);
			this.mnuFile.AddItem(this.mnuFileExit);
			this.mnuFile.AddItem(this.mnuFileRecentFiles);
			this.mnuFile.AddItem(this.mnuFilePrintSub);
			this.mnuFile.AddItem(this.mnuFileSaveAsTemplate);
			this.mnuFile.AddItem(this.mnuFileImport);
			this.mnuFile.AddItem(this.mnuFileExport);
			this.mnuFile.AddItem(this.mnuFileMineSight3D);
			this.mnuFile.AddItem(this.mnuFileNewFromTemplate);
			this.mnuFile.Popup += new System.EventHandler(this.mnuFile_Popup);
			// mnuFileOpen
			this.mnuFileOpen.Caption = "Open";
			this.mnuFileOpen.Name = "mnuFileOpen";
			this.mnuFileOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileOpen_ItemClick);
			// mnuFileSave
			this.mnuFileSave.Caption = "Save";
			this.mnuFileSave.Name = "mnuFileSave";
			this.mnuFileSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileSave_ItemClick);
			// mnuFileSaveAs
			this.mnuFileSaveAs.Caption = "Save As";
			this.mnuFileSaveAs.Name = "mnuFileSaveAs";
			this.mnuFileSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileSaveAs_ItemClick);
			// mnuFileClose
			this.mnuFileClose.Caption = "Close";
			this.mnuFileClose.Name = "mnuFileClose";
			this.mnuFileClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileClose_ItemClick);
			// mnuFileProperties
			this.mnuFileProperties.Caption = "Properties";
			this.mnuFileProperties.Name = "mnuFileProperties";
			// mnuFileExit
			this.mnuFileExit.Caption = "Exit";
			this.mnuFileExit.Name = "mnuFileExit";
			this.mnuFileExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExit_ItemClick);
			// mnuEdit
			this.mnuEdit.Caption = "Edit";
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.AddItem(this.mnuEditCut);
			this.mnuEdit.AddItem(this.mnuEditCopy);
			this.mnuEdit.AddItem(this.mnuEditPaste);
			this.mnuEdit.AddItem(this.mnuEditUndo);
			this.mnuEdit.AddItem(this.mnuEditRedo);
			this.mnuEdit.AddItem(this.mnuEditOptions);
			this.mnuEdit.AddItem(this.mnuEditProperties);
			this.mnuEdit.AddItem(this.mnuEditCopyImage);
			this.mnuEdit.AddItem(this.mnuEditSelect);
			this.mnuEdit.AddItem(this.mnuEditEdit);
			this.mnuEdit.AddItem(this.mnuEditDelete);
			this.mnuEdit.AddItem(this.mnuEditBlastOutcomes);
			this.mnuEdit.AddItem(this.mnuEditResourceAvailability);
			this.mnuEdit.AddItem(this.mnuEditDesignData);
			this.mnuEdit.AddItem(this.mnuEditTemplates);
			this.mnuEdit.AddItem(this.mnuEditResourceCostScheme);
			this.mnuEdit.AddItem(this.mnuEditSiteCoordinateSystem);
			this.mnuEdit.Popup += new System.EventHandler(this.mnuEdit_Popup);
			// mnuEditCut
			this.mnuEditCut.Caption = "Cut";
			this.mnuEditCut.Name = "mnuEditCut";
			// mnuEditCopy
			this.mnuEditCopy.Caption = "Copy";
			this.mnuEditCopy.Name = "mnuEditCopy";
			this.mnuEditCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditCopy_ItemClick);
			// mnuEditPaste
			this.mnuEditPaste.Caption = "Paste";
			this.mnuEditPaste.Name = "mnuEditPaste";
			this.mnuEditPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditPaste_ItemClick);
			// mnuView
			this.mnuView.Caption = "View";
			this.mnuView.Name = "mnuView";
			this.mnuView.AddItem(this.mnuViewWindowManager);
			this.mnuView.AddItem(this.mnuViewAll);
			this.mnuView.AddItem(this.mnuViewCollarsOnly);
			this.mnuView.AddItem(this.mnuViewBlastView);
			this.mnuView.AddItem(this.mnuViewVisibilityManager);
			this.mnuView.AddItem(this.mnuViewLoading);
			this.mnuView.AddItem(this.mnuViewOverviewWindow);
			this.mnuView.AddItem(this.mnuViewFlyThru);
			this.mnuView.AddItem(this.mnuViewBullseye);
			this.mnuView.AddItem(this.mnuViewHorizontalSlice);
			this.mnuView.AddItem(this.mnuReverseDrawOrder);
			this.mnuView.AddItem(this.mnuViewRowCheckView);
			this.mnuView.AddItem(this.mnuViewSectionView);
			this.mnuView.AddItem(this.mnuViewSetBlastOrientation);
			this.mnuView.AddItem(this.mnuViewPlanView);
			this.mnuView.AddItem(this.mnuToolbarIconStyle);
			this.mnuView.AddItem(this.mnuLanguage);
			this.mnuView.AddItem(this.mnuDisplayUnits);
			this.mnuView.AddItem(this.mnuViewGrid);
			this.mnuView.AddItem(this.mnuViewFilterAndSearch);
			this.mnuView.AddItem(this.mnuViewSummaryBlock);
			this.mnuView.AddItem(this.mnuViewVolumeOverview);
			this.mnuView.AddItem(this.mnuViewBurdenCheckView);
			this.mnuView.AddItem(this.mnuViewFrontRowVolumeView);
			this.mnuView.Popup += new System.EventHandler(this.mnuView_Popup);
			// mnuHelp
			this.mnuHelp.Caption = "Help";
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.AddItem(this.mnuHelpAbout);
			this.mnuHelp.AddItem(this.mnuHelpLogfile);
			this.mnuHelp.AddItem(this.mnuHelpTestException);
			this.mnuHelp.AddItem(this.mnuHelpSessionLog);
			this.mnuHelp.AddItem(this.mnuHelpRevisions);
			this.mnuHelp.AddItem(this.mnuHelpOpenGLConsole);
			this.mnuHelp.AddItem(this.mnuTBTestMethod);
			this.mnuHelp.AddItem(this.mnuHelpRestoreLayout);
			this.mnuHelp.AddItem(this.mnuHelpCheckTranslation);
			this.mnuHelp.AddItem(this.mnuHelpContents);
			this.mnuHelp.AddItem(this.mnuHelpFindMissingObjects);
			this.mnuHelp.AddItem(this.mnuHelpCheckForUpdates);
			this.mnuHelp.AddItem(this.mnuCosmosEnvironment);
			this.mnuHelp.AddItem(this.mnuHelpTestIkonTiming);
			this.mnuHelp.AddItem(this.mnuHelpSelectVisualStyle);
			this.mnuHelp.AddItem(this.mnuHelpRequestBlastiqLicence);
			this.mnuHelp.AddItem(this.barButtonItem1);
			this.mnuHelp.AddItem(this.mnuHelpSendFeedback);
			// mnuHelpAbout
			this.mnuHelpAbout.Caption = "About";
			this.mnuHelpAbout.Name = "mnuHelpAbout";
			this.mnuHelpAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpAbout_ItemClick);
			// mnuHelpLogfile
			this.mnuHelpLogfile.Caption = "Logfile";
			this.mnuHelpLogfile.Name = "mnuHelpLogfile";
			this.mnuHelpLogfile.AddItem(this.mnuHelpLogfileDebug);
			this.mnuHelpLogfile.AddItem(this.mnuHelpLogfileOpen);
			this.mnuHelpLogfile.AddItem(this.mnuHelpLogfileFind);
			this.mnuHelpLogfile.Popup += new System.EventHandler(this.mnuHelpLogfile_Popup);
			// mnuHelpLogfileDebug
			this.mnuHelpLogfileDebug.Caption = "Debug";
			this.mnuHelpLogfileDebug.Name = "mnuHelpLogfileDebug";
			this.mnuHelpLogfileDebug.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpLogfileDebug_ItemClick);
			// mnuHelpLogfileOpen
			this.mnuHelpLogfileOpen.Caption = "Open";
			this.mnuHelpLogfileOpen.Name = "mnuHelpLogfileOpen";
			this.mnuHelpLogfileOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpLogfileOpen_ItemClick);
			// mnuHelpLogfileFind
			this.mnuHelpLogfileFind.Caption = "Find";
			this.mnuHelpLogfileFind.Name = "mnuHelpLogfileFind";
			this.mnuHelpLogfileFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpLogfileFind_ItemClick);
			// mnuTools
			this.mnuTools.Caption = "Tools";
			this.mnuTools.Name = "mnuTools";
			this.mnuTools.AddItem(this.mnuLoadingRules);
			this.mnuTools.AddItem(this.mnuToolsHoles);
			this.mnuTools.AddItem(this.mnuToolsRows);
			this.mnuTools.AddItem(this.mnuToolsTies);
			this.mnuTools.AddItem(this.mnuToolsEBS);
			this.mnuTools.AddItem(this.mnuToolsAutoLoading);
			this.mnuTools.AddItem(this.mnuToolsSurfaces);
			this.mnuTools.AddItem(this.mnuToolsConvert);
			this.mnuTools.AddItem(this.mnuToolsProducts);
			this.mnuTools.AddItem(this.mnuToolsCrossSection);
			this.mnuTools.AddItem(this.mnuToolsReportDesigner);
			this.mnuTools.AddItem(this.mnuToolsGeneralFunctions);
			this.mnuTools.AddItem(this.mnuToolsCreateIntersectionTwoSurfaces2);
			this.mnuTools.AddItem(this.mnuToolsProjectLineToSurface);
			this.mnuTools.AddItem(this.mnuToolsRelabelDuplicates);
			this.mnuTools.AddItem(this.mnuToolsVibrationAnalysis);
			this.mnuTools.AddItem(this.mnuToolsRockManager);
			this.mnuTools.AddItem(this.mnuToolsMWDClearEnergy);
			this.mnuTools.AddItem(this.mnuToolsHoleFindHoles);
			this.mnuTools.AddItem(this.mnuToolsApplyInitRules);
			this.mnuTools.AddItem(this.mnuBlastIQAvm);
			this.mnuTools.AddItem(this.mnuToolsExtendLineToIntersection);
			this.mnuTools.AddItem(this.mnuToolsClearActuals);
			// mnuEditUndo
			this.mnuEditUndo.Caption = "Undo";
			this.mnuEditUndo.Name = "mnuEditUndo";
			this.mnuEditUndo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.mnuEditUndo.DropDownControl = this.popupMenuUndoMenu;
			this.mnuEditUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditUndo_ItemClick);
			// mnuEditRedo
			this.mnuEditRedo.Caption = "Redo";
			this.mnuEditRedo.Name = "mnuEditRedo";
			this.mnuEditRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditRedo_ItemClick);
			// mnuFileRecentFiles
			this.mnuFileRecentFiles.Caption = "Recent Files";
			this.mnuFileRecentFiles.Name = "mnuFileRecentFiles";
			this.mnuFileRecentFiles.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.mnuFileRecentFiles_ListItemClick);
			this.mnuFileRecentFiles.GetItemData += new System.EventHandler(this.mnuFileRecentFiles_GetItemData);
			// mnuEditOptions
			this.mnuEditOptions.Caption = "Options";
			this.mnuEditOptions.Name = "mnuEditOptions";
			this.mnuEditOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditProgramSettings_ItemClick);
			// mnuHelpTestException
			this.mnuHelpTestException.Caption = "Test Exception";
			this.mnuHelpTestException.Name = "mnuHelpTestException";
			this.mnuHelpTestException.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpTestException_ItemClick);
			// barButtonNotification
			this.barButtonNotification.Caption = "Notification";
			this.barButtonNotification.Name = "barButtonNotification";
			this.barButtonNotification.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonNotification_ItemClick);
			// mnuViewLayerManager
			this.mnuViewLayerManager.Caption = "Layer Manager";
			this.mnuViewLayerManager.Name = "mnuViewLayerManager";
			this.mnuViewLayerManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewLayerManager_ItemClick);
			// mnuLoadingRules
			this.mnuLoadingRules.Caption = "Loading Rules";
			this.mnuLoadingRules.Name = "mnuLoadingRules";
			this.mnuLoadingRules.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLoadingRules_ItemClick);
			// mnuTestCreatePoints
			this.mnuTestCreatePoints.Caption = "Test Create Points";
			this.mnuTestCreatePoints.Name = "mnuTestCreatePoints";
			// mnuTestCreateSurface
			this.mnuTestCreateSurface.Caption = "Test Create Surface";
			this.mnuTestCreateSurface.Name = "mnuTestCreateSurface";
			// mnuEVSelectTool
			this.mnuEVSelectTool.Caption = "EV Select";
			this.mnuEVSelectTool.Name = "mnuEVSelectTool";
			this.mnuEVSelectTool.Tag = "Tool";
			// mnu3DRotateTool
			this.mnu3DRotateTool.Caption = "3D Rotate";
			this.mnu3DRotateTool.Name = "mnu3DRotateTool";
			this.mnu3DRotateTool.Tag = "Tool";
			// mnuZoomTool
			this.mnuZoomTool.Caption = "Zoom";
			this.mnuZoomTool.Name = "mnuZoomTool";
			this.mnuZoomTool.Tag = "Tool";
			// mnuZoomInTool
			this.mnuZoomInTool.Caption = "Zoom In";
			this.mnuZoomInTool.Name = "mnuZoomInTool";
			this.mnuZoomInTool.Tag = "Tool";
			// mnuZoomOutTool
			this.mnuZoomOutTool.Caption = "Zoom Out";
			this.mnuZoomOutTool.Name = "mnuZoomOutTool";
			this.mnuZoomOutTool.Tag = "Tool";
			// mnuUndoZoomTool
			this.mnuUndoZoomTool.Caption = "Undo Zoom";
			this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
			this.mnuUndoZoomTool.Tag = "Tool";
			// mnuRotateViewsTool
			this.mnuRotateViewsTool.Caption = "Rotate Views";
			this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
			this.mnuRotateViewsTool.Tag = "Tool";
			// mnuMeasureTool
			this.mnuMeasureTool.Caption = "Measure";
			this.mnuMeasureTool.Name = "mnuMeasureTool";
			this.mnuMeasureTool.Tag = "Tool";
			// mnuPanTool
			this.mnuPanTool.Caption = "Pan";
			this.mnuPanTool.Name = "mnuPanTool";
			this.mnuPanTool.Tag = "Tool";
			// mnuZoomAllTool
			this.mnuZoomAllTool.Caption = "Zoom All";
			this.mnuZoomAllTool.Name = "mnuZoomAllTool";
			this.mnuZoomAllTool.Tag = "Tool";
			// mnuNorthTool
			this.mnuNorthTool.Caption = "North";
			this.mnuNorthTool.Name = "mnuNorthTool";
			this.mnuNorthTool.Tag = "Tool";
			// mnuUnlockHoles
			this.mnuUnlockHoles.Caption = "Unlock Holes";
			this.mnuUnlockHoles.Name = "mnuUnlockHoles";
			this.mnuUnlockHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuUnlockHoles_ItemClick);
			// mnuPointTool
			this.mnuPointTool.Caption = "Point";
			this.mnuPointTool.Name = "mnuPointTool";
			this.mnuPointTool.Tag = "Tool";
			// mnuTextTool
			this.mnuTextTool.Caption = "Text";
			this.mnuTextTool.Name = "mnuTextTool";
			this.mnuTextTool.Tag = "Tool";
			// mnuTextBigger
			this.mnuTextBigger.Caption = "Text Bigger";
			this.mnuTextBigger.Name = "mnuTextBigger";
			this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
			// mnuArrowTool
			this.mnuArrowTool.Caption = "Arrow";
			this.mnuArrowTool.Name = "mnuArrowTool";
			this.mnuArrowTool.Tag = "Tool";
			// mnuLaserWizard
			this.mnuLaserWizard.Caption = "Laser Wizard";
			this.mnuLaserWizard.Name = "mnuLaserWizard";
			// mnuSurveyPtTool
			this.mnuSurveyPtTool.Caption = "Survey Point";
			this.mnuSurveyPtTool.Name = "mnuSurveyPtTool";
			this.mnuSurveyPtTool.Tag = "Tool";
			// mnuSurfaceManager
			this.mnuSurfaceManager.Caption = "Surface Manager";
			this.mnuSurfaceManager.Name = "mnuSurfaceManager";
			// mnuPolyLineTool
			this.mnuPolyLineTool.Caption = "Polyline";
			this.mnuPolyLineTool.Name = "mnuPolyLineTool";
			this.mnuPolyLineTool.Tag = "Tool";
			// mnuPolyGonTool
			this.mnuPolyGonTool.Caption = "Polygon";
			this.mnuPolyGonTool.Name = "mnuPolyGonTool";
			this.mnuPolyGonTool.Tag = "Tool";
			// mnuBaselineTool
			this.mnuBaselineTool.Caption = "Baseline";
			this.mnuBaselineTool.Name = "mnuBaselineTool";
			this.mnuBaselineTool.Tag = "Tool";
			// mnuGradePegTool
			this.mnuGradePegTool.Caption = "Grade Peg";
			this.mnuGradePegTool.Name = "mnuGradePegTool";
			this.mnuGradePegTool.Tag = "Tool";
			// mnuCircleTool
			this.mnuCircleTool.Caption = "Circle";
			this.mnuCircleTool.Name = "mnuCircleTool";
			this.mnuCircleTool.Tag = "Tool";
			// mnuHoleTool
			this.mnuHoleTool.Caption = "Hole";
			this.mnuHoleTool.Name = "mnuHoleTool";
			this.mnuHoleTool.Tag = "Tool";
			// mnuRowTool
			this.mnuRowTool.Caption = "Row";
			this.mnuRowTool.Name = "mnuRowTool";
			this.mnuRowTool.Tag = "Tool";
			// mnuProfileTool
			this.mnuProfileTool.Caption = "Profile";
			this.mnuProfileTool.Name = "mnuProfileTool";
			this.mnuProfileTool.Tag = "Tool";
			// mnuOptimizeTool
			this.mnuOptimizeTool.Caption = "Optimize";
			this.mnuOptimizeTool.Name = "mnuOptimizeTool";
			this.mnuOptimizeTool.Tag = "Tool";
			// mnuHoleMeasureTool
			this.mnuHoleMeasureTool.Caption = "Hole Measure";
			this.mnuHoleMeasureTool.Name = "mnuHoleMeasureTool";
			this.mnuHoleMeasureTool.Tag = "Tool";
			// mnuVolumeTool
			this.mnuVolumeTool.Caption = "Volume";
			this.mnuVolumeTool.Name = "mnuVolumeTool";
			this.mnuVolumeTool.Tag = "Tool";
			// mnuTableView
			this.mnuTableView.Caption = "Table View";
			this.mnuTableView.Name = "mnuTableView";
			this.mnuTableView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTableView_ItemClick);
			// mnuDummyTool
			this.mnuDummyTool.Caption = "Dummy";
			this.mnuDummyTool.Name = "mnuDummyTool";
			this.mnuDummyTool.Tag = "Tool";
			// mnuPatternTool
			this.mnuPatternTool.Caption = "Pattern";
			this.mnuPatternTool.Name = "mnuPatternTool";
			this.mnuPatternTool.Tag = "Tool";
			// mnuPackRowsTool
			this.mnuPackRowsTool.Caption = "Pack Rows";
			this.mnuPackRowsTool.Name = "mnuPackRowsTool";
			this.mnuPackRowsTool.Tag = "Tool";
			// mnuMarkOutTool
			this.mnuMarkOutTool.Caption = "Mark Out";
			this.mnuMarkOutTool.Name = "mnuMarkOutTool";
			this.mnuMarkOutTool.Tag = "Tool";
			// mnuFrontRowTool
			this.mnuFrontRowTool.Caption = "Front Row";
			this.mnuFrontRowTool.Name = "mnuFrontRowTool";
			this.mnuFrontRowTool.Tag = "Tool";
			this.mnuFrontRowTool.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFrontRow_ItemClick);
			// mnuBoreTrackTool
			this.mnuBoreTrackTool.Caption = "Bore Track";
			this.mnuBoreTrackTool.Name = "mnuBoreTrackTool";
			this.mnuBoreTrackTool.Tag = "Tool";
			// mnuLoadingTool
			this.mnuLoadingTool.Caption = "Loading";
			this.mnuLoadingTool.Name = "mnuLoadingTool";
			this.mnuLoadingTool.Tag = "Tool";
			this.mnuLoadingTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.mnuLoadingTool.DropDownControl = this.popupMenuLoadingTool;
			this.mnuLoadingTool.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLoadingTool_ItemClick);
			// mnuTieTool
			this.mnuTieTool.Caption = "Tie";
			this.mnuTieTool.Name = "mnuTieTool";
			this.mnuTieTool.Tag = "Tool";
			this.mnuTieTool.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTieTool_ItemClick);
			// mnuLeadinTool
			this.mnuLeadinTool.Caption = "Leadin";
			this.mnuLeadinTool.Name = "mnuLeadinTool";
			this.mnuLeadinTool.Tag = "Tool";
			// mnuInHoleDetLoadingTool
			this.mnuInHoleDetLoadingTool.Caption = "In-Hole Detonator Loading";
			this.mnuInHoleDetLoadingTool.Name = "mnuInHoleDetLoadingTool";
			this.mnuInHoleDetLoadingTool.Tag = "Tool";
			// mnuHoleLabelTool
			this.mnuHoleLabelTool.Caption = "Hole Label";
			this.mnuHoleLabelTool.Name = "mnuHoleLabelTool";
			this.mnuHoleLabelTool.Tag = "Tool";
			// mnuIkonLoggerTool
			this.mnuIkonLoggerTool.Caption = "Ikon Logger";
			this.mnuIkonLoggerTool.Name = "mnuIkonLoggerTool";
			this.mnuIkonLoggerTool.Tag = "Tool";
			// mnuMonitorPtTool
			this.mnuMonitorPtTool.Caption = "Monitor Point";
			this.mnuMonitorPtTool.Name = "mnuMonitorPtTool";
			this.mnuMonitorPtTool.Tag = "Tool";
			// mnuEBSSetTool
			this.mnuEBSSetTool.Caption = "EBS Set";
			this.mnuEBSSetTool.Name = "mnuEBSSetTool";
			this.mnuEBSSetTool.Tag = "Tool";
			// mnuEBSVeeSetTool
			this.mnuEBSVeeSetTool.Caption = "EBS Vee Set";
			this.mnuEBSVeeSetTool.Name = "mnuEBSVeeSetTool";
			this.mnuEBSVeeSetTool.Tag = "Tool";
			// mnuEBSTimeSetTool
			this.mnuEBSTimeSetTool.Caption = "EBS Time Set";
			this.mnuEBSTimeSetTool.Name = "mnuEBSTimeSetTool";
			this.mnuEBSTimeSetTool.Tag = "Tool";
			// mnuEBSRowSetTool
			this.mnuEBSRowSetTool.Caption = "EBS Row Set";
			this.mnuEBSRowSetTool.Name = "mnuEBSRowSetTool";
			this.mnuEBSRowSetTool.Tag = "Tool";
			// mnuEBSOpeningPtTool
			this.mnuEBSOpeningPtTool.Caption = "EBS Opening Point";
			this.mnuEBSOpeningPtTool.Name = "mnuEBSOpeningPtTool";
			this.mnuEBSOpeningPtTool.Tag = "Tool";
			// mnuViewWindowManager
			this.mnuViewWindowManager.Caption = "Window Manager";
			this.mnuViewWindowManager.Name = "mnuViewWindowManager";
			this.mnuViewWindowManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewWindowManager_ItemClick);
			// mnuFilePrintSub
			this.mnuFilePrintSub.Caption = "Print";
			this.mnuFilePrintSub.Name = "mnuFilePrintSub";
			this.mnuFilePrintSub.AddItem(this.mnuFilePrintReports);
			this.mnuFilePrintSub.AddItem(this.mnuFilePrintView);
			this.mnuFilePrintSub.AddItem(this.mnuFilePrintBlastReport);
			// mnuFilePrintReports
			this.mnuFilePrintReports.Caption = "Reports";
			this.mnuFilePrintReports.Name = "mnuFilePrintReports";
			this.mnuFilePrintReports.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPrintReports_ItemClick);
			// mnuEditProperties
			this.mnuEditProperties.Caption = "Properties";
			this.mnuEditProperties.Name = "mnuEditProperties";
			this.mnuEditProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditProperties_ItemClick);
			// mnuHelpSessionLog
			this.mnuHelpSessionLog.Caption = "Session Log";
			this.mnuHelpSessionLog.Name = "mnuHelpSessionLog";
			this.mnuHelpSessionLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpSessionLog_ItemClick);
			// mnuHelpRevisions
			this.mnuHelpRevisions.Caption = "Revisions";
			this.mnuHelpRevisions.Name = "mnuHelpRevisions";
			this.mnuHelpRevisions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpRevisions_ItemClick);
			// mnuFileSaveAsTemplate
			this.mnuFileSaveAsTemplate.Caption = "Save As Template";
			this.mnuFileSaveAsTemplate.Name = "mnuFileSaveAsTemplate";
			this.mnuFileSaveAsTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileSaveAsTemplate_ItemClick);
			// mnuFileImport
			this.mnuFileImport.Caption = "Import";
			this.mnuFileImport.Name = "mnuFileImport";
			this.mnuFileImport.AddItem(this.mnuFileMerge);
			this.mnuFileImport.AddItem(this.mnuFileImportText);
			this.mnuFileImport.AddItem(this.mnuFileImportDXF);
			this.mnuFileImport.AddItem(this.mnuFileImportSurpac);
			this.mnuFileImport.AddItem(this.mnuFileImportIntercepts);
			this.mnuFileImport.AddItem(this.mnuFileImportBlastMetrixObj);
			this.mnuFileImport.AddItem(this.mnuFileImportXolFile);
			this.mnuFileImport.AddItem(this.mnuFileImportCBlast);
			this.mnuFileImport.AddItem(this.mnuFileImportDxfHoleTracks);
			this.mnuFileImport.AddItem(this.mnuFileImportIKN);
			this.mnuFileImport.AddItem(this.mnuCosmosImportDrillPlan);
			this.mnuFileImport.AddItem(this.mnuFileImportLasFiles);
			this.mnuFileImport.AddItem(this.mnuFileImportIredesMwd);
			this.mnuFileImport.AddItem(this.mnuFileImportMwdSingleFile);
			this.mnuFileImport.AddItem(this.mnuFileImportHoleDeviationFiles);
			this.mnuFileImport.AddItem(this.mnuFileImportLasLidarFiles);
			this.mnuFileImport.AddItem(this.mnuFileImportObjFile);
			this.mnuFileImport.AddItem(this.mnuFileImportIredesPlanFile);
			this.mnuFileImport.AddItem(this.mnuFileImportRhinoData);
			this.mnuFileImport.AddItem(this.mnuFileImportSurpacDtm);
			this.mnuFileImport.AddItem(this.mnuFileImportIredesSandvik);
			this.mnuFileImport.AddItem(this.mnuFileImportIredesQuality);
			this.mnuFileImport.AddItem(this.mnuFileImportImageOverlay);
			this.mnuFileImport.AddItem(this.mnuFileImportGeoTif);
			this.mnuFileImport.AddItem(this.mnuFileImportIredesQualityUpdate);
			this.mnuFileImport.AddItem(this.mnuFileImportBulkRhinoData);
			this.mnuFileImport.AddItem(this.mnuFileImportMonitoringPoints);
			this.mnuFileImport.AddItem(this.mnuFileImportKml);
			// mnuFileExport
			this.mnuFileExport.Caption = "Export";
			this.mnuFileExport.Name = "mnuFileExport";
			this.mnuFileExport.AddItem(this.mnuFileExportText);
			this.mnuFileExport.AddItem(this.mnuFileExportDXF);
			this.mnuFileExport.AddItem(this.mnuFileExportQuantities);
			this.mnuFileExport.AddItem(this.mnuFileExportFiringDataCosines);
			this.mnuFileExport.AddItem(this.mnuFileExportDeckTable);
			this.mnuFileExport.AddItem(this.mnuFileExportIredes);
			this.mnuFileExport.AddItem(this.mnuFileExportLoadSheet);
			this.mnuFileExport.AddItem(this.mnuFileExportMineSight3D);
			this.mnuFileExport.AddItem(this.mnuFileExportEls);
			this.mnuFileExport.AddItem(this.mnuFileExportSurpac);
			this.mnuFileExport.AddItem(this.mnuCosmosExportDrillPlan);
			this.mnuFileExport.AddItem(this.mnuFileExportLeica);
			this.mnuFileExport.AddItem(this.barFileExportStrataIntercepts);
			this.mnuFileExport.AddItem(this.mnuFileExportFiringExtendedCosines);
			this.mnuFileExport.AddItem(this.mnuFileExportKml);
			this.mnuFileExport.AddItem(this.mnuFileExportProfileLogs);
			this.mnuFileExport.AddItem(this.mnuFileExportKmz);
			this.mnuFileExport.Popup += new System.EventHandler(this.mnuFileExport_Popup);
			// mnuEditCopyImage
			this.mnuEditCopyImage.Caption = "Copy Image";
			this.mnuEditCopyImage.Name = "mnuEditCopyImage";
			this.mnuEditCopyImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditCopyImage_ItemClick);
			// mnuFileMerge
			this.mnuFileMerge.Caption = "Merge Blast File";
			this.mnuFileMerge.Name = "mnuFileMerge";
			this.mnuFileMerge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileMerge_ItemClick);
			// mnuFileImportText
			this.mnuFileImportText.Caption = "Text";
			this.mnuFileImportText.Name = "mnuFileImportText";
			this.mnuFileImportText.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportText_ItemClick);
			// mnuFileImportDXF
			this.mnuFileImportDXF.Caption = "DXF";
			this.mnuFileImportDXF.Name = "mnuFileImportDXF";
			this.mnuFileImportDXF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportDXF_ItemClick);
			// mnuFileExportText
			this.mnuFileExportText.Caption = "Text";
			this.mnuFileExportText.Name = "mnuFileExportText";
			this.mnuFileExportText.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportText_ItemClick);
			// mnuFileExportDXF
			this.mnuFileExportDXF.Caption = "DXF";
			this.mnuFileExportDXF.Name = "mnuFileExportDXF";
			this.mnuFileExportDXF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportDXF_ItemClick);
			// mnuEditSelect
			this.mnuEditSelect.Caption = "Select";
			this.mnuEditSelect.Name = "mnuEditSelect";
			this.mnuEditSelect.AddItem(this.mnuEditSelectAll);
			this.mnuEditSelect.AddItem(this.mnuEditSelectNone);
			this.mnuEditSelect.AddItem(this.mnuEditSelectLike);
			this.mnuEditSelect.AddItem(this.mnuEditSelectExactly);
			this.mnuEditSelect.AddItem(this.mnuEditSelectReverseOrder);
			this.mnuEditSelect.AddItem(this.mnuEditSelectInvert);
			// mnuEditSelectAll
			this.mnuEditSelectAll.Caption = "All";
			this.mnuEditSelectAll.Name = "mnuEditSelectAll";
			this.mnuEditSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectAll_ItemClick);
			// mnuEditSelectNone
			this.mnuEditSelectNone.Caption = "None";
			this.mnuEditSelectNone.Name = "mnuEditSelectNone";
			this.mnuEditSelectNone.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectNone_ItemClick);
			// mnuEditSelectLike
			this.mnuEditSelectLike.Caption = "Like";
			this.mnuEditSelectLike.Name = "mnuEditSelectLike";
			this.mnuEditSelectLike.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectLike_ItemClick);
			// mnuEditSelectExactly
			this.mnuEditSelectExactly.Caption = "Exactly";
			this.mnuEditSelectExactly.Name = "mnuEditSelectExactly";
			this.mnuEditSelectExactly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectExactly_ItemClick);
			// mnuEditSelectReverseOrder
			this.mnuEditSelectReverseOrder.Caption = "Reverse Order";
			this.mnuEditSelectReverseOrder.Name = "mnuEditSelectReverseOrder";
			// mnuEditEdit
			this.mnuEditEdit.Caption = "Edit";
			this.mnuEditEdit.Name = "mnuEditEdit";
			this.mnuEditEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditEdit_ItemClick);
			// mnuEditDelete
			this.mnuEditDelete.Caption = "Delete";
			this.mnuEditDelete.Name = "mnuEditDelete";
			this.mnuEditDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditDelete_ItemClick);
			// mnuEditBlastOutcomes
			this.mnuEditBlastOutcomes.Caption = "Blast Outcomes";
			this.mnuEditBlastOutcomes.Name = "mnuEditBlastOutcomes";
			this.mnuEditBlastOutcomes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditBlastOutcomes_ItemClick);
			// mnuEditResourceAvailability
			this.mnuEditResourceAvailability.Caption = "Resource Availability";
			this.mnuEditResourceAvailability.Name = "mnuEditResourceAvailability";
			this.mnuEditResourceAvailability.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditResourceAvailability_ItemClick);
			// mnuViewAll
			this.mnuViewAll.Caption = "All";
			this.mnuViewAll.Name = "mnuViewAll";
			this.mnuViewAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewAll_ItemClick);
			// mnuViewCollarsOnly
			this.mnuViewCollarsOnly.Caption = "Collars Only";
			this.mnuViewCollarsOnly.Name = "mnuViewCollarsOnly";
			this.mnuViewCollarsOnly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewCollarsOnly_ItemClick);
			// mnuViewBlastView
			this.mnuViewBlastView.Caption = "Blast View";
			this.mnuViewBlastView.Name = "mnuViewBlastView";
			this.mnuViewBlastView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewBlastView_ItemClick);
			// mnuViewVisibilityManager
			this.mnuViewVisibilityManager.Caption = "Visibility Manager";
			this.mnuViewVisibilityManager.Name = "mnuViewVisibilityManager";
			this.mnuViewVisibilityManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewVisibilityManager_ItemClick);
			// mnuViewLoading
			this.mnuViewLoading.Caption = "Loading";
			this.mnuViewLoading.Name = "mnuViewLoading";
			this.mnuViewLoading.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewLoading_CheckedChanged);
			// mnuCalculations
			this.mnuCalculations.Caption = "Calculations";
			this.mnuCalculations.Name = "mnuCalculations";
			this.mnuCalculations.AddItem(this.mnuCalculationsVisualize);
			this.mnuCalculations.AddItem(this.mnuCalculationsAngleInitiation);
			this.mnuCalculations.AddItem(this.mnuCalculationsFirstMovement);
			this.mnuCalculations.AddItem(this.mnuCalculationsBurdenRelief);
			this.mnuCalculations.AddItem(this.mnuCalculationsTimeEnvelope);
			this.mnuCalculations.AddItem(this.mnuCalculationsQuantities);
			this.mnuCalculations.AddItem(this.mnuCalculationsEnvironmental);
			this.mnuCalculations.AddItem(this.mnuCalculationsLoggers);
			this.mnuCalculations.AddItem(this.mnuCalculationsFieldReport);
			this.mnuCalculations.AddItem(this.mnuCalculationsExceptions);
			this.mnuCalculations.AddItem(this.mnuCalculationsBlis);
			this.mnuCalculations.AddItem(this.mnuCalculationsProjectCosts);
			this.mnuCalculations.AddItem(this.mnuCalculationsMSWVibration);
			this.mnuCalculations.AddItem(this.mnuCalculationsFragmentationMap);
			this.mnuCalculations.AddItem(this.mnuCalculationsDashboard);
			this.mnuCalculations.AddItem(this.mnuCalculationsTimeEnvelopeOverview);
			this.mnuCalculations.Popup += new System.EventHandler(this.mnuCalculations_Popup);
			// mnuCalculationsVisualize
			this.mnuCalculationsVisualize.Caption = "Visualize";
			this.mnuCalculationsVisualize.Name = "mnuCalculationsVisualize";
			this.mnuCalculationsVisualize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsVisualize_ItemClick);
			// mnuCalculationsAngleInitiation
			this.mnuCalculationsAngleInitiation.Caption = "Angle Initiation";
			this.mnuCalculationsAngleInitiation.Name = "mnuCalculationsAngleInitiation";
			this.mnuCalculationsAngleInitiation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsAngleInitiation_ItemClick);
			// mnuCalculationsFirstMovement
			this.mnuCalculationsFirstMovement.Caption = "First Movement";
			this.mnuCalculationsFirstMovement.Name = "mnuCalculationsFirstMovement";
			this.mnuCalculationsFirstMovement.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsFirstMovement_ItemClick);
			// mnuCalculationsBurdenRelief
			this.mnuCalculationsBurdenRelief.Caption = "Burden Relief";
			this.mnuCalculationsBurdenRelief.Name = "mnuCalculationsBurdenRelief";
			this.mnuCalculationsBurdenRelief.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsBurdenRelief_ItemClick);
			// mnuCalculationsTimeEnvelope
			this.mnuCalculationsTimeEnvelope.Caption = "Time Envelope";
			this.mnuCalculationsTimeEnvelope.Name = "mnuCalculationsTimeEnvelope";
			this.mnuCalculationsTimeEnvelope.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsTimeEnvelope_ItemClick);
			// mnuCalculationsQuantities
			this.mnuCalculationsQuantities.Caption = "Quantities";
			this.mnuCalculationsQuantities.Name = "mnuCalculationsQuantities";
			this.mnuCalculationsQuantities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsQuantities_ItemClick);
			// mnuCalculationsEnvironmental
			this.mnuCalculationsEnvironmental.Caption = "Environmental";
			this.mnuCalculationsEnvironmental.Name = "mnuCalculationsEnvironmental";
			this.mnuCalculationsEnvironmental.AddItem(this.mnuCalculationsEnvironmentalVibrationPrediction);
			this.mnuCalculationsEnvironmental.AddItem(this.mnuCalculationsEnvironmentalVibrationMap);
			this.mnuCalculationsEnvironmental.AddItem(this.mnuCalculationsEnvironmentalAirblastPrediction);
			this.mnuCalculationsEnvironmental.AddItem(this.mnuCalculationsEnvironmentalAirblastMap);
			// mnuCalculationsEnvironmentalVibrationPrediction
			this.mnuCalculationsEnvironmentalVibrationPrediction.Caption = "Vibration Prediction";
			this.mnuCalculationsEnvironmentalVibrationPrediction.Name = "mnuCalculationsEnvironmentalVibrationPrediction";
			this.mnuCalculationsEnvironmentalVibrationPrediction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsEnvironmentalVibrationPrediction_ItemClick);
			// mnuCalculationsEnvironmentalVibrationMap
			this.mnuCalculationsEnvironmentalVibrationMap.Caption = "Vibration Map";
			this.mnuCalculationsEnvironmentalVibrationMap.Name = "mnuCalculationsEnvironmentalVibrationMap";
			this.mnuCalculationsEnvironmentalVibrationMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsEnvironmentalVibrationMap_ItemClick);
			// mnuCalculationsEnvironmentalAirblastPrediction
			this.mnuCalculationsEnvironmentalAirblastPrediction.Caption = "Airblast Prediction";
			this.mnuCalculationsEnvironmentalAirblastPrediction.Name = "mnuCalculationsEnvironmentalAirblastPrediction";
			this.mnuCalculationsEnvironmentalAirblastPrediction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsEnvironmentalAirblastPrediction_ItemClick);
			// mnuCalculationsEnvironmentalAirblastMap
			this.mnuCalculationsEnvironmentalAirblastMap.Caption = "Airblast Map";
			this.mnuCalculationsEnvironmentalAirblastMap.Name = "mnuCalculationsEnvironmentalAirblastMap";
			this.mnuCalculationsEnvironmentalAirblastMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsEnvironmentalAirblastMap_ItemClick);
			// mnuToolsHoles
			this.mnuToolsHoles.Caption = "Holes";
			this.mnuToolsHoles.Name = "mnuToolsHoles";
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesAddAtPoints);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesAddAlongPolyline);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesEmpty);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesEditLoading);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCheckForDuplicates);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesMoveToSelectedPoints);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCreatePointsAtGrade);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCreatePointsAtGradeWithBoretrak);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesSetLoadingF);
			this.mnuToolsHoles.AddItem(this.mnuToolHolesConcatenate);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCreatePolylineOfBoretrak);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesResetDesignTrack);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCreatePointsAtToe);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesClearIntercepts);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCorrectSliceDirection);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesClearAllIntercepts);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesGammaProfileLogging);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesSetTopIntercept);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCreateFromLines);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesCreatePointsAtChargeToe);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesButtCheck);
			this.mnuToolsHoles.AddItem(this.mnuToolsHolesClearProfileLogging);
			// mnuToolsRows
			this.mnuToolsRows.Caption = "Rows";
			this.mnuToolsRows.Name = "mnuToolsRows";
			this.mnuToolsRows.AddItem(this.mnuToolsRowsCreateRow);
			this.mnuToolsRows.AddItem(this.mnuToolsRowsAddHolesToRow);
			this.mnuToolsRows.AddItem(this.mnuToolsRowsDetachHoles);
			// mnuToolsTies
			this.mnuToolsTies.Caption = "Ties";
			this.mnuToolsTies.Name = "mnuToolsTies";
			this.mnuToolsTies.AddItem(this.mnuToolsTiesShowPalette);
			this.mnuToolsTies.AddItem(this.mnuToolsTiesFlipTies);
			this.mnuToolsTies.AddItem(this.mnuToolsTiesDeleteTieUp);
			this.mnuToolsTies.AddItem(this.mnuToolsTiesDeprogramManuallySetHoles);
			this.mnuToolsTies.AddItem(this.mnuToolsTiesConvertPyroToEBS);
			this.mnuToolsTies.AddItem(this.mnuToolsTiesAddSubtractTime);
			this.mnuToolsTies.AddItem(this.mnuToolsTiesReprogramEBS);
			this.mnuToolsTies.AddItem(this.mnuToolsTiesCopyTimesBetweenHorizons);
			// mnuToolsEBS
			this.mnuToolsEBS.Caption = "EBS";
			this.mnuToolsEBS.Name = "mnuToolsEBS";
			this.mnuToolsEBS.AddItem(this.mnuToolsEBSDeprogramEBS);
			this.mnuToolsEBS.AddItem(this.mnuToolsEBSOptions);
			this.mnuToolsEBS.AddItem(this.mnuToolsEBSAdjustIntervals);
			this.mnuToolsEBS.AddItem(this.mnuToolsEBSEditIncrements);
			this.mnuToolsEBS.AddItem(this.mnuToolsEBSCLearFlags);
			// mnuToolsAutoLoading
			this.mnuToolsAutoLoading.Caption = "Auto Loading";
			this.mnuToolsAutoLoading.Name = "mnuToolsAutoLoading";
			this.mnuToolsAutoLoading.AddItem(this.mnuToolsAutoLoadingApply);
			this.mnuToolsAutoLoading.AddItem(this.mnuToolsAutoloadingEdit);
			this.mnuToolsAutoLoading.AddItem(this.mnuToolsAutoloadingClear);
			this.mnuToolsAutoLoading.AddItem(this.mnuToolsAutoLoadingInitiationRules);
			// mnuToolsSurfaces
			this.mnuToolsSurfaces.Caption = "Surfaces";
			this.mnuToolsSurfaces.Name = "mnuToolsSurfaces";
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfacesBatterTool);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceCreateSurface);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceCreateBreaklines);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceCreatePointSet);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceCreateSegmentPoints);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceSimplifyWithSmoothing);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceDecimateSurface);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceMoveOntoSurface);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceClipSurfaceToPolygon);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceIntersectionGradePegSurface);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceIntersectionMultipleSurfaces);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceBenchLayoutPolyline);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceSectionXYExport);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfacesExpandSurface);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfacesImproveSurface);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceMinimum);
			this.mnuToolsSurfaces.AddItem(this.mnuToolsSurfaceMaximum);
			// mnuToolsConvert
			this.mnuToolsConvert.Caption = "Convert";
			this.mnuToolsConvert.Name = "mnuToolsConvert";
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertObjectToPoint);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertSelectedToGroup);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertSelectedToPolyline);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertSelectedToPolygon);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertDummyHolesToHoles);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertHolesToDummyHoles);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertCirclesToPolygons);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertCreateContours);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertExpandSurface);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertSimplifySurface);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertCreateIntersectionLineAndSurface);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertToPolylines);
			this.mnuToolsConvert.AddItem(this.mnuToolsConvertToPolygons);
			this.mnuToolsConvert.AddItem(this.mnuConvertPtsMonitorPts);
			// mnuToolsProducts
			this.mnuToolsProducts.Caption = "Products";
			this.mnuToolsProducts.Name = "mnuToolsProducts";
			this.mnuToolsProducts.AddItem(this.mnuToolsProductsNewSurfaceType);
			this.mnuToolsProducts.AddItem(this.mnuToolsProductsChangeSurfaceProductType);
			this.mnuToolsProducts.AddItem(this.mnuToolsProductsDeleteSurfaceProductType);
			this.mnuToolsProducts.AddItem(this.mnuToolsProductsRefreshProductList);
			this.mnuToolsProducts.AddItem(this.mnuToolsProductsReadFreshData);
			this.mnuToolsProducts.AddItem(this.mnuToolsProductsRefreshProducts);
			this.mnuToolsProducts.AddItem(this.mnuToolsProductsUpdateProducts);
			this.mnuToolsProducts.AddItem(this.mnuSwapProducts);
			// mnuToolsHolesAddAtPoints
			this.mnuToolsHolesAddAtPoints.Caption = "Add At Points";
			this.mnuToolsHolesAddAtPoints.Name = "mnuToolsHolesAddAtPoints";
			this.mnuToolsHolesAddAtPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesAddAtPoints_ItemClick);
			// mnuToolsHolesAddAlongPolyline
			this.mnuToolsHolesAddAlongPolyline.Caption = "Add Along Polyline";
			this.mnuToolsHolesAddAlongPolyline.Name = "mnuToolsHolesAddAlongPolyline";
			this.mnuToolsHolesAddAlongPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesAddOnlyPolyline_ItemClick);
			// mnuToolsHolesEmpty
			this.mnuToolsHolesEmpty.Caption = "Empty";
			this.mnuToolsHolesEmpty.Name = "mnuToolsHolesEmpty";
			this.mnuToolsHolesEmpty.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesEmpty_ItemClick);
			// mnuToolsHolesEditLoading
			this.mnuToolsHolesEditLoading.Caption = "Edit Loading";
			this.mnuToolsHolesEditLoading.Name = "mnuToolsHolesEditLoading";
			this.mnuToolsHolesEditLoading.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesEditLoading_ItemClick);
			// mnuToolsHolesCheckForDuplicates
			this.mnuToolsHolesCheckForDuplicates.Caption = "Check For Duplicates";
			this.mnuToolsHolesCheckForDuplicates.Name = "mnuToolsHolesCheckForDuplicates";
			this.mnuToolsHolesCheckForDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCheckForDuplicates_ItemClick);
			// mnuToolsHolesFindHolesByID
			this.mnuToolsHolesFindHolesByID.Caption = "By ID";
			this.mnuToolsHolesFindHolesByID.Name = "mnuToolsHolesFindHolesByID";
			this.mnuToolsHolesFindHolesByID.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesByID_ItemClick);
			// mnuToolsHolesFindHolesEmpty
			this.mnuToolsHolesFindHolesEmpty.Caption = "Empty";
			this.mnuToolsHolesFindHolesEmpty.Name = "mnuToolsHolesFindHolesEmpty";
			this.mnuToolsHolesFindHolesEmpty.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesEmpty_ItemClick);
			// mnuToolsHolesFindHolesMisfires
			this.mnuToolsHolesFindHolesMisfires.Caption = "Misfires";
			this.mnuToolsHolesFindHolesMisfires.Name = "mnuToolsHolesFindHolesMisfires";
			this.mnuToolsHolesFindHolesMisfires.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesMisfires_ItemClick);
			// mnuToolsHolesMoveToSelectedPoints
			this.mnuToolsHolesMoveToSelectedPoints.Caption = "Move To Selected Points";
			this.mnuToolsHolesMoveToSelectedPoints.Name = "mnuToolsHolesMoveToSelectedPoints";
			this.mnuToolsHolesMoveToSelectedPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesMoveToSelectedPoints_ItemClick);
			// mnuToolsHolesCreatePointsAtGrade
			this.mnuToolsHolesCreatePointsAtGrade.Caption = "Create Points At Grade";
			this.mnuToolsHolesCreatePointsAtGrade.Name = "mnuToolsHolesCreatePointsAtGrade";
			this.mnuToolsHolesCreatePointsAtGrade.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCreatePointsAtGrade_ItemClick);
			// mnuToolsHolesCreatePointsAtGradeWithBoretrak
			this.mnuToolsHolesCreatePointsAtGradeWithBoretrak.Caption = "Create Points At Grade With Boretrak";
			this.mnuToolsHolesCreatePointsAtGradeWithBoretrak.Name = "mnuToolsHolesCreatePointsAtGradeWithBoretrak";
			this.mnuToolsHolesCreatePointsAtGradeWithBoretrak.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCreatePointsAtGradeWithBoretrak_ItemClick);
			// mnuFileImportSurpac
			this.mnuFileImportSurpac.Caption = "Surpac";
			this.mnuFileImportSurpac.Name = "mnuFileImportSurpac";
			this.mnuFileImportSurpac.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportSurpacFull_ItemClick);
			// mnuFileExportQuantities
			this.mnuFileExportQuantities.Caption = "Quantities";
			this.mnuFileExportQuantities.Name = "mnuFileExportQuantities";
			this.mnuFileExportQuantities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportQuantities_ItemClick);
			// mnuFileExportFiringDataCosines
			this.mnuFileExportFiringDataCosines.Caption = "Firing Data Cosines";
			this.mnuFileExportFiringDataCosines.Name = "mnuFileExportFiringDataCosines";
			this.mnuFileExportFiringDataCosines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportFiringDataCosines_ItemClick);
			// mnuToolsRowsCreateRow
			this.mnuToolsRowsCreateRow.Caption = "Create Row";
			this.mnuToolsRowsCreateRow.Name = "mnuToolsRowsCreateRow";
			this.mnuToolsRowsCreateRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsRowsCreateRow_ItemClick);
			// mnuToolsRowsAddHolesToRow
			this.mnuToolsRowsAddHolesToRow.Caption = "Add Holes To Row";
			this.mnuToolsRowsAddHolesToRow.Name = "mnuToolsRowsAddHolesToRow";
			this.mnuToolsRowsAddHolesToRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsRowsAddHolesToRow_ItemClick);
			// mnuToolsTiesShowPalette
			this.mnuToolsTiesShowPalette.Caption = "Show Palette";
			this.mnuToolsTiesShowPalette.Name = "mnuToolsTiesShowPalette";
			this.mnuToolsTiesShowPalette.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesShowPalette_ItemClick);
			// mnuToolsTiesFlipTies
			this.mnuToolsTiesFlipTies.Caption = "Flip Ties";
			this.mnuToolsTiesFlipTies.Name = "mnuToolsTiesFlipTies";
			this.mnuToolsTiesFlipTies.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesFlipTies_ItemClick);
			// mnuToolsTiesDeleteTieUp
			this.mnuToolsTiesDeleteTieUp.Caption = "Delete Tie Up";
			this.mnuToolsTiesDeleteTieUp.Name = "mnuToolsTiesDeleteTieUp";
			this.mnuToolsTiesDeleteTieUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesDeleteTieUp_ItemClick);
			// mnuToolsEBSDeprogramEBS
			this.mnuToolsEBSDeprogramEBS.Caption = "Deprogram EBS";
			this.mnuToolsEBSDeprogramEBS.Name = "mnuToolsEBSDeprogramEBS";
			this.mnuToolsEBSDeprogramEBS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSDeprogramEBS_ItemClick);
			// mnuToolsTiesDeprogramManuallySetHoles
			this.mnuToolsTiesDeprogramManuallySetHoles.Caption = "Deprogram Manually Set Holes";
			this.mnuToolsTiesDeprogramManuallySetHoles.Name = "mnuToolsTiesDeprogramManuallySetHoles";
			this.mnuToolsTiesDeprogramManuallySetHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesDeprogramManuallySetHoles_ItemClick);
			// mnuToolsTiesConvertPyroToEBS
			this.mnuToolsTiesConvertPyroToEBS.Caption = "Convert Pyro To EBS";
			this.mnuToolsTiesConvertPyroToEBS.Name = "mnuToolsTiesConvertPyroToEBS";
			this.mnuToolsTiesConvertPyroToEBS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesConvertPyroToEBS_ItemClick);
			// mnuToolsTiesAddSubtractTime
			this.mnuToolsTiesAddSubtractTime.Caption = "Add/Subtract Time";
			this.mnuToolsTiesAddSubtractTime.Name = "mnuToolsTiesAddSubtractTime";
			this.mnuToolsTiesAddSubtractTime.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesAddSubtractTime_ItemClick);
			// mnuToolsTiesReprogramEBS
			this.mnuToolsTiesReprogramEBS.Caption = "Reprogram EBS";
			this.mnuToolsTiesReprogramEBS.Name = "mnuToolsTiesReprogramEBS";
			this.mnuToolsTiesReprogramEBS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesReprogramEBS_ItemClick);
			// mnuToolsTiesCopyTimesBetweenHorizons
			this.mnuToolsTiesCopyTimesBetweenHorizons.Caption = "Copy Times Between Horizons";
			this.mnuToolsTiesCopyTimesBetweenHorizons.Name = "mnuToolsTiesCopyTimesBetweenHorizons";
			// mnuToolsAutoLoadingApply
			this.mnuToolsAutoLoadingApply.Caption = "Apply";
			this.mnuToolsAutoLoadingApply.Name = "mnuToolsAutoLoadingApply";
			this.mnuToolsAutoLoadingApply.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsAutoLoadingApply_ItemClick);
			// mnuToolsAutoloadingEdit
			this.mnuToolsAutoloadingEdit.Caption = "Edit";
			this.mnuToolsAutoloadingEdit.Name = "mnuToolsAutoloadingEdit";
			this.mnuToolsAutoloadingEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsAutoloadingEdit_ItemClick);
			// mnuToolsAutoloadingClear
			this.mnuToolsAutoloadingClear.Caption = "Clear";
			this.mnuToolsAutoloadingClear.Name = "mnuToolsAutoloadingClear";
			this.mnuToolsAutoloadingClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsAutoloadingClear_ItemClick);
			// mnuDimensionTool
			this.mnuDimensionTool.Caption = "Dimension";
			this.mnuDimensionTool.Name = "mnuDimensionTool";
			this.mnuDimensionTool.Tag = "Tool";
			// barLayerCombo
			this.barLayerCombo.Caption = "Layer Combo";
			this.barLayerCombo.Name = "barLayerCombo";
			this.barLayerCombo.Edit = this.repositoryItemComboLayers;
			this.barLayerCombo.EditValueChanged += new System.EventHandler(this.barLayerCombo_EditValueChanged);
			// barButtonItem2
			this.barButtonItem2.Caption = "2";
			this.barButtonItem2.Name = "barButtonItem2";
			// barSubItem1
			this.barSubItem1.Caption = "1";
			this.barSubItem1.Name = "barSubItem1";
			// mnuFilePrintView
			this.mnuFilePrintView.Caption = "View";
			this.mnuFilePrintView.Name = "mnuFilePrintView";
			this.mnuFilePrintView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFilePrintView_ItemClick);
			// mnuViewOverviewWindow
			this.mnuViewOverviewWindow.Caption = "Overview Window";
			this.mnuViewOverviewWindow.Name = "mnuViewOverviewWindow";
			this.mnuViewOverviewWindow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewOverviewWindow_ItemClick);
			// mnuLockHolesTool
			this.mnuLockHolesTool.Caption = "Lock Holes";
			this.mnuLockHolesTool.Name = "mnuLockHolesTool";
			this.mnuLockHolesTool.Tag = "Tool";
			this.mnuLockHolesTool.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuUnlockHoles_ItemClick);
			// mnuNorthPointTool
			this.mnuNorthPointTool.Caption = "North Point";
			this.mnuNorthPointTool.Name = "mnuNorthPointTool";
			this.mnuNorthPointTool.Tag = "Tool";
			// barButtonTargetRadius
			this.barButtonTargetRadius.Caption = "Target Radius";
			this.barButtonTargetRadius.Name = "barButtonTargetRadius";
			this.barButtonTargetRadius.ActAsDropDown = true;
			this.barButtonTargetRadius.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barButtonTargetRadius.DropDownControl = this.popupControlTargetRadius;
			this.barButtonTargetRadius.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTargetRadius_ItemClick);
			// mnuISPaletteAddProduct
			this.mnuISPaletteAddProduct.Caption = "IS Palette Add Product";
			this.mnuISPaletteAddProduct.Name = "mnuISPaletteAddProduct";
			// barPopupISPaletteSelect
			this.barPopupISPaletteSelect.Caption = "IS Palette Select";
			this.barPopupISPaletteSelect.Name = "barPopupISPaletteSelect";
			// barPopupISPaletteClear
			this.barPopupISPaletteClear.Caption = "IS Palette Clear";
			this.barPopupISPaletteClear.Name = "barPopupISPaletteClear";
			// mnuViewFlyThru
			this.mnuViewFlyThru.Caption = "Fly Thru";
			this.mnuViewFlyThru.Name = "mnuViewFlyThru";
			this.mnuViewFlyThru.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewFlyThru_ItemClick);
			// mnuViewBullseye
			this.mnuViewBullseye.Caption = "Bullseye";
			this.mnuViewBullseye.Name = "mnuViewBullseye";
			this.mnuViewBullseye.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewBullseye_ItemClick);
			// mnuEditDesignData
			this.mnuEditDesignData.Caption = "Design Data";
			this.mnuEditDesignData.Name = "mnuEditDesignData";
			this.mnuEditDesignData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditDesignData_ItemClick);
			// mnuToolsSurfacesBatterTool
			this.mnuToolsSurfacesBatterTool.Caption = "Batter";
			this.mnuToolsSurfacesBatterTool.Name = "mnuToolsSurfacesBatterTool";
			this.mnuToolsSurfacesBatterTool.Tag = "Tool";
			// mnuViewHorizontalSlice
			this.mnuViewHorizontalSlice.Caption = "Horizontal Slice";
			this.mnuViewHorizontalSlice.Name = "mnuViewHorizontalSlice";
			this.mnuViewHorizontalSlice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewHorizontalSlice_ItemClick);
			// mnuToolsCrossSection
			this.mnuToolsCrossSection.Caption = "Cross Section";
			this.mnuToolsCrossSection.Name = "mnuToolsCrossSection";
			// mnuTestReport
			this.mnuTestReport.Caption = "Test Report";
			this.mnuTestReport.Name = "mnuTestReport";
			this.mnuTestReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTestReport_ItemClick);
			// barProgressBar
			this.barProgressBar.Caption = "Progress Bar";
			this.barProgressBar.Name = "barProgressBar";
			this.barProgressBar.Edit = this.repositoryItemProgressBar3;
			// mnuCalculationsLoggers
			this.mnuCalculationsLoggers.Caption = "Loggers";
			this.mnuCalculationsLoggers.Name = "mnuCalculationsLoggers";
			this.mnuCalculationsLoggers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsLoggers_ItemClick);
			// mnuCalculationsFieldReport
			this.mnuCalculationsFieldReport.Caption = "Field Report";
			this.mnuCalculationsFieldReport.Name = "mnuCalculationsFieldReport";
			this.mnuCalculationsFieldReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsFieldReport_ItemClick);
			// mnuEditTemplates
			this.mnuEditTemplates.Caption = "Templates";
			this.mnuEditTemplates.Name = "mnuEditTemplates";
			this.mnuEditTemplates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditTemplates_ItemClick);
			// mnuToolsConvertObjectToPoint
			this.mnuToolsConvertObjectToPoint.Caption = "Object To Point";
			this.mnuToolsConvertObjectToPoint.Name = "mnuToolsConvertObjectToPoint";
			this.mnuToolsConvertObjectToPoint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertObjectToPoint_ItemClick);
			// mnuToolsConvertSelectedToGroup
			this.mnuToolsConvertSelectedToGroup.Caption = "Selected To Group";
			this.mnuToolsConvertSelectedToGroup.Name = "mnuToolsConvertSelectedToGroup";
			this.mnuToolsConvertSelectedToGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertSelectedToGroup_ItemClick);
			// mnuToolsConvertSelectedToPolyline
			this.mnuToolsConvertSelectedToPolyline.Caption = "Selected To Polyline";
			this.mnuToolsConvertSelectedToPolyline.Name = "mnuToolsConvertSelectedToPolyline";
			this.mnuToolsConvertSelectedToPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertSelectedToPolyline_ItemClick);
			// mnuToolsConvertSelectedToPolygon
			this.mnuToolsConvertSelectedToPolygon.Caption = "Selected To Polygon";
			this.mnuToolsConvertSelectedToPolygon.Name = "mnuToolsConvertSelectedToPolygon";
			this.mnuToolsConvertSelectedToPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertSelectedToPolygon_ItemClick);
			// mnuToolsConvertDummyHolesToHoles
			this.mnuToolsConvertDummyHolesToHoles.Caption = "Dummy Holes To Holes";
			this.mnuToolsConvertDummyHolesToHoles.Name = "mnuToolsConvertDummyHolesToHoles";
			this.mnuToolsConvertDummyHolesToHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertDummyHolesToHoles_ItemClick);
			// mnuToolsConvertHolesToDummyHoles
			this.mnuToolsConvertHolesToDummyHoles.Caption = "Holes To Dummy Holes";
			this.mnuToolsConvertHolesToDummyHoles.Name = "mnuToolsConvertHolesToDummyHoles";
			this.mnuToolsConvertHolesToDummyHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertHolesToDummyHoles_ItemClick);
			// mnuToolsProductsNewSurfaceType
			this.mnuToolsProductsNewSurfaceType.Caption = "New Surface Type";
			this.mnuToolsProductsNewSurfaceType.Name = "mnuToolsProductsNewSurfaceType";
			// mnuToolsProductsChangeSurfaceProductType
			this.mnuToolsProductsChangeSurfaceProductType.Caption = "Change Surface Product Type";
			this.mnuToolsProductsChangeSurfaceProductType.Name = "mnuToolsProductsChangeSurfaceProductType";
			// mnuToolsProductsDeleteSurfaceProductType
			this.mnuToolsProductsDeleteSurfaceProductType.Caption = "Delete Surface Product Type";
			this.mnuToolsProductsDeleteSurfaceProductType.Name = "mnuToolsProductsDeleteSurfaceProductType";
			// mnuToolsProductsRefreshProductList
			this.mnuToolsProductsRefreshProductList.Caption = "Refresh Product List";
			this.mnuToolsProductsRefreshProductList.Name = "mnuToolsProductsRefreshProductList";
			this.mnuToolsProductsRefreshProductList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsProductsRefreshProductList_ItemClick);
			// mnuToolsProductsReadFreshData
			this.mnuToolsProductsReadFreshData.Caption = "Read Fresh Data";
			this.mnuToolsProductsReadFreshData.Name = "mnuToolsProductsReadFreshData";
			this.mnuToolsProductsReadFreshData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsProductsReadFreshData_ItemClick);
			// barButtonItem4
			this.barButtonItem4.Caption = "4";
			this.barButtonItem4.Name = "barButtonItem4";
			this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem4_ItemClick);
			// mnuHelpOpenGLConsole
			this.mnuHelpOpenGLConsole.Caption = "OpenGL Console";
			this.mnuHelpOpenGLConsole.Name = "mnuHelpOpenGLConsole";
			this.mnuHelpOpenGLConsole.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpOpenGLConsole_ItemClick);
			// mnuTestEBSHoleView
			this.mnuTestEBSHoleView.Caption = "Test EBS Hole View";
			this.mnuTestEBSHoleView.Name = "mnuTestEBSHoleView";
			this.mnuTestEBSHoleView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTestEBSHoleView_ItemClick);
			// mnuTBTestMethod
			this.mnuTBTestMethod.Caption = "TB Test Method";
			this.mnuTBTestMethod.Name = "mnuTBTestMethod";
			this.mnuTBTestMethod.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTBTestMethod_ItemClick);
			// mnuToolsEBSOptions
			this.mnuToolsEBSOptions.Caption = "Options";
			this.mnuToolsEBSOptions.Name = "mnuToolsEBSOptions";
			this.mnuToolsEBSOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSOptions_ItemClick);
			// mnuFileExportDeckTable
			this.mnuFileExportDeckTable.Caption = "Deck Table";
			this.mnuFileExportDeckTable.Name = "mnuFileExportDeckTable";
			this.mnuFileExportDeckTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportDeckTable_ItemClick);
			// mnuToolsHolesSetLoadingF
			this.mnuToolsHolesSetLoadingF.Caption = "Set Loading Factor";
			this.mnuToolsHolesSetLoadingF.Name = "mnuToolsHolesSetLoadingF";
			this.mnuToolsHolesSetLoadingF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolHolesSetLoadingF_ItemClick);
			// mnuToolsEBSAdjustIntervals
			this.mnuToolsEBSAdjustIntervals.Caption = "Adjust Intervals";
			this.mnuToolsEBSAdjustIntervals.Name = "mnuToolsEBSAdjustIntervals";
			this.mnuToolsEBSAdjustIntervals.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSAdjustIntervals_ItemClick);
			// mnuToolHolesConcatenate
			this.mnuToolHolesConcatenate.Caption = "Concatenate";
			this.mnuToolHolesConcatenate.Name = "mnuToolHolesConcatenate";
			this.mnuToolHolesConcatenate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolHolesConcatenate_ItemClick);
			// mnuToolsConvertCirclesToPolygons
			this.mnuToolsConvertCirclesToPolygons.Caption = "Circles To Polygons";
			this.mnuToolsConvertCirclesToPolygons.Name = "mnuToolsConvertCirclesToPolygons";
			this.mnuToolsConvertCirclesToPolygons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertCirclesToPolygons_ItemClick);
			// mnuToolsSurfaceCreateSurface
			this.mnuToolsSurfaceCreateSurface.Caption = "Create Surface";
			this.mnuToolsSurfaceCreateSurface.Name = "mnuToolsSurfaceCreateSurface";
			this.mnuToolsSurfaceCreateSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceCreateSurface_ItemClick);
			// mnuToolsSurfaceCreateBreaklines
			this.mnuToolsSurfaceCreateBreaklines.Caption = "Create Breaklines";
			this.mnuToolsSurfaceCreateBreaklines.Name = "mnuToolsSurfaceCreateBreaklines";
			this.mnuToolsSurfaceCreateBreaklines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceCreateBreaklines_ItemClick);
			// mnuToolsSurfaceCreatePointSet
			this.mnuToolsSurfaceCreatePointSet.Caption = "Create Point Set";
			this.mnuToolsSurfaceCreatePointSet.Name = "mnuToolsSurfaceCreatePointSet";
			this.mnuToolsSurfaceCreatePointSet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceCreatePointSet_ItemClick);
			// mnuToolsConvertCreateContours
			this.mnuToolsConvertCreateContours.Caption = "Create Contours";
			this.mnuToolsConvertCreateContours.Name = "mnuToolsConvertCreateContours";
			this.mnuToolsConvertCreateContours.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertCreateContours_ItemClick);
			// mnuToolsSurfaceCreateSegmentPoints
			this.mnuToolsSurfaceCreateSegmentPoints.Caption = "Create Segment Points";
			this.mnuToolsSurfaceCreateSegmentPoints.Name = "mnuToolsSurfaceCreateSegmentPoints";
			this.mnuToolsSurfaceCreateSegmentPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceCreateSegmentPoints_ItemClick);
			// mnuToolsConvertExpandSurface
			this.mnuToolsConvertExpandSurface.Caption = "Expand Surface";
			this.mnuToolsConvertExpandSurface.Name = "mnuToolsConvertExpandSurface";
			this.mnuToolsConvertExpandSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertExpandSurface_ItemClick);
			// mnuToolsConvertSimplifySurface
			this.mnuToolsConvertSimplifySurface.Caption = "Simplify Surface";
			this.mnuToolsConvertSimplifySurface.Name = "mnuToolsConvertSimplifySurface";
			this.mnuToolsConvertSimplifySurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertSimplifySurface_ItemClick);
			// mnuToolsSurfaceSimplifyWithSmoothing
			this.mnuToolsSurfaceSimplifyWithSmoothing.Caption = "Simplify With Smoothing";
			this.mnuToolsSurfaceSimplifyWithSmoothing.Name = "mnuToolsSurfaceSimplifyWithSmoothing";
			this.mnuToolsSurfaceSimplifyWithSmoothing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceSimplifyWithSmoothing_ItemClick);
			// mnuToolsSurfaceDecimateSurface
			this.mnuToolsSurfaceDecimateSurface.Caption = "Decimate Surface";
			this.mnuToolsSurfaceDecimateSurface.Name = "mnuToolsSurfaceDecimateSurface";
			this.mnuToolsSurfaceDecimateSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceDecimateSurface_ItemClick);
			// mnuToolsSurfaceMoveOntoSurface
			this.mnuToolsSurfaceMoveOntoSurface.Caption = "Move Onto Surface";
			this.mnuToolsSurfaceMoveOntoSurface.Name = "mnuToolsSurfaceMoveOntoSurface";
			this.mnuToolsSurfaceMoveOntoSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceMoveOntoSurface_ItemClick);
			// mnuToolsSurfaceClipSurfaceToPolygon
			this.mnuToolsSurfaceClipSurfaceToPolygon.Caption = "Clip Surface To Polygon";
			this.mnuToolsSurfaceClipSurfaceToPolygon.Name = "mnuToolsSurfaceClipSurfaceToPolygon";
			this.mnuToolsSurfaceClipSurfaceToPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceClipSurfaceToPolygon_ItemClick);
			// mnuToolsConvertCreateIntersectionLineAndSurface
			this.mnuToolsConvertCreateIntersectionLineAndSurface.Caption = "Create Intersection Line And Surface";
			this.mnuToolsConvertCreateIntersectionLineAndSurface.Name = "mnuToolsConvertCreateIntersectionLineAndSurface";
			this.mnuToolsConvertCreateIntersectionLineAndSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertCreateIntersectionLineAndSurface_ItemClick);
			// mnuToolsSurfaceIntersectionGradePegSurface
			this.mnuToolsSurfaceIntersectionGradePegSurface.Caption = "Intersection Grade Peg Surface";
			this.mnuToolsSurfaceIntersectionGradePegSurface.Name = "mnuToolsSurfaceIntersectionGradePegSurface";
			this.mnuToolsSurfaceIntersectionGradePegSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceIntersectionGradePegSurface_ItemClick);
			// mnuToolsSurfaceIntersectionMultipleSurfaces
			this.mnuToolsSurfaceIntersectionMultipleSurfaces.Caption = "Intersection Multiple Surfaces";
			this.mnuToolsSurfaceIntersectionMultipleSurfaces.Name = "mnuToolsSurfaceIntersectionMultipleSurfaces";
			this.mnuToolsSurfaceIntersectionMultipleSurfaces.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceIntersectionTwoSurfaces_ItemClick);
			// mnuToolsSurfaceBenchLayoutPolyline
			this.mnuToolsSurfaceBenchLayoutPolyline.Caption = "Bench Layout Polyline";
			this.mnuToolsSurfaceBenchLayoutPolyline.Name = "mnuToolsSurfaceBenchLayoutPolyline";
			this.mnuToolsSurfaceBenchLayoutPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceBenchLayoutPolyline_ItemClick);
			// mnuToolsSurfaceSectionXYExport
			this.mnuToolsSurfaceSectionXYExport.Caption = "Section XY Export";
			this.mnuToolsSurfaceSectionXYExport.Name = "mnuToolsSurfaceSectionXYExport";
			// mnuToolsSurveyCentreGravityPolygons
			this.mnuToolsSurveyCentreGravityPolygons.Caption = "Centre of Gravity of Polygons";
			this.mnuToolsSurveyCentreGravityPolygons.Name = "mnuToolsSurveyCentreGravityPolygons";
			this.mnuToolsSurveyCentreGravityPolygons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurveyCentreGravityPolygons_ItemClick);
			// mnuToolsSurveyClipPolylineInsidePolygon
			this.mnuToolsSurveyClipPolylineInsidePolygon.Caption = "Clip Polyline Inside Polygon";
			this.mnuToolsSurveyClipPolylineInsidePolygon.Name = "mnuToolsSurveyClipPolylineInsidePolygon";
			this.mnuToolsSurveyClipPolylineInsidePolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurveyClipPolylineInsidePolygon_ItemClick);
			// mnuHelpRestoreLayout
			this.mnuHelpRestoreLayout.Caption = "Restore Layout";
			this.mnuHelpRestoreLayout.Name = "mnuHelpRestoreLayout";
			this.mnuHelpRestoreLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpRestoreLayout_ItemClick);
			// mnuToolsReportDesigner
			this.mnuToolsReportDesigner.Caption = "Report Designer";
			this.mnuToolsReportDesigner.Name = "mnuToolsReportDesigner";
			this.mnuToolsReportDesigner.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsReportDesigner_ItemClick);
			// mnuHelpCheckTranslation
			this.mnuHelpCheckTranslation.Caption = "Check Translation";
			this.mnuHelpCheckTranslation.Name = "mnuHelpCheckTranslation";
			this.mnuHelpCheckTranslation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpCheckTranslation_ItemClick);
			// mnuCalculationsExceptions
			this.mnuCalculationsExceptions.Caption = "Exceptions";
			this.mnuCalculationsExceptions.Name = "mnuCalculationsExceptions";
			this.mnuCalculationsExceptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsExceptions_ItemClick);
			// mnuReverseDrawOrder
			this.mnuReverseDrawOrder.Caption = "Reverse Draw Order";
			this.mnuReverseDrawOrder.Name = "mnuReverseDrawOrder";
			this.mnuReverseDrawOrder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuReverseDrawOrder_ItemClick);
			// mnuToolsSurveyStations
			this.mnuToolsSurveyStations.Caption = "Stations";
			this.mnuToolsSurveyStations.Name = "mnuToolsSurveyStations";
			this.mnuToolsSurveyStations.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurveyStations_ItemClick);
			// barHorizonSelect
			this.barHorizonSelect.Caption = "Horizon Select";
			this.barHorizonSelect.Name = "barHorizonSelect";
			this.barHorizonSelect.Edit = this.repositoryItemComboHorizons;
			this.barHorizonSelect.EditValueChanged += new System.EventHandler(this.barHorizonSelect_EditValueChanged);
			// barNoStrataMode
			this.barNoStrataMode.Caption = "No Strata Mode";
			this.barNoStrataMode.Name = "barNoStrataMode";
			// mnuViewRowCheckView
			this.mnuViewRowCheckView.Caption = "Row Check View";
			this.mnuViewRowCheckView.Name = "mnuViewRowCheckView";
			this.mnuViewRowCheckView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewRowCheckView_ItemClick);
			// mnuToolsGeneralFunctions
			this.mnuToolsGeneralFunctions.Caption = "General Functions";
			this.mnuToolsGeneralFunctions.Name = "mnuToolsGeneralFunctions";
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsSurveyCentreGravityPolygons);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsSurveyClipPolylineInsidePolygon);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsSurveyStations);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralExpandPolygon);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralMoveCopyEntities);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralPolygonArea);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralMarkClearanceZone);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralCreateMidpoints);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralBulkEdit);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsSurveyAssessment);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralOffsetPolyline);
			this.mnuToolsGeneralFunctions.AddItem(this.mnuToolsGeneralCurvedReference);
			// mnuToolsGeneralExpandPolygon
			this.mnuToolsGeneralExpandPolygon.Caption = "Expand Polygon";
			this.mnuToolsGeneralExpandPolygon.Name = "mnuToolsGeneralExpandPolygon";
			this.mnuToolsGeneralExpandPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralExpandPolygon_ItemClick);
			// mnuToolsGeneralMoveCopyEntities
			this.mnuToolsGeneralMoveCopyEntities.Caption = "Move/Copy Entities";
			this.mnuToolsGeneralMoveCopyEntities.Name = "mnuToolsGeneralMoveCopyEntities";
			this.mnuToolsGeneralMoveCopyEntities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralMoveCopyEntities_ItemClick);
			// mnuEditSelectInvert
			this.mnuEditSelectInvert.Caption = "Invert";
			this.mnuEditSelectInvert.Name = "mnuEditSelectInvert";
			this.mnuEditSelectInvert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectInvert_ItemClick);
			// mnuViewSectionView
			this.mnuViewSectionView.Caption = "Section View";
			this.mnuViewSectionView.Name = "mnuViewSectionView";
			this.mnuViewSectionView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewSectionView_ItemClick);
			// mnuFileImportIntercepts
			this.mnuFileImportIntercepts.Caption = "Intercepts";
			this.mnuFileImportIntercepts.Name = "mnuFileImportIntercepts";
			this.mnuFileImportIntercepts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIntercepts_ItemClick);
			// mnuToolsHolesCreatePolylineOfBoretrak
			this.mnuToolsHolesCreatePolylineOfBoretrak.Caption = "Create Polyline Of Boretrak";
			this.mnuToolsHolesCreatePolylineOfBoretrak.Name = "mnuToolsHolesCreatePolylineOfBoretrak";
			this.mnuToolsHolesCreatePolylineOfBoretrak.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCreatePolylineOfBoretrak_ItemClick);
			// mnuToolsHolesResetDesignTrack
			this.mnuToolsHolesResetDesignTrack.Caption = "Reset Design Track";
			this.mnuToolsHolesResetDesignTrack.Name = "mnuToolsHolesResetDesignTrack";
			this.mnuToolsHolesResetDesignTrack.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesResetDesignTrack_ItemClick);
			// mnuHelpContents
			this.mnuHelpContents.Caption = "Contents";
			this.mnuHelpContents.Name = "mnuHelpContents";
			this.mnuHelpContents.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpContents_ItemClick);
			// mnuFileExportIredes
			this.mnuFileExportIredes.Caption = "IREDES";
			this.mnuFileExportIredes.Name = "mnuFileExportIredes";
			this.mnuFileExportIredes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportIredes_ItemClick);
			// mnuFileImportBlastMetrixObj
			this.mnuFileImportBlastMetrixObj.Caption = "BlastMetrix OBJ";
			this.mnuFileImportBlastMetrixObj.Name = "mnuFileImportBlastMetrixObj";
			this.mnuFileImportBlastMetrixObj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportBlastMetrixObj_ItemClick);
			// mnuToolsConvertToPolylines
			this.mnuToolsConvertToPolylines.Caption = "To Polylines";
			this.mnuToolsConvertToPolylines.Name = "mnuToolsConvertToPolylines";
			this.mnuToolsConvertToPolylines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertToPolylines_ItemClick);
			// mnuToolsConvertToPolygons
			this.mnuToolsConvertToPolygons.Caption = "To Polygons";
			this.mnuToolsConvertToPolygons.Name = "mnuToolsConvertToPolygons";
			this.mnuToolsConvertToPolygons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertToPolygons_ItemClick);
			// mnuToolsCreateIntersectionTwoSurfaces2
			this.mnuToolsCreateIntersectionTwoSurfaces2.Caption = "Create Intersection of Two Surfaces";
			this.mnuToolsCreateIntersectionTwoSurfaces2.Name = "mnuToolsCreateIntersectionTwoSurfaces2";
			this.mnuToolsCreateIntersectionTwoSurfaces2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsCreateIntersectionTwoSurfaces2_ItemClick);
			// mnuToolsHolesCreatePointsAtToe
			this.mnuToolsHolesCreatePointsAtToe.Caption = "Create Points At Toe";
			this.mnuToolsHolesCreatePointsAtToe.Name = "mnuToolsHolesCreatePointsAtToe";
			this.mnuToolsHolesCreatePointsAtToe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCreatePointsAtToe_ItemClick);
			// mnuConvertPtsMonitorPts
			this.mnuConvertPtsMonitorPts.Caption = "Points To Monitor Points";
			this.mnuConvertPtsMonitorPts.Name = "mnuConvertPtsMonitorPts";
			this.mnuConvertPtsMonitorPts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuConvertPtsMonitorPts_ItemClick);
			// mnuToolsHolesClearIntercepts
			this.mnuToolsHolesClearIntercepts.Caption = "Clear Intercepts";
			this.mnuToolsHolesClearIntercepts.Name = "mnuToolsHolesClearIntercepts";
			this.mnuToolsHolesClearIntercepts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesClearIntercepts_ItemClick);
			// mnuToolsRowsDetachHoles
			this.mnuToolsRowsDetachHoles.Caption = "Detach Holes";
			this.mnuToolsRowsDetachHoles.Name = "mnuToolsRowsDetachHoles";
			this.mnuToolsRowsDetachHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsRowsDetachHoles_ItemClick);
			// mnuToolsHolesCorrectSliceDirection
			this.mnuToolsHolesCorrectSliceDirection.Caption = "Correct Slice Direction";
			this.mnuToolsHolesCorrectSliceDirection.Name = "mnuToolsHolesCorrectSliceDirection";
			this.mnuToolsHolesCorrectSliceDirection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCorrectSliceDirection_ItemClick);
			// mnuFileExportLoadSheet
			this.mnuFileExportLoadSheet.Caption = "Load Sheet";
			this.mnuFileExportLoadSheet.Name = "mnuFileExportLoadSheet";
			this.mnuFileExportLoadSheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportLoadSheet_ItemClick);
			// mnuSnapToObject
			this.mnuSnapToObject.Caption = "Snap To Object";
			this.mnuSnapToObject.Name = "mnuSnapToObject";
			this.mnuSnapToObject.ActAsDropDown = true;
			this.mnuSnapToObject.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.mnuSnapToObject.DropDownControl = this.popupControlContainer3;
			this.mnuSnapToObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSnapToObject_ItemClick);
			// barDoNothing
			this.barDoNothing.Caption = "Do Nothing";
			this.barDoNothing.Name = "barDoNothing";
			this.barDoNothing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barDoNothing_ItemClick);
			// barLegendEdit
			this.barLegendEdit.Caption = "Legend Edit";
			this.barLegendEdit.Name = "barLegendEdit";
			this.barLegendEdit.ActAsDropDown = true;
			this.barLegendEdit.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barLegendEdit.DropDownControl = this.popupControlContainer1;
			// mnuCalculationsBlis
			this.mnuCalculationsBlis.Caption = "BLIS";
			this.mnuCalculationsBlis.Name = "mnuCalculationsBlis";
			this.mnuCalculationsBlis.AddItem(this.mnuToolsBlisLogoff);
			this.mnuCalculationsBlis.AddItem(this.mnuBlisGetAvmTemplates);
			this.mnuCalculationsBlis.AddItem(this.mnuBlisPutAvmTemplate);
			this.mnuCalculationsBlis.AddItem(this.mnuBlisExportOverlay);
			this.mnuCalculationsBlis.AddItem(this.mnuBlisExportPOI);
			this.mnuCalculationsBlis.Popup += new System.EventHandler(this.mnuCalculationsBlis_Popup);
			// mnuHelpFindMissingObjects
			this.mnuHelpFindMissingObjects.Caption = "Find Missing Objects";
			this.mnuHelpFindMissingObjects.Name = "mnuHelpFindMissingObjects";
			this.mnuHelpFindMissingObjects.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpFindMissingObjects_ItemClick);
			// mnuToolsGeneralPolygonArea
			this.mnuToolsGeneralPolygonArea.Caption = "Polygon Area";
			this.mnuToolsGeneralPolygonArea.Name = "mnuToolsGeneralPolygonArea";
			this.mnuToolsGeneralPolygonArea.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralPolygonArea_ItemClick);
			// barButtonItem5
			this.barButtonItem5.Caption = "5";
			this.barButtonItem5.Name = "barButtonItem5";
			// mnuToolsEBSEditIncrements
			this.mnuToolsEBSEditIncrements.Caption = "Edit Increments";
			this.mnuToolsEBSEditIncrements.Name = "mnuToolsEBSEditIncrements";
			this.mnuToolsEBSEditIncrements.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSEditIncrements_ItemClick);
			// mnuToolsBlisLogoff
			this.mnuToolsBlisLogoff.Caption = "Logoff";
			this.mnuToolsBlisLogoff.Name = "mnuToolsBlisLogoff";
			this.mnuToolsBlisLogoff.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsBlisLogoff_ItemClick);
			// mnuFileImportXolFile
			this.mnuFileImportXolFile.Caption = "XOL File";
			this.mnuFileImportXolFile.Name = "mnuFileImportXolFile";
			this.mnuFileImportXolFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportXolFile_ItemClick);
			// mnuFileMineSight3D
			this.mnuFileMineSight3D.Caption = "Export MineSight 3D";
			this.mnuFileMineSight3D.Name = "mnuFileMineSight3D";
			this.mnuFileMineSight3D.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileMineSight3D_ItemClick);
			// mnuFileExportMineSight3D
			this.mnuFileExportMineSight3D.Caption = "MineSight 3D";
			this.mnuFileExportMineSight3D.Name = "mnuFileExportMineSight3D";
			this.mnuFileExportMineSight3D.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileMineSight3D_ItemClick);
			// mnuToolsProjectLineToSurface
			this.mnuToolsProjectLineToSurface.Caption = "Project Line To Surface";
			this.mnuToolsProjectLineToSurface.Name = "mnuToolsProjectLineToSurface";
			this.mnuToolsProjectLineToSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsProjectLineToSurface_ItemClick);
			// mnuFillPolygonWizard
			this.mnuFillPolygonWizard.Caption = "Fill Polygon Wizard";
			this.mnuFillPolygonWizard.Name = "mnuFillPolygonWizard";
			// mnuViewSetBlastOrientation
			this.mnuViewSetBlastOrientation.Caption = "Set Blast Orientation";
			this.mnuViewSetBlastOrientation.Name = "mnuViewSetBlastOrientation";
			this.mnuViewSetBlastOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewSetBlastOrientation_ItemClick);
			// mnuBlisGetAvmTemplates
			this.mnuBlisGetAvmTemplates.Caption = "Get AVM Templates";
			this.mnuBlisGetAvmTemplates.Name = "mnuBlisGetAvmTemplates";
			// mnuBlisPutAvmTemplate
			this.mnuBlisPutAvmTemplate.Caption = "Put AVM Template";
			this.mnuBlisPutAvmTemplate.Name = "mnuBlisPutAvmTemplate";
			// mnuBlisExportOverlay
			this.mnuBlisExportOverlay.Caption = "Export Overlay";
			this.mnuBlisExportOverlay.Name = "mnuBlisExportOverlay";
			this.mnuBlisExportOverlay.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlisExportOverlay_ItemClick);
			// mnuBlisExportPOI
			this.mnuBlisExportPOI.Caption = "Export POI";
			this.mnuBlisExportPOI.Name = "mnuBlisExportPOI";
			this.mnuBlisExportPOI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlisExportPOI_ItemClick);
			// mnuToolsDrillBetweenLinesTool
			this.mnuToolsDrillBetweenLinesTool.Caption = "Drill Between Lines";
			this.mnuToolsDrillBetweenLinesTool.Name = "mnuToolsDrillBetweenLinesTool";
			this.mnuToolsDrillBetweenLinesTool.Tag = "Tool";
			// barButtonItem6
			this.barButtonItem6.Caption = "6";
			this.barButtonItem6.Name = "barButtonItem6";
			// mnuToolsRelabelDuplicates
			this.mnuToolsRelabelDuplicates.Caption = "Relabel Duplicates";
			this.mnuToolsRelabelDuplicates.Name = "mnuToolsRelabelDuplicates";
			this.mnuToolsRelabelDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolRelabelDupl_ItemClick);
			// mnuToolsEBSCLearFlags
			this.mnuToolsEBSCLearFlags.Caption = "Clear Flags";
			this.mnuToolsEBSCLearFlags.Name = "mnuToolsEBSCLearFlags";
			this.mnuToolsEBSCLearFlags.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSCLearFlags_ItemClick);
			// mnuToolsVibrationAnalysis
			this.mnuToolsVibrationAnalysis.Caption = "Vibration Analysis";
			this.mnuToolsVibrationAnalysis.Name = "mnuToolsVibrationAnalysis";
			this.mnuToolsVibrationAnalysis.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsVibrationAnalysis_ItemClick);
			// mnuEditResourceCostScheme
			this.mnuEditResourceCostScheme.Caption = "Resource Cost Scheme";
			this.mnuEditResourceCostScheme.Name = "mnuEditResourceCostScheme";
			this.mnuEditResourceCostScheme.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditResourceCostScheme_ItemClick);
			// mnuEditSiteCoordinateSystem
			this.mnuEditSiteCoordinateSystem.Caption = "Site Coordinate System";
			this.mnuEditSiteCoordinateSystem.Name = "mnuEditSiteCoordinateSystem";
			this.mnuEditSiteCoordinateSystem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSiteCoordinateSystem_ItemClick);
			// mnuCalculationsProjectCosts
			this.mnuCalculationsProjectCosts.Caption = "Project Costs";
			this.mnuCalculationsProjectCosts.Name = "mnuCalculationsProjectCosts";
			this.mnuCalculationsProjectCosts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsProjectCosts_ItemClick);
			// mnuToolsGeneralMarkClearanceZone
			this.mnuToolsGeneralMarkClearanceZone.Caption = "Mark Clearance Zone";
			this.mnuToolsGeneralMarkClearanceZone.Name = "mnuToolsGeneralMarkClearanceZone";
			this.mnuToolsGeneralMarkClearanceZone.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralMarkClearanceZone_ItemClick);
			// mnuCalculationsMSWVibration
			this.mnuCalculationsMSWVibration.Caption = "MSW Vibration";
			this.mnuCalculationsMSWVibration.Name = "mnuCalculationsMSWVibration";
			this.mnuCalculationsMSWVibration.AddItem(this.mnuCalculationsMSWVibrationModel);
			this.mnuCalculationsMSWVibration.AddItem(this.mnuCalculationsMSWAutoVibrationModel);
			this.mnuCalculationsMSWVibration.AddItem(this.mnuCalculationsMSWScaleLawCalculator);
			// mnuCalculationsMSWVibrationModel
			this.mnuCalculationsMSWVibrationModel.Caption = "Model";
			this.mnuCalculationsMSWVibrationModel.Name = "mnuCalculationsMSWVibrationModel";
			this.mnuCalculationsMSWVibrationModel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsMSWVibrationModel_ItemClick);
			// mnuCalculationsMSWAutoVibrationModel
			this.mnuCalculationsMSWAutoVibrationModel.Caption = "Auto Vibration Model";
			this.mnuCalculationsMSWAutoVibrationModel.Name = "mnuCalculationsMSWAutoVibrationModel";
			this.mnuCalculationsMSWAutoVibrationModel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsMSWAutoVibrationModel_ItemClick);
			// mnuCalculationsMSWScaleLawCalculator
			this.mnuCalculationsMSWScaleLawCalculator.Caption = "Scale Law Calculator";
			this.mnuCalculationsMSWScaleLawCalculator.Name = "mnuCalculationsMSWScaleLawCalculator";
			this.mnuCalculationsMSWScaleLawCalculator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsMSWScaleLawCalculator_ItemClick);
			// mnuFileImportCBlast
			this.mnuFileImportCBlast.Caption = "CBlast";
			this.mnuFileImportCBlast.Name = "mnuFileImportCBlast";
			this.mnuFileImportCBlast.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportCBlast_ItemClick);
			// mnuFileExportEls
			this.mnuFileExportEls.Caption = "ELS";
			this.mnuFileExportEls.Name = "mnuFileExportEls";
			this.mnuFileExportEls.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportEls_ItemClick);
			// mnuFileExportSurpac
			this.mnuFileExportSurpac.Caption = "Surpac";
			this.mnuFileExportSurpac.Name = "mnuFileExportSurpac";
			this.mnuFileExportSurpac.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportSurpac_ItemClick);
			// mnuFileImportDxfHoleTracks
			this.mnuFileImportDxfHoleTracks.Caption = "DXF Hole Tracks";
			this.mnuFileImportDxfHoleTracks.Name = "mnuFileImportDxfHoleTracks";
			this.mnuFileImportDxfHoleTracks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportDxfHoleTracks_ItemClick);
			// mnuCalculationsFragmentationMap
			this.mnuCalculationsFragmentationMap.Caption = "Fragmentation Map";
			this.mnuCalculationsFragmentationMap.Name = "mnuCalculationsFragmentationMap";
			this.mnuCalculationsFragmentationMap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFragmentationMap_ItemClick);
			// mnuToolsRockManager
			this.mnuToolsRockManager.Caption = "Rock Manager";
			this.mnuToolsRockManager.Name = "mnuToolsRockManager";
			this.mnuToolsRockManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsRockManager_ItemClick);
			// mnuFileImportIKN
			this.mnuFileImportIKN.Caption = "IKN";
			this.mnuFileImportIKN.Name = "mnuFileImportIKN";
			this.mnuFileImportIKN.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIKN_ItemClick);
			// mnuHelpCheckForUpdates
			this.mnuHelpCheckForUpdates.Caption = "Check For Updates";
			this.mnuHelpCheckForUpdates.Name = "mnuHelpCheckForUpdates";
			this.mnuHelpCheckForUpdates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpCheckForUpdates_ItemClick);
			// mnuCosmosExportDrillPlan
			this.mnuCosmosExportDrillPlan.Caption = "BlastIQ Drill Plan";
			this.mnuCosmosExportDrillPlan.Name = "mnuCosmosExportDrillPlan";
			this.mnuCosmosExportDrillPlan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCosmosExportDrillPlan_ItemClick);
			// mnuCosmosImportDrillPlan
			this.mnuCosmosImportDrillPlan.Caption = "BlastIQ Drill Plan";
			this.mnuCosmosImportDrillPlan.Name = "mnuCosmosImportDrillPlan";
			this.mnuCosmosImportDrillPlan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCosmosImportDrillPlan_ItemClick);
			// mnuCosmosEnvironment
			this.mnuCosmosEnvironment.Caption = "Cosmos Environment";
			this.mnuCosmosEnvironment.Name = "mnuCosmosEnvironment";
			this.mnuCosmosEnvironment.AddItem(this.mnuCheckCosmosDevelopmentEnvironment);
			this.mnuCosmosEnvironment.AddItem(this.mnuCheckCosmosTestEnvironment);
			this.mnuCosmosEnvironment.AddItem(this.mnuCheckCosmosProductionEnvironment);
			this.mnuCosmosEnvironment.AddItem(this.mnuCheckCosmosLocalEnvironment);
			// mnuCheckCosmosDevelopmentEnvironment
			this.mnuCheckCosmosDevelopmentEnvironment.Caption = "Development Environment";
			this.mnuCheckCosmosDevelopmentEnvironment.Name = "mnuCheckCosmosDevelopmentEnvironment";
			this.mnuCheckCosmosDevelopmentEnvironment.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCosmosEnvironment_CheckedChanged);
			// mnuCheckCosmosTestEnvironment
			this.mnuCheckCosmosTestEnvironment.Caption = "Test Environment";
			this.mnuCheckCosmosTestEnvironment.Name = "mnuCheckCosmosTestEnvironment";
			this.mnuCheckCosmosTestEnvironment.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCosmosEnvironment_CheckedChanged);
			// mnuCheckCosmosProductionEnvironment
			this.mnuCheckCosmosProductionEnvironment.Caption = "Production Environment";
			this.mnuCheckCosmosProductionEnvironment.Name = "mnuCheckCosmosProductionEnvironment";
			this.mnuCheckCosmosProductionEnvironment.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCosmosEnvironment_CheckedChanged);
			// mnuCheckCosmosLocalEnvironment
			this.mnuCheckCosmosLocalEnvironment.Caption = "Local Environment";
			this.mnuCheckCosmosLocalEnvironment.Name = "mnuCheckCosmosLocalEnvironment";
			this.mnuCheckCosmosLocalEnvironment.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCosmosEnvironment_CheckedChanged);
			// mnuViewPlanView
			this.mnuViewPlanView.Caption = "Plan View";
			this.mnuViewPlanView.Name = "mnuViewPlanView";
			this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
			// mnuCheckIconsNew
			this.mnuCheckIconsNew.Caption = "New";
			this.mnuCheckIconsNew.Name = "mnuCheckIconsNew";
			this.mnuCheckIconsNew.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCheckIcons_CheckedChanged);
			// mnuToolbarIconStyle
			this.mnuToolbarIconStyle.Caption = "Toolbar Icon Style";
			this.mnuToolbarIconStyle.Name = "mnuToolbarIconStyle";
			this.mnuToolbarIconStyle.AddItem(this.mnuCheckIconsNew);
			this.mnuToolbarIconStyle.AddItem(this.mnuCheckIconsClassic);
			// mnuCheckIconsClassic
			this.mnuCheckIconsClassic.Caption = "Classic";
			this.mnuCheckIconsClassic.Name = "mnuCheckIconsClassic";
			this.mnuCheckIconsClassic.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCheckIcons_CheckedChanged);
			// mnuToolsMWDClearEnergy
			this.mnuToolsMWDClearEnergy.Caption = "MWD Clear Energy";
			this.mnuToolsMWDClearEnergy.Name = "mnuToolsMWDClearEnergy";
			this.mnuToolsMWDClearEnergy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsMWDClearEnergy_ItemClick);
			// mnuToolsHolesFindHolesNext
			this.mnuToolsHolesFindHolesNext.Caption = "Next";
			this.mnuToolsHolesFindHolesNext.Name = "mnuToolsHolesFindHolesNext";
			this.mnuToolsHolesFindHolesNext.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesNext_ItemClick);
			// mnuToolsHoleFindHoles
			this.mnuToolsHoleFindHoles.Caption = "Find Holes";
			this.mnuToolsHoleFindHoles.Name = "mnuToolsHoleFindHoles";
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesByID);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesEmpty);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesMisfires);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesNext);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesWithChargingData);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesUnprogrammedEBSInits);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesNoInitiators);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesByEBSInitID);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesWirelessDrxID);
			this.mnuToolsHoleFindHoles.AddItem(this.mnuToolsHolesFindHolesWirelessBoosterID);
			// mnuToolsHolesFindHolesWithChargingData
			this.mnuToolsHolesFindHolesWithChargingData.Caption = "With Charging Data";
			this.mnuToolsHolesFindHolesWithChargingData.Name = "mnuToolsHolesFindHolesWithChargingData";
			this.mnuToolsHolesFindHolesWithChargingData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesWithChargingData_ItemClick);
			// barStatusEnd
			this.barStatusEnd.Caption = "";
			this.barStatusEnd.Name = "barStatusEnd";
			// mnuToolsHolesFindHolesUnprogrammedEBSInits
			this.mnuToolsHolesFindHolesUnprogrammedEBSInits.Caption = "Unprogrammed EBS Initiators";
			this.mnuToolsHolesFindHolesUnprogrammedEBSInits.Name = "mnuToolsHolesFindHolesUnprogrammedEBSInits";
			this.mnuToolsHolesFindHolesUnprogrammedEBSInits.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesUnprogrammedEBSInits_ItemClick);
			// mnuToolsHolesFindHolesNoInitiators
			this.mnuToolsHolesFindHolesNoInitiators.Caption = "No Initiators";
			this.mnuToolsHolesFindHolesNoInitiators.Name = "mnuToolsHolesFindHolesNoInitiators";
			this.mnuToolsHolesFindHolesNoInitiators.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesNoInitiators_ItemClick);
			// mnuLanguage
			this.mnuLanguage.Caption = "Language";
			this.mnuLanguage.Name = "mnuLanguage";
			this.mnuLanguage.AddItem(this.mnuLanguageEnglish);
			this.mnuLanguage.AddItem(this.mnuLanguageSpanish);
			this.mnuLanguage.AddItem(this.mnuLanguageFrench);
			this.mnuLanguage.AddItem(this.mnuLanguageRussian);
			this.mnuLanguage.AddItem(this.mnuLanguageGerman);
			this.mnuLanguage.AddItem(this.mnuLanguageIndonesian);
			this.mnuLanguage.AddItem(this.mnuLanguageSimplifiedChinese);
			this.mnuLanguage.AddItem(this.mnuLanguageSwedish);
			this.mnuLanguage.AddItem(this.mnuLanguageNorwegian);
			// mnuLanguageEnglish
			this.mnuLanguageEnglish.Caption = "English";
			this.mnuLanguageEnglish.Name = "mnuLanguageEnglish";
			this.mnuLanguageEnglish.Tag = "en";
			this.mnuLanguageEnglish.GroupIndex = 2;
			this.mnuLanguageEnglish.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageSpanish
			this.mnuLanguageSpanish.Caption = "Spanish";
			this.mnuLanguageSpanish.Name = "mnuLanguageSpanish";
			this.mnuLanguageSpanish.Tag = "es";
			this.mnuLanguageSpanish.GroupIndex = 2;
			this.mnuLanguageSpanish.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageFrench
			this.mnuLanguageFrench.Caption = "French";
			this.mnuLanguageFrench.Name = "mnuLanguageFrench";
			this.mnuLanguageFrench.Tag = "fr";
			this.mnuLanguageFrench.GroupIndex = 2;
			this.mnuLanguageFrench.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageRussian
			this.mnuLanguageRussian.Caption = "Russian";
			this.mnuLanguageRussian.Name = "mnuLanguageRussian";
			this.mnuLanguageRussian.Tag = "ru";
			this.mnuLanguageRussian.GroupIndex = 2;
			this.mnuLanguageRussian.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageGerman
			this.mnuLanguageGerman.Caption = "German";
			this.mnuLanguageGerman.Name = "mnuLanguageGerman";
			this.mnuLanguageGerman.Tag = "de";
			this.mnuLanguageGerman.GroupIndex = 2;
			this.mnuLanguageGerman.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageIndonesian
			this.mnuLanguageIndonesian.Caption = "Indonesian";
			this.mnuLanguageIndonesian.Name = "mnuLanguageIndonesian";
			this.mnuLanguageIndonesian.Tag = "id";
			this.mnuLanguageIndonesian.GroupIndex = 2;
			this.mnuLanguageIndonesian.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageSimplifiedChinese
			this.mnuLanguageSimplifiedChinese.Caption = "Simplified Chinese";
			this.mnuLanguageSimplifiedChinese.Name = "mnuLanguageSimplifiedChinese";
			this.mnuLanguageSimplifiedChinese.Tag = "zh-Hans";
			this.mnuLanguageSimplifiedChinese.GroupIndex = 2;
			this.mnuLanguageSimplifiedChinese.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageSwedish
			this.mnuLanguageSwedish.Caption = "Swedish";
			this.mnuLanguageSwedish.Name = "mnuLanguageSwedish";
			this.mnuLanguageSwedish.Tag = "sv";
			this.mnuLanguageSwedish.GroupIndex = 2;
			this.mnuLanguageSwedish.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuLanguageNorwegian
			this.mnuLanguageNorwegian.Caption = "Norwegian";
			this.mnuLanguageNorwegian.Name = "mnuLanguageNorwegian";
			this.mnuLanguageNorwegian.Tag = "no";
			this.mnuLanguageNorwegian.GroupIndex = 2;
			this.mnuLanguageNorwegian.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuLanguage_CheckedChanged);
			// mnuDisplayUnitsMetric
			this.mnuDisplayUnitsMetric.Caption = "Metric";
			this.mnuDisplayUnitsMetric.Name = "mnuDisplayUnitsMetric";
			this.mnuDisplayUnitsMetric.GroupIndex = 1;
			this.mnuDisplayUnitsMetric.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuDisplayUnits_CheckedChanged);
			// mnuDisplayUnitsImperial
			this.mnuDisplayUnitsImperial.Caption = "Imperial";
			this.mnuDisplayUnitsImperial.Name = "mnuDisplayUnitsImperial";
			this.mnuDisplayUnitsImperial.GroupIndex = 1;
			this.mnuDisplayUnitsImperial.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuDisplayUnits_CheckedChanged);
			// mnuDisplayUnits
			this.mnuDisplayUnits.Caption = "Display Units";
			this.mnuDisplayUnits.Name = "mnuDisplayUnits";
			this.mnuDisplayUnits.AddItem(this.mnuDisplayUnitsMetric);
			this.mnuDisplayUnits.AddItem(this.mnuDisplayUnitsImperial);
			this.mnuDisplayUnits.AddItem(this.mnuDisplayUnitsImperialFeetAndInches);
			// mnuDisplayUnitsImperialFeetAndInches
			this.mnuDisplayUnitsImperialFeetAndInches.Caption = "Imperial Feet And Inches";
			this.mnuDisplayUnitsImperialFeetAndInches.Name = "mnuDisplayUnitsImperialFeetAndInches";
			this.mnuDisplayUnitsImperialFeetAndInches.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuDisplayUnitsImperialFeetAndInches_CheckedChanged);
			// mnuToolsHolesFindHolesByEBSInitID
			this.mnuToolsHolesFindHolesByEBSInitID.Caption = "By EBS Initiator ID";
			this.mnuToolsHolesFindHolesByEBSInitID.Name = "mnuToolsHolesFindHolesByEBSInitID";
			this.mnuToolsHolesFindHolesByEBSInitID.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesByEBSInitID_ItemClick);
			// mnuToolsHolesFindHolesWirelessDrxID
			this.mnuToolsHolesFindHolesWirelessDrxID.Caption = "Wireless DRX ID";
			this.mnuToolsHolesFindHolesWirelessDrxID.Name = "mnuToolsHolesFindHolesWirelessDrxID";
			this.mnuToolsHolesFindHolesWirelessDrxID.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesWirelessDrxID_ItemClick);
			// mnuToolsHolesFindHolesWirelessBoosterID
			this.mnuToolsHolesFindHolesWirelessBoosterID.Caption = "Wireless Booster ID";
			this.mnuToolsHolesFindHolesWirelessBoosterID.Name = "mnuToolsHolesFindHolesWirelessBoosterID";
			this.mnuToolsHolesFindHolesWirelessBoosterID.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesFindHolesWirelessBoosterID_ItemClick);
			// mnuFileExportLeica
			this.mnuFileExportLeica.Caption = "Leica";
			this.mnuFileExportLeica.Name = "mnuFileExportLeica";
			this.mnuFileExportLeica.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportLeica_ItemClick);
			// mnuFileExportStrataIntercepts
			this.mnuFileExportStrataIntercepts.Caption = "Intercepts";
			this.mnuFileExportStrataIntercepts.Name = "mnuFileExportStrataIntercepts";
			// barStaticItem1
			this.barStaticItem1.Caption = "1";
			this.barStaticItem1.Name = "barStaticItem1";
			// barFileExportStrataIntercepts
			this.barFileExportStrataIntercepts.Caption = "Strata";
			this.barFileExportStrataIntercepts.Name = "barFileExportStrataIntercepts";
			this.barFileExportStrataIntercepts.AddItem(this.mnuFileExportStrataIntercepts);
			this.barFileExportStrataIntercepts.AddItem(this.mnuFileExportStrataPositions);
			this.barFileExportStrataIntercepts.AddItem(this.mnuFileExportStrataDepths);
			// mnuFileNewFromTemplate
			this.mnuFileNewFromTemplate.Caption = "New From Template";
			this.mnuFileNewFromTemplate.Name = "mnuFileNewFromTemplate";
			this.mnuFileNewFromTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileNew_ItemClick);
			// btnApplyHoles
			this.btnApplyHoles.Caption = "Apply Holes";
			this.btnApplyHoles.Name = "btnApplyHoles";
			this.btnApplyHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnApplyHoles_ItemClick);
			// mnuToolsHolesDeleteOutsidePolygon
			this.mnuToolsHolesDeleteOutsidePolygon.Caption = "Delete Outside Polygon";
			this.mnuToolsHolesDeleteOutsidePolygon.Name = "mnuToolsHolesDeleteOutsidePolygon";
			this.mnuToolsHolesDeleteOutsidePolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesDeleteOutsidePolygon_ItemClick);
			// mnuToolsLoadingReapply
			this.mnuToolsLoadingReapply.Caption = "Reapply Loading Rules";
			this.mnuToolsLoadingReapply.Name = "mnuToolsLoadingReapply";
			this.mnuToolsLoadingReapply.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsLoadingReapply_ItemClick);
			// mnuToolsGeneralCreateBlastBounds
			this.mnuToolsGeneralCreateBlastBounds.Caption = "Create Blast Bounds";
			this.mnuToolsGeneralCreateBlastBounds.Name = "mnuToolsGeneralCreateBlastBounds";
			this.mnuToolsGeneralCreateBlastBounds.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralCreateBlastBounds_ItemClick);
			// mnuViewGrid
			this.mnuViewGrid.Caption = "Grid";
			this.mnuViewGrid.Name = "mnuViewGrid";
			this.mnuViewGrid.ActAsDropDown = true;
			this.mnuViewGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.mnuViewGrid.DropDownControl = this.popupShowGrid;
			this.mnuViewGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewGrid_ItemClick);
			// mnuViewFilterAndSearch
			this.mnuViewFilterAndSearch.Caption = "Filter And Search";
			this.mnuViewFilterAndSearch.Name = "mnuViewFilterAndSearch";
			this.mnuViewFilterAndSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewFilterAndSearch_ItemClick);
			// mnuFileImportLasFiles
			this.mnuFileImportLasFiles.Caption = "LAS Files";
			this.mnuFileImportLasFiles.Name = "mnuFileImportLasFiles";
			this.mnuFileImportLasFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportLasFiles_ItemClick);
			// mnuToolsHolesClearAllIntercepts
			this.mnuToolsHolesClearAllIntercepts.Caption = "Clear All Intercepts";
			this.mnuToolsHolesClearAllIntercepts.Name = "mnuToolsHolesClearAllIntercepts";
			this.mnuToolsHolesClearAllIntercepts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesClearAllIntercepts_ItemClick);
			// mnuFileImportIredesMwd
			this.mnuFileImportIredesMwd.Caption = "IREDES MWD";
			this.mnuFileImportIredesMwd.Name = "mnuFileImportIredesMwd";
			this.mnuFileImportIredesMwd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIredesMwd_ItemClick);
			// mnuToolsAutoLoadingInitiationRules
			this.mnuToolsAutoLoadingInitiationRules.Caption = "Initiation Rules";
			this.mnuToolsAutoLoadingInitiationRules.Name = "mnuToolsAutoLoadingInitiationRules";
			this.mnuToolsAutoLoadingInitiationRules.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsAutoLoadingInitiationRules_ItemClick);
			// mnuToolsApplyInitRules
			this.mnuToolsApplyInitRules.Caption = "Apply Initiation Rules";
			this.mnuToolsApplyInitRules.Name = "mnuToolsApplyInitRules";
			this.mnuToolsApplyInitRules.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsApplyInitRules_ItemClick);
			// mnuToolsHolesGammaProfileLogging
			this.mnuToolsHolesGammaProfileLogging.Caption = "Gamma Profile Logging";
			this.mnuToolsHolesGammaProfileLogging.Name = "mnuToolsHolesGammaProfileLogging";
			this.mnuToolsHolesGammaProfileLogging.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesGammaProfileLogging_ItemClick);
			// mnuToolsSurfacesExpandSurface
			this.mnuToolsSurfacesExpandSurface.Caption = "Expand Surface";
			this.mnuToolsSurfacesExpandSurface.Name = "mnuToolsSurfacesExpandSurface";
			this.mnuToolsSurfacesExpandSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfacesExpandSurface_ItemClick);
			// mnuToolsSurfacesImproveSurface
			this.mnuToolsSurfacesImproveSurface.Caption = "Improve Surface";
			this.mnuToolsSurfacesImproveSurface.Name = "mnuToolsSurfacesImproveSurface";
			this.mnuToolsSurfacesImproveSurface.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfacesImproveSurface_ItemClick);
			// mnuGammaProfileTool
			this.mnuGammaProfileTool.Caption = "Gamma Profile";
			this.mnuGammaProfileTool.Name = "mnuGammaProfileTool";
			this.mnuGammaProfileTool.Tag = "Tool";
			// mnuFileImportMwdSingleFile
			this.mnuFileImportMwdSingleFile.Caption = "MWD Single File";
			this.mnuFileImportMwdSingleFile.Name = "mnuFileImportMwdSingleFile";
			this.mnuFileImportMwdSingleFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportMwdSingleFile_ItemClick);
			// btnFilterSelected
			this.btnFilterSelected.Caption = "Filter Selected";
			this.btnFilterSelected.Name = "btnFilterSelected";
			this.btnFilterSelected.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btnFilterSelected.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilterSelected_CheckedChanged);
			// mnuFileImportDeviShotBoretrakStrFile
			this.mnuFileImportDeviShotBoretrakStrFile.Caption = "Shot Boretrak STR File";
			this.mnuFileImportDeviShotBoretrakStrFile.Name = "mnuFileImportDeviShotBoretrakStrFile";
			this.mnuFileImportDeviShotBoretrakStrFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportDeviShotBoretrakStrFile_ItemClick);
			// mnuFileImportDeviShotBoretrakCsvFile
			this.mnuFileImportDeviShotBoretrakCsvFile.Caption = "Shot Boretrak CSV File";
			this.mnuFileImportDeviShotBoretrakCsvFile.Name = "mnuFileImportDeviShotBoretrakCsvFile";
			this.mnuFileImportDeviShotBoretrakCsvFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportDeviShotBoretrakCsvFile_ItemClick);
			// mnuFileImportDeviGyroBoretrakCsvFile
			this.mnuFileImportDeviGyroBoretrakCsvFile.Caption = "Gyro Boretrak CSV File";
			this.mnuFileImportDeviGyroBoretrakCsvFile.Name = "mnuFileImportDeviGyroBoretrakCsvFile";
			this.mnuFileImportDeviGyroBoretrakCsvFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportDeviGyroBoretrakCsvFile_ItemClick);
			// mnuFileImportHoleDeviationFiles
			this.mnuFileImportHoleDeviationFiles.Caption = "Hole Deviation Files";
			this.mnuFileImportHoleDeviationFiles.Name = "mnuFileImportHoleDeviationFiles";
			this.mnuFileImportHoleDeviationFiles.AddItem(this.mnuFileImportDeviShotBoretrakStrFile);
			this.mnuFileImportHoleDeviationFiles.AddItem(this.mnuFileImportDeviShotBoretrakCsvFile);
			this.mnuFileImportHoleDeviationFiles.AddItem(this.mnuFileImportDeviGyroBoretrakCsvFile);
			this.mnuFileImportHoleDeviationFiles.AddItem(this.mnuFileImportBoretrakCarlsonDRL);
			// mnuCalculationsDashboard
			this.mnuCalculationsDashboard.Caption = "Dashboard";
			this.mnuCalculationsDashboard.Name = "mnuCalculationsDashboard";
			this.mnuCalculationsDashboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsDashboard_ItemClick);
			// mnuToolsHolesSetTopIntercept
			this.mnuToolsHolesSetTopIntercept.Caption = "Set Top Intercept";
			this.mnuToolsHolesSetTopIntercept.Name = "mnuToolsHolesSetTopIntercept";
			this.mnuToolsHolesSetTopIntercept.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesSetTopIntercept_ItemClick);
			// mnuBlastiqMoveHoles
			this.mnuBlastiqMoveHoles.Caption = "BlastIQ Move Holes";
			this.mnuBlastiqMoveHoles.Name = "mnuBlastiqMoveHoles";
			this.mnuBlastiqMoveHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastiqMoveHoles_ItemClick);
			// mnuFileImportBoretrakCarlsonDRL
			this.mnuFileImportBoretrakCarlsonDRL.Caption = "Carlson DRL";
			this.mnuFileImportBoretrakCarlsonDRL.Name = "mnuFileImportBoretrakCarlsonDRL";
			this.mnuFileImportBoretrakCarlsonDRL.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportBoretrakCarlsonDRL_ItemClick);
			// mnuBlastIQExportHoleHistories
			this.mnuBlastIQExportHoleHistories.Caption = "BlastIQ Export Hole Histories";
			this.mnuBlastIQExportHoleHistories.Name = "mnuBlastIQExportHoleHistories";
			this.mnuBlastIQExportHoleHistories.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQExportHoleHistories_ItemClick);
			// mnuBlastIQSetSiteAndResources
			this.mnuBlastIQSetSiteAndResources.Caption = "BlastIQ Set Site and Resources";
			this.mnuBlastIQSetSiteAndResources.Name = "mnuBlastIQSetSiteAndResources";
			this.mnuBlastIQSetSiteAndResources.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQSetSiteAndResources_ItemClick);
			// mnuBlastIQExportDeckHistories
			this.mnuBlastIQExportDeckHistories.Caption = "BlastIQ Export Deck Histories";
			this.mnuBlastIQExportDeckHistories.Name = "mnuBlastIQExportDeckHistories";
			this.mnuBlastIQExportDeckHistories.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQExportDeckHistories_ItemClick);
			// mnuBlastIQBlastProperties
			this.mnuBlastIQBlastProperties.Caption = "BlastIQ Blast Properties";
			this.mnuBlastIQBlastProperties.Name = "mnuBlastIQBlastProperties";
			this.mnuBlastIQBlastProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQBlastProperties_ItemClick);
			// mnuBlastIQPlanNotes
			this.mnuBlastIQPlanNotes.Caption = "BlastIQ Plan Notes";
			this.mnuBlastIQPlanNotes.Name = "mnuBlastIQPlanNotes";
			this.mnuBlastIQPlanNotes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQPlanNotes_ItemClick);
			// mnuFileImportLasLidarFiles
			this.mnuFileImportLasLidarFiles.Caption = "LAS Lidar Files";
			this.mnuFileImportLasLidarFiles.Name = "mnuFileImportLasLidarFiles";
			this.mnuFileImportLasLidarFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportLasLidarFiles_ItemClick);
			// mnuVolumeOverviewTool
			this.mnuVolumeOverviewTool.Caption = "Volume Overview";
			this.mnuVolumeOverviewTool.Name = "mnuVolumeOverviewTool";
			this.mnuVolumeOverviewTool.Tag = "Tool";
			this.mnuVolumeOverviewTool.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuVolumeOverviewTool_ItemClick);
			// mnuBlastIQAvm
			this.mnuBlastIQAvm.Caption = "BlastIQ AVM";
			this.mnuBlastIQAvm.Name = "mnuBlastIQAvm";
			this.mnuBlastIQAvm.AddItem(this.mnuBlastIQAvmSelectDomain);
			this.mnuBlastIQAvm.AddItem(this.mnuBlastIQAvmSubmitJob);
			this.mnuBlastIQAvm.AddItem(this.mnuBlastIQAvmJobQueue);
			// mnuBlastIQAvmSelectDomain
			this.mnuBlastIQAvmSelectDomain.Caption = "Select Domain";
			this.mnuBlastIQAvmSelectDomain.Name = "mnuBlastIQAvmSelectDomain";
			this.mnuBlastIQAvmSelectDomain.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQAvmSelectDomain_ItemClick);
			// mnuBlastIQAvmSubmitJob
			this.mnuBlastIQAvmSubmitJob.Caption = "Submit Job";
			this.mnuBlastIQAvmSubmitJob.Name = "mnuBlastIQAvmSubmitJob";
			this.mnuBlastIQAvmSubmitJob.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQAvmSubmitJob_ItemClick);
			// mnuFileExportFiringExtendedCosines
			this.mnuFileExportFiringExtendedCosines.Caption = "Firing Extended Cosines";
			this.mnuFileExportFiringExtendedCosines.Name = "mnuFileExportFiringExtendedCosines";
			this.mnuFileExportFiringExtendedCosines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportFiringExtendedCosines_ItemClick);
			// mnuEncodingPathTool
			this.mnuEncodingPathTool.Caption = "Encoding Path";
			this.mnuEncodingPathTool.Name = "mnuEncodingPathTool";
			this.mnuEncodingPathTool.Tag = "Tool";
			// mnuFileImportObjFile
			this.mnuFileImportObjFile.Caption = "OBJ File";
			this.mnuFileImportObjFile.Name = "mnuFileImportObjFile";
			this.mnuFileImportObjFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportObjFile_ItemClick);
			// mnuBlastIQAvmJobQueue
			this.mnuBlastIQAvmJobQueue.Caption = "Job Queue";
			this.mnuBlastIQAvmJobQueue.Name = "mnuBlastIQAvmJobQueue";
			this.mnuBlastIQAvmJobQueue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQAvmJobQueue_ItemClick);
			// mnuFileImportIredesPlanFile
			this.mnuFileImportIredesPlanFile.Caption = "IREDES Plan File";
			this.mnuFileImportIredesPlanFile.Name = "mnuFileImportIredesPlanFile";
			this.mnuFileImportIredesPlanFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIredesPlanFile_ItemClick);
			// mnuFileExportStrataPositions
			this.mnuFileExportStrataPositions.Caption = "Positions";
			this.mnuFileExportStrataPositions.Name = "mnuFileExportStrataPositions";
			this.mnuFileExportStrataPositions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportStrataPositions_ItemClick);
			// mnuFileExportStrataDepths
			this.mnuFileExportStrataDepths.Caption = "Depths";
			this.mnuFileExportStrataDepths.Name = "mnuFileExportStrataDepths";
			this.mnuFileExportStrataDepths.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportStrataDepths_ItemClick);
			// mnuToolsGeneralCreateMidpoints
			this.mnuToolsGeneralCreateMidpoints.Caption = "Create Midpoints";
			this.mnuToolsGeneralCreateMidpoints.Name = "mnuToolsGeneralCreateMidpoints";
			// mnuToolsHolesCreateFromLines
			this.mnuToolsHolesCreateFromLines.Caption = "Create From Lines";
			this.mnuToolsHolesCreateFromLines.Name = "mnuToolsHolesCreateFromLines";
			this.mnuToolsHolesCreateFromLines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCreateFromLines_ItemClick);
			// mnuToolsGeneralBulkEdit
			this.mnuToolsGeneralBulkEdit.Caption = "Bulk Edit";
			this.mnuToolsGeneralBulkEdit.Name = "mnuToolsGeneralBulkEdit";
			this.mnuToolsGeneralBulkEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralBulkEdit_ItemClick);
			// mnuToolsSurfaceMinimum
			this.mnuToolsSurfaceMinimum.Caption = "Minimum";
			this.mnuToolsSurfaceMinimum.Name = "mnuToolsSurfaceMinimum";
			this.mnuToolsSurfaceMinimum.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceMinimum_ItemClick);
			// mnuToolsSurfaceMaximum
			this.mnuToolsSurfaceMaximum.Caption = "Maximum";
			this.mnuToolsSurfaceMaximum.Name = "mnuToolsSurfaceMaximum";
			this.mnuToolsSurfaceMaximum.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsSurfaceMaximum_ItemClick);
			// mnuToolsExtendLineToIntersection
			this.mnuToolsExtendLineToIntersection.Caption = "Extend Line To Intersection";
			this.mnuToolsExtendLineToIntersection.Name = "mnuToolsExtendLineToIntersection";
			this.mnuToolsExtendLineToIntersection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsExtendLineToIntersection_ItemClick);
			// mnuHelpTestIkonTiming
			this.mnuHelpTestIkonTiming.Caption = "Test Ikon Timing";
			this.mnuHelpTestIkonTiming.Name = "mnuHelpTestIkonTiming";
			this.mnuHelpTestIkonTiming.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpTestIkonTiming_ItemClick);
			// mnuBlastIQImportFiredHolePositions
			this.mnuBlastIQImportFiredHolePositions.Caption = "BlastIQ Import Fired Hole Positions";
			this.mnuBlastIQImportFiredHolePositions.Name = "mnuBlastIQImportFiredHolePositions";
			this.mnuBlastIQImportFiredHolePositions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQImportFiredHolePositions_ItemClick);
			// mnuFlyrockCalculatorTool
			this.mnuFlyrockCalculatorTool.Caption = "Flyrock Calculator";
			this.mnuFlyrockCalculatorTool.Name = "mnuFlyrockCalculatorTool";
			this.mnuFlyrockCalculatorTool.Tag = "Tool";
			// mnuEBSAdvTimingLineTool
			this.mnuEBSAdvTimingLineTool.Caption = "EBS Advanced Timing Line";
			this.mnuEBSAdvTimingLineTool.Name = "mnuEBSAdvTimingLineTool";
			this.mnuEBSAdvTimingLineTool.Tag = "Tool";
			// mnuFileImportRhinoData
			this.mnuFileImportRhinoData.Caption = "Rhino Data";
			this.mnuFileImportRhinoData.Name = "mnuFileImportRhinoData";
			this.mnuFileImportRhinoData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportRhinoData_ItemClick);
			// mnuBlastIQEditActualLoading
			this.mnuBlastIQEditActualLoading.Caption = "BlastIQ Edit Actual Loading";
			this.mnuBlastIQEditActualLoading.Name = "mnuBlastIQEditActualLoading";
			this.mnuBlastIQEditActualLoading.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQEditActualLoading_ItemClick);
			// mnuFileImportSurpacDtm
			this.mnuFileImportSurpacDtm.Caption = "Surpac DTM";
			this.mnuFileImportSurpacDtm.Name = "mnuFileImportSurpacDtm";
			this.mnuFileImportSurpacDtm.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportSurpacDtm_ItemClick);
			// mnuHelpSelectVisualStyle
			this.mnuHelpSelectVisualStyle.Caption = "Select Visual Style";
			this.mnuHelpSelectVisualStyle.Name = "mnuHelpSelectVisualStyle";
			this.mnuHelpSelectVisualStyle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpSelectVisualStyle_ItemClick);
			// mnuPrintMgrTool
			this.mnuPrintMgrTool.Caption = "Print Manager";
			this.mnuPrintMgrTool.Name = "mnuPrintMgrTool";
			this.mnuPrintMgrTool.Tag = "Tool";
			// mnuViewSummaryBlock
			this.mnuViewSummaryBlock.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.mnuViewSummaryBlock.Caption = "Summary Block";
			this.mnuViewSummaryBlock.Name = "mnuViewSummaryBlock";
			this.mnuViewSummaryBlock.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewSummaryBlock_ItemClick);
			// mnuFileImportIredesSandvik
			this.mnuFileImportIredesSandvik.Caption = "IREDES Sandvik";
			this.mnuFileImportIredesSandvik.Name = "mnuFileImportIredesSandvik";
			this.mnuFileImportIredesSandvik.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIredesSandvik_ItemClick);
			// mnuFileImportIredesQuality
			this.mnuFileImportIredesQuality.Caption = "IREDES Quality";
			this.mnuFileImportIredesQuality.Name = "mnuFileImportIredesQuality";
			this.mnuFileImportIredesQuality.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIredesQuality_ItemClick);
			// mnuBlastIqBlastReport
			this.mnuBlastIqBlastReport.Caption = "BlastIQ Blast Report";
			this.mnuBlastIqBlastReport.Name = "mnuBlastIqBlastReport";
			// mnuToolsHolesCreatePointsAtChargeToe
			this.mnuToolsHolesCreatePointsAtChargeToe.Caption = "Create Points At Charge Toe";
			this.mnuToolsHolesCreatePointsAtChargeToe.Name = "mnuToolsHolesCreatePointsAtChargeToe";
			this.mnuToolsHolesCreatePointsAtChargeToe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesCreatePointsAtChargeToe_ItemClick);
			// mnuFileImportImageOverlay
			this.mnuFileImportImageOverlay.Caption = "Image Overlay";
			this.mnuFileImportImageOverlay.Name = "mnuFileImportImageOverlay";
			this.mnuFileImportImageOverlay.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportImageOverlay_ItemClick);
			// mnuFileExportKml
			this.mnuFileExportKml.Caption = "KML";
			this.mnuFileExportKml.Name = "mnuFileExportKml";
			this.mnuFileExportKml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportKml_ItemClick);
			// mnuToolsHolesButtCheck
			this.mnuToolsHolesButtCheck.Caption = "Butt Check";
			this.mnuToolsHolesButtCheck.Name = "mnuToolsHolesButtCheck";
			this.mnuToolsHolesButtCheck.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesButtCheck_ItemClick);
			// mnuFileImportGeoTif
			this.mnuFileImportGeoTif.Caption = "GeoTIFF";
			this.mnuFileImportGeoTif.Name = "mnuFileImportGeoTif";
			this.mnuFileImportGeoTif.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportGeoTif_ItemClick);
			// mnuViewVolumeOverview
			this.mnuViewVolumeOverview.Caption = "Volume Overview";
			this.mnuViewVolumeOverview.Name = "mnuViewVolumeOverview";
			this.mnuViewVolumeOverview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewVolumeOverview_ItemClick);
			// mnuHelpRequestBlastiqLicence
			this.mnuHelpRequestBlastiqLicence.Caption = "Request BlastIQ Licence";
			this.mnuHelpRequestBlastiqLicence.Name = "mnuHelpRequestBlastiqLicence";
			this.mnuHelpRequestBlastiqLicence.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpRequestBlastiqLicence_ItemClick);
			// mnuFileExportProfileLogs
			this.mnuFileExportProfileLogs.Caption = "Profile Logs";
			this.mnuFileExportProfileLogs.Name = "mnuFileExportProfileLogs";
			this.mnuFileExportProfileLogs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportProfileLogs_ItemClick);
			// mnuToolsHolesClearProfileLogging
			this.mnuToolsHolesClearProfileLogging.Caption = "Clear Profile Logging";
			this.mnuToolsHolesClearProfileLogging.Name = "mnuToolsHolesClearProfileLogging";
			this.mnuToolsHolesClearProfileLogging.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesClearProfileLogging_ItemClick);
			// mnuToolsClearActuals
			this.mnuToolsClearActuals.Caption = "Clear Actuals";
			this.mnuToolsClearActuals.Name = "mnuToolsClearActuals";
			this.mnuToolsClearActuals.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsClearActuals_ItemClick);
			// mnuToolsSurveyAssessment
			this.mnuToolsSurveyAssessment.Caption = "Assessment";
			this.mnuToolsSurveyAssessment.Name = "mnuToolsSurveyAssessment";
			// mnuVolumeCalculatorMode3
			this.mnuVolumeCalculatorMode3.Caption = "Volume Calculation Mode";
			this.mnuVolumeCalculatorMode3.Name = "mnuVolumeCalculatorMode3";
			this.mnuVolumeCalculatorMode3.ActAsDropDown = true;
			this.mnuVolumeCalculatorMode3.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.mnuVolumeCalculatorMode3.DropDownControl = this.popupControlContainer2;
			this.mnuVolumeCalculatorMode3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuVolumeCalculatorMode3_ItemClick);
			// barButtonItem1
			this.barButtonItem1.Caption = "1";
			this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			// mnuFileImportIredesQualityUpdate
			this.mnuFileImportIredesQualityUpdate.Caption = "IREDES Quality Update";
			this.mnuFileImportIredesQualityUpdate.Name = "mnuFileImportIredesQualityUpdate";
			this.mnuFileImportIredesQualityUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIredesQualityUpdate_ItemClick);
			// mnuFileExportKmz
			this.mnuFileExportKmz.Caption = "KMZ";
			this.mnuFileExportKmz.Name = "mnuFileExportKmz";
			this.mnuFileExportKmz.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportKmz_ItemClick);
			// mnuToolsProductsRefreshProducts
			this.mnuToolsProductsRefreshProducts.Caption = "Refresh Products";
			this.mnuToolsProductsRefreshProducts.Name = "mnuToolsProductsRefreshProducts";
			this.mnuToolsProductsRefreshProducts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsProductsRefreshProducts_ItemClick);
			// mnuToolsProductsUpdateProducts
			this.mnuToolsProductsUpdateProducts.Caption = "Update Products";
			this.mnuToolsProductsUpdateProducts.Name = "mnuToolsProductsUpdateProducts";
			this.mnuToolsProductsUpdateProducts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsProductsUpdateProducts_ItemClick);
			// mnuFileImportBulkRhinoData
			this.mnuFileImportBulkRhinoData.Caption = "Bulk Rhino Data";
			this.mnuFileImportBulkRhinoData.Name = "mnuFileImportBulkRhinoData";
			this.mnuFileImportBulkRhinoData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportBulkRhino_ItemClick);
			// mnuFileImportMonitoringPoints
			this.mnuFileImportMonitoringPoints.Caption = "Monitoring Points";
			this.mnuFileImportMonitoringPoints.Name = "mnuFileImportMonitoringPoints";
			this.mnuFileImportMonitoringPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportMonitoringPoints_ItemClick);
			// mnuCalculationsTimeEnvelopeOverview
			this.mnuCalculationsTimeEnvelopeOverview.Caption = "Time Envelope Overview";
			this.mnuCalculationsTimeEnvelopeOverview.Name = "mnuCalculationsTimeEnvelopeOverview";
			this.mnuCalculationsTimeEnvelopeOverview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsTimingOverlapOverview_ItemClick);
			// mnuFileImportKml
			this.mnuFileImportKml.Caption = "KML";
			this.mnuFileImportKml.Name = "mnuFileImportKml";
			this.mnuFileImportKml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportKml_ItemClick);
			// mnuHelpSendFeedback
			this.mnuHelpSendFeedback.Caption = "Send Feedback";
			this.mnuHelpSendFeedback.Name = "mnuHelpSendFeedback";
			this.mnuHelpSendFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpSendFeedback_ItemClick);
			// mnuViewBurdenCheckView
			this.mnuViewBurdenCheckView.Caption = "Burden Check View";
			this.mnuViewBurdenCheckView.Name = "mnuViewBurdenCheckView";
			this.mnuViewBurdenCheckView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewBurdenCheckView_ItemClick);
			// mnuViewFrontRowVolumeView
			this.mnuViewFrontRowVolumeView.Caption = "Front Row Volume View";
			this.mnuViewFrontRowVolumeView.Name = "mnuViewFrontRowVolumeView";
			this.mnuViewFrontRowVolumeView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewFrontRowVolumeView_ItemClick);
			// mnuToolsGeneralOffsetPolyline
			this.mnuToolsGeneralOffsetPolyline.Caption = "Offset Polyline";
			this.mnuToolsGeneralOffsetPolyline.Name = "mnuToolsGeneralOffsetPolyline";
			this.mnuToolsGeneralOffsetPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralOffsetPolyline_ItemClick);
			// mnuToolsGeneralCurvedReference
			this.mnuToolsGeneralCurvedReference.Caption = "Curved Reference";
			this.mnuToolsGeneralCurvedReference.Name = "mnuToolsGeneralCurvedReference";
			this.mnuToolsGeneralCurvedReference.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralCurvedReference_ItemClick);
			// mnuBlastIQDownloadHelixFile
			this.mnuBlastIQDownloadHelixFile.Caption = "BlastIQ Download Helix File";
			this.mnuBlastIQDownloadHelixFile.Name = "mnuBlastIQDownloadHelixFile";
			this.mnuBlastIQDownloadHelixFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQDownloadHelixFile_ItemClick);
			// mnuBlastIQSelectHelixSite
			this.mnuBlastIQSelectHelixSite.Caption = "BlastIQ Select Helix Site";
			this.mnuBlastIQSelectHelixSite.Name = "mnuBlastIQSelectHelixSite";
			this.mnuBlastIQSelectHelixSite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQSelectHelixSite_ItemClick);
			// mnuBlastIQUploadHelixFile
			this.mnuBlastIQUploadHelixFile.Caption = "BlastIQ Upload Helix File";
			this.mnuBlastIQUploadHelixFile.Name = "mnuBlastIQUploadHelixFile";
			this.mnuBlastIQUploadHelixFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBlastIQUploadHelixFile_ItemClick);
			// mnuFilePrintBlastReport
			this.mnuFilePrintBlastReport.Caption = "Blast Report";
			this.mnuFilePrintBlastReport.Name = "mnuFilePrintBlastReport";
			// mnuSwapProducts
			this.mnuSwapProducts.Caption = "Swap Products";
			this.mnuSwapProducts.Name = "mnuSwapProducts";
			this.mnuSwapProducts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSwapProducts_ItemClick);
			// popupMenuUndoMenu
			this.popupMenuUndoMenu.Manager = this.barManager1;
			this.popupMenuUndoMenu.Name = "popupMenuUndoMenu";
			// popupMenuTools
			this.popupMenuTools.Manager = this.barManager1;
			this.popupMenuTools.Name = "popupMenuTools";
			// popupMenuLoadingTool
			this.popupMenuLoadingTool.Manager = this.barManager1;
			this.popupMenuLoadingTool.Name = "popupMenuLoadingTool";
			this.popupMenuLoadingTool.AddItem(this.btnApplyHoles);
			this.spinTargetRadius.EditValueChanged += new System.EventHandler(this.spinTargetRadius_EditValueChanged);
			this.timerHoleSearchRadius.Tick += new System.EventHandler(this.timerHoleSearchRadius_Tick);
			this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			this.btnTextUp.Click += new System.EventHandler(this.btnTextUp_Click);
			this.btnTextLeft.Click += new System.EventHandler(this.btnTextLeft_Click);
			this.btnTextRight.Click += new System.EventHandler(this.btnTextRight_Click);
			this.btnTextDown.Click += new System.EventHandler(this.btnTextDown_Click);
			this.btnTextCWise.Click += new System.EventHandler(this.btnTextCWise_Click);
			this.btnTextAntiCWise.Click += new System.EventHandler(this.btnTextAntiCWise_Click);
			this.btnTextSmaller.Click += new System.EventHandler(this.btnTextSmaller_Click);
			this.btnTextLarger.Click += new System.EventHandler(this.btnTextLarger_Click);
			this.btnTextReset.Click += new System.EventHandler(this.btnTextReset_Click);
			this.barStandardButtons.VisibleChanged += new System.EventHandler(this.barStandardButtons_VisibleChanged);
			this.dockEBSHoleView.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockEBSHoleView_ClosedPanel);
			this.popupShowGrid.Popup += new System.EventHandler(this.popupShowGrid_Popup);
			this.radioGridSpacing.SelectedIndexChanged += new System.EventHandler(this.radioGridSpacing_SelectedIndexChanged);
			this.popupControlContainer3.Popup += new System.EventHandler(this.popupControlContainer3_Popup);
			this.radioSnapToOptions.SelectedIndexChanged += new System.EventHandler(this.radioSnapToOptions_SelectedIndexChanged);
			this.glControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.evOpenGLControl1_Paint);
			this.glControl1.Resize += new System.EventHandler(this.evOpenGLControl1_Resize);
			this.glControl1.Load += new System.EventHandler(this.evOpenGLControl1_Load);
			this.dockEncodingPath.ClosedPanel += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockEncodingPath_ClosedPanel);
			this.dockEncodingPath.DockChanged += new System.EventHandler(this.dockEncodingPath_DockChanged);
			this.dockEncodingPath.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockEncodingPath_VisibilityChanged);
			this.radioVolumeCalculatorMode.SelectedIndexChanged += new System.EventHandler(this.radioVolumeCalculatorMode_SelectedIndexChanged);
			this.timerLicenceRevocation.Tick += new System.EventHandler(this.timerLicenceRevocation_Tick);
			this.timerNotificationMsg.Tick += new System.EventHandler(this.timerNotificationMsg_Tick);
			this.printingSystem1.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(this.printingSystem1_StartPrint);
			this.popupMenuUndoMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenuUndoMenu_BeforePopup);
			this.dockISPalette.DockChanged += new System.EventHandler(this.dockISPalette_DockChanged);
			this.dockManager1.Sizing += new DevExpress.XtraBars.Docking.SizingEventHandler(this.dockManager1_Sizing);
			this.barManager1.LayoutUpgrade += new DevExpress.Utils.LayoutUpgradeEventHandler(this.barManager1_LayoutUpgrade);
			// popupControlTargetRadius
			this.popupControlTargetRadius.Manager = this.barManager1;
			this.popupControlTargetRadius.Name = "popupControlTargetRadius";
			this.popupControlTargetRadius.Size = new System.Drawing.Size(180, 40);
			this.spinTargetRadius.Name = "spinTargetRadius";
			this.spinTargetRadius.Dock = System.Windows.Forms.DockStyle.Fill;
			this.popupControlTargetRadius.Controls.Add(this.spinTargetRadius);
			// popupControlContainer1
			this.popupControlContainer1.Manager = this.barManager1;
			this.popupControlContainer1.Name = "popupControlContainer1";
			this.popupControlContainer1.Size = new System.Drawing.Size(180, 280);
			this.btnTextUp.Name = "btnTextUp";
			this.btnTextUp.Text = "Text Up";
			this.btnTextUp.Location = new System.Drawing.Point(5, 5);
			this.btnTextUp.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextUp);
			this.btnTextDown.Name = "btnTextDown";
			this.btnTextDown.Text = "Text Down";
			this.btnTextDown.Location = new System.Drawing.Point(5, 35);
			this.btnTextDown.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextDown);
			this.btnTextLeft.Name = "btnTextLeft";
			this.btnTextLeft.Text = "Text Left";
			this.btnTextLeft.Location = new System.Drawing.Point(5, 65);
			this.btnTextLeft.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextLeft);
			this.btnTextRight.Name = "btnTextRight";
			this.btnTextRight.Text = "Text Right";
			this.btnTextRight.Location = new System.Drawing.Point(5, 95);
			this.btnTextRight.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextRight);
			this.btnTextCWise.Name = "btnTextCWise";
			this.btnTextCWise.Text = "Text Clockwise";
			this.btnTextCWise.Location = new System.Drawing.Point(5, 125);
			this.btnTextCWise.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextCWise);
			this.btnTextAntiCWise.Name = "btnTextAntiCWise";
			this.btnTextAntiCWise.Text = "Text Anticlockwise";
			this.btnTextAntiCWise.Location = new System.Drawing.Point(5, 155);
			this.btnTextAntiCWise.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextAntiCWise);
			this.btnTextLarger.Name = "btnTextLarger";
			this.btnTextLarger.Text = "Text Larger";
			this.btnTextLarger.Location = new System.Drawing.Point(5, 185);
			this.btnTextLarger.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextLarger);
			this.btnTextSmaller.Name = "btnTextSmaller";
			this.btnTextSmaller.Text = "Text Smaller";
			this.btnTextSmaller.Location = new System.Drawing.Point(5, 215);
			this.btnTextSmaller.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextSmaller);
			this.btnTextReset.Name = "btnTextReset";
			this.btnTextReset.Text = "Text Reset";
			this.btnTextReset.Location = new System.Drawing.Point(5, 245);
			this.btnTextReset.Size = new System.Drawing.Size(170, 25);
			this.popupControlContainer1.Controls.Add(this.btnTextReset);
			// popupShowGrid
			this.popupShowGrid.Manager = this.barManager1;
			this.popupShowGrid.Name = "popupShowGrid";
			this.popupShowGrid.Size = new System.Drawing.Size(180, 40);
			this.radioGridSpacing.Name = "radioGridSpacing";
			this.radioGridSpacing.Dock = System.Windows.Forms.DockStyle.Fill;
			this.popupShowGrid.Controls.Add(this.radioGridSpacing);
			// popupControlContainer3
			this.popupControlContainer3.Manager = this.barManager1;
			this.popupControlContainer3.Name = "popupControlContainer3";
			this.popupControlContainer3.Size = new System.Drawing.Size(180, 40);
			this.radioSnapToOptions.Name = "radioSnapToOptions";
			this.radioSnapToOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.popupControlContainer3.Controls.Add(this.radioSnapToOptions);
			// popupControlContainer2
			this.popupControlContainer2.Manager = this.barManager1;
			this.popupControlContainer2.Name = "popupControlContainer2";
			this.popupControlContainer2.Size = new System.Drawing.Size(200, 100);
			this.radioVolumeCalculatorMode.Name = "radioVolumeCalculatorMode";
			this.radioVolumeCalculatorMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.popupControlContainer2.Controls.Add(this.radioVolumeCalculatorMode);
			this.radioVolumeCalculatorMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Design Burden and Spacing"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Simple Volumes"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Full Volumes")});
			this.radioGridSpacing.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "None"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "1"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(5, "5"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(10, "10")});
			// dockManager1
			this.dockManager1.Controller = this.barAndDockingController1;
			this.dockManager1.Form = this;
			this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
				this.hideContainerLeft,
				this.hideContainerRight});
			this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
				this.dockLayerManager,
				this.dockWindowManager,
				this.dockISPalette,
				this.dockViewDataMgr,
				this.dockEBSHoleView,
				this.dockEBSControls,
				this.dockFilterAndSearch,
				this.dockEncodingPath});
			this.hideContainerLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.hideContainerRight.Dock = System.Windows.Forms.DockStyle.Right;
			// dockLayerManager
			this.dockLayerManager.Controls.Add(this.conLayerMgr);
			this.dockLayerManager.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
			this.dockLayerManager.Name = "dockLayerManager";
			this.dockLayerManager.Text = "Layer Manager";
			this.dockLayerManager.Size = new System.Drawing.Size(260, 200);
			this.dockLayerManager.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.conLayerMgr.Controls.Add(this.frmLayerManager1);
			this.conLayerMgr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conLayerMgr.Name = "conLayerMgr";
			this.frmLayerManager1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.frmLayerManager1.Name = "frmLayerManager1";
			// dockWindowManager
			this.dockWindowManager.Controls.Add(this.conWindowMgr);
			this.dockWindowManager.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
			this.dockWindowManager.Name = "dockWindowManager";
			this.dockWindowManager.Text = "Window Manager";
			this.dockWindowManager.Size = new System.Drawing.Size(260, 200);
			this.dockWindowManager.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.conWindowMgr.Controls.Add(this.ucFloatingWindowManager1);
			this.conWindowMgr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conWindowMgr.Name = "conWindowMgr";
			this.ucFloatingWindowManager1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucFloatingWindowManager1.Name = "ucFloatingWindowManager1";
			// dockISPalette
			this.dockISPalette.Controls.Add(this.conISPalette);
			this.dockISPalette.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
			this.dockISPalette.Name = "dockISPalette";
			this.dockISPalette.Text = "Initiation Systems Palette";
			this.dockISPalette.Size = new System.Drawing.Size(260, 200);
			this.dockISPalette.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.conISPalette.Controls.Add(this.ucISPalette1);
			this.conISPalette.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conISPalette.Name = "conISPalette";
			this.ucISPalette1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucISPalette1.Name = "ucISPalette1";
			// dockViewDataMgr
			this.dockViewDataMgr.Controls.Add(this.conViewDataMgr);
			this.dockViewDataMgr.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
			this.dockViewDataMgr.Name = "dockViewDataMgr";
			this.dockViewDataMgr.Text = "View Data Manager";
			this.dockViewDataMgr.Size = new System.Drawing.Size(260, 200);
			this.dockViewDataMgr.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.conViewDataMgr.Controls.Add(this.ucViewCustomData2);
			this.conViewDataMgr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conViewDataMgr.Name = "conViewDataMgr";
			this.ucViewCustomData2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucViewCustomData2.Name = "ucViewCustomData2";
			// dockEBSHoleView
			this.dockEBSHoleView.Controls.Add(this.controlContainer2);
			this.dockEBSHoleView.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
			this.dockEBSHoleView.Name = "dockEBSHoleView";
			this.dockEBSHoleView.Text = "EBS Hole View";
			this.dockEBSHoleView.Size = new System.Drawing.Size(200, 120);
			this.controlContainer2.Controls.Add(this.loadingChart1);
			this.controlContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlContainer2.Name = "controlContainer2";
			this.loadingChart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.loadingChart1.Name = "loadingChart1";
			// dockEBSControls
			this.dockEBSControls.Controls.Add(this.conEBSToolbar);
			this.dockEBSControls.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
			this.dockEBSControls.Name = "dockEBSControls";
			this.dockEBSControls.Text = "EBS Controls";
			this.dockEBSControls.Size = new System.Drawing.Size(200, 120);
			this.dockEBSControls.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.conEBSToolbar.Controls.Add(this.ucEBSTool1);
			this.conEBSToolbar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conEBSToolbar.Name = "conEBSToolbar";
			this.ucEBSTool1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucEBSTool1.Name = "ucEBSTool1";
			// dockFilterAndSearch
			this.dockFilterAndSearch.Controls.Add(this.controlContainer1);
			this.dockFilterAndSearch.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
			this.dockFilterAndSearch.Name = "dockFilterAndSearch";
			this.dockFilterAndSearch.Text = "Filter And Search";
			this.dockFilterAndSearch.Size = new System.Drawing.Size(260, 200);
			this.dockFilterAndSearch.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.controlContainer1.Controls.Add(this.ucFilterAndSearch1);
			this.controlContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlContainer1.Name = "controlContainer1";
			this.ucFilterAndSearch1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucFilterAndSearch1.Name = "ucFilterAndSearch1";
			// dockEncodingPath
			this.dockEncodingPath.Controls.Add(this.controlContainer3);
			this.dockEncodingPath.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
			this.dockEncodingPath.Name = "dockEncodingPath";
			this.dockEncodingPath.Text = "Encoding Path";
			this.dockEncodingPath.Size = new System.Drawing.Size(200, 120);
			this.dockEncodingPath.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.controlContainer3.Controls.Add(this.ucEncodingPathBar1);
			this.controlContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlContainer3.Name = "controlContainer3";
			this.ucEncodingPathBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucEncodingPathBar1.Name = "ucEncodingPathBar1";
			// glControl1
			this.glControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.glControl1.Name = "glControl1";
			// timers
			this.timerNotificationMsg.Interval = 1000;
			this.timerHoleSearchRadius.Interval = 500;
			this.timerLicenceRevocation.Interval = 60000;
			// saveBLISOverlayDialog, saveBLISPOIDialog
			this.saveBLISOverlayDialog.DefaultExt = "kml";
			this.saveBLISPOIDialog.DefaultExt = "kml";
			// defaultLookAndFeel1
			this.defaultLookAndFeel1.LookAndFeel.SkinName = "Office 2016 Colorful";
			// SPMainForm
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.glControl1);
			this.Controls.Add(this.dockLayerManager);
			this.Controls.Add(this.dockWindowManager);
			this.Controls.Add(this.dockISPalette);
			this.Controls.Add(this.dockViewDataMgr);
			this.Controls.Add(this.dockEBSHoleView);
			this.Controls.Add(this.dockEBSControls);
			this.Controls.Add(this.dockFilterAndSearch);
			this.Controls.Add(this.dockEncodingPath);
			this.Controls.Add(this.hideContainerLeft);
			this.Controls.Add(this.hideContainerRight);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Controls.Add(this.popupControlTargetRadius);
			this.Controls.Add(this.popupControlContainer1);
			this.Controls.Add(this.popupShowGrid);
			this.Controls.Add(this.popupControlContainer3);
			this.Controls.Add(this.popupControlContainer2);
			this.Name = "SPMainForm";
			this.Text = "SHOTPlus";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMainForm_KeyDown);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.Load += new System.EventHandler(this.frmMainForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmMainForm_DragEnter);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMainForm_DragDrop);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
