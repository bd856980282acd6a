namespace Galmevo.SPTunnels.Forms
{
    partial class frmVibrationTrace
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVibrationTrace));
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel3 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView3 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel4 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView4 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel5 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView1 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel6 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView5 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainImport = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainClear = new DevExpress.XtraBars.BarButtonItem();
            this.editOffset = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.mnuMainRadial = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.mnuMainTransverse = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.mnuMainVertical = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit7 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.mnuMainSum = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit8 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.mnuStatusZoomAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuStatusZoomIn = new DevExpress.XtraBars.BarButtonItem();
            this.mnuStatusZoomOut = new DevExpress.XtraBars.BarButtonItem();
            this.mnuStatusPanLeft = new DevExpress.XtraBars.BarButtonItem();
            this.mnuStatusPanRight = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemCheckEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem();
            this.printableComponentLink1 = new DevExpress.XtraPrinting.PrintableComponentLink();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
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
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuMainPrint,
            this.mnuMainCopy,
            this.editOffset,
            this.mnuStatusZoomAll,
            this.mnuStatusZoomIn,
            this.mnuStatusZoomOut,
            this.mnuStatusPanLeft,
            this.mnuStatusPanRight,
            this.mnuMainImport,
            this.mnuMainClear,
            this.mnuMainRadial,
            this.mnuMainTransverse,
            this.mnuMainVertical,
            this.mnuMainSum,
            this.barButtonItem1});
            this.barManager1.MaxItemId = 23;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemCheckEdit3,
            this.repositoryItemSpinEdit1,
            this.repositoryItemComboBox1,
            this.repositoryItemCheckEdit4,
            this.repositoryItemCheckEdit5,
            this.repositoryItemCheckEdit6,
            this.repositoryItemCheckEdit7,
            this.repositoryItemCheckEdit8});
            this.barManager1.StatusBar = this.bar3;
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
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainImport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainClear),
            new DevExpress.XtraBars.LinkPersistInfo(this.editOffset, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainRadial, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainTransverse),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainVertical),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainSum)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageIndex = 2;
            this.mnuMainPrint.ImageIndexDisabled = 3;
            this.mnuMainPrint.Name = "mnuMainPrint";
            this.mnuMainPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainPrint_ItemClick);
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageIndex = 0;
            this.mnuMainCopy.ImageIndexDisabled = 1;
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick_1);
            // 
            // mnuMainImport
            // 
            resources.ApplyResources(this.mnuMainImport, "mnuMainImport");
            this.mnuMainImport.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainImport.Id = 16;
            this.mnuMainImport.ImageIndex = 16;
            this.mnuMainImport.Name = "mnuMainImport";
            this.mnuMainImport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.mnuMainImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainImport_ItemClick);
            // 
            // mnuMainClear
            // 
            resources.ApplyResources(this.mnuMainClear, "mnuMainClear");
            this.mnuMainClear.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainClear.Id = 17;
            this.mnuMainClear.ImageIndex = 17;
            this.mnuMainClear.Name = "mnuMainClear";
            this.mnuMainClear.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.mnuMainClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainClear_ItemClick);
            // 
            // editOffset
            // 
            resources.ApplyResources(this.editOffset, "editOffset");
            this.editOffset.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.editOffset.Edit = this.repositoryItemSpinEdit1;
            this.editOffset.EditValue = 0;
            this.editOffset.Id = 6;
            this.editOffset.Name = "editOffset";
            this.editOffset.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.DisplayFormat.FormatString = "f0";
            this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.EditFormat.FormatString = "f0";
            this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            this.repositoryItemSpinEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit1_EditValueChanged);
            // 
            // mnuMainRadial
            // 
            resources.ApplyResources(this.mnuMainRadial, "mnuMainRadial");
            this.mnuMainRadial.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainRadial.Edit = this.repositoryItemCheckEdit5;
            this.mnuMainRadial.EditValue = false;
            this.mnuMainRadial.Id = 18;
            this.mnuMainRadial.Name = "mnuMainRadial";
            this.mnuMainRadial.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemCheckEdit5
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit5, "repositoryItemCheckEdit5");
            this.repositoryItemCheckEdit5.Name = "repositoryItemCheckEdit5";
            this.repositoryItemCheckEdit5.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit5_EditValueChanged);
            // 
            // mnuMainTransverse
            // 
            resources.ApplyResources(this.mnuMainTransverse, "mnuMainTransverse");
            this.mnuMainTransverse.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainTransverse.Edit = this.repositoryItemCheckEdit6;
            this.mnuMainTransverse.EditValue = false;
            this.mnuMainTransverse.Id = 19;
            this.mnuMainTransverse.Name = "mnuMainTransverse";
            this.mnuMainTransverse.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemCheckEdit6
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit6, "repositoryItemCheckEdit6");
            this.repositoryItemCheckEdit6.Name = "repositoryItemCheckEdit6";
            this.repositoryItemCheckEdit6.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit6_EditValueChanged);
            // 
            // mnuMainVertical
            // 
            resources.ApplyResources(this.mnuMainVertical, "mnuMainVertical");
            this.mnuMainVertical.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainVertical.Edit = this.repositoryItemCheckEdit7;
            this.mnuMainVertical.EditValue = false;
            this.mnuMainVertical.Id = 20;
            this.mnuMainVertical.Name = "mnuMainVertical";
            this.mnuMainVertical.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemCheckEdit7
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit7, "repositoryItemCheckEdit7");
            this.repositoryItemCheckEdit7.Name = "repositoryItemCheckEdit7";
            this.repositoryItemCheckEdit7.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit7_EditValueChanged);
            // 
            // mnuMainSum
            // 
            resources.ApplyResources(this.mnuMainSum, "mnuMainSum");
            this.mnuMainSum.CategoryGuid = new System.Guid("0935ff03-c44a-4ea1-b6bf-23c0addbe98b");
            this.mnuMainSum.Edit = this.repositoryItemCheckEdit8;
            this.mnuMainSum.EditValue = true;
            this.mnuMainSum.Id = 21;
            this.mnuMainSum.Name = "mnuMainSum";
            this.mnuMainSum.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemCheckEdit8
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit8, "repositoryItemCheckEdit8");
            this.repositoryItemCheckEdit8.Name = "repositoryItemCheckEdit8";
            this.repositoryItemCheckEdit8.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit8_EditValueChanged);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusZoomAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusZoomIn),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusZoomOut),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusPanLeft),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusPanRight)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // mnuStatusZoomAll
            // 
            resources.ApplyResources(this.mnuStatusZoomAll, "mnuStatusZoomAll");
            this.mnuStatusZoomAll.CategoryGuid = new System.Guid("a76bf126-de31-46d1-b731-6519293d85cf");
            this.mnuStatusZoomAll.Id = 9;
            this.mnuStatusZoomAll.ImageIndex = 8;
            this.mnuStatusZoomAll.ImageIndexDisabled = 9;
            this.mnuStatusZoomAll.Name = "mnuStatusZoomAll";
            this.mnuStatusZoomAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuStatusZoomAll_ItemClick);
            // 
            // mnuStatusZoomIn
            // 
            resources.ApplyResources(this.mnuStatusZoomIn, "mnuStatusZoomIn");
            this.mnuStatusZoomIn.CategoryGuid = new System.Guid("a76bf126-de31-46d1-b731-6519293d85cf");
            this.mnuStatusZoomIn.Id = 10;
            this.mnuStatusZoomIn.ImageIndex = 6;
            this.mnuStatusZoomIn.ImageIndexDisabled = 7;
            this.mnuStatusZoomIn.Name = "mnuStatusZoomIn";
            this.mnuStatusZoomIn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuStatusZoomIn_ItemClick);
            // 
            // mnuStatusZoomOut
            // 
            resources.ApplyResources(this.mnuStatusZoomOut, "mnuStatusZoomOut");
            this.mnuStatusZoomOut.CategoryGuid = new System.Guid("a76bf126-de31-46d1-b731-6519293d85cf");
            this.mnuStatusZoomOut.Id = 11;
            this.mnuStatusZoomOut.ImageIndex = 4;
            this.mnuStatusZoomOut.ImageIndexDisabled = 5;
            this.mnuStatusZoomOut.Name = "mnuStatusZoomOut";
            this.mnuStatusZoomOut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuStatusZoomOut_ItemClick);
            // 
            // mnuStatusPanLeft
            // 
            resources.ApplyResources(this.mnuStatusPanLeft, "mnuStatusPanLeft");
            this.mnuStatusPanLeft.CategoryGuid = new System.Guid("a76bf126-de31-46d1-b731-6519293d85cf");
            this.mnuStatusPanLeft.Id = 12;
            this.mnuStatusPanLeft.ImageIndex = 10;
            this.mnuStatusPanLeft.ImageIndexDisabled = 11;
            this.mnuStatusPanLeft.Name = "mnuStatusPanLeft";
            this.mnuStatusPanLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuStatusPanLeft_ItemClick);
            // 
            // mnuStatusPanRight
            // 
            resources.ApplyResources(this.mnuStatusPanRight, "mnuStatusPanRight");
            this.mnuStatusPanRight.CategoryGuid = new System.Guid("a76bf126-de31-46d1-b731-6519293d85cf");
            this.mnuStatusPanRight.Id = 13;
            this.mnuStatusPanRight.ImageIndex = 12;
            this.mnuStatusPanRight.ImageIndexDisabled = 13;
            this.mnuStatusPanRight.Name = "mnuStatusPanRight";
            this.mnuStatusPanRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuStatusPanRight_ItemClick);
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
            this.imageCollection1.Images.SetKeyName(14, "OR2746_Icons_Export_disabled.png");
            this.imageCollection1.Images.SetKeyName(15, "OR2746_Icons_Export.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_Icons_Import.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_new.png");
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 22;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.RadioGroupIndex = 0;
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.RadioGroupIndex = 0;
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // repositoryItemCheckEdit4
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4");
            this.repositoryItemCheckEdit4.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
            this.repositoryItemCheckEdit4.RadioGroupIndex = 0;
            // 
            // chartControl1
            // 
            this.chartControl1.CacheToMemory = true;
            this.chartControl1.CrosshairOptions.HighlightPoints = false;
            this.chartControl1.CrosshairOptions.ShowCrosshairLabels = false;
            xyDiagram1.AxisX.WholeRange.AlwaysShowZeroLevel = true;
            xyDiagram1.AxisX.VisualRange.Auto = false;
            xyDiagram1.AxisX.WholeRange.MaxValueSerializable = "4.26666666666667";
            xyDiagram1.AxisX.WholeRange.MinValueSerializable = "-0.266666666666667";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisX.Title.Text = resources.GetString("resource.Text");
            xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AlwaysShowZeroLevel = true;
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text1");
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            this.chartControl1.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartControl1, "chartControl1");
            this.chartControl1.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            this.chartControl1.PaletteBaseColorNumber = 2;
            this.chartControl1.PaletteName = "Aspect";
            this.barManager1.SetPopupContextMenu(this.chartControl1, this.popupMenu1);
            this.chartControl1.RefreshDataOnRepaint = false;
            this.chartControl1.RuntimeHitTesting = true;
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Label = pointSeriesLabel1;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series1, "series1");
            lineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series1.View = lineSeriesView1;
            series1.Visible = false;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.Label = pointSeriesLabel2;
            series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series2, "series2");
            lineSeriesView2.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series2.View = lineSeriesView2;
            series2.Visible = false;
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series3.Label = pointSeriesLabel3;
            series3.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series3, "series3");
            lineSeriesView3.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series3.View = lineSeriesView3;
            series3.Visible = false;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel4.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series4.Label = pointSeriesLabel4;
            series4.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series4, "series4");
            lineSeriesView4.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series4.View = lineSeriesView4;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            resources.ApplyResources(pointSeriesLabel5, "pointSeriesLabel5");
            pointSeriesLabel5.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            pointSeriesLabel5.LineLength = 3;
            pointSeriesLabel5.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series5.Label = pointSeriesLabel5;
            series5.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(series5, "series5");
            pointSeriesView1.PointMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.InvertedTriangle;
            pointSeriesView1.PointMarkerOptions.Size = 10;
            series5.View = pointSeriesView1;
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1,
            series2,
            series3,
            series4,
            series5};
            pointSeriesLabel6.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartControl1.SeriesTemplate.Label = pointSeriesLabel6;
            this.chartControl1.SeriesTemplate.View = lineSeriesView5;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartControl1.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chartControl1.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.chartControl1_CustomDrawSeriesPoint);
            this.chartControl1.Scroll += new DevExpress.XtraCharts.ChartScrollEventHandler(this.chartControl1_Scroll);
            this.chartControl1.Zoom += new DevExpress.XtraCharts.ChartZoomEventHandler(this.chartControl1_Zoom);
            this.chartControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.chartControl1_Paint);
            this.chartControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartControl1_MouseDown);
            this.chartControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartControl1_MouseMove);
            this.chartControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chartControl1_MouseUp);
            this.chartControl1.Resize += new System.EventHandler(this.chartControl1_Resize);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // printingSystem1
            // 
            this.printingSystem1.Links.AddRange(new object[] {
            this.printableComponentLink1});
            // 
            // printableComponentLink1
            // 
            this.printableComponentLink1.Component = this.chartControl1;
            this.printableComponentLink1.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("printableComponentLink1.ImageCollection.ImageStream")));
            this.printableComponentLink1.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.printableComponentLink1.PrintingSystemBase = this.printingSystem1;
            this.printableComponentLink1.CreateReportFooterArea += new DevExpress.XtraPrinting.CreateAreaEventHandler(this.printableComponentLink1_CreateReportFooterArea);
            // 
            // frmVibrationTrace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimizeBox = false;
            this.Name = "frmVibrationTrace";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTimingOverlap_FormClosing);
            this.Load += new System.EventHandler(this.frmTimingOverlap_Load);
            this.Shown += new System.EventHandler(this.frmTimingOverlap_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmVibrationTrace_HelpRequested);
            this.Resize += new System.EventHandler(this.frmTimingOverlap_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.ResumeLayout(false);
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
        private DevExpress.XtraCharts.ChartControl chartControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraBars.BarEditItem editOffset;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraBars.BarButtonItem mnuStatusZoomAll;
        private DevExpress.XtraBars.BarButtonItem mnuStatusZoomIn;
        private DevExpress.XtraBars.BarButtonItem mnuStatusZoomOut;
        private DevExpress.XtraBars.BarButtonItem mnuStatusPanLeft;
        private DevExpress.XtraBars.BarButtonItem mnuStatusPanRight;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private DevExpress.XtraBars.BarButtonItem mnuMainImport;
        private DevExpress.XtraBars.BarButtonItem mnuMainClear;
        private DevExpress.XtraBars.BarEditItem mnuMainRadial;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit5;
        private DevExpress.XtraBars.BarEditItem mnuMainTransverse;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit6;
        private DevExpress.XtraBars.BarEditItem mnuMainVertical;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit7;
        private DevExpress.XtraBars.BarEditItem mnuMainSum;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit8;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
    }
}
