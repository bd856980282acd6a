namespace Galmevo.SPTunnels.Forms {
    partial class frmTunnelScan : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTunnelScan));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainSettings = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainPrintReport = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.mnuImport = new DevExpress.XtraBars.BarSubItem();
            this.mnuImportTunnelScan = new DevExpress.XtraBars.BarButtonItem();
            this.mnuImportAfterShotcrete = new DevExpress.XtraBars.BarButtonItem();
            this.mnuView = new DevExpress.XtraBars.BarSubItem();
            this.mnuViewLayerManager = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewVolumes = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.mnuStatusModified = new DevExpress.XtraBars.BarStaticItem();
            this.barLocationLabel = new DevExpress.XtraBars.BarStaticItem();
            this.mnuStatusStatus = new DevExpress.XtraBars.BarStaticItem();
            this.bar4 = new DevExpress.XtraBars.Bar();
            this.mnuSelectTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRotateViewsTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDimensionTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewGrid = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockLayerManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
            this.dockVolumes = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucTunnelScanResults1 = new Galmevo.SPTunnels.Forms.ucTunnelScanResults();
            this.ucTunnelScanTools1 = new Galmevo.SPTunnels.Forms.ucTunnelScanTools();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockLayerManager.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.dockVolumes.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2,
            this.bar3,
            this.bar4});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories4")))});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuSelectTool,
            this.mnuZoomTool,
            this.mnuPanTool,
            this.mnuZoomAllTool,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnu3DRotateTool,
            this.mnuUndoZoomTool,
            this.mnuMeasureTool,
            this.mnuViewPlanView,
            this.mnuViewResetOrientation,
            this.mnuRotateViewsTool,
            this.mnuViewGrid,
            this.mnuStatusModified,
            this.mnuStatusStatus,
            this.barLocationLabel,
            this.mnuImport,
            this.mnuMainSettings,
            this.mnuMainPrintReport,
            this.mnuViewLayerManager,
            this.mnuViewVolumes,
            this.mnuView,
            this.mnuImportTunnelScan,
            this.mnuImportAfterShotcrete,
            this.mnuDimensionTool});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 40;
            this.barManager1.StatusBar = this.bar3;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 1;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainSettings, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrintReport)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainSettings
            // 
            resources.ApplyResources(this.mnuMainSettings, "mnuMainSettings");
            this.mnuMainSettings.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuMainSettings.Id = 31;
            this.mnuMainSettings.ImageOptions.DisabledImageIndex = 55;
            this.mnuMainSettings.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainSettings.ImageOptions.ImageIndex")));
            this.mnuMainSettings.Name = "mnuMainSettings";
            this.mnuMainSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainSettings_ItemClick);
            // 
            // mnuMainPrintReport
            // 
            resources.ApplyResources(this.mnuMainPrintReport, "mnuMainPrintReport");
            this.mnuMainPrintReport.CategoryGuid = new System.Guid("4ad7c156-29c7-45c5-a763-43e333c26658");
            this.mnuMainPrintReport.Id = 32;
            this.mnuMainPrintReport.ImageOptions.DisabledImageIndex = 57;
            this.mnuMainPrintReport.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainPrintReport.ImageOptions.ImageIndex")));
            this.mnuMainPrintReport.Name = "mnuMainPrintReport";
            this.mnuMainPrintReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainPrintReport_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuView)});
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar2, "bar2");
            // 
            // mnuImport
            // 
            resources.ApplyResources(this.mnuImport, "mnuImport");
            this.mnuImport.CategoryGuid = new System.Guid("ac02f62e-b6a3-48eb-999f-f957cbf39b23");
            this.mnuImport.Id = 28;
            this.mnuImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuImportTunnelScan),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuImportAfterShotcrete)});
            this.mnuImport.Name = "mnuImport";
            // 
            // mnuImportTunnelScan
            // 
            resources.ApplyResources(this.mnuImportTunnelScan, "mnuImportTunnelScan");
            this.mnuImportTunnelScan.CategoryGuid = new System.Guid("ac02f62e-b6a3-48eb-999f-f957cbf39b23");
            this.mnuImportTunnelScan.Id = 37;
            this.mnuImportTunnelScan.Name = "mnuImportTunnelScan";
            this.mnuImportTunnelScan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuImportTunnelScan_ItemClick);
            // 
            // mnuImportAfterShotcrete
            // 
            resources.ApplyResources(this.mnuImportAfterShotcrete, "mnuImportAfterShotcrete");
            this.mnuImportAfterShotcrete.CategoryGuid = new System.Guid("ac02f62e-b6a3-48eb-999f-f957cbf39b23");
            this.mnuImportAfterShotcrete.Id = 38;
            this.mnuImportAfterShotcrete.Name = "mnuImportAfterShotcrete";
            this.mnuImportAfterShotcrete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuImportAfterShotcrete_ItemClick);
            // 
            // mnuView
            // 
            resources.ApplyResources(this.mnuView, "mnuView");
            this.mnuView.CategoryGuid = new System.Guid("f89e9c84-775f-4348-8f37-d1e8f1745103");
            this.mnuView.Id = 36;
            this.mnuView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewLayerManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewVolumes)});
            this.mnuView.Name = "mnuView";
            // 
            // mnuViewLayerManager
            // 
            resources.ApplyResources(this.mnuViewLayerManager, "mnuViewLayerManager");
            this.mnuViewLayerManager.CategoryGuid = new System.Guid("f89e9c84-775f-4348-8f37-d1e8f1745103");
            this.mnuViewLayerManager.Id = 34;
            this.mnuViewLayerManager.Name = "mnuViewLayerManager";
            this.mnuViewLayerManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewLayerManager_ItemClick);
            // 
            // mnuViewVolumes
            // 
            resources.ApplyResources(this.mnuViewVolumes, "mnuViewVolumes");
            this.mnuViewVolumes.CategoryGuid = new System.Guid("f89e9c84-775f-4348-8f37-d1e8f1745103");
            this.mnuViewVolumes.Id = 35;
            this.mnuViewVolumes.Name = "mnuViewVolumes";
            this.mnuViewVolumes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewVolumes_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusModified),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLocationLabel),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusStatus)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // mnuStatusModified
            // 
            this.mnuStatusModified.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            resources.ApplyResources(this.mnuStatusModified, "mnuStatusModified");
            this.mnuStatusModified.CategoryGuid = new System.Guid("bc8e6aee-74ca-42f4-8441-e01a388f7ab6");
            this.mnuStatusModified.Id = 18;
            this.mnuStatusModified.Name = "mnuStatusModified";
            this.mnuStatusModified.TextAlignment = System.Drawing.StringAlignment.Center;
            this.mnuStatusModified.Width = 64;
            // 
            // barLocationLabel
            // 
            this.barLocationLabel.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            resources.ApplyResources(this.barLocationLabel, "barLocationLabel");
            this.barLocationLabel.CategoryGuid = new System.Guid("bc8e6aee-74ca-42f4-8441-e01a388f7ab6");
            this.barLocationLabel.Id = 25;
            this.barLocationLabel.Name = "barLocationLabel";
            this.barLocationLabel.TextAlignment = System.Drawing.StringAlignment.Center;
            this.barLocationLabel.Width = 160;
            // 
            // mnuStatusStatus
            // 
            this.mnuStatusStatus.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.mnuStatusStatus.CategoryGuid = new System.Guid("bc8e6aee-74ca-42f4-8441-e01a388f7ab6");
            this.mnuStatusStatus.Id = 24;
            this.mnuStatusStatus.Name = "mnuStatusStatus";
            resources.ApplyResources(this.mnuStatusStatus, "mnuStatusStatus");
            this.mnuStatusStatus.Width = 32;
            // 
            // bar4
            // 
            this.bar4.BarName = "View tools";
            this.bar4.DockCol = 0;
            this.bar4.DockRow = 1;
            this.bar4.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSelectTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRotateViewsTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasureTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDimensionTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewGrid)});
            this.bar4.Offset = 2;
            this.bar4.OptionsBar.AllowQuickCustomization = false;
            resources.ApplyResources(this.bar4, "bar4");
            // 
            // mnuSelectTool
            // 
            resources.ApplyResources(this.mnuSelectTool, "mnuSelectTool");
            this.mnuSelectTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuSelectTool.Id = 0;
            this.mnuSelectTool.ImageOptions.DisabledImageIndex = 33;
            this.mnuSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuSelectTool.ImageOptions.ImageIndex")));
            this.mnuSelectTool.Name = "mnuSelectTool";
            // 
            // mnuZoomTool
            // 
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuZoomTool.Id = 1;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 9;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuZoomInTool.Id = 4;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuZoomOutTool.Id = 5;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuZoomAllTool.Id = 3;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 29;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnu3DRotateTool
            // 
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnu3DRotateTool.Id = 6;
            this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 19;
            this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            // 
            // mnuPanTool
            // 
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuPanTool.Id = 2;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 35;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuRotateViewsTool
            // 
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
            this.mnuRotateViewsTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuRotateViewsTool.Id = 11;
            this.mnuRotateViewsTool.ImageOptions.DisabledImageIndex = 45;
            this.mnuRotateViewsTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuRotateViewsTool.ImageOptions.ImageIndex")));
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuUndoZoomTool.Id = 7;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 31;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuMeasureTool
            // 
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuMeasureTool.Id = 8;
            this.mnuMeasureTool.ImageOptions.DisabledImageIndex = 37;
            this.mnuMeasureTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMeasureTool.ImageOptions.ImageIndex")));
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuDimensionTool
            // 
            resources.ApplyResources(this.mnuDimensionTool, "mnuDimensionTool");
            this.mnuDimensionTool.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuDimensionTool.Id = 39;
            this.mnuDimensionTool.ImageOptions.DisabledImageIndex = 40;
            this.mnuDimensionTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuDimensionTool.ImageOptions.ImageIndex")));
            this.mnuDimensionTool.Name = "mnuDimensionTool";
            // 
            // mnuViewGrid
            // 
            this.mnuViewGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuViewGrid, "mnuViewGrid");
            this.mnuViewGrid.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuViewGrid.Id = 13;
            this.mnuViewGrid.ImageOptions.DisabledImageIndex = 48;
            this.mnuViewGrid.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewGrid.ImageOptions.ImageIndex")));
            this.mnuViewGrid.Name = "mnuViewGrid";
            this.mnuViewGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewGrid_ItemClick);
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
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockLayerManager,
            this.dockVolumes});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockLayerManager
            // 
            this.dockLayerManager.Controls.Add(this.dockPanel2_Container);
            this.dockLayerManager.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockLayerManager.ID = new System.Guid("7626718b-4022-4794-af56-784c4e67081d");
            resources.ApplyResources(this.dockLayerManager, "dockLayerManager");
            this.dockLayerManager.Name = "dockLayerManager";
            this.dockLayerManager.OriginalSize = new System.Drawing.Size(230, 200);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.ucLayerManager1);
            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // ucLayerManager1
            // 
            this.ucLayerManager1.DataOwner = null;
            resources.ApplyResources(this.ucLayerManager1, "ucLayerManager1");
            this.ucLayerManager1.Name = "ucLayerManager1";
            this.ucLayerManager1.ToolManager = null;
            this.ucLayerManager1.UniqueID = "LAYER_MANAGER";
            // 
            // dockVolumes
            // 
            this.dockVolumes.Controls.Add(this.dockPanel1_Container);
            this.dockVolumes.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockVolumes.ID = new System.Guid("453c25bb-2c3d-4511-ab6a-484175bef06f");
            resources.ApplyResources(this.dockVolumes, "dockVolumes");
            this.dockVolumes.Name = "dockVolumes";
            this.dockVolumes.OriginalSize = new System.Drawing.Size(200, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.ucTunnelScanResults1);
            this.dockPanel1_Container.Controls.Add(this.ucTunnelScanTools1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // ucTunnelScanResults1
            // 
            resources.ApplyResources(this.ucTunnelScanResults1, "ucTunnelScanResults1");
            this.ucTunnelScanResults1.Name = "ucTunnelScanResults1";
            // 
            // ucTunnelScanTools1
            // 
            resources.ApplyResources(this.ucTunnelScanTools1, "ucTunnelScanTools1");
            this.ucTunnelScanTools1.Name = "ucTunnelScanTools1";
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
            this.imageCollection1.Images.SetKeyName(44, "OR2746_icons_Rotate-view.png");
            this.imageCollection1.Images.SetKeyName(45, "OR2746_icons_Rotate-view_disabled.png");
            this.imageCollection1.Images.SetKeyName(46, "OR2746_Icons_DXF_Import.png");
            this.imageCollection1.Images.SetKeyName(47, "OR2746_Icons_DXF_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(48, "OR2746_Icons_Grid_disabled.png");
            this.imageCollection1.Images.SetKeyName(49, "OR2746_Icons_Grid.png");
            this.imageCollection1.Images.SetKeyName(50, "OR2746_Icons_TXT_Import.png");
            this.imageCollection1.Images.SetKeyName(51, "OR2746_Icons_TXT_Import_disabled.png");
            this.imageCollection1.Images.SetKeyName(52, "OR2746_icons_cancel.png");
            this.imageCollection1.Images.SetKeyName(53, "OR2746_icons_cancel_disabled.png");
            this.imageCollection1.Images.SetKeyName(54, "OR2746_Icons_Preferences.png");
            this.imageCollection1.Images.SetKeyName(55, "OR2746_Icons_Preferences_disabled.png");
            this.imageCollection1.Images.SetKeyName(56, "OR2746_Icons_Printreport.png");
            this.imageCollection1.Images.SetKeyName(57, "OR2746_Icons_Printreport_disabled.png");
            //
            // mnuViewPlanView
            //
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.Id = 9;
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
            //
            // mnuViewResetOrientation
            //
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.CategoryGuid = new System.Guid("d06978d1-a0b7-49ad-9eb8-6f2b78146c77");
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.Id = 10;
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            //
            // glControl
            //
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
            this.glControl.Load += new System.EventHandler(this.glControl_Load);
            this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.glControl_Paint);
            this.glControl.Resize += new System.EventHandler(this.glControl_Resize);
            //
            // popupMenuTools
            //
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            //
            // toolTipController1
            //
            this.toolTipController1.AutoPopDelay = 8000;
            //
            // frmTunnelScan
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.dockLayerManager);
            this.Controls.Add(this.dockVolumes);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmTunnelScan.IconOptions.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmTunnelScan";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmEndPlaneGenerator_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEndPlaneGenerator_FormClosing);
            this.Load += new System.EventHandler(this.frmEndPlaneGenerator_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmEndPlaneGenerator_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockLayerManager.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockVolumes.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private Galmevo.EVLibrary.EVOpenGLControl glControl;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.Utils.ImageCollection imageCollection1;

        #region Menu items
        private DevExpress.XtraBars.BarButtonItem mnuSelectTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        #endregion
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraBars.BarButtonItem mnuRotateViewsTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewGrid;
        private DevExpress.XtraBars.BarStaticItem mnuStatusModified;
        private DevExpress.XtraBars.Docking.DockPanel dockLayerManager;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private Galmevo.EVLibrary.Forms.ucLayerManager ucLayerManager1;
        private DevExpress.XtraBars.BarStaticItem mnuStatusStatus;
        private DevExpress.XtraBars.BarStaticItem barLocationLabel;
        private DevExpress.XtraBars.BarSubItem mnuImport;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.Docking.DockPanel dockVolumes;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private Galmevo.SPTunnels.Forms.ucTunnelScanResults ucTunnelScanResults1;
        private DevExpress.XtraBars.BarButtonItem mnuMainSettings;
        private DevExpress.XtraBars.Bar bar4;
        private DevExpress.XtraBars.BarButtonItem mnuMainPrintReport;
        private ucTunnelScanTools ucTunnelScanTools1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraBars.BarButtonItem mnuViewLayerManager;
        private DevExpress.XtraBars.BarButtonItem mnuViewVolumes;
        private DevExpress.XtraBars.BarSubItem mnuView;
        private DevExpress.XtraBars.BarButtonItem mnuImportTunnelScan;
        private DevExpress.XtraBars.BarButtonItem mnuImportAfterShotcrete;
        private DevExpress.XtraBars.BarButtonItem mnuDimensionTool;
    }
}
