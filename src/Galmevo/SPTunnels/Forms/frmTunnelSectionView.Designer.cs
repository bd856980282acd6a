namespace Galmevo.SPTunnels.Forms
{
    partial class frmTunnelSectionView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTunnelSectionView));
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainSelect = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDimensionTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSettings = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExportText = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnExportMetrics = new DevExpress.XtraEditors.SimpleButton();
            this.panelVolumes = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelOverVolumeFloor = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnderVolumeFloor = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelOverVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnderVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.comboMetrics = new DevExpress.XtraEditors.ComboBoxEdit();
            this.radioCompare = new DevExpress.XtraEditors.CheckEdit();
            this.radioShowAll = new DevExpress.XtraEditors.CheckEdit();
            this.dockOverview = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucTunnelLineOverview1 = new ucTunnelLineOverview();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.mnuPopupCloseTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainNullTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerRight.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.dockPanel2.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelVolumes)).BeginInit();
            this.panelVolumes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboMetrics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioCompare.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioShowAll.Properties)).BeginInit();
            this.dockOverview.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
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
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1")))});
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
            this.mnuZoomAllTool,
            this.barStaticItem1,
            this.mnuPopupCloseTool,
            this.mnuMainSelect,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuViewResetOrientation,
            this.mnuUndoZoomTool,
            this.mnuMainNullTool,
            this.mnuPanTool,
            this.mnuViewPlanView,
            this.mnuZoomTool,
            this.mnuTextBigger,
            this.mnuTextSmaller,
            this.mnuSettings,
            this.mnuMeasureTool,
            this.mnuFileExportText,
            this.mnuDimensionTool});
            this.barManager1.MaxItemId = 41;
            this.barManager1.StatusBar = this.bar3;
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainSelect, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasureTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDimensionTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSettings, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExportText, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageIndex = 4;
            this.mnuMainPrint.ImageIndexDisabled = 5;
            this.mnuMainPrint.Name = "mnuMainPrint";
            this.mnuMainPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainPrint_ItemClick);
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageIndex = 14;
            this.mnuMainCopy.ImageIndexDisabled = 15;
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick);
            // 
            // mnuMainSelect
            // 
            this.mnuMainSelect.AllowAllUp = true;
            this.mnuMainSelect.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuMainSelect, "mnuMainSelect");
            this.mnuMainSelect.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainSelect.GroupIndex = 2;
            this.mnuMainSelect.Id = 20;
            this.mnuMainSelect.ImageIndex = 13;
            this.mnuMainSelect.Name = "mnuMainSelect";
            // 
            // mnuZoomTool
            // 
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomTool.Id = 30;
            this.mnuZoomTool.ImageIndex = 27;
            this.mnuZoomTool.ImageIndexDisabled = 28;
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomInTool.Id = 21;
            this.mnuZoomInTool.ImageIndex = 18;
            this.mnuZoomInTool.ImageIndexDisabled = 19;
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomOutTool.Id = 22;
            this.mnuZoomOutTool.ImageIndex = 16;
            this.mnuZoomOutTool.ImageIndexDisabled = 17;
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuUndoZoomTool.Id = 24;
            this.mnuUndoZoomTool.ImageIndex = 37;
            this.mnuUndoZoomTool.ImageIndexDisabled = 38;
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuPanTool.Id = 27;
            this.mnuPanTool.ImageIndex = 21;
            this.mnuPanTool.ImageIndexDisabled = 22;
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomAllTool.Id = 2;
            this.mnuZoomAllTool.ImageIndex = 6;
            this.mnuZoomAllTool.ImageIndexDisabled = 7;
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnuTextBigger
            // 
            resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
            this.mnuTextBigger.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextBigger.Id = 32;
            this.mnuTextBigger.ImageIndex = 29;
            this.mnuTextBigger.Name = "mnuTextBigger";
            this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
            // 
            // mnuTextSmaller
            // 
            resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
            this.mnuTextSmaller.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextSmaller.Id = 33;
            this.mnuTextSmaller.ImageIndex = 30;
            this.mnuTextSmaller.Name = "mnuTextSmaller";
            this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
            // 
            // mnuMeasureTool
            // 
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMeasureTool.Id = 37;
            this.mnuMeasureTool.ImageIndex = 34;
            this.mnuMeasureTool.ImageIndexDisabled = 33;
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuDimensionTool
            // 
            resources.ApplyResources(this.mnuDimensionTool, "mnuDimensionTool");
            this.mnuDimensionTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuDimensionTool.Id = 40;
            this.mnuDimensionTool.ImageIndex = 41;
            this.mnuDimensionTool.ImageIndexDisabled = 42;
            this.mnuDimensionTool.Name = "mnuDimensionTool";
            // 
            // mnuSettings
            // 
            resources.ApplyResources(this.mnuSettings, "mnuSettings");
            this.mnuSettings.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuSettings.Id = 36;
            this.mnuSettings.ImageIndex = 32;
            this.mnuSettings.ImageIndexDisabled = 31;
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mnuSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSettings_ItemClick);
            // 
            // mnuFileExportText
            // 
            resources.ApplyResources(this.mnuFileExportText, "mnuFileExportText");
            this.mnuFileExportText.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuFileExportText.Id = 39;
            this.mnuFileExportText.ImageIndex = 39;
            this.mnuFileExportText.ImageIndexDisabled = 40;
            this.mnuFileExportText.Name = "mnuFileExportText";
            this.mnuFileExportText.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExportText_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.barStaticItem1.Id = 10;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Center;
            this.barStaticItem1.Width = 150;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerRight});
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel2,
            this.dockOverview});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.BackColor = System.Drawing.SystemColors.Control;
            this.hideContainerRight.Controls.Add(this.dockPanel1);
            resources.ApplyResources(this.hideContainerRight, "hideContainerRight");
            this.hideContainerRight.Name = "hideContainerRight";
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("e9dfa189-dd78-4039-b55d-b432472757e0");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(231, 200);
            this.dockPanel1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.SavedIndex = 0;
            this.dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.ucLayerManager1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // ucLayerManager1
            // 
            this.ucLayerManager1.DataOwner = null;
            resources.ApplyResources(this.ucLayerManager1, "ucLayerManager1");
            this.ucLayerManager1.Name = "ucLayerManager1";
            this.ucLayerManager1.ToolManager = null;
            this.ucLayerManager1.UniqueID = "LAYER_MANAGER";
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel2.ID = new System.Guid("298853cb-1107-4d9f-978c-3d3d9e17f5f5");
            resources.ApplyResources(this.dockPanel2, "dockPanel2");
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.OriginalSize = new System.Drawing.Size(228, 200);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.treeList1);
            this.dockPanel2_Container.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // treeList1
            // 
            this.treeList1.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.FocusedCell.BackColor")));
            this.treeList1.Appearance.FocusedCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.FocusedCell.ForeColor")));
            this.treeList1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeList1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AutoPopulateColumns = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsBehavior.ImmediateEditor = false;
            this.treeList1.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.treeList1.OptionsClipboard.CopyNodeHierarchy = DevExpress.Utils.DefaultBoolean.True;
            this.treeList1.OptionsCustomization.AllowColumnResizing = false;
            this.treeList1.OptionsCustomization.AllowQuickHideColumns = false;
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeList1_NodeCellStyle);
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnExportMetrics);
            this.panelControl1.Controls.Add(this.panelVolumes);
            this.panelControl1.Controls.Add(this.comboMetrics);
            this.panelControl1.Controls.Add(this.radioCompare);
            this.panelControl1.Controls.Add(this.radioShowAll);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnExportMetrics
            // 
            resources.ApplyResources(this.btnExportMetrics, "btnExportMetrics");
            this.btnExportMetrics.Name = "btnExportMetrics";
            this.btnExportMetrics.Click += new System.EventHandler(this.btnExportMetrics_Click);
            // 
            // panelVolumes
            // 
            this.panelVolumes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelVolumes.Controls.Add(this.labelControl1);
            this.panelVolumes.Controls.Add(this.labelOverVolumeFloor);
            this.panelVolumes.Controls.Add(this.labelControl2);
            this.panelVolumes.Controls.Add(this.labelUnderVolumeFloor);
            this.panelVolumes.Controls.Add(this.labelUnitStr1);
            this.panelVolumes.Controls.Add(this.labelOverVolume);
            this.panelVolumes.Controls.Add(this.labelUnitStr2);
            this.panelVolumes.Controls.Add(this.labelUnderVolume);
            this.panelVolumes.Controls.Add(this.labelControl3);
            this.panelVolumes.Controls.Add(this.labelUnitStr4);
            this.panelVolumes.Controls.Add(this.labelControl7);
            this.panelVolumes.Controls.Add(this.labelUnitStr3);
            this.panelVolumes.Controls.Add(this.labelControl6);
            resources.ApplyResources(this.panelVolumes, "panelVolumes");
            this.panelVolumes.Name = "panelVolumes";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelOverVolumeFloor
            // 
            this.labelOverVolumeFloor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelOverVolumeFloor, "labelOverVolumeFloor");
            this.labelOverVolumeFloor.Name = "labelOverVolumeFloor";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelUnderVolumeFloor
            // 
            this.labelUnderVolumeFloor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelUnderVolumeFloor, "labelUnderVolumeFloor");
            this.labelUnderVolumeFloor.Name = "labelUnderVolumeFloor";
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelOverVolume
            // 
            this.labelOverVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelOverVolume, "labelOverVolume");
            this.labelOverVolume.Name = "labelOverVolume";
            // 
            // labelUnitStr2
            // 
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // labelUnderVolume
            // 
            this.labelUnderVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelUnderVolume, "labelUnderVolume");
            this.labelUnderVolume.Name = "labelUnderVolume";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelUnitStr4
            // 
            resources.ApplyResources(this.labelUnitStr4, "labelUnitStr4");
            this.labelUnitStr4.Name = "labelUnitStr4";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelUnitStr3
            // 
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // comboMetrics
            // 
            resources.ApplyResources(this.comboMetrics, "comboMetrics");
            this.comboMetrics.MenuManager = this.barManager1;
            this.comboMetrics.Name = "comboMetrics";
            this.comboMetrics.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboMetrics.Properties.Buttons"))))});
            this.comboMetrics.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboMetrics.SelectedIndexChanged += new System.EventHandler(this.comboMetrics_SelectedIndexChanged);
            // 
            // radioCompare
            // 
            resources.ApplyResources(this.radioCompare, "radioCompare");
            this.radioCompare.MenuManager = this.barManager1;
            this.radioCompare.Name = "radioCompare";
            this.radioCompare.Properties.Caption = resources.GetString("radioCompare.Properties.Caption");
            this.radioCompare.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.radioCompare.Properties.RadioGroupIndex = 0;
            this.radioCompare.TabStop = false;
            this.radioCompare.CheckedChanged += new System.EventHandler(this.checkCompare_CheckedChanged);
            // 
            // radioShowAll
            // 
            resources.ApplyResources(this.radioShowAll, "radioShowAll");
            this.radioShowAll.MenuManager = this.barManager1;
            this.radioShowAll.Name = "radioShowAll";
            this.radioShowAll.Properties.Caption = resources.GetString("radioShowAll.Properties.Caption");
            this.radioShowAll.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.radioShowAll.Properties.RadioGroupIndex = 0;
            this.radioShowAll.CheckedChanged += new System.EventHandler(this.checkShowAll_CheckedChanged);
            // 
            // dockOverview
            // 
            this.dockOverview.Controls.Add(this.dockPanel3_Container);
            this.dockOverview.Dock = DevExpress.XtraBars.Docking.DockingStyle.Top;
            this.dockOverview.ID = new System.Guid("a5db4db7-0c5c-4392-9c55-b024d2cec55a");
            resources.ApplyResources(this.dockOverview, "dockOverview");
            this.dockOverview.Name = "dockOverview";
            this.dockOverview.OriginalSize = new System.Drawing.Size(200, 133);
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.ucTunnelLineOverview1);
            resources.ApplyResources(this.dockPanel3_Container, "dockPanel3_Container");
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            // 
            // ucTunnelLineOverview1
            // 
            this.ucTunnelLineOverview1.AtDistance = 0D;
            resources.ApplyResources(this.ucTunnelLineOverview1, "ucTunnelLineOverview1");
            this.ucTunnelLineOverview1.Name = "ucTunnelLineOverview1";
            this.ucTunnelLineOverview1.Project = null;
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_RotateNorth.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_RotateNorth_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_Print_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "aqua.bmp");
            this.imageCollection1.Images.SetKeyName(9, "blue.bmp");
            this.imageCollection1.Images.SetKeyName(10, "lime.bmp");
            this.imageCollection1.Images.SetKeyName(11, "red.bmp");
            this.imageCollection1.Images.SetKeyName(12, "yellow.bmp");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_icons_pointer.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_Paste.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_Paste_disabled.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(20, "Camera-32.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_Hand_disabled.png");
            this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(26, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(27, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(28, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(29, "OR2746_Icons_Textbigger.png");
            this.imageCollection1.Images.SetKeyName(30, "OR2746_Icons_Textsmaller.png");
            this.imageCollection1.Images.SetKeyName(31, "OR2746_Icons_Preferences_disabled.png");
            this.imageCollection1.Images.SetKeyName(32, "OR2746_Icons_Preferences.png");
            this.imageCollection1.Images.SetKeyName(33, "OR2746_icons_Measure_disabled.png");
            this.imageCollection1.Images.SetKeyName(34, "OR2746_icons_Measure.png");
            this.imageCollection1.Images.SetKeyName(35, "view-refresh-7.png");
            this.imageCollection1.Images.SetKeyName(36, "view-refresh-3.png");
            this.imageCollection1.Images.SetKeyName(37, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(38, "OR2746_icons_ZoomLast_disabled.png");
            this.imageCollection1.Images.SetKeyName(39, "OR2746_Icons_TXT_Export.png");
            this.imageCollection1.Images.SetKeyName(40, "OR2746_Icons_TXT_Export_disabled.png");
            this.imageCollection1.Images.SetKeyName(41, "OR2746_icons_Dimension.png");
            this.imageCollection1.Images.SetKeyName(42, "OR2746_icons_Dimension_disabled.png");
            // 
            // mnuPopupCloseTool
            // 
            resources.ApplyResources(this.mnuPopupCloseTool, "mnuPopupCloseTool");
            this.mnuPopupCloseTool.Id = 15;
            this.mnuPopupCloseTool.Name = "mnuPopupCloseTool";
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.Id = 23;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            // 
            // mnuMainNullTool
            // 
            resources.ApplyResources(this.mnuMainNullTool, "mnuMainNullTool");
            this.mnuMainNullTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainNullTool.Id = 25;
            this.mnuMainNullTool.Name = "mnuMainNullTool";
            // 
            // mnuViewPlanView
            // 
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuViewPlanView.Id = 28;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
            // 
            // frmTunnelSectionView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.dockPanel2);
            this.Controls.Add(this.dockOverview);
            this.Controls.Add(this.hideContainerRight);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimizeBox = false;
            this.Name = "frmTunnelSectionView";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRowCheckView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmRowCheckView_FormClosed);
            this.Load += new System.EventHandler(this.frmRowCheckView_Load);
            this.Shown += new System.EventHandler(this.frmRowCheckView_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerRight.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanel2.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelVolumes)).EndInit();
            this.panelVolumes.ResumeLayout(false);
            this.panelVolumes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboMetrics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioCompare.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioShowAll.Properties)).EndInit();
            this.dockOverview.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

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
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private Galmevo.EVLibrary.EVOpenGLControl glControl;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarButtonItem mnuPopupCloseTool;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem mnuMainSelect;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuMainNullTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuTextBigger;
        private DevExpress.XtraBars.BarButtonItem mnuTextSmaller;
        private DevExpress.XtraBars.BarButtonItem mnuSettings;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private Galmevo.EVLibrary.Forms.ucLayerManager ucLayerManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraBars.Docking.DockPanel dockOverview;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private ucTunnelLineOverview ucTunnelLineOverview1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboMetrics;
        private DevExpress.XtraEditors.CheckEdit radioCompare;
        private DevExpress.XtraEditors.CheckEdit radioShowAll;
        private DevExpress.XtraEditors.PanelControl panelVolumes;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelOverVolumeFloor;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelUnderVolumeFloor;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.LabelControl labelOverVolume;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.LabelControl labelUnderVolume;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelUnitStr4;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelUnitStr3;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraBars.BarButtonItem mnuFileExportText;
        private DevExpress.XtraBars.BarButtonItem mnuDimensionTool;
        private DevExpress.XtraEditors.SimpleButton btnExportMetrics;
    }
}
