namespace Galmevo.SPCommon {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraPrinting;

	partial class frmProfileToolWorkbox {
		private System.ComponentModel.IContainer components;

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProfileToolWorkbox));
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
			this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.mnuPrint = new DevExpress.XtraBars.BarButtonItem();
			this.mnuCopy = new DevExpress.XtraBars.BarButtonItem();
			this.mnuSelectTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomPan = new DevExpress.XtraBars.BarButtonItem();
			this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoom3DRotate = new DevExpress.XtraBars.BarButtonItem();
			this.mnuMeasure = new DevExpress.XtraBars.BarButtonItem();
			this.mnuGrid = new DevExpress.XtraBars.BarCheckItem();
			this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
			this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.mnuNullTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
			this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.btnSliceFromFace = new DevExpress.XtraEditors.SimpleButton();
			this.labelNonDesignWarning = new DevExpress.XtraEditors.LabelControl();
			this.labelProfilePointsWarning = new DevExpress.XtraEditors.LabelControl();
			this.labelHoleTypeWarning = new DevExpress.XtraEditors.LabelControl();
			this.btnMoveAngleLeftLarge = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveAngleRightLarge = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveHoleRightLarge = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveHoleLeftLarge = new DevExpress.XtraEditors.SimpleButton();
			this.btnEditLoading = new DevExpress.XtraEditors.SimpleButton();
			this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
			this.checkAuto = new DevExpress.XtraEditors.CheckEdit();
			this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
			this.checkHoleDevData = new DevExpress.XtraEditors.CheckEdit();
			this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveAngleRight = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveHoleRight = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveHoleLeft = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveAngleLeft = new DevExpress.XtraEditors.SimpleButton();
			this.btnSetSliceDir = new DevExpress.XtraEditors.SimpleButton();
			this.spinSliceDir = new DevExpress.XtraEditors.SpinEdit();
			this.groupAdjust = new DevExpress.XtraEditors.GroupControl();
			this.radioAdjustments = new DevExpress.XtraEditors.RadioGroup();
			this.btnSettings = new DevExpress.XtraEditors.SimpleButton();
			this.labelMoveDelta = new DevExpress.XtraEditors.LabelControl();
			this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.btnNext = new DevExpress.XtraEditors.SimpleButton();
			this.btnPrev = new DevExpress.XtraEditors.SimpleButton();
			this.comboHoleIDs = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.tabViews = new DevExpress.XtraTab.XtraTabControl();
			this.TSData = new DevExpress.XtraTab.XtraTabPage();
			this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
			this.labelArea = new DevExpress.XtraEditors.LabelControl();
			this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
			this.labelMaxDepth = new DevExpress.XtraEditors.LabelControl();
			this.labelMaxBurden = new DevExpress.XtraEditors.LabelControl();
			this.labelMinDepth = new DevExpress.XtraEditors.LabelControl();
			this.labelMinBurden = new DevExpress.XtraEditors.LabelControl();
			this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
			this.labelMaxTolBurden = new DevExpress.XtraEditors.LabelControl();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.labelMinTolBurden = new DevExpress.XtraEditors.LabelControl();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.labelDesignBurden = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.labelSliceDirection = new DevExpress.XtraEditors.LabelControl();
			this.labelBenchHeight = new DevExpress.XtraEditors.LabelControl();
			this.labelDrillDepth = new DevExpress.XtraEditors.LabelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.TSTable = new DevExpress.XtraTab.XtraTabPage();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnDist = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnPerp = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnAbs = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3D = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnLoading = new DevExpress.XtraGrid.Columns.GridColumn();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.labelDrillAngle = new DevExpress.XtraEditors.LabelControl();
			this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
			this.labelAverageBurden = new DevExpress.XtraEditors.LabelControl();
			this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
			this.labelRowOffset = new DevExpress.XtraEditors.LabelControl();
			this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
			this.labelDistanceAlongRow = new DevExpress.XtraEditors.LabelControl();
			this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.labelElevation = new DevExpress.XtraEditors.LabelControl();
			this.labelNorthing = new DevExpress.XtraEditors.LabelControl();
			this.labelEasting = new DevExpress.XtraEditors.LabelControl();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
			this.TSViews = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.TSProfileViewOptions = new DevExpress.XtraTab.XtraTabPage();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.checkChargeTrack = new DevExpress.XtraEditors.CheckEdit();
			this.checkStepDownBurden = new DevExpress.XtraEditors.CheckEdit();
			this.checkColouredBurden = new DevExpress.XtraEditors.CheckEdit();
			this.checkHorizontalProfile = new DevExpress.XtraEditors.CheckEdit();
			this.checkProfileLimits = new DevExpress.XtraEditors.CheckEdit();
			this.checkBurdenDistance = new DevExpress.XtraEditors.CheckEdit();
			this.checkBurdenMarker = new DevExpress.XtraEditors.CheckEdit();
			this.checkFaceTriangles = new DevExpress.XtraEditors.CheckEdit();
			this.checkFixedDesignProfile = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditDesignProfile = new DevExpress.XtraEditors.CheckEdit();
			this.checkMinMaxBurden = new DevExpress.XtraEditors.CheckEdit();
			this.checkStemmingLevel = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditDevProfile = new DevExpress.XtraEditors.CheckEdit();
			this.checkFixedDevProfile = new DevExpress.XtraEditors.CheckEdit();
			this.checkGradeLevel = new DevExpress.XtraEditors.CheckEdit();
			this.spinAtDepth = new DevExpress.XtraEditors.SpinEdit();
			this.TSFaceViewOptions = new DevExpress.XtraTab.XtraTabPage();
			this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
			this.checkChargeTrack2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkStepDownBurden2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkColouredBurden2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkHorizontalProfile2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkProfileLimits2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkBurdenDistance2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkBurdenMarker2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkFaceTriangles2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkFixedDesignProfile2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditDesignProfile2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkMinMaxBurden2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkStemmingLevel2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditDevProfile2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkFixedDevProfile2 = new DevExpress.XtraEditors.CheckEdit();
			this.checkGradeLevel2 = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.spinAtDepth2 = new DevExpress.XtraEditors.SpinEdit();
			this.TSHorizontalSliceViewOptions = new DevExpress.XtraTab.XtraTabPage();
			this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
			this.checkChargeTrack3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkStepDownBurden3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkColouredBurden3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkHorizontalProfile3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkProfileLimits3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkBurdenDistance3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkBurdenMarker3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkFaceTriangles3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkFixedDesignProfile3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditDesignProfile3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkMinMaxBurden3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkStemmingLevel3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditDevProfile3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkFixedDevProfile3 = new DevExpress.XtraEditors.CheckEdit();
			this.checkGradeLevel3 = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
			this.spinAtDepth3 = new DevExpress.XtraEditors.SpinEdit();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.radioBlastholeView = new DevExpress.XtraEditors.RadioGroup();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.loadingChart1 = new Galmevo.CommonDesign.Controls.LoadingChart(this.components);
			this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
			this.splitContainerControl1.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
			this.splitContainerControl1.Panel2.SuspendLayout();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkAuto.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHoleDevData.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSliceDir.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupAdjust)).BeginInit();
			this.groupAdjust.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioAdjustments.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboHoleIDs.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabViews)).BeginInit();
			this.tabViews.SuspendLayout();
			this.TSData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			this.TSTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			this.TSViews.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.TSProfileViewOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkChargeTrack.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStepDownBurden.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkColouredBurden.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHorizontalProfile.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileLimits.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenDistance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenMarker.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFaceTriangles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDesignProfile.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDesignProfile.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkMinMaxBurden.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStemmingLevel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDevProfile.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDevProfile.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkGradeLevel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth.Properties)).BeginInit();
			this.TSFaceViewOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
			this.groupControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkChargeTrack2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStepDownBurden2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkColouredBurden2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHorizontalProfile2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileLimits2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenDistance2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenMarker2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFaceTriangles2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDesignProfile2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDesignProfile2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkMinMaxBurden2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStemmingLevel2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDevProfile2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDevProfile2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkGradeLevel2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth2.Properties)).BeginInit();
			this.TSHorizontalSliceViewOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
			this.groupControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkChargeTrack3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStepDownBurden3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkColouredBurden3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHorizontalProfile3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileLimits3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenDistance3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenMarker3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFaceTriangles3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDesignProfile3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDesignProfile3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkMinMaxBurden3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStemmingLevel3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDevProfile3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDevProfile3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkGradeLevel3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioBlastholeView.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainerControl1
			// 
			resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
			this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl1.Name = "splitContainerControl1";
			// 
			// splitContainerControl1.Panel1
			// 
			this.splitContainerControl1.Panel1.Controls.Add(this.panelControl2);
			this.splitContainerControl1.Panel1.Controls.Add(this.panelControl1);
			resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
			// 
			// splitContainerControl1.Panel2
			// 
			this.splitContainerControl1.Panel2.Controls.Add(this.loadingChart1);
			resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
			this.splitContainerControl1.SplitterPosition = 206;
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.glControl);
			this.panelControl2.Controls.Add(this.standaloneBarDockControl1);
			resources.ApplyResources(this.panelControl2, "panelControl2");
			this.panelControl2.Name = "panelControl2";
			// 
			// glControl
			// 
			this.glControl.AllowTabSelected = false;
			this.glControl.BackColor = Color.White;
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
			// standaloneBarDockControl1
			// 
			resources.ApplyResources(this.standaloneBarDockControl1, "standaloneBarDockControl1");
			this.standaloneBarDockControl1.CausesValidation = false;
			this.standaloneBarDockControl1.Manager = this.barManager1;
			this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
			this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1")))});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
			this.barManager1.Form = this;
			this.barManager1.Images = this.imageCollection1;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuZoomAllTool,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuUndoZoomTool,
            this.mnuPrint,
            this.mnuCopy,
            this.mnuMeasure,
            this.mnuZoomPan,
            this.mnuNullTool,
            this.mnuViewPlanView,
            this.mnuTextBigger,
            this.mnuTextSmaller,
            this.mnuZoom3DRotate,
            this.mnuViewResetOrientation,
            this.mnuSelectTool,
            this.mnuGrid});
			this.barManager1.MaxItemId = 19;
			// 
			// popupMenuTools
			// 
			this.popupMenuTools.Manager = this.barManager1;
			this.popupMenuTools.Name = "popupMenuTools";
			// 
			// bar1
			// 
			this.bar1.BarName = "Custom 2";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.bar1.FloatLocation = new Point(68, 206);
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSelectTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomPan),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoom3DRotate),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasure, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuGrid),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.MultiLine = true;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
			resources.ApplyResources(this.bar1, "bar1");
			// 
			// mnuPrint
			// 
			resources.ApplyResources(this.mnuPrint, "mnuPrint");
			this.mnuPrint.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuPrint.Id = 4;
			this.mnuPrint.ImageOptions.DisabledImageIndex = 7;
			this.mnuPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrint.ImageOptions.ImageIndex")));
			this.mnuPrint.Name = "mnuPrint";
			// 
			// mnuCopy
			// 
			resources.ApplyResources(this.mnuCopy, "mnuCopy");
			this.mnuCopy.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuCopy.Id = 5;
			this.mnuCopy.ImageOptions.DisabledImageIndex = 27;
			this.mnuCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopy.ImageOptions.ImageIndex")));
			this.mnuCopy.Name = "mnuCopy";
			this.mnuCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopy_ItemClick);
			// 
			// mnuSelectTool
			// 
			resources.ApplyResources(this.mnuSelectTool, "mnuSelectTool");
			this.mnuSelectTool.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuSelectTool.GroupIndex = 2;
			this.mnuSelectTool.Id = 17;
			this.mnuSelectTool.ImageOptions.DisabledImageIndex = 25;
			this.mnuSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuSelectTool.ImageOptions.ImageIndex")));
			this.mnuSelectTool.Name = "mnuSelectTool";
			// 
			// mnuZoomAllTool
			// 
			resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
			this.mnuZoomAllTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomAllTool.Id = 0;
			this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 8;
			this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
			this.mnuZoomAllTool.Name = "mnuZoomAllTool";
			// 
			// mnuZoomInTool
			// 
			resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
			this.mnuZoomInTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomInTool.Id = 1;
			this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 9;
			this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
			this.mnuZoomInTool.Name = "mnuZoomInTool";
			// 
			// mnuZoomOutTool
			// 
			resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
			this.mnuZoomOutTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomOutTool.Id = 2;
			this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 11;
			this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
			this.mnuZoomOutTool.Name = "mnuZoomOutTool";
			// 
			// mnuZoomPan
			// 
			this.mnuZoomPan.AllowAllUp = true;
			resources.ApplyResources(this.mnuZoomPan, "mnuZoomPan");
			this.mnuZoomPan.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomPan.GroupIndex = 1;
			this.mnuZoomPan.Id = 8;
			this.mnuZoomPan.ImageOptions.DisabledImageIndex = 19;
			this.mnuZoomPan.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomPan.ImageOptions.ImageIndex")));
			this.mnuZoomPan.Name = "mnuZoomPan";
			// 
			// mnuUndoZoomTool
			// 
			resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
			this.mnuUndoZoomTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuUndoZoomTool.Id = 3;
			this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 10;
			this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
			this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
			// 
			// mnuZoom3DRotate
			// 
			this.mnuZoom3DRotate.AllowAllUp = true;
			resources.ApplyResources(this.mnuZoom3DRotate, "mnuZoom3DRotate");
			this.mnuZoom3DRotate.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoom3DRotate.GroupIndex = 1;
			this.mnuZoom3DRotate.Id = 15;
			this.mnuZoom3DRotate.ImageOptions.DisabledImageIndex = 23;
			this.mnuZoom3DRotate.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoom3DRotate.ImageOptions.ImageIndex")));
			this.mnuZoom3DRotate.Name = "mnuZoom3DRotate";
			// 
			// mnuMeasure
			// 
			resources.ApplyResources(this.mnuMeasure, "mnuMeasure");
			this.mnuMeasure.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuMeasure.GroupIndex = 2;
			this.mnuMeasure.Id = 6;
			this.mnuMeasure.ImageOptions.DisabledImageIndex = 15;
			this.mnuMeasure.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMeasure.ImageOptions.ImageIndex")));
			this.mnuMeasure.Name = "mnuMeasure";
			// 
			// mnuGrid
			// 
			resources.ApplyResources(this.mnuGrid, "mnuGrid");
			this.mnuGrid.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuGrid.Id = 18;
			this.mnuGrid.ImageOptions.DisabledImageIndex = 13;
			this.mnuGrid.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuGrid.ImageOptions.ImageIndex")));
			this.mnuGrid.Name = "mnuGrid";
			// 
			// mnuTextBigger
			// 
			resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
			this.mnuTextBigger.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuTextBigger.Id = 13;
			this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
			this.mnuTextBigger.Name = "mnuTextBigger";
			this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
			// 
			// mnuTextSmaller
			// 
			resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
			this.mnuTextSmaller.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuTextSmaller.Id = 14;
			this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
			this.mnuTextSmaller.Name = "mnuTextSmaller";
			this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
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
			this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Copy.png");
			this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Print.png");
			this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_ZoomArea.png");
			this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_ZoomIn.png");
			this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_ZoomLast.png");
			this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_ZoomOut.png");
			this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_Copy_disabled.png");
			this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_Print_disabled.png");
			this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_ZoomArea_disabled.png");
			this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_ZoomIn_disabled.png");
			this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_ZoomLast_disabled.png");
			this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_ZoomOut_disabled.png");
			this.imageCollection1.Images.SetKeyName(12, "OR2746_Icons_Grid.png");
			this.imageCollection1.Images.SetKeyName(13, "OR2746_Icons_Grid_disabled.png");
			this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_Measure.png");
			this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_Measure_disabled.png");
			this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_Undo.png");
			this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_Undo_disabled.png");
			this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Hand.png");
			this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_Hand_disabled.png");
			this.imageCollection1.Images.SetKeyName(20, "OR2746_Icons_Textbigger.png");
			this.imageCollection1.Images.SetKeyName(21, "OR2746_Icons_Textsmaller.png");
			this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_Rotate3D.png");
			this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_Rotate3D_disabled.png");
			this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_pointer.png");
			this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_pointer_disabled.png");
			this.imageCollection1.Images.SetKeyName(26, "OR2746_icons_Paste.png");
			this.imageCollection1.Images.SetKeyName(27, "OR2746_icons_Paste_disabled.png");
			// 
			// mnuNullTool
			// 
			resources.ApplyResources(this.mnuNullTool, "mnuNullTool");
			this.mnuNullTool.Id = 11;
			this.mnuNullTool.Name = "mnuNullTool";
			// 
			// mnuViewPlanView
			// 
			resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
			this.mnuViewPlanView.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuViewPlanView.Id = 12;
			this.mnuViewPlanView.Name = "mnuViewPlanView";
			// 
			// mnuViewResetOrientation
			// 
			resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
			this.mnuViewResetOrientation.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuViewResetOrientation.Id = 16;
			this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
			this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.btnSliceFromFace);
			this.panelControl1.Controls.Add(this.labelNonDesignWarning);
			this.panelControl1.Controls.Add(this.labelProfilePointsWarning);
			this.panelControl1.Controls.Add(this.labelHoleTypeWarning);
			this.panelControl1.Controls.Add(this.btnMoveAngleLeftLarge);
			this.panelControl1.Controls.Add(this.btnMoveAngleRightLarge);
			this.panelControl1.Controls.Add(this.btnMoveHoleRightLarge);
			this.panelControl1.Controls.Add(this.btnMoveHoleLeftLarge);
			this.panelControl1.Controls.Add(this.btnEditLoading);
			this.panelControl1.Controls.Add(this.btnDelete);
			this.panelControl1.Controls.Add(this.checkAuto);
			this.panelControl1.Controls.Add(this.btnCalculate);
			this.panelControl1.Controls.Add(this.checkHoleDevData);
			this.panelControl1.Controls.Add(this.btnPrint);
			this.panelControl1.Controls.Add(this.btnMoveAngleRight);
			this.panelControl1.Controls.Add(this.btnMoveHoleRight);
			this.panelControl1.Controls.Add(this.btnMoveHoleLeft);
			this.panelControl1.Controls.Add(this.btnMoveAngleLeft);
			this.panelControl1.Controls.Add(this.btnSetSliceDir);
			this.panelControl1.Controls.Add(this.spinSliceDir);
			this.panelControl1.Controls.Add(this.groupAdjust);
			this.panelControl1.Controls.Add(this.btnSettings);
			this.panelControl1.Controls.Add(this.labelMoveDelta);
			this.panelControl1.Controls.Add(this.btnMoveUp);
			this.panelControl1.Controls.Add(this.btnNext);
			this.panelControl1.Controls.Add(this.btnPrev);
			this.panelControl1.Controls.Add(this.comboHoleIDs);
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.tabViews);
			this.panelControl1.Controls.Add(this.btnOK);
			this.panelControl1.Controls.Add(this.btnCancel);
			this.panelControl1.Controls.Add(this.btnMoveDown);
			this.panelControl1.Controls.Add(this.labelControl7);
			this.panelControl1.Controls.Add(this.labelControl9);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// btnSliceFromFace
			// 
			resources.ApplyResources(this.btnSliceFromFace, "btnSliceFromFace");
			this.btnSliceFromFace.Name = "btnSliceFromFace";
			this.btnSliceFromFace.Click += new System.EventHandler(this.btnSliceFromFace_Click);
			// 
			// labelNonDesignWarning
			// 
			this.labelNonDesignWarning.Appearance.ForeColor = Color.Red;
			this.labelNonDesignWarning.Appearance.Options.UseForeColor = true;
			this.labelNonDesignWarning.Appearance.Options.UseTextOptions = true;
			this.labelNonDesignWarning.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.labelNonDesignWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources(this.labelNonDesignWarning, "labelNonDesignWarning");
			this.labelNonDesignWarning.Name = "labelNonDesignWarning";
			// 
			// labelProfilePointsWarning
			// 
			resources.ApplyResources(this.labelProfilePointsWarning, "labelProfilePointsWarning");
			this.labelProfilePointsWarning.Appearance.Font = ((Font)(resources.GetObject("labelProfilePointsWarning.Appearance.Font")));
			this.labelProfilePointsWarning.Appearance.ForeColor = Color.Red;
			this.labelProfilePointsWarning.Appearance.Options.UseFont = true;
			this.labelProfilePointsWarning.Appearance.Options.UseForeColor = true;
			this.labelProfilePointsWarning.Name = "labelProfilePointsWarning";
			// 
			// labelHoleTypeWarning
			// 
			resources.ApplyResources(this.labelHoleTypeWarning, "labelHoleTypeWarning");
			this.labelHoleTypeWarning.Appearance.Font = ((Font)(resources.GetObject("labelHoleTypeWarning.Appearance.Font")));
			this.labelHoleTypeWarning.Appearance.ForeColor = Color.Red;
			this.labelHoleTypeWarning.Appearance.Options.UseFont = true;
			this.labelHoleTypeWarning.Appearance.Options.UseForeColor = true;
			this.labelHoleTypeWarning.Name = "labelHoleTypeWarning";
			// 
			// btnMoveAngleLeftLarge
			// 
			resources.ApplyResources(this.btnMoveAngleLeftLarge, "btnMoveAngleLeftLarge");
			this.btnMoveAngleLeftLarge.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveAngleLeftLarge.ImageOptions.Image")));
			this.btnMoveAngleLeftLarge.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveAngleLeftLarge.Name = "btnMoveAngleLeftLarge";
			this.btnMoveAngleLeftLarge.Click += new System.EventHandler(this.btnMoveAngleLeftLarge_Click);
			// 
			// btnMoveAngleRightLarge
			// 
			resources.ApplyResources(this.btnMoveAngleRightLarge, "btnMoveAngleRightLarge");
			this.btnMoveAngleRightLarge.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveAngleRightLarge.ImageOptions.Image")));
			this.btnMoveAngleRightLarge.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveAngleRightLarge.Name = "btnMoveAngleRightLarge";
			this.btnMoveAngleRightLarge.Click += new System.EventHandler(this.btnMoveAngleRightLarge_Click);
			// 
			// btnMoveHoleRightLarge
			// 
			resources.ApplyResources(this.btnMoveHoleRightLarge, "btnMoveHoleRightLarge");
			this.btnMoveHoleRightLarge.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveHoleRightLarge.ImageOptions.Image")));
			this.btnMoveHoleRightLarge.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveHoleRightLarge.Name = "btnMoveHoleRightLarge";
			this.btnMoveHoleRightLarge.Click += new System.EventHandler(this.btnMoveHoleRightLarge_Click);
			// 
			// btnMoveHoleLeftLarge
			// 
			resources.ApplyResources(this.btnMoveHoleLeftLarge, "btnMoveHoleLeftLarge");
			this.btnMoveHoleLeftLarge.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveHoleLeftLarge.ImageOptions.Image")));
			this.btnMoveHoleLeftLarge.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveHoleLeftLarge.Name = "btnMoveHoleLeftLarge";
			this.btnMoveHoleLeftLarge.Click += new System.EventHandler(this.btnMoveHoleLeftLarge_Click);
			// 
			// btnEditLoading
			// 
			resources.ApplyResources(this.btnEditLoading, "btnEditLoading");
			this.btnEditLoading.Name = "btnEditLoading";
			this.btnEditLoading.Click += new System.EventHandler(this.btnEditLoading_Click);
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// checkAuto
			// 
			resources.ApplyResources(this.checkAuto, "checkAuto");
			this.checkAuto.MenuManager = this.barManager1;
			this.checkAuto.Name = "checkAuto";
			this.checkAuto.Properties.Caption = resources.GetString("checkAuto.Properties.Caption");
			// 
			// btnCalculate
			// 
			resources.ApplyResources(this.btnCalculate, "btnCalculate");
			this.btnCalculate.Name = "btnCalculate";
			this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
			// 
			// checkHoleDevData
			// 
			resources.ApplyResources(this.checkHoleDevData, "checkHoleDevData");
			this.checkHoleDevData.MenuManager = this.barManager1;
			this.checkHoleDevData.Name = "checkHoleDevData";
			this.checkHoleDevData.Properties.AutoWidth = true;
			this.checkHoleDevData.Properties.Caption = resources.GetString("checkHoleDevData.Properties.Caption");
			this.checkHoleDevData.CheckedChanged += new System.EventHandler(this.checkHoleDevData_CheckedChanged);
			// 
			// btnPrint
			// 
			resources.ApplyResources(this.btnPrint, "btnPrint");
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnMoveAngleRight
			// 
			resources.ApplyResources(this.btnMoveAngleRight, "btnMoveAngleRight");
			this.btnMoveAngleRight.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveAngleRight.ImageOptions.Image")));
			this.btnMoveAngleRight.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveAngleRight.Name = "btnMoveAngleRight";
			this.btnMoveAngleRight.Click += new System.EventHandler(this.btnMoveAngleRight_Click);
			// 
			// btnMoveHoleRight
			// 
			resources.ApplyResources(this.btnMoveHoleRight, "btnMoveHoleRight");
			this.btnMoveHoleRight.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveHoleRight.ImageOptions.Image")));
			this.btnMoveHoleRight.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveHoleRight.Name = "btnMoveHoleRight";
			this.btnMoveHoleRight.Click += new System.EventHandler(this.btnMoveHoleRight_Click);
			// 
			// btnMoveHoleLeft
			// 
			resources.ApplyResources(this.btnMoveHoleLeft, "btnMoveHoleLeft");
			this.btnMoveHoleLeft.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveHoleLeft.ImageOptions.Image")));
			this.btnMoveHoleLeft.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveHoleLeft.Name = "btnMoveHoleLeft";
			this.btnMoveHoleLeft.Click += new System.EventHandler(this.btnMoveHoleLeft_Click);
			// 
			// btnMoveAngleLeft
			// 
			resources.ApplyResources(this.btnMoveAngleLeft, "btnMoveAngleLeft");
			this.btnMoveAngleLeft.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveAngleLeft.ImageOptions.Image")));
			this.btnMoveAngleLeft.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveAngleLeft.Name = "btnMoveAngleLeft";
			this.btnMoveAngleLeft.Click += new System.EventHandler(this.btnMoveAngleLeft_Click);
			// 
			// btnSetSliceDir
			// 
			resources.ApplyResources(this.btnSetSliceDir, "btnSetSliceDir");
			this.btnSetSliceDir.Name = "btnSetSliceDir";
			this.btnSetSliceDir.Click += new System.EventHandler(this.btnSetSliceDir_Click);
			// 
			// spinSliceDir
			// 
			resources.ApplyResources(this.spinSliceDir, "spinSliceDir");
			this.spinSliceDir.MenuManager = this.barManager1;
			this.spinSliceDir.Name = "spinSliceDir";
			this.spinSliceDir.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinSliceDir.Properties.DisplayFormat.FormatString = "f2";
			this.spinSliceDir.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinSliceDir.Properties.EditFormat.FormatString = "f2";
			this.spinSliceDir.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinSliceDir.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			this.spinSliceDir.Properties.MaskSettings.Set("mask", "f2");
			this.spinSliceDir.Properties.MaxValue = new decimal(new int[] {
            360,
            0,
            0,
            0});
			// 
			// groupAdjust
			// 
			resources.ApplyResources(this.groupAdjust, "groupAdjust");
			this.groupAdjust.Controls.Add(this.radioAdjustments);
			this.groupAdjust.Name = "groupAdjust";
			// 
			// radioAdjustments
			// 
			resources.ApplyResources(this.radioAdjustments, "radioAdjustments");
			this.radioAdjustments.MenuManager = this.barManager1;
			this.radioAdjustments.Name = "radioAdjustments";
			this.radioAdjustments.Properties.Columns = 1;
			this.radioAdjustments.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("radioAdjustments.Properties.Items"))), resources.GetString("radioAdjustments.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("radioAdjustments.Properties.Items2"))), resources.GetString("radioAdjustments.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("radioAdjustments.Properties.Items4"))), resources.GetString("radioAdjustments.Properties.Items5")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("radioAdjustments.Properties.Items6"))), resources.GetString("radioAdjustments.Properties.Items7"))});
			this.radioAdjustments.SelectedIndexChanged += new System.EventHandler(this.radioAdjustments_SelectedIndexChanged);
			// 
			// btnSettings
			// 
			resources.ApplyResources(this.btnSettings, "btnSettings");
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// labelMoveDelta
			// 
			resources.ApplyResources(this.labelMoveDelta, "labelMoveDelta");
			this.labelMoveDelta.Appearance.ForeColor = Color.DarkRed;
			this.labelMoveDelta.Appearance.Options.UseForeColor = true;
			this.labelMoveDelta.Appearance.Options.UseTextOptions = true;
			this.labelMoveDelta.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.labelMoveDelta.Name = "labelMoveDelta";
			// 
			// btnMoveUp
			// 
			resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
			this.btnMoveUp.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveUp.ImageOptions.Image")));
			this.btnMoveUp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			// 
			// btnNext
			// 
			resources.ApplyResources(this.btnNext, "btnNext");
			this.btnNext.Name = "btnNext";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrev
			// 
			resources.ApplyResources(this.btnPrev, "btnPrev");
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// comboHoleIDs
			// 
			resources.ApplyResources(this.comboHoleIDs, "comboHoleIDs");
			this.comboHoleIDs.MenuManager = this.barManager1;
			this.comboHoleIDs.Name = "comboHoleIDs";
			this.comboHoleIDs.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboHoleIDs.Properties.Buttons"))))});
			this.comboHoleIDs.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.comboHoleIDs.SelectedIndexChanged += new System.EventHandler(this.comboHoleIDs_SelectedIndexChanged);
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// tabViews
			// 
			resources.ApplyResources(this.tabViews, "tabViews");
			this.tabViews.Name = "tabViews";
			this.tabViews.SelectedTabPage = this.TSData;
			this.tabViews.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TSData,
            this.TSTable,
            this.TSViews});
			// 
			// TSData
			// 
			this.TSData.Controls.Add(this.labelControl27);
			this.TSData.Controls.Add(this.labelArea);
			this.TSData.Controls.Add(this.labelControl28);
			this.TSData.Controls.Add(this.labelMaxDepth);
			this.TSData.Controls.Add(this.labelMaxBurden);
			this.TSData.Controls.Add(this.labelMinDepth);
			this.TSData.Controls.Add(this.labelMinBurden);
			this.TSData.Controls.Add(this.labelControl23);
			this.TSData.Controls.Add(this.labelControl24);
			this.TSData.Controls.Add(this.labelControl25);
			this.TSData.Controls.Add(this.labelControl26);
			this.TSData.Controls.Add(this.labelMaxTolBurden);
			this.TSData.Controls.Add(this.labelControl10);
			this.TSData.Controls.Add(this.labelMinTolBurden);
			this.TSData.Controls.Add(this.labelControl8);
			this.TSData.Controls.Add(this.labelDesignBurden);
			this.TSData.Controls.Add(this.labelControl6);
			this.TSData.Controls.Add(this.groupControl1);
			this.TSData.Name = "TSData";
			resources.ApplyResources(this.TSData, "TSData");
			// 
			// labelControl27
			// 
			resources.ApplyResources(this.labelControl27, "labelControl27");
			this.labelControl27.Name = "labelControl27";
			// 
			// labelArea
			// 
			this.labelArea.Appearance.ForeColor = Color.DarkRed;
			this.labelArea.Appearance.Options.UseForeColor = true;
			this.labelArea.Appearance.Options.UseTextOptions = true;
			this.labelArea.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelArea, "labelArea");
			this.labelArea.Name = "labelArea";
			// 
			// labelControl28
			// 
			resources.ApplyResources(this.labelControl28, "labelControl28");
			this.labelControl28.Name = "labelControl28";
			// 
			// labelMaxDepth
			// 
			this.labelMaxDepth.Appearance.ForeColor = Color.DarkRed;
			this.labelMaxDepth.Appearance.Options.UseForeColor = true;
			this.labelMaxDepth.Appearance.Options.UseTextOptions = true;
			this.labelMaxDepth.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelMaxDepth, "labelMaxDepth");
			this.labelMaxDepth.Name = "labelMaxDepth";
			// 
			// labelMaxBurden
			// 
			this.labelMaxBurden.Appearance.ForeColor = Color.DarkRed;
			this.labelMaxBurden.Appearance.Options.UseForeColor = true;
			this.labelMaxBurden.Appearance.Options.UseTextOptions = true;
			this.labelMaxBurden.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelMaxBurden, "labelMaxBurden");
			this.labelMaxBurden.Name = "labelMaxBurden";
			// 
			// labelMinDepth
			// 
			this.labelMinDepth.Appearance.ForeColor = Color.DarkRed;
			this.labelMinDepth.Appearance.Options.UseForeColor = true;
			this.labelMinDepth.Appearance.Options.UseTextOptions = true;
			this.labelMinDepth.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelMinDepth, "labelMinDepth");
			this.labelMinDepth.Name = "labelMinDepth";
			// 
			// labelMinBurden
			// 
			this.labelMinBurden.Appearance.ForeColor = Color.DarkRed;
			this.labelMinBurden.Appearance.Options.UseForeColor = true;
			this.labelMinBurden.Appearance.Options.UseTextOptions = true;
			this.labelMinBurden.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelMinBurden, "labelMinBurden");
			this.labelMinBurden.Name = "labelMinBurden";
			// 
			// labelControl23
			// 
			resources.ApplyResources(this.labelControl23, "labelControl23");
			this.labelControl23.Name = "labelControl23";
			// 
			// labelControl24
			// 
			resources.ApplyResources(this.labelControl24, "labelControl24");
			this.labelControl24.Name = "labelControl24";
			// 
			// labelControl25
			// 
			resources.ApplyResources(this.labelControl25, "labelControl25");
			this.labelControl25.Name = "labelControl25";
			// 
			// labelControl26
			// 
			resources.ApplyResources(this.labelControl26, "labelControl26");
			this.labelControl26.Name = "labelControl26";
			// 
			// labelMaxTolBurden
			// 
			this.labelMaxTolBurden.Appearance.ForeColor = Color.Navy;
			this.labelMaxTolBurden.Appearance.Options.UseForeColor = true;
			this.labelMaxTolBurden.Appearance.Options.UseTextOptions = true;
			this.labelMaxTolBurden.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelMaxTolBurden, "labelMaxTolBurden");
			this.labelMaxTolBurden.Name = "labelMaxTolBurden";
			// 
			// labelControl10
			// 
			resources.ApplyResources(this.labelControl10, "labelControl10");
			this.labelControl10.Name = "labelControl10";
			// 
			// labelMinTolBurden
			// 
			this.labelMinTolBurden.Appearance.ForeColor = Color.DarkRed;
			this.labelMinTolBurden.Appearance.Options.UseForeColor = true;
			this.labelMinTolBurden.Appearance.Options.UseTextOptions = true;
			this.labelMinTolBurden.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelMinTolBurden, "labelMinTolBurden");
			this.labelMinTolBurden.Name = "labelMinTolBurden";
			// 
			// labelControl8
			// 
			resources.ApplyResources(this.labelControl8, "labelControl8");
			this.labelControl8.Name = "labelControl8";
			// 
			// labelDesignBurden
			// 
			this.labelDesignBurden.Appearance.ForeColor = Color.Black;
			this.labelDesignBurden.Appearance.Options.UseForeColor = true;
			this.labelDesignBurden.Appearance.Options.UseTextOptions = true;
			this.labelDesignBurden.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelDesignBurden, "labelDesignBurden");
			this.labelDesignBurden.Name = "labelDesignBurden";
			// 
			// labelControl6
			// 
			resources.ApplyResources(this.labelControl6, "labelControl6");
			this.labelControl6.Name = "labelControl6";
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.labelSliceDirection);
			this.groupControl1.Controls.Add(this.labelBenchHeight);
			this.groupControl1.Controls.Add(this.labelDrillDepth);
			this.groupControl1.Controls.Add(this.labelControl4);
			this.groupControl1.Controls.Add(this.labelControl3);
			this.groupControl1.Controls.Add(this.labelControl2);
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Name = "groupControl1";
			// 
			// labelSliceDirection
			// 
			this.labelSliceDirection.Appearance.ForeColor = Color.DarkRed;
			this.labelSliceDirection.Appearance.Options.UseForeColor = true;
			this.labelSliceDirection.Appearance.Options.UseTextOptions = true;
			this.labelSliceDirection.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelSliceDirection, "labelSliceDirection");
			this.labelSliceDirection.Name = "labelSliceDirection";
			// 
			// labelBenchHeight
			// 
			this.labelBenchHeight.Appearance.ForeColor = Color.DarkRed;
			this.labelBenchHeight.Appearance.Options.UseForeColor = true;
			this.labelBenchHeight.Appearance.Options.UseTextOptions = true;
			this.labelBenchHeight.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelBenchHeight, "labelBenchHeight");
			this.labelBenchHeight.Name = "labelBenchHeight";
			// 
			// labelDrillDepth
			// 
			this.labelDrillDepth.Appearance.ForeColor = Color.DarkRed;
			this.labelDrillDepth.Appearance.Options.UseForeColor = true;
			this.labelDrillDepth.Appearance.Options.UseTextOptions = true;
			this.labelDrillDepth.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.labelDrillDepth, "labelDrillDepth");
			this.labelDrillDepth.Name = "labelDrillDepth";
			// 
			// labelControl4
			// 
			resources.ApplyResources(this.labelControl4, "labelControl4");
			this.labelControl4.Name = "labelControl4";
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// TSTable
			// 
			this.TSTable.Controls.Add(this.gridControl1);
			this.TSTable.Controls.Add(this.panelControl3);
			this.TSTable.Controls.Add(this.groupControl4);
			this.TSTable.Name = "TSTable";
			resources.ApplyResources(this.TSTable, "TSTable");
			// 
			// gridControl1
			// 
			resources.ApplyResources(this.gridControl1, "gridControl1");
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.MenuManager = this.barManager1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.ToolTipController = this.toolTipController1;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDist,
            this.gridColumnPerp,
            this.gridColumnAbs,
            this.gridColumn3D,
            this.gridColumnLoading});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsBehavior.ReadOnly = true;
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsCustomization.AllowColumnResizing = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridView1.OptionsSelection.EnableAppearanceHideSelection = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
			// 
			// gridColumnDist
			// 
			resources.ApplyResources(this.gridColumnDist, "gridColumnDist");
			this.gridColumnDist.DisplayFormat.FormatString = "f1";
			this.gridColumnDist.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumnDist.FieldName = "DistX";
			this.gridColumnDist.Name = "gridColumnDist";
			// 
			// gridColumnPerp
			// 
			resources.ApplyResources(this.gridColumnPerp, "gridColumnPerp");
			this.gridColumnPerp.DisplayFormat.FormatString = "f1";
			this.gridColumnPerp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumnPerp.FieldName = "BurdenX";
			this.gridColumnPerp.Name = "gridColumnPerp";
			// 
			// gridColumnAbs
			// 
			resources.ApplyResources(this.gridColumnAbs, "gridColumnAbs");
			this.gridColumnAbs.DisplayFormat.FormatString = "f1";
			this.gridColumnAbs.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumnAbs.FieldName = "VertMinDistX";
			this.gridColumnAbs.Name = "gridColumnAbs";
			// 
			// gridColumn3D
			// 
			resources.ApplyResources(this.gridColumn3D, "gridColumn3D");
			this.gridColumn3D.DisplayFormat.FormatString = "f1";
			this.gridColumn3D.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn3D.FieldName = "AbsVertMinDistX";
			this.gridColumn3D.Name = "gridColumn3D";
			// 
			// gridColumnLoading
			// 
			resources.ApplyResources(this.gridColumnLoading, "gridColumnLoading");
			this.gridColumnLoading.FieldName = "gridColumnLoading";
			this.gridColumnLoading.Name = "gridColumnLoading";
			this.gridColumnLoading.OptionsColumn.FixedWidth = true;
			this.gridColumnLoading.OptionsColumn.ShowCaption = false;
			this.gridColumnLoading.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
			// 
			// toolTipController1
			// 
			this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControl1;
			this.gridView2.Name = "gridView2";
			// 
			// panelControl3
			// 
			this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl3.Controls.Add(this.labelDrillAngle);
			this.panelControl3.Controls.Add(this.labelControl32);
			this.panelControl3.Controls.Add(this.labelAverageBurden);
			this.panelControl3.Controls.Add(this.labelControl30);
			this.panelControl3.Controls.Add(this.labelRowOffset);
			this.panelControl3.Controls.Add(this.labelControl22);
			this.panelControl3.Controls.Add(this.labelDistanceAlongRow);
			this.panelControl3.Controls.Add(this.labelControl20);
			resources.ApplyResources(this.panelControl3, "panelControl3");
			this.panelControl3.Name = "panelControl3";
			// 
			// labelDrillAngle
			// 
			this.labelDrillAngle.Appearance.ForeColor = Color.DarkRed;
			this.labelDrillAngle.Appearance.Options.UseForeColor = true;
			this.labelDrillAngle.Appearance.Options.UseTextOptions = true;
			this.labelDrillAngle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelDrillAngle, "labelDrillAngle");
			this.labelDrillAngle.Name = "labelDrillAngle";
			// 
			// labelControl32
			// 
			resources.ApplyResources(this.labelControl32, "labelControl32");
			this.labelControl32.Name = "labelControl32";
			// 
			// labelAverageBurden
			// 
			this.labelAverageBurden.Appearance.ForeColor = Color.DarkRed;
			this.labelAverageBurden.Appearance.Options.UseForeColor = true;
			this.labelAverageBurden.Appearance.Options.UseTextOptions = true;
			this.labelAverageBurden.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelAverageBurden, "labelAverageBurden");
			this.labelAverageBurden.Name = "labelAverageBurden";
			// 
			// labelControl30
			// 
			resources.ApplyResources(this.labelControl30, "labelControl30");
			this.labelControl30.Name = "labelControl30";
			// 
			// labelRowOffset
			// 
			this.labelRowOffset.Appearance.ForeColor = Color.DarkRed;
			this.labelRowOffset.Appearance.Options.UseForeColor = true;
			this.labelRowOffset.Appearance.Options.UseTextOptions = true;
			this.labelRowOffset.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelRowOffset, "labelRowOffset");
			this.labelRowOffset.Name = "labelRowOffset";
			// 
			// labelControl22
			// 
			resources.ApplyResources(this.labelControl22, "labelControl22");
			this.labelControl22.Name = "labelControl22";
			// 
			// labelDistanceAlongRow
			// 
			this.labelDistanceAlongRow.Appearance.ForeColor = Color.DarkRed;
			this.labelDistanceAlongRow.Appearance.Options.UseForeColor = true;
			this.labelDistanceAlongRow.Appearance.Options.UseTextOptions = true;
			this.labelDistanceAlongRow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelDistanceAlongRow, "labelDistanceAlongRow");
			this.labelDistanceAlongRow.Name = "labelDistanceAlongRow";
			// 
			// labelControl20
			// 
			resources.ApplyResources(this.labelControl20, "labelControl20");
			this.labelControl20.Name = "labelControl20";
			// 
			// groupControl4
			// 
			this.groupControl4.Controls.Add(this.labelElevation);
			this.groupControl4.Controls.Add(this.labelNorthing);
			this.groupControl4.Controls.Add(this.labelEasting);
			this.groupControl4.Controls.Add(this.labelControl11);
			this.groupControl4.Controls.Add(this.labelControl13);
			this.groupControl4.Controls.Add(this.labelControl15);
			resources.ApplyResources(this.groupControl4, "groupControl4");
			this.groupControl4.Name = "groupControl4";
			// 
			// labelElevation
			// 
			this.labelElevation.Appearance.ForeColor = Color.DarkRed;
			this.labelElevation.Appearance.Options.UseForeColor = true;
			this.labelElevation.Appearance.Options.UseTextOptions = true;
			this.labelElevation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelElevation, "labelElevation");
			this.labelElevation.Name = "labelElevation";
			// 
			// labelNorthing
			// 
			this.labelNorthing.Appearance.ForeColor = Color.DarkRed;
			this.labelNorthing.Appearance.Options.UseForeColor = true;
			this.labelNorthing.Appearance.Options.UseTextOptions = true;
			this.labelNorthing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelNorthing, "labelNorthing");
			this.labelNorthing.Name = "labelNorthing";
			// 
			// labelEasting
			// 
			this.labelEasting.Appearance.ForeColor = Color.DarkRed;
			this.labelEasting.Appearance.Options.UseForeColor = true;
			this.labelEasting.Appearance.Options.UseTextOptions = true;
			this.labelEasting.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelEasting, "labelEasting");
			this.labelEasting.Name = "labelEasting";
			// 
			// labelControl11
			// 
			resources.ApplyResources(this.labelControl11, "labelControl11");
			this.labelControl11.Name = "labelControl11";
			// 
			// labelControl13
			// 
			resources.ApplyResources(this.labelControl13, "labelControl13");
			this.labelControl13.Name = "labelControl13";
			// 
			// labelControl15
			// 
			resources.ApplyResources(this.labelControl15, "labelControl15");
			this.labelControl15.Name = "labelControl15";
			// 
			// TSViews
			// 
			this.TSViews.Controls.Add(this.xtraTabControl1);
			this.TSViews.Controls.Add(this.groupControl2);
			this.TSViews.Name = "TSViews";
			resources.ApplyResources(this.TSViews, "TSViews");
			// 
			// xtraTabControl1
			// 
			resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.TSProfileViewOptions;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TSProfileViewOptions,
            this.TSFaceViewOptions,
            this.TSHorizontalSliceViewOptions});
			// 
			// TSProfileViewOptions
			// 
			this.TSProfileViewOptions.Controls.Add(this.labelControl5);
			this.TSProfileViewOptions.Controls.Add(this.groupControl3);
			this.TSProfileViewOptions.Controls.Add(this.spinAtDepth);
			this.TSProfileViewOptions.Name = "TSProfileViewOptions";
			resources.ApplyResources(this.TSProfileViewOptions, "TSProfileViewOptions");
			// 
			// labelControl5
			// 
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.checkChargeTrack);
			this.groupControl3.Controls.Add(this.checkStepDownBurden);
			this.groupControl3.Controls.Add(this.checkColouredBurden);
			this.groupControl3.Controls.Add(this.checkHorizontalProfile);
			this.groupControl3.Controls.Add(this.checkProfileLimits);
			this.groupControl3.Controls.Add(this.checkBurdenDistance);
			this.groupControl3.Controls.Add(this.checkBurdenMarker);
			this.groupControl3.Controls.Add(this.checkFaceTriangles);
			this.groupControl3.Controls.Add(this.checkFixedDesignProfile);
			this.groupControl3.Controls.Add(this.checkEditDesignProfile);
			this.groupControl3.Controls.Add(this.checkMinMaxBurden);
			this.groupControl3.Controls.Add(this.checkStemmingLevel);
			this.groupControl3.Controls.Add(this.checkEditDevProfile);
			this.groupControl3.Controls.Add(this.checkFixedDevProfile);
			this.groupControl3.Controls.Add(this.checkGradeLevel);
			resources.ApplyResources(this.groupControl3, "groupControl3");
			this.groupControl3.Name = "groupControl3";
			// 
			// checkChargeTrack
			// 
			resources.ApplyResources(this.checkChargeTrack, "checkChargeTrack");
			this.checkChargeTrack.MenuManager = this.barManager1;
			this.checkChargeTrack.Name = "checkChargeTrack";
			this.checkChargeTrack.Properties.AutoWidth = true;
			this.checkChargeTrack.Properties.Caption = resources.GetString("checkChargeTrack.Properties.Caption");
			this.checkChargeTrack.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkStepDownBurden
			// 
			resources.ApplyResources(this.checkStepDownBurden, "checkStepDownBurden");
			this.checkStepDownBurden.MenuManager = this.barManager1;
			this.checkStepDownBurden.Name = "checkStepDownBurden";
			this.checkStepDownBurden.Properties.AutoWidth = true;
			this.checkStepDownBurden.Properties.Caption = resources.GetString("checkStepDownBurden.Properties.Caption");
			this.checkStepDownBurden.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkColouredBurden
			// 
			resources.ApplyResources(this.checkColouredBurden, "checkColouredBurden");
			this.checkColouredBurden.MenuManager = this.barManager1;
			this.checkColouredBurden.Name = "checkColouredBurden";
			this.checkColouredBurden.Properties.AutoWidth = true;
			this.checkColouredBurden.Properties.Caption = resources.GetString("checkColouredBurden.Properties.Caption");
			this.checkColouredBurden.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkHorizontalProfile
			// 
			resources.ApplyResources(this.checkHorizontalProfile, "checkHorizontalProfile");
			this.checkHorizontalProfile.MenuManager = this.barManager1;
			this.checkHorizontalProfile.Name = "checkHorizontalProfile";
			this.checkHorizontalProfile.Properties.AutoWidth = true;
			this.checkHorizontalProfile.Properties.Caption = resources.GetString("checkHorizontalProfile.Properties.Caption");
			this.checkHorizontalProfile.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkProfileLimits
			// 
			resources.ApplyResources(this.checkProfileLimits, "checkProfileLimits");
			this.checkProfileLimits.MenuManager = this.barManager1;
			this.checkProfileLimits.Name = "checkProfileLimits";
			this.checkProfileLimits.Properties.AutoWidth = true;
			this.checkProfileLimits.Properties.Caption = resources.GetString("checkProfileLimits.Properties.Caption");
			this.checkProfileLimits.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkBurdenDistance
			// 
			resources.ApplyResources(this.checkBurdenDistance, "checkBurdenDistance");
			this.checkBurdenDistance.MenuManager = this.barManager1;
			this.checkBurdenDistance.Name = "checkBurdenDistance";
			this.checkBurdenDistance.Properties.AutoWidth = true;
			this.checkBurdenDistance.Properties.Caption = resources.GetString("checkBurdenDistance.Properties.Caption");
			this.checkBurdenDistance.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkBurdenMarker
			// 
			resources.ApplyResources(this.checkBurdenMarker, "checkBurdenMarker");
			this.checkBurdenMarker.MenuManager = this.barManager1;
			this.checkBurdenMarker.Name = "checkBurdenMarker";
			this.checkBurdenMarker.Properties.AutoWidth = true;
			this.checkBurdenMarker.Properties.Caption = resources.GetString("checkBurdenMarker.Properties.Caption");
			this.checkBurdenMarker.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFaceTriangles
			// 
			resources.ApplyResources(this.checkFaceTriangles, "checkFaceTriangles");
			this.checkFaceTriangles.MenuManager = this.barManager1;
			this.checkFaceTriangles.Name = "checkFaceTriangles";
			this.checkFaceTriangles.Properties.AutoWidth = true;
			this.checkFaceTriangles.Properties.Caption = resources.GetString("checkFaceTriangles.Properties.Caption");
			this.checkFaceTriangles.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFixedDesignProfile
			// 
			resources.ApplyResources(this.checkFixedDesignProfile, "checkFixedDesignProfile");
			this.checkFixedDesignProfile.MenuManager = this.barManager1;
			this.checkFixedDesignProfile.Name = "checkFixedDesignProfile";
			this.checkFixedDesignProfile.Properties.AutoWidth = true;
			this.checkFixedDesignProfile.Properties.Caption = resources.GetString("checkFixedDesignProfile.Properties.Caption");
			this.checkFixedDesignProfile.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkEditDesignProfile
			// 
			resources.ApplyResources(this.checkEditDesignProfile, "checkEditDesignProfile");
			this.checkEditDesignProfile.MenuManager = this.barManager1;
			this.checkEditDesignProfile.Name = "checkEditDesignProfile";
			this.checkEditDesignProfile.Properties.AutoWidth = true;
			this.checkEditDesignProfile.Properties.Caption = resources.GetString("checkEditDesignProfile.Properties.Caption");
			this.checkEditDesignProfile.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkMinMaxBurden
			// 
			resources.ApplyResources(this.checkMinMaxBurden, "checkMinMaxBurden");
			this.checkMinMaxBurden.MenuManager = this.barManager1;
			this.checkMinMaxBurden.Name = "checkMinMaxBurden";
			this.checkMinMaxBurden.Properties.AutoWidth = true;
			this.checkMinMaxBurden.Properties.Caption = resources.GetString("checkMinMaxBurden.Properties.Caption");
			this.checkMinMaxBurden.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkStemmingLevel
			// 
			resources.ApplyResources(this.checkStemmingLevel, "checkStemmingLevel");
			this.checkStemmingLevel.MenuManager = this.barManager1;
			this.checkStemmingLevel.Name = "checkStemmingLevel";
			this.checkStemmingLevel.Properties.AutoWidth = true;
			this.checkStemmingLevel.Properties.Caption = resources.GetString("checkStemmingLevel.Properties.Caption");
			this.checkStemmingLevel.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkEditDevProfile
			// 
			resources.ApplyResources(this.checkEditDevProfile, "checkEditDevProfile");
			this.checkEditDevProfile.MenuManager = this.barManager1;
			this.checkEditDevProfile.Name = "checkEditDevProfile";
			this.checkEditDevProfile.Properties.AutoWidth = true;
			this.checkEditDevProfile.Properties.Caption = resources.GetString("checkEditDevProfile.Properties.Caption");
			this.checkEditDevProfile.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFixedDevProfile
			// 
			resources.ApplyResources(this.checkFixedDevProfile, "checkFixedDevProfile");
			this.checkFixedDevProfile.MenuManager = this.barManager1;
			this.checkFixedDevProfile.Name = "checkFixedDevProfile";
			this.checkFixedDevProfile.Properties.AutoWidth = true;
			this.checkFixedDevProfile.Properties.Caption = resources.GetString("checkFixedDevProfile.Properties.Caption");
			this.checkFixedDevProfile.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkGradeLevel
			// 
			resources.ApplyResources(this.checkGradeLevel, "checkGradeLevel");
			this.checkGradeLevel.MenuManager = this.barManager1;
			this.checkGradeLevel.Name = "checkGradeLevel";
			this.checkGradeLevel.Properties.AutoWidth = true;
			this.checkGradeLevel.Properties.Caption = resources.GetString("checkGradeLevel.Properties.Caption");
			this.checkGradeLevel.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// spinAtDepth
			// 
			resources.ApplyResources(this.spinAtDepth, "spinAtDepth");
			this.spinAtDepth.MenuManager = this.barManager1;
			this.spinAtDepth.Name = "spinAtDepth";
			this.spinAtDepth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinAtDepth.Properties.DisplayFormat.FormatString = "f1";
			this.spinAtDepth.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth.Properties.EditFormat.FormatString = "f1";
			this.spinAtDepth.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			this.spinAtDepth.Properties.Mask.EditMask = resources.GetString("spinAtDepth.Properties.Mask.EditMask");
			this.spinAtDepth.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.spinAtDepth.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinAtDepth.Tag = "DEPTH";
			this.spinAtDepth.EditValueChanged += new System.EventHandler(this.spinAtDepth_EditValueChanged);
			// 
			// TSFaceViewOptions
			// 
			this.TSFaceViewOptions.Controls.Add(this.groupControl5);
			this.TSFaceViewOptions.Controls.Add(this.labelControl12);
			this.TSFaceViewOptions.Controls.Add(this.spinAtDepth2);
			this.TSFaceViewOptions.Name = "TSFaceViewOptions";
			resources.ApplyResources(this.TSFaceViewOptions, "TSFaceViewOptions");
			// 
			// groupControl5
			// 
			this.groupControl5.Controls.Add(this.checkChargeTrack2);
			this.groupControl5.Controls.Add(this.checkStepDownBurden2);
			this.groupControl5.Controls.Add(this.checkColouredBurden2);
			this.groupControl5.Controls.Add(this.checkHorizontalProfile2);
			this.groupControl5.Controls.Add(this.checkProfileLimits2);
			this.groupControl5.Controls.Add(this.checkBurdenDistance2);
			this.groupControl5.Controls.Add(this.checkBurdenMarker2);
			this.groupControl5.Controls.Add(this.checkFaceTriangles2);
			this.groupControl5.Controls.Add(this.checkFixedDesignProfile2);
			this.groupControl5.Controls.Add(this.checkEditDesignProfile2);
			this.groupControl5.Controls.Add(this.checkMinMaxBurden2);
			this.groupControl5.Controls.Add(this.checkStemmingLevel2);
			this.groupControl5.Controls.Add(this.checkEditDevProfile2);
			this.groupControl5.Controls.Add(this.checkFixedDevProfile2);
			this.groupControl5.Controls.Add(this.checkGradeLevel2);
			resources.ApplyResources(this.groupControl5, "groupControl5");
			this.groupControl5.Name = "groupControl5";
			// 
			// checkChargeTrack2
			// 
			resources.ApplyResources(this.checkChargeTrack2, "checkChargeTrack2");
			this.checkChargeTrack2.MenuManager = this.barManager1;
			this.checkChargeTrack2.Name = "checkChargeTrack2";
			this.checkChargeTrack2.Properties.AutoWidth = true;
			this.checkChargeTrack2.Properties.Caption = resources.GetString("checkChargeTrack2.Properties.Caption");
			this.checkChargeTrack2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkStepDownBurden2
			// 
			resources.ApplyResources(this.checkStepDownBurden2, "checkStepDownBurden2");
			this.checkStepDownBurden2.MenuManager = this.barManager1;
			this.checkStepDownBurden2.Name = "checkStepDownBurden2";
			this.checkStepDownBurden2.Properties.AutoWidth = true;
			this.checkStepDownBurden2.Properties.Caption = resources.GetString("checkStepDownBurden2.Properties.Caption");
			this.checkStepDownBurden2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkColouredBurden2
			// 
			resources.ApplyResources(this.checkColouredBurden2, "checkColouredBurden2");
			this.checkColouredBurden2.MenuManager = this.barManager1;
			this.checkColouredBurden2.Name = "checkColouredBurden2";
			this.checkColouredBurden2.Properties.AutoWidth = true;
			this.checkColouredBurden2.Properties.Caption = resources.GetString("checkColouredBurden2.Properties.Caption");
			this.checkColouredBurden2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkHorizontalProfile2
			// 
			resources.ApplyResources(this.checkHorizontalProfile2, "checkHorizontalProfile2");
			this.checkHorizontalProfile2.MenuManager = this.barManager1;
			this.checkHorizontalProfile2.Name = "checkHorizontalProfile2";
			this.checkHorizontalProfile2.Properties.AutoWidth = true;
			this.checkHorizontalProfile2.Properties.Caption = resources.GetString("checkHorizontalProfile2.Properties.Caption");
			this.checkHorizontalProfile2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkProfileLimits2
			// 
			resources.ApplyResources(this.checkProfileLimits2, "checkProfileLimits2");
			this.checkProfileLimits2.MenuManager = this.barManager1;
			this.checkProfileLimits2.Name = "checkProfileLimits2";
			this.checkProfileLimits2.Properties.AutoWidth = true;
			this.checkProfileLimits2.Properties.Caption = resources.GetString("checkProfileLimits2.Properties.Caption");
			this.checkProfileLimits2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkBurdenDistance2
			// 
			resources.ApplyResources(this.checkBurdenDistance2, "checkBurdenDistance2");
			this.checkBurdenDistance2.MenuManager = this.barManager1;
			this.checkBurdenDistance2.Name = "checkBurdenDistance2";
			this.checkBurdenDistance2.Properties.AutoWidth = true;
			this.checkBurdenDistance2.Properties.Caption = resources.GetString("checkBurdenDistance2.Properties.Caption");
			this.checkBurdenDistance2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkBurdenMarker2
			// 
			resources.ApplyResources(this.checkBurdenMarker2, "checkBurdenMarker2");
			this.checkBurdenMarker2.MenuManager = this.barManager1;
			this.checkBurdenMarker2.Name = "checkBurdenMarker2";
			this.checkBurdenMarker2.Properties.AutoWidth = true;
			this.checkBurdenMarker2.Properties.Caption = resources.GetString("checkBurdenMarker2.Properties.Caption");
			this.checkBurdenMarker2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFaceTriangles2
			// 
			resources.ApplyResources(this.checkFaceTriangles2, "checkFaceTriangles2");
			this.checkFaceTriangles2.MenuManager = this.barManager1;
			this.checkFaceTriangles2.Name = "checkFaceTriangles2";
			this.checkFaceTriangles2.Properties.AutoWidth = true;
			this.checkFaceTriangles2.Properties.Caption = resources.GetString("checkFaceTriangles2.Properties.Caption");
			this.checkFaceTriangles2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFixedDesignProfile2
			// 
			resources.ApplyResources(this.checkFixedDesignProfile2, "checkFixedDesignProfile2");
			this.checkFixedDesignProfile2.MenuManager = this.barManager1;
			this.checkFixedDesignProfile2.Name = "checkFixedDesignProfile2";
			this.checkFixedDesignProfile2.Properties.AutoWidth = true;
			this.checkFixedDesignProfile2.Properties.Caption = resources.GetString("checkFixedDesignProfile2.Properties.Caption");
			this.checkFixedDesignProfile2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkEditDesignProfile2
			// 
			resources.ApplyResources(this.checkEditDesignProfile2, "checkEditDesignProfile2");
			this.checkEditDesignProfile2.MenuManager = this.barManager1;
			this.checkEditDesignProfile2.Name = "checkEditDesignProfile2";
			this.checkEditDesignProfile2.Properties.AutoWidth = true;
			this.checkEditDesignProfile2.Properties.Caption = resources.GetString("checkEditDesignProfile2.Properties.Caption");
			this.checkEditDesignProfile2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkMinMaxBurden2
			// 
			resources.ApplyResources(this.checkMinMaxBurden2, "checkMinMaxBurden2");
			this.checkMinMaxBurden2.MenuManager = this.barManager1;
			this.checkMinMaxBurden2.Name = "checkMinMaxBurden2";
			this.checkMinMaxBurden2.Properties.AutoWidth = true;
			this.checkMinMaxBurden2.Properties.Caption = resources.GetString("checkMinMaxBurden2.Properties.Caption");
			this.checkMinMaxBurden2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkStemmingLevel2
			// 
			resources.ApplyResources(this.checkStemmingLevel2, "checkStemmingLevel2");
			this.checkStemmingLevel2.MenuManager = this.barManager1;
			this.checkStemmingLevel2.Name = "checkStemmingLevel2";
			this.checkStemmingLevel2.Properties.AutoWidth = true;
			this.checkStemmingLevel2.Properties.Caption = resources.GetString("checkStemmingLevel2.Properties.Caption");
			this.checkStemmingLevel2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkEditDevProfile2
			// 
			resources.ApplyResources(this.checkEditDevProfile2, "checkEditDevProfile2");
			this.checkEditDevProfile2.MenuManager = this.barManager1;
			this.checkEditDevProfile2.Name = "checkEditDevProfile2";
			this.checkEditDevProfile2.Properties.AutoWidth = true;
			this.checkEditDevProfile2.Properties.Caption = resources.GetString("checkEditDevProfile2.Properties.Caption");
			this.checkEditDevProfile2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFixedDevProfile2
			// 
			resources.ApplyResources(this.checkFixedDevProfile2, "checkFixedDevProfile2");
			this.checkFixedDevProfile2.MenuManager = this.barManager1;
			this.checkFixedDevProfile2.Name = "checkFixedDevProfile2";
			this.checkFixedDevProfile2.Properties.AutoWidth = true;
			this.checkFixedDevProfile2.Properties.Caption = resources.GetString("checkFixedDevProfile2.Properties.Caption");
			this.checkFixedDevProfile2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkGradeLevel2
			// 
			resources.ApplyResources(this.checkGradeLevel2, "checkGradeLevel2");
			this.checkGradeLevel2.MenuManager = this.barManager1;
			this.checkGradeLevel2.Name = "checkGradeLevel2";
			this.checkGradeLevel2.Properties.AutoWidth = true;
			this.checkGradeLevel2.Properties.Caption = resources.GetString("checkGradeLevel2.Properties.Caption");
			this.checkGradeLevel2.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// labelControl12
			// 
			resources.ApplyResources(this.labelControl12, "labelControl12");
			this.labelControl12.Name = "labelControl12";
			// 
			// spinAtDepth2
			// 
			resources.ApplyResources(this.spinAtDepth2, "spinAtDepth2");
			this.spinAtDepth2.MenuManager = this.barManager1;
			this.spinAtDepth2.Name = "spinAtDepth2";
			this.spinAtDepth2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinAtDepth2.Properties.DisplayFormat.FormatString = "f1";
			this.spinAtDepth2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth2.Properties.EditFormat.FormatString = "f1";
			this.spinAtDepth2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth2.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			this.spinAtDepth2.Properties.MaskSettings.Set("mask", "f1");
			this.spinAtDepth2.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.spinAtDepth2.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinAtDepth2.Tag = "DEPTH";
			this.spinAtDepth2.EditValueChanged += new System.EventHandler(this.spinAtDepth_EditValueChanged);
			// 
			// TSHorizontalSliceViewOptions
			// 
			this.TSHorizontalSliceViewOptions.Controls.Add(this.groupControl6);
			this.TSHorizontalSliceViewOptions.Controls.Add(this.labelControl14);
			this.TSHorizontalSliceViewOptions.Controls.Add(this.spinAtDepth3);
			this.TSHorizontalSliceViewOptions.Name = "TSHorizontalSliceViewOptions";
			resources.ApplyResources(this.TSHorizontalSliceViewOptions, "TSHorizontalSliceViewOptions");
			// 
			// groupControl6
			// 
			this.groupControl6.Controls.Add(this.checkChargeTrack3);
			this.groupControl6.Controls.Add(this.checkStepDownBurden3);
			this.groupControl6.Controls.Add(this.checkColouredBurden3);
			this.groupControl6.Controls.Add(this.checkHorizontalProfile3);
			this.groupControl6.Controls.Add(this.checkProfileLimits3);
			this.groupControl6.Controls.Add(this.checkBurdenDistance3);
			this.groupControl6.Controls.Add(this.checkBurdenMarker3);
			this.groupControl6.Controls.Add(this.checkFaceTriangles3);
			this.groupControl6.Controls.Add(this.checkFixedDesignProfile3);
			this.groupControl6.Controls.Add(this.checkEditDesignProfile3);
			this.groupControl6.Controls.Add(this.checkMinMaxBurden3);
			this.groupControl6.Controls.Add(this.checkStemmingLevel3);
			this.groupControl6.Controls.Add(this.checkEditDevProfile3);
			this.groupControl6.Controls.Add(this.checkFixedDevProfile3);
			this.groupControl6.Controls.Add(this.checkGradeLevel3);
			resources.ApplyResources(this.groupControl6, "groupControl6");
			this.groupControl6.Name = "groupControl6";
			// 
			// checkChargeTrack3
			// 
			resources.ApplyResources(this.checkChargeTrack3, "checkChargeTrack3");
			this.checkChargeTrack3.MenuManager = this.barManager1;
			this.checkChargeTrack3.Name = "checkChargeTrack3";
			this.checkChargeTrack3.Properties.AutoWidth = true;
			this.checkChargeTrack3.Properties.Caption = resources.GetString("checkChargeTrack3.Properties.Caption");
			this.checkChargeTrack3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkStepDownBurden3
			// 
			resources.ApplyResources(this.checkStepDownBurden3, "checkStepDownBurden3");
			this.checkStepDownBurden3.MenuManager = this.barManager1;
			this.checkStepDownBurden3.Name = "checkStepDownBurden3";
			this.checkStepDownBurden3.Properties.AutoWidth = true;
			this.checkStepDownBurden3.Properties.Caption = resources.GetString("checkStepDownBurden3.Properties.Caption");
			this.checkStepDownBurden3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkColouredBurden3
			// 
			resources.ApplyResources(this.checkColouredBurden3, "checkColouredBurden3");
			this.checkColouredBurden3.MenuManager = this.barManager1;
			this.checkColouredBurden3.Name = "checkColouredBurden3";
			this.checkColouredBurden3.Properties.AutoWidth = true;
			this.checkColouredBurden3.Properties.Caption = resources.GetString("checkColouredBurden3.Properties.Caption");
			this.checkColouredBurden3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkHorizontalProfile3
			// 
			resources.ApplyResources(this.checkHorizontalProfile3, "checkHorizontalProfile3");
			this.checkHorizontalProfile3.MenuManager = this.barManager1;
			this.checkHorizontalProfile3.Name = "checkHorizontalProfile3";
			this.checkHorizontalProfile3.Properties.AutoWidth = true;
			this.checkHorizontalProfile3.Properties.Caption = resources.GetString("checkHorizontalProfile3.Properties.Caption");
			this.checkHorizontalProfile3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkProfileLimits3
			// 
			resources.ApplyResources(this.checkProfileLimits3, "checkProfileLimits3");
			this.checkProfileLimits3.MenuManager = this.barManager1;
			this.checkProfileLimits3.Name = "checkProfileLimits3";
			this.checkProfileLimits3.Properties.AutoWidth = true;
			this.checkProfileLimits3.Properties.Caption = resources.GetString("checkProfileLimits3.Properties.Caption");
			this.checkProfileLimits3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkBurdenDistance3
			// 
			resources.ApplyResources(this.checkBurdenDistance3, "checkBurdenDistance3");
			this.checkBurdenDistance3.MenuManager = this.barManager1;
			this.checkBurdenDistance3.Name = "checkBurdenDistance3";
			this.checkBurdenDistance3.Properties.AutoWidth = true;
			this.checkBurdenDistance3.Properties.Caption = resources.GetString("checkBurdenDistance3.Properties.Caption");
			this.checkBurdenDistance3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkBurdenMarker3
			// 
			resources.ApplyResources(this.checkBurdenMarker3, "checkBurdenMarker3");
			this.checkBurdenMarker3.MenuManager = this.barManager1;
			this.checkBurdenMarker3.Name = "checkBurdenMarker3";
			this.checkBurdenMarker3.Properties.AutoWidth = true;
			this.checkBurdenMarker3.Properties.Caption = resources.GetString("checkBurdenMarker3.Properties.Caption");
			this.checkBurdenMarker3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFaceTriangles3
			// 
			resources.ApplyResources(this.checkFaceTriangles3, "checkFaceTriangles3");
			this.checkFaceTriangles3.MenuManager = this.barManager1;
			this.checkFaceTriangles3.Name = "checkFaceTriangles3";
			this.checkFaceTriangles3.Properties.AutoWidth = true;
			this.checkFaceTriangles3.Properties.Caption = resources.GetString("checkFaceTriangles3.Properties.Caption");
			this.checkFaceTriangles3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFixedDesignProfile3
			// 
			resources.ApplyResources(this.checkFixedDesignProfile3, "checkFixedDesignProfile3");
			this.checkFixedDesignProfile3.MenuManager = this.barManager1;
			this.checkFixedDesignProfile3.Name = "checkFixedDesignProfile3";
			this.checkFixedDesignProfile3.Properties.AutoWidth = true;
			this.checkFixedDesignProfile3.Properties.Caption = resources.GetString("checkFixedDesignProfile3.Properties.Caption");
			this.checkFixedDesignProfile3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkEditDesignProfile3
			// 
			resources.ApplyResources(this.checkEditDesignProfile3, "checkEditDesignProfile3");
			this.checkEditDesignProfile3.MenuManager = this.barManager1;
			this.checkEditDesignProfile3.Name = "checkEditDesignProfile3";
			this.checkEditDesignProfile3.Properties.AutoWidth = true;
			this.checkEditDesignProfile3.Properties.Caption = resources.GetString("checkEditDesignProfile3.Properties.Caption");
			this.checkEditDesignProfile3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkMinMaxBurden3
			// 
			resources.ApplyResources(this.checkMinMaxBurden3, "checkMinMaxBurden3");
			this.checkMinMaxBurden3.MenuManager = this.barManager1;
			this.checkMinMaxBurden3.Name = "checkMinMaxBurden3";
			this.checkMinMaxBurden3.Properties.AutoWidth = true;
			this.checkMinMaxBurden3.Properties.Caption = resources.GetString("checkMinMaxBurden3.Properties.Caption");
			this.checkMinMaxBurden3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkStemmingLevel3
			// 
			resources.ApplyResources(this.checkStemmingLevel3, "checkStemmingLevel3");
			this.checkStemmingLevel3.MenuManager = this.barManager1;
			this.checkStemmingLevel3.Name = "checkStemmingLevel3";
			this.checkStemmingLevel3.Properties.AutoWidth = true;
			this.checkStemmingLevel3.Properties.Caption = resources.GetString("checkStemmingLevel3.Properties.Caption");
			this.checkStemmingLevel3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkEditDevProfile3
			// 
			resources.ApplyResources(this.checkEditDevProfile3, "checkEditDevProfile3");
			this.checkEditDevProfile3.MenuManager = this.barManager1;
			this.checkEditDevProfile3.Name = "checkEditDevProfile3";
			this.checkEditDevProfile3.Properties.AutoWidth = true;
			this.checkEditDevProfile3.Properties.Caption = resources.GetString("checkEditDevProfile3.Properties.Caption");
			this.checkEditDevProfile3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkFixedDevProfile3
			// 
			resources.ApplyResources(this.checkFixedDevProfile3, "checkFixedDevProfile3");
			this.checkFixedDevProfile3.MenuManager = this.barManager1;
			this.checkFixedDevProfile3.Name = "checkFixedDevProfile3";
			this.checkFixedDevProfile3.Properties.AutoWidth = true;
			this.checkFixedDevProfile3.Properties.Caption = resources.GetString("checkFixedDevProfile3.Properties.Caption");
			this.checkFixedDevProfile3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// checkGradeLevel3
			// 
			resources.ApplyResources(this.checkGradeLevel3, "checkGradeLevel3");
			this.checkGradeLevel3.MenuManager = this.barManager1;
			this.checkGradeLevel3.Name = "checkGradeLevel3";
			this.checkGradeLevel3.Properties.AutoWidth = true;
			this.checkGradeLevel3.Properties.Caption = resources.GetString("checkGradeLevel3.Properties.Caption");
			this.checkGradeLevel3.CheckedChanged += new System.EventHandler(this.checkbox_CheckedChanged);
			// 
			// labelControl14
			// 
			resources.ApplyResources(this.labelControl14, "labelControl14");
			this.labelControl14.Name = "labelControl14";
			// 
			// spinAtDepth3
			// 
			resources.ApplyResources(this.spinAtDepth3, "spinAtDepth3");
			this.spinAtDepth3.MenuManager = this.barManager1;
			this.spinAtDepth3.Name = "spinAtDepth3";
			this.spinAtDepth3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinAtDepth3.Properties.DisplayFormat.FormatString = "f1";
			this.spinAtDepth3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth3.Properties.EditFormat.FormatString = "f1";
			this.spinAtDepth3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth3.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			this.spinAtDepth3.Properties.MaskSettings.Set("mask", "f1");
			this.spinAtDepth3.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.spinAtDepth3.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinAtDepth3.Tag = "DEPTH";
			this.spinAtDepth3.EditValueChanged += new System.EventHandler(this.spinAtDepth_EditValueChanged);
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.radioBlastholeView);
			resources.ApplyResources(this.groupControl2, "groupControl2");
			this.groupControl2.Name = "groupControl2";
			// 
			// radioBlastholeView
			// 
			resources.ApplyResources(this.radioBlastholeView, "radioBlastholeView");
			this.radioBlastholeView.MenuManager = this.barManager1;
			this.radioBlastholeView.Name = "radioBlastholeView";
			this.radioBlastholeView.Properties.Columns = 1;
			this.radioBlastholeView.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("radioBlastholeView.Properties.Items"))), resources.GetString("radioBlastholeView.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("radioBlastholeView.Properties.Items2"))), resources.GetString("radioBlastholeView.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("radioBlastholeView.Properties.Items4"))), resources.GetString("radioBlastholeView.Properties.Items5"))});
			this.radioBlastholeView.SelectedIndexChanged += new System.EventHandler(this.radioBlastholeView_SelectedIndexChanged);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnMoveDown
			// 
			resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
			this.btnMoveDown.ImageOptions.Image = ((Image)(resources.GetObject("btnMoveDown.ImageOptions.Image")));
			this.btnMoveDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			// 
			// labelControl7
			// 
			resources.ApplyResources(this.labelControl7, "labelControl7");
			this.labelControl7.Appearance.Options.UseTextOptions = true;
			this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.labelControl7.Name = "labelControl7";
			// 
			// labelControl9
			// 
			resources.ApplyResources(this.labelControl9, "labelControl9");
			this.labelControl9.Appearance.Options.UseTextOptions = true;
			this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.labelControl9.Name = "labelControl9";
			// 
			// loadingChart1
			// 
			this.loadingChart1.ActualInitiators = null;
			this.loadingChart1.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
			resources.ApplyResources(this.loadingChart1, "loadingChart1");
			this.loadingChart1.DrawCollar = true;
			this.loadingChart1.DrawToe = true;
			this.loadingChart1.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart1.ExternalLength = 0D;
			this.loadingChart1.HoleID = null;
			this.loadingChart1.InterceptPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.Center;
			this.loadingChart1.ISDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.Center;
			this.loadingChart1.Loading = null;
			this.loadingChart1.Name = "loadingChart1";
			this.loadingChart1.Printing = false;
			this.loadingChart1.Reporting = false;
			this.loadingChart1.RLPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.Center;
			this.loadingChart1.SelectedHorizon = 0;
			this.loadingChart1.ShowActual = false;
			this.loadingChart1.ShowDiameter = true;
			this.loadingChart1.ShowExpl = true;
			this.loadingChart1.ShowGrade = true;
			this.loadingChart1.ShowHoleID = true;
			this.loadingChart1.ShowInferredValues = false;
			this.loadingChart1.ShowIS = true;
			this.loadingChart1.ShowPF = true;
			this.loadingChart1.ShowWater = true;
			this.loadingChart1.WaterAmt = 0D;
			this.loadingChart1.WetSides = 0D;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmProfileToolWorkbox
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.splitContainerControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProfileToolWorkbox";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProfileToolWorkbox_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmProfileToolWorkbox_FormClosed);
			this.Load += new System.EventHandler(this.frmProfileToolWorkbox_Load);
			this.Shown += new System.EventHandler(this.frmProfileToolWorkbox_Shown);
			this.VisibleChanged += new System.EventHandler(this.frmProfileToolWorkbox_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
			this.splitContainerControl1.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
			this.splitContainerControl1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.panelControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkAuto.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHoleDevData.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSliceDir.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupAdjust)).EndInit();
			this.groupAdjust.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioAdjustments.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboHoleIDs.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabViews)).EndInit();
			this.tabViews.ResumeLayout(false);
			this.TSData.ResumeLayout(false);
			this.TSData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			this.TSTable.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.panelControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			this.groupControl4.PerformLayout();
			this.TSViews.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.TSProfileViewOptions.ResumeLayout(false);
			this.TSProfileViewOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			this.groupControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkChargeTrack.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStepDownBurden.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkColouredBurden.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHorizontalProfile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileLimits.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenDistance.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenMarker.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFaceTriangles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDesignProfile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDesignProfile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkMinMaxBurden.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStemmingLevel.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDevProfile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDevProfile.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkGradeLevel.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth.Properties)).EndInit();
			this.TSFaceViewOptions.ResumeLayout(false);
			this.TSFaceViewOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
			this.groupControl5.ResumeLayout(false);
			this.groupControl5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkChargeTrack2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStepDownBurden2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkColouredBurden2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHorizontalProfile2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileLimits2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenDistance2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenMarker2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFaceTriangles2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDesignProfile2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDesignProfile2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkMinMaxBurden2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStemmingLevel2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDevProfile2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDevProfile2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkGradeLevel2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth2.Properties)).EndInit();
			this.TSHorizontalSliceViewOptions.ResumeLayout(false);
			this.TSHorizontalSliceViewOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
			this.groupControl6.ResumeLayout(false);
			this.groupControl6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkChargeTrack3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStepDownBurden3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkColouredBurden3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHorizontalProfile3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileLimits3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenDistance3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBurdenMarker3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFaceTriangles3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDesignProfile3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDesignProfile3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkMinMaxBurden3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkStemmingLevel3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDevProfile3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFixedDevProfile3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkGradeLevel3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioBlastholeView.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
