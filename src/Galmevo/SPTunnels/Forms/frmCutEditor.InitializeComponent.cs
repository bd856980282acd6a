using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Summary description for frmCutEditor.
    /// </summary>
    public partial class frmCutEditor : XtraForm, IFormTranslationCheck, ISynchronizeInvoke, INotifyObserver
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCutEditor));
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barStandardButtons = new DevExpress.XtraBars.Bar();
            this.mnuFileNew = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileOpen = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileSave = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPrintReports = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFilePrintView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditDelete = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditUndo = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuUndoMenu = new DevExpress.XtraBars.PopupMenu();
            this.mnuEditRedo = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditCut = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.mnuFile = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileClose = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPrintSub = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileExit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileRecentFiles = new DevExpress.XtraBars.BarListItem();
            this.mnuEdit = new DevExpress.XtraBars.BarSubItem();
            this.mnuEditCopyImage = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelect = new DevExpress.XtraBars.BarSubItem();
            this.mnuEditSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectNone = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectLike = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectExactly = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectInvert = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditEdit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditProperties = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditGradeLineObject = new DevExpress.XtraBars.BarButtonItem();
            this.mnuView = new DevExpress.XtraBars.BarSubItem();
            this.mnuViewAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewCollarsOnly = new DevExpress.XtraBars.BarButtonItem();
            this.mnuReverseDrawOrder = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewLayerManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewVisibilityManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewHoleTypes = new DevExpress.XtraBars.BarSubItem();
            this.mnuViewHoleTypesDummyHoles = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes1 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes2 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes3 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes4 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes5 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes6 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes7 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes8 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes10 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypes9 = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleTypesAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewGrid = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewAxes = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleLegend = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewTieLegend = new DevExpress.XtraBars.BarCheckItem();
            this.mnuCalculations = new DevExpress.XtraBars.BarSubItem();
            this.mnuCalculationsCutMetrics = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTools = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsAutoLoading = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsAutoLoadingApply = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsAutoloadingEdit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsAutoloadingClear = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEBS = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsTiesAddSubtractTime = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEBSAdjustIntervals = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsTiesConvertPyroToEBS = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEBSDeprogramEBS = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsTiesDeprogramManuallySetHoles = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsTiesReprogramEBS = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEBSOptions = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHoles = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsHolesAddAtPoints = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesAddAlongPolyline = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesDrillAlignedWithLine = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesEmpty = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsHolesEditLoading = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralFunctions = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsGeneralExpandPolygon = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralMoveCopyEntities = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.barStaticItemModified = new DevExpress.XtraBars.BarStaticItem();
            this.barLocationLabel = new DevExpress.XtraBars.BarStaticItem();
            this.barLayerCombo = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboLayers = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.mnuStatusGridLabel = new DevExpress.XtraBars.BarStaticItem();
            this.mnuStatusGridSpacing = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.barStatusLabel = new DevExpress.XtraBars.BarStaticItem();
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
            this.mnuViewGridButton = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewSnapToGrid = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsCutVoidCalculator = new DevExpress.XtraBars.BarButtonItem();
            this.barLoadingTools = new DevExpress.XtraBars.Bar();
            this.mnuHoleTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuInHoleDetLoadingTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsEdevTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEBSSetTool = new DevExpress.XtraBars.BarButtonItem();
            this.barDrawingTools = new DevExpress.XtraBars.Bar();
            this.mnuPointTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSimpleLineTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPolyLineTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPolyGonTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDimensionTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCircleTool = new DevExpress.XtraBars.BarButtonItem();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuHelpHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockLayerManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.frmLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
            this.dockViewDataMgr = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer5 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucViewCustomData1 = new ucViewCustomData();
            this.dockEBSControls = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer6 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucEBSTool1 = new Galmevo.SPCommon.Forms.ucEBSToolBar();
            this.dockEBSHoleView = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.loadingChart1 = new Galmevo.CommonDesign.Controls.LoadingChart();
            this.dockISPalette = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucISPalette1 = new Galmevo.SPCommon.Forms.ucISPalette();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.mnuFilePrintPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.mnuLoadingRules = new DevExpress.XtraBars.BarButtonItem();
            this.mnuLayerTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDummyTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuLoadingTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTieTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuLeadinTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuIkonLoggerTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEBSVeeSetTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEBSTimeSetTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEBSRowSetTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEBSOpeningPtTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewCustomHoleData = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditSelectReverseOrder = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewBlastView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewZoomAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewHoleIkonID = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleDiameter = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleDepth = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewTimingSurface = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewTimingInhole = new DevExpress.XtraBars.BarCheckItem();
            this.mnuToolsConvert = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsProducts = new DevExpress.XtraBars.BarSubItem();
            this.mnuViewHoleTrack = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewTimingDelay = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewTimingSequence = new DevExpress.XtraBars.BarCheckItem();
            this.mnuToolsHolesMoveToSelectedPoints = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewZoomIn = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewZoomOut = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewUndoZoom = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuISPaletteAddProduct = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barPopupISPaletteSelect = new DevExpress.XtraBars.BarButtonItem();
            this.barPopupISPaletteClear = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewHoleAngle = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleLabels = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleExplosives = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewDeckSequence = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewExplosivesPerDeck = new DevExpress.XtraBars.BarCheckItem();
            this.barProgressBar = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemProgressBar3 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.mnuViewHoleCollar = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleBearing = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleElevation = new DevExpress.XtraBars.BarCheckItem();
            this.mnuViewHoleChargeTrack = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditHoleTypes = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemProgressBar2 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemComboVibCurrentSite = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemProgressBar4 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemComboVibrationSites = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboHorizons = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.glControl1 = new Galmevo.EVLibrary.EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem();
            this.listBoxScenarios = new DevExpress.XtraEditors.ListBoxControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnRename = new DevExpress.XtraEditors.SimpleButton();
            this.btnHide = new DevExpress.XtraEditors.SimpleButton();
            this.btnDisplay = new DevExpress.XtraEditors.SimpleButton();
            this.btnDuplicateScenario = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteScenario = new DevExpress.XtraEditors.SimpleButton();
            this.btnNewScenario = new DevExpress.XtraEditors.SimpleButton();
            this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuUndoMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboLayers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerRight.SuspendLayout();
            this.dockLayerManager.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.dockViewDataMgr.SuspendLayout();
            this.controlContainer5.SuspendLayout();
            this.dockEBSControls.SuspendLayout();
            this.controlContainer6.SuspendLayout();
            this.dockEBSHoleView.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            this.dockISPalette.SuspendLayout();
            this.controlContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboVibCurrentSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboVibrationSites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboHorizons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxScenarios)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barStandardButtons,
            this.barMainMenu,
            this.barStatus,
            this.barViewTools,
            this.barLoadingTools,
            this.barDrawingTools,
            this.bar1});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories5"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories6"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories7"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories8"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories9"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories10")))});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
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
            this.mnuFilePrintPreview,
            this.mnuFileExit,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuEdit,
            this.mnuView,
            this.mnuTools,
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.mnuFileRecentFiles,
            this.mnuViewLayerManager,
            this.barButtonItem1,
            this.mnuLoadingRules,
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
            this.mnuLayerTool,
            this.mnuPointTool,
            this.mnuTextTool,
            this.mnuSimpleLineTool,
            this.mnuPolyLineTool,
            this.mnuPolyGonTool,
            this.mnuCircleTool,
            this.mnuHoleTool,
            this.mnuDummyTool,
            this.mnuLoadingTool,
            this.mnuTieTool,
            this.mnuLeadinTool,
            this.mnuInHoleDetLoadingTool,
            this.mnuIkonLoggerTool,
            this.mnuEBSSetTool,
            this.mnuEBSVeeSetTool,
            this.mnuEBSTimeSetTool,
            this.mnuEBSRowSetTool,
            this.mnuEBSOpeningPtTool,
            this.mnuViewCustomHoleData,
            this.mnuPrintSub,
            this.mnuPrintReports,
            this.mnuEditProperties,
            this.mnuEditCopyImage,
            this.mnuEditSelect,
            this.mnuEditSelectAll,
            this.mnuEditSelectNone,
            this.mnuEditSelectLike,
            this.mnuEditSelectExactly,
            this.mnuEditSelectReverseOrder,
            this.mnuEditEdit,
            this.mnuEditDelete,
            this.mnuViewAll,
            this.mnuViewCollarsOnly,
            this.mnuViewBlastView,
            this.mnuViewZoomAll,
            this.mnuViewVisibilityManager,
            this.mnuViewHoleTypes,
            this.mnuViewHoleIkonID,
            this.mnuViewHoleDiameter,
            this.mnuViewHoleDepth,
            this.mnuViewTimingSurface,
            this.mnuViewTimingInhole,
            this.mnuToolsHoles,
            this.mnuToolsEBS,
            this.mnuToolsAutoLoading,
            this.mnuToolsConvert,
            this.mnuToolsProducts,
            this.mnuViewHoleTypesDummyHoles,
            this.mnuViewHoleTypes1,
            this.mnuViewHoleTypes2,
            this.mnuViewHoleTypesAll,
            this.mnuViewHoleTypes3,
            this.mnuViewHoleTypes4,
            this.mnuViewHoleTypes5,
            this.mnuViewHoleTypes6,
            this.mnuViewHoleTypes7,
            this.mnuViewHoleTypes8,
            this.mnuViewHoleTrack,
            this.mnuViewTimingDelay,
            this.mnuViewTimingSequence,
            this.mnuToolsHolesAddAtPoints,
            this.mnuToolsHolesAddAlongPolyline,
            this.mnuToolsHolesEmpty,
            this.mnuToolsHolesEditLoading,
            this.mnuToolsHolesMoveToSelectedPoints,
            this.mnuToolsEBSDeprogramEBS,
            this.mnuToolsTiesDeprogramManuallySetHoles,
            this.mnuToolsTiesConvertPyroToEBS,
            this.mnuToolsTiesAddSubtractTime,
            this.mnuToolsTiesReprogramEBS,
            this.mnuToolsAutoLoadingApply,
            this.mnuToolsAutoloadingEdit,
            this.mnuToolsAutoloadingClear,
            this.mnuDimensionTool,
            this.barLayerCombo,
            this.barSubItem1,
            this.barButtonItem2,
            this.mnuFilePrintView,
            this.mnuViewGrid,
            this.mnuViewAxes,
            this.mnuViewZoomIn,
            this.mnuViewZoomOut,
            this.mnuViewUndoZoom,
            this.mnuViewPlanView,
            this.mnuViewResetOrientation,
            this.mnuISPaletteAddProduct,
            this.barPopupISPaletteSelect,
            this.barPopupISPaletteClear,
            this.mnuViewHoleAngle,
            this.mnuViewHoleLabels,
            this.mnuViewHoleExplosives,
            this.mnuViewDeckSequence,
            this.mnuViewExplosivesPerDeck,
            this.barProgressBar,
            this.mnuViewHoleCollar,
            this.mnuViewHoleBearing,
            this.mnuViewHoleElevation,
            this.mnuViewHoleChargeTrack,
            this.mnuToolsEBSOptions,
            this.mnuViewHoleLegend,
            this.mnuViewTieLegend,
            this.mnuToolsEBSAdjustIntervals,
            this.mnuReverseDrawOrder,
            this.mnuTextBigger,
            this.mnuTextSmaller,
            this.mnuToolsGeneralFunctions,
            this.mnuToolsGeneralExpandPolygon,
            this.mnuToolsGeneralMoveCopyEntities,
            this.mnuEditSelectInvert,
            this.barButtonItem3,
            this.mnuEditGradeLineObject,
            this.mnuViewSnapToGrid,
            this.mnuViewGridButton,
            this.mnuStatusGridSpacing,
            this.mnuStatusGridLabel,
            this.mnuCalculationsCutMetrics,
            this.mnuCalculations,
            this.mnuToolsHolesDrillAlignedWithLine,
            this.mnuViewHoleTypes9,
            this.mnuViewHoleTypes10,
            this.mnuToolsEdevTool,
            this.mnuToolsCutVoidCalculator,
            this.mnuEditHoleTypes,
            this.mnuHelpHelp});
            this.barManager1.MainMenu = this.barMainMenu;
            this.barManager1.MaxItemId = 455;
            this.barManager1.OptionsLayout.LayoutVersion = "3";
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemProgressBar2,
            this.repositoryItemComboLayers,
            this.repositoryItemSpinEdit1,
            this.repositoryItemProgressBar3,
            this.repositoryItemComboVibCurrentSite,
            this.repositoryItemProgressBar4,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemComboVibrationSites,
            this.repositoryItemComboHorizons,
            this.repositoryItemSpinEdit4});
            this.barManager1.ShowFullMenus = true;
            this.barManager1.ShowFullMenusAfterDelay = false;
            this.barManager1.StatusBar = this.barStatus;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            this.barManager1.LayoutUpgrade += new DevExpress.Utils.LayoutUpgradeEventHandler(this.barManager1_LayoutUpgrade);
            // 
            // barStandardButtons
            // 
            this.barStandardButtons.BarName = "barStandardButtons";
            this.barStandardButtons.DockCol = 0;
            this.barStandardButtons.DockRow = 1;
            this.barStandardButtons.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barStandardButtons.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintReports, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrintView),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCut, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditPaste)});
            this.barStandardButtons.OptionsBar.AllowQuickCustomization = false;
            this.barStandardButtons.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barStandardButtons, "barStandardButtons");
            // 
            // mnuFileNew
            // 
            resources.ApplyResources(this.mnuFileNew, "mnuFileNew");
            this.mnuFileNew.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFileNew.Id = 5;
            this.mnuFileNew.ImageOptions.DisabledImageIndex = 5;
            this.mnuFileNew.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileNew.ImageOptions.ImageIndex")));
            this.mnuFileNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.mnuFileNew.Name = "mnuFileNew";
            this.mnuFileNew.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuFileNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileNew_ItemClick);
            // 
            // mnuFileOpen
            // 
            resources.ApplyResources(this.mnuFileOpen, "mnuFileOpen");
            this.mnuFileOpen.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFileOpen.Id = 9;
            this.mnuFileOpen.ImageOptions.DisabledImageIndex = 54;
            this.mnuFileOpen.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileOpen.ImageOptions.ImageIndex")));
            this.mnuFileOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O);
            this.mnuFileOpen.Name = "mnuFileOpen";
            this.mnuFileOpen.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuFileOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileOpen_ItemClick);
            // 
            // mnuFileSave
            // 
            resources.ApplyResources(this.mnuFileSave, "mnuFileSave");
            this.mnuFileSave.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFileSave.Enabled = false;
            this.mnuFileSave.Id = 10;
            this.mnuFileSave.ImageOptions.DisabledImageIndex = 6;
            this.mnuFileSave.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileSave.ImageOptions.ImageIndex")));
            this.mnuFileSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.mnuFileSave.Name = "mnuFileSave";
            this.mnuFileSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileSave_ItemClick);
            // 
            // mnuPrintReports
            // 
            resources.ApplyResources(this.mnuPrintReports, "mnuPrintReports");
            this.mnuPrintReports.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuPrintReports.Enabled = false;
            this.mnuPrintReports.Id = 147;
            this.mnuPrintReports.ImageOptions.DisabledImageIndex = 153;
            this.mnuPrintReports.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrintReports.ImageOptions.ImageIndex")));
            this.mnuPrintReports.Name = "mnuPrintReports";
            // 
            // mnuFilePrintView
            // 
            resources.ApplyResources(this.mnuFilePrintView, "mnuFilePrintView");
            this.mnuFilePrintView.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFilePrintView.Enabled = false;
            this.mnuFilePrintView.Id = 298;
            this.mnuFilePrintView.ImageOptions.DisabledImageIndex = 150;
            this.mnuFilePrintView.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFilePrintView.ImageOptions.ImageIndex")));
            this.mnuFilePrintView.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
            this.mnuFilePrintView.Name = "mnuFilePrintView";
            // 
            // mnuEditDelete
            // 
            resources.ApplyResources(this.mnuEditDelete, "mnuEditDelete");
            this.mnuEditDelete.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditDelete.Enabled = false;
            this.mnuEditDelete.Id = 170;
            this.mnuEditDelete.ImageOptions.DisabledImageIndex = 32;
            this.mnuEditDelete.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditDelete.ImageOptions.ImageIndex")));
            this.mnuEditDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Delete);
            this.mnuEditDelete.Name = "mnuEditDelete";
            this.mnuEditDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditDelete_ItemClick);
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.mnuEditUndo, "mnuEditUndo");
            this.mnuEditUndo.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditUndo.DropDownControl = this.popupMenuUndoMenu;
            this.mnuEditUndo.Enabled = false;
            this.mnuEditUndo.Id = 45;
            this.mnuEditUndo.ImageOptions.DisabledImageIndex = 17;
            this.mnuEditUndo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditUndo.ImageOptions.ImageIndex")));
            this.mnuEditUndo.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditUndo_ItemClick);
            // 
            // popupMenuUndoMenu
            // 
            this.popupMenuUndoMenu.Manager = this.barManager1;
            this.popupMenuUndoMenu.Name = "popupMenuUndoMenu";
            this.popupMenuUndoMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenuUndoMenu_BeforePopup);
            // 
            // mnuEditRedo
            // 
            resources.ApplyResources(this.mnuEditRedo, "mnuEditRedo");
            this.mnuEditRedo.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditRedo.Enabled = false;
            this.mnuEditRedo.Id = 46;
            this.mnuEditRedo.ImageOptions.DisabledImageIndex = 58;
            this.mnuEditRedo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditRedo.ImageOptions.ImageIndex")));
            this.mnuEditRedo.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y);
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditRedo_ItemClick);
            // 
            // mnuEditCut
            // 
            resources.ApplyResources(this.mnuEditCut, "mnuEditCut");
            this.mnuEditCut.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditCut.Enabled = false;
            this.mnuEditCut.Id = 19;
            this.mnuEditCut.ImageOptions.DisabledImageIndex = 26;
            this.mnuEditCut.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditCut.ImageOptions.ImageIndex")));
            this.mnuEditCut.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X);
            this.mnuEditCut.Name = "mnuEditCut";
            this.mnuEditCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditCut_ItemClick);
            // 
            // mnuEditCopy
            // 
            resources.ApplyResources(this.mnuEditCopy, "mnuEditCopy");
            this.mnuEditCopy.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditCopy.Enabled = false;
            this.mnuEditCopy.Id = 20;
            this.mnuEditCopy.ImageOptions.DisabledImageIndex = 52;
            this.mnuEditCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditCopy.ImageOptions.ImageIndex")));
            this.mnuEditCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditCopy_ItemClick);
            // 
            // mnuEditPaste
            // 
            resources.ApplyResources(this.mnuEditPaste, "mnuEditPaste");
            this.mnuEditPaste.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditPaste.Enabled = false;
            this.mnuEditPaste.Id = 21;
            this.mnuEditPaste.ImageOptions.DisabledImageIndex = 38;
            this.mnuEditPaste.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditPaste.ImageOptions.ImageIndex")));
            this.mnuEditPaste.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V);
            this.mnuEditPaste.Name = "mnuEditPaste";
            this.mnuEditPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditPaste_ItemClick);
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.FloatLocation = new System.Drawing.Point(136, 193);
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuView),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculations),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTools)});
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barMainMenu, "barMainMenu");
            // 
            // mnuFile
            // 
            resources.ApplyResources(this.mnuFile, "mnuFile");
            this.mnuFile.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFile.Id = 8;
            this.mnuFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileClose),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintSub, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileRecentFiles, true)});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.GetItemData += new System.EventHandler(this.mnuFile_GetItemData);
            this.mnuFile.Popup += new System.EventHandler(this.mnuFile_Popup);
            // 
            // mnuFileSaveAs
            // 
            resources.ApplyResources(this.mnuFileSaveAs, "mnuFileSaveAs");
            this.mnuFileSaveAs.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFileSaveAs.Id = 11;
            this.mnuFileSaveAs.Name = "mnuFileSaveAs";
            this.mnuFileSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileSaveAs_ItemClick);
            // 
            // mnuFileClose
            // 
            resources.ApplyResources(this.mnuFileClose, "mnuFileClose");
            this.mnuFileClose.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFileClose.Id = 12;
            this.mnuFileClose.Name = "mnuFileClose";
            this.mnuFileClose.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuFileClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileClose_ItemClick);
            // 
            // mnuPrintSub
            // 
            resources.ApplyResources(this.mnuPrintSub, "mnuPrintSub");
            this.mnuPrintSub.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuPrintSub.Id = 146;
            this.mnuPrintSub.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrintReports),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrintView)});
            this.mnuPrintSub.Name = "mnuPrintSub";
            // 
            // mnuFileExit
            // 
            resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
            this.mnuFileExit.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFileExit.Id = 16;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExit_ItemClick);
            // 
            // mnuFileRecentFiles
            // 
            resources.ApplyResources(this.mnuFileRecentFiles, "mnuFileRecentFiles");
            this.mnuFileRecentFiles.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFileRecentFiles.Id = 47;
            this.mnuFileRecentFiles.Name = "mnuFileRecentFiles";
            this.mnuFileRecentFiles.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.mnuFileRecentFiles_ListItemClick);
            // 
            // mnuEdit
            // 
            resources.ApplyResources(this.mnuEdit, "mnuEdit");
            this.mnuEdit.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEdit.Id = 22;
            this.mnuEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCut, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCopyImage),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelect, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditProperties, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditGradeLineObject)});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Popup += new System.EventHandler(this.mnuEdit_Popup);
            // 
            // mnuEditCopyImage
            // 
            resources.ApplyResources(this.mnuEditCopyImage, "mnuEditCopyImage");
            this.mnuEditCopyImage.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditCopyImage.Id = 157;
            this.mnuEditCopyImage.Name = "mnuEditCopyImage";
            this.mnuEditCopyImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditCopyImage_ItemClick);
            // 
            // mnuEditSelect
            // 
            resources.ApplyResources(this.mnuEditSelect, "mnuEditSelect");
            this.mnuEditSelect.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditSelect.Id = 163;
            this.mnuEditSelect.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectNone),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectLike),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectExactly),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectInvert)});
            this.mnuEditSelect.Name = "mnuEditSelect";
            // 
            // mnuEditSelectAll
            // 
            resources.ApplyResources(this.mnuEditSelectAll, "mnuEditSelectAll");
            this.mnuEditSelectAll.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditSelectAll.Id = 164;
            this.mnuEditSelectAll.Name = "mnuEditSelectAll";
            this.mnuEditSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectAll_ItemClick);
            // 
            // mnuEditSelectNone
            // 
            resources.ApplyResources(this.mnuEditSelectNone, "mnuEditSelectNone");
            this.mnuEditSelectNone.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditSelectNone.Id = 165;
            this.mnuEditSelectNone.Name = "mnuEditSelectNone";
            this.mnuEditSelectNone.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectNone_ItemClick);
            // 
            // mnuEditSelectLike
            // 
            resources.ApplyResources(this.mnuEditSelectLike, "mnuEditSelectLike");
            this.mnuEditSelectLike.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditSelectLike.Id = 166;
            this.mnuEditSelectLike.Name = "mnuEditSelectLike";
            this.mnuEditSelectLike.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectLike_ItemClick);
            // 
            // mnuEditSelectExactly
            // 
            resources.ApplyResources(this.mnuEditSelectExactly, "mnuEditSelectExactly");
            this.mnuEditSelectExactly.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditSelectExactly.Id = 167;
            this.mnuEditSelectExactly.Name = "mnuEditSelectExactly";
            this.mnuEditSelectExactly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectExactly_ItemClick);
            // 
            // mnuEditSelectInvert
            // 
            resources.ApplyResources(this.mnuEditSelectInvert, "mnuEditSelectInvert");
            this.mnuEditSelectInvert.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditSelectInvert.Id = 428;
            this.mnuEditSelectInvert.Name = "mnuEditSelectInvert";
            this.mnuEditSelectInvert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditSelectInvert_ItemClick);
            // 
            // mnuEditEdit
            // 
            resources.ApplyResources(this.mnuEditEdit, "mnuEditEdit");
            this.mnuEditEdit.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditEdit.Id = 169;
            this.mnuEditEdit.ImageOptions.DisabledImageIndex = 218;
            this.mnuEditEdit.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditEdit.ImageOptions.ImageIndex")));
            this.mnuEditEdit.Name = "mnuEditEdit";
            this.mnuEditEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditEdit_ItemClick);
            // 
            // mnuEditProperties
            // 
            resources.ApplyResources(this.mnuEditProperties, "mnuEditProperties");
            this.mnuEditProperties.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditProperties.Id = 151;
            this.mnuEditProperties.ImageOptions.DisabledImageIndex = 252;
            this.mnuEditProperties.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditProperties.ImageOptions.ImageIndex")));
            this.mnuEditProperties.Name = "mnuEditProperties";
            this.mnuEditProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditProperties_ItemClick);
            // 
            // mnuEditGradeLineObject
            // 
            resources.ApplyResources(this.mnuEditGradeLineObject, "mnuEditGradeLineObject");
            this.mnuEditGradeLineObject.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditGradeLineObject.Id = 439;
            this.mnuEditGradeLineObject.Name = "mnuEditGradeLineObject";
            this.mnuEditGradeLineObject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditGradeLineObject_ItemClick);
            // 
            // mnuView
            // 
            resources.ApplyResources(this.mnuView, "mnuView");
            this.mnuView.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuView.Id = 23;
            this.mnuView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewCollarsOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuReverseDrawOrder),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewLayerManager, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewVisibilityManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewGrid, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewAxes),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleLegend),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewTieLegend)});
            this.mnuView.Name = "mnuView";
            this.mnuView.Popup += new System.EventHandler(this.mnuView_Popup);
            // 
            // mnuViewAll
            // 
            resources.ApplyResources(this.mnuViewAll, "mnuViewAll");
            this.mnuViewAll.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewAll.Id = 177;
            this.mnuViewAll.Name = "mnuViewAll";
            this.mnuViewAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewAll_ItemClick);
            // 
            // mnuViewCollarsOnly
            // 
            resources.ApplyResources(this.mnuViewCollarsOnly, "mnuViewCollarsOnly");
            this.mnuViewCollarsOnly.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewCollarsOnly.Id = 178;
            this.mnuViewCollarsOnly.Name = "mnuViewCollarsOnly";
            this.mnuViewCollarsOnly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewCollarsOnly_ItemClick);
            // 
            // mnuReverseDrawOrder
            // 
            resources.ApplyResources(this.mnuReverseDrawOrder, "mnuReverseDrawOrder");
            this.mnuReverseDrawOrder.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuReverseDrawOrder.Id = 417;
            this.mnuReverseDrawOrder.Name = "mnuReverseDrawOrder";
            this.mnuReverseDrawOrder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuReverseDrawOrder_ItemClick);
            // 
            // mnuViewLayerManager
            // 
            resources.ApplyResources(this.mnuViewLayerManager, "mnuViewLayerManager");
            this.mnuViewLayerManager.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewLayerManager.Id = 57;
            this.mnuViewLayerManager.ImageOptions.DisabledImageIndex = 9;
            this.mnuViewLayerManager.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewLayerManager.ImageOptions.ImageIndex")));
            this.mnuViewLayerManager.Name = "mnuViewLayerManager";
            this.mnuViewLayerManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewLayerManager_ItemClick);
            // 
            // mnuViewVisibilityManager
            // 
            resources.ApplyResources(this.mnuViewVisibilityManager, "mnuViewVisibilityManager");
            this.mnuViewVisibilityManager.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewVisibilityManager.Id = 181;
            this.mnuViewVisibilityManager.ImageOptions.DisabledImageIndex = 241;
            this.mnuViewVisibilityManager.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewVisibilityManager.ImageOptions.ImageIndex")));
            this.mnuViewVisibilityManager.Name = "mnuViewVisibilityManager";
            this.mnuViewVisibilityManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewVisibilityManager_ItemClick);
            // 
            // mnuViewHoleTypes
            // 
            resources.ApplyResources(this.mnuViewHoleTypes, "mnuViewHoleTypes");
            this.mnuViewHoleTypes.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes.Id = 182;
            this.mnuViewHoleTypes.ImageOptions.DisabledImageIndex = 188;
            this.mnuViewHoleTypes.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewHoleTypes.ImageOptions.ImageIndex")));
            this.mnuViewHoleTypes.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypesDummyHoles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes1),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes2),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes3),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes4),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes5),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes6),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes7),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes8),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes10),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypes9),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleTypesAll)});
            this.mnuViewHoleTypes.Name = "mnuViewHoleTypes";
            this.mnuViewHoleTypes.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuViewHoleTypes.Popup += new System.EventHandler(this.mnuViewHoleTypes_Popup);
            // 
            // mnuViewHoleTypesDummyHoles
            // 
            resources.ApplyResources(this.mnuViewHoleTypesDummyHoles, "mnuViewHoleTypesDummyHoles");
            this.mnuViewHoleTypesDummyHoles.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypesDummyHoles.Id = 228;
            this.mnuViewHoleTypesDummyHoles.Name = "mnuViewHoleTypesDummyHoles";
            // 
            // mnuViewHoleTypes1
            // 
            resources.ApplyResources(this.mnuViewHoleTypes1, "mnuViewHoleTypes1");
            this.mnuViewHoleTypes1.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes1.Id = 229;
            this.mnuViewHoleTypes1.Name = "mnuViewHoleTypes1";
            // 
            // mnuViewHoleTypes2
            // 
            resources.ApplyResources(this.mnuViewHoleTypes2, "mnuViewHoleTypes2");
            this.mnuViewHoleTypes2.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes2.Id = 231;
            this.mnuViewHoleTypes2.Name = "mnuViewHoleTypes2";
            // 
            // mnuViewHoleTypes3
            // 
            resources.ApplyResources(this.mnuViewHoleTypes3, "mnuViewHoleTypes3");
            this.mnuViewHoleTypes3.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes3.Id = 240;
            this.mnuViewHoleTypes3.Name = "mnuViewHoleTypes3";
            // 
            // mnuViewHoleTypes4
            // 
            resources.ApplyResources(this.mnuViewHoleTypes4, "mnuViewHoleTypes4");
            this.mnuViewHoleTypes4.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes4.Id = 241;
            this.mnuViewHoleTypes4.Name = "mnuViewHoleTypes4";
            // 
            // mnuViewHoleTypes5
            // 
            resources.ApplyResources(this.mnuViewHoleTypes5, "mnuViewHoleTypes5");
            this.mnuViewHoleTypes5.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes5.Id = 242;
            this.mnuViewHoleTypes5.Name = "mnuViewHoleTypes5";
            // 
            // mnuViewHoleTypes6
            // 
            resources.ApplyResources(this.mnuViewHoleTypes6, "mnuViewHoleTypes6");
            this.mnuViewHoleTypes6.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes6.Id = 243;
            this.mnuViewHoleTypes6.Name = "mnuViewHoleTypes6";
            // 
            // mnuViewHoleTypes7
            // 
            resources.ApplyResources(this.mnuViewHoleTypes7, "mnuViewHoleTypes7");
            this.mnuViewHoleTypes7.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes7.Id = 244;
            this.mnuViewHoleTypes7.Name = "mnuViewHoleTypes7";
            // 
            // mnuViewHoleTypes8
            // 
            resources.ApplyResources(this.mnuViewHoleTypes8, "mnuViewHoleTypes8");
            this.mnuViewHoleTypes8.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes8.Id = 245;
            this.mnuViewHoleTypes8.Name = "mnuViewHoleTypes8";
            // 
            // mnuViewHoleTypes10
            // 
            resources.ApplyResources(this.mnuViewHoleTypes10, "mnuViewHoleTypes10");
            this.mnuViewHoleTypes10.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes10.Id = 450;
            this.mnuViewHoleTypes10.Name = "mnuViewHoleTypes10";
            // 
            // mnuViewHoleTypes9
            // 
            resources.ApplyResources(this.mnuViewHoleTypes9, "mnuViewHoleTypes9");
            this.mnuViewHoleTypes9.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypes9.Id = 449;
            this.mnuViewHoleTypes9.Name = "mnuViewHoleTypes9";
            // 
            // mnuViewHoleTypesAll
            // 
            resources.ApplyResources(this.mnuViewHoleTypesAll, "mnuViewHoleTypesAll");
            this.mnuViewHoleTypesAll.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTypesAll.Id = 230;
            this.mnuViewHoleTypesAll.Name = "mnuViewHoleTypesAll";
            this.mnuViewHoleTypesAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewHoleTypesAll_ItemClick);
            // 
            // mnuViewGrid
            // 
            this.mnuViewGrid.AllowAllUp = true;
            resources.ApplyResources(this.mnuViewGrid, "mnuViewGrid");
            this.mnuViewGrid.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewGrid.Id = 300;
            this.mnuViewGrid.ImageOptions.DisabledImageIndex = 217;
            this.mnuViewGrid.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewGrid.ImageOptions.ImageIndex")));
            this.mnuViewGrid.Name = "mnuViewGrid";
            this.mnuViewGrid.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuViewAxes
            // 
            resources.ApplyResources(this.mnuViewAxes, "mnuViewAxes");
            this.mnuViewAxes.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewAxes.Id = 301;
            this.mnuViewAxes.ImageOptions.DisabledImageIndex = 236;
            this.mnuViewAxes.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewAxes.ImageOptions.ImageIndex")));
            this.mnuViewAxes.Name = "mnuViewAxes";
            this.mnuViewAxes.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuViewHoleLegend
            // 
            resources.ApplyResources(this.mnuViewHoleLegend, "mnuViewHoleLegend");
            this.mnuViewHoleLegend.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleLegend.Id = 385;
            this.mnuViewHoleLegend.Name = "mnuViewHoleLegend";
            this.mnuViewHoleLegend.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuViewTieLegend
            // 
            resources.ApplyResources(this.mnuViewTieLegend, "mnuViewTieLegend");
            this.mnuViewTieLegend.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewTieLegend.Id = 386;
            this.mnuViewTieLegend.Name = "mnuViewTieLegend";
            this.mnuViewTieLegend.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuCalculations
            // 
            resources.ApplyResources(this.mnuCalculations, "mnuCalculations");
            this.mnuCalculations.CategoryGuid = new System.Guid("d0117753-d39e-41f7-8ec9-c3833a79d31f");
            this.mnuCalculations.Id = 447;
            this.mnuCalculations.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsCutMetrics)});
            this.mnuCalculations.Name = "mnuCalculations";
            // 
            // mnuCalculationsCutMetrics
            // 
            resources.ApplyResources(this.mnuCalculationsCutMetrics, "mnuCalculationsCutMetrics");
            this.mnuCalculationsCutMetrics.CategoryGuid = new System.Guid("d0117753-d39e-41f7-8ec9-c3833a79d31f");
            this.mnuCalculationsCutMetrics.Id = 446;
            this.mnuCalculationsCutMetrics.Name = "mnuCalculationsCutMetrics";
            this.mnuCalculationsCutMetrics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsCutMetrics_ItemClick);
            // 
            // mnuTools
            // 
            resources.ApplyResources(this.mnuTools, "mnuTools");
            this.mnuTools.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuTools.Id = 36;
            this.mnuTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoLoading, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEBS),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsHoles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralFunctions)});
            this.mnuTools.Name = "mnuTools";
            // 
            // mnuToolsAutoLoading
            // 
            resources.ApplyResources(this.mnuToolsAutoLoading, "mnuToolsAutoLoading");
            this.mnuToolsAutoLoading.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsAutoLoading.Id = 223;
            this.mnuToolsAutoLoading.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoLoadingApply),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoloadingEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoloadingClear)});
            this.mnuToolsAutoLoading.Name = "mnuToolsAutoLoading";
            // 
            // mnuToolsAutoLoadingApply
            // 
            resources.ApplyResources(this.mnuToolsAutoLoadingApply, "mnuToolsAutoLoadingApply");
            this.mnuToolsAutoLoadingApply.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsAutoLoadingApply.Id = 291;
            this.mnuToolsAutoLoadingApply.Name = "mnuToolsAutoLoadingApply";
            this.mnuToolsAutoLoadingApply.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsAutoLoadingApply_ItemClick);
            // 
            // mnuToolsAutoloadingEdit
            // 
            resources.ApplyResources(this.mnuToolsAutoloadingEdit, "mnuToolsAutoloadingEdit");
            this.mnuToolsAutoloadingEdit.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsAutoloadingEdit.Id = 292;
            this.mnuToolsAutoloadingEdit.ImageOptions.DisabledImageIndex = 157;
            this.mnuToolsAutoloadingEdit.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsAutoloadingEdit.ImageOptions.ImageIndex")));
            this.mnuToolsAutoloadingEdit.Name = "mnuToolsAutoloadingEdit";
            this.mnuToolsAutoloadingEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsAutoloadingEdit_ItemClick);
            // 
            // mnuToolsAutoloadingClear
            // 
            resources.ApplyResources(this.mnuToolsAutoloadingClear, "mnuToolsAutoloadingClear");
            this.mnuToolsAutoloadingClear.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsAutoloadingClear.Id = 293;
            this.mnuToolsAutoloadingClear.Name = "mnuToolsAutoloadingClear";
            this.mnuToolsAutoloadingClear.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuToolsAutoloadingClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsAutoloadingClear_ItemClick);
            // 
            // mnuToolsEBS
            // 
            resources.ApplyResources(this.mnuToolsEBS, "mnuToolsEBS");
            this.mnuToolsEBS.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsEBS.Id = 222;
            this.mnuToolsEBS.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsTiesAddSubtractTime),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEBSAdjustIntervals),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsTiesConvertPyroToEBS),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEBSDeprogramEBS),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsTiesDeprogramManuallySetHoles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsTiesReprogramEBS),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEBSOptions, true)});
            this.mnuToolsEBS.Name = "mnuToolsEBS";
            // 
            // mnuToolsTiesAddSubtractTime
            // 
            resources.ApplyResources(this.mnuToolsTiesAddSubtractTime, "mnuToolsTiesAddSubtractTime");
            this.mnuToolsTiesAddSubtractTime.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsTiesAddSubtractTime.Id = 287;
            this.mnuToolsTiesAddSubtractTime.Name = "mnuToolsTiesAddSubtractTime";
            this.mnuToolsTiesAddSubtractTime.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesAddSubtractTime_ItemClick);
            // 
            // mnuToolsEBSAdjustIntervals
            // 
            resources.ApplyResources(this.mnuToolsEBSAdjustIntervals, "mnuToolsEBSAdjustIntervals");
            this.mnuToolsEBSAdjustIntervals.Id = 387;
            this.mnuToolsEBSAdjustIntervals.Name = "mnuToolsEBSAdjustIntervals";
            this.mnuToolsEBSAdjustIntervals.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSAdjustIntervals_ItemClick);
            // 
            // mnuToolsTiesConvertPyroToEBS
            // 
            resources.ApplyResources(this.mnuToolsTiesConvertPyroToEBS, "mnuToolsTiesConvertPyroToEBS");
            this.mnuToolsTiesConvertPyroToEBS.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsTiesConvertPyroToEBS.Id = 286;
            this.mnuToolsTiesConvertPyroToEBS.Name = "mnuToolsTiesConvertPyroToEBS";
            this.mnuToolsTiesConvertPyroToEBS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesConvertPyroToEBS_ItemClick);
            // 
            // mnuToolsEBSDeprogramEBS
            // 
            resources.ApplyResources(this.mnuToolsEBSDeprogramEBS, "mnuToolsEBSDeprogramEBS");
            this.mnuToolsEBSDeprogramEBS.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsEBSDeprogramEBS.Id = 284;
            this.mnuToolsEBSDeprogramEBS.Name = "mnuToolsEBSDeprogramEBS";
            this.mnuToolsEBSDeprogramEBS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSDeprogramEBS_ItemClick);
            // 
            // mnuToolsTiesDeprogramManuallySetHoles
            // 
            resources.ApplyResources(this.mnuToolsTiesDeprogramManuallySetHoles, "mnuToolsTiesDeprogramManuallySetHoles");
            this.mnuToolsTiesDeprogramManuallySetHoles.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsTiesDeprogramManuallySetHoles.Id = 285;
            this.mnuToolsTiesDeprogramManuallySetHoles.Name = "mnuToolsTiesDeprogramManuallySetHoles";
            this.mnuToolsTiesDeprogramManuallySetHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesDeprogramManuallySetHoles_ItemClick);
            // 
            // mnuToolsTiesReprogramEBS
            // 
            resources.ApplyResources(this.mnuToolsTiesReprogramEBS, "mnuToolsTiesReprogramEBS");
            this.mnuToolsTiesReprogramEBS.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsTiesReprogramEBS.Id = 288;
            this.mnuToolsTiesReprogramEBS.Name = "mnuToolsTiesReprogramEBS";
            this.mnuToolsTiesReprogramEBS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTiesReprogramEBS_ItemClick);
            // 
            // mnuToolsEBSOptions
            // 
            resources.ApplyResources(this.mnuToolsEBSOptions, "mnuToolsEBSOptions");
            this.mnuToolsEBSOptions.Id = 380;
            this.mnuToolsEBSOptions.Name = "mnuToolsEBSOptions";
            this.mnuToolsEBSOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEBSOptions_ItemClick);
            // 
            // mnuToolsHoles
            // 
            resources.ApplyResources(this.mnuToolsHoles, "mnuToolsHoles");
            this.mnuToolsHoles.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsHoles.Id = 219;
            this.mnuToolsHoles.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsHolesAddAtPoints),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsHolesAddAlongPolyline),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsHolesDrillAlignedWithLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsHolesEmpty),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsHolesEditLoading)});
            this.mnuToolsHoles.Name = "mnuToolsHoles";
            // 
            // mnuToolsHolesAddAtPoints
            // 
            resources.ApplyResources(this.mnuToolsHolesAddAtPoints, "mnuToolsHolesAddAtPoints");
            this.mnuToolsHolesAddAtPoints.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsHolesAddAtPoints.Id = 257;
            this.mnuToolsHolesAddAtPoints.Name = "mnuToolsHolesAddAtPoints";
            this.mnuToolsHolesAddAtPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesAddAtPoints_ItemClick);
            // 
            // mnuToolsHolesAddAlongPolyline
            // 
            resources.ApplyResources(this.mnuToolsHolesAddAlongPolyline, "mnuToolsHolesAddAlongPolyline");
            this.mnuToolsHolesAddAlongPolyline.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsHolesAddAlongPolyline.Id = 258;
            this.mnuToolsHolesAddAlongPolyline.Name = "mnuToolsHolesAddAlongPolyline";
            this.mnuToolsHolesAddAlongPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesAddOnlyPolyline_ItemClick);
            // 
            // mnuToolsHolesDrillAlignedWithLine
            // 
            resources.ApplyResources(this.mnuToolsHolesDrillAlignedWithLine, "mnuToolsHolesDrillAlignedWithLine");
            this.mnuToolsHolesDrillAlignedWithLine.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsHolesDrillAlignedWithLine.Id = 448;
            this.mnuToolsHolesDrillAlignedWithLine.Name = "mnuToolsHolesDrillAlignedWithLine";
            this.mnuToolsHolesDrillAlignedWithLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesDrillAlignedWithLine_ItemClick);
            // 
            // mnuToolsHolesEmpty
            // 
            resources.ApplyResources(this.mnuToolsHolesEmpty, "mnuToolsHolesEmpty");
            this.mnuToolsHolesEmpty.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsHolesEmpty.Id = 260;
            this.mnuToolsHolesEmpty.Name = "mnuToolsHolesEmpty";
            this.mnuToolsHolesEmpty.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesEmpty_ItemClick);
            // 
            // mnuToolsHolesEditLoading
            // 
            resources.ApplyResources(this.mnuToolsHolesEditLoading, "mnuToolsHolesEditLoading");
            this.mnuToolsHolesEditLoading.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsHolesEditLoading.Id = 261;
            this.mnuToolsHolesEditLoading.Name = "mnuToolsHolesEditLoading";
            this.mnuToolsHolesEditLoading.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsHolesEditLoading_ItemClick);
            // 
            // mnuToolsGeneralFunctions
            // 
            resources.ApplyResources(this.mnuToolsGeneralFunctions, "mnuToolsGeneralFunctions");
            this.mnuToolsGeneralFunctions.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsGeneralFunctions.Id = 425;
            this.mnuToolsGeneralFunctions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralExpandPolygon),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralMoveCopyEntities)});
            this.mnuToolsGeneralFunctions.Name = "mnuToolsGeneralFunctions";
            // 
            // mnuToolsGeneralExpandPolygon
            // 
            resources.ApplyResources(this.mnuToolsGeneralExpandPolygon, "mnuToolsGeneralExpandPolygon");
            this.mnuToolsGeneralExpandPolygon.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsGeneralExpandPolygon.Id = 426;
            this.mnuToolsGeneralExpandPolygon.Name = "mnuToolsGeneralExpandPolygon";
            this.mnuToolsGeneralExpandPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralExpandPolygon_ItemClick);
            // 
            // mnuToolsGeneralMoveCopyEntities
            // 
            resources.ApplyResources(this.mnuToolsGeneralMoveCopyEntities, "mnuToolsGeneralMoveCopyEntities");
            this.mnuToolsGeneralMoveCopyEntities.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsGeneralMoveCopyEntities.Id = 427;
            this.mnuToolsGeneralMoveCopyEntities.Name = "mnuToolsGeneralMoveCopyEntities";
            this.mnuToolsGeneralMoveCopyEntities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralMoveCopyEntities_ItemClick);
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemModified),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLocationLabel),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barLayerCombo, " ", false, true, true, 150),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusGridLabel),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusGridSpacing),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatusLabel)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            // 
            // barStaticItemModified
            // 
            this.barStaticItemModified.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            resources.ApplyResources(this.barStaticItemModified, "barStaticItemModified");
            this.barStaticItemModified.CategoryGuid = new System.Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
            this.barStaticItemModified.Id = 0;
            this.barStaticItemModified.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barStaticItemModified.ItemAppearance.Normal.Font")));
            this.barStaticItemModified.ItemAppearance.Normal.Options.UseFont = true;
            this.barStaticItemModified.Name = "barStaticItemModified";
            this.barStaticItemModified.TextAlignment = System.Drawing.StringAlignment.Center;
            this.barStaticItemModified.Width = 50;
            // 
            // barLocationLabel
            // 
            this.barLocationLabel.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            resources.ApplyResources(this.barLocationLabel, "barLocationLabel");
            this.barLocationLabel.CategoryGuid = new System.Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
            this.barLocationLabel.Id = 1;
            this.barLocationLabel.Name = "barLocationLabel";
            this.barLocationLabel.TextAlignment = System.Drawing.StringAlignment.Center;
            this.barLocationLabel.Width = 200;
            // 
            // barLayerCombo
            // 
            resources.ApplyResources(this.barLayerCombo, "barLayerCombo");
            this.barLayerCombo.CategoryGuid = new System.Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
            this.barLayerCombo.Edit = this.repositoryItemComboLayers;
            this.barLayerCombo.Id = 295;
            this.barLayerCombo.Name = "barLayerCombo";
            this.barLayerCombo.EditValueChanged += new System.EventHandler(this.barLayerCombo_EditValueChanged);
            // 
            // repositoryItemComboLayers
            // 
            resources.ApplyResources(this.repositoryItemComboLayers, "repositoryItemComboLayers");
            this.repositoryItemComboLayers.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboLayers.Buttons"))))});
            this.repositoryItemComboLayers.Name = "repositoryItemComboLayers";
            this.repositoryItemComboLayers.Sorted = true;
            this.repositoryItemComboLayers.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // mnuStatusGridLabel
            // 
            this.mnuStatusGridLabel.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.mnuStatusGridLabel, "mnuStatusGridLabel");
            this.mnuStatusGridLabel.CategoryGuid = new System.Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
            this.mnuStatusGridLabel.Id = 443;
            this.mnuStatusGridLabel.Name = "mnuStatusGridLabel";
            // 
            // mnuStatusGridSpacing
            // 
            resources.ApplyResources(this.mnuStatusGridSpacing, "mnuStatusGridSpacing");
            this.mnuStatusGridSpacing.CategoryGuid = new System.Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
            this.mnuStatusGridSpacing.Edit = this.repositoryItemSpinEdit4;
            this.mnuStatusGridSpacing.Id = 442;
            this.mnuStatusGridSpacing.Name = "mnuStatusGridSpacing";
            // 
            // repositoryItemSpinEdit4
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
            this.repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit4.DisplayFormat.FormatString = "f1";
            this.repositoryItemSpinEdit4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit4.EditFormat.FormatString = "f1";
            this.repositoryItemSpinEdit4.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit4.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.repositoryItemSpinEdit4.Mask.EditMask = resources.GetString("repositoryItemSpinEdit4.Mask.EditMask");
            this.repositoryItemSpinEdit4.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.repositoryItemSpinEdit4.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            this.repositoryItemSpinEdit4.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit4_EditValueChanged);
            // 
            // barStatusLabel
            // 
            this.barStatusLabel.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            resources.ApplyResources(this.barStatusLabel, "barStatusLabel");
            this.barStatusLabel.CategoryGuid = new System.Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
            this.barStatusLabel.Id = 3;
            this.barStatusLabel.Name = "barStatusLabel";
            this.barStatusLabel.Width = 32;
            // 
            // barViewTools
            // 
            this.barViewTools.BarName = "barViewTools";
            this.barViewTools.DockCol = 1;
            this.barViewTools.DockRow = 1;
            this.barViewTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barViewTools.FloatLocation = new System.Drawing.Point(28, 273);
            this.barViewTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEVSelectTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRotateViewsTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuNorthTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewLayerManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewGridButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewSnapToGrid),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsCutVoidCalculator)});
            this.barViewTools.OptionsBar.AllowQuickCustomization = false;
            this.barViewTools.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barViewTools, "barViewTools");
            this.barViewTools.Visible = false;
            // 
            // mnuEVSelectTool
            // 
            this.mnuEVSelectTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEVSelectTool, "mnuEVSelectTool");
            this.mnuEVSelectTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuEVSelectTool.GroupIndex = 2;
            this.mnuEVSelectTool.Id = 89;
            this.mnuEVSelectTool.ImageOptions.DisabledImageIndex = 8;
            this.mnuEVSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEVSelectTool.ImageOptions.ImageIndex")));
            this.mnuEVSelectTool.Name = "mnuEVSelectTool";
            this.mnuEVSelectTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuZoomTool
            // 
            this.mnuZoomTool.AllowAllUp = true;
            this.mnuZoomTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuZoomTool.GroupIndex = 1;
            this.mnuZoomTool.Id = 91;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 16;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            this.mnuZoomTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuZoomInTool.Id = 92;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 34;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            this.mnuZoomInTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuZoomOutTool.Id = 93;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 36;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            this.mnuZoomOutTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuUndoZoomTool.Id = 94;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 22;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            this.mnuUndoZoomTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuRotateViewsTool
            // 
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
            this.mnuRotateViewsTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuRotateViewsTool.Id = 95;
            this.mnuRotateViewsTool.ImageOptions.DisabledImageIndex = 72;
            this.mnuRotateViewsTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuRotateViewsTool.ImageOptions.ImageIndex")));
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            this.mnuRotateViewsTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuPanTool.GroupIndex = 1;
            this.mnuPanTool.Id = 97;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 24;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            this.mnuPanTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuZoomAllTool.Id = 98;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 20;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnuNorthTool
            // 
            this.mnuNorthTool.AllowAllUp = true;
            this.mnuNorthTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuNorthTool, "mnuNorthTool");
            this.mnuNorthTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuNorthTool.GroupIndex = 1;
            this.mnuNorthTool.Id = 99;
            this.mnuNorthTool.ImageOptions.DisabledImageIndex = 40;
            this.mnuNorthTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuNorthTool.ImageOptions.ImageIndex")));
            this.mnuNorthTool.Name = "mnuNorthTool";
            this.mnuNorthTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnu3DRotateTool
            // 
            this.mnu3DRotateTool.AllowAllUp = true;
            this.mnu3DRotateTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnu3DRotateTool.GroupIndex = 1;
            this.mnu3DRotateTool.Id = 90;
            this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 42;
            this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            this.mnu3DRotateTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuViewGridButton
            // 
            this.mnuViewGridButton.AllowAllUp = true;
            this.mnuViewGridButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuViewGridButton, "mnuViewGridButton");
            this.mnuViewGridButton.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewGridButton.Id = 441;
            this.mnuViewGridButton.ImageOptions.DisabledImageIndex = 217;
            this.mnuViewGridButton.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewGridButton.ImageOptions.ImageIndex")));
            this.mnuViewGridButton.Name = "mnuViewGridButton";
            this.mnuViewGridButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewGridButton_ItemClick);
            // 
            // mnuViewSnapToGrid
            // 
            this.mnuViewSnapToGrid.AllowAllUp = true;
            this.mnuViewSnapToGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuViewSnapToGrid, "mnuViewSnapToGrid");
            this.mnuViewSnapToGrid.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewSnapToGrid.Id = 440;
            this.mnuViewSnapToGrid.ImageOptions.DisabledImageIndex = 269;
            this.mnuViewSnapToGrid.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewSnapToGrid.ImageOptions.ImageIndex")));
            this.mnuViewSnapToGrid.Name = "mnuViewSnapToGrid";
            this.mnuViewSnapToGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewSnapToGrid_ItemClick);
            // 
            // mnuTextBigger
            // 
            resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
            this.mnuTextBigger.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuTextBigger.Id = 421;
            this.mnuTextBigger.ImageOptions.DisabledImageIndex = 250;
            this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
            this.mnuTextBigger.Name = "mnuTextBigger";
            this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
            // 
            // mnuTextSmaller
            // 
            resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
            this.mnuTextSmaller.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuTextSmaller.Id = 422;
            this.mnuTextSmaller.ImageOptions.DisabledImageIndex = 251;
            this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
            this.mnuTextSmaller.Name = "mnuTextSmaller";
            this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
            // 
            // mnuToolsCutVoidCalculator
            // 
            resources.ApplyResources(this.mnuToolsCutVoidCalculator, "mnuToolsCutVoidCalculator");
            this.mnuToolsCutVoidCalculator.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuToolsCutVoidCalculator.Id = 452;
            this.mnuToolsCutVoidCalculator.ImageOptions.DisabledImageIndex = 271;
            this.mnuToolsCutVoidCalculator.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsCutVoidCalculator.ImageOptions.ImageIndex")));
            this.mnuToolsCutVoidCalculator.Name = "mnuToolsCutVoidCalculator";
            // 
            // barLoadingTools
            // 
            this.barLoadingTools.BarName = "Loading Tools";
            this.barLoadingTools.DockCol = 1;
            this.barLoadingTools.DockRow = 2;
            this.barLoadingTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barLoadingTools.FloatLocation = new System.Drawing.Point(16, 355);
            this.barLoadingTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuHoleTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuInHoleDetLoadingTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEdevTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEBSSetTool)});
            this.barLoadingTools.OptionsBar.AllowQuickCustomization = false;
            this.barLoadingTools.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barLoadingTools, "barLoadingTools");
            this.barLoadingTools.Visible = false;
            // 
            // mnuHoleTool
            // 
            this.mnuHoleTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuHoleTool, "mnuHoleTool");
            this.mnuHoleTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuHoleTool.GroupIndex = 2;
            this.mnuHoleTool.Id = 115;
            this.mnuHoleTool.ImageOptions.DisabledImageIndex = 275;
            this.mnuHoleTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuHoleTool.ImageOptions.ImageIndex")));
            this.mnuHoleTool.Name = "mnuHoleTool";
            this.mnuHoleTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuInHoleDetLoadingTool
            // 
            this.mnuInHoleDetLoadingTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuInHoleDetLoadingTool, "mnuInHoleDetLoadingTool");
            this.mnuInHoleDetLoadingTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuInHoleDetLoadingTool.GroupIndex = 2;
            this.mnuInHoleDetLoadingTool.Id = 135;
            this.mnuInHoleDetLoadingTool.ImageOptions.DisabledImageIndex = 141;
            this.mnuInHoleDetLoadingTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuInHoleDetLoadingTool.ImageOptions.ImageIndex")));
            this.mnuInHoleDetLoadingTool.Name = "mnuInHoleDetLoadingTool";
            this.mnuInHoleDetLoadingTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuToolsEdevTool
            // 
            resources.ApplyResources(this.mnuToolsEdevTool, "mnuToolsEdevTool");
            this.mnuToolsEdevTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuToolsEdevTool.Id = 451;
            this.mnuToolsEdevTool.ImageOptions.DisabledImageIndex = 267;
            this.mnuToolsEdevTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsEdevTool.ImageOptions.ImageIndex")));
            this.mnuToolsEdevTool.Name = "mnuToolsEdevTool";
            // 
            // mnuEBSSetTool
            // 
            this.mnuEBSSetTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEBSSetTool, "mnuEBSSetTool");
            this.mnuEBSSetTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuEBSSetTool.GroupIndex = 2;
            this.mnuEBSSetTool.Id = 139;
            this.mnuEBSSetTool.ImageOptions.DisabledImageIndex = 89;
            this.mnuEBSSetTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEBSSetTool.ImageOptions.ImageIndex")));
            this.mnuEBSSetTool.Name = "mnuEBSSetTool";
            // 
            // barDrawingTools
            // 
            this.barDrawingTools.BarName = "barDrawingTools";
            this.barDrawingTools.DockCol = 0;
            this.barDrawingTools.DockRow = 2;
            this.barDrawingTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barDrawingTools.FloatLocation = new System.Drawing.Point(80, 306);
            this.barDrawingTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPointTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSimpleLineTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPolyLineTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPolyGonTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasureTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDimensionTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCircleTool)});
            this.barDrawingTools.OptionsBar.AllowQuickCustomization = false;
            this.barDrawingTools.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barDrawingTools, "barDrawingTools");
            this.barDrawingTools.Visible = false;
            // 
            // mnuPointTool
            // 
            this.mnuPointTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPointTool, "mnuPointTool");
            this.mnuPointTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuPointTool.GroupIndex = 2;
            this.mnuPointTool.Id = 104;
            this.mnuPointTool.ImageOptions.DisabledImageIndex = 44;
            this.mnuPointTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPointTool.ImageOptions.ImageIndex")));
            this.mnuPointTool.Name = "mnuPointTool";
            this.mnuPointTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuTextTool
            // 
            this.mnuTextTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuTextTool, "mnuTextTool");
            this.mnuTextTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuTextTool.GroupIndex = 2;
            this.mnuTextTool.Id = 105;
            this.mnuTextTool.ImageOptions.DisabledImageIndex = 46;
            this.mnuTextTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextTool.ImageOptions.ImageIndex")));
            this.mnuTextTool.Name = "mnuTextTool";
            this.mnuTextTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuSimpleLineTool
            // 
            this.mnuSimpleLineTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuSimpleLineTool, "mnuSimpleLineTool");
            this.mnuSimpleLineTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuSimpleLineTool.GroupIndex = 2;
            this.mnuSimpleLineTool.Id = 106;
            this.mnuSimpleLineTool.ImageOptions.DisabledImageIndex = 273;
            this.mnuSimpleLineTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuSimpleLineTool.ImageOptions.ImageIndex")));
            this.mnuSimpleLineTool.Name = "mnuSimpleLineTool";
            // 
            // mnuPolyLineTool
            // 
            this.mnuPolyLineTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPolyLineTool, "mnuPolyLineTool");
            this.mnuPolyLineTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuPolyLineTool.GroupIndex = 2;
            this.mnuPolyLineTool.Id = 110;
            this.mnuPolyLineTool.ImageOptions.DisabledImageIndex = 48;
            this.mnuPolyLineTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPolyLineTool.ImageOptions.ImageIndex")));
            this.mnuPolyLineTool.Name = "mnuPolyLineTool";
            this.mnuPolyLineTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuPolyGonTool
            // 
            this.mnuPolyGonTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPolyGonTool, "mnuPolyGonTool");
            this.mnuPolyGonTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuPolyGonTool.GroupIndex = 2;
            this.mnuPolyGonTool.Id = 111;
            this.mnuPolyGonTool.ImageOptions.DisabledImageIndex = 63;
            this.mnuPolyGonTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPolyGonTool.ImageOptions.ImageIndex")));
            this.mnuPolyGonTool.Name = "mnuPolyGonTool";
            this.mnuPolyGonTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuMeasureTool
            // 
            this.mnuMeasureTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuMeasureTool.GroupIndex = 2;
            this.mnuMeasureTool.Id = 96;
            this.mnuMeasureTool.ImageOptions.DisabledImageIndex = 64;
            this.mnuMeasureTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMeasureTool.ImageOptions.ImageIndex")));
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuDimensionTool
            // 
            this.mnuDimensionTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuDimensionTool, "mnuDimensionTool");
            this.mnuDimensionTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuDimensionTool.GroupIndex = 2;
            this.mnuDimensionTool.Id = 294;
            this.mnuDimensionTool.ImageOptions.DisabledImageIndex = 87;
            this.mnuDimensionTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuDimensionTool.ImageOptions.ImageIndex")));
            this.mnuDimensionTool.Name = "mnuDimensionTool";
            // 
            // mnuCircleTool
            // 
            this.mnuCircleTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuCircleTool, "mnuCircleTool");
            this.mnuCircleTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuCircleTool.GroupIndex = 2;
            this.mnuCircleTool.Id = 114;
            this.mnuCircleTool.ImageOptions.DisabledImageIndex = 85;
            this.mnuCircleTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCircleTool.ImageOptions.ImageIndex")));
            this.mnuCircleTool.Name = "mnuCircleTool";
            // 
            // bar1
            // 
            this.bar1.BarName = "Help tools";
            this.bar1.DockCol = 2;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuHelpHelp)});
            this.bar1.Offset = 919;
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuHelpHelp
            // 
            resources.ApplyResources(this.mnuHelpHelp, "mnuHelpHelp");
            this.mnuHelpHelp.CategoryGuid = new System.Guid("2bbe2dfd-419c-4333-99b2-113cb699c98d");
            this.mnuHelpHelp.Id = 454;
            this.mnuHelpHelp.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuHelpHelp.ImageOptions.ImageIndex")));
            this.mnuHelpHelp.Name = "mnuHelpHelp";
            this.mnuHelpHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpHelp_ItemClick);
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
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
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerRight});
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockEBSHoleView,
            this.dockISPalette,
            this.dockEBSControls});
            this.dockManager1.LayoutVersion = "1";
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager1.Sizing += new DevExpress.XtraBars.Docking.SizingEventHandler(this.dockManager1_Sizing);
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.BackColor = System.Drawing.SystemColors.Control;
            this.hideContainerRight.Controls.Add(this.dockLayerManager);
            this.hideContainerRight.Controls.Add(this.dockViewDataMgr);
            resources.ApplyResources(this.hideContainerRight, "hideContainerRight");
            this.hideContainerRight.Name = "hideContainerRight";
            // 
            // dockLayerManager
            // 
            this.dockLayerManager.Controls.Add(this.controlContainer1);
            this.dockLayerManager.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockLayerManager.ID = new System.Guid("4d428b06-a5c9-4a1c-96b9-63876428465c");
            resources.ApplyResources(this.dockLayerManager, "dockLayerManager");
            this.dockLayerManager.Name = "dockLayerManager";
            this.dockLayerManager.OriginalSize = new System.Drawing.Size(188, 144);
            this.dockLayerManager.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockLayerManager.SavedIndex = 0;
            this.dockLayerManager.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.frmLayerManager1);
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            // 
            // frmLayerManager1
            // 
            this.frmLayerManager1.DataOwner = null;
            resources.ApplyResources(this.frmLayerManager1, "frmLayerManager1");
            this.frmLayerManager1.Name = "frmLayerManager1";
            this.frmLayerManager1.ToolManager = null;
            this.frmLayerManager1.UniqueID = "LAYER_MANAGER";
            // 
            // dockViewDataMgr
            // 
            this.dockViewDataMgr.Controls.Add(this.controlContainer5);
            this.dockViewDataMgr.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockViewDataMgr.ID = new System.Guid("b001554b-4a16-4080-8161-13aed9442eed");
            resources.ApplyResources(this.dockViewDataMgr, "dockViewDataMgr");
            this.dockViewDataMgr.Name = "dockViewDataMgr";
            this.dockViewDataMgr.Options.AllowDockBottom = false;
            this.dockViewDataMgr.Options.AllowDockTop = false;
            this.dockViewDataMgr.OriginalSize = new System.Drawing.Size(250, 200);
            this.dockViewDataMgr.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockViewDataMgr.SavedIndex = 0;
            this.dockViewDataMgr.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // controlContainer5
            // 
            this.controlContainer5.Controls.Add(this.ucViewCustomData1);
            resources.ApplyResources(this.controlContainer5, "controlContainer5");
            this.controlContainer5.Name = "controlContainer5";
            // 
            // ucViewCustomData1
            // 
            resources.ApplyResources(this.ucViewCustomData1, "ucViewCustomData1");
            this.ucViewCustomData1.Name = "ucViewCustomData1";
            // 
            // dockEBSControls
            // 
            this.dockEBSControls.Controls.Add(this.controlContainer6);
            this.dockEBSControls.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockEBSControls.FloatSize = new System.Drawing.Size(871, 120);
            this.dockEBSControls.FloatVertical = true;
            this.dockEBSControls.Options.AllowDockRight = false;
            resources.ApplyResources(this.dockEBSControls, "dockEBSControls");
            this.dockEBSControls.ID = new System.Guid("a6ae99b9-fd32-4b3e-8975-1038d491784d");
            this.dockEBSControls.Name = "dockEBSControls";
            this.dockEBSControls.Options.AllowDockLeft = false;
            this.dockEBSControls.OriginalSize = new System.Drawing.Size(200, 103);
            this.dockEBSControls.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockEBSControls.SavedIndex = 0;
            this.dockEBSControls.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            this.dockEBSControls.Click += new System.EventHandler(this.dockEBSControls_Click);
            // 
            // controlContainer6
            // 
            this.controlContainer6.Controls.Add(this.ucEBSTool1);
            resources.ApplyResources(this.controlContainer6, "controlContainer6");
            this.controlContainer6.Name = "controlContainer6";
            // 
            // ucEBSTool1
            // 
            this.ucEBSTool1.DisplayHoleView = false;
            resources.ApplyResources(this.ucEBSTool1, "ucEBSTool1");
            this.ucEBSTool1.Name = "ucEBSTool1";
            // 
            // dockEBSHoleView
            // 
            this.dockEBSHoleView.Controls.Add(this.controlContainer2);
            this.dockEBSHoleView.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockEBSHoleView.FloatSize = new System.Drawing.Size(308, 404);
            this.dockEBSHoleView.Options.AllowDockFill = false;
            this.dockEBSHoleView.Options.AllowDockTop = false;
            this.dockEBSHoleView.Options.AllowDockBottom = false;
            resources.ApplyResources(this.dockEBSHoleView, "dockEBSHoleView");
            this.dockEBSHoleView.ID = new System.Guid("e478d8fd-92e3-4cb3-88a2-981855e45c5c");
            this.dockEBSHoleView.Name = "dockEBSHoleView";
            this.dockEBSHoleView.Options.ShowMaximizeButton = false;
            this.dockEBSHoleView.OriginalSize = new System.Drawing.Size(308, 404);
            this.dockEBSHoleView.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockEBSHoleView.SavedIndex = 1;
            this.dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // controlContainer2
            // 
            this.controlContainer2.Controls.Add(this.loadingChart1);
            resources.ApplyResources(this.controlContainer2, "controlContainer2");
            this.controlContainer2.Name = "controlContainer2";
            // 
            // loadingChart1
            // 
            this.loadingChart1.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
            resources.ApplyResources(this.loadingChart1, "loadingChart1");
            this.loadingChart1.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart1.HoleID = null;
            this.loadingChart1.InterceptPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart1.ISDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
            this.loadingChart1.Loading = null;
            this.loadingChart1.Name = "loadingChart1";
            this.loadingChart1.Printing = false;
            this.loadingChart1.Reporting = false;
            this.loadingChart1.RLPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart1.SelectedHorizon = 0;
            this.loadingChart1.ShowActual = false;
            this.loadingChart1.ShowDiameter = false;
            this.loadingChart1.ShowExpl = true;
            this.loadingChart1.ShowGrade = false;
            this.loadingChart1.ShowHoleID = true;
            this.loadingChart1.ShowInferredValues = false;
            this.loadingChart1.ShowIS = true;
            this.loadingChart1.ShowPF = true;
            this.loadingChart1.ShowWater = false;
            this.loadingChart1.WaterAmt = 0D;
            // 
            // dockISPalette
            // 
            this.dockISPalette.Controls.Add(this.controlContainer4);
            this.dockISPalette.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockISPalette.FloatSize = new System.Drawing.Size(60, 60);
            resources.ApplyResources(this.dockISPalette, "dockISPalette");
            this.dockISPalette.ID = new System.Guid("346b2cf5-c373-4f18-ad19-9f2118b1835a");
            this.dockISPalette.Name = "dockISPalette";
            this.dockISPalette.OriginalSize = new System.Drawing.Size(86, 82);
            this.dockISPalette.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockISPalette.SavedIndex = 0;
            this.dockISPalette.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            this.dockISPalette.DockChanged += new System.EventHandler(this.dockISPalette_DockChanged);
            // 
            // controlContainer4
            // 
            this.controlContainer4.Controls.Add(this.ucISPalette1);
            resources.ApplyResources(this.controlContainer4, "controlContainer4");
            this.controlContainer4.Name = "controlContainer4";
            // 
            // ucISPalette1
            // 
            this.ucISPalette1.AutoConnect = false;
            resources.ApplyResources(this.ucISPalette1, "ucISPalette1");
            this.ucISPalette1.MultiConnect = false;
            this.ucISPalette1.Name = "ucISPalette1";
            this.ucISPalette1.VerticalMode = false;
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_layers.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_pointer.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_cancel.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_save.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_new.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_new_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_save_disabled.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_cancel_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_pointer_disabled.png");
            this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_layers_disabled.png");
            this.imageCollection1.Images.SetKeyName(10, "OR2746_Icons_freeze.png");
            this.imageCollection1.Images.SetKeyName(11, "OR2746_Icons_hash.png");
            this.imageCollection1.Images.SetKeyName(12, "OR2746_Icons_eye.png");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_Icons_lock.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_Icons_TX.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_Undo_disabled.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Undo.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(20, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_ZoomLast_disabled.png");
            this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_Hand_disabled.png");
            this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_Cut.png");
            this.imageCollection1.Images.SetKeyName(26, "OR2746_icons_Cut_disabled.png");
            this.imageCollection1.Images.SetKeyName(27, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(28, "OR2746_icons_Print_disabled.png");
            this.imageCollection1.Images.SetKeyName(29, "OR2746_icons_Reports.png");
            this.imageCollection1.Images.SetKeyName(30, "OR2746_icons_Reports_disabled.png");
            this.imageCollection1.Images.SetKeyName(31, "OR2746_icons_Delete.png");
            this.imageCollection1.Images.SetKeyName(32, "OR2746_icons_Delete_disabled.png");
            this.imageCollection1.Images.SetKeyName(33, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(34, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(35, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(36, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(37, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(38, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(39, "OR2746_icons_RotateNorth.png");
            this.imageCollection1.Images.SetKeyName(40, "OR2746_icons_RotateNorth_disabled.png");
            this.imageCollection1.Images.SetKeyName(41, "OR2746_icons_Rotate3D.png");
            this.imageCollection1.Images.SetKeyName(42, "OR2746_icons_Rotate3D_disabled.png");
            this.imageCollection1.Images.SetKeyName(43, "OR2746_icons_Point.png");
            this.imageCollection1.Images.SetKeyName(44, "OR2746_icons_Point_disabled.png");
            this.imageCollection1.Images.SetKeyName(45, "OR2746_icons_Type.png");
            this.imageCollection1.Images.SetKeyName(46, "OR2746_icons_Type_disabled.png");
            this.imageCollection1.Images.SetKeyName(47, "OR2746_icons_Line.png");
            this.imageCollection1.Images.SetKeyName(48, "OR2746_icons_Line_disabled.png");
            this.imageCollection1.Images.SetKeyName(49, "OR2746_icons_Accept.png");
            this.imageCollection1.Images.SetKeyName(50, "OR2746_icons_Accept_disabled.png");
            this.imageCollection1.Images.SetKeyName(51, "OR2746_icons_Paste.png");
            this.imageCollection1.Images.SetKeyName(52, "OR2746_icons_Paste_disabled.png");
            this.imageCollection1.Images.SetKeyName(53, "OR2746_icons_Open.png");
            this.imageCollection1.Images.SetKeyName(54, "OR2746_icons_Open_disabled.png");
            this.imageCollection1.Images.SetKeyName(55, "OR2746_icons_Search.png");
            this.imageCollection1.Images.SetKeyName(56, "OR2746_icons_Search_disabled.png");
            this.imageCollection1.Images.SetKeyName(57, "OR2746_icons_Redo.png");
            this.imageCollection1.Images.SetKeyName(58, "OR2746_icons_Redo_disabled.png");
            this.imageCollection1.Images.SetKeyName(59, "OR2746_icons_Unlock.png");
            this.imageCollection1.Images.SetKeyName(60, "OR2746_icons_Hole.png");
            this.imageCollection1.Images.SetKeyName(61, "OR2746_icons_Measure.png");
            this.imageCollection1.Images.SetKeyName(62, "OR2746_icons_Polygon.png");
            this.imageCollection1.Images.SetKeyName(63, "OR2746_icons_Polygon_disabled.png");
            this.imageCollection1.Images.SetKeyName(64, "OR2746_icons_Measure_disabled.png");
            this.imageCollection1.Images.SetKeyName(65, "OR2746_icons_HoleTag_disabled.png");
            this.imageCollection1.Images.SetKeyName(66, "OR2746_icons_LeadIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(67, "OR2746_icons_Hole_disabled.png");
            this.imageCollection1.Images.SetKeyName(68, "OR2746_icons_Unlock_disabled.png");
            this.imageCollection1.Images.SetKeyName(69, "OR2746_icons_Lock_disabled.png");
            this.imageCollection1.Images.SetKeyName(70, "OR2746_icons_LeadIn.png");
            this.imageCollection1.Images.SetKeyName(71, "OR2746_icons_HoleTag.png");
            this.imageCollection1.Images.SetKeyName(72, "OR2746_icons_Rotate-view_disabled.png");
            this.imageCollection1.Images.SetKeyName(73, "OR2746_icons_Rotate-view.png");
            this.imageCollection1.Images.SetKeyName(74, "OR2746_icons_Dummypoint-tool.png");
            this.imageCollection1.Images.SetKeyName(75, "OR2746_icons_Dummypoint-tool_disabled.png");
            this.imageCollection1.Images.SetKeyName(76, "OR2746_icons_Tie-tool.png");
            this.imageCollection1.Images.SetKeyName(77, "OR2746_icons_Tie-tool_disabled.png");
            this.imageCollection1.Images.SetKeyName(78, "OR2746_icons_Row-tool.png");
            this.imageCollection1.Images.SetKeyName(79, "OR2746_icons_Row-tool_disabled.png");
            this.imageCollection1.Images.SetKeyName(80, "OR2746_icons_Pattern-tool.png");
            this.imageCollection1.Images.SetKeyName(81, "OR2746_icons_Pattern-tool_disabled.png");
            this.imageCollection1.Images.SetKeyName(82, "OR2746_icons_Arrow.png");
            this.imageCollection1.Images.SetKeyName(83, "OR2746_icons_Arrow_disabled.png");
            this.imageCollection1.Images.SetKeyName(84, "OR2746_icons_Circle.png");
            this.imageCollection1.Images.SetKeyName(85, "OR2746_icons_Circle_disabled.png");
            this.imageCollection1.Images.SetKeyName(86, "OR2746_icons_Dimension.png");
            this.imageCollection1.Images.SetKeyName(87, "OR2746_icons_Dimension_disabled.png");
            this.imageCollection1.Images.SetKeyName(88, "OR2746_Icons_EBSholetimingtool.png");
            this.imageCollection1.Images.SetKeyName(89, "OR2746_Icons_EBSholetimingtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(90, "OR2746_Icons_EBSaddsubtime.png");
            this.imageCollection1.Images.SetKeyName(91, "OR2746_Icons_EBSaddsubtime_disabled.png");
            this.imageCollection1.Images.SetKeyName(92, "OR2746_Icons_EBStimelinetool_disabled.png");
            this.imageCollection1.Images.SetKeyName(93, "OR2746_Icons_EBStimelinetool.png");
            this.imageCollection1.Images.SetKeyName(94, "OR2746_Icons_EBSrowtimingtool.png");
            this.imageCollection1.Images.SetKeyName(95, "OR2746_Icons_EBSrowtimingtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(96, "OR2746_Icons_EBSopeningpointtool.png");
            this.imageCollection1.Images.SetKeyName(97, "OR2746_Icons_EBSopeningpointtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(98, "OR2746_Icons_Boretrack_disabled.png");
            this.imageCollection1.Images.SetKeyName(99, "OR2746_Icons_Boretrack.png");
            this.imageCollection1.Images.SetKeyName(100, "OR2746_Icons_Blastvolume.png");
            this.imageCollection1.Images.SetKeyName(101, "OR2746_Icons_Blastvolume_disabled.png");
            this.imageCollection1.Images.SetKeyName(102, "OR2746_Icons_Frontrow.png");
            this.imageCollection1.Images.SetKeyName(103, "OR2746_Icons_Frontrow_disabled.png");
            this.imageCollection1.Images.SetKeyName(104, "OR2746_Icons_Holemeasure.png");
            this.imageCollection1.Images.SetKeyName(105, "OR2746_Icons_Holemeasure_disabled.png");
            this.imageCollection1.Images.SetKeyName(106, "OR2746_Icons_Blastoptimizer.png");
            this.imageCollection1.Images.SetKeyName(107, "OR2746_Icons_Blastoptimizer_disabled.png");
            this.imageCollection1.Images.SetKeyName(108, "OR2746_Icons_Loggertool.png");
            this.imageCollection1.Images.SetKeyName(109, "OR2746_Icons_Loggertool_disabled.png");
            this.imageCollection1.Images.SetKeyName(110, "OR2746_Icons_Monitorpointtool.png");
            this.imageCollection1.Images.SetKeyName(111, "OR2746_Icons_Monitorpointtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(112, "OR2746_Icons_Dippingpathtool.png");
            this.imageCollection1.Images.SetKeyName(113, "OR2746_Icons_Dippingpathtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(114, "OR2746_Icons_Loadingpathtool.png");
            this.imageCollection1.Images.SetKeyName(115, "OR2746_Icons_Loadingpathtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(116, "OR2746_Icons_Holegroup.png");
            this.imageCollection1.Images.SetKeyName(117, "OR2746_Icons_Holegroup_disabled.png");
            this.imageCollection1.Images.SetKeyName(118, "OR2746_Icons_Inholeloading_disabled.png");
            this.imageCollection1.Images.SetKeyName(119, "OR2746_Icons_Inholeloading.png");
            this.imageCollection1.Images.SetKeyName(120, "OR2746_Icons_Holetable.png");
            this.imageCollection1.Images.SetKeyName(121, "OR2746_Icons_Holetable_disabled.png");
            this.imageCollection1.Images.SetKeyName(122, "OR2746_Icons_Laserimport.png");
            this.imageCollection1.Images.SetKeyName(123, "OR2746_Icons_Laserimport_disabled.png");
            this.imageCollection1.Images.SetKeyName(124, "OR2746_Icons_Dippingtable_disabled.png");
            this.imageCollection1.Images.SetKeyName(125, "OR2746_Icons_Dippingtable.png");
            this.imageCollection1.Images.SetKeyName(126, "OR2746_Icons_Markout.png");
            this.imageCollection1.Images.SetKeyName(127, "OR2746_Icons_Markout_disabled.png");
            this.imageCollection1.Images.SetKeyName(128, "OR2746_Icons_Packrows.png");
            this.imageCollection1.Images.SetKeyName(129, "OR2746_Icons_Packrows_disabled.png");
            this.imageCollection1.Images.SetKeyName(130, "OR2746_Icons_Profile.png");
            this.imageCollection1.Images.SetKeyName(131, "OR2746_Icons_Profile_disabled.png");
            this.imageCollection1.Images.SetKeyName(132, "OR2746_Icons_Surfacemanager.png");
            this.imageCollection1.Images.SetKeyName(133, "OR2746_Icons_Surfacemanager_disabled.png");
            this.imageCollection1.Images.SetKeyName(134, "OR2746_Icons_Gradepegtool.png");
            this.imageCollection1.Images.SetKeyName(135, "OR2746_Icons_Gradepegtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(136, "OR2746_Icons_Surveypointtool.png");
            this.imageCollection1.Images.SetKeyName(137, "OR2746_Icons_Surveypointtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(138, "OR2746_Icons_Baselinetool.png");
            this.imageCollection1.Images.SetKeyName(139, "OR2746_Icons_Baselinetool_disabled.png");
            this.imageCollection1.Images.SetKeyName(140, "OR2746_Icons_Inholetimingtool.png");
            this.imageCollection1.Images.SetKeyName(141, "OR2746_Icons_Inholetimingtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(142, "OR2746_Icons_Bullseye.png");
            this.imageCollection1.Images.SetKeyName(143, "OR2746_Icons_Bullseye_disabled.png");
            this.imageCollection1.Images.SetKeyName(144, "OR2746_Icons_Flythruview.png");
            this.imageCollection1.Images.SetKeyName(145, "OR2746_Icons_Flythruview_disabled.png");
            this.imageCollection1.Images.SetKeyName(146, "OR2746_Icons_North.png");
            this.imageCollection1.Images.SetKeyName(147, "OR2746_Icons_North_disabled.png");
            this.imageCollection1.Images.SetKeyName(148, "OR2746_Icons_Imagetool.png");
            this.imageCollection1.Images.SetKeyName(149, "OR2746_Icons_Imagetool_disabled.png");
            this.imageCollection1.Images.SetKeyName(150, "OR2746_Icons_Printplan_disabled.png");
            this.imageCollection1.Images.SetKeyName(151, "OR2746_Icons_Printplan.png");
            this.imageCollection1.Images.SetKeyName(152, "OR2746_Icons_Printreport.png");
            this.imageCollection1.Images.SetKeyName(153, "OR2746_Icons_Printreport_disabled.png");
            this.imageCollection1.Images.SetKeyName(154, "OR2746_Icons_Battertool.png");
            this.imageCollection1.Images.SetKeyName(155, "OR2746_Icons_Battertool_disabled.png");
            this.imageCollection1.Images.SetKeyName(156, "OR2746_Icons_Loadingrules.png");
            this.imageCollection1.Images.SetKeyName(157, "OR2746_Icons_Loadingrules_disabled.png");
            this.imageCollection1.Images.SetKeyName(158, "OR2746_Icons_Addproduct.png");
            this.imageCollection1.Images.SetKeyName(159, "OR2746_Icons_Addproduct_disabled.png");
            this.imageCollection1.Images.SetKeyName(160, "OR2746_Icons_Designdata.png");
            this.imageCollection1.Images.SetKeyName(161, "OR2746_Icons_Designdata_disabled.png");
            this.imageCollection1.Images.SetKeyName(162, "OR2746_Icons_Overviewmap.png");
            this.imageCollection1.Images.SetKeyName(163, "OR2746_Icons_Overviewmap_disabled.png");
            this.imageCollection1.Images.SetKeyName(164, "OR2746_Icons_Export.png");
            this.imageCollection1.Images.SetKeyName(165, "OR2746_Icons_Export_disabled.png");
            this.imageCollection1.Images.SetKeyName(166, "OR2746_Icons_Domains.png");
            this.imageCollection1.Images.SetKeyName(167, "OR2746_Icons_Domains_disabled.png");
            this.imageCollection1.Images.SetKeyName(168, "OR2746_Icons_Merge.png");
            this.imageCollection1.Images.SetKeyName(169, "OR2746_Icons_Merge_disabled.png");
            this.imageCollection1.Images.SetKeyName(170, "OR2746_Icons_Import.png");
            this.imageCollection1.Images.SetKeyName(171, "OR2746_Icons_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(172, "OR2746_Icons_Preferences.png");
            this.imageCollection1.Images.SetKeyName(173, "OR2746_Icons_Preferences_disabled.png");
            this.imageCollection1.Images.SetKeyName(174, "OR2746_Icons_Horizontalslice.png");
            this.imageCollection1.Images.SetKeyName(175, "OR2746_Icons_Horizontalslice_disabled.png");
            this.imageCollection1.Images.SetKeyName(176, "OR2746_Icons_Crosssectiontool.png");
            this.imageCollection1.Images.SetKeyName(177, "OR2746_Icons_Crosssectiontool_disabled.png");
            this.imageCollection1.Images.SetKeyName(178, "OR2746_Icons_Summaryblock.png");
            this.imageCollection1.Images.SetKeyName(179, "OR2746_Icons_Summaryblock_disabled.png");
            this.imageCollection1.Images.SetKeyName(180, "OR2746_Icons_Outcomes_disabled.png");
            this.imageCollection1.Images.SetKeyName(181, "OR2746_Icons_Outcomes.png");
            this.imageCollection1.Images.SetKeyName(182, "OR2746_Icons_Products.png");
            this.imageCollection1.Images.SetKeyName(183, "OR2746_Icons_Products_disabled.png");
            this.imageCollection1.Images.SetKeyName(184, "OR2746_Icons_Holedata.png");
            this.imageCollection1.Images.SetKeyName(185, "OR2746_Icons_Holedata_disabled.png");
            this.imageCollection1.Images.SetKeyName(186, "OR2746_Icons_Materialtypes.png");
            this.imageCollection1.Images.SetKeyName(187, "OR2746_Icons_Materialtypes_disabled.png");
            this.imageCollection1.Images.SetKeyName(188, "OR2746_Icons_Holetypes_disabled.png");
            this.imageCollection1.Images.SetKeyName(189, "OR2746_Icons_Holetypes.png");
            this.imageCollection1.Images.SetKeyName(190, "OR2746_Icons_Holestate.png");
            this.imageCollection1.Images.SetKeyName(191, "OR2746_Icons_Holestate_disabled.png");
            this.imageCollection1.Images.SetKeyName(192, "OR2746_Icons_Firstmovement.png");
            this.imageCollection1.Images.SetKeyName(193, "OR2746_Icons_Firstmovement_disabled.png");
            this.imageCollection1.Images.SetKeyName(194, "OR2746_Icons_Angleofinitiation.png");
            this.imageCollection1.Images.SetKeyName(195, "OR2746_Icons_Angleofinitiation_disabled.png");
            this.imageCollection1.Images.SetKeyName(196, "OR2746_Icons_Quantities.png");
            this.imageCollection1.Images.SetKeyName(197, "OR2746_Icons_Quantities_disabled.png");
            this.imageCollection1.Images.SetKeyName(198, "OR2746_Icons_Loggers.png");
            this.imageCollection1.Images.SetKeyName(199, "OR2746_Icons_Loggers_disabled.png");
            this.imageCollection1.Images.SetKeyName(200, "OR2746_Icons_Fieldreport.png");
            this.imageCollection1.Images.SetKeyName(201, "OR2746_Icons_Fieldreport_disabled.png");
            this.imageCollection1.Images.SetKeyName(202, "OR2746_Icons_Visualise_disabled.png");
            this.imageCollection1.Images.SetKeyName(203, "OR2746_Icons_Visualise.png");
            this.imageCollection1.Images.SetKeyName(204, "OR2746_Icons_Timeenvelope_disabled.png");
            this.imageCollection1.Images.SetKeyName(205, "OR2746_Icons_Timeenvelope.png");
            this.imageCollection1.Images.SetKeyName(206, "OR2746_Icons_Vibrationmodel.png");
            this.imageCollection1.Images.SetKeyName(207, "OR2746_Icons_Vibrationmodel_disabled.png");
            this.imageCollection1.Images.SetKeyName(208, "OR2746_Icons_Vibrationserver_disabled.png");
            this.imageCollection1.Images.SetKeyName(209, "OR2746_Icons_Vibrationserver.png");
            this.imageCollection1.Images.SetKeyName(210, "OR2746_Icons_LoadingView_disabled.png");
            this.imageCollection1.Images.SetKeyName(211, "OR2746_Icons_LoadingView.png");
            this.imageCollection1.Images.SetKeyName(212, "OR2746_Icons_Burdonrelief_disabled.png");
            this.imageCollection1.Images.SetKeyName(213, "OR2746_Icons_Viewmanager.png");
            this.imageCollection1.Images.SetKeyName(214, "OR2746_Icons_Viewmanager_disabled.png");
            this.imageCollection1.Images.SetKeyName(215, "OR2746_Icons_Burdonrelief.png");
            this.imageCollection1.Images.SetKeyName(216, "OR2746_Icons_Grid.png");
            this.imageCollection1.Images.SetKeyName(217, "OR2746_Icons_Grid_disabled.png");
            this.imageCollection1.Images.SetKeyName(218, "OR2746_Icons_Edit_Selected_disabled.png");
            this.imageCollection1.Images.SetKeyName(219, "OR2746_Icons_Edit_Selected.png");
            this.imageCollection1.Images.SetKeyName(220, "OR2746_Icons_STR_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(221, "OR2746_Icons_STR_Import.png");
            this.imageCollection1.Images.SetKeyName(222, "OR2746_Icons_SEG_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(223, "OR2746_Icons_SEG_Import.png");
            this.imageCollection1.Images.SetKeyName(224, "OR2746_Icons_BML_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(225, "OR2746_Icons_BML_Import.png");
            this.imageCollection1.Images.SetKeyName(226, "OR2746_Icons_BML_Export_disabled.png");
            this.imageCollection1.Images.SetKeyName(227, "OR2746_Icons_BML_Export.png");
            this.imageCollection1.Images.SetKeyName(228, "OR2746_Icons_TXT_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(229, "OR2746_Icons_TXT_Import.png");
            this.imageCollection1.Images.SetKeyName(230, "OR2746_Icons_TXT_Export_disabled.png");
            this.imageCollection1.Images.SetKeyName(231, "OR2746_Icons_TXT_Export.png");
            this.imageCollection1.Images.SetKeyName(232, "OR2746_Icons_DXF_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(233, "OR2746_Icons_DXF_Import.png");
            this.imageCollection1.Images.SetKeyName(234, "OR2746_Icons_DXF_Export_disabled.png");
            this.imageCollection1.Images.SetKeyName(235, "OR2746_Icons_DXF_Export.png");
            this.imageCollection1.Images.SetKeyName(236, "OR2746_Icons_Axes_disabled.png");
            this.imageCollection1.Images.SetKeyName(237, "OR2746_Icons_Axes.png");
            this.imageCollection1.Images.SetKeyName(238, "OR2746_Icons_Print_Preview_disabled.png");
            this.imageCollection1.Images.SetKeyName(239, "OR2746_Icons_Print_Preview.png");
            this.imageCollection1.Images.SetKeyName(240, "OR2746_Icons_VisibilityManager.png");
            this.imageCollection1.Images.SetKeyName(241, "OR2746_Icons_VisibilityManager_disabled.png");
            this.imageCollection1.Images.SetKeyName(242, "OR2746_Icons_Dollarsign_disabled.png");
            this.imageCollection1.Images.SetKeyName(243, "OR2746_Icons_Dollarsign.png");
            this.imageCollection1.Images.SetKeyName(244, "OR2746_Icons_EBSlogger_v2.png");
            this.imageCollection1.Images.SetKeyName(245, "OR2746_Icons_EBSlogger_v2_disabled.png");
            this.imageCollection1.Images.SetKeyName(246, "MarkoutToolIcon.png");
            this.imageCollection1.Images.SetKeyName(247, "ExceptionView.png");
            this.imageCollection1.Images.SetKeyName(248, "OR2746_Icons_Textbigger.png");
            this.imageCollection1.Images.SetKeyName(249, "OR2746_Icons_Textsmaller.png");
            this.imageCollection1.Images.SetKeyName(250, "OR2746_Icons_Textbigger_disabled.png");
            this.imageCollection1.Images.SetKeyName(251, "OR2746_Icons_Textsmaller_disabled.png");
            this.imageCollection1.Images.SetKeyName(252, "OR3471_Icons_Blast_Properties_disabled.png");
            this.imageCollection1.Images.SetKeyName(253, "OR3471_Icons_Blast_Properties.png");
            this.imageCollection1.Images.SetKeyName(254, "OR3471_Icons_Markout_Overview_disabled.png");
            this.imageCollection1.Images.SetKeyName(255, "OR3471_Icons_Markout_Overview.png");
            this.imageCollection1.Images.SetKeyName(256, "OR3471_Icons_Exceptions_View_disabled.png");
            this.imageCollection1.Images.SetKeyName(257, "OR3471_Icons_Exceptions_View.png");
            this.imageCollection1.Images.SetKeyName(258, "OR3471_Icons_Edit_Visual_Style_disabled.png");
            this.imageCollection1.Images.SetKeyName(259, "OR3471_Icons_Edit_Visual_Style.png");
            this.imageCollection1.Images.SetKeyName(260, "OR3471_Icons_Export_Quantities_disabled.png");
            this.imageCollection1.Images.SetKeyName(261, "OR3471_Icons_Export_Quantities.png");
            this.imageCollection1.Images.SetKeyName(262, "OR3555_Row_Check_22x22_disabled.png");
            this.imageCollection1.Images.SetKeyName(263, "OR3555_Row_Check_22x22.png");
            this.imageCollection1.Images.SetKeyName(264, "OR2746_Icons_Crosssectiontool_disabled.png");
            this.imageCollection1.Images.SetKeyName(265, "OR2746_Icons_Crosssectiontool.png");
            this.imageCollection1.Images.SetKeyName(266, "OR3934_22x22_InHoleeDevTool.png");
            this.imageCollection1.Images.SetKeyName(267, "OR3934_22x22_InHoleeDevTool_disabled.png");
            this.imageCollection1.Images.SetKeyName(268, "OR3934_22x22_SnaptoGrid.png");
            this.imageCollection1.Images.SetKeyName(269, "OR3934_22x22_SnaptoGrid_disabled.png");
            this.imageCollection1.Images.SetKeyName(270, "OR3934_22x22_VoidCalc.png");
            this.imageCollection1.Images.SetKeyName(271, "OR3934_22x22_VoidCalc_disabled.png");
            this.imageCollection1.Images.SetKeyName(272, "OR3973_Icons_SimpleLine.png");
            this.imageCollection1.Images.SetKeyName(273, "OR3973_Icons_SimpleLine_disabled.png");
            this.imageCollection1.Images.SetKeyName(274, "OR2746_icons_Hole.png");
            this.imageCollection1.Images.SetKeyName(275, "OR2746_icons_Hole_disabled.png");
            this.imageCollection1.Images.SetKeyName(276, "Help_icon22.png");
            // 
            // mnuFilePrintPreview
            // 
            resources.ApplyResources(this.mnuFilePrintPreview, "mnuFilePrintPreview");
            this.mnuFilePrintPreview.CategoryGuid = new System.Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
            this.mnuFilePrintPreview.Enabled = false;
            this.mnuFilePrintPreview.Id = 13;
            this.mnuFilePrintPreview.ImageOptions.DisabledImageIndex = 238;
            this.mnuFilePrintPreview.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFilePrintPreview.ImageOptions.ImageIndex")));
            this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
            this.mnuFilePrintPreview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 67;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // mnuLoadingRules
            // 
            resources.ApplyResources(this.mnuLoadingRules, "mnuLoadingRules");
            this.mnuLoadingRules.Id = 68;
            this.mnuLoadingRules.Name = "mnuLoadingRules";
            // 
            // mnuLayerTool
            // 
            resources.ApplyResources(this.mnuLayerTool, "mnuLayerTool");
            this.mnuLayerTool.CategoryGuid = new System.Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
            this.mnuLayerTool.Id = 100;
            this.mnuLayerTool.ImageOptions.DisabledImageIndex = 167;
            this.mnuLayerTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuLayerTool.ImageOptions.ImageIndex")));
            this.mnuLayerTool.Name = "mnuLayerTool";
            this.mnuLayerTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuDummyTool
            // 
            this.mnuDummyTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuDummyTool, "mnuDummyTool");
            this.mnuDummyTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuDummyTool.GroupIndex = 2;
            this.mnuDummyTool.Id = 125;
            this.mnuDummyTool.ImageOptions.DisabledImageIndex = 75;
            this.mnuDummyTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuDummyTool.ImageOptions.ImageIndex")));
            this.mnuDummyTool.Name = "mnuDummyTool";
            // 
            // mnuLoadingTool
            // 
            this.mnuLoadingTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuLoadingTool, "mnuLoadingTool");
            this.mnuLoadingTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuLoadingTool.GroupIndex = 2;
            this.mnuLoadingTool.Id = 132;
            this.mnuLoadingTool.ImageOptions.DisabledImageIndex = 118;
            this.mnuLoadingTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuLoadingTool.ImageOptions.ImageIndex")));
            this.mnuLoadingTool.Name = "mnuLoadingTool";
            // 
            // mnuTieTool
            // 
            this.mnuTieTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuTieTool, "mnuTieTool");
            this.mnuTieTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuTieTool.GroupIndex = 2;
            this.mnuTieTool.Id = 133;
            this.mnuTieTool.ImageOptions.DisabledImageIndex = 77;
            this.mnuTieTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTieTool.ImageOptions.ImageIndex")));
            this.mnuTieTool.Name = "mnuTieTool";
            this.mnuTieTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuTieTool.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTieTool_ItemClick);
            // 
            // mnuLeadinTool
            // 
            this.mnuLeadinTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuLeadinTool, "mnuLeadinTool");
            this.mnuLeadinTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuLeadinTool.GroupIndex = 2;
            this.mnuLeadinTool.Id = 134;
            this.mnuLeadinTool.ImageOptions.DisabledImageIndex = 109;
            this.mnuLeadinTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuLeadinTool.ImageOptions.ImageIndex")));
            this.mnuLeadinTool.Name = "mnuLeadinTool";
            this.mnuLeadinTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuIkonLoggerTool
            // 
            this.mnuIkonLoggerTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuIkonLoggerTool, "mnuIkonLoggerTool");
            this.mnuIkonLoggerTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuIkonLoggerTool.GroupIndex = 2;
            this.mnuIkonLoggerTool.Id = 137;
            this.mnuIkonLoggerTool.ImageOptions.DisabledImageIndex = 66;
            this.mnuIkonLoggerTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuIkonLoggerTool.ImageOptions.ImageIndex")));
            this.mnuIkonLoggerTool.Name = "mnuIkonLoggerTool";
            // 
            // mnuEBSVeeSetTool
            // 
            this.mnuEBSVeeSetTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEBSVeeSetTool, "mnuEBSVeeSetTool");
            this.mnuEBSVeeSetTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuEBSVeeSetTool.GroupIndex = 2;
            this.mnuEBSVeeSetTool.Id = 140;
            this.mnuEBSVeeSetTool.ImageOptions.DisabledImageIndex = 92;
            this.mnuEBSVeeSetTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEBSVeeSetTool.ImageOptions.ImageIndex")));
            this.mnuEBSVeeSetTool.Name = "mnuEBSVeeSetTool";
            // 
            // mnuEBSTimeSetTool
            // 
            this.mnuEBSTimeSetTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEBSTimeSetTool, "mnuEBSTimeSetTool");
            this.mnuEBSTimeSetTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuEBSTimeSetTool.GroupIndex = 2;
            this.mnuEBSTimeSetTool.Id = 141;
            this.mnuEBSTimeSetTool.ImageOptions.DisabledImageIndex = 91;
            this.mnuEBSTimeSetTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEBSTimeSetTool.ImageOptions.ImageIndex")));
            this.mnuEBSTimeSetTool.Name = "mnuEBSTimeSetTool";
            // 
            // mnuEBSRowSetTool
            // 
            this.mnuEBSRowSetTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEBSRowSetTool, "mnuEBSRowSetTool");
            this.mnuEBSRowSetTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuEBSRowSetTool.GroupIndex = 2;
            this.mnuEBSRowSetTool.Id = 142;
            this.mnuEBSRowSetTool.ImageOptions.DisabledImageIndex = 95;
            this.mnuEBSRowSetTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEBSRowSetTool.ImageOptions.ImageIndex")));
            this.mnuEBSRowSetTool.Name = "mnuEBSRowSetTool";
            this.mnuEBSRowSetTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuEBSOpeningPtTool
            // 
            this.mnuEBSOpeningPtTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEBSOpeningPtTool, "mnuEBSOpeningPtTool");
            this.mnuEBSOpeningPtTool.CategoryGuid = new System.Guid("d170e1af-4238-489e-84c4-4527405a949e");
            this.mnuEBSOpeningPtTool.GroupIndex = 2;
            this.mnuEBSOpeningPtTool.Id = 143;
            this.mnuEBSOpeningPtTool.ImageOptions.DisabledImageIndex = 97;
            this.mnuEBSOpeningPtTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEBSOpeningPtTool.ImageOptions.ImageIndex")));
            this.mnuEBSOpeningPtTool.Name = "mnuEBSOpeningPtTool";
            this.mnuEBSOpeningPtTool.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuViewCustomHoleData
            // 
            resources.ApplyResources(this.mnuViewCustomHoleData, "mnuViewCustomHoleData");
            this.mnuViewCustomHoleData.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewCustomHoleData.Id = 144;
            this.mnuViewCustomHoleData.Name = "mnuViewCustomHoleData";
            // 
            // mnuEditSelectReverseOrder
            // 
            resources.ApplyResources(this.mnuEditSelectReverseOrder, "mnuEditSelectReverseOrder");
            this.mnuEditSelectReverseOrder.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditSelectReverseOrder.Id = 168;
            this.mnuEditSelectReverseOrder.Name = "mnuEditSelectReverseOrder";
            // 
            // mnuViewBlastView
            // 
            resources.ApplyResources(this.mnuViewBlastView, "mnuViewBlastView");
            this.mnuViewBlastView.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewBlastView.Id = 179;
            this.mnuViewBlastView.Name = "mnuViewBlastView";
            // 
            // mnuViewZoomAll
            // 
            resources.ApplyResources(this.mnuViewZoomAll, "mnuViewZoomAll");
            this.mnuViewZoomAll.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewZoomAll.Id = 180;
            this.mnuViewZoomAll.Name = "mnuViewZoomAll";
            this.mnuViewZoomAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuViewZoomAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewZoomAll_ItemClick);
            // 
            // mnuViewHoleIkonID
            // 
            resources.ApplyResources(this.mnuViewHoleIkonID, "mnuViewHoleIkonID");
            this.mnuViewHoleIkonID.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleIkonID.Id = 190;
            this.mnuViewHoleIkonID.Name = "mnuViewHoleIkonID";
            this.mnuViewHoleIkonID.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // mnuViewHoleDiameter
            // 
            resources.ApplyResources(this.mnuViewHoleDiameter, "mnuViewHoleDiameter");
            this.mnuViewHoleDiameter.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleDiameter.Id = 192;
            this.mnuViewHoleDiameter.Name = "mnuViewHoleDiameter";
            // 
            // mnuViewHoleDepth
            // 
            resources.ApplyResources(this.mnuViewHoleDepth, "mnuViewHoleDepth");
            this.mnuViewHoleDepth.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleDepth.Id = 193;
            this.mnuViewHoleDepth.Name = "mnuViewHoleDepth";
            // 
            // mnuViewTimingSurface
            // 
            resources.ApplyResources(this.mnuViewTimingSurface, "mnuViewTimingSurface");
            this.mnuViewTimingSurface.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewTimingSurface.Id = 195;
            this.mnuViewTimingSurface.Name = "mnuViewTimingSurface";
            // 
            // mnuViewTimingInhole
            // 
            resources.ApplyResources(this.mnuViewTimingInhole, "mnuViewTimingInhole");
            this.mnuViewTimingInhole.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewTimingInhole.Id = 196;
            this.mnuViewTimingInhole.Name = "mnuViewTimingInhole";
            // 
            // mnuToolsConvert
            // 
            resources.ApplyResources(this.mnuToolsConvert, "mnuToolsConvert");
            this.mnuToolsConvert.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsConvert.Id = 226;
            this.mnuToolsConvert.Name = "mnuToolsConvert";
            // 
            // mnuToolsProducts
            // 
            resources.ApplyResources(this.mnuToolsProducts, "mnuToolsProducts");
            this.mnuToolsProducts.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsProducts.Id = 227;
            this.mnuToolsProducts.Name = "mnuToolsProducts";
            // 
            // mnuViewHoleTrack
            // 
            resources.ApplyResources(this.mnuViewHoleTrack, "mnuViewHoleTrack");
            this.mnuViewHoleTrack.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleTrack.Id = 253;
            this.mnuViewHoleTrack.Name = "mnuViewHoleTrack";
            // 
            // mnuViewTimingDelay
            // 
            resources.ApplyResources(this.mnuViewTimingDelay, "mnuViewTimingDelay");
            this.mnuViewTimingDelay.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewTimingDelay.Id = 255;
            this.mnuViewTimingDelay.Name = "mnuViewTimingDelay";
            // 
            // mnuViewTimingSequence
            // 
            resources.ApplyResources(this.mnuViewTimingSequence, "mnuViewTimingSequence");
            this.mnuViewTimingSequence.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewTimingSequence.Id = 256;
            this.mnuViewTimingSequence.Name = "mnuViewTimingSequence";
            // 
            // mnuToolsHolesMoveToSelectedPoints
            // 
            resources.ApplyResources(this.mnuToolsHolesMoveToSelectedPoints, "mnuToolsHolesMoveToSelectedPoints");
            this.mnuToolsHolesMoveToSelectedPoints.CategoryGuid = new System.Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
            this.mnuToolsHolesMoveToSelectedPoints.Id = 266;
            this.mnuToolsHolesMoveToSelectedPoints.Name = "mnuToolsHolesMoveToSelectedPoints";
            // 
            // barSubItem1
            // 
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 296;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barButtonItem2
            // 
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 297;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // mnuViewZoomIn
            // 
            resources.ApplyResources(this.mnuViewZoomIn, "mnuViewZoomIn");
            this.mnuViewZoomIn.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewZoomIn.Id = 303;
            this.mnuViewZoomIn.Name = "mnuViewZoomIn";
            // 
            // mnuViewZoomOut
            // 
            resources.ApplyResources(this.mnuViewZoomOut, "mnuViewZoomOut");
            this.mnuViewZoomOut.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewZoomOut.Id = 304;
            this.mnuViewZoomOut.Name = "mnuViewZoomOut";
            // 
            // mnuViewUndoZoom
            // 
            resources.ApplyResources(this.mnuViewUndoZoom, "mnuViewUndoZoom");
            this.mnuViewUndoZoom.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewUndoZoom.Id = 305;
            this.mnuViewUndoZoom.Name = "mnuViewUndoZoom";
            // 
            // mnuViewPlanView
            // 
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewPlanView.Id = 306;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewResetOrientation.Id = 307;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            // 
            // mnuISPaletteAddProduct
            // 
            resources.ApplyResources(this.mnuISPaletteAddProduct, "mnuISPaletteAddProduct");
            this.mnuISPaletteAddProduct.CategoryGuid = new System.Guid("4c80b589-d2fb-4ac6-abb0-244ef0338da2");
            this.mnuISPaletteAddProduct.Id = 313;
            this.mnuISPaletteAddProduct.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("mnuISPaletteAddProduct.ImageOptions.Image")));
            this.mnuISPaletteAddProduct.Name = "mnuISPaletteAddProduct";
            this.mnuISPaletteAddProduct.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barPopupISPaletteSelect
            // 
            resources.ApplyResources(this.barPopupISPaletteSelect, "barPopupISPaletteSelect");
            this.barPopupISPaletteSelect.CategoryGuid = new System.Guid("4c80b589-d2fb-4ac6-abb0-244ef0338da2");
            this.barPopupISPaletteSelect.Id = 314;
            this.barPopupISPaletteSelect.Name = "barPopupISPaletteSelect";
            // 
            // barPopupISPaletteClear
            // 
            resources.ApplyResources(this.barPopupISPaletteClear, "barPopupISPaletteClear");
            this.barPopupISPaletteClear.CategoryGuid = new System.Guid("4c80b589-d2fb-4ac6-abb0-244ef0338da2");
            this.barPopupISPaletteClear.Id = 315;
            this.barPopupISPaletteClear.Name = "barPopupISPaletteClear";
            // 
            // mnuViewHoleAngle
            // 
            resources.ApplyResources(this.mnuViewHoleAngle, "mnuViewHoleAngle");
            this.mnuViewHoleAngle.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleAngle.Id = 326;
            this.mnuViewHoleAngle.Name = "mnuViewHoleAngle";
            // 
            // mnuViewHoleLabels
            // 
            resources.ApplyResources(this.mnuViewHoleLabels, "mnuViewHoleLabels");
            this.mnuViewHoleLabels.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleLabels.Id = 327;
            this.mnuViewHoleLabels.Name = "mnuViewHoleLabels";
            // 
            // mnuViewHoleExplosives
            // 
            resources.ApplyResources(this.mnuViewHoleExplosives, "mnuViewHoleExplosives");
            this.mnuViewHoleExplosives.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleExplosives.Id = 329;
            this.mnuViewHoleExplosives.Name = "mnuViewHoleExplosives";
            // 
            // mnuViewDeckSequence
            // 
            resources.ApplyResources(this.mnuViewDeckSequence, "mnuViewDeckSequence");
            this.mnuViewDeckSequence.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewDeckSequence.Id = 338;
            this.mnuViewDeckSequence.Name = "mnuViewDeckSequence";
            // 
            // mnuViewExplosivesPerDeck
            // 
            resources.ApplyResources(this.mnuViewExplosivesPerDeck, "mnuViewExplosivesPerDeck");
            this.mnuViewExplosivesPerDeck.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewExplosivesPerDeck.Id = 339;
            this.mnuViewExplosivesPerDeck.Name = "mnuViewExplosivesPerDeck";
            // 
            // barProgressBar
            // 
            resources.ApplyResources(this.barProgressBar, "barProgressBar");
            this.barProgressBar.CategoryGuid = new System.Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
            this.barProgressBar.Edit = this.repositoryItemProgressBar3;
            this.barProgressBar.Id = 340;
            this.barProgressBar.Name = "barProgressBar";
            // 
            // repositoryItemProgressBar3
            // 
            this.repositoryItemProgressBar3.Name = "repositoryItemProgressBar3";
            this.repositoryItemProgressBar3.ShowTitle = true;
            // 
            // mnuViewHoleCollar
            // 
            resources.ApplyResources(this.mnuViewHoleCollar, "mnuViewHoleCollar");
            this.mnuViewHoleCollar.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleCollar.Id = 344;
            this.mnuViewHoleCollar.Name = "mnuViewHoleCollar";
            // 
            // mnuViewHoleBearing
            // 
            resources.ApplyResources(this.mnuViewHoleBearing, "mnuViewHoleBearing");
            this.mnuViewHoleBearing.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleBearing.Id = 347;
            this.mnuViewHoleBearing.Name = "mnuViewHoleBearing";
            // 
            // mnuViewHoleElevation
            // 
            resources.ApplyResources(this.mnuViewHoleElevation, "mnuViewHoleElevation");
            this.mnuViewHoleElevation.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleElevation.Id = 348;
            this.mnuViewHoleElevation.Name = "mnuViewHoleElevation";
            // 
            // mnuViewHoleChargeTrack
            // 
            resources.ApplyResources(this.mnuViewHoleChargeTrack, "mnuViewHoleChargeTrack");
            this.mnuViewHoleChargeTrack.CategoryGuid = new System.Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
            this.mnuViewHoleChargeTrack.Id = 352;
            this.mnuViewHoleChargeTrack.Name = "mnuViewHoleChargeTrack";
            // 
            // barButtonItem3
            // 
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 429;
            this.barButtonItem3.ImageOptions.DisabledImageIndex = 39;
            this.barButtonItem3.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItem3.ImageOptions.ImageIndex")));
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // mnuEditHoleTypes
            // 
            resources.ApplyResources(this.mnuEditHoleTypes, "mnuEditHoleTypes");
            this.mnuEditHoleTypes.CategoryGuid = new System.Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
            this.mnuEditHoleTypes.Id = 453;
            this.mnuEditHoleTypes.Name = "mnuEditHoleTypes";
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            this.repositoryItemProgressBar1.ShowTitle = true;
            // 
            // repositoryItemProgressBar2
            // 
            this.repositoryItemProgressBar2.Name = "repositoryItemProgressBar2";
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.DisplayFormat.FormatString = "F1";
            this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.EditFormat.FormatString = "F1";
            this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.repositoryItemSpinEdit1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemComboVibCurrentSite
            // 
            resources.ApplyResources(this.repositoryItemComboVibCurrentSite, "repositoryItemComboVibCurrentSite");
            this.repositoryItemComboVibCurrentSite.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboVibCurrentSite.Buttons"))))});
            this.repositoryItemComboVibCurrentSite.Name = "repositoryItemComboVibCurrentSite";
            // 
            // repositoryItemProgressBar4
            // 
            this.repositoryItemProgressBar4.Name = "repositoryItemProgressBar4";
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            // 
            // repositoryItemSpinEdit3
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            // 
            // repositoryItemComboVibrationSites
            // 
            resources.ApplyResources(this.repositoryItemComboVibrationSites, "repositoryItemComboVibrationSites");
            this.repositoryItemComboVibrationSites.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboVibrationSites.Buttons"))))});
            this.repositoryItemComboVibrationSites.Name = "repositoryItemComboVibrationSites";
            this.repositoryItemComboVibrationSites.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboHorizons
            // 
            resources.ApplyResources(this.repositoryItemComboHorizons, "repositoryItemComboHorizons");
            this.repositoryItemComboHorizons.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboHorizons.Buttons"))))});
            this.repositoryItemComboHorizons.Name = "repositoryItemComboHorizons";
            this.repositoryItemComboHorizons.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // glControl1
            // 
            this.glControl1.AllowTabSelected = false;
            this.glControl1.BackColor = System.Drawing.Color.White;
            this.glControl1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.glControl1, "glControl1");
            this.glControl1.ForeColor = System.Drawing.Color.White;
            this.glControl1.GridMode = EVGridMode.Simple;
            this.glControl1.Name = "glControl1";
            this.glControl1.Perspective = false;
            this.barManager1.SetPopupContextMenu(this.glControl1, this.popupMenuTools);
            this.glControl1.ShowAxes = true;
            this.glControl1.ViewCursor = System.Windows.Forms.Cursors.Default;
            this.glControl1.VSync = false;
            this.glControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.evOpenGLControl1_Paint);
            this.glControl1.Load += new System.EventHandler(this.evOpenGLControl1_Load);
            this.glControl1.Resize += new System.EventHandler(this.evOpenGLControl1_Resize);
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // dockPanel2_Container
            // 
            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // dockPanel1_Container
            // 
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // printingSystem1
            // 
            this.printingSystem1.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(this.printingSystem1_StartPrint);
            this.printingSystem1.EndPrint += new System.EventHandler(this.printingSystem1_EndPrint);
            // 
            // listBoxScenarios
            // 
            resources.ApplyResources(this.listBoxScenarios, "listBoxScenarios");
            this.listBoxScenarios.Name = "listBoxScenarios";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnRename);
            this.panelControl1.Controls.Add(this.btnHide);
            this.panelControl1.Controls.Add(this.btnDisplay);
            this.panelControl1.Controls.Add(this.btnDuplicateScenario);
            this.panelControl1.Controls.Add(this.btnDeleteScenario);
            this.panelControl1.Controls.Add(this.btnNewScenario);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnRename
            // 
            resources.ApplyResources(this.btnRename, "btnRename");
            this.btnRename.Name = "btnRename";
            // 
            // btnHide
            // 
            resources.ApplyResources(this.btnHide, "btnHide");
            this.btnHide.Name = "btnHide";
            // 
            // btnDisplay
            // 
            resources.ApplyResources(this.btnDisplay, "btnDisplay");
            this.btnDisplay.Name = "btnDisplay";
            // 
            // btnDuplicateScenario
            // 
            resources.ApplyResources(this.btnDuplicateScenario, "btnDuplicateScenario");
            this.btnDuplicateScenario.Name = "btnDuplicateScenario";
            // 
            // btnDeleteScenario
            // 
            resources.ApplyResources(this.btnDeleteScenario, "btnDeleteScenario");
            this.btnDeleteScenario.Name = "btnDeleteScenario";
            // 
            // btnNewScenario
            // 
            resources.ApplyResources(this.btnNewScenario, "btnNewScenario");
            this.btnNewScenario.Name = "btnNewScenario";
            // 
            // listBoxControl1
            // 
            resources.ApplyResources(this.listBoxControl1, "listBoxControl1");
            this.listBoxControl1.Name = "listBoxControl1";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.simpleButton1);
            this.panelControl2.Controls.Add(this.simpleButton2);
            this.panelControl2.Controls.Add(this.simpleButton3);
            this.panelControl2.Controls.Add(this.simpleButton4);
            this.panelControl2.Controls.Add(this.simpleButton5);
            this.panelControl2.Controls.Add(this.simpleButton6);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            // 
            // simpleButton2
            // 
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.Name = "simpleButton2";
            // 
            // simpleButton3
            // 
            resources.ApplyResources(this.simpleButton3, "simpleButton3");
            this.simpleButton3.Name = "simpleButton3";
            // 
            // simpleButton4
            // 
            resources.ApplyResources(this.simpleButton4, "simpleButton4");
            this.simpleButton4.Name = "simpleButton4";
            // 
            // simpleButton5
            // 
            resources.ApplyResources(this.simpleButton5, "simpleButton5");
            this.simpleButton5.Name = "simpleButton5";
            // 
            // simpleButton6
            // 
            resources.ApplyResources(this.simpleButton6, "simpleButton6");
            this.simpleButton6.Name = "simpleButton6";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.AddExtension = false;
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl1);
            this.Controls.Add(this.hideContainerRight);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmCutEditor.IconOptions.Icon")));
            this.IconOptions.ShowIcon = false;
            this.Name = "frmCutEditor";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmCutEditor_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMainForm_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmCutEditor_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuUndoMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboLayers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerRight.ResumeLayout(false);
            this.dockLayerManager.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            this.dockViewDataMgr.ResumeLayout(false);
            this.controlContainer5.ResumeLayout(false);
            this.dockEBSControls.ResumeLayout(false);
            this.controlContainer6.ResumeLayout(false);
            this.dockEBSHoleView.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            this.dockISPalette.ResumeLayout(false);
            this.controlContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboVibCurrentSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboVibrationSites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboHorizons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxScenarios)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
