namespace Galmevo.SPTunnels.Forms
{
    partial class frmExceptionView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExceptionView));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainRotateNorth = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopyViewSetting = new DevExpress.XtraBars.BarButtonItem();
            this.barShowCollarsOnly = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.mnuAtDepth = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.mnuStatusMouseCoords = new DevExpress.XtraBars.BarStaticItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.mnuPopupCloseTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainSelect = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainNullTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.tabControlOptions = new DevExpress.XtraTab.XtraTabControl();
            this.TSHoleType = new DevExpress.XtraTab.XtraTabPage();
            this.TSToeBurden = new DevExpress.XtraTab.XtraTabPage();
            this.listBoxSelection = new DevExpress.XtraEditors.ListBoxControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.spinToeBurdenMax = new DevExpress.XtraEditors.SpinEdit();
            this.spinToeBurdenMin = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.TSPowderFactor = new DevExpress.XtraTab.XtraTabPage();
            this.labelUnitStr4 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            this.spinPowderFactorMax = new DevExpress.XtraEditors.SpinEdit();
            this.spinPowderFactorMin = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlOptions)).BeginInit();
            this.tabControlOptions.SuspendLayout();
            this.TSToeBurden.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinToeBurdenMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinToeBurdenMin.Properties)).BeginInit();
            this.TSPowderFactor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinPowderFactorMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinPowderFactorMin.Properties)).BeginInit();
            this.SuspendLayout();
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
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuMainPrint,
            this.mnuMainCopy,
            this.mnuZoomAllTool,
            this.mnuMainRotateNorth,
            this.barStaticItem1,
            this.mnuStatusMouseCoords,
            this.mnuPopupCloseTool,
            this.barShowCollarsOnly,
            this.mnuMainSelect,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuViewResetOrientation,
            this.mnuUndoZoomTool,
            this.mnuMainNullTool,
            this.mnuMainCopyViewSetting,
            this.mnuPanTool,
            this.mnuViewPlanView,
            this.mnuZoomTool,
            this.mnuTextBigger,
            this.mnuTextSmaller,
            this.mnuAtDepth});
            this.barManager1.MaxItemId = 36;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemSpinEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemCheckEdit3,
            this.repositoryItemComboBox1,
            this.repositoryItemSpinEdit2});
            this.barManager1.StatusBar = this.bar3;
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
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainRotateNorth),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopyViewSetting, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barShowCollarsOnly, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuAtDepth, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageOptions.DisabledImageIndex = 5;
            this.mnuMainPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainPrint.ImageOptions.ImageIndex")));
            this.mnuMainPrint.Name = "mnuMainPrint";
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageOptions.DisabledImageIndex = 15;
            this.mnuMainCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainCopy.ImageOptions.ImageIndex")));
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick);
            // 
            // mnuZoomTool
            // 
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomTool.Id = 30;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 28;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomInTool.Id = 21;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 19;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomOutTool.Id = 22;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 17;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuPanTool.GroupIndex = 2;
            this.mnuPanTool.Id = 27;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 22;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomAllTool.Id = 2;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnuMainRotateNorth
            // 
            this.mnuMainRotateNorth.AllowAllUp = true;
            this.mnuMainRotateNorth.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuMainRotateNorth, "mnuMainRotateNorth");
            this.mnuMainRotateNorth.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainRotateNorth.GroupIndex = 2;
            this.mnuMainRotateNorth.Id = 3;
            this.mnuMainRotateNorth.ImageOptions.DisabledImageIndex = 1;
            this.mnuMainRotateNorth.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainRotateNorth.ImageOptions.ImageIndex")));
            this.mnuMainRotateNorth.Name = "mnuMainRotateNorth";
            // 
            // mnuTextBigger
            // 
            resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
            this.mnuTextBigger.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextBigger.Id = 32;
            this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
            this.mnuTextBigger.Name = "mnuTextBigger";
            this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
            // 
            // mnuTextSmaller
            // 
            resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
            this.mnuTextSmaller.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextSmaller.Id = 33;
            this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
            this.mnuTextSmaller.Name = "mnuTextSmaller";
            this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
            // 
            // mnuMainCopyViewSetting
            // 
            resources.ApplyResources(this.mnuMainCopyViewSetting, "mnuMainCopyViewSetting");
            this.mnuMainCopyViewSetting.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainCopyViewSetting.Id = 26;
            this.mnuMainCopyViewSetting.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainCopyViewSetting.ImageOptions.ImageIndex")));
            this.mnuMainCopyViewSetting.Name = "mnuMainCopyViewSetting";
            this.mnuMainCopyViewSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopyViewSetting_ItemClick);
            // 
            // barShowCollarsOnly
            // 
            resources.ApplyResources(this.barShowCollarsOnly, "barShowCollarsOnly");
            this.barShowCollarsOnly.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.barShowCollarsOnly.Edit = this.repositoryItemCheckEdit3;
            this.barShowCollarsOnly.EditValue = true;
            this.barShowCollarsOnly.Id = 19;
            this.barShowCollarsOnly.Name = "barShowCollarsOnly";
            this.barShowCollarsOnly.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit3_EditValueChanged);
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBox1.Items"),
            resources.GetString("repositoryItemComboBox1.Items1"),
            resources.GetString("repositoryItemComboBox1.Items2"),
            resources.GetString("repositoryItemComboBox1.Items3"),
            resources.GetString("repositoryItemComboBox1.Items4"),
            resources.GetString("repositoryItemComboBox1.Items5"),
            resources.GetString("repositoryItemComboBox1.Items6"),
            resources.GetString("repositoryItemComboBox1.Items7"),
            resources.GetString("repositoryItemComboBox1.Items8")});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemComboBox1.EditValueChanged += new System.EventHandler(this.repositoryItemComboBox1_EditValueChanged);
            // 
            // mnuAtDepth
            // 
            resources.ApplyResources(this.mnuAtDepth, "mnuAtDepth");
            this.mnuAtDepth.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuAtDepth.Edit = this.repositoryItemSpinEdit2;
            this.mnuAtDepth.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.mnuAtDepth.Id = 35;
            this.mnuAtDepth.Name = "mnuAtDepth";
            this.mnuAtDepth.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEdit2.Buttons"))))});
            this.repositoryItemSpinEdit2.DisplayFormat.FormatString = "f1";
            this.repositoryItemSpinEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit2.EditFormat.FormatString = "f1";
            this.repositoryItemSpinEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            this.repositoryItemSpinEdit2.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemSpinEdit2_EditValueChanging);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusMouseCoords)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // mnuStatusMouseCoords
            // 
            resources.ApplyResources(this.mnuStatusMouseCoords, "mnuStatusMouseCoords");
            this.mnuStatusMouseCoords.CategoryGuid = new System.Guid("c51b324f-1ab3-4de1-9a47-dba566bbdcd9");
            this.mnuStatusMouseCoords.Id = 11;
            this.mnuStatusMouseCoords.Name = "mnuStatusMouseCoords";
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
            this.imageCollection1.Images.SetKeyName(31, "OR2746_Icons_Preferences.png");
            this.imageCollection1.Images.SetKeyName(32, "OR2746_Icons_Preferences_disabled.png");
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.barStaticItem1.Id = 10;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // mnuPopupCloseTool
            // 
            resources.ApplyResources(this.mnuPopupCloseTool, "mnuPopupCloseTool");
            this.mnuPopupCloseTool.Id = 15;
            this.mnuPopupCloseTool.Name = "mnuPopupCloseTool";
            // 
            // mnuMainSelect
            // 
            this.mnuMainSelect.AllowAllUp = true;
            this.mnuMainSelect.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuMainSelect, "mnuMainSelect");
            this.mnuMainSelect.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainSelect.GroupIndex = 2;
            this.mnuMainSelect.Id = 20;
            this.mnuMainSelect.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainSelect.ImageOptions.ImageIndex")));
            this.mnuMainSelect.Name = "mnuMainSelect";
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.Id = 23;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuUndoZoomTool.Id = 24;
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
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
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.DisplayFormat.FormatString = "F0";
            this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.EditFormat.FormatString = "F0";
            this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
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
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.tabControlOptions);
            this.panelControl1.Controls.Add(this.listBoxSelection);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // tabControlOptions
            // 
            resources.ApplyResources(this.tabControlOptions, "tabControlOptions");
            this.tabControlOptions.Name = "tabControlOptions";
            this.tabControlOptions.SelectedTabPage = this.TSHoleType;
            this.tabControlOptions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TSHoleType,
            this.TSToeBurden,
            this.TSPowderFactor});
            // 
            // TSHoleType
            // 
            this.TSHoleType.Name = "TSHoleType";
            resources.ApplyResources(this.TSHoleType, "TSHoleType");
            // 
            // TSToeBurden
            // 
            this.TSToeBurden.Controls.Add(this.labelUnitStr2);
            this.TSToeBurden.Controls.Add(this.labelUnitStr1);
            this.TSToeBurden.Controls.Add(this.spinToeBurdenMax);
            this.TSToeBurden.Controls.Add(this.spinToeBurdenMin);
            this.TSToeBurden.Controls.Add(this.labelControl3);
            this.TSToeBurden.Controls.Add(this.labelControl6);
            this.TSToeBurden.Name = "TSToeBurden";
            resources.ApplyResources(this.TSToeBurden, "TSToeBurden");
            // 
            // listBoxSelection
            // 
            resources.ApplyResources(this.listBoxSelection, "listBoxSelection");
            this.listBoxSelection.Name = "listBoxSelection";
            this.listBoxSelection.SelectedIndexChanged += new System.EventHandler(this.listBoxSelection_SelectedIndexChanged);
            // 
            // labelUnitStr2
            // 
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // spinToeBurdenMax
            // 
            resources.ApplyResources(this.spinToeBurdenMax, "spinToeBurdenMax");
            this.spinToeBurdenMax.Name = "spinToeBurdenMax";
            this.spinToeBurdenMax.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinToeBurdenMax.Tag = "POWDER_FACTOR";
            this.spinToeBurdenMax.EditValueChanged += new System.EventHandler(this.editor_EditValueChanged);
            // 
            // spinToeBurdenMin
            // 
            resources.ApplyResources(this.spinToeBurdenMin, "spinToeBurdenMin");
            this.spinToeBurdenMin.Name = "spinToeBurdenMin";
            this.spinToeBurdenMin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinToeBurdenMin.Tag = "POWDER_FACTOR";
            this.spinToeBurdenMin.EditValueChanged += new System.EventHandler(this.editor_EditValueChanged);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // TSPowderFactor
            // 
            this.TSPowderFactor.Controls.Add(this.labelUnitStr4);
            this.TSPowderFactor.Controls.Add(this.labelUnitStr3);
            this.TSPowderFactor.Controls.Add(this.spinPowderFactorMax);
            this.TSPowderFactor.Controls.Add(this.spinPowderFactorMin);
            this.TSPowderFactor.Controls.Add(this.labelControl5);
            this.TSPowderFactor.Controls.Add(this.labelControl4);
            this.TSPowderFactor.Name = "TSPowderFactor";
            resources.ApplyResources(this.TSPowderFactor, "TSPowderFactor");
            // 
            // labelUnitStr4
            // 
            resources.ApplyResources(this.labelUnitStr4, "labelUnitStr4");
            this.labelUnitStr4.Name = "labelUnitStr4";
            // 
            // labelUnitStr3
            // 
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // spinPowderFactorMax
            // 
            resources.ApplyResources(this.spinPowderFactorMax, "spinPowderFactorMax");
            this.spinPowderFactorMax.Name = "spinPowderFactorMax";
            this.spinPowderFactorMax.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinPowderFactorMax.Tag = "POWDER_FACTOR";
            this.spinPowderFactorMax.EditValueChanged += new System.EventHandler(this.editor_EditValueChanged);
            // 
            // spinPowderFactorMin
            // 
            resources.ApplyResources(this.spinPowderFactorMin, "spinPowderFactorMin");
            this.spinPowderFactorMin.Name = "spinPowderFactorMin";
            this.spinPowderFactorMin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinPowderFactorMin.Tag = "POWDER_FACTOR";
            this.spinPowderFactorMin.EditValueChanged += new System.EventHandler(this.editor_EditValueChanged);
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // frmExceptionView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.CausesValidation = false;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmExceptionView.IconOptions.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmExceptionView";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExceptionView_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmExceptionView_FormClosed);
            this.Load += new System.EventHandler(this.frmExceptionView_Load);
            this.Shown += new System.EventHandler(this.frmExceptionView_Shown);
            this.VisibleChanged += new System.EventHandler(this.frmExceptionView_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlOptions)).EndInit();
            this.tabControlOptions.ResumeLayout(false);
            this.TSToeBurden.ResumeLayout(false);
            this.TSToeBurden.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinToeBurdenMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinToeBurdenMin.Properties)).EndInit();
            this.TSPowderFactor.ResumeLayout(false);
            this.TSPowderFactor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinPowderFactorMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinPowderFactorMin.Properties)).EndInit();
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
        private DevExpress.XtraBars.BarButtonItem mnuMainRotateNorth;
        private Galmevo.EVLibrary.EVOpenGLControl glControl;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraBars.BarStaticItem mnuStatusMouseCoords;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraBars.BarButtonItem mnuPopupCloseTool;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraBars.BarEditItem barShowCollarsOnly;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.XtraBars.BarButtonItem mnuMainSelect;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuMainNullTool;
        private DevExpress.XtraBars.BarButtonItem mnuMainCopyViewSetting;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuTextBigger;
        private DevExpress.XtraBars.BarButtonItem mnuTextSmaller;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarEditItem mnuAtDepth;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraTab.XtraTabControl tabControlOptions;
        private DevExpress.XtraTab.XtraTabPage TSHoleType;
        private DevExpress.XtraTab.XtraTabPage TSToeBurden;
        private DevExpress.XtraEditors.ListBoxControl listBoxSelection;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.SpinEdit spinToeBurdenMax;
        private DevExpress.XtraEditors.SpinEdit spinToeBurdenMin;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraTab.XtraTabPage TSPowderFactor;
        private DevExpress.XtraEditors.LabelControl labelUnitStr4;
        private DevExpress.XtraEditors.LabelControl labelUnitStr3;
        private DevExpress.XtraEditors.SpinEdit spinPowderFactorMax;
        private DevExpress.XtraEditors.SpinEdit spinPowderFactorMin;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
    }
}
