namespace Galmevo.SPCommon
{
    partial class frmBurdenCheckView
    {
        enum HoleTrackSelection { Design = 0, BestAvailable = 1 }
        string _UniqueID = "BURDEN_CHECK_VIEW";

        readonly System.Drawing.Color _ThresholdUnderColor = System.Drawing.Color.Red;
        readonly System.Drawing.Color _ThresholdWithinColor = System.Drawing.Color.Yellow;
        readonly System.Drawing.Color _ThresholdOverColor = System.Drawing.Color.Blue;
        HoleTrackSelection _HoleTrackSelection = HoleTrackSelection.BestAvailable;
        bool _FirstScale = true;
        readonly BurdenCheckViewEntityOwner _DataOwner = new BurdenCheckViewEntityOwner(true);
        Galmevo.EVLibrary.ToolManager _ToolManager = new Galmevo.EVLibrary.ToolManager();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem mnuMainPrint;
        private DevExpress.XtraBars.BarButtonItem mnuMainCopy;
        private Galmevo.EVLibrary.EVOpenGLControl glControl;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuTextBigger;
        private DevExpress.XtraBars.BarButtonItem mnuTextSmaller;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem mnuSelectTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraBars.BarStaticItem barStaticItem;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraEditors.RadioGroup radioGroupHoleTrack;
        private DevExpress.XtraEditors.LabelControl labelUnitStr3;
        private DevExpress.XtraEditors.SpinEdit spinMaxSpacing;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.SpinEdit spinMinSpacing;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit checkUseHoleTypeThresholds;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBurdenCheckView));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSelectTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMeasureTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.barStaticItem = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            this.spinMaxSpacing = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.spinMinSpacing = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.checkUseHoleTypeThresholds = new DevExpress.XtraEditors.CheckEdit();
            this.radioGroupHoleTrack = new DevExpress.XtraEditors.RadioGroup();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinMaxSpacing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMinSpacing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkUseHoleTypeThresholds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupHoleTrack.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.barStatus});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3")))});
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
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuZoomAllTool,
            this.mnuZoomTool,
            this.mnu3DRotateTool,
            this.mnuUndoZoomTool,
            this.mnuTextBigger,
            this.mnuTextSmaller,
            this.mnuSelectTool,
            this.mnuPanTool,
            this.mnuViewPlanView,
            this.mnuViewResetOrientation,
            this.barStaticItem,
            this.mnuMeasureTool});
            this.barManager1.MaxItemId = 49;
            this.barManager1.StatusBar = this.barStatus;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrint),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.mnuMainCopy, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSelectTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasureTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageOptions.DisabledImageIndex = 3;
            this.mnuMainPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainPrint.ImageOptions.ImageIndex")));
            this.mnuMainPrint.Name = "mnuMainPrint";
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageOptions.DisabledImageIndex = 42;
            this.mnuMainCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainCopy.ImageOptions.ImageIndex")));
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick_1);
            // 
            // mnuSelectTool
            // 
            this.mnuSelectTool.AllowAllUp = true;
            this.mnuSelectTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuSelectTool, "mnuSelectTool");
            this.mnuSelectTool.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuSelectTool.GroupIndex = 2;
            this.mnuSelectTool.Id = 34;
            this.mnuSelectTool.ImageOptions.DisabledImageIndex = 33;
            this.mnuSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuSelectTool.ImageOptions.ImageIndex")));
            this.mnuSelectTool.Name = "mnuSelectTool";
            // 
            // mnuZoomTool
            // 
            this.mnuZoomTool.AllowAllUp = true;
            this.mnuZoomTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomTool.GroupIndex = 2;
            this.mnuZoomTool.Id = 25;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 9;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomInTool.Id = 22;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomOutTool.Id = 23;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 5;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuZoomAllTool.Id = 24;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 29;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnu3DRotateTool
            // 
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnu3DRotateTool.Id = 26;
            this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 19;
            this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuPanTool.GroupIndex = 2;
            this.mnuPanTool.Id = 35;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 35;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuUndoZoomTool.Id = 29;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 31;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuMeasureTool
            // 
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
            this.mnuMeasureTool.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMeasureTool.Id = 39;
            this.mnuMeasureTool.ImageOptions.DisabledImageIndex = 37;
            this.mnuMeasureTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMeasureTool.ImageOptions.ImageIndex")));
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuTextBigger
            // 
            resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
            this.mnuTextBigger.CategoryGuid = new System.Guid("1cac199b-ad82-4553-b7ba-9dd1ba6eae64");
            this.mnuTextBigger.Id = 32;
            this.mnuTextBigger.ImageOptions.DisabledImageIndex = 21;
            this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
            this.mnuTextBigger.Name = "mnuTextBigger";
            this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
            // 
            // mnuTextSmaller
            // 
            resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
            this.mnuTextSmaller.CategoryGuid = new System.Guid("1cac199b-ad82-4553-b7ba-9dd1ba6eae64");
            this.mnuTextSmaller.Id = 33;
            this.mnuTextSmaller.ImageOptions.DisabledImageIndex = 23;
            this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
            this.mnuTextSmaller.Name = "mnuTextSmaller";
            this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            // 
            // barStaticItem
            // 
            resources.ApplyResources(this.barStaticItem, "barStaticItem");
            this.barStaticItem.Id = 38;
            this.barStaticItem.Name = "barStaticItem";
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
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel1});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl",
            "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
            "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"});
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("fa4f2a14-f9df-469c-a7cb-52efe689c23e");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(200, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.labelUnitStr3);
            this.dockPanel1_Container.Controls.Add(this.spinMaxSpacing);
            this.dockPanel1_Container.Controls.Add(this.labelControl4);
            this.dockPanel1_Container.Controls.Add(this.labelUnitStr2);
            this.dockPanel1_Container.Controls.Add(this.spinMinSpacing);
            this.dockPanel1_Container.Controls.Add(this.labelControl2);
            this.dockPanel1_Container.Controls.Add(this.checkUseHoleTypeThresholds);
            this.dockPanel1_Container.Controls.Add(this.radioGroupHoleTrack);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // labelUnitStr3
            // 
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // spinMaxSpacing
            // 
            resources.ApplyResources(this.spinMaxSpacing, "spinMaxSpacing");
            this.spinMaxSpacing.MenuManager = this.barManager1;
            this.spinMaxSpacing.Name = "spinMaxSpacing";
            this.spinMaxSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinMaxSpacing.Properties.Buttons"))))});
            this.spinMaxSpacing.Tag = "DEPTH";
            this.spinMaxSpacing.EditValueChanged += new System.EventHandler(this.spinMaxSpacing_EditValueChanged);
            this.spinMaxSpacing.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinMaxSpacing_EditValueChanging);
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelUnitStr2
            // 
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // spinMinSpacing
            // 
            resources.ApplyResources(this.spinMinSpacing, "spinMinSpacing");
            this.spinMinSpacing.MenuManager = this.barManager1;
            this.spinMinSpacing.Name = "spinMinSpacing";
            this.spinMinSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinMinSpacing.Properties.Buttons"))))});
            this.spinMinSpacing.Tag = "DEPTH";
            this.spinMinSpacing.EditValueChanged += new System.EventHandler(this.spinMinSpacing_EditValueChanged);
            this.spinMinSpacing.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinMinSpacing_EditValueChanging);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // checkUseHoleTypeThresholds
            // 
            resources.ApplyResources(this.checkUseHoleTypeThresholds, "checkUseHoleTypeThresholds");
            this.checkUseHoleTypeThresholds.MenuManager = this.barManager1;
            this.checkUseHoleTypeThresholds.Name = "checkUseHoleTypeThresholds";
            this.checkUseHoleTypeThresholds.Properties.Caption = resources.GetString("checkUseHoleTypeThresholds.Properties.Caption");
            this.checkUseHoleTypeThresholds.CheckedChanged += new System.EventHandler(this.checkUseHoleTypeThresholds_CheckedChanged);
            // 
            // radioGroupHoleTrack
            // 
            resources.ApplyResources(this.radioGroupHoleTrack, "radioGroupHoleTrack");
            this.radioGroupHoleTrack.MenuManager = this.barManager1;
            this.radioGroupHoleTrack.Name = "radioGroupHoleTrack";
            this.radioGroupHoleTrack.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupHoleTrack.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupHoleTrack.Properties.Appearance.Options.UseTextOptions = true;
            this.radioGroupHoleTrack.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.radioGroupHoleTrack.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupHoleTrack.Properties.Items"), resources.GetString("radioGroupHoleTrack.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupHoleTrack.Properties.Items2"), resources.GetString("radioGroupHoleTrack.Properties.Items3"))});
            this.radioGroupHoleTrack.SelectedIndexChanged += new System.EventHandler(this.radioGroupHoleTrack_SelectedIndexChanged);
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
            // 
            // mnuViewPlanView
            // 
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuViewPlanView.Id = 36;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.CategoryGuid = new System.Guid("335fe43b-da5e-4134-8145-9843f4feb9ae");
            this.mnuViewResetOrientation.Id = 37;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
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
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // frmBurdenCheckView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBurdenCheckView";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRowView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFrontRowView_FormClosed);
            this.Load += new System.EventHandler(this.frmFrontRowView_Load);
            this.Shown += new System.EventHandler(this.frmFrontRowView_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanel1_Container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinMaxSpacing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMinSpacing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkUseHoleTypeThresholds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupHoleTrack.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        void Calnoza.WinForms.IFormTranslationCheck.Hide()
        {
            this.Hide();
        }

        void Calnoza.WinForms.IFormTranslationCheck.Close()
        {
            this.Close();
        }

        System.Drawing.Point Calnoza.WinForms.IFormTranslationCheck.Location { get => this.Location; set => this.Location = value; }
        #endregion
    }
}
