namespace Galmevo.SPTunnels.Forms
{
    partial class frmProjectOverviewWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProjectOverviewWindow));
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditDelete = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEditUndo = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuUndoMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mnuEditRedo = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEVSelectTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDimensionTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRotateViewsTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuNorthTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewGridButton = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewSnapToGrid = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.mnuStatusModified = new DevExpress.XtraBars.BarStaticItem();
            this.mnuStatusCoords = new DevExpress.XtraBars.BarStaticItem();
            this.mnuStatusProjectLine = new DevExpress.XtraBars.BarStaticItem();
            this.mnuStatusChainage = new DevExpress.XtraBars.BarStaticItem();
            this.bar4 = new DevExpress.XtraBars.Bar();
            this.mnuFile = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileImport = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileImportTextFile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportDXF = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportSurpac = new DevExpress.XtraBars.BarButtonItem();
            this.mnuImportLASFile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuImportE57File = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEdit = new DevExpress.XtraBars.BarSubItem();
            this.mnuEditCoordinates = new DevExpress.XtraBars.BarButtonItem();
            this.mnuView = new DevExpress.XtraBars.BarSubItem();
            this.mnuViewLayerManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewProjectManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewTunnelSection = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewTunnelV = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCalculations = new DevExpress.XtraBars.BarSubItem();
            this.mnuCalculationsMswVibration = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTools = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsConvert = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsConvertObjectsToPoints = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertObjectsToGroupOfPoints = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertObjectsToPolyline = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertObjectsToPolygon = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertCirclesToPolygons = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertPolygonsToPolylines = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConvertPolylinesToPolygons = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralFunctions = new DevExpress.XtraBars.BarSubItem();
            this.mnuToolsTransformCoordinates = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralClipPolylines = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralExpandPolygon = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsGeneralMoveCopyEntites = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsUseSelectedAsTunnelLine = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.mnuPointTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPolylineTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPolygonTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCircleTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMonitorTool = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanelLayerManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelProfiles = new DevExpress.XtraEditors.LabelControl();
            this.toggleSwitch1 = new DevExpress.XtraEditors.ToggleSwitch();
            this.checkBlastedFace = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionProfile = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionShotcrete = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionBlasted = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionAsDrilled = new DevExpress.XtraEditors.CheckEdit();
            this.checkSectionDesigned = new DevExpress.XtraEditors.CheckEdit();
            this.checkShells = new DevExpress.XtraEditors.CheckEdit();
            this.ucLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
            this.dockPanelProjectManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucProjectManager1 = new ucProjectManager();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuUndoMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanelLayerManager.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toggleSwitch1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastedFace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionProfile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionShotcrete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionBlasted.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionAsDrilled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionDesigned.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShells.Properties)).BeginInit();
            this.dockPanelProjectManager.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
            this.glControl.AllowTabSelected = false;
            this.glControl.BackColor = System.Drawing.Color.White;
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
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3,
            this.bar4,
            this.bar2});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories5")))});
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
            this.mnuZoomTool,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuUndoZoomTool,
            this.mnuRotateViewsTool,
            this.mnuZoomAllTool,
            this.mnuNorthTool,
            this.mnu3DRotateTool,
            this.mnuEVSelectTool,
            this.mnuMeasureTool,
            this.mnuDimensionTool,
            this.mnuPanTool,
            this.mnuStatusCoords,
            this.mnuViewResetOrientation,
            this.mnuMonitorTool,
            this.mnuEditCoordinates,
            this.mnuStatusProjectLine,
            this.mnuStatusChainage,
            this.mnuViewPlanView,
            this.mnuEditDelete,
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.mnuFile,
            this.mnuFileImport,
            this.mnuFileExit,
            this.mnuFileImportDXF,
            this.mnuEdit,
            this.mnuView,
            this.mnuViewTunnelSection,
            this.mnuTools,
            this.mnuToolsConvert,
            this.mnuToolsGeneralFunctions,
            this.mnuViewLayerManager,
            this.mnuToolsConvertObjectsToPoints,
            this.mnuToolsConvertObjectsToGroupOfPoints,
            this.mnuToolsConvertObjectsToPolyline,
            this.mnuToolsConvertObjectsToPolygon,
            this.mnuToolsConvertCirclesToPolygons,
            this.mnuToolsConvertPolygonsToPolylines,
            this.mnuToolsConvertPolylinesToPolygons,
            this.mnuToolsGeneralClipPolylines,
            this.mnuToolsGeneralExpandPolygon,
            this.mnuToolsGeneralMoveCopyEntites,
            this.mnuCircleTool,
            this.mnuPointTool,
            this.mnuPolylineTool,
            this.mnuPolygonTool,
            this.mnuTextTool,
            this.mnuViewGridButton,
            this.mnuViewSnapToGrid,
            this.mnuStatusModified,
            this.mnuViewProjectManager,
            this.mnuToolsTransformCoordinates,
            this.mnuToolsUseSelectedAsTunnelLine,
            this.mnuFileImportSurpac,
            this.mnuImportLASFile,
            this.mnuImportE57File,
            this.mnuFileImportTextFile,
            this.mnuCalculations,
            this.mnuCalculationsMswVibration,
            this.mnuViewTunnelV});
            this.barManager1.MainMenu = this.bar4;
            this.barManager1.MaxItemId = 69;
            this.barManager1.StatusBar = this.bar3;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEVSelectTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasureTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDimensionTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRotateViewsTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuNorthTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewGridButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewSnapToGrid)});
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageOptions.DisabledImageIndex = 1;
            this.mnuMainPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainPrint.ImageOptions.ImageIndex")));
            this.mnuMainPrint.Name = "mnuMainPrint";
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageOptions.DisabledImageIndex = 3;
            this.mnuMainCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainCopy.ImageOptions.ImageIndex")));
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick);
            resources.ApplyResources(this.mnuEditDelete, "mnuEditDelete");
            this.mnuEditDelete.CategoryGuid = new System.Guid("d6ef4ccf-34d7-4c79-bf18-e33e5bb81164");
            this.mnuEditDelete.Id = 23;
            this.mnuEditDelete.ImageOptions.DisabledImageIndex = 36;
            this.mnuEditDelete.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditDelete.ImageOptions.ImageIndex")));
            this.mnuEditDelete.Name = "mnuEditDelete";
            this.mnuEditUndo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.mnuEditUndo, "mnuEditUndo");
            this.mnuEditUndo.CategoryGuid = new System.Guid("d6ef4ccf-34d7-4c79-bf18-e33e5bb81164");
            this.mnuEditUndo.DropDownControl = this.popupMenuUndoMenu;
            this.mnuEditUndo.Enabled = false;
            this.mnuEditUndo.Id = 24;
            this.mnuEditUndo.ImageOptions.DisabledImageIndex = 35;
            this.mnuEditUndo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditUndo.ImageOptions.ImageIndex")));
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditUndo_ItemClick);
            this.popupMenuUndoMenu.Manager = this.barManager1;
            this.popupMenuUndoMenu.Name = "popupMenuUndoMenu";
            this.popupMenuUndoMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenuUndoMenu_BeforePopup);
            resources.ApplyResources(this.mnuEditRedo, "mnuEditRedo");
            this.mnuEditRedo.CategoryGuid = new System.Guid("d6ef4ccf-34d7-4c79-bf18-e33e5bb81164");
            this.mnuEditRedo.Enabled = false;
            this.mnuEditRedo.Id = 25;
            this.mnuEditRedo.ImageOptions.DisabledImageIndex = 33;
            this.mnuEditRedo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditRedo.ImageOptions.ImageIndex")));
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditRedo_ItemClick);
            resources.ApplyResources(this.mnuEVSelectTool, "mnuEVSelectTool");
            this.mnuEVSelectTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuEVSelectTool.Id = 11;
            this.mnuEVSelectTool.ImageOptions.DisabledImageIndex = 21;
            this.mnuEVSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEVSelectTool.ImageOptions.ImageIndex")));
            this.mnuEVSelectTool.Name = "mnuEVSelectTool";
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuMeasureTool.Id = 12;
            this.mnuMeasureTool.ImageOptions.DisabledImageIndex = 23;
            this.mnuMeasureTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMeasureTool.ImageOptions.ImageIndex")));
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            resources.ApplyResources(this.mnuDimensionTool, "mnuDimensionTool");
            this.mnuDimensionTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuDimensionTool.Id = 13;
            this.mnuDimensionTool.ImageOptions.DisabledImageIndex = 25;
            this.mnuDimensionTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuDimensionTool.ImageOptions.ImageIndex")));
            this.mnuDimensionTool.Name = "mnuDimensionTool";
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuZoomTool.Id = 2;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 15;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuZoomInTool.Id = 3;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuZoomOutTool.Id = 5;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuZoomAllTool.Id = 8;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 13;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuPanTool.Id = 14;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 27;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuUndoZoomTool.Id = 6;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 9;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
            this.mnuRotateViewsTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuRotateViewsTool.Id = 7;
            this.mnuRotateViewsTool.ImageOptions.DisabledImageIndex = 11;
            this.mnuRotateViewsTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuRotateViewsTool.ImageOptions.ImageIndex")));
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            resources.ApplyResources(this.mnuNorthTool, "mnuNorthTool");
            this.mnuNorthTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuNorthTool.Id = 9;
            this.mnuNorthTool.ImageOptions.DisabledImageIndex = 17;
            this.mnuNorthTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuNorthTool.ImageOptions.ImageIndex")));
            this.mnuNorthTool.Name = "mnuNorthTool";
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnu3DRotateTool.Id = 10;
            this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 19;
            this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            this.mnuViewGridButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuViewGridButton, "mnuViewGridButton");
            this.mnuViewGridButton.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuViewGridButton.Id = 54;
            this.mnuViewGridButton.ImageOptions.DisabledImageIndex = 50;
            this.mnuViewGridButton.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewGridButton.ImageOptions.ImageIndex")));
            this.mnuViewGridButton.Name = "mnuViewGridButton";
            this.mnuViewGridButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewGridButton_ItemClick);
            this.mnuViewSnapToGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuViewSnapToGrid, "mnuViewSnapToGrid");
            this.mnuViewSnapToGrid.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuViewSnapToGrid.Id = 55;
            this.mnuViewSnapToGrid.ImageOptions.DisabledImageIndex = 49;
            this.mnuViewSnapToGrid.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewSnapToGrid.ImageOptions.ImageIndex")));
            this.mnuViewSnapToGrid.Name = "mnuViewSnapToGrid";
            this.mnuViewSnapToGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewSnapToGrid_ItemClick);
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusModified),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusCoords),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusProjectLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusChainage)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            this.mnuStatusModified.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            resources.ApplyResources(this.mnuStatusModified, "mnuStatusModified");
            this.mnuStatusModified.CategoryGuid = new System.Guid("8801b277-3daf-4b7c-8f61-b074618e3f86");
            this.mnuStatusModified.Id = 56;
            this.mnuStatusModified.ItemAppearance.Disabled.Font = ((System.Drawing.Font)(resources.GetObject("mnuStatusModified.ItemAppearance.Disabled.Font")));
            this.mnuStatusModified.ItemAppearance.Disabled.Options.UseFont = true;
            this.mnuStatusModified.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("mnuStatusModified.ItemAppearance.Normal.Font")));
            this.mnuStatusModified.ItemAppearance.Normal.Options.UseFont = true;
            this.mnuStatusModified.Name = "mnuStatusModified";
            this.mnuStatusModified.TextAlignment = System.Drawing.StringAlignment.Center;
            this.mnuStatusModified.Width = 75;
            this.mnuStatusCoords.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            resources.ApplyResources(this.mnuStatusCoords, "mnuStatusCoords");
            this.mnuStatusCoords.CategoryGuid = new System.Guid("8801b277-3daf-4b7c-8f61-b074618e3f86");
            this.mnuStatusCoords.Id = 15;
            this.mnuStatusCoords.Name = "mnuStatusCoords";
            this.mnuStatusCoords.TextAlignment = System.Drawing.StringAlignment.Center;
            this.mnuStatusCoords.Width = 185;
            resources.ApplyResources(this.mnuStatusProjectLine, "mnuStatusProjectLine");
            this.mnuStatusProjectLine.CategoryGuid = new System.Guid("8801b277-3daf-4b7c-8f61-b074618e3f86");
            this.mnuStatusProjectLine.Id = 20;
            this.mnuStatusProjectLine.Name = "mnuStatusProjectLine";
            resources.ApplyResources(this.mnuStatusChainage, "mnuStatusChainage");
            this.mnuStatusChainage.CategoryGuid = new System.Guid("8801b277-3daf-4b7c-8f61-b074618e3f86");
            this.mnuStatusChainage.Id = 21;
            this.mnuStatusChainage.Name = "mnuStatusChainage";
            this.bar4.BarName = "Custom 5";
            this.bar4.DockCol = 0;
            this.bar4.DockRow = 0;
            this.bar4.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuView),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculations),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTools)});
            this.bar4.OptionsBar.MultiLine = true;
            this.bar4.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar4, "bar4");
            resources.ApplyResources(this.mnuFile, "mnuFile");
            this.mnuFile.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuFile.Id = 27;
            this.mnuFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExit, true)});
            this.mnuFile.Name = "mnuFile";
            resources.ApplyResources(this.mnuFileImport, "mnuFileImport");
            this.mnuFileImport.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuFileImport.Id = 28;
            this.mnuFileImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportTextFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportDXF),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportSurpac),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuImportLASFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuImportE57File)});
            this.mnuFileImport.Name = "mnuFileImport";
            resources.ApplyResources(this.mnuFileImportTextFile, "mnuFileImportTextFile");
            this.mnuFileImportTextFile.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuFileImportTextFile.Id = 63;
            this.mnuFileImportTextFile.ImageOptions.DisabledImageIndex = 55;
            this.mnuFileImportTextFile.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileImportTextFile.ImageOptions.ImageIndex")));
            this.mnuFileImportTextFile.Name = "mnuFileImportTextFile";
            this.mnuFileImportTextFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportTextFile_ItemClick);
            resources.ApplyResources(this.mnuFileImportDXF, "mnuFileImportDXF");
            this.mnuFileImportDXF.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuFileImportDXF.Id = 30;
            this.mnuFileImportDXF.ImageOptions.DisabledImageIndex = 29;
            this.mnuFileImportDXF.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileImportDXF.ImageOptions.ImageIndex")));
            this.mnuFileImportDXF.Name = "mnuFileImportDXF";
            this.mnuFileImportDXF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuImportDxf_ItemClick);
            resources.ApplyResources(this.mnuFileImportSurpac, "mnuFileImportSurpac");
            this.mnuFileImportSurpac.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuFileImportSurpac.Id = 60;
            this.mnuFileImportSurpac.ImageOptions.DisabledImageIndex = 53;
            this.mnuFileImportSurpac.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuFileImportSurpac.ImageOptions.ImageIndex")));
            this.mnuFileImportSurpac.Name = "mnuFileImportSurpac";
            this.mnuFileImportSurpac.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportSurpac_ItemClick);
            resources.ApplyResources(this.mnuImportLASFile, "mnuImportLASFile");
            this.mnuImportLASFile.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuImportLASFile.Id = 61;
            this.mnuImportLASFile.Name = "mnuImportLASFile";
            this.mnuImportLASFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuImportLASFile_ItemClick);
            resources.ApplyResources(this.mnuImportE57File, "mnuImportE57File");
            this.mnuImportE57File.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuImportE57File.Id = 62;
            this.mnuImportE57File.Name = "mnuImportE57File";
            this.mnuImportE57File.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuImportE57File_ItemClick);
            resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
            this.mnuFileExit.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuFileExit.Id = 29;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExit_ItemClick);
            resources.ApplyResources(this.mnuEdit, "mnuEdit");
            this.mnuEdit.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuEdit.Id = 31;
            this.mnuEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCoordinates, true)});
            this.mnuEdit.Name = "mnuEdit";
            resources.ApplyResources(this.mnuEditCoordinates, "mnuEditCoordinates");
            this.mnuEditCoordinates.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuEditCoordinates.Id = 19;
            this.mnuEditCoordinates.Name = "mnuEditCoordinates";
            this.mnuEditCoordinates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuEditCoordinates_ItemClick);
            resources.ApplyResources(this.mnuView, "mnuView");
            this.mnuView.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuView.Id = 32;
            this.mnuView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewLayerManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewProjectManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewTunnelSection, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewTunnelV)});
            this.mnuView.Name = "mnuView";
            this.mnuView.Popup += new System.EventHandler(this.mnuView_Popup);
            resources.ApplyResources(this.mnuViewLayerManager, "mnuViewLayerManager");
            this.mnuViewLayerManager.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuViewLayerManager.Id = 37;
            this.mnuViewLayerManager.ImageOptions.DisabledImageIndex = 63;
            this.mnuViewLayerManager.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewLayerManager.ImageOptions.ImageIndex")));
            this.mnuViewLayerManager.Name = "mnuViewLayerManager";
            this.mnuViewLayerManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewLayerManager_ItemClick);
            resources.ApplyResources(this.mnuViewProjectManager, "mnuViewProjectManager");
            this.mnuViewProjectManager.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuViewProjectManager.Id = 57;
            this.mnuViewProjectManager.Name = "mnuViewProjectManager";
            this.mnuViewProjectManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewProjectManager_ItemClick);
            resources.ApplyResources(this.mnuViewTunnelSection, "mnuViewTunnelSection");
            this.mnuViewTunnelSection.CategoryGuid = new System.Guid("00995572-9900-45ec-ae22-6a0693f093ef");
            this.mnuViewTunnelSection.Id = 33;
            this.mnuViewTunnelSection.ImageOptions.DisabledImageIndex = 61;
            this.mnuViewTunnelSection.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewTunnelSection.ImageOptions.ImageIndex")));
            this.mnuViewTunnelSection.Name = "mnuViewTunnelSection";
            this.mnuViewTunnelSection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewTunnelSection_ItemClick);
            resources.ApplyResources(this.mnuViewTunnelV, "mnuViewTunnelV");
            this.mnuViewTunnelV.CategoryGuid = new System.Guid("00995572-9900-45ec-ae22-6a0693f093ef");
            this.mnuViewTunnelV.Id = 68;
            this.mnuViewTunnelV.ImageOptions.DisabledImageIndex = 65;
            this.mnuViewTunnelV.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewTunnelV.ImageOptions.ImageIndex")));
            this.mnuViewTunnelV.Name = "mnuViewTunnelV";
            this.mnuViewTunnelV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewTunnelV_ItemClick);
            resources.ApplyResources(this.mnuCalculations, "mnuCalculations");
            this.mnuCalculations.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuCalculations.Id = 64;
            this.mnuCalculations.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsMswVibration)});
            this.mnuCalculations.Name = "mnuCalculations";
            resources.ApplyResources(this.mnuCalculationsMswVibration, "mnuCalculationsMswVibration");
            this.mnuCalculationsMswVibration.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuCalculationsMswVibration.Id = 65;
            this.mnuCalculationsMswVibration.Name = "mnuCalculationsMswVibration";
            this.mnuCalculationsMswVibration.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCalculationsMswVibration_ItemClick);
            resources.ApplyResources(this.mnuTools, "mnuTools");
            this.mnuTools.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuTools.Id = 34;
            this.mnuTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvert),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralFunctions),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsUseSelectedAsTunnelLine)});
            this.mnuTools.Name = "mnuTools";
            resources.ApplyResources(this.mnuToolsConvert, "mnuToolsConvert");
            this.mnuToolsConvert.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvert.Id = 35;
            this.mnuToolsConvert.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertObjectsToPoints),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertObjectsToGroupOfPoints),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertObjectsToPolyline),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertObjectsToPolygon),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertCirclesToPolygons, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertPolygonsToPolylines),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertPolylinesToPolygons)});
            this.mnuToolsConvert.Name = "mnuToolsConvert";
            resources.ApplyResources(this.mnuToolsConvertObjectsToPoints, "mnuToolsConvertObjectsToPoints");
            this.mnuToolsConvertObjectsToPoints.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvertObjectsToPoints.Id = 38;
            this.mnuToolsConvertObjectsToPoints.Name = "mnuToolsConvertObjectsToPoints";
            this.mnuToolsConvertObjectsToPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertObjectsToPoints_ItemClick);
            resources.ApplyResources(this.mnuToolsConvertObjectsToGroupOfPoints, "mnuToolsConvertObjectsToGroupOfPoints");
            this.mnuToolsConvertObjectsToGroupOfPoints.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvertObjectsToGroupOfPoints.Id = 39;
            this.mnuToolsConvertObjectsToGroupOfPoints.Name = "mnuToolsConvertObjectsToGroupOfPoints";
            this.mnuToolsConvertObjectsToGroupOfPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertObjectsToGroupOfPoints_ItemClick);
            resources.ApplyResources(this.mnuToolsConvertObjectsToPolyline, "mnuToolsConvertObjectsToPolyline");
            this.mnuToolsConvertObjectsToPolyline.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvertObjectsToPolyline.Id = 40;
            this.mnuToolsConvertObjectsToPolyline.Name = "mnuToolsConvertObjectsToPolyline";
            this.mnuToolsConvertObjectsToPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertObjectsToPolyline_ItemClick);
            resources.ApplyResources(this.mnuToolsConvertObjectsToPolygon, "mnuToolsConvertObjectsToPolygon");
            this.mnuToolsConvertObjectsToPolygon.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvertObjectsToPolygon.Id = 41;
            this.mnuToolsConvertObjectsToPolygon.Name = "mnuToolsConvertObjectsToPolygon";
            this.mnuToolsConvertObjectsToPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertObjectsToPolygon_ItemClick);
            resources.ApplyResources(this.mnuToolsConvertCirclesToPolygons, "mnuToolsConvertCirclesToPolygons");
            this.mnuToolsConvertCirclesToPolygons.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvertCirclesToPolygons.Id = 42;
            this.mnuToolsConvertCirclesToPolygons.Name = "mnuToolsConvertCirclesToPolygons";
            this.mnuToolsConvertCirclesToPolygons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertCirclesToPolygons_ItemClick);
            resources.ApplyResources(this.mnuToolsConvertPolygonsToPolylines, "mnuToolsConvertPolygonsToPolylines");
            this.mnuToolsConvertPolygonsToPolylines.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvertPolygonsToPolylines.Id = 43;
            this.mnuToolsConvertPolygonsToPolylines.Name = "mnuToolsConvertPolygonsToPolylines";
            this.mnuToolsConvertPolygonsToPolylines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertPolygonsToPolylines_ItemClick);
            resources.ApplyResources(this.mnuToolsConvertPolylinesToPolygons, "mnuToolsConvertPolylinesToPolygons");
            this.mnuToolsConvertPolylinesToPolygons.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsConvertPolylinesToPolygons.Id = 44;
            this.mnuToolsConvertPolylinesToPolygons.Name = "mnuToolsConvertPolylinesToPolygons";
            this.mnuToolsConvertPolylinesToPolygons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsConvertPolylinesToPolygons_ItemClick);
            resources.ApplyResources(this.mnuToolsGeneralFunctions, "mnuToolsGeneralFunctions");
            this.mnuToolsGeneralFunctions.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsGeneralFunctions.Id = 36;
            this.mnuToolsGeneralFunctions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsTransformCoordinates),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralClipPolylines),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralExpandPolygon),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralMoveCopyEntites)});
            this.mnuToolsGeneralFunctions.Name = "mnuToolsGeneralFunctions";
            resources.ApplyResources(this.mnuToolsTransformCoordinates, "mnuToolsTransformCoordinates");
            this.mnuToolsTransformCoordinates.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuToolsTransformCoordinates.Id = 58;
            this.mnuToolsTransformCoordinates.Name = "mnuToolsTransformCoordinates";
            this.mnuToolsTransformCoordinates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsTransformCoordinates_ItemClick);
            resources.ApplyResources(this.mnuToolsGeneralClipPolylines, "mnuToolsGeneralClipPolylines");
            this.mnuToolsGeneralClipPolylines.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsGeneralClipPolylines.Id = 45;
            this.mnuToolsGeneralClipPolylines.Name = "mnuToolsGeneralClipPolylines";
            this.mnuToolsGeneralClipPolylines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralClipPolylines_ItemClick);
            resources.ApplyResources(this.mnuToolsGeneralExpandPolygon, "mnuToolsGeneralExpandPolygon");
            this.mnuToolsGeneralExpandPolygon.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsGeneralExpandPolygon.Id = 46;
            this.mnuToolsGeneralExpandPolygon.Name = "mnuToolsGeneralExpandPolygon";
            this.mnuToolsGeneralExpandPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralExpandPolygon_ItemClick);
            resources.ApplyResources(this.mnuToolsGeneralMoveCopyEntites, "mnuToolsGeneralMoveCopyEntites");
            this.mnuToolsGeneralMoveCopyEntites.CategoryGuid = new System.Guid("ab2b300c-37c9-4adf-87dd-1d85461e440b");
            this.mnuToolsGeneralMoveCopyEntites.Id = 47;
            this.mnuToolsGeneralMoveCopyEntites.Name = "mnuToolsGeneralMoveCopyEntites";
            this.mnuToolsGeneralMoveCopyEntites.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsGeneralMoveCopyEntites_ItemClick);
            resources.ApplyResources(this.mnuToolsUseSelectedAsTunnelLine, "mnuToolsUseSelectedAsTunnelLine");
            this.mnuToolsUseSelectedAsTunnelLine.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuToolsUseSelectedAsTunnelLine.Id = 59;
            this.mnuToolsUseSelectedAsTunnelLine.Name = "mnuToolsUseSelectedAsTunnelLine";
            this.mnuToolsUseSelectedAsTunnelLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsUseSelectedAsTunnelLine_ItemClick);
            this.bar2.BarName = "Design tools";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 2;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPointTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPolylineTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPolygonTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCircleTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMonitorTool)});
            this.bar2.OptionsBar.AllowDelete = true;
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            resources.ApplyResources(this.bar2, "bar2");
            resources.ApplyResources(this.mnuPointTool, "mnuPointTool");
            this.mnuPointTool.CategoryGuid = new System.Guid("125f11ec-f75b-4e5e-a3dc-40f374156fba");
            this.mnuPointTool.Id = 49;
            this.mnuPointTool.ImageOptions.DisabledImageIndex = 43;
            this.mnuPointTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPointTool.ImageOptions.ImageIndex")));
            this.mnuPointTool.Name = "mnuPointTool";
            resources.ApplyResources(this.mnuPolylineTool, "mnuPolylineTool");
            this.mnuPolylineTool.CategoryGuid = new System.Guid("125f11ec-f75b-4e5e-a3dc-40f374156fba");
            this.mnuPolylineTool.Id = 50;
            this.mnuPolylineTool.ImageOptions.DisabledImageIndex = 41;
            this.mnuPolylineTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPolylineTool.ImageOptions.ImageIndex")));
            this.mnuPolylineTool.Name = "mnuPolylineTool";
            resources.ApplyResources(this.mnuPolygonTool, "mnuPolygonTool");
            this.mnuPolygonTool.CategoryGuid = new System.Guid("125f11ec-f75b-4e5e-a3dc-40f374156fba");
            this.mnuPolygonTool.Id = 51;
            this.mnuPolygonTool.ImageOptions.DisabledImageIndex = 45;
            this.mnuPolygonTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPolygonTool.ImageOptions.ImageIndex")));
            this.mnuPolygonTool.Name = "mnuPolygonTool";
            resources.ApplyResources(this.mnuTextTool, "mnuTextTool");
            this.mnuTextTool.CategoryGuid = new System.Guid("125f11ec-f75b-4e5e-a3dc-40f374156fba");
            this.mnuTextTool.Id = 52;
            this.mnuTextTool.ImageOptions.DisabledImageIndex = 47;
            this.mnuTextTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextTool.ImageOptions.ImageIndex")));
            this.mnuTextTool.Name = "mnuTextTool";
            resources.ApplyResources(this.mnuCircleTool, "mnuCircleTool");
            this.mnuCircleTool.CategoryGuid = new System.Guid("125f11ec-f75b-4e5e-a3dc-40f374156fba");
            this.mnuCircleTool.Id = 48;
            this.mnuCircleTool.ImageOptions.DisabledImageIndex = 39;
            this.mnuCircleTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCircleTool.ImageOptions.ImageIndex")));
            this.mnuCircleTool.Name = "mnuCircleTool";
            resources.ApplyResources(this.mnuMonitorTool, "mnuMonitorTool");
            this.mnuMonitorTool.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuMonitorTool.Id = 18;
            this.mnuMonitorTool.ImageOptions.DisabledImageIndex = 30;
            this.mnuMonitorTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMonitorTool.ImageOptions.ImageIndex")));
            this.mnuMonitorTool.Name = "mnuMonitorTool";
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelLayerManager,
            this.dockPanelProjectManager});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockPanelLayerManager.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.dockPanelLayerManager.Appearance.Options.UseBackColor = true;
            this.dockPanelLayerManager.Controls.Add(this.dockPanel1_Container);
            this.dockPanelLayerManager.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelLayerManager.ID = new System.Guid("4aa486d9-76ce-4afb-beb5-290c2443b10d");
            resources.ApplyResources(this.dockPanelLayerManager, "dockPanelLayerManager");
            this.dockPanelLayerManager.Name = "dockPanelLayerManager";
            this.dockPanelLayerManager.OriginalSize = new System.Drawing.Size(226, 200);
            this.dockPanel1_Container.Controls.Add(this.groupControl1);
            this.dockPanel1_Container.Controls.Add(this.ucLayerManager1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelProfiles);
            this.groupControl1.Controls.Add(this.toggleSwitch1);
            this.groupControl1.Controls.Add(this.checkBlastedFace);
            this.groupControl1.Controls.Add(this.checkSectionProfile);
            this.groupControl1.Controls.Add(this.checkSectionShotcrete);
            this.groupControl1.Controls.Add(this.checkSectionBlasted);
            this.groupControl1.Controls.Add(this.checkSectionAsDrilled);
            this.groupControl1.Controls.Add(this.checkSectionDesigned);
            this.groupControl1.Controls.Add(this.checkShells);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            this.labelProfiles.Appearance.Options.UseTextOptions = true;
            this.labelProfiles.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelProfiles, "labelProfiles");
            this.labelProfiles.Name = "labelProfiles";
            resources.ApplyResources(this.toggleSwitch1, "toggleSwitch1");
            this.toggleSwitch1.MenuManager = this.barManager1;
            this.toggleSwitch1.Name = "toggleSwitch1";
            this.toggleSwitch1.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("toggleSwitch1.Properties.GlyphAlignment")));
            this.toggleSwitch1.Properties.OffText = resources.GetString("toggleSwitch1.Properties.OffText");
            this.toggleSwitch1.Properties.OnText = resources.GetString("toggleSwitch1.Properties.OnText");
            this.toggleSwitch1.Toggled += new System.EventHandler(this.toggleSwitch1_Toggled);
            resources.ApplyResources(this.checkBlastedFace, "checkBlastedFace");
            this.checkBlastedFace.MenuManager = this.barManager1;
            this.checkBlastedFace.Name = "checkBlastedFace";
            this.checkBlastedFace.Properties.Caption = resources.GetString("checkBlastedFace.Properties.Caption");
            resources.ApplyResources(this.checkSectionProfile, "checkSectionProfile");
            this.checkSectionProfile.MenuManager = this.barManager1;
            this.checkSectionProfile.Name = "checkSectionProfile";
            this.checkSectionProfile.Properties.Caption = resources.GetString("checkSectionProfile.Properties.Caption");
            resources.ApplyResources(this.checkSectionShotcrete, "checkSectionShotcrete");
            this.checkSectionShotcrete.MenuManager = this.barManager1;
            this.checkSectionShotcrete.Name = "checkSectionShotcrete";
            this.checkSectionShotcrete.Properties.Caption = resources.GetString("checkSectionShotcrete.Properties.Caption");
            resources.ApplyResources(this.checkSectionBlasted, "checkSectionBlasted");
            this.checkSectionBlasted.MenuManager = this.barManager1;
            this.checkSectionBlasted.Name = "checkSectionBlasted";
            this.checkSectionBlasted.Properties.Caption = resources.GetString("checkSectionBlasted.Properties.Caption");
            resources.ApplyResources(this.checkSectionAsDrilled, "checkSectionAsDrilled");
            this.checkSectionAsDrilled.MenuManager = this.barManager1;
            this.checkSectionAsDrilled.Name = "checkSectionAsDrilled";
            this.checkSectionAsDrilled.Properties.Caption = resources.GetString("checkSectionAsDrilled.Properties.Caption");
            resources.ApplyResources(this.checkSectionDesigned, "checkSectionDesigned");
            this.checkSectionDesigned.MenuManager = this.barManager1;
            this.checkSectionDesigned.Name = "checkSectionDesigned";
            this.checkSectionDesigned.Properties.Caption = resources.GetString("checkSectionDesigned.Properties.Caption");
            resources.ApplyResources(this.checkShells, "checkShells");
            this.checkShells.MenuManager = this.barManager1;
            this.checkShells.Name = "checkShells";
            this.checkShells.Properties.Caption = resources.GetString("checkShells.Properties.Caption");
            this.checkShells.CheckedChanged += new System.EventHandler(this.checkShells_CheckedChanged);
            this.ucLayerManager1.DataOwner = null;
            resources.ApplyResources(this.ucLayerManager1, "ucLayerManager1");
            this.ucLayerManager1.Name = "ucLayerManager1";
            this.ucLayerManager1.ToolManager = null;
            this.ucLayerManager1.UniqueID = "LAYER_MANAGER";
            this.dockPanelProjectManager.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.dockPanelProjectManager.Appearance.Options.UseBackColor = true;
            this.dockPanelProjectManager.Controls.Add(this.controlContainer1);
            this.dockPanelProjectManager.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelProjectManager.ID = new System.Guid("c71753ec-c240-4a52-89c7-9187f606fcb7");
            resources.ApplyResources(this.dockPanelProjectManager, "dockPanelProjectManager");
            this.dockPanelProjectManager.Name = "dockPanelProjectManager";
            this.dockPanelProjectManager.OriginalSize = new System.Drawing.Size(200, 200);
            this.controlContainer1.Controls.Add(this.ucProjectManager1);
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            resources.ApplyResources(this.ucProjectManager1, "ucProjectManager1");
            this.ucProjectManager1.Handler = null;
            this.ucProjectManager1.Name = "ucProjectManager1";
            this.ucProjectManager1.Project = null;
            this.ucProjectManager1.ViewModes = null;
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Print_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_ZoomLast_disabled.png");
            this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_Rotate-view.png");
            this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_Rotate-view_disabled.png");
            this.imageCollection1.Images.SetKeyName(12, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_RotateNorth.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_RotateNorth_disabled.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Rotate3D.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_Rotate3D_disabled.png");
            this.imageCollection1.Images.SetKeyName(20, "OR2746_icons_pointer.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_pointer_disabled.png");
            this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_Measure.png");
            this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_Measure_disabled.png");
            this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_Dimension.png");
            this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_Dimension_disabled.png");
            this.imageCollection1.Images.SetKeyName(26, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(27, "OR2746_icons_Hand_disabled.png");
            this.imageCollection1.Images.SetKeyName(28, "OR2746_Icons_DXF_Import.png");
            this.imageCollection1.Images.SetKeyName(29, "OR2746_Icons_DXF_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(30, "OR2746_Icons_Monitorpointtool_disabled.png");
            this.imageCollection1.Images.SetKeyName(31, "OR2746_Icons_Monitorpointtool.png");
            this.imageCollection1.Images.SetKeyName(32, "OR2746_icons_Redo.png");
            this.imageCollection1.Images.SetKeyName(33, "OR2746_icons_Redo_disabled.png");
            this.imageCollection1.Images.SetKeyName(34, "OR2746_icons_Undo.png");
            this.imageCollection1.Images.SetKeyName(35, "OR2746_icons_Undo_disabled.png");
            this.imageCollection1.Images.SetKeyName(36, "OR2746_icons_Delete_disabled.png");
            this.imageCollection1.Images.SetKeyName(37, "OR2746_icons_Delete.png");
            this.imageCollection1.Images.SetKeyName(38, "OR2746_icons_Circle.png");
            this.imageCollection1.Images.SetKeyName(39, "OR2746_icons_Circle_disabled.png");
            this.imageCollection1.Images.SetKeyName(40, "OR2746_icons_Line.png");
            this.imageCollection1.Images.SetKeyName(41, "OR2746_icons_Line_disabled.png");
            this.imageCollection1.Images.SetKeyName(42, "OR2746_icons_Point.png");
            this.imageCollection1.Images.SetKeyName(43, "OR2746_icons_Point_disabled.png");
            this.imageCollection1.Images.SetKeyName(44, "OR2746_icons_Polygon.png");
            this.imageCollection1.Images.SetKeyName(45, "OR2746_icons_Polygon_disabled.png");
            this.imageCollection1.Images.SetKeyName(46, "OR2746_icons_Type.png");
            this.imageCollection1.Images.SetKeyName(47, "OR2746_icons_Type_disabled.png");
            this.imageCollection1.Images.SetKeyName(48, "OR3934_22x22_SnaptoGrid.png");
            this.imageCollection1.Images.SetKeyName(49, "OR3934_22x22_SnaptoGrid_disabled.png");
            this.imageCollection1.Images.SetKeyName(50, "OR2746_Icons_Grid_disabled.png");
            this.imageCollection1.Images.SetKeyName(51, "OR2746_Icons_Grid.png");
            this.imageCollection1.Images.SetKeyName(52, "OR2746_Icons_STR_Import.png");
            this.imageCollection1.Images.SetKeyName(53, "OR2746_Icons_STR_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(54, "OR2746_Icons_TXT_Import.png");
            this.imageCollection1.Images.SetKeyName(55, "OR2746_Icons_TXT_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(56, "VCRRecord.png");
            this.imageCollection1.Images.SetKeyName(57, "VCRRecord_disabled.png");
            this.imageCollection1.Images.SetKeyName(58, "VCRStop.png");
            this.imageCollection1.Images.SetKeyName(59, "VCRStop_disabled.png");
            this.imageCollection1.Images.SetKeyName(60, "tunnelsection22x22.png");
            this.imageCollection1.Images.SetKeyName(61, "tunnelsectiongrey22x22.png");
            this.imageCollection1.Images.SetKeyName(62, "OR2746_icons_layers.png");
            this.imageCollection1.Images.SetKeyName(63, "OR2746_icons_layers_disabled.png");
            this.imageCollection1.Images.SetKeyName(64, "OR2746_Icons_Flythruview.png");
            this.imageCollection1.Images.SetKeyName(65, "OR2746_Icons_Flythruview_disabled.png");
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.Id = 16;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("36e3d934-6b41-476e-a379-74113e4da151");
            this.mnuViewPlanView.Id = 22;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.dockPanelLayerManager);
            this.Controls.Add(this.dockPanelProjectManager);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmProjectOverviewWindow.IconOptions.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmProjectOverviewWindow";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmProjectOverviewWindow_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOverviewWindow_FormClosing);
            this.Load += new System.EventHandler(this.frmOverviewWindow_Load);
            this.Shown += new System.EventHandler(this.frmProjectOverviewWindow_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmProjectOverviewWindow_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuUndoMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanelLayerManager.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toggleSwitch1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBlastedFace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionProfile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionShotcrete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionBlasted.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionAsDrilled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkSectionDesigned.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShells.Properties)).EndInit();
            this.dockPanelProjectManager.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Galmevo.EVLibrary.EVOpenGLControl glControl;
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
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuRotateViewsTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnuNorthTool;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem mnuEVSelectTool;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraBars.BarButtonItem mnuDimensionTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarStaticItem mnuStatusCoords;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraBars.BarButtonItem mnuMonitorTool;
        private DevExpress.XtraBars.BarStaticItem mnuStatusProjectLine;
        private DevExpress.XtraBars.BarButtonItem mnuEditCoordinates;
        private DevExpress.XtraBars.BarStaticItem mnuStatusChainage;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelLayerManager;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private Galmevo.EVLibrary.Forms.ucLayerManager ucLayerManager1;
        private DevExpress.XtraBars.BarButtonItem mnuEditDelete;
        private DevExpress.XtraBars.BarButtonItem mnuEditUndo;
        private DevExpress.XtraBars.BarButtonItem mnuEditRedo;
        private DevExpress.XtraBars.PopupMenu popupMenuUndoMenu;
        private DevExpress.XtraBars.Bar bar4;
        private DevExpress.XtraBars.BarSubItem mnuFile;
        private DevExpress.XtraBars.BarSubItem mnuFileImport;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportDXF;
        private DevExpress.XtraBars.BarButtonItem mnuFileExit;
        private DevExpress.XtraBars.BarSubItem mnuEdit;
        private DevExpress.XtraBars.BarSubItem mnuView;
        private DevExpress.XtraBars.BarButtonItem mnuViewLayerManager;
        private DevExpress.XtraBars.BarButtonItem mnuViewTunnelSection;
        private DevExpress.XtraBars.BarSubItem mnuTools;
        private DevExpress.XtraBars.BarSubItem mnuToolsConvert;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertObjectsToPoints;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertObjectsToGroupOfPoints;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertObjectsToPolyline;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertObjectsToPolygon;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertCirclesToPolygons;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertPolygonsToPolylines;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConvertPolylinesToPolygons;
        private DevExpress.XtraBars.BarSubItem mnuToolsGeneralFunctions;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralClipPolylines;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralExpandPolygon;
        private DevExpress.XtraBars.BarButtonItem mnuToolsGeneralMoveCopyEntites;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarButtonItem mnuPointTool;
        private DevExpress.XtraBars.BarButtonItem mnuCircleTool;
        private DevExpress.XtraBars.BarButtonItem mnuPolylineTool;
        private DevExpress.XtraBars.BarButtonItem mnuPolygonTool;
        private DevExpress.XtraBars.BarButtonItem mnuTextTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewGridButton;
        private DevExpress.XtraBars.BarButtonItem mnuViewSnapToGrid;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelProjectManager;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private ucProjectManager ucProjectManager1;
        private DevExpress.XtraBars.BarStaticItem mnuStatusModified;
        private DevExpress.XtraBars.BarButtonItem mnuViewProjectManager;
        private DevExpress.XtraBars.BarButtonItem mnuToolsTransformCoordinates;
        private DevExpress.XtraBars.BarButtonItem mnuToolsUseSelectedAsTunnelLine;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportSurpac;
        private DevExpress.XtraBars.BarButtonItem mnuImportLASFile;
        private DevExpress.XtraBars.BarButtonItem mnuImportE57File;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportTextFile;
        private DevExpress.XtraBars.BarSubItem mnuCalculations;
        private DevExpress.XtraBars.BarButtonItem mnuCalculationsMswVibration;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit checkSectionShotcrete;
        private DevExpress.XtraEditors.CheckEdit checkSectionBlasted;
        private DevExpress.XtraEditors.CheckEdit checkSectionAsDrilled;
        private DevExpress.XtraEditors.CheckEdit checkSectionDesigned;
        private DevExpress.XtraEditors.CheckEdit checkBlastedFace;
        private DevExpress.XtraEditors.CheckEdit checkSectionProfile;
        private DevExpress.XtraEditors.LabelControl labelProfiles;
        private DevExpress.XtraEditors.ToggleSwitch toggleSwitch1;
        private DevExpress.XtraEditors.CheckEdit checkShells;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.BarButtonItem mnuViewTunnelV;
    }
}
