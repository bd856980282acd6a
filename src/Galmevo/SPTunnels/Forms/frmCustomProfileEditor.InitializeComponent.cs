/*
 * Lays out the custom profile editor window and handles its report export. InitializeComponent
 * builds the bar manager with its menus, toolbars and status bar, the auto-hide dock holding the
 * layer manager, and the OpenGL view, then wires their events to handlers. To print, print
 * disables the window's controls and the file and edit items, hands the report to PrintOperations,
 * and starts printWait on a background thread. printWait polls the export flag shared with
 * PrintOperations and the cancel flag on PrintWaitForm until it can close wait forms and re-enable
 * controls through Invoke. Other members open an import file, register translations, react to
 * notifications and rename journal files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;
using Galmevo.SPCommon;
using Galmevo.SPReporting;
using QuateLio;
using PrintOperations = Galmevo.SPTunnels.Forms.PrintOperations;

namespace Galmevo.SPTunnels.Forms;

/// <summary>
/// Pairs a numeric type flag with its display text. ToString returns the text, so a combo box
/// holding these items shows the text.
/// </summary>
internal class TypeComboData
{
    public uint TypeFlag { get; set; }
    public string TypeString { get; set; }

    public override string ToString()
    {
        return TypeString;
    }
}

public partial class frmCustomProfileEditor : XtraForm, IFormTranslationCheck, INotifyObserver
{
    /// <summary>
    /// Starts at HORIZON_MANAGEMENT until other code changes it.
    /// </summary>
    private FormHistory currentForm = FormHistory.HORIZON_MANAGEMENT;

    /// <summary>
    /// Every BeginInit and SuspendLayout at the top is matched by an EndInit or ResumeLayout at the
    /// bottom, so the properties set between them take effect together. Text, icons, sizes and
    /// categories come from the resource manager by name. Save, cut, copy, paste, delete, undo,
    /// redo and the print items start disabled, and many tool items are hidden with Visibility
    /// Never. Item Ids must stay unique and below MaxItemId (469).
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCustomProfileEditor));
        barManager1 = new BarManager(components);
        barStandardButtons = new Bar();
        mnuFileNew = new BarButtonItem();
        mnuFileOpen = new BarButtonItem();
        mnuFileSave = new BarButtonItem();
        mnuFilePrintView = new BarButtonItem();
        mnuEditDelete = new BarButtonItem();
        mnuEditUndo = new BarButtonItem();
        popupMenuUndoMenu = new PopupMenu(components);
        mnuEditRedo = new BarButtonItem();
        mnuEditCut = new BarButtonItem();
        mnuEditCopy = new BarButtonItem();
        mnuEditPaste = new BarButtonItem();
        barMainMenu = new Bar();
        mnuFile = new BarSubItem();
        mnuFileSaveAs = new BarButtonItem();
        mnuFileClose = new BarButtonItem();
        mnuFileImport = new BarSubItem();
        mnuFileImportDXF = new BarButtonItem();
        mnuFileImportCSV = new BarButtonItem();
        mnuFileImportXML = new BarButtonItem();
        mnuPrintSub = new BarSubItem();
        mnuPrintReports = new BarButtonItem();
        mnuFileExit = new BarButtonItem();
        mnuFileRecentFiles = new BarListItem();
        mnuEdit = new BarSubItem();
        mnuEditCopyImage = new BarButtonItem();
        mnuEditSelect = new BarSubItem();
        mnuEditSelectAll = new BarButtonItem();
        mnuEditSelectNone = new BarButtonItem();
        mnuEditSelectLike = new BarButtonItem();
        mnuEditSelectExactly = new BarButtonItem();
        mnuEditSelectInvert = new BarButtonItem();
        mnuEditEdit = new BarButtonItem();
        mnuEditProperties = new BarButtonItem();
        mnuEditGradeLineObject = new BarButtonItem();
        mnuView = new BarSubItem();
        mnuReverseDrawOrder = new BarCheckItem();
        mnuViewLayerManager = new BarButtonItem();
        mnuViewGrid = new BarCheckItem();
        mnuViewAxes = new BarCheckItem();
        mnuTools = new BarSubItem();
        mnuToolsConvert = new BarSubItem();
        mnuConvertObjectsToPoints = new BarButtonItem();
        mnConvertObjectsToGroupOfPoints = new BarButtonItem();
        mnuConvertObjectsToPolylines = new BarButtonItem();
        mnuConvertObjectsToPolygon = new BarButtonItem();
        mnuConvertCirclesToPolygons = new BarButtonItem();
        mnuConvertPolygonsToPolylines = new BarButtonItem();
        mnuConvertPolylinesToPolygons = new BarButtonItem();
        mnuToolsConvertPolylineToProfile = new BarButtonItem();
        mnuToolsGeneralFunctions = new BarSubItem();
        mnuToolsGeneralExpandPolygon = new BarButtonItem();
        mnuToolsGeneralMoveCopyEntities = new BarButtonItem();
        mnuToolsProfileRadiusEditor = new BarButtonItem();
        mnuToolsRadiusSegmentEditor = new BarButtonItem();
        barStatus = new Bar();
        barStaticItemModified = new BarStaticItem();
        barLocationLabel = new BarStaticItem();
        barLayerCombo = new BarEditItem();
        repositoryItemComboLayers = new RepositoryItemComboBox();
        mnuStatusGridLabel = new BarStaticItem();
        mnuStatusGridSpacing = new BarEditItem();
        repositoryItemSpinEdit4 = new RepositoryItemSpinEdit();
        barStatusLabel = new BarStaticItem();
        barViewTools = new Bar();
        mnuEVSelectTool = new BarButtonItem();
        mnuZoomTool = new BarButtonItem();
        mnuZoomInTool = new BarButtonItem();
        mnuZoomOutTool = new BarButtonItem();
        mnuUndoZoomTool = new BarButtonItem();
        mnuRotateViewsTool = new BarButtonItem();
        mnuPanTool = new BarButtonItem();
        mnuZoomAllTool = new BarButtonItem();
        mnuNorthTool = new BarButtonItem();
        mnu3DRotateTool = new BarButtonItem();
        mnuViewGridButton = new BarButtonItem();
        mnuViewSnapToGrid = new BarButtonItem();
        barDrawingTools = new Bar();
        mnuPointTool = new BarButtonItem();
        mnuTextTool = new BarButtonItem();
        mnuCircleTool = new BarButtonItem();
        mnuSimpleLineTool = new BarButtonItem();
        mnuPolyLineTool = new BarButtonItem();
        mnuPolyGonTool = new BarButtonItem();
        mnuRadiusTool = new BarButtonItem();
        mnuToolsImageTool = new BarButtonItem();
        mnuMeasureTool = new BarButtonItem();
        mnuDimensionTool = new BarButtonItem();
        barAndDockingController1 = new BarAndDockingController(components);
        barDockControlTop = new BarDockControl();
        barDockControlBottom = new BarDockControl();
        barDockControlLeft = new BarDockControl();
        barDockControlRight = new BarDockControl();
        dockManager1 = new DockManager(components);
        hideContainerRight = new AutoHideContainer();
        dockLayerManager = new DockPanel();
        controlContainer1 = new ControlContainer();
        frmLayerManager1 = new ucLayerManager();
        imageCollection1 = new DevExpress.Utils.ImageCollection(components);
        mnuFilePrintPreview = new BarButtonItem();
        mnuLayerTool = new BarButtonItem();
        mnuEditSelectReverseOrder = new BarButtonItem();
        mnuViewAll = new BarButtonItem();
        mnuViewZoomAll = new BarButtonItem();
        mnuToolsHolesMoveToSelectedPoints = new BarButtonItem();
        mnuToolsAutoloadingClear = new BarButtonItem();
        barSubItem1 = new BarSubItem();
        barButtonItem2 = new BarButtonItem();
        mnuViewZoomIn = new BarButtonItem();
        mnuViewZoomOut = new BarButtonItem();
        mnuViewUndoZoom = new BarButtonItem();
        mnuViewPlanView = new BarButtonItem();
        mnuViewResetOrientation = new BarButtonItem();
        barProgressBar = new BarEditItem();
        repositoryItemProgressBar3 = new RepositoryItemProgressBar();
        mnuTextBigger = new BarButtonItem();
        mnuTextSmaller = new BarButtonItem();
        barButtonItem3 = new BarButtonItem();
        repositoryItemProgressBar1 = new RepositoryItemProgressBar();
        repositoryItemProgressBar2 = new RepositoryItemProgressBar();
        repositoryItemSpinEdit1 = new RepositoryItemSpinEdit();
        repositoryItemComboVibCurrentSite = new RepositoryItemComboBox();
        repositoryItemProgressBar4 = new RepositoryItemProgressBar();
        repositoryItemSpinEdit2 = new RepositoryItemSpinEdit();
        repositoryItemSpinEdit3 = new RepositoryItemSpinEdit();
        repositoryItemComboVibrationSites = new RepositoryItemComboBox();
        repositoryItemComboHorizons = new RepositoryItemComboBox();
        glControl1 = new EVOpenGLControl();
        popupMenuTools = new PopupMenu(components);
        dockPanel2_Container = new ControlContainer();
        dockPanel1_Container = new ControlContainer();
        listBoxScenarios = new ListBoxControl();
        panelControl1 = new PanelControl();
        btnRename = new SimpleButton();
        btnHide = new SimpleButton();
        btnDisplay = new SimpleButton();
        btnDuplicateScenario = new SimpleButton();
        btnDeleteScenario = new SimpleButton();
        btnNewScenario = new SimpleButton();
        listBoxControl1 = new ListBoxControl();
        panelControl2 = new PanelControl();
        simpleButton1 = new SimpleButton();
        simpleButton2 = new SimpleButton();
        simpleButton3 = new SimpleButton();
        simpleButton4 = new SimpleButton();
        simpleButton5 = new SimpleButton();
        simpleButton6 = new SimpleButton();
        ((ISupportInitialize)barManager1).BeginInit();
        ((ISupportInitialize)popupMenuUndoMenu).BeginInit();
        ((ISupportInitialize)repositoryItemComboLayers).BeginInit();
        ((ISupportInitialize)repositoryItemSpinEdit4).BeginInit();
        ((ISupportInitialize)barAndDockingController1).BeginInit();
        ((ISupportInitialize)dockManager1).BeginInit();
        hideContainerRight.SuspendLayout();
        dockLayerManager.SuspendLayout();
        controlContainer1.SuspendLayout();
        ((ISupportInitialize)imageCollection1).BeginInit();
        ((ISupportInitialize)repositoryItemProgressBar3).BeginInit();
        ((ISupportInitialize)repositoryItemProgressBar1).BeginInit();
        ((ISupportInitialize)repositoryItemProgressBar2).BeginInit();
        ((ISupportInitialize)repositoryItemSpinEdit1).BeginInit();
        ((ISupportInitialize)repositoryItemComboVibCurrentSite).BeginInit();
        ((ISupportInitialize)repositoryItemProgressBar4).BeginInit();
        ((ISupportInitialize)repositoryItemSpinEdit2).BeginInit();
        ((ISupportInitialize)repositoryItemSpinEdit3).BeginInit();
        ((ISupportInitialize)repositoryItemComboVibrationSites).BeginInit();
        ((ISupportInitialize)repositoryItemComboHorizons).BeginInit();
        ((ISupportInitialize)popupMenuTools).BeginInit();
        ((ISupportInitialize)listBoxScenarios).BeginInit();
        ((ISupportInitialize)panelControl1).BeginInit();
        panelControl1.SuspendLayout();
        ((ISupportInitialize)listBoxControl1).BeginInit();
        ((ISupportInitialize)panelControl2).BeginInit();
        panelControl2.SuspendLayout();
        SuspendLayout();
        // 
        // barManager1
        // 
        barManager1.Bars.AddRange(new Bar[] { barStandardButtons, barMainMenu, barStatus, barViewTools, barDrawingTools });
        barManager1.Categories.AddRange(new BarManagerCategory[]
        {
            (BarManagerCategory)resources.GetObject("barManager1.Categories"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories1"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories2"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories3"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories4"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories5"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories6"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories7"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories8"),
            (BarManagerCategory)resources.GetObject("barManager1.Categories9")
        });
        barManager1.Controller = barAndDockingController1;
        barManager1.DockControls.Add(barDockControlTop);
        barManager1.DockControls.Add(barDockControlBottom);
        barManager1.DockControls.Add(barDockControlLeft);
        barManager1.DockControls.Add(barDockControlRight);
        barManager1.DockManager = dockManager1;
        barManager1.Form = this;
        barManager1.Images = imageCollection1;
        barManager1.Items.AddRange(new BarItem[]
        {
            barStaticItemModified, barLocationLabel, barStatusLabel, mnuFileNew, mnuFile, mnuFileOpen, mnuFileSave,
            mnuFileSaveAs, mnuFileClose, mnuFilePrintPreview, mnuFileExit, mnuEditCut, mnuEditCopy, mnuEditPaste,
            mnuEdit, mnuView, mnuTools, mnuEditUndo, mnuEditRedo, mnuFileRecentFiles, mnuViewLayerManager,
            mnuEVSelectTool, mnu3DRotateTool, mnuZoomTool, mnuZoomInTool, mnuZoomOutTool, mnuUndoZoomTool,
            mnuRotateViewsTool, mnuMeasureTool, mnuPanTool, mnuZoomAllTool, mnuNorthTool, mnuLayerTool, mnuPointTool,
            mnuTextTool, mnuSimpleLineTool, mnuPolyLineTool, mnuPolyGonTool, mnuCircleTool, mnuPrintSub,
            mnuPrintReports, mnuEditProperties, mnuEditCopyImage, mnuEditSelect, mnuEditSelectAll, mnuEditSelectNone,
            mnuEditSelectLike, mnuEditSelectExactly, mnuEditSelectReverseOrder, mnuEditEdit, mnuEditDelete, mnuViewAll,
            mnuViewZoomAll, mnuToolsConvert, mnuToolsHolesMoveToSelectedPoints, mnuToolsAutoloadingClear,
            mnuDimensionTool, barLayerCombo, barSubItem1, barButtonItem2, mnuFilePrintView, mnuViewGrid, mnuViewAxes,
            mnuViewZoomIn, mnuViewZoomOut, mnuViewUndoZoom, mnuViewPlanView, mnuViewResetOrientation, barProgressBar,
            mnuReverseDrawOrder, mnuTextBigger, mnuTextSmaller, mnuToolsGeneralFunctions, mnuToolsGeneralExpandPolygon,
            mnuToolsGeneralMoveCopyEntities, mnuEditSelectInvert, barButtonItem3, mnuEditGradeLineObject,
            mnuViewSnapToGrid, mnuViewGridButton, mnuStatusGridSpacing, mnuStatusGridLabel, mnuFileImport,
            mnuFileImportDXF, mnuFileImportCSV, mnuFileImportXML, mnuToolsImageTool, mnuRadiusTool,
            mnuToolsProfileRadiusEditor, mnuToolsRadiusSegmentEditor, mnuToolsConvertPolylineToProfile,
            mnuConvertObjectsToPoints, mnConvertObjectsToGroupOfPoints, mnuConvertObjectsToPolylines,
            mnuConvertObjectsToPolygon, mnuConvertCirclesToPolygons, mnuConvertPolygonsToPolylines,
            mnuConvertPolylinesToPolygons
        });
        barManager1.MainMenu = barMainMenu;
        barManager1.MaxItemId = 469;
        barManager1.OptionsLayout.LayoutVersion = "3";
        barManager1.RepositoryItems.AddRange(new RepositoryItem[]
        {
            repositoryItemProgressBar1, repositoryItemProgressBar2, repositoryItemComboLayers, repositoryItemSpinEdit1,
            repositoryItemProgressBar3, repositoryItemComboVibCurrentSite, repositoryItemProgressBar4,
            repositoryItemSpinEdit2, repositoryItemSpinEdit3, repositoryItemComboVibrationSites,
            repositoryItemComboHorizons, repositoryItemSpinEdit4
        });
        barManager1.ShowFullMenus = true;
        barManager1.ShowFullMenusAfterDelay = false;
        barManager1.StatusBar = barStatus;
        barManager1.ItemClick += barManager1_ItemClick;
        barManager1.LayoutUpgrade += barManager1_LayoutUpgrade;
        // 
        // barStandardButtons
        // 
        barStandardButtons.BarName = "barStandardButtons";
        barStandardButtons.DockCol = 0;
        barStandardButtons.DockRow = 1;
        barStandardButtons.DockStyle = BarDockStyle.Top;
        barStandardButtons.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuFileNew),
            new LinkPersistInfo(mnuFileOpen),
            new LinkPersistInfo(mnuFileSave),
            new LinkPersistInfo(mnuFilePrintView),
            new LinkPersistInfo(mnuEditDelete, true),
            new LinkPersistInfo(mnuEditUndo),
            new LinkPersistInfo(mnuEditRedo),
            new LinkPersistInfo(mnuEditCut, true),
            new LinkPersistInfo(mnuEditCopy),
            new LinkPersistInfo(mnuEditPaste)
        });
        barStandardButtons.OptionsBar.AllowQuickCustomization = false;
        barStandardButtons.OptionsBar.DisableCustomization = true;
        resources.ApplyResources(barStandardButtons, "barStandardButtons");
        // 
        // mnuFileNew
        // 
        resources.ApplyResources(mnuFileNew, "mnuFileNew");
        mnuFileNew.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileNew.Id = 5;
        mnuFileNew.ImageOptions.DisabledImageIndex = 5;
        mnuFileNew.ImageOptions.ImageIndex = (int)resources.GetObject("mnuFileNew.ImageOptions.ImageIndex");
        mnuFileNew.ItemShortcut = new BarShortcut(Keys.N | Keys.Control);
        mnuFileNew.Name = "mnuFileNew";
        mnuFileNew.Visibility = BarItemVisibility.Never;
        mnuFileNew.ItemClick += mnuFileNew_ItemClick;
        // 
        // mnuFileOpen
        // 
        resources.ApplyResources(mnuFileOpen, "mnuFileOpen");
        mnuFileOpen.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileOpen.Id = 9;
        mnuFileOpen.ImageOptions.DisabledImageIndex = 54;
        mnuFileOpen.ImageOptions.ImageIndex = (int)resources.GetObject("mnuFileOpen.ImageOptions.ImageIndex");
        mnuFileOpen.ItemShortcut = new BarShortcut(Keys.O | Keys.Control);
        mnuFileOpen.Name = "mnuFileOpen";
        mnuFileOpen.Visibility = BarItemVisibility.Never;
        mnuFileOpen.ItemClick += mnuFileOpen_ItemClick;
        // 
        // mnuFileSave
        // 
        resources.ApplyResources(mnuFileSave, "mnuFileSave");
        mnuFileSave.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileSave.Enabled = false;
        mnuFileSave.Id = 10;
        mnuFileSave.ImageOptions.DisabledImageIndex = 6;
        mnuFileSave.ImageOptions.ImageIndex = (int)resources.GetObject("mnuFileSave.ImageOptions.ImageIndex");
        mnuFileSave.ItemShortcut = new BarShortcut(Keys.S | Keys.Control);
        mnuFileSave.Name = "mnuFileSave";
        mnuFileSave.ItemClick += mnuFileSave_ItemClick;
        // 
        // mnuFilePrintView
        // 
        resources.ApplyResources(mnuFilePrintView, "mnuFilePrintView");
        mnuFilePrintView.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFilePrintView.Enabled = false;
        mnuFilePrintView.Id = 298;
        mnuFilePrintView.ImageOptions.DisabledImageIndex = 150;
        mnuFilePrintView.ImageOptions.ImageIndex = (int)resources.GetObject("mnuFilePrintView.ImageOptions.ImageIndex");
        mnuFilePrintView.ItemShortcut = new BarShortcut(Keys.P | Keys.Control);
        mnuFilePrintView.Name = "mnuFilePrintView";
        // 
        // mnuEditDelete
        // 
        resources.ApplyResources(mnuEditDelete, "mnuEditDelete");
        mnuEditDelete.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditDelete.Enabled = false;
        mnuEditDelete.Id = 170;
        mnuEditDelete.ImageOptions.DisabledImageIndex = 32;
        mnuEditDelete.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditDelete.ImageOptions.ImageIndex");
        mnuEditDelete.ItemShortcut = new BarShortcut(Keys.Delete);
        mnuEditDelete.Name = "mnuEditDelete";
        mnuEditDelete.ItemClick += mnuEditDelete_ItemClick;
        // 
        // mnuEditUndo
        // 
        mnuEditUndo.ButtonStyle = BarButtonStyle.DropDown;
        resources.ApplyResources(mnuEditUndo, "mnuEditUndo");
        mnuEditUndo.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditUndo.DropDownControl = popupMenuUndoMenu;
        mnuEditUndo.Enabled = false;
        mnuEditUndo.Id = 45;
        mnuEditUndo.ImageOptions.DisabledImageIndex = 17;
        mnuEditUndo.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditUndo.ImageOptions.ImageIndex");
        mnuEditUndo.ItemShortcut = new BarShortcut(Keys.Z | Keys.Control);
        mnuEditUndo.Name = "mnuEditUndo";
        mnuEditUndo.ItemClick += mnuEditUndo_ItemClick;
        // 
        // popupMenuUndoMenu
        // 
        popupMenuUndoMenu.Manager = barManager1;
        popupMenuUndoMenu.Name = "popupMenuUndoMenu";
        popupMenuUndoMenu.BeforePopup += popupMenuUndoMenu_BeforePopup;
        // 
        // mnuEditRedo
        // 
        resources.ApplyResources(mnuEditRedo, "mnuEditRedo");
        mnuEditRedo.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditRedo.Enabled = false;
        mnuEditRedo.Id = 46;
        mnuEditRedo.ImageOptions.DisabledImageIndex = 58;
        mnuEditRedo.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditRedo.ImageOptions.ImageIndex");
        mnuEditRedo.ItemShortcut = new BarShortcut(Keys.Y | Keys.Control);
        mnuEditRedo.Name = "mnuEditRedo";
        mnuEditRedo.ItemClick += mnuEditRedo_ItemClick;
        // 
        // mnuEditCut
        // 
        resources.ApplyResources(mnuEditCut, "mnuEditCut");
        mnuEditCut.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditCut.Enabled = false;
        mnuEditCut.Id = 19;
        mnuEditCut.ImageOptions.DisabledImageIndex = 26;
        mnuEditCut.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditCut.ImageOptions.ImageIndex");
        mnuEditCut.ItemShortcut = new BarShortcut(Keys.X | Keys.Control);
        mnuEditCut.Name = "mnuEditCut";
        mnuEditCut.ItemClick += mnuEditCut_ItemClick;
        // 
        // mnuEditCopy
        // 
        resources.ApplyResources(mnuEditCopy, "mnuEditCopy");
        mnuEditCopy.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditCopy.Enabled = false;
        mnuEditCopy.Id = 20;
        mnuEditCopy.ImageOptions.DisabledImageIndex = 52;
        mnuEditCopy.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditCopy.ImageOptions.ImageIndex");
        mnuEditCopy.ItemShortcut = new BarShortcut(Keys.C | Keys.Control);
        mnuEditCopy.Name = "mnuEditCopy";
        mnuEditCopy.ItemClick += mnuEditCopy_ItemClick;
        // 
        // mnuEditPaste
        // 
        resources.ApplyResources(mnuEditPaste, "mnuEditPaste");
        mnuEditPaste.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditPaste.Enabled = false;
        mnuEditPaste.Id = 21;
        mnuEditPaste.ImageOptions.DisabledImageIndex = 38;
        mnuEditPaste.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditPaste.ImageOptions.ImageIndex");
        mnuEditPaste.ItemShortcut = new BarShortcut(Keys.V | Keys.Control);
        mnuEditPaste.Name = "mnuEditPaste";
        mnuEditPaste.ItemClick += mnuEditPaste_ItemClick;
        // 
        // barMainMenu
        // 
        barMainMenu.BarName = "Main menu";
        barMainMenu.DockCol = 0;
        barMainMenu.DockRow = 0;
        barMainMenu.DockStyle = BarDockStyle.Top;
        barMainMenu.FloatLocation = new Point(136, 193);
        barMainMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuFile),
            new LinkPersistInfo(mnuEdit),
            new LinkPersistInfo(mnuView),
            new LinkPersistInfo(mnuTools)
        });
        barMainMenu.OptionsBar.MultiLine = true;
        barMainMenu.OptionsBar.UseWholeRow = true;
        resources.ApplyResources(barMainMenu, "barMainMenu");
        // 
        // mnuFile
        // 
        resources.ApplyResources(mnuFile, "mnuFile");
        mnuFile.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFile.Id = 8;
        mnuFile.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuFileNew),
            new LinkPersistInfo(mnuFileOpen),
            new LinkPersistInfo(mnuFileSave),
            new LinkPersistInfo(mnuFileSaveAs),
            new LinkPersistInfo(mnuFileClose),
            new LinkPersistInfo(mnuFileImport, true),
            new LinkPersistInfo(mnuPrintSub, true),
            new LinkPersistInfo(mnuFileExit, true),
            new LinkPersistInfo(mnuFileRecentFiles, true)
        });
        mnuFile.Name = "mnuFile";
        mnuFile.GetItemData += mnuFile_GetItemData;
        mnuFile.Popup += mnuFile_Popup;
        // 
        // mnuFileSaveAs
        // 
        resources.ApplyResources(mnuFileSaveAs, "mnuFileSaveAs");
        mnuFileSaveAs.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileSaveAs.Id = 11;
        mnuFileSaveAs.Name = "mnuFileSaveAs";
        mnuFileSaveAs.ItemClick += mnuFileSaveAs_ItemClick;
        // 
        // mnuFileClose
        // 
        resources.ApplyResources(mnuFileClose, "mnuFileClose");
        mnuFileClose.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileClose.Id = 12;
        mnuFileClose.Name = "mnuFileClose";
        mnuFileClose.Visibility = BarItemVisibility.Never;
        mnuFileClose.ItemClick += mnuFileClose_ItemClick;
        // 
        // mnuFileImport
        // 
        resources.ApplyResources(mnuFileImport, "mnuFileImport");
        mnuFileImport.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileImport.Id = 453;
        mnuFileImport.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuFileImportDXF),
            new LinkPersistInfo(mnuFileImportCSV),
            new LinkPersistInfo(mnuFileImportXML)
        });
        mnuFileImport.Name = "mnuFileImport";
        // 
        // mnuFileImportDXF
        // 
        resources.ApplyResources(mnuFileImportDXF, "mnuFileImportDXF");
        mnuFileImportDXF.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileImportDXF.Id = 454;
        mnuFileImportDXF.Name = "mnuFileImportDXF";
        mnuFileImportDXF.ItemClick += mnuFileImportDXF_ItemClick;
        // 
        // mnuFileImportCSV
        // 
        resources.ApplyResources(mnuFileImportCSV, "mnuFileImportCSV");
        mnuFileImportCSV.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileImportCSV.Id = 455;
        mnuFileImportCSV.Name = "mnuFileImportCSV";
        mnuFileImportCSV.ItemClick += mnuFileImportCSV_ItemClick;
        // 
        // mnuFileImportXML
        // 
        resources.ApplyResources(mnuFileImportXML, "mnuFileImportXML");
        mnuFileImportXML.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileImportXML.Id = 456;
        mnuFileImportXML.Name = "mnuFileImportXML";
        mnuFileImportXML.ItemClick += mnuFileImportXML_ItemClick;
        // 
        // mnuPrintSub
        // 
        resources.ApplyResources(mnuPrintSub, "mnuPrintSub");
        mnuPrintSub.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuPrintSub.Id = 146;
        mnuPrintSub.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuPrintReports),
            new LinkPersistInfo(mnuFilePrintView)
        });
        mnuPrintSub.Name = "mnuPrintSub";
        // 
        // mnuPrintReports
        // 
        resources.ApplyResources(mnuPrintReports, "mnuPrintReports");
        mnuPrintReports.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuPrintReports.Enabled = false;
        mnuPrintReports.Id = 147;
        mnuPrintReports.ImageOptions.DisabledImageIndex = 153;
        mnuPrintReports.ImageOptions.ImageIndex = (int)resources.GetObject("mnuPrintReports.ImageOptions.ImageIndex");
        mnuPrintReports.Name = "mnuPrintReports";
        // 
        // mnuFileExit
        // 
        resources.ApplyResources(mnuFileExit, "mnuFileExit");
        mnuFileExit.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileExit.Id = 16;
        mnuFileExit.Name = "mnuFileExit";
        mnuFileExit.ItemClick += mnuFileExit_ItemClick;
        // 
        // mnuFileRecentFiles
        // 
        resources.ApplyResources(mnuFileRecentFiles, "mnuFileRecentFiles");
        mnuFileRecentFiles.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFileRecentFiles.Id = 47;
        mnuFileRecentFiles.Name = "mnuFileRecentFiles";
        mnuFileRecentFiles.ListItemClick += mnuFileRecentFiles_ListItemClick;
        // 
        // mnuEdit
        // 
        resources.ApplyResources(mnuEdit, "mnuEdit");
        mnuEdit.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEdit.Id = 22;
        mnuEdit.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuEditUndo),
            new LinkPersistInfo(mnuEditRedo),
            new LinkPersistInfo(mnuEditCut, true),
            new LinkPersistInfo(mnuEditCopy),
            new LinkPersistInfo(mnuEditCopyImage),
            new LinkPersistInfo(mnuEditPaste),
            new LinkPersistInfo(mnuEditSelect, true),
            new LinkPersistInfo(mnuEditEdit),
            new LinkPersistInfo(mnuEditDelete),
            new LinkPersistInfo(mnuEditProperties, true),
            new LinkPersistInfo(mnuEditGradeLineObject)
        });
        mnuEdit.Name = "mnuEdit";
        mnuEdit.Popup += mnuEdit_Popup;
        // 
        // mnuEditCopyImage
        // 
        resources.ApplyResources(mnuEditCopyImage, "mnuEditCopyImage");
        mnuEditCopyImage.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditCopyImage.Id = 157;
        mnuEditCopyImage.Name = "mnuEditCopyImage";
        mnuEditCopyImage.ItemClick += mnuEditCopyImage_ItemClick;
        // 
        // mnuEditSelect
        // 
        resources.ApplyResources(mnuEditSelect, "mnuEditSelect");
        mnuEditSelect.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditSelect.Id = 163;
        mnuEditSelect.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuEditSelectAll),
            new LinkPersistInfo(mnuEditSelectNone),
            new LinkPersistInfo(mnuEditSelectLike),
            new LinkPersistInfo(mnuEditSelectExactly),
            new LinkPersistInfo(mnuEditSelectInvert)
        });
        mnuEditSelect.Name = "mnuEditSelect";
        // 
        // mnuEditSelectAll
        // 
        resources.ApplyResources(mnuEditSelectAll, "mnuEditSelectAll");
        mnuEditSelectAll.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditSelectAll.Id = 164;
        mnuEditSelectAll.Name = "mnuEditSelectAll";
        mnuEditSelectAll.ItemClick += mnuEditSelectAll_ItemClick;
        // 
        // mnuEditSelectNone
        // 
        resources.ApplyResources(mnuEditSelectNone, "mnuEditSelectNone");
        mnuEditSelectNone.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditSelectNone.Id = 165;
        mnuEditSelectNone.Name = "mnuEditSelectNone";
        mnuEditSelectNone.ItemClick += mnuEditSelectNone_ItemClick;
        // 
        // mnuEditSelectLike
        // 
        resources.ApplyResources(mnuEditSelectLike, "mnuEditSelectLike");
        mnuEditSelectLike.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditSelectLike.Id = 166;
        mnuEditSelectLike.Name = "mnuEditSelectLike";
        mnuEditSelectLike.ItemClick += mnuEditSelectLike_ItemClick;
        // 
        // mnuEditSelectExactly
        // 
        resources.ApplyResources(mnuEditSelectExactly, "mnuEditSelectExactly");
        mnuEditSelectExactly.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditSelectExactly.Id = 167;
        mnuEditSelectExactly.Name = "mnuEditSelectExactly";
        mnuEditSelectExactly.ItemClick += mnuEditSelectExactly_ItemClick;
        // 
        // mnuEditSelectInvert
        // 
        resources.ApplyResources(mnuEditSelectInvert, "mnuEditSelectInvert");
        mnuEditSelectInvert.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditSelectInvert.Id = 428;
        mnuEditSelectInvert.Name = "mnuEditSelectInvert";
        mnuEditSelectInvert.ItemClick += mnuEditSelectInvert_ItemClick;
        // 
        // mnuEditEdit
        // 
        resources.ApplyResources(mnuEditEdit, "mnuEditEdit");
        mnuEditEdit.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditEdit.Id = 169;
        mnuEditEdit.ImageOptions.DisabledImageIndex = 218;
        mnuEditEdit.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditEdit.ImageOptions.ImageIndex");
        mnuEditEdit.Name = "mnuEditEdit";
        mnuEditEdit.ItemClick += mnuEditEdit_ItemClick;
        // 
        // mnuEditProperties
        // 
        resources.ApplyResources(mnuEditProperties, "mnuEditProperties");
        mnuEditProperties.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditProperties.Id = 151;
        mnuEditProperties.ImageOptions.DisabledImageIndex = 252;
        mnuEditProperties.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEditProperties.ImageOptions.ImageIndex");
        mnuEditProperties.Name = "mnuEditProperties";
        mnuEditProperties.ItemClick += mnuEditProperties_ItemClick;
        // 
        // mnuEditGradeLineObject
        // 
        resources.ApplyResources(mnuEditGradeLineObject, "mnuEditGradeLineObject");
        mnuEditGradeLineObject.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditGradeLineObject.Id = 439;
        mnuEditGradeLineObject.Name = "mnuEditGradeLineObject";
        mnuEditGradeLineObject.ItemClick += mnuEditGradeLineObject_ItemClick;
        // 
        // mnuView
        // 
        resources.ApplyResources(mnuView, "mnuView");
        mnuView.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuView.Id = 23;
        mnuView.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuReverseDrawOrder),
            new LinkPersistInfo(mnuViewLayerManager, true),
            new LinkPersistInfo(mnuViewGrid, true),
            new LinkPersistInfo(mnuViewAxes)
        });
        mnuView.Name = "mnuView";
        mnuView.Popup += mnuView_Popup;
        // 
        // mnuReverseDrawOrder
        // 
        resources.ApplyResources(mnuReverseDrawOrder, "mnuReverseDrawOrder");
        mnuReverseDrawOrder.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuReverseDrawOrder.Id = 417;
        mnuReverseDrawOrder.Name = "mnuReverseDrawOrder";
        mnuReverseDrawOrder.ItemClick += mnuReverseDrawOrder_ItemClick;
        // 
        // mnuViewLayerManager
        // 
        resources.ApplyResources(mnuViewLayerManager, "mnuViewLayerManager");
        mnuViewLayerManager.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewLayerManager.Id = 57;
        mnuViewLayerManager.ImageOptions.DisabledImageIndex = 9;
        mnuViewLayerManager.ImageOptions.ImageIndex = (int)resources.GetObject("mnuViewLayerManager.ImageOptions.ImageIndex");
        mnuViewLayerManager.Name = "mnuViewLayerManager";
        mnuViewLayerManager.ItemClick += mnuViewLayerManager_ItemClick;
        // 
        // mnuViewGrid
        // 
        mnuViewGrid.AllowAllUp = true;
        resources.ApplyResources(mnuViewGrid, "mnuViewGrid");
        mnuViewGrid.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewGrid.Id = 300;
        mnuViewGrid.ImageOptions.DisabledImageIndex = 217;
        mnuViewGrid.ImageOptions.ImageIndex = (int)resources.GetObject("mnuViewGrid.ImageOptions.ImageIndex");
        mnuViewGrid.Name = "mnuViewGrid";
        // 
        // mnuViewAxes
        // 
        resources.ApplyResources(mnuViewAxes, "mnuViewAxes");
        mnuViewAxes.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewAxes.Id = 301;
        mnuViewAxes.ImageOptions.DisabledImageIndex = 236;
        mnuViewAxes.ImageOptions.ImageIndex = (int)resources.GetObject("mnuViewAxes.ImageOptions.ImageIndex");
        mnuViewAxes.Name = "mnuViewAxes";
        // 
        // mnuTools
        // 
        resources.ApplyResources(mnuTools, "mnuTools");
        mnuTools.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuTools.Id = 36;
        mnuTools.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuToolsConvert),
            new LinkPersistInfo(mnuToolsGeneralFunctions),
            new LinkPersistInfo(mnuToolsProfileRadiusEditor, true),
            new LinkPersistInfo(mnuToolsRadiusSegmentEditor)
        });
        mnuTools.Name = "mnuTools";
        // 
        // mnuToolsConvert
        // 
        resources.ApplyResources(mnuToolsConvert, "mnuToolsConvert");
        mnuToolsConvert.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsConvert.Id = 226;
        mnuToolsConvert.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuConvertObjectsToPoints),
            new LinkPersistInfo(mnConvertObjectsToGroupOfPoints),
            new LinkPersistInfo(mnuConvertObjectsToPolylines),
            new LinkPersistInfo(mnuConvertObjectsToPolygon),
            new LinkPersistInfo(mnuConvertCirclesToPolygons, true),
            new LinkPersistInfo(mnuConvertPolygonsToPolylines),
            new LinkPersistInfo(mnuConvertPolylinesToPolygons),
            new LinkPersistInfo(mnuToolsConvertPolylineToProfile, true)
        });
        mnuToolsConvert.Name = "mnuToolsConvert";
        // 
        // mnuConvertObjectsToPoints
        // 
        resources.ApplyResources(mnuConvertObjectsToPoints, "mnuConvertObjectsToPoints");
        mnuConvertObjectsToPoints.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuConvertObjectsToPoints.Id = 462;
        mnuConvertObjectsToPoints.Name = "mnuConvertObjectsToPoints";
        mnuConvertObjectsToPoints.ItemClick += mnuConvertObjectsToPoints_ItemClick;
        // 
        // mnConvertObjectsToGroupOfPoints
        // 
        resources.ApplyResources(mnConvertObjectsToGroupOfPoints, "mnConvertObjectsToGroupOfPoints");
        mnConvertObjectsToGroupOfPoints.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnConvertObjectsToGroupOfPoints.Id = 463;
        mnConvertObjectsToGroupOfPoints.Name = "mnConvertObjectsToGroupOfPoints";
        mnConvertObjectsToGroupOfPoints.ItemClick += mnConvertObjectsToGroupOfPoints_ItemClick;
        // 
        // mnuConvertObjectsToPolylines
        // 
        resources.ApplyResources(mnuConvertObjectsToPolylines, "mnuConvertObjectsToPolylines");
        mnuConvertObjectsToPolylines.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuConvertObjectsToPolylines.Id = 464;
        mnuConvertObjectsToPolylines.Name = "mnuConvertObjectsToPolylines";
        mnuConvertObjectsToPolylines.ItemClick += mnuConvertObjectsToPolylines_ItemClick;
        // 
        // mnuConvertObjectsToPolygon
        // 
        resources.ApplyResources(mnuConvertObjectsToPolygon, "mnuConvertObjectsToPolygon");
        mnuConvertObjectsToPolygon.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuConvertObjectsToPolygon.Id = 465;
        mnuConvertObjectsToPolygon.Name = "mnuConvertObjectsToPolygon";
        mnuConvertObjectsToPolygon.ItemClick += mnuConvertObjectsToPolygon_ItemClick;
        // 
        // mnuConvertCirclesToPolygons
        // 
        resources.ApplyResources(mnuConvertCirclesToPolygons, "mnuConvertCirclesToPolygons");
        mnuConvertCirclesToPolygons.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuConvertCirclesToPolygons.Id = 466;
        mnuConvertCirclesToPolygons.Name = "mnuConvertCirclesToPolygons";
        mnuConvertCirclesToPolygons.ItemClick += mnuConvertCirclesToPolygons_ItemClick;
        // 
        // mnuConvertPolygonsToPolylines
        // 
        resources.ApplyResources(mnuConvertPolygonsToPolylines, "mnuConvertPolygonsToPolylines");
        mnuConvertPolygonsToPolylines.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuConvertPolygonsToPolylines.Id = 467;
        mnuConvertPolygonsToPolylines.Name = "mnuConvertPolygonsToPolylines";
        mnuConvertPolygonsToPolylines.ItemClick += mnuConvertPolygonsToPolylines_ItemClick;
        // 
        // mnuConvertPolylinesToPolygons
        // 
        resources.ApplyResources(mnuConvertPolylinesToPolygons, "mnuConvertPolylinesToPolygons");
        mnuConvertPolylinesToPolygons.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuConvertPolylinesToPolygons.Id = 468;
        mnuConvertPolylinesToPolygons.Name = "mnuConvertPolylinesToPolygons";
        mnuConvertPolylinesToPolygons.ItemClick += mnuConvertPolylinesToPolygons_ItemClick;
        // 
        // mnuToolsConvertPolylineToProfile
        // 
        resources.ApplyResources(mnuToolsConvertPolylineToProfile, "mnuToolsConvertPolylineToProfile");
        mnuToolsConvertPolylineToProfile.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsConvertPolylineToProfile.Id = 461;
        mnuToolsConvertPolylineToProfile.Name = "mnuToolsConvertPolylineToProfile";
        mnuToolsConvertPolylineToProfile.ItemClick += mnuToolsConvertPolylineToProfile_ItemClick;
        // 
        // mnuToolsGeneralFunctions
        // 
        resources.ApplyResources(mnuToolsGeneralFunctions, "mnuToolsGeneralFunctions");
        mnuToolsGeneralFunctions.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsGeneralFunctions.Id = 425;
        mnuToolsGeneralFunctions.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuToolsGeneralExpandPolygon),
            new LinkPersistInfo(mnuToolsGeneralMoveCopyEntities)
        });
        mnuToolsGeneralFunctions.Name = "mnuToolsGeneralFunctions";
        // 
        // mnuToolsGeneralExpandPolygon
        // 
        resources.ApplyResources(mnuToolsGeneralExpandPolygon, "mnuToolsGeneralExpandPolygon");
        mnuToolsGeneralExpandPolygon.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsGeneralExpandPolygon.Id = 426;
        mnuToolsGeneralExpandPolygon.Name = "mnuToolsGeneralExpandPolygon";
        mnuToolsGeneralExpandPolygon.ItemClick += mnuToolsGeneralExpandPolygon_ItemClick;
        // 
        // mnuToolsGeneralMoveCopyEntities
        // 
        resources.ApplyResources(mnuToolsGeneralMoveCopyEntities, "mnuToolsGeneralMoveCopyEntities");
        mnuToolsGeneralMoveCopyEntities.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsGeneralMoveCopyEntities.Id = 427;
        mnuToolsGeneralMoveCopyEntities.Name = "mnuToolsGeneralMoveCopyEntities";
        mnuToolsGeneralMoveCopyEntities.ItemClick += mnuToolsGeneralMoveCopyEntities_ItemClick;
        // 
        // mnuToolsProfileRadiusEditor
        // 
        resources.ApplyResources(mnuToolsProfileRadiusEditor, "mnuToolsProfileRadiusEditor");
        mnuToolsProfileRadiusEditor.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsProfileRadiusEditor.Id = 459;
        mnuToolsProfileRadiusEditor.Name = "mnuToolsProfileRadiusEditor";
        mnuToolsProfileRadiusEditor.ItemClick += mnuToolsProfileRadiusEditor_ItemClick;
        // 
        // mnuToolsRadiusSegmentEditor
        // 
        resources.ApplyResources(mnuToolsRadiusSegmentEditor, "mnuToolsRadiusSegmentEditor");
        mnuToolsRadiusSegmentEditor.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsRadiusSegmentEditor.Id = 460;
        mnuToolsRadiusSegmentEditor.Name = "mnuToolsRadiusSegmentEditor";
        mnuToolsRadiusSegmentEditor.ItemClick += mnuToolsRadiusSegmentEditor_ItemClick;
        // 
        // barStatus
        // 
        barStatus.BarName = "Status bar";
        barStatus.CanDockStyle = BarCanDockStyle.Bottom;
        barStatus.DockCol = 0;
        barStatus.DockRow = 0;
        barStatus.DockStyle = BarDockStyle.Bottom;
        barStatus.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(barStaticItemModified),
            new LinkPersistInfo(barLocationLabel),
            new LinkPersistInfo(BarLinkUserDefines.Width, barLayerCombo, " ", false, true, true, 150),
            new LinkPersistInfo(mnuStatusGridLabel),
            new LinkPersistInfo(mnuStatusGridSpacing),
            new LinkPersistInfo(barStatusLabel)
        });
        barStatus.OptionsBar.AllowQuickCustomization = false;
        barStatus.OptionsBar.DrawDragBorder = false;
        barStatus.OptionsBar.UseWholeRow = true;
        resources.ApplyResources(barStatus, "barStatus");
        // 
        // barStaticItemModified
        // 
        barStaticItemModified.AutoSize = BarStaticItemSize.None;
        resources.ApplyResources(barStaticItemModified, "barStaticItemModified");
        barStaticItemModified.CategoryGuid = new Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
        barStaticItemModified.Id = 0;
        barStaticItemModified.ItemAppearance.Normal.Font = (Font)resources.GetObject("barStaticItemModified.ItemAppearance.Normal.Font");
        barStaticItemModified.ItemAppearance.Normal.Options.UseFont = true;
        barStaticItemModified.Name = "barStaticItemModified";
        barStaticItemModified.TextAlignment = StringAlignment.Center;
        barStaticItemModified.Width = 70;
        // 
        // barLocationLabel
        // 
        barLocationLabel.AutoSize = BarStaticItemSize.None;
        resources.ApplyResources(barLocationLabel, "barLocationLabel");
        barLocationLabel.CategoryGuid = new Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
        barLocationLabel.Id = 1;
        barLocationLabel.Name = "barLocationLabel";
        barLocationLabel.TextAlignment = StringAlignment.Center;
        barLocationLabel.Width = 200;
        // 
        // barLayerCombo
        // 
        resources.ApplyResources(barLayerCombo, "barLayerCombo");
        barLayerCombo.CategoryGuid = new Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
        barLayerCombo.Edit = repositoryItemComboLayers;
        barLayerCombo.Id = 295;
        barLayerCombo.Name = "barLayerCombo";
        barLayerCombo.EditValueChanged += barLayerCombo_EditValueChanged;
        // 
        // repositoryItemComboLayers
        // 
        resources.ApplyResources(repositoryItemComboLayers, "repositoryItemComboLayers");
        repositoryItemComboLayers.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboLayers.Buttons"))
        });
        repositoryItemComboLayers.Name = "repositoryItemComboLayers";
        repositoryItemComboLayers.Sorted = true;
        repositoryItemComboLayers.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        // 
        // mnuStatusGridLabel
        // 
        mnuStatusGridLabel.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        resources.ApplyResources(mnuStatusGridLabel, "mnuStatusGridLabel");
        mnuStatusGridLabel.CategoryGuid = new Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
        mnuStatusGridLabel.Id = 443;
        mnuStatusGridLabel.Name = "mnuStatusGridLabel";
        // 
        // mnuStatusGridSpacing
        // 
        resources.ApplyResources(mnuStatusGridSpacing, "mnuStatusGridSpacing");
        mnuStatusGridSpacing.CategoryGuid = new Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
        mnuStatusGridSpacing.Edit = repositoryItemSpinEdit4;
        mnuStatusGridSpacing.Id = 442;
        mnuStatusGridSpacing.Name = "mnuStatusGridSpacing";
        // 
        // repositoryItemSpinEdit4
        // 
        resources.ApplyResources(repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
        repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton()
        });
        repositoryItemSpinEdit4.DisplayFormat.FormatString = "f1";
        repositoryItemSpinEdit4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        repositoryItemSpinEdit4.EditFormat.FormatString = "f1";
        repositoryItemSpinEdit4.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        repositoryItemSpinEdit4.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        repositoryItemSpinEdit4.Mask.EditMask = resources.GetString("repositoryItemSpinEdit4.Mask.EditMask");
        repositoryItemSpinEdit4.MaxValue = new decimal(new int[] { 10, 0, 0, 0 });
        repositoryItemSpinEdit4.MinValue = new decimal(new int[] { 1, 0, 0, 65536 });
        repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
        repositoryItemSpinEdit4.EditValueChanged += repositoryItemSpinEdit4_EditValueChanged;
        // 
        // barStatusLabel
        // 
        barStatusLabel.AutoSize = BarStaticItemSize.Spring;
        resources.ApplyResources(barStatusLabel, "barStatusLabel");
        barStatusLabel.CategoryGuid = new Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
        barStatusLabel.Id = 3;
        barStatusLabel.Name = "barStatusLabel";
        barStatusLabel.Width = 32;
        // 
        // barViewTools
        // 
        barViewTools.BarName = "barViewTools";
        barViewTools.DockCol = 1;
        barViewTools.DockRow = 1;
        barViewTools.DockStyle = BarDockStyle.Top;
        barViewTools.FloatLocation = new Point(28, 273);
        barViewTools.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuEVSelectTool),
            new LinkPersistInfo(mnuZoomTool),
            new LinkPersistInfo(mnuZoomInTool),
            new LinkPersistInfo(mnuZoomOutTool),
            new LinkPersistInfo(mnuUndoZoomTool),
            new LinkPersistInfo(mnuRotateViewsTool),
            new LinkPersistInfo(mnuPanTool),
            new LinkPersistInfo(mnuZoomAllTool),
            new LinkPersistInfo(mnuNorthTool),
            new LinkPersistInfo(mnu3DRotateTool),
            new LinkPersistInfo(mnuViewLayerManager),
            new LinkPersistInfo(mnuViewGridButton),
            new LinkPersistInfo(mnuViewSnapToGrid)
        });
        barViewTools.OptionsBar.AllowQuickCustomization = false;
        barViewTools.OptionsBar.DisableCustomization = true;
        resources.ApplyResources(barViewTools, "barViewTools");
        barViewTools.Visible = false;
        // 
        // mnuEVSelectTool
        // 
        mnuEVSelectTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuEVSelectTool, "mnuEVSelectTool");
        mnuEVSelectTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuEVSelectTool.GroupIndex = 2;
        mnuEVSelectTool.Id = 89;
        mnuEVSelectTool.ImageOptions.DisabledImageIndex = 8;
        mnuEVSelectTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuEVSelectTool.ImageOptions.ImageIndex");
        mnuEVSelectTool.Name = "mnuEVSelectTool";
        mnuEVSelectTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuZoomTool
        // 
        mnuZoomTool.AllowAllUp = true;
        mnuZoomTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuZoomTool, "mnuZoomTool");
        mnuZoomTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuZoomTool.GroupIndex = 1;
        mnuZoomTool.Id = 91;
        mnuZoomTool.ImageOptions.DisabledImageIndex = 16;
        mnuZoomTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex");
        mnuZoomTool.Name = "mnuZoomTool";
        mnuZoomTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuZoomInTool
        // 
        resources.ApplyResources(mnuZoomInTool, "mnuZoomInTool");
        mnuZoomInTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuZoomInTool.Id = 92;
        mnuZoomInTool.ImageOptions.DisabledImageIndex = 34;
        mnuZoomInTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex");
        mnuZoomInTool.Name = "mnuZoomInTool";
        mnuZoomInTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuZoomOutTool
        // 
        resources.ApplyResources(mnuZoomOutTool, "mnuZoomOutTool");
        mnuZoomOutTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuZoomOutTool.Id = 93;
        mnuZoomOutTool.ImageOptions.DisabledImageIndex = 36;
        mnuZoomOutTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex");
        mnuZoomOutTool.Name = "mnuZoomOutTool";
        mnuZoomOutTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuUndoZoomTool
        // 
        resources.ApplyResources(mnuUndoZoomTool, "mnuUndoZoomTool");
        mnuUndoZoomTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuUndoZoomTool.Id = 94;
        mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 22;
        mnuUndoZoomTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex");
        mnuUndoZoomTool.Name = "mnuUndoZoomTool";
        mnuUndoZoomTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuRotateViewsTool
        // 
        resources.ApplyResources(mnuRotateViewsTool, "mnuRotateViewsTool");
        mnuRotateViewsTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuRotateViewsTool.Id = 95;
        mnuRotateViewsTool.ImageOptions.DisabledImageIndex = 72;
        mnuRotateViewsTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuRotateViewsTool.ImageOptions.ImageIndex");
        mnuRotateViewsTool.Name = "mnuRotateViewsTool";
        mnuRotateViewsTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuPanTool
        // 
        mnuPanTool.AllowAllUp = true;
        mnuPanTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuPanTool, "mnuPanTool");
        mnuPanTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuPanTool.GroupIndex = 1;
        mnuPanTool.Id = 97;
        mnuPanTool.ImageOptions.DisabledImageIndex = 24;
        mnuPanTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuPanTool.ImageOptions.ImageIndex");
        mnuPanTool.Name = "mnuPanTool";
        mnuPanTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuZoomAllTool
        // 
        resources.ApplyResources(mnuZoomAllTool, "mnuZoomAllTool");
        mnuZoomAllTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuZoomAllTool.Id = 98;
        mnuZoomAllTool.ImageOptions.DisabledImageIndex = 20;
        mnuZoomAllTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex");
        mnuZoomAllTool.Name = "mnuZoomAllTool";
        // 
        // mnuNorthTool
        // 
        mnuNorthTool.AllowAllUp = true;
        mnuNorthTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuNorthTool, "mnuNorthTool");
        mnuNorthTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuNorthTool.GroupIndex = 1;
        mnuNorthTool.Id = 99;
        mnuNorthTool.ImageOptions.DisabledImageIndex = 40;
        mnuNorthTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuNorthTool.ImageOptions.ImageIndex");
        mnuNorthTool.Name = "mnuNorthTool";
        mnuNorthTool.Visibility = BarItemVisibility.Never;
        // 
        // mnu3DRotateTool
        // 
        mnu3DRotateTool.AllowAllUp = true;
        mnu3DRotateTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnu3DRotateTool, "mnu3DRotateTool");
        mnu3DRotateTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnu3DRotateTool.GroupIndex = 1;
        mnu3DRotateTool.Id = 90;
        mnu3DRotateTool.ImageOptions.DisabledImageIndex = 42;
        mnu3DRotateTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex");
        mnu3DRotateTool.Name = "mnu3DRotateTool";
        mnu3DRotateTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuViewGridButton
        // 
        mnuViewGridButton.AllowAllUp = true;
        mnuViewGridButton.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuViewGridButton, "mnuViewGridButton");
        mnuViewGridButton.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewGridButton.Id = 441;
        mnuViewGridButton.ImageOptions.DisabledImageIndex = 217;
        mnuViewGridButton.ImageOptions.ImageIndex = (int)resources.GetObject("mnuViewGridButton.ImageOptions.ImageIndex");
        mnuViewGridButton.Name = "mnuViewGridButton";
        mnuViewGridButton.ItemClick += mnuViewGridButton_ItemClick;
        // 
        // mnuViewSnapToGrid
        // 
        mnuViewSnapToGrid.AllowAllUp = true;
        mnuViewSnapToGrid.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuViewSnapToGrid, "mnuViewSnapToGrid");
        mnuViewSnapToGrid.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewSnapToGrid.Id = 440;
        mnuViewSnapToGrid.ImageOptions.DisabledImageIndex = 269;
        mnuViewSnapToGrid.ImageOptions.ImageIndex = (int)resources.GetObject("mnuViewSnapToGrid.ImageOptions.ImageIndex");
        mnuViewSnapToGrid.Name = "mnuViewSnapToGrid";
        mnuViewSnapToGrid.ItemClick += mnuViewSnapToGrid_ItemClick;
        // 
        // barDrawingTools
        // 
        barDrawingTools.BarName = "barDrawingTools";
        barDrawingTools.DockCol = 0;
        barDrawingTools.DockRow = 2;
        barDrawingTools.DockStyle = BarDockStyle.Top;
        barDrawingTools.FloatLocation = new Point(80, 306);
        barDrawingTools.LinksPersistInfo.AddRange(new LinkPersistInfo[]
        {
            new LinkPersistInfo(mnuPointTool),
            new LinkPersistInfo(mnuTextTool),
            new LinkPersistInfo(mnuCircleTool),
            new LinkPersistInfo(mnuSimpleLineTool),
            new LinkPersistInfo(mnuPolyLineTool),
            new LinkPersistInfo(mnuPolyGonTool),
            new LinkPersistInfo(mnuRadiusTool),
            new LinkPersistInfo(mnuToolsImageTool),
            new LinkPersistInfo(mnuMeasureTool),
            new LinkPersistInfo(mnuDimensionTool)
        });
        barDrawingTools.OptionsBar.AllowQuickCustomization = false;
        barDrawingTools.OptionsBar.DisableCustomization = true;
        resources.ApplyResources(barDrawingTools, "barDrawingTools");
        barDrawingTools.Visible = false;
        // 
        // mnuPointTool
        // 
        mnuPointTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuPointTool, "mnuPointTool");
        mnuPointTool.CategoryGuid = new Guid("d170e1af-4238-489e-84c4-4527405a949e");
        mnuPointTool.GroupIndex = 2;
        mnuPointTool.Id = 104;
        mnuPointTool.ImageOptions.DisabledImageIndex = 44;
        mnuPointTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuPointTool.ImageOptions.ImageIndex");
        mnuPointTool.Name = "mnuPointTool";
        mnuPointTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuTextTool
        // 
        mnuTextTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuTextTool, "mnuTextTool");
        mnuTextTool.CategoryGuid = new Guid("d170e1af-4238-489e-84c4-4527405a949e");
        mnuTextTool.GroupIndex = 2;
        mnuTextTool.Id = 105;
        mnuTextTool.ImageOptions.DisabledImageIndex = 46;
        mnuTextTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuTextTool.ImageOptions.ImageIndex");
        mnuTextTool.Name = "mnuTextTool";
        mnuTextTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuCircleTool
        // 
        mnuCircleTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuCircleTool, "mnuCircleTool");
        mnuCircleTool.CategoryGuid = new Guid("d170e1af-4238-489e-84c4-4527405a949e");
        mnuCircleTool.GroupIndex = 2;
        mnuCircleTool.Id = 114;
        mnuCircleTool.ImageOptions.DisabledImageIndex = 85;
        mnuCircleTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuCircleTool.ImageOptions.ImageIndex");
        mnuCircleTool.Name = "mnuCircleTool";
        // 
        // mnuSimpleLineTool
        // 
        mnuSimpleLineTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuSimpleLineTool, "mnuSimpleLineTool");
        mnuSimpleLineTool.CategoryGuid = new Guid("d170e1af-4238-489e-84c4-4527405a949e");
        mnuSimpleLineTool.GroupIndex = 2;
        mnuSimpleLineTool.Id = 106;
        mnuSimpleLineTool.ImageOptions.DisabledImageIndex = 273;
        mnuSimpleLineTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuSimpleLineTool.ImageOptions.ImageIndex");
        mnuSimpleLineTool.Name = "mnuSimpleLineTool";
        // 
        // mnuPolyLineTool
        // 
        mnuPolyLineTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuPolyLineTool, "mnuPolyLineTool");
        mnuPolyLineTool.CategoryGuid = new Guid("d170e1af-4238-489e-84c4-4527405a949e");
        mnuPolyLineTool.GroupIndex = 2;
        mnuPolyLineTool.Id = 110;
        mnuPolyLineTool.ImageOptions.DisabledImageIndex = 48;
        mnuPolyLineTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuPolyLineTool.ImageOptions.ImageIndex");
        mnuPolyLineTool.Name = "mnuPolyLineTool";
        mnuPolyLineTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuPolyGonTool
        // 
        mnuPolyGonTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuPolyGonTool, "mnuPolyGonTool");
        mnuPolyGonTool.CategoryGuid = new Guid("d170e1af-4238-489e-84c4-4527405a949e");
        mnuPolyGonTool.GroupIndex = 2;
        mnuPolyGonTool.Id = 111;
        mnuPolyGonTool.ImageOptions.DisabledImageIndex = 63;
        mnuPolyGonTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuPolyGonTool.ImageOptions.ImageIndex");
        mnuPolyGonTool.Name = "mnuPolyGonTool";
        mnuPolyGonTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuRadiusTool
        // 
        resources.ApplyResources(mnuRadiusTool, "mnuRadiusTool");
        mnuRadiusTool.CategoryGuid = new Guid("d170e1af-4238-489e-84c4-4527405a949e");
        mnuRadiusTool.Id = 458;
        mnuRadiusTool.ImageOptions.DisabledImageIndex = 277;
        mnuRadiusTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuRadiusTool.ImageOptions.ImageIndex");
        mnuRadiusTool.Name = "mnuRadiusTool";
        // 
        // mnuToolsImageTool
        // 
        resources.ApplyResources(mnuToolsImageTool, "mnuToolsImageTool");
        mnuToolsImageTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuToolsImageTool.Id = 457;
        mnuToolsImageTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuToolsImageTool.ImageOptions.ImageIndex");
        mnuToolsImageTool.Name = "mnuToolsImageTool";
        // 
        // mnuMeasureTool
        // 
        mnuMeasureTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuMeasureTool, "mnuMeasureTool");
        mnuMeasureTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuMeasureTool.GroupIndex = 2;
        mnuMeasureTool.Id = 96;
        mnuMeasureTool.ImageOptions.DisabledImageIndex = 64;
        mnuMeasureTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuMeasureTool.ImageOptions.ImageIndex");
        mnuMeasureTool.Name = "mnuMeasureTool";
        // 
        // mnuDimensionTool
        // 
        mnuDimensionTool.ButtonStyle = BarButtonStyle.Check;
        resources.ApplyResources(mnuDimensionTool, "mnuDimensionTool");
        mnuDimensionTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuDimensionTool.GroupIndex = 2;
        mnuDimensionTool.Id = 294;
        mnuDimensionTool.ImageOptions.DisabledImageIndex = 87;
        mnuDimensionTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuDimensionTool.ImageOptions.ImageIndex");
        mnuDimensionTool.Name = "mnuDimensionTool";
        // 
        // barAndDockingController1
        // 
        barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
        // 
        // barDockControlTop
        // 
        barDockControlTop.CausesValidation = false;
        resources.ApplyResources(barDockControlTop, "barDockControlTop");
        barDockControlTop.Manager = barManager1;
        // 
        // barDockControlBottom
        // 
        barDockControlBottom.CausesValidation = false;
        resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
        barDockControlBottom.Manager = barManager1;
        // 
        // barDockControlLeft
        // 
        barDockControlLeft.CausesValidation = false;
        resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
        barDockControlLeft.Manager = barManager1;
        // 
        // barDockControlRight
        // 
        barDockControlRight.CausesValidation = false;
        resources.ApplyResources(barDockControlRight, "barDockControlRight");
        barDockControlRight.Manager = barManager1;
        // 
        // dockManager1
        // 
        dockManager1.AutoHideContainers.AddRange(new AutoHideContainer[] { hideContainerRight });
        dockManager1.Controller = barAndDockingController1;
        dockManager1.Form = this;
        dockManager1.LayoutVersion = "1";
        dockManager1.MenuManager = barManager1;
        dockManager1.TopZIndexControls.AddRange(new string[]
        {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"
        });
        dockManager1.Sizing += dockManager1_Sizing;
        // 
        // hideContainerRight
        // 
        hideContainerRight.BackColor = Color.FromArgb(240, 240, 240);
        hideContainerRight.Controls.Add(dockLayerManager);
        resources.ApplyResources(hideContainerRight, "hideContainerRight");
        hideContainerRight.Name = "hideContainerRight";
        // 
        // dockLayerManager
        // 
        dockLayerManager.Controls.Add(controlContainer1);
        dockLayerManager.Dock = DockingStyle.Right;
        dockLayerManager.ID = new Guid("4d428b06-a5c9-4a1c-96b9-63876428465c");
        resources.ApplyResources(dockLayerManager, "dockLayerManager");
        dockLayerManager.Name = "dockLayerManager";
        dockLayerManager.OriginalSize = new Size(188, 144);
        dockLayerManager.SavedDock = DockingStyle.Right;
        dockLayerManager.SavedIndex = 0;
        dockLayerManager.Visibility = DockVisibility.AutoHide;
        // 
        // controlContainer1
        // 
        controlContainer1.Controls.Add(frmLayerManager1);
        resources.ApplyResources(controlContainer1, "controlContainer1");
        controlContainer1.Name = "controlContainer1";
        // 
        // frmLayerManager1
        // 
        frmLayerManager1.DataOwner = null;
        resources.ApplyResources(frmLayerManager1, "frmLayerManager1");
        frmLayerManager1.Name = "frmLayerManager1";
        frmLayerManager1.ToolManager = null;
        frmLayerManager1.UniqueID = "LAYER_MANAGER";
        // 
        // imageCollection1
        // 
        resources.ApplyResources(imageCollection1, "imageCollection1");
        imageCollection1.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollection1.ImageStream");
        imageCollection1.Images.SetKeyName(0, "OR2746_icons_layers.png");
        imageCollection1.Images.SetKeyName(1, "OR2746_icons_pointer.png");
        imageCollection1.Images.SetKeyName(2, "OR2746_icons_cancel.png");
        imageCollection1.Images.SetKeyName(3, "OR2746_icons_save.png");
        imageCollection1.Images.SetKeyName(4, "OR2746_icons_new.png");
        imageCollection1.Images.SetKeyName(5, "OR2746_icons_new_disabled.png");
        imageCollection1.Images.SetKeyName(6, "OR2746_icons_save_disabled.png");
        imageCollection1.Images.SetKeyName(7, "OR2746_icons_cancel_disabled.png");
        imageCollection1.Images.SetKeyName(8, "OR2746_icons_pointer_disabled.png");
        imageCollection1.Images.SetKeyName(9, "OR2746_icons_layers_disabled.png");
        imageCollection1.Images.SetKeyName(10, "OR2746_Icons_freeze.png");
        imageCollection1.Images.SetKeyName(11, "OR2746_Icons_hash.png");
        imageCollection1.Images.SetKeyName(12, "OR2746_Icons_eye.png");
        imageCollection1.Images.SetKeyName(13, "OR2746_Icons_lock.png");
        imageCollection1.Images.SetKeyName(14, "OR2746_Icons_TX.png");
        imageCollection1.Images.SetKeyName(15, "OR2746_icons_ZoomSelected.png");
        imageCollection1.Images.SetKeyName(16, "OR2746_icons_ZoomSelected_disabled.png");
        imageCollection1.Images.SetKeyName(17, "OR2746_icons_Undo_disabled.png");
        imageCollection1.Images.SetKeyName(18, "OR2746_icons_Undo.png");
        imageCollection1.Images.SetKeyName(19, "OR2746_icons_ZoomArea.png");
        imageCollection1.Images.SetKeyName(20, "OR2746_icons_ZoomArea_disabled.png");
        imageCollection1.Images.SetKeyName(21, "OR2746_icons_ZoomLast.png");
        imageCollection1.Images.SetKeyName(22, "OR2746_icons_ZoomLast_disabled.png");
        imageCollection1.Images.SetKeyName(23, "OR2746_icons_Hand.png");
        imageCollection1.Images.SetKeyName(24, "OR2746_icons_Hand_disabled.png");
        imageCollection1.Images.SetKeyName(25, "OR2746_icons_Cut.png");
        imageCollection1.Images.SetKeyName(26, "OR2746_icons_Cut_disabled.png");
        imageCollection1.Images.SetKeyName(27, "OR2746_icons_Print.png");
        imageCollection1.Images.SetKeyName(28, "OR2746_icons_Print_disabled.png");
        imageCollection1.Images.SetKeyName(29, "OR2746_icons_Reports.png");
        imageCollection1.Images.SetKeyName(30, "OR2746_icons_Reports_disabled.png");
        imageCollection1.Images.SetKeyName(31, "OR2746_icons_Delete.png");
        imageCollection1.Images.SetKeyName(32, "OR2746_icons_Delete_disabled.png");
        imageCollection1.Images.SetKeyName(33, "OR2746_icons_ZoomIn.png");
        imageCollection1.Images.SetKeyName(34, "OR2746_icons_ZoomIn_disabled.png");
        imageCollection1.Images.SetKeyName(35, "OR2746_icons_ZoomOut.png");
        imageCollection1.Images.SetKeyName(36, "OR2746_icons_ZoomOut_disabled.png");
        imageCollection1.Images.SetKeyName(37, "OR2746_icons_Copy.png");
        imageCollection1.Images.SetKeyName(38, "OR2746_icons_Copy_disabled.png");
        imageCollection1.Images.SetKeyName(39, "OR2746_icons_RotateNorth.png");
        imageCollection1.Images.SetKeyName(40, "OR2746_icons_RotateNorth_disabled.png");
        imageCollection1.Images.SetKeyName(41, "OR2746_icons_Rotate3D.png");
        imageCollection1.Images.SetKeyName(42, "OR2746_icons_Rotate3D_disabled.png");
        imageCollection1.Images.SetKeyName(43, "OR2746_icons_Point.png");
        imageCollection1.Images.SetKeyName(44, "OR2746_icons_Point_disabled.png");
        imageCollection1.Images.SetKeyName(45, "OR2746_icons_Type.png");
        imageCollection1.Images.SetKeyName(46, "OR2746_icons_Type_disabled.png");
        imageCollection1.Images.SetKeyName(47, "OR2746_icons_Line.png");
        imageCollection1.Images.SetKeyName(48, "OR2746_icons_Line_disabled.png");
        imageCollection1.Images.SetKeyName(49, "OR2746_icons_Accept.png");
        imageCollection1.Images.SetKeyName(50, "OR2746_icons_Accept_disabled.png");
        imageCollection1.Images.SetKeyName(51, "OR2746_icons_Paste.png");
        imageCollection1.Images.SetKeyName(52, "OR2746_icons_Paste_disabled.png");
        imageCollection1.Images.SetKeyName(53, "OR2746_icons_Open.png");
        imageCollection1.Images.SetKeyName(54, "OR2746_icons_Open_disabled.png");
        imageCollection1.Images.SetKeyName(55, "OR2746_icons_Search.png");
        imageCollection1.Images.SetKeyName(56, "OR2746_icons_Search_disabled.png");
        imageCollection1.Images.SetKeyName(57, "OR2746_icons_Redo.png");
        imageCollection1.Images.SetKeyName(58, "OR2746_icons_Redo_disabled.png");
        imageCollection1.Images.SetKeyName(59, "OR2746_icons_Unlock.png");
        imageCollection1.Images.SetKeyName(60, "OR2746_icons_Hole.png");
        imageCollection1.Images.SetKeyName(61, "OR2746_icons_Measure.png");
        imageCollection1.Images.SetKeyName(62, "OR2746_icons_Polygon.png");
        imageCollection1.Images.SetKeyName(63, "OR2746_icons_Polygon_disabled.png");
        imageCollection1.Images.SetKeyName(64, "OR2746_icons_Measure_disabled.png");
        imageCollection1.Images.SetKeyName(65, "OR2746_icons_HoleTag_disabled.png");
        imageCollection1.Images.SetKeyName(66, "OR2746_icons_LeadIn_disabled.png");
        imageCollection1.Images.SetKeyName(67, "OR2746_icons_Hole_disabled.png");
        imageCollection1.Images.SetKeyName(68, "OR2746_icons_Unlock_disabled.png");
        imageCollection1.Images.SetKeyName(69, "OR2746_icons_Lock_disabled.png");
        imageCollection1.Images.SetKeyName(70, "OR2746_icons_LeadIn.png");
        imageCollection1.Images.SetKeyName(71, "OR2746_icons_HoleTag.png");
        imageCollection1.Images.SetKeyName(72, "OR2746_icons_Rotate-view_disabled.png");
        imageCollection1.Images.SetKeyName(73, "OR2746_icons_Rotate-view.png");
        imageCollection1.Images.SetKeyName(74, "OR2746_icons_Dummypoint-tool.png");
        imageCollection1.Images.SetKeyName(75, "OR2746_icons_Dummypoint-tool_disabled.png");
        imageCollection1.Images.SetKeyName(76, "OR2746_icons_Tie-tool.png");
        imageCollection1.Images.SetKeyName(77, "OR2746_icons_Tie-tool_disabled.png");
        imageCollection1.Images.SetKeyName(78, "OR2746_icons_Row-tool.png");
        imageCollection1.Images.SetKeyName(79, "OR2746_icons_Row-tool_disabled.png");
        imageCollection1.Images.SetKeyName(80, "OR2746_icons_Pattern-tool.png");
        imageCollection1.Images.SetKeyName(81, "OR2746_icons_Pattern-tool_disabled.png");
        imageCollection1.Images.SetKeyName(82, "OR2746_icons_Arrow.png");
        imageCollection1.Images.SetKeyName(83, "OR2746_icons_Arrow_disabled.png");
        imageCollection1.Images.SetKeyName(84, "OR2746_icons_Circle.png");
        imageCollection1.Images.SetKeyName(85, "OR2746_icons_Circle_disabled.png");
        imageCollection1.Images.SetKeyName(86, "OR2746_icons_Dimension.png");
        imageCollection1.Images.SetKeyName(87, "OR2746_icons_Dimension_disabled.png");
        imageCollection1.Images.SetKeyName(88, "OR2746_Icons_EBSholetimingtool.png");
        imageCollection1.Images.SetKeyName(89, "OR2746_Icons_EBSholetimingtool_disabled.png");
        imageCollection1.Images.SetKeyName(90, "OR2746_Icons_EBSaddsubtime.png");
        imageCollection1.Images.SetKeyName(91, "OR2746_Icons_EBSaddsubtime_disabled.png");
        imageCollection1.Images.SetKeyName(92, "OR2746_Icons_EBStimelinetool_disabled.png");
        imageCollection1.Images.SetKeyName(93, "OR2746_Icons_EBStimelinetool.png");
        imageCollection1.Images.SetKeyName(94, "OR2746_Icons_EBSrowtimingtool.png");
        imageCollection1.Images.SetKeyName(95, "OR2746_Icons_EBSrowtimingtool_disabled.png");
        imageCollection1.Images.SetKeyName(96, "OR2746_Icons_EBSopeningpointtool.png");
        imageCollection1.Images.SetKeyName(97, "OR2746_Icons_EBSopeningpointtool_disabled.png");
        imageCollection1.Images.SetKeyName(98, "OR2746_Icons_Boretrack_disabled.png");
        imageCollection1.Images.SetKeyName(99, "OR2746_Icons_Boretrack.png");
        imageCollection1.Images.SetKeyName(100, "OR2746_Icons_Blastvolume.png");
        imageCollection1.Images.SetKeyName(101, "OR2746_Icons_Blastvolume_disabled.png");
        imageCollection1.Images.SetKeyName(102, "OR2746_Icons_Frontrow.png");
        imageCollection1.Images.SetKeyName(103, "OR2746_Icons_Frontrow_disabled.png");
        imageCollection1.Images.SetKeyName(104, "OR2746_Icons_Holemeasure.png");
        imageCollection1.Images.SetKeyName(105, "OR2746_Icons_Holemeasure_disabled.png");
        imageCollection1.Images.SetKeyName(106, "OR2746_Icons_Blastoptimizer.png");
        imageCollection1.Images.SetKeyName(107, "OR2746_Icons_Blastoptimizer_disabled.png");
        imageCollection1.Images.SetKeyName(108, "OR2746_Icons_Loggertool.png");
        imageCollection1.Images.SetKeyName(109, "OR2746_Icons_Loggertool_disabled.png");
        imageCollection1.Images.SetKeyName(110, "OR2746_Icons_Monitorpointtool.png");
        imageCollection1.Images.SetKeyName(111, "OR2746_Icons_Monitorpointtool_disabled.png");
        imageCollection1.Images.SetKeyName(112, "OR2746_Icons_Dippingpathtool.png");
        imageCollection1.Images.SetKeyName(113, "OR2746_Icons_Dippingpathtool_disabled.png");
        imageCollection1.Images.SetKeyName(114, "OR2746_Icons_Loadingpathtool.png");
        imageCollection1.Images.SetKeyName(115, "OR2746_Icons_Loadingpathtool_disabled.png");
        imageCollection1.Images.SetKeyName(116, "OR2746_Icons_Holegroup.png");
        imageCollection1.Images.SetKeyName(117, "OR2746_Icons_Holegroup_disabled.png");
        imageCollection1.Images.SetKeyName(118, "OR2746_Icons_Inholeloading_disabled.png");
        imageCollection1.Images.SetKeyName(119, "OR2746_Icons_Inholeloading.png");
        imageCollection1.Images.SetKeyName(120, "OR2746_Icons_Holetable.png");
        imageCollection1.Images.SetKeyName(121, "OR2746_Icons_Holetable_disabled.png");
        imageCollection1.Images.SetKeyName(122, "OR2746_Icons_Laserimport.png");
        imageCollection1.Images.SetKeyName(123, "OR2746_Icons_Laserimport_disabled.png");
        imageCollection1.Images.SetKeyName(124, "OR2746_Icons_Dippingtable_disabled.png");
        imageCollection1.Images.SetKeyName(125, "OR2746_Icons_Dippingtable.png");
        imageCollection1.Images.SetKeyName(126, "OR2746_Icons_Markout.png");
        imageCollection1.Images.SetKeyName(127, "OR2746_Icons_Markout_disabled.png");
        imageCollection1.Images.SetKeyName(128, "OR2746_Icons_Packrows.png");
        imageCollection1.Images.SetKeyName(129, "OR2746_Icons_Packrows_disabled.png");
        imageCollection1.Images.SetKeyName(130, "OR2746_Icons_Profile.png");
        imageCollection1.Images.SetKeyName(131, "OR2746_Icons_Profile_disabled.png");
        imageCollection1.Images.SetKeyName(132, "OR2746_Icons_Surfacemanager.png");
        imageCollection1.Images.SetKeyName(133, "OR2746_Icons_Surfacemanager_disabled.png");
        imageCollection1.Images.SetKeyName(134, "OR2746_Icons_Gradepegtool.png");
        imageCollection1.Images.SetKeyName(135, "OR2746_Icons_Gradepegtool_disabled.png");
        imageCollection1.Images.SetKeyName(136, "OR2746_Icons_Surveypointtool.png");
        imageCollection1.Images.SetKeyName(137, "OR2746_Icons_Surveypointtool_disabled.png");
        imageCollection1.Images.SetKeyName(138, "OR2746_Icons_Baselinetool.png");
        imageCollection1.Images.SetKeyName(139, "OR2746_Icons_Baselinetool_disabled.png");
        imageCollection1.Images.SetKeyName(140, "OR2746_Icons_Inholetimingtool.png");
        imageCollection1.Images.SetKeyName(141, "OR2746_Icons_Inholetimingtool_disabled.png");
        imageCollection1.Images.SetKeyName(142, "OR2746_Icons_Bullseye.png");
        imageCollection1.Images.SetKeyName(143, "OR2746_Icons_Bullseye_disabled.png");
        imageCollection1.Images.SetKeyName(144, "OR2746_Icons_Flythruview.png");
        imageCollection1.Images.SetKeyName(145, "OR2746_Icons_Flythruview_disabled.png");
        imageCollection1.Images.SetKeyName(146, "OR2746_Icons_North.png");
        imageCollection1.Images.SetKeyName(147, "OR2746_Icons_North_disabled.png");
        imageCollection1.Images.SetKeyName(148, "OR2746_Icons_Imagetool.png");
        imageCollection1.Images.SetKeyName(149, "OR2746_Icons_Imagetool_disabled.png");
        imageCollection1.Images.SetKeyName(150, "OR2746_Icons_Printplan_disabled.png");
        imageCollection1.Images.SetKeyName(151, "OR2746_Icons_Printplan.png");
        imageCollection1.Images.SetKeyName(152, "OR2746_Icons_Printreport.png");
        imageCollection1.Images.SetKeyName(153, "OR2746_Icons_Printreport_disabled.png");
        imageCollection1.Images.SetKeyName(154, "OR2746_Icons_Battertool.png");
        imageCollection1.Images.SetKeyName(155, "OR2746_Icons_Battertool_disabled.png");
        imageCollection1.Images.SetKeyName(156, "OR2746_Icons_Loadingrules.png");
        imageCollection1.Images.SetKeyName(157, "OR2746_Icons_Loadingrules_disabled.png");
        imageCollection1.Images.SetKeyName(158, "OR2746_Icons_Addproduct.png");
        imageCollection1.Images.SetKeyName(159, "OR2746_Icons_Addproduct_disabled.png");
        imageCollection1.Images.SetKeyName(160, "OR2746_Icons_Designdata.png");
        imageCollection1.Images.SetKeyName(161, "OR2746_Icons_Designdata_disabled.png");
        imageCollection1.Images.SetKeyName(162, "OR2746_Icons_Overviewmap.png");
        imageCollection1.Images.SetKeyName(163, "OR2746_Icons_Overviewmap_disabled.png");
        imageCollection1.Images.SetKeyName(164, "OR2746_Icons_Export.png");
        imageCollection1.Images.SetKeyName(165, "OR2746_Icons_Export_disabled.png");
        imageCollection1.Images.SetKeyName(166, "OR2746_Icons_Domains.png");
        imageCollection1.Images.SetKeyName(167, "OR2746_Icons_Domains_disabled.png");
        imageCollection1.Images.SetKeyName(168, "OR2746_Icons_Merge.png");
        imageCollection1.Images.SetKeyName(169, "OR2746_Icons_Merge_disabled.png");
        imageCollection1.Images.SetKeyName(170, "OR2746_Icons_Import.png");
        imageCollection1.Images.SetKeyName(171, "OR2746_Icons_Import_disabled.png");
        imageCollection1.Images.SetKeyName(172, "OR2746_Icons_Preferences.png");
        imageCollection1.Images.SetKeyName(173, "OR2746_Icons_Preferences_disabled.png");
        imageCollection1.Images.SetKeyName(174, "OR2746_Icons_Horizontalslice.png");
        imageCollection1.Images.SetKeyName(175, "OR2746_Icons_Horizontalslice_disabled.png");
        imageCollection1.Images.SetKeyName(176, "OR2746_Icons_Crosssectiontool.png");
        imageCollection1.Images.SetKeyName(177, "OR2746_Icons_Crosssectiontool_disabled.png");
        imageCollection1.Images.SetKeyName(178, "OR2746_Icons_Summaryblock.png");
        imageCollection1.Images.SetKeyName(179, "OR2746_Icons_Summaryblock_disabled.png");
        imageCollection1.Images.SetKeyName(180, "OR2746_Icons_Outcomes_disabled.png");
        imageCollection1.Images.SetKeyName(181, "OR2746_Icons_Outcomes.png");
        imageCollection1.Images.SetKeyName(182, "OR2746_Icons_Products.png");
        imageCollection1.Images.SetKeyName(183, "OR2746_Icons_Products_disabled.png");
        imageCollection1.Images.SetKeyName(184, "OR2746_Icons_Holedata.png");
        imageCollection1.Images.SetKeyName(185, "OR2746_Icons_Holedata_disabled.png");
        imageCollection1.Images.SetKeyName(186, "OR2746_Icons_Materialtypes.png");
        imageCollection1.Images.SetKeyName(187, "OR2746_Icons_Materialtypes_disabled.png");
        imageCollection1.Images.SetKeyName(188, "OR2746_Icons_Holetypes_disabled.png");
        imageCollection1.Images.SetKeyName(189, "OR2746_Icons_Holetypes.png");
        imageCollection1.Images.SetKeyName(190, "OR2746_Icons_Holestate.png");
        imageCollection1.Images.SetKeyName(191, "OR2746_Icons_Holestate_disabled.png");
        imageCollection1.Images.SetKeyName(192, "OR2746_Icons_Firstmovement.png");
        imageCollection1.Images.SetKeyName(193, "OR2746_Icons_Firstmovement_disabled.png");
        imageCollection1.Images.SetKeyName(194, "OR2746_Icons_Angleofinitiation.png");
        imageCollection1.Images.SetKeyName(195, "OR2746_Icons_Angleofinitiation_disabled.png");
        imageCollection1.Images.SetKeyName(196, "OR2746_Icons_Quantities.png");
        imageCollection1.Images.SetKeyName(197, "OR2746_Icons_Quantities_disabled.png");
        imageCollection1.Images.SetKeyName(198, "OR2746_Icons_Loggers.png");
        imageCollection1.Images.SetKeyName(199, "OR2746_Icons_Loggers_disabled.png");
        imageCollection1.Images.SetKeyName(200, "OR2746_Icons_Fieldreport.png");
        imageCollection1.Images.SetKeyName(201, "OR2746_Icons_Fieldreport_disabled.png");
        imageCollection1.Images.SetKeyName(202, "OR2746_Icons_Visualise_disabled.png");
        imageCollection1.Images.SetKeyName(203, "OR2746_Icons_Visualise.png");
        imageCollection1.Images.SetKeyName(204, "OR2746_Icons_Timeenvelope_disabled.png");
        imageCollection1.Images.SetKeyName(205, "OR2746_Icons_Timeenvelope.png");
        imageCollection1.Images.SetKeyName(206, "OR2746_Icons_Vibrationmodel.png");
        imageCollection1.Images.SetKeyName(207, "OR2746_Icons_Vibrationmodel_disabled.png");
        imageCollection1.Images.SetKeyName(208, "OR2746_Icons_Vibrationserver_disabled.png");
        imageCollection1.Images.SetKeyName(209, "OR2746_Icons_Vibrationserver.png");
        imageCollection1.Images.SetKeyName(210, "OR2746_Icons_LoadingView_disabled.png");
        imageCollection1.Images.SetKeyName(211, "OR2746_Icons_LoadingView.png");
        imageCollection1.Images.SetKeyName(212, "OR2746_Icons_Burdonrelief_disabled.png");
        imageCollection1.Images.SetKeyName(213, "OR2746_Icons_Viewmanager.png");
        imageCollection1.Images.SetKeyName(214, "OR2746_Icons_Viewmanager_disabled.png");
        imageCollection1.Images.SetKeyName(215, "OR2746_Icons_Burdonrelief.png");
        imageCollection1.Images.SetKeyName(216, "OR2746_Icons_Grid.png");
        imageCollection1.Images.SetKeyName(217, "OR2746_Icons_Grid_disabled.png");
        imageCollection1.Images.SetKeyName(218, "OR2746_Icons_Edit_Selected_disabled.png");
        imageCollection1.Images.SetKeyName(219, "OR2746_Icons_Edit_Selected.png");
        imageCollection1.Images.SetKeyName(220, "OR2746_Icons_STR_Import_disabled.png");
        imageCollection1.Images.SetKeyName(221, "OR2746_Icons_STR_Import.png");
        imageCollection1.Images.SetKeyName(222, "OR2746_Icons_SEG_Import_disabled.png");
        imageCollection1.Images.SetKeyName(223, "OR2746_Icons_SEG_Import.png");
        imageCollection1.Images.SetKeyName(224, "OR2746_Icons_BML_Import_disabled.png");
        imageCollection1.Images.SetKeyName(225, "OR2746_Icons_BML_Import.png");
        imageCollection1.Images.SetKeyName(226, "OR2746_Icons_BML_Export_disabled.png");
        imageCollection1.Images.SetKeyName(227, "OR2746_Icons_BML_Export.png");
        imageCollection1.Images.SetKeyName(228, "OR2746_Icons_TXT_Import_disabled.png");
        imageCollection1.Images.SetKeyName(229, "OR2746_Icons_TXT_Import.png");
        imageCollection1.Images.SetKeyName(230, "OR2746_Icons_TXT_Export_disabled.png");
        imageCollection1.Images.SetKeyName(231, "OR2746_Icons_TXT_Export.png");
        imageCollection1.Images.SetKeyName(232, "OR2746_Icons_DXF_Import_disabled.png");
        imageCollection1.Images.SetKeyName(233, "OR2746_Icons_DXF_Import.png");
        imageCollection1.Images.SetKeyName(234, "OR2746_Icons_DXF_Export_disabled.png");
        imageCollection1.Images.SetKeyName(235, "OR2746_Icons_DXF_Export.png");
        imageCollection1.Images.SetKeyName(236, "OR2746_Icons_Axes_disabled.png");
        imageCollection1.Images.SetKeyName(237, "OR2746_Icons_Axes.png");
        imageCollection1.Images.SetKeyName(238, "OR2746_Icons_Print_Preview_disabled.png");
        imageCollection1.Images.SetKeyName(239, "OR2746_Icons_Print_Preview.png");
        imageCollection1.Images.SetKeyName(240, "OR2746_Icons_VisibilityManager.png");
        imageCollection1.Images.SetKeyName(241, "OR2746_Icons_VisibilityManager_disabled.png");
        imageCollection1.Images.SetKeyName(242, "OR2746_Icons_Dollarsign_disabled.png");
        imageCollection1.Images.SetKeyName(243, "OR2746_Icons_Dollarsign.png");
        imageCollection1.Images.SetKeyName(244, "OR2746_Icons_EBSlogger_v2.png");
        imageCollection1.Images.SetKeyName(245, "OR2746_Icons_EBSlogger_v2_disabled.png");
        imageCollection1.Images.SetKeyName(246, "MarkoutToolIcon.png");
        imageCollection1.Images.SetKeyName(247, "ExceptionView.png");
        imageCollection1.Images.SetKeyName(248, "OR2746_Icons_Textbigger.png");
        imageCollection1.Images.SetKeyName(249, "OR2746_Icons_Textsmaller.png");
        imageCollection1.Images.SetKeyName(250, "OR2746_Icons_Textbigger_disabled.png");
        imageCollection1.Images.SetKeyName(251, "OR2746_Icons_Textsmaller_disabled.png");
        imageCollection1.Images.SetKeyName(252, "OR3471_Icons_Blast_Properties_disabled.png");
        imageCollection1.Images.SetKeyName(253, "OR3471_Icons_Blast_Properties.png");
        imageCollection1.Images.SetKeyName(254, "OR3471_Icons_Markout_Overview_disabled.png");
        imageCollection1.Images.SetKeyName(255, "OR3471_Icons_Markout_Overview.png");
        imageCollection1.Images.SetKeyName(256, "OR3471_Icons_Exceptions_View_disabled.png");
        imageCollection1.Images.SetKeyName(257, "OR3471_Icons_Exceptions_View.png");
        imageCollection1.Images.SetKeyName(258, "OR3471_Icons_Edit_Visual_Style_disabled.png");
        imageCollection1.Images.SetKeyName(259, "OR3471_Icons_Edit_Visual_Style.png");
        imageCollection1.Images.SetKeyName(260, "OR3471_Icons_Export_Quantities_disabled.png");
        imageCollection1.Images.SetKeyName(261, "OR3471_Icons_Export_Quantities.png");
        imageCollection1.Images.SetKeyName(262, "OR3555_Row_Check_22x22_disabled.png");
        imageCollection1.Images.SetKeyName(263, "OR3555_Row_Check_22x22.png");
        imageCollection1.Images.SetKeyName(264, "OR2746_Icons_Crosssectiontool_disabled.png");
        imageCollection1.Images.SetKeyName(265, "OR2746_Icons_Crosssectiontool.png");
        imageCollection1.Images.SetKeyName(266, "OR3934_22x22_InHoleeDevTool.png");
        imageCollection1.Images.SetKeyName(267, "OR3934_22x22_InHoleeDevTool_disabled.png");
        imageCollection1.Images.SetKeyName(268, "OR3934_22x22_SnaptoGrid.png");
        imageCollection1.Images.SetKeyName(269, "OR3934_22x22_SnaptoGrid_disabled.png");
        imageCollection1.Images.SetKeyName(270, "OR3934_22x22_VoidCalc.png");
        imageCollection1.Images.SetKeyName(271, "OR3934_22x22_VoidCalc_disabled.png");
        imageCollection1.Images.SetKeyName(272, "OR3973_Icons_SimpleLine.png");
        imageCollection1.Images.SetKeyName(273, "OR3973_Icons_SimpleLine_disabled.png");
        imageCollection1.Images.SetKeyName(274, "OR3934_22x22_ProfilePolygon.png");
        imageCollection1.Images.SetKeyName(275, "OR3934_22x22_ProfilePolygon_disabled.png");
        imageCollection1.Images.SetKeyName(276, "OR3934_22x22_ProfileRadiusTool.png");
        imageCollection1.Images.SetKeyName(277, "OR3934_22x22_ProfileRadiusTool_disabled.png");
        imageCollection1.Images.SetKeyName(278, "games-config-background.png");
        // 
        // mnuFilePrintPreview
        // 
        resources.ApplyResources(mnuFilePrintPreview, "mnuFilePrintPreview");
        mnuFilePrintPreview.CategoryGuid = new Guid("f88205d0-0d2d-4c3a-ba46-c8adce332118");
        mnuFilePrintPreview.Enabled = false;
        mnuFilePrintPreview.Id = 13;
        mnuFilePrintPreview.ImageOptions.DisabledImageIndex = 238;
        mnuFilePrintPreview.ImageOptions.ImageIndex = (int)resources.GetObject("mnuFilePrintPreview.ImageOptions.ImageIndex");
        mnuFilePrintPreview.Name = "mnuFilePrintPreview";
        mnuFilePrintPreview.Visibility = BarItemVisibility.Never;
        // 
        // mnuLayerTool
        // 
        resources.ApplyResources(mnuLayerTool, "mnuLayerTool");
        mnuLayerTool.CategoryGuid = new Guid("aafebc16-5a03-43eb-9950-56fcf90bc5de");
        mnuLayerTool.Id = 100;
        mnuLayerTool.ImageOptions.DisabledImageIndex = 167;
        mnuLayerTool.ImageOptions.ImageIndex = (int)resources.GetObject("mnuLayerTool.ImageOptions.ImageIndex");
        mnuLayerTool.Name = "mnuLayerTool";
        mnuLayerTool.Visibility = BarItemVisibility.Never;
        // 
        // mnuEditSelectReverseOrder
        // 
        resources.ApplyResources(mnuEditSelectReverseOrder, "mnuEditSelectReverseOrder");
        mnuEditSelectReverseOrder.CategoryGuid = new Guid("fb02598f-bf06-45b4-9b78-4ec9e0722226");
        mnuEditSelectReverseOrder.Id = 168;
        mnuEditSelectReverseOrder.Name = "mnuEditSelectReverseOrder";
        // 
        // mnuViewAll
        // 
        resources.ApplyResources(mnuViewAll, "mnuViewAll");
        mnuViewAll.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewAll.Id = 177;
        mnuViewAll.Name = "mnuViewAll";
        // 
        // mnuViewZoomAll
        // 
        resources.ApplyResources(mnuViewZoomAll, "mnuViewZoomAll");
        mnuViewZoomAll.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewZoomAll.Id = 180;
        mnuViewZoomAll.Name = "mnuViewZoomAll";
        mnuViewZoomAll.Visibility = BarItemVisibility.Never;
        mnuViewZoomAll.ItemClick += mnuViewZoomAll_ItemClick;
        // 
        // mnuToolsHolesMoveToSelectedPoints
        // 
        resources.ApplyResources(mnuToolsHolesMoveToSelectedPoints, "mnuToolsHolesMoveToSelectedPoints");
        mnuToolsHolesMoveToSelectedPoints.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsHolesMoveToSelectedPoints.Id = 266;
        mnuToolsHolesMoveToSelectedPoints.Name = "mnuToolsHolesMoveToSelectedPoints";
        // 
        // mnuToolsAutoloadingClear
        // 
        resources.ApplyResources(mnuToolsAutoloadingClear, "mnuToolsAutoloadingClear");
        mnuToolsAutoloadingClear.CategoryGuid = new Guid("f3e72eda-c8de-4225-aa61-896995fe94f6");
        mnuToolsAutoloadingClear.Id = 293;
        mnuToolsAutoloadingClear.Name = "mnuToolsAutoloadingClear";
        mnuToolsAutoloadingClear.Visibility = BarItemVisibility.Never;
        // 
        // barSubItem1
        // 
        resources.ApplyResources(barSubItem1, "barSubItem1");
        barSubItem1.Id = 296;
        barSubItem1.Name = "barSubItem1";
        // 
        // barButtonItem2
        // 
        resources.ApplyResources(barButtonItem2, "barButtonItem2");
        barButtonItem2.Id = 297;
        barButtonItem2.Name = "barButtonItem2";
        // 
        // mnuViewZoomIn
        // 
        resources.ApplyResources(mnuViewZoomIn, "mnuViewZoomIn");
        mnuViewZoomIn.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewZoomIn.Id = 303;
        mnuViewZoomIn.Name = "mnuViewZoomIn";
        // 
        // mnuViewZoomOut
        // 
        resources.ApplyResources(mnuViewZoomOut, "mnuViewZoomOut");
        mnuViewZoomOut.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewZoomOut.Id = 304;
        mnuViewZoomOut.Name = "mnuViewZoomOut";
        // 
        // mnuViewUndoZoom
        // 
        resources.ApplyResources(mnuViewUndoZoom, "mnuViewUndoZoom");
        mnuViewUndoZoom.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewUndoZoom.Id = 305;
        mnuViewUndoZoom.Name = "mnuViewUndoZoom";
        // 
        // mnuViewPlanView
        // 
        resources.ApplyResources(mnuViewPlanView, "mnuViewPlanView");
        mnuViewPlanView.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewPlanView.Id = 306;
        mnuViewPlanView.Name = "mnuViewPlanView";
        mnuViewPlanView.ItemClick += mnuViewPlanView_ItemClick;
        // 
        // mnuViewResetOrientation
        // 
        resources.ApplyResources(mnuViewResetOrientation, "mnuViewResetOrientation");
        mnuViewResetOrientation.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuViewResetOrientation.Id = 307;
        mnuViewResetOrientation.Name = "mnuViewResetOrientation";
        mnuViewResetOrientation.ItemClick += mnuViewResetOrientation_ItemClick;
        // 
        // barProgressBar
        // 
        resources.ApplyResources(barProgressBar, "barProgressBar");
        barProgressBar.CategoryGuid = new Guid("0dcf7878-43ea-46a7-bfa6-d79a78f53b22");
        barProgressBar.Edit = repositoryItemProgressBar3;
        barProgressBar.Id = 340;
        barProgressBar.Name = "barProgressBar";
        // 
        // repositoryItemProgressBar3
        // 
        repositoryItemProgressBar3.Name = "repositoryItemProgressBar3";
        repositoryItemProgressBar3.ShowTitle = true;
        // 
        // mnuTextBigger
        // 
        resources.ApplyResources(mnuTextBigger, "mnuTextBigger");
        mnuTextBigger.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuTextBigger.Id = 421;
        mnuTextBigger.ImageOptions.DisabledImageIndex = 250;
        mnuTextBigger.ImageOptions.ImageIndex = (int)resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex");
        mnuTextBigger.Name = "mnuTextBigger";
        mnuTextBigger.ItemClick += mnuTextBigger_ItemClick;
        // 
        // mnuTextSmaller
        // 
        resources.ApplyResources(mnuTextSmaller, "mnuTextSmaller");
        mnuTextSmaller.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        mnuTextSmaller.Id = 422;
        mnuTextSmaller.ImageOptions.DisabledImageIndex = 251;
        mnuTextSmaller.ImageOptions.ImageIndex = (int)resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex");
        mnuTextSmaller.Name = "mnuTextSmaller";
        mnuTextSmaller.ItemClick += mnuTextSmaller_ItemClick;
        // 
        // barButtonItem3
        // 
        resources.ApplyResources(barButtonItem3, "barButtonItem3");
        barButtonItem3.CategoryGuid = new Guid("634bdd7d-4d23-47e2-88e5-082109c6fcfa");
        barButtonItem3.Id = 429;
        barButtonItem3.ImageOptions.DisabledImageIndex = 39;
        barButtonItem3.ImageOptions.ImageIndex = (int)resources.GetObject("barButtonItem3.ImageOptions.ImageIndex");
        barButtonItem3.Name = "barButtonItem3";
        // 
        // repositoryItemProgressBar1
        // 
        repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
        repositoryItemProgressBar1.ShowTitle = true;
        // 
        // repositoryItemProgressBar2
        // 
        repositoryItemProgressBar2.Name = "repositoryItemProgressBar2";
        // 
        // repositoryItemSpinEdit1
        // 
        resources.ApplyResources(repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
        repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton()
        });
        repositoryItemSpinEdit1.DisplayFormat.FormatString = "F1";
        repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        repositoryItemSpinEdit1.EditFormat.FormatString = "F1";
        repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        repositoryItemSpinEdit1.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
        repositoryItemSpinEdit1.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
        repositoryItemSpinEdit1.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
        repositoryItemSpinEdit1.MinValue = new decimal(new int[] { 1, 0, 0, 65536 });
        repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
        // 
        // repositoryItemComboVibCurrentSite
        // 
        resources.ApplyResources(repositoryItemComboVibCurrentSite, "repositoryItemComboVibCurrentSite");
        repositoryItemComboVibCurrentSite.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboVibCurrentSite.Buttons"))
        });
        repositoryItemComboVibCurrentSite.Name = "repositoryItemComboVibCurrentSite";
        // 
        // repositoryItemProgressBar4
        // 
        repositoryItemProgressBar4.Name = "repositoryItemProgressBar4";
        // 
        // repositoryItemSpinEdit2
        // 
        resources.ApplyResources(repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
        repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton()
        });
        repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
        // 
        // repositoryItemSpinEdit3
        // 
        resources.ApplyResources(repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
        repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton()
        });
        repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
        // 
        // repositoryItemComboVibrationSites
        // 
        resources.ApplyResources(repositoryItemComboVibrationSites, "repositoryItemComboVibrationSites");
        repositoryItemComboVibrationSites.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboVibrationSites.Buttons"))
        });
        repositoryItemComboVibrationSites.Name = "repositoryItemComboVibrationSites";
        repositoryItemComboVibrationSites.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        // 
        // repositoryItemComboHorizons
        // 
        resources.ApplyResources(repositoryItemComboHorizons, "repositoryItemComboHorizons");
        repositoryItemComboHorizons.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboHorizons.Buttons"))
        });
        repositoryItemComboHorizons.Name = "repositoryItemComboHorizons";
        repositoryItemComboHorizons.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        // 
        // glControl1
        // 
        glControl1.AllowTabSelected = false;
        glControl1.BackColor = Color.White;
        glControl1.Cursor = Cursors.Default;
        resources.ApplyResources(glControl1, "glControl1");
        glControl1.ForeColor = Color.White;
        glControl1.GridMode = EVGridMode.Simple;
        glControl1.Name = "glControl1";
        glControl1.Perspective = false;
        barManager1.SetPopupContextMenu(glControl1, popupMenuTools);
        glControl1.ShowAxes = true;
        glControl1.ViewCursor = Cursors.Default;
        glControl1.VSync = false;
        glControl1.Load += evOpenGLControl1_Load;
        glControl1.Paint += evOpenGLControl1_Paint;
        glControl1.Resize += evOpenGLControl1_Resize;
        // 
        // popupMenuTools
        // 
        popupMenuTools.Manager = barManager1;
        popupMenuTools.Name = "popupMenuTools";
        // 
        // dockPanel2_Container
        // 
        resources.ApplyResources(dockPanel2_Container, "dockPanel2_Container");
        dockPanel2_Container.Name = "dockPanel2_Container";
        // 
        // dockPanel1_Container
        // 
        resources.ApplyResources(dockPanel1_Container, "dockPanel1_Container");
        dockPanel1_Container.Name = "dockPanel1_Container";
        // 
        // listBoxScenarios
        // 
        resources.ApplyResources(listBoxScenarios, "listBoxScenarios");
        listBoxScenarios.Name = "listBoxScenarios";
        // 
        // panelControl1
        // 
        panelControl1.Controls.Add(btnRename);
        panelControl1.Controls.Add(btnHide);
        panelControl1.Controls.Add(btnDisplay);
        panelControl1.Controls.Add(btnDuplicateScenario);
        panelControl1.Controls.Add(btnDeleteScenario);
        panelControl1.Controls.Add(btnNewScenario);
        resources.ApplyResources(panelControl1, "panelControl1");
        panelControl1.Name = "panelControl1";
        // 
        // btnRename
        // 
        resources.ApplyResources(btnRename, "btnRename");
        btnRename.Name = "btnRename";
        // 
        // btnHide
        // 
        resources.ApplyResources(btnHide, "btnHide");
        btnHide.Name = "btnHide";
        // 
        // btnDisplay
        // 
        resources.ApplyResources(btnDisplay, "btnDisplay");
        btnDisplay.Name = "btnDisplay";
        // 
        // btnDuplicateScenario
        // 
        resources.ApplyResources(btnDuplicateScenario, "btnDuplicateScenario");
        btnDuplicateScenario.Name = "btnDuplicateScenario";
        // 
        // btnDeleteScenario
        // 
        resources.ApplyResources(btnDeleteScenario, "btnDeleteScenario");
        btnDeleteScenario.Name = "btnDeleteScenario";
        // 
        // btnNewScenario
        // 
        resources.ApplyResources(btnNewScenario, "btnNewScenario");
        btnNewScenario.Name = "btnNewScenario";
        // 
        // listBoxControl1
        // 
        resources.ApplyResources(listBoxControl1, "listBoxControl1");
        listBoxControl1.Name = "listBoxControl1";
        // 
        // panelControl2
        // 
        panelControl2.Controls.Add(simpleButton1);
        panelControl2.Controls.Add(simpleButton2);
        panelControl2.Controls.Add(simpleButton3);
        panelControl2.Controls.Add(simpleButton4);
        panelControl2.Controls.Add(simpleButton5);
        panelControl2.Controls.Add(simpleButton6);
        resources.ApplyResources(panelControl2, "panelControl2");
        panelControl2.Name = "panelControl2";
        // 
        // simpleButton1
        // 
        resources.ApplyResources(simpleButton1, "simpleButton1");
        simpleButton1.Name = "simpleButton1";
        // 
        // simpleButton2
        // 
        resources.ApplyResources(simpleButton2, "simpleButton2");
        simpleButton2.Name = "simpleButton2";
        // 
        // simpleButton3
        // 
        resources.ApplyResources(simpleButton3, "simpleButton3");
        simpleButton3.Name = "simpleButton3";
        // 
        // simpleButton4
        // 
        resources.ApplyResources(simpleButton4, "simpleButton4");
        simpleButton4.Name = "simpleButton4";
        // 
        // simpleButton5
        // 
        resources.ApplyResources(simpleButton5, "simpleButton5");
        simpleButton5.Name = "simpleButton5";
        // 
        // simpleButton6
        // 
        resources.ApplyResources(simpleButton6, "simpleButton6");
        simpleButton6.Name = "simpleButton6";
        // 
        // frmCustomProfileEditor
        // 
        AllowDrop = true;
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(glControl1);
        Controls.Add(hideContainerRight);
        Controls.Add(barDockControlLeft);
        Controls.Add(barDockControlRight);
        Controls.Add(barDockControlBottom);
        Controls.Add(barDockControlTop);
        HelpButton = true;
        IconOptions.Icon = (Icon)resources.GetObject("frmCustomProfileEditor.IconOptions.Icon");
        IconOptions.ShowIcon = false;
        Name = "frmCustomProfileEditor";
        ShowInTaskbar = false;
        HelpButtonClicked += frmCustomProfileEditor_HelpButtonClicked;
        FormClosing += frmMain_FormClosing;
        Load += frmMainForm_Load;
        Shown += frmMain_Shown;
        HelpRequested += frmCustomProfileEditor_HelpRequested;
        ((ISupportInitialize)barManager1).EndInit();
        ((ISupportInitialize)popupMenuUndoMenu).EndInit();
        ((ISupportInitialize)repositoryItemComboLayers).EndInit();
        ((ISupportInitialize)repositoryItemSpinEdit4).EndInit();
        ((ISupportInitialize)barAndDockingController1).EndInit();
        ((ISupportInitialize)dockManager1).EndInit();
        hideContainerRight.ResumeLayout(false);
        dockLayerManager.ResumeLayout(false);
        controlContainer1.ResumeLayout(false);
        ((ISupportInitialize)imageCollection1).EndInit();
        ((ISupportInitialize)repositoryItemProgressBar3).EndInit();
        ((ISupportInitialize)repositoryItemProgressBar1).EndInit();
        ((ISupportInitialize)repositoryItemProgressBar2).EndInit();
        ((ISupportInitialize)repositoryItemSpinEdit1).EndInit();
        ((ISupportInitialize)repositoryItemComboVibCurrentSite).EndInit();
        ((ISupportInitialize)repositoryItemProgressBar4).EndInit();
        ((ISupportInitialize)repositoryItemSpinEdit2).EndInit();
        ((ISupportInitialize)repositoryItemSpinEdit3).EndInit();
        ((ISupportInitialize)repositoryItemComboVibrationSites).EndInit();
        ((ISupportInitialize)repositoryItemComboHorizons).EndInit();
        ((ISupportInitialize)popupMenuTools).EndInit();
        ((ISupportInitialize)listBoxScenarios).EndInit();
        ((ISupportInitialize)panelControl1).EndInit();
        panelControl1.ResumeLayout(false);
        ((ISupportInitialize)listBoxControl1).EndInit();
        ((ISupportInitialize)panelControl2).EndInit();
        panelControl2.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    #region Form Events

    #region Save as PDF

    /// <summary>
    /// Polls every 100 ms on the background thread started by print until the export flag drops.
    /// Controls are re-enabled on the UI thread when the export ends or is cancelled.
    /// </summary>
    private void printWait()
    {
        // The loop ends only through the break in the first branch. Each pass reads two static
        // flags that other threads also write.
        while (true)
        {
            // Two exits from the loop: once the export thread flag drops, any open wait form is
            // told it no longer uses the report engine, and is closed only if cancel was pressed,
            // then the loop ends.
            if (PrintOperations.exportPrintReportToPDFThreadRunning == false)
                //  The user canceled and export print report thread stopped or Exported form Export Print Report button click to PDF.
            {
                // Application.OpenForms is copied before the loop, since closing a form changes
                // the collection.
                foreach (Form item in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (item is PrintWaitForm)
                    {
                        PrintWaitForm f = (PrintWaitForm)item;
                        // The flag is cleared on every wait form found, whether or not that form
                        // is then closed.
                        f.usingFastReport = false;

                        // When the export finishes without a cancel, this method does not close
                        // the wait form.
                        if (PrintWaitForm.cancelPressed)
                        {
                            //  The user canceled the print
                            if (f.InvokeRequired)
                                f.Invoke(new Action(() => f.Close()));
                            else
                                f.Close();
                        }
                    }
                }

                // The editor may have been closed during the export; it then has no handle.
                if (IsHandleCreated)
                    Invoke(new Action(() =>
                    {
                        // This runs on the UI thread through Invoke, since enableControls touches
                        // controls owned by that thread.
                        enableControls(true);
                        Cursor.Current = Cursors.Default;
                    }));
                // This is the only exit from the loop, reached once the export flag is false.
                break;
            }

            // Cancel while the export is still running: close every wait form, pause, then clear
            // the running flag so the next pass takes the exit branch above.
            if (PrintOperations.exportPrintReportToPDFThreadRunning && PrintWaitForm.cancelPressed)
            {
                //  The user canceled the print
                foreach (Form item in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (item is PrintWaitForm)
                    {
                        PrintWaitForm f = (PrintWaitForm)item;
                        f.usingFastReport = false;

                        // This method runs on a background thread, so the form must be closed
                        // through Invoke when it belongs to the UI thread.
                        if (f.InvokeRequired)
                            f.Invoke(new Action(() => f.Close()));
                        else
                            f.Close();
                    }
                }

                // Clearing the flag ends the export loop on the next pass; the pause gives a
                // report that has not started yet time to see the cancel before the flag is
                // cleared.
                Thread.Sleep(1000); // helps if the report had not started yet.

                //  Make sure the export print report thread is closed
                PrintOperations.exportPrintReportToPDFThreadRunning = false;

                // The editor may have been closed during the export; it then has no handle.
                if (IsHandleCreated)
                    Invoke(new Action(() =>
                    {
                        // On the next pass the flag is false, so the exit branch calls
                        // enableControls(true) again with the same value.
                        enableControls(true);
                        Cursor.Current = Cursors.Default;
                    }));
            }

            //  User didn't cancel so wait.
            Thread.Sleep(100);
        }
    }

    #endregion Save as PDF
    #endregion Form Events

    #region Main Menu Events

    #region File Menu

    #region Print Functions

    #endregion Print Functions
    #endregion File Menu
    #endregion Main Menu Events

    #region Misc Events

    #region Misc Functions

    #region File Open/Save/New Operations

    // opens up a new blast, does not close down other blast designs
    private void Open(string filename)
    {
        // The view is repainted after the file is read, so the loaded content is drawn.
        OpenInternal(filename);
        evOpenGLControl1.Invalidate();
    }

    /// <summary>
    /// The filter offers DXF, CSV and XML, one type at a time. FilterIndex is left at its default,
    /// so DXF is listed first.
    /// </summary>
    private OpenFileDialog newGetFileOpenDialog()
    {
        OpenFileDialog _dialog = new();
        _dialog.DefaultExt = EVFileManager.FilenameExtension;
        _dialog.RestoreDirectory = false;

        _dialog.Title = "Import Custom Profile File";
        // DXF, CSV or XML
        _dialog.Filter = "DXF Files|*.dxf|CSV Files|*.csv|XML Files|*.xml";// *.savd file is no longer officially supported
        _dialog.InitialDirectory = "";

        return _dialog;
    }

    // Sets up the open dialog and performs the open operation
    private void openFile()
    {
        // A cancelled dialog returns without opening anything.
        OpenFileDialog _dialog = newGetFileOpenDialog();

        if (_dialog.ShowDialog() == DialogResult.OK) Open(_dialog.FileName);
    }


    #endregion File Open/Save/New Operations

    #endregion Misc Functions
    #endregion Misc Events

    #region Implementation of IFormTranslationCheck

    /// <summary>
    ///     Register the form with the Localisation Manager, in case the user requested specific language..
    /// </summary>
    public virtual void registerTranslations()
    {
        // The form is registered for its own translations before the translation check is set up.
        LocalisationManager.Instance.RegisterFormTranslations(this);
        // Only barManager1 is handed to the translation check, so its bar items are covered along
        // with the form.
        LocalisationManager.Instance.RegisterFormTranslationCheck(this, new List<Component> { barManager1 });
    }

    #endregion Implementation of IFormTranslationCheck




    #region View Menu

    #region Toolbar

    #endregion Toolbar

    #endregion View Menu

    #region Tools Menu

    #region General commands

    #endregion General commands

    #region Hole management

    #endregion Hole management

    #endregion Tools Menu




    #region Attached form code

    #region Attached tabpage interface

    #endregion Attached tabpage interface

    #endregion Attached form code

    #region Interface Member Implementations

    #region Image Form Control

    #endregion Image Form Control

    #region EVLibrary.ILoginAccess

    #endregion EVLibrary.ILoginAccess

    #region EVLibrary.IShowEditor
    #endregion EVLibrary.IShowEditor

    #region EVLibrary.IProfileAccess
    #endregion EVLibrary.IProfileAccess

    #region EVLibrary.IBirdsEyeViewAccess

    #endregion EVLibrary.IBirdsEyeViewAccess

    #region EVLibrary.IPlanViewAccess
    #endregion EVLibrary.IPlanViewAccess

    #region EVLibrary.I3DViewAccess
    #endregion EVLibrary.I3DViewAccess

    #region EVLibrary.IEntityOwnerAccess

    #endregion EVLibrary.IEntityOwnerAccess

    #region EVLibrary.IViewSyncAccess
    #endregion EVLibrary.IViewSyncAccess

    #region EVLibrary.IFlyThroughViewAccess
    #endregion EVLibrary.IFlyThroughViewAccess


    #endregion Interface Member Implementations

    #region Methods for OpenGL Overlay components

    #endregion Methods for OpenGL Overlay components

    #region Update the Visibility Menu

    /// <summary>
    /// Matches the next tools drop down with the last tool used on either the Surface or Design Element Toolbars
    /// </summary>
    private void syncToolMenuIcons()
    {
    }


    /// <summary>
    /// Sets the Undo Toolbar and main Toolbar buttons.
    /// NOTE: These are enabled only based on the index of commands
    /// </summary>
    private void syncUndoRedoButtons()
    {
        // Both stay disabled whatever the undo history holds.
        mnuEditRedo.Enabled = false;
        mnuEditUndo.Enabled = false;
    }

    #endregion Update the Visibility Menu


    #region Restart OpenGL

    #endregion Restart OpenGL

    #region View Verification
    /// <summary>
    ///     Ensures the Plan View is displayed correctly
    /// </summary>
    public void checkPlanView()
    {
    }

    #endregion View Verification

    #region App Settings

    /// <summary>
    /// retrieve the current global settings from the .config file for
    /// application wide stuff
    /// </summary>
    private void getConfigSettings()
    {
    }

    /// <summary>
    /// Saves settings specific to this machine to the .Config file
    /// </summary>
    private void saveConfigSettings()
    {
    }

    #endregion

    private void frmMain_Activated(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Recursively sets Enabled on this form's controls. The form itself is never disabled, so it
    /// still gets events. Its direct children docked Top are skipped, keeping the bar dock with the
    /// menus usable; deeper Top-docked controls are still changed.
    /// </summary>
    private void enableControls(bool Enable, Control parent = null)
    {
        // A call with no parent starts at the form itself.
        if (parent == null) parent = this;

        if (parent is not Form)
            parent.Enabled = Enable;

        foreach (Control ctrl in parent.Controls)
        {
            // For example, a bar dock docked Top on the form keeps its state, while the bottom
            // dock and the OpenGL view are changed.
            if (parent is Form)
            {
                // Top-docked children of the form are left enabled.
                if (ctrl.Dock == DockStyle.Top) continue; // remove menus
                ctrl.Enabled = Enable;
            }
            else
            {
                ctrl.Enabled = Enable;
            }

            // Children are changed before their own children, so a disabled container's contents
            // are also disabled, not just hidden behind it.
            if (ctrl.Controls.Count >= 1)
                enableControls(Enable, ctrl);
        }
    }

    /// <summary>
    /// Renames each file with the editor's extension in dirPath by dropping its first two
    /// space-separated tokens.
    /// </summary>
    private void packRowanHoleIDJounaled(string dirPath)
    {
        // get all rowanHoleIDJounal files
        foreach (string filePath in Directory.GetFiles(dirPath, $"*.{EVFileManager.FilenameExtension}"))
        {
            // Only the file name is split, so spaces in the folder path never count. For example,
            // "1 2 name x.ext" gives the parts "1", "2" and "name x.ext".
            string fileName = Path.GetFileName(filePath);

            // Splits into at most three parts, so the third part keeps every later space in the
            // file name. A name with fewer than two spaces is skipped.
            string[] parts = fileName.Split(new[] { ' ' }, 3); // e.g.,[1]0 78854902 _ SPT_demo_PD_STRE1_1.5 (1).sptr
            if (parts.Length < 3) continue; // Ensure the format is as expected
            string newFileName = parts[2]; // Get the rest of the filename
            // The renamed file stays in the same folder.
            string destFilePath = Path.Combine(dirPath, newFileName);

            // An existing target is never overwritten; the source file stays in place under its
            // old name.
            if (File.Exists(destFilePath)) continue;

            // A move that fails, for example on a locked file, is ignored and the rest of the
            // folder is still processed.
            try
            {
                File.Move(filePath, destFilePath);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Every filter is accepted, and Checked below reports every entity as passing.
    /// </summary>
    public bool ApplyFilter(IFilter filter)
    {
        return true;
    }

    public void ClearFilter()
    {
    }

    public bool Checked(BaseEntity ent)
    {
        return true;
    }

    /// <summary>
    /// Login and unit changes take no action here, and actions not listed are ignored.
    /// </summary>
    public void Notify(NotifyAction action)
    {
        switch (action)
        {
            case NotifyAction.LOGIN_CHANGE:
                break;

            case NotifyAction.UNITS_CHANGE:
                break;
            case NotifyAction.LANGUAGE_CHANGE:
                {
                    // After a language change the combo boxes are resynchronised, since their
                    // display text comes from translated strings.
                    synchroniseComboBoxItemIndex();
                    break;
                }
        }
    }

    #region Aggregate Report

    #region Print

    /// <summary>
    /// A null configuration does nothing. Otherwise controls are disabled before the report thread
    /// starts, so no edits happen while it reads the current file.
    /// </summary>
    private void print(FRXReportConfiguration configuration, PrintDialog dialog)
    {
        if (configuration == null)
            return;

        enableControls(false);

        // PrintOperations gets the current file name, and the section choice is set on it before
        // the report runs.
        PrintOperations printOperations = new(currentFilename);

        // Restricts the report to one section unless the first selected item is "All"; the cast
        // assumes any other selected item is a boxed int.
        if (toolStripComboBoxSections.SelectedItems.Count > 0 &&
            toolStripComboBoxSections.SelectedItems[0].ToString() != "All")
        {
            printOperations.setAddSection((int)toolStripComboBoxSections.SelectedItems[0]);
        }

        // Ack is the default, so a configuration name that matches no report button still prints
        // as Ack.
        EVReportType printType = EVReportType.Ack;
        // Each report button name maps to the report type of the same name. EBSAndDevCap maps to
        // EVReportType.EBSANdDevCap.
        if (configuration.Name == PrintReportButton.Ack.ToString())
        {
            printType = EVReportType.Ack;
        }
        else if (configuration.Name == PrintReportButton.Totals.ToString())
        {
            printType = EVReportType.Totals;
        }
        else if (configuration.Name == PrintReportButton.Section.ToString())
        {
            printType = EVReportType.Section;
        }
        else if (configuration.Name == PrintReportButton.SectionDetail.ToString())
        {
            printType = EVReportType.SectionDetail;
        }
        else if (configuration.Name == PrintReportButton.Detonator.ToString())
        {
            printType = EVReportType.Detonator;
        }
        else if (configuration.Name == PrintReportButton.Decoupling.ToString())
        {
            printType = EVReportType.Decoupling;
        }
        else if (configuration.Name == PrintReportButton.EBSAndDevCap.ToString())
        {
            printType = EVReportType.EBSANdDevCap;
        }

        // Boundaries are never included from this window, and the third argument is always false.
        bool includeBoundaries = false;
        printOperations.runPrintReportThread(printType, includeBoundaries, false, dialog, userName, this);

        // These items stay disabled after the call; printWait only re-enables controls, not bar
        // items.
        DevExpress.XtraBars.BarItem[] buttons =
        {
            mnuPrintReports,
            mnuFileSave,
            mnuFileClose,
            mnuFileOpen,
            mnuFileNew,
            mnuFileExit,
            mnuEdit
        };

        int size = buttons.Length;

        // These items must be disabled one by one, because enableControls walks controls, not bar
        // items.
        for (int i = 0; i < size; i++)
            buttons[i].Enabled = false;

        // The wait thread is a background thread, so it does not keep the process alive if the
        // form closes during an export.
        Thread waitForPDFExportThread = new(printWait);
        waitForPDFExportThread.IsBackground = true;
        // The wait thread starts only after runPrintReportThread returns, so the export flag it
        // polls has been handed over by then.
        waitForPDFExportThread.Start();

        // The drawing and view bars are left enabled while the file and edit items are locked.
        foreach (BarItemLink link in barDrawingTools.ItemLinks) link.Item.Enabled = true;
        // These two loops run after the wait thread starts, so they set every drawing and view
        // tool enabled, including items the form had left disabled.
        foreach (BarItemLink link in barViewTools.ItemLinks) link.Item.Enabled = true;
    }

    #endregion Print

    #endregion Aggregate Report
}
