namespace Galmevo.SPTunnels.Forms
{
    partial class frmScanContourPlot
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmScanContourPlot));
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuEVSelectTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRotateViewsTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDimensionTool = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.glControl1 = new Galmevo.EVLibrary.EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.dockPanelScanManager = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboMetrics = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.heatMapControl1 = new Galmevo.SPTunnels.Controls.HeatMapControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.TSMap = new DevExpress.XtraTab.XtraTabPage();
            this.TSThreeD = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            this.dockPanelScanManager.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboMetrics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.TSMap.SuspendLayout();
            this.TSThreeD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // dockManager1
            // 
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelScanManager});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane"});
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3,
            this.bar1});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories")))});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuEVSelectTool,
            this.mnuMeasureTool,
            this.mnuDimensionTool,
            this.mnuZoomTool,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuUndoZoomTool,
            this.mnuZoomAllTool,
            this.mnuRotateViewsTool,
            this.mnuPanTool,
            this.mnu3DRotateTool});
            this.barManager1.MaxItemId = 11;
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 3";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(717, 193);
            this.bar1.FloatSize = new System.Drawing.Size(46, 29);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEVSelectTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRotateViewsTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasureTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDimensionTool)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuEVSelectTool
            // 
            resources.ApplyResources(this.mnuEVSelectTool, "mnuEVSelectTool");
            this.mnuEVSelectTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuEVSelectTool.Id = 0;
            this.mnuEVSelectTool.ImageIndex = 13;
            this.mnuEVSelectTool.ImageIndexDisabled = 14;
            this.mnuEVSelectTool.Name = "mnuEVSelectTool";
            // 
            // mnuZoomTool
            // 
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuZoomTool.Id = 3;
            this.mnuZoomTool.ImageIndex = 8;
            this.mnuZoomTool.ImageIndexDisabled = 9;
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuZoomInTool.Id = 4;
            this.mnuZoomInTool.ImageIndex = 2;
            this.mnuZoomInTool.ImageIndexDisabled = 3;
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuZoomOutTool.Id = 5;
            this.mnuZoomOutTool.ImageIndex = 6;
            this.mnuZoomOutTool.ImageIndexDisabled = 7;
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuUndoZoomTool.Id = 6;
            this.mnuUndoZoomTool.ImageIndex = 4;
            this.mnuUndoZoomTool.ImageIndexDisabled = 5;
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuRotateViewsTool
            // 
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
            this.mnuRotateViewsTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuRotateViewsTool.Id = 8;
            this.mnuRotateViewsTool.ImageIndex = 12;
            this.mnuRotateViewsTool.ImageIndexDisabled = 19;
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            // 
            // mnuPanTool
            // 
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuPanTool.Id = 9;
            this.mnuPanTool.ImageIndex = 20;
            this.mnuPanTool.ImageIndexDisabled = 21;
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuZoomAllTool.Id = 7;
            this.mnuZoomAllTool.ImageIndex = 0;
            this.mnuZoomAllTool.ImageIndexDisabled = 1;
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnu3DRotateTool
            // 
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnu3DRotateTool.Id = 10;
            this.mnu3DRotateTool.ImageIndex = 10;
            this.mnu3DRotateTool.ImageIndexDisabled = 11;
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            // 
            // mnuMeasureTool
            // 
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuMeasureTool.Id = 1;
            this.mnuMeasureTool.ImageIndex = 15;
            this.mnuMeasureTool.ImageIndexDisabled = 16;
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuDimensionTool
            // 
            resources.ApplyResources(this.mnuDimensionTool, "mnuDimensionTool");
            this.mnuDimensionTool.CategoryGuid = new System.Guid("bf73da0b-489e-4e05-8a30-75c090483f88");
            this.mnuDimensionTool.Id = 2;
            this.mnuDimensionTool.ImageIndex = 17;
            this.mnuDimensionTool.ImageIndexDisabled = 18;
            this.mnuDimensionTool.Name = "mnuDimensionTool";
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            resources.ApplyResources(this.standaloneBarDockControl1, "standaloneBarDockControl1");
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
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
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_ZoomLast_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_Rotate3D.png");
            this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_Rotate3D_disabled.png");
            this.imageCollection1.Images.SetKeyName(12, "OR2746_icons_Rotate-view.png");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_icons_pointer.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_pointer_disabled.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_Measure.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_Measure_disabled.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_Dimension.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Dimension_disabled.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_Rotate-view_disabled.png");
            this.imageCollection1.Images.SetKeyName(20, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_Hand_disabled.png");
            // 
            // glControl1
            // 
            this.glControl1.AllowTabSelected = false;
            this.glControl1.BackColor = System.Drawing.Color.Black;
            this.glControl1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.glControl1, "glControl1");
            this.glControl1.GridMode = Galmevo.EVLibrary.EVGridMode.None;
            this.glControl1.Name = "glControl1";
            this.glControl1.Perspective = false;
            this.barManager1.SetPopupContextMenu(this.glControl1, this.popupMenuTools);
            this.glControl1.ShowAxes = true;
            this.glControl1.ViewCursor = System.Windows.Forms.Cursors.Default;
            this.glControl1.VSync = false;
            this.glControl1.Load += new System.EventHandler(this.evOpenGLControl1_Load);
            this.glControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.evOpenGLControl1_Paint);
            this.glControl1.Resize += new System.EventHandler(this.evOpenGLControl1_Resize);
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // dockPanelScanManager
            // 
            this.dockPanelScanManager.Controls.Add(this.dockPanel1_Container);
            this.dockPanelScanManager.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelScanManager.ID = new System.Guid("a2407fad-33b3-4c07-87dc-2c4ec2e57105");
            resources.ApplyResources(this.dockPanelScanManager, "dockPanelScanManager");
            this.dockPanelScanManager.Name = "dockPanelScanManager";
            this.dockPanelScanManager.OriginalSize = new System.Drawing.Size(200, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.treeList1);
            this.dockPanel1_Container.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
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
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsBehavior.ReadOnly = true;
            this.treeList1.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.treeList1.OptionsClipboard.CopyNodeHierarchy = DevExpress.Utils.DefaultBoolean.True;
            this.treeList1.OptionsCustomization.AllowBandMoving = false;
            this.treeList1.OptionsCustomization.AllowBandResizing = false;
            this.treeList1.OptionsCustomization.AllowColumnMoving = false;
            this.treeList1.OptionsCustomization.AllowColumnResizing = false;
            this.treeList1.OptionsCustomization.AllowQuickHideColumns = false;
            this.treeList1.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.treeList1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.treeList1.OptionsFilter.AllowFilterEditor = false;
            this.treeList1.OptionsFilter.AllowMRUFilterList = false;
            this.treeList1.OptionsLayout.AddNewColumns = false;
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowVertLines = false;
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
            this.panelControl1.Controls.Add(this.comboMetrics);
            this.panelControl1.Controls.Add(this.labelControl1);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // comboMetrics
            // 
            resources.ApplyResources(this.comboMetrics, "comboMetrics");
            this.comboMetrics.Name = "comboMetrics";
            this.comboMetrics.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboMetrics.Properties.Buttons"))))});
            this.comboMetrics.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboMetrics.SelectedIndexChanged += new System.EventHandler(this.comboMetrics_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // heatMapControl1
            // 
            this.heatMapControl1.ColourProvider = Galmevo.SPTunnels.Controls.ColourProviderType.Saturation;
            this.heatMapControl1.Data = null;
            resources.ApplyResources(this.heatMapControl1, "heatMapControl1");
            this.heatMapControl1.Name = "heatMapControl1";
            this.heatMapControl1.ShowContours = true;
            this.heatMapControl1.ShowXAxis = true;
            this.heatMapControl1.ShowYAxis = true;
            this.heatMapControl1.XAxisText = "Projected angle (degrees)";
            this.heatMapControl1.YAxisText = "Distance along tunnel (m)";
            this.heatMapControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.heatMapControl1_Paint);
            this.heatMapControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.heatMapControl1_MouseUp);
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.TSMap;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TSMap,
            this.TSThreeD});
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // TSMap
            // 
            this.TSMap.Controls.Add(this.heatMapControl1);
            this.TSMap.Name = "TSMap";
            resources.ApplyResources(this.TSMap, "TSMap");
            // 
            // TSThreeD
            // 
            this.TSThreeD.Controls.Add(this.glControl1);
            this.TSThreeD.Controls.Add(this.panelControl2);
            this.TSThreeD.Controls.Add(this.standaloneBarDockControl1);
            this.TSThreeD.Name = "TSThreeD";
            resources.ApplyResources(this.TSThreeD, "TSThreeD");
            // 
            // panelControl2
            // 
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControl2_Paint);
            // 
            // frmScanContourPlot
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.dockPanelScanManager);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScanContourPlot";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmScanContourPlot_FormClosing);
            this.Load += new System.EventHandler(this.frmScanContourPlot_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            this.dockPanelScanManager.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboMetrics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.TSMap.ResumeLayout(false);
            this.TSThreeD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelScanManager;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit comboMetrics;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Galmevo.SPTunnels.Controls.HeatMapControl heatMapControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage TSMap;
        private DevExpress.XtraTab.XtraTabPage TSThreeD;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem mnuEVSelectTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraBars.BarButtonItem mnuDimensionTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnuRotateViewsTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private Galmevo.EVLibrary.EVOpenGLControl glControl1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
    }
}
