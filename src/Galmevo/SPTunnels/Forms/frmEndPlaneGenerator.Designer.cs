namespace Galmevo.SPTunnels.Forms
    {
    partial class frmEndPlaneGenerator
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
            if(disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEndPlaneGenerator));
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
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
            this.mnuViewGrid = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.mnuStatusModified = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();
            this.dockPanelProperties = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.ucEndPlaneControls1 = new Galmevo.SPTunnels.Forms.ucEndPlaneControls();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu();
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanelProperties.SuspendLayout();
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
            this.bar3});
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
            this.mnuStatusModified});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 19;
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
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
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewGrid)});
			resources.ApplyResources(this.bar1, "bar1");
			// 
			// mnuSelectTool
			// 
			resources.ApplyResources(this.mnuSelectTool, "mnuSelectTool");
			this.mnuSelectTool.Id = 0;
            this.mnuSelectTool.ImageIndex = 32;
            this.mnuSelectTool.ImageIndexDisabled = 33;
            this.mnuSelectTool.Name = "mnuSelectTool";
            // 
            // mnuZoomTool
            // 
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
			this.mnuZoomTool.Id = 1;
            this.mnuZoomTool.ImageIndex = 8;
            this.mnuZoomTool.ImageIndexDisabled = 9;
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
			this.mnuZoomInTool.Id = 4;
            this.mnuZoomInTool.ImageIndex = 6;
            this.mnuZoomInTool.ImageIndexDisabled = 7;
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
			this.mnuZoomOutTool.Id = 5;
            this.mnuZoomOutTool.ImageIndex = 4;
            this.mnuZoomOutTool.ImageIndexDisabled = 5;
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
			this.mnuZoomAllTool.Id = 3;
            this.mnuZoomAllTool.ImageIndex = 28;
            this.mnuZoomAllTool.ImageIndexDisabled = 29;
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnu3DRotateTool
            // 
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
			this.mnu3DRotateTool.Id = 6;
            this.mnu3DRotateTool.ImageIndex = 18;
            this.mnu3DRotateTool.ImageIndexDisabled = 19;
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            // 
            // mnuPanTool
            // 
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
			this.mnuPanTool.Id = 2;
            this.mnuPanTool.ImageIndex = 34;
            this.mnuPanTool.ImageIndexDisabled = 35;
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuRotateViewsTool
            // 
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
			this.mnuRotateViewsTool.Id = 11;
            this.mnuRotateViewsTool.ImageIndex = 44;
            this.mnuRotateViewsTool.ImageIndexDisabled = 45;
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
			this.mnuUndoZoomTool.Id = 7;
            this.mnuUndoZoomTool.ImageIndex = 30;
            this.mnuUndoZoomTool.ImageIndexDisabled = 31;
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuMeasureTool
            // 
            resources.ApplyResources(this.mnuMeasureTool, "mnuMeasureTool");
			this.mnuMeasureTool.Id = 8;
            this.mnuMeasureTool.ImageIndex = 36;
            this.mnuMeasureTool.ImageIndexDisabled = 37;
            this.mnuMeasureTool.Name = "mnuMeasureTool";
            // 
            // mnuViewGrid
            // 
            this.mnuViewGrid.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuViewGrid, "mnuViewGrid");
			this.mnuViewGrid.Id = 13;
            this.mnuViewGrid.ImageIndex = 49;
            this.mnuViewGrid.ImageIndexDisabled = 48;
            this.mnuViewGrid.Name = "mnuViewGrid";
            this.mnuViewGrid.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewGrid_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar2, "bar2");
			this.bar2.Visible = false;
			// 
			// bar3
			// 
			this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuStatusModified)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // mnuStatusModified
            // 
            this.mnuStatusModified.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            resources.ApplyResources(this.mnuStatusModified, "mnuStatusModified");
            this.mnuStatusModified.Id = 18;
            this.mnuStatusModified.Name = "mnuStatusModified";
            this.mnuStatusModified.TextAlignment = System.Drawing.StringAlignment.Center;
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
			this.dockManager1.Form = this;
			this.dockManager1.MenuManager = this.barManager1;
			this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
			this.dockPanelProperties});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockPanelProperties
            // 
            this.dockPanelProperties.Controls.Add(this.dockPanel1_Container);
            this.dockPanelProperties.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelProperties.FloatSize = new System.Drawing.Size(212, 302);
            this.dockPanelProperties.ID = new System.Guid("bdf1460c-eaa4-45e9-944d-ec644b7b18c7");
            resources.ApplyResources(this.dockPanelProperties, "dockPanelProperties");
            this.dockPanelProperties.Name = "dockPanelProperties";
            this.dockPanelProperties.Options.AllowDockBottom = false;
            this.dockPanelProperties.Options.AllowDockFill = false;
            this.dockPanelProperties.Options.AllowDockTop = false;
            this.dockPanelProperties.Options.ShowCloseButton = false;
            this.dockPanelProperties.Options.ShowMaximizeButton = false;
            this.dockPanelProperties.OriginalSize = new System.Drawing.Size(213, 200);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.ucEndPlaneControls1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // ucEndPlaneControls1
            // 
            this.ucEndPlaneControls1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("ucEndPlaneControls1.Appearance.BackColor")));
            this.ucEndPlaneControls1.Appearance.Options.UseBackColor = true;
            this.ucEndPlaneControls1.DataOwner = null;
            resources.ApplyResources(this.ucEndPlaneControls1, "ucEndPlaneControls1");
            this.ucEndPlaneControls1.EndPlane = null;
            this.ucEndPlaneControls1.IsDirty = false;
            this.ucEndPlaneControls1.Name = "ucEndPlaneControls1";
            this.ucEndPlaneControls1.PreviousTunnelScan = null;
            this.ucEndPlaneControls1.Load += new System.EventHandler(this.ucEndPlaneControls1_Load);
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
				// 
				// mnuViewPlanView
				// 
				resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
			this.mnuViewPlanView.Id = 9;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            this.mnuViewPlanView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewPlanView_ItemClick);
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
			this.mnuViewResetOrientation.Id = 10;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            // 
            // glControl
            // 
            this.glControl.BackColor = System.Drawing.Color.White;
            this.glControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.glControl.DataOwner = null;
            resources.ApplyResources(this.glControl, "glControl");
            this.glControl.GradeLineObject = null;
            this.glControl.GridMode = Galmevo.EVLibrary.EVGridMode.Simple;
            this.glControl.Name = "glControl";
            this.glControl.Perspective = false;
            this.barManager1.SetPopupContextMenu(this.glControl, this.popupMenuTools);
            this.glControl.ShowAxes = true;
            this.glControl.ToolManager = null;
            this.glControl.UseLayerColor = true;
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
            // frmEndPlaneGenerator
            // 
            resources.ApplyResources(this,"$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.dockPanelProperties);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.MinimizeBox = false;
            this.Name = "frmEndPlaneGenerator";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmEndPlaneGenerator_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEndPlaneGenerator_FormClosing);
            this.Load += new System.EventHandler(this.frmEndPlaneGenerator_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmEndPlaneGenerator_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanelProperties.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            this.ResumeLayout(false);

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
        private DevExpress.XtraBars.Docking.DockPanel dockPanelProperties;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private Galmevo.EVLibrary.EVOpenGLControl glControl;
        private DevExpress.XtraBars.PopupMenu popupMenuTools;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem mnuSelectTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuPanTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
        private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
        private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
        private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
        private DevExpress.XtraBars.BarButtonItem mnuMeasureTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
        private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
        private ucEndPlaneControls ucEndPlaneControls1;
        private DevExpress.XtraBars.BarButtonItem mnuRotateViewsTool;
        private DevExpress.XtraBars.BarButtonItem mnuViewGrid;
        private DevExpress.XtraBars.BarStaticItem mnuStatusModified;
        }
    }
