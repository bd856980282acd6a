namespace Galmevo.SPTunnels.Forms
{
    partial class frmAsDrilledHoles
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem mnuFile;
        private DevExpress.XtraBars.BarSubItem mnuFileImport;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportIredes;
        private DevExpress.XtraBars.BarStaticItem mnuStatusModified;
        private DevExpress.XtraBars.BarStaticItem mnuStatusStatus;
        private DevExpress.XtraBars.BarButtonItem mnuFileExit;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuRotateViewsTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuEVSelectTool;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private DevExpress.XtraBars.BarButtonItem mnuNorthTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private Galmevo.EVLibrary.EVOpenGLControl glControl;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportTextFile;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private Galmevo.EVLibrary.Forms.ucLayerManager ucLayerManager1;
        private DevExpress.XtraBars.Bar bar4;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConnect;
        private DevExpress.XtraBars.BarButtonItem mnuEditRedo;
        private DevExpress.XtraBars.BarButtonItem mnuEditUndo;
        private DevExpress.XtraBars.BarSubItem mnuEdit;
        private DevExpress.XtraBars.PopupMenu popupMenuUndoMenu;
        private DevExpress.XtraBars.BarButtonItem mniFileImportTextFile;
        private DevExpress.XtraBars.BarButtonItem mnuToolsConnectPoints;
        private DevExpress.XtraBars.BarButtonItem mnuToolsClearAsDrilled;
        private DevExpress.XtraEditors.PanelControl panellHoleTypes;
        private DevExpress.XtraEditors.CheckEdit checkHoleTypeAll;
        private DevExpress.XtraEditors.CheckEdit checkHoleType10;
        private DevExpress.XtraEditors.CheckEdit checkHoleType1;
        private DevExpress.XtraEditors.CheckEdit checkHoleType9;
        private DevExpress.XtraEditors.CheckEdit checkHoleType2;
        private DevExpress.XtraEditors.CheckEdit checkDummyHoles;
        private DevExpress.XtraEditors.CheckEdit checkHoleType3;
        private DevExpress.XtraEditors.CheckEdit checkHoleType4;
        private DevExpress.XtraEditors.CheckEdit checkHoleType8;
        private DevExpress.XtraEditors.CheckEdit checkHoleType5;
        private DevExpress.XtraEditors.CheckEdit checkHoleType7;
        private DevExpress.XtraEditors.CheckEdit checkHoleType6;
        private DevExpress.XtraBars.BarButtonItem mnuFileImportAsDrilledHoles;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAsDrilledHoles));
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.mnuFile = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileImport = new DevExpress.XtraBars.BarSubItem();
            this.mnuFileImportTextFile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportIredes = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileExit = new DevExpress.XtraBars.BarButtonItem();
            this.mnuEdit = new DevExpress.XtraBars.BarSubItem();
            this.mnuEditUndo = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuUndoMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mnuEditRedo = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.mnuStatusModified = new DevExpress.XtraBars.BarStaticItem();
            this.mnuStatusStatus = new DevExpress.XtraBars.BarStaticItem();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuEVSelectTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRotateViewsTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuNorthTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
            this.bar4 = new DevExpress.XtraBars.Bar();
            this.mnuToolsConnect = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsConnectPoints = new DevExpress.XtraBars.BarButtonItem();
            this.mnuToolsClearAsDrilled = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucLayerManager1 = new Galmevo.EVLibrary.Forms.ucLayerManager();
            this.panellHoleTypes = new DevExpress.XtraEditors.PanelControl();
            this.checkHoleTypeAll = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType10 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType1 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType9 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkDummyHoles = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType3 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType4 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType8 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType5 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType7 = new DevExpress.XtraEditors.CheckEdit();
            this.checkHoleType6 = new DevExpress.XtraEditors.CheckEdit();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mniFileImportTextFile = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFileImportAsDrilledHoles = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuUndoMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panellHoleTypes)).BeginInit();
            this.panellHoleTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleTypeAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDummyHoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            this.SuspendLayout();
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2,
            this.bar3,
            this.bar1,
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
            this.mnuFile,
            this.mnuFileImport,
            this.mnuFileImportIredes,
            this.mnuStatusModified,
            this.mnuStatusStatus,
            this.mnuFileExit,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuRotateViewsTool,
            this.mnuUndoZoomTool,
            this.mnuZoomAllTool,
            this.mnuZoomTool,
            this.mnuEVSelectTool,
            this.mnu3DRotateTool,
            this.mnuNorthTool,
            this.mnuPanTool,
            this.mnuViewResetOrientation,
            this.mnuViewPlanView,
            this.mnuFileImportTextFile,
            this.mnuToolsConnect,
            this.mnuEditRedo,
            this.mnuEditUndo,
            this.mnuEdit,
            this.mnuToolsConnectPoints,
            this.mnuToolsClearAsDrilled,
            this.mnuFileImportAsDrilledHoles});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 28;
            this.barManager1.StatusBar = this.bar3;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEdit)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar2, "bar2");
            // 
            // mnuFile
            // 
            resources.ApplyResources(this.mnuFile, "mnuFile");
            this.mnuFile.CategoryGuid = new System.Guid("cb51106b-b583-4fd6-bcf8-d54d0341bf30");
            this.mnuFile.Id = 0;
            this.mnuFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileExit, true)});
            this.mnuFile.Name = "mnuFile";
            // 
            // mnuFileImport
            // 
            resources.ApplyResources(this.mnuFileImport, "mnuFileImport");
            this.mnuFileImport.CategoryGuid = new System.Guid("cb51106b-b583-4fd6-bcf8-d54d0341bf30");
            this.mnuFileImport.Id = 1;
            this.mnuFileImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportAsDrilledHoles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportTextFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFileImportIredes)});
            this.mnuFileImport.Name = "mnuFileImport";
            // 
            // mnuFileImportTextFile
            // 
            resources.ApplyResources(this.mnuFileImportTextFile, "mnuFileImportTextFile");
            this.mnuFileImportTextFile.CategoryGuid = new System.Guid("cb51106b-b583-4fd6-bcf8-d54d0341bf30");
            this.mnuFileImportTextFile.Id = 19;
            this.mnuFileImportTextFile.Name = "mnuFileImportTextFile";
            this.mnuFileImportTextFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportTextFile_ItemClick);
            // 
            // mnuFileImportIredes
            // 
            resources.ApplyResources(this.mnuFileImportIredes, "mnuFileImportIredes");
            this.mnuFileImportIredes.CategoryGuid = new System.Guid("cb51106b-b583-4fd6-bcf8-d54d0341bf30");
            this.mnuFileImportIredes.Id = 2;
            this.mnuFileImportIredes.Name = "mnuFileImportIredes";
            this.mnuFileImportIredes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportIredes_ItemClick);
            // 
            // mnuFileExit
            // 
            resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
            this.mnuFileExit.CategoryGuid = new System.Guid("cb51106b-b583-4fd6-bcf8-d54d0341bf30");
            this.mnuFileExit.Id = 6;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileExit_ItemClick);
            // 
            // mnuEdit
            // 
            resources.ApplyResources(this.mnuEdit, "mnuEdit");
            this.mnuEdit.CategoryGuid = new System.Guid("398ba809-4591-4c9f-8cd2-abe1b1ae4d6d");
            this.mnuEdit.Id = 24;
            this.mnuEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo)});
            this.mnuEdit.Name = "mnuEdit";
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.mnuEditUndo, "mnuEditUndo");
            this.mnuEditUndo.CategoryGuid = new System.Guid("398ba809-4591-4c9f-8cd2-abe1b1ae4d6d");
            this.mnuEditUndo.DropDownControl = this.popupMenuUndoMenu;
            this.mnuEditUndo.Id = 23;
            this.mnuEditUndo.ImageOptions.DisabledImageIndex = 23;
            this.mnuEditUndo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditUndo.ImageOptions.ImageIndex")));
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuUndoTool_ItemClick);
            // 
            // popupMenuUndoMenu
            // 
            this.popupMenuUndoMenu.Manager = this.barManager1;
            this.popupMenuUndoMenu.Name = "popupMenuUndoMenu";
            this.popupMenuUndoMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenuUndo_BeforePopup);
            // 
            // mnuEditRedo
            // 
            resources.ApplyResources(this.mnuEditRedo, "mnuEditRedo");
            this.mnuEditRedo.CategoryGuid = new System.Guid("398ba809-4591-4c9f-8cd2-abe1b1ae4d6d");
            this.mnuEditRedo.Id = 22;
            this.mnuEditRedo.ImageOptions.DisabledImageIndex = 21;
            this.mnuEditRedo.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditRedo.ImageOptions.ImageIndex")));
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuRedoTool_ItemClick);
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
            this.mnuStatusModified.CategoryGuid = new System.Guid("4a1218bb-a144-4be7-84a5-9f29185eaf46");
            this.mnuStatusModified.Id = 3;
            this.mnuStatusModified.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("mnuStatusModified.ItemAppearance.Normal.Font")));
            this.mnuStatusModified.ItemAppearance.Normal.Options.UseFont = true;
            this.mnuStatusModified.Name = "mnuStatusModified";
            this.mnuStatusModified.TextAlignment = System.Drawing.StringAlignment.Center;
            this.mnuStatusModified.Width = 65;
            // 
            // mnuStatusStatus
            // 
            this.mnuStatusStatus.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            resources.ApplyResources(this.mnuStatusStatus, "mnuStatusStatus");
            this.mnuStatusStatus.CategoryGuid = new System.Guid("4a1218bb-a144-4be7-84a5-9f29185eaf46");
            this.mnuStatusStatus.Id = 5;
            this.mnuStatusStatus.Name = "mnuStatusStatus";
            this.mnuStatusStatus.Width = 32;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEVSelectTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRotateViewsTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuNorthTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuEVSelectTool
            // 
            this.mnuEVSelectTool.AllowAllUp = true;
            this.mnuEVSelectTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEVSelectTool, "mnuEVSelectTool");
            this.mnuEVSelectTool.CategoryGuid = new System.Guid("f537970a-283e-4cac-9804-7c48038ab14c");
            this.mnuEVSelectTool.GroupIndex = 2;
            this.mnuEVSelectTool.Id = 13;
            this.mnuEVSelectTool.ImageOptions.DisabledImageIndex = 17;
            this.mnuEVSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEVSelectTool.ImageOptions.ImageIndex")));
            this.mnuEVSelectTool.Name = "mnuEVSelectTool";
            // 
            // mnuZoomTool
            // 
            this.mnuZoomTool.AllowAllUp = true;
            this.mnuZoomTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuZoomTool.GroupIndex = 1;
            this.mnuZoomTool.Id = 12;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 15;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuZoomInTool.Id = 7;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 9;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuZoomOutTool.Id = 8;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 13;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuZoomAllTool.Id = 11;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuPanTool.GroupIndex = 1;
            this.mnuPanTool.Id = 16;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 19;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuUndoZoomTool.Id = 10;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 11;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuRotateViewsTool
            // 
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
            this.mnuRotateViewsTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuRotateViewsTool.Id = 9;
            this.mnuRotateViewsTool.ImageOptions.DisabledImageIndex = 5;
            this.mnuRotateViewsTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuRotateViewsTool.ImageOptions.ImageIndex")));
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            // 
            // mnuNorthTool
            // 
            this.mnuNorthTool.AllowAllUp = true;
            this.mnuNorthTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuNorthTool, "mnuNorthTool");
            this.mnuNorthTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuNorthTool.GroupIndex = 1;
            this.mnuNorthTool.Id = 15;
            this.mnuNorthTool.ImageOptions.DisabledImageIndex = 3;
            this.mnuNorthTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuNorthTool.ImageOptions.ImageIndex")));
            this.mnuNorthTool.Name = "mnuNorthTool";
            // 
            // mnu3DRotateTool
            // 
            this.mnu3DRotateTool.AllowAllUp = true;
            this.mnu3DRotateTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnu3DRotateTool.GroupIndex = 1;
            this.mnu3DRotateTool.Id = 14;
            this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 1;
            this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            // 
            // bar4
            // 
            this.bar4.BarName = "Tools";
            this.bar4.DockCol = 1;
            this.bar4.DockRow = 1;
            this.bar4.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConnect),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConnectPoints),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsClearAsDrilled)});
            this.bar4.Offset = 329;
            this.bar4.OptionsBar.AllowQuickCustomization = false;
            this.bar4.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.bar4, "bar4");
            // 
            // mnuToolsConnect
            // 
            this.mnuToolsConnect.AllowAllUp = true;
            this.mnuToolsConnect.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuToolsConnect, "mnuToolsConnect");
            this.mnuToolsConnect.CategoryGuid = new System.Guid("f537970a-283e-4cac-9804-7c48038ab14c");
            this.mnuToolsConnect.GroupIndex = 2;
            this.mnuToolsConnect.Id = 20;
            this.mnuToolsConnect.ImageOptions.DisabledImageIndex = 27;
            this.mnuToolsConnect.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsConnect.ImageOptions.ImageIndex")));
            this.mnuToolsConnect.Name = "mnuToolsConnect";
            // 
            // mnuToolsConnectPoints
            // 
            this.mnuToolsConnectPoints.AllowAllUp = true;
            this.mnuToolsConnectPoints.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuToolsConnectPoints, "mnuToolsConnectPoints");
            this.mnuToolsConnectPoints.CategoryGuid = new System.Guid("f537970a-283e-4cac-9804-7c48038ab14c");
            this.mnuToolsConnectPoints.GroupIndex = 2;
            this.mnuToolsConnectPoints.Id = 25;
            this.mnuToolsConnectPoints.ImageOptions.DisabledImageIndex = 29;
            this.mnuToolsConnectPoints.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsConnectPoints.ImageOptions.ImageIndex")));
            this.mnuToolsConnectPoints.Name = "mnuToolsConnectPoints";
            // 
            // mnuToolsClearAsDrilled
            // 
            this.mnuToolsClearAsDrilled.AllowAllUp = true;
            this.mnuToolsClearAsDrilled.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuToolsClearAsDrilled, "mnuToolsClearAsDrilled");
            this.mnuToolsClearAsDrilled.CategoryGuid = new System.Guid("f537970a-283e-4cac-9804-7c48038ab14c");
            this.mnuToolsClearAsDrilled.GroupIndex = 2;
            this.mnuToolsClearAsDrilled.Id = 26;
            this.mnuToolsClearAsDrilled.ImageOptions.DisabledImageIndex = 25;
            this.mnuToolsClearAsDrilled.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsClearAsDrilled.ImageOptions.ImageIndex")));
            this.mnuToolsClearAsDrilled.Name = "mnuToolsClearAsDrilled";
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
            this.dockPanel1});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("dfae0f38-0562-4851-87d0-26fc36f0c6e7");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(249, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.ucLayerManager1);
            this.dockPanel1_Container.Controls.Add(this.panellHoleTypes);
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
            // panellHoleTypes
            // 
            this.panellHoleTypes.Controls.Add(this.checkHoleTypeAll);
            this.panellHoleTypes.Controls.Add(this.checkHoleType10);
            this.panellHoleTypes.Controls.Add(this.checkHoleType1);
            this.panellHoleTypes.Controls.Add(this.checkHoleType9);
            this.panellHoleTypes.Controls.Add(this.checkHoleType2);
            this.panellHoleTypes.Controls.Add(this.checkDummyHoles);
            this.panellHoleTypes.Controls.Add(this.checkHoleType3);
            this.panellHoleTypes.Controls.Add(this.checkHoleType4);
            this.panellHoleTypes.Controls.Add(this.checkHoleType8);
            this.panellHoleTypes.Controls.Add(this.checkHoleType5);
            this.panellHoleTypes.Controls.Add(this.checkHoleType7);
            this.panellHoleTypes.Controls.Add(this.checkHoleType6);
            resources.ApplyResources(this.panellHoleTypes, "panellHoleTypes");
            this.panellHoleTypes.Name = "panellHoleTypes";
            // 
            // checkHoleTypeAll
            // 
            resources.ApplyResources(this.checkHoleTypeAll, "checkHoleTypeAll");
            this.checkHoleTypeAll.Name = "checkHoleTypeAll";
            this.checkHoleTypeAll.Properties.Caption = resources.GetString("checkHoleTypeAll.Properties.Caption");
            this.checkHoleTypeAll.CheckedChanged += new System.EventHandler(this.checkHoleTypeAll_CheckedChanged);
            // 
            // checkHoleType10
            // 
            resources.ApplyResources(this.checkHoleType10, "checkHoleType10");
            this.checkHoleType10.Name = "checkHoleType10";
            this.checkHoleType10.Properties.Caption = resources.GetString("checkHoleType10.Properties.Caption");
            // 
            // checkHoleType1
            // 
            resources.ApplyResources(this.checkHoleType1, "checkHoleType1");
            this.checkHoleType1.Name = "checkHoleType1";
            this.checkHoleType1.Properties.Caption = resources.GetString("checkHoleType1.Properties.Caption");
            // 
            // checkHoleType9
            // 
            resources.ApplyResources(this.checkHoleType9, "checkHoleType9");
            this.checkHoleType9.Name = "checkHoleType9";
            this.checkHoleType9.Properties.Caption = resources.GetString("checkHoleType9.Properties.Caption");
            // 
            // checkHoleType2
            // 
            resources.ApplyResources(this.checkHoleType2, "checkHoleType2");
            this.checkHoleType2.Name = "checkHoleType2";
            this.checkHoleType2.Properties.Caption = resources.GetString("checkHoleType2.Properties.Caption");
            // 
            // checkDummyHoles
            // 
            resources.ApplyResources(this.checkDummyHoles, "checkDummyHoles");
            this.checkDummyHoles.Name = "checkDummyHoles";
            this.checkDummyHoles.Properties.Caption = resources.GetString("checkDummyHoles.Properties.Caption");
            // 
            // checkHoleType3
            // 
            resources.ApplyResources(this.checkHoleType3, "checkHoleType3");
            this.checkHoleType3.Name = "checkHoleType3";
            this.checkHoleType3.Properties.Caption = resources.GetString("checkHoleType3.Properties.Caption");
            // 
            // checkHoleType4
            // 
            resources.ApplyResources(this.checkHoleType4, "checkHoleType4");
            this.checkHoleType4.Name = "checkHoleType4";
            this.checkHoleType4.Properties.Caption = resources.GetString("checkHoleType4.Properties.Caption");
            // 
            // checkHoleType8
            // 
            resources.ApplyResources(this.checkHoleType8, "checkHoleType8");
            this.checkHoleType8.Name = "checkHoleType8";
            this.checkHoleType8.Properties.Caption = resources.GetString("checkHoleType8.Properties.Caption");
            // 
            // checkHoleType5
            // 
            resources.ApplyResources(this.checkHoleType5, "checkHoleType5");
            this.checkHoleType5.Name = "checkHoleType5";
            this.checkHoleType5.Properties.Caption = resources.GetString("checkHoleType5.Properties.Caption");
            // 
            // checkHoleType7
            // 
            resources.ApplyResources(this.checkHoleType7, "checkHoleType7");
            this.checkHoleType7.Name = "checkHoleType7";
            this.checkHoleType7.Properties.Caption = resources.GetString("checkHoleType7.Properties.Caption");
            // 
            // checkHoleType6
            // 
            resources.ApplyResources(this.checkHoleType6, "checkHoleType6");
            this.checkHoleType6.Name = "checkHoleType6";
            this.checkHoleType6.Properties.Caption = resources.GetString("checkHoleType6.Properties.Caption");
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Rotate3D.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Rotate3D_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_RotateNorth.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_RotateNorth_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_Rotate-view.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_Rotate-view_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_ZoomLast_disabled.png");
            this.imageCollection1.Images.SetKeyName(12, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(13, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_pointer.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_pointer_disabled.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_Hand_disabled.png");
            this.imageCollection1.Images.SetKeyName(20, "OR2746_icons_Redo.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_Redo_disabled.png");
            this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_Undo.png");
            this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_Undo_disabled.png");
            this.imageCollection1.Images.SetKeyName(24, "as_drilled_x_new_22px.png");
            this.imageCollection1.Images.SetKeyName(25, "as_drilled_x_22px_grey.png");
            this.imageCollection1.Images.SetKeyName(26, "as_drilled_o_new_22px.png");
            this.imageCollection1.Images.SetKeyName(27, "as_drilled_o_22px_grey.png");
            this.imageCollection1.Images.SetKeyName(28, "as_drilled_+_new_22px.png");
            this.imageCollection1.Images.SetKeyName(29, "as_drilled_+_22px_grey.png");
            this.imageCollection1.Images.SetKeyName(30, "as_drilled_new_22px.png");
            this.imageCollection1.Images.SetKeyName(31, "as_drilled_22px_grey.png");
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuViewResetOrientation.Id = 17;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            // 
            // mnuViewPlanView
            // 
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("8773dc43-6b39-41e1-b37f-dcf95a16f8b0");
            this.mnuViewPlanView.Id = 18;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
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
            this.glControl.Load += new System.EventHandler(this.evOpenGLControl1_Load);
            this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.evOpenGLControl1_Paint);
            this.glControl.Resize += new System.EventHandler(this.evOpenGLControl1_Resize);
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // mniFileImportTextFile
            // 
            resources.ApplyResources(this.mniFileImportTextFile, "mniFileImportTextFile");
            this.mniFileImportTextFile.CategoryGuid = new System.Guid("cb51106b-b583-4fd6-bcf8-d54d0341bf30");
            this.mniFileImportTextFile.Id = 19;
            this.mniFileImportTextFile.Name = "mniFileImportTextFile";
            this.mniFileImportTextFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportTextFile_ItemClick);
            // 
            // mnuFileImportAsDrilledHoles
            // 
            resources.ApplyResources(this.mnuFileImportAsDrilledHoles, "mnuFileImportAsDrilledHoles");
            this.mnuFileImportAsDrilledHoles.CategoryGuid = new System.Guid("cb51106b-b583-4fd6-bcf8-d54d0341bf30");
            this.mnuFileImportAsDrilledHoles.Id = 27;
            this.mnuFileImportAsDrilledHoles.Name = "mnuFileImportAsDrilledHoles";
            this.mnuFileImportAsDrilledHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFileImportAsDrilledHoles_ItemClick);
            // 
            // frmAsDrilledHoles
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmAsDrilledHoles.IconOptions.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmAsDrilledHoles";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAsDrilledHoles_FormClosing);
            this.Load += new System.EventHandler(this.frmAsDrilledHoles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuUndoMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panellHoleTypes)).EndInit();
            this.panellHoleTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleTypeAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDummyHoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkHoleType6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
