namespace Galmevo.CommonDesign.Forms {
	partial class frmEditSwebrecBaseCase {
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditSwebrecBaseCase));
			DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
			DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView1 = new DevExpress.XtraCharts.ScatterLineSeriesView();
			DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
			DevExpress.XtraCharts.ScatterLineSeriesView scatterLineSeriesView2 = new DevExpress.XtraCharts.ScatterLineSeriesView();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.editDescription = new DevExpress.XtraEditors.TextEdit();
			this.barManager1 = new DevExpress.XtraBars.BarManager();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.mnuPopupLinear = new DevExpress.XtraBars.BarCheckItem();
			this.mnuPopupLogLinear = new DevExpress.XtraBars.BarCheckItem();
			this.mnuPopupLogLog = new DevExpress.XtraBars.BarCheckItem();
			this.chartSwebrecResults = new DevExpress.XtraCharts.ChartControl();
			this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.comboRock = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr16 = new DevExpress.XtraEditors.LabelControl();
			this.editSDDrillAccuracy = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
			this.checkRatio = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStrDiam = new DevExpress.XtraEditors.LabelControl();
			this.spinDiameter = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
			this.spinFaceHeight = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.spinRatio = new DevExpress.XtraEditors.SpinEdit();
			this.labelUnitSubdrill = new DevExpress.XtraEditors.LabelControl();
			this.lblSpacingUnit = new DevExpress.XtraEditors.LabelControl();
			this.lblBurdenUnit = new DevExpress.XtraEditors.LabelControl();
			this.spinSubdrill = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.spinHoleAngle = new DevExpress.XtraEditors.SpinEdit();
			this.spinSpacing = new DevExpress.XtraEditors.SpinEdit();
			this.spinBurden = new DevExpress.XtraEditors.SpinEdit();
			this.chkStaggered = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.lblBurden = new DevExpress.XtraEditors.LabelControl();
			this.loadingChart1 = new Galmevo.CommonDesign.Controls.LoadingChart();
			this.btnEditLoading = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
			this.radSpecifyParameters = new DevExpress.XtraEditors.CheckEdit();
			this.btnCalculateFromRock = new DevExpress.XtraEditors.SimpleButton();
			this.radCalculateFromRock = new DevExpress.XtraEditors.CheckEdit();
			this.grpSpecifyParameters = new System.Windows.Forms.GroupBox();
			this.lblMaxSize = new DevExpress.XtraEditors.LabelControl();
			this.spinX50 = new DevExpress.XtraEditors.SpinEdit();
			this.spinUndulationParameter = new DevExpress.XtraEditors.SpinEdit();
			this.lblUnitX50 = new DevExpress.XtraEditors.LabelControl();
			this.lblUnitMaxSize = new DevExpress.XtraEditors.LabelControl();
			this.labelX50 = new DevExpress.XtraEditors.LabelControl();
			this.lblUndulationParameter = new DevExpress.XtraEditors.LabelControl();
			this.spinMaxSize = new DevExpress.XtraEditors.SpinEdit();
			this.btnConfigureDataPairs = new DevExpress.XtraEditors.SimpleButton();
			this.radCalibrateFromData = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartSwebrecResults)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboRock.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editSDDrillAccuracy.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkRatio.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinDiameter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinFaceHeight.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRatio.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSubdrill.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinHoleAngle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSpacing.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinBurden.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkStaggered.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
			this.groupControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radSpecifyParameters.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalculateFromRock.Properties)).BeginInit();
			this.grpSpecifyParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinX50.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinUndulationParameter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinMaxSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalibrateFromData.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// groupControl4
			// 
			this.groupControl4.Controls.Add(this.editDescription);
			this.groupControl4.Controls.Add(this.labelControl2);
			this.groupControl4.Controls.Add(this.comboRock);
			this.groupControl4.Controls.Add(this.labelControl1);
			this.groupControl4.Controls.Add(this.labelControl20);
			this.groupControl4.Controls.Add(this.labelUnitStr16);
			this.groupControl4.Controls.Add(this.editSDDrillAccuracy);
			this.groupControl4.Controls.Add(this.labelControl15);
			this.groupControl4.Controls.Add(this.checkRatio);
			this.groupControl4.Controls.Add(this.labelControl3);
			this.groupControl4.Controls.Add(this.labelUnitStrDiam);
			this.groupControl4.Controls.Add(this.spinDiameter);
			this.groupControl4.Controls.Add(this.labelControl13);
			this.groupControl4.Controls.Add(this.labelUnitStr2);
			this.groupControl4.Controls.Add(this.spinFaceHeight);
			this.groupControl4.Controls.Add(this.labelControl9);
			this.groupControl4.Controls.Add(this.spinRatio);
			this.groupControl4.Controls.Add(this.labelUnitSubdrill);
			this.groupControl4.Controls.Add(this.lblSpacingUnit);
			this.groupControl4.Controls.Add(this.lblBurdenUnit);
			this.groupControl4.Controls.Add(this.spinSubdrill);
			this.groupControl4.Controls.Add(this.labelControl7);
			this.groupControl4.Controls.Add(this.spinHoleAngle);
			this.groupControl4.Controls.Add(this.spinSpacing);
			this.groupControl4.Controls.Add(this.spinBurden);
			this.groupControl4.Controls.Add(this.chkStaggered);
			this.groupControl4.Controls.Add(this.labelControl6);
			this.groupControl4.Controls.Add(this.lblBurden);
			resources.ApplyResources(this.groupControl4, "groupControl4");
			this.groupControl4.Name = "groupControl4";
			// 
			// editDescription
			// 
			resources.ApplyResources(this.editDescription, "editDescription");
			this.editDescription.MenuManager = this.barManager1;
			this.editDescription.Name = "editDescription";
			// 
			// barManager1
			// 
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.mnuPopupLinear,
			this.mnuPopupLogLinear,
			this.mnuPopupLogLog});
			this.barManager1.MaxItemId = 8;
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
			// mnuPopupLinear
			// 
			resources.ApplyResources(this.mnuPopupLinear, "mnuPopupLinear");
			this.mnuPopupLinear.Id = 3;
			this.mnuPopupLinear.Name = "mnuPopupLinear";
			this.mnuPopupLinear.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPopupLinear_CheckedChanged);
			// 
			// mnuPopupLogLinear
			// 
			resources.ApplyResources(this.mnuPopupLogLinear, "mnuPopupLogLinear");
			this.mnuPopupLogLinear.Id = 6;
			this.mnuPopupLogLinear.Name = "mnuPopupLogLinear";
			this.mnuPopupLogLinear.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPopupLogLinear_CheckedChanged);
			// 
			// mnuPopupLogLog
			// 
			resources.ApplyResources(this.mnuPopupLogLog, "mnuPopupLogLog");
			this.mnuPopupLogLog.Id = 7;
			this.mnuPopupLogLog.Name = "mnuPopupLogLog";
			this.mnuPopupLogLog.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuPopupLogLog_CheckedChanged);
			// 
			// chartSwebrecResults
			// 
			resources.ApplyResources(this.chartSwebrecResults, "chartSwebrecResults");
			xyDiagram1.AxisX.GridLines.MinorVisible = true;
			xyDiagram1.AxisX.GridLines.Visible = true;
			xyDiagram1.AxisX.MinorCount = 8;
			xyDiagram1.AxisX.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
			xyDiagram1.AxisX.Title.Text = resources.GetString("resource.Text");
			xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
			xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
			xyDiagram1.AxisY.GridLines.MinorVisible = true;
			xyDiagram1.AxisY.MinorCount = 8;
			xyDiagram1.AxisY.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
			xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text1");
			xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
			xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
			this.chartSwebrecResults.Diagram = xyDiagram1;
			this.chartSwebrecResults.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
			this.chartSwebrecResults.Name = "chartSwebrecResults";
			this.barManager1.SetPopupContextMenu(this.chartSwebrecResults, this.popupMenu1);
			series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
			pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			series1.Label = pointSeriesLabel1;
			series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(series1, "series1");
			scatterLineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
			series1.View = scatterLineSeriesView1;
			this.chartSwebrecResults.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
			series1};
			pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
			this.chartSwebrecResults.SeriesTemplate.Label = pointSeriesLabel2;
			this.chartSwebrecResults.SeriesTemplate.View = scatterLineSeriesView2;
			// 
			// popupMenu1
			// 
			this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuPopupLinear),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuPopupLogLinear),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuPopupLogLog)});
			this.popupMenu1.Manager = this.barManager1;
			this.popupMenu1.Name = "popupMenu1";
			this.popupMenu1.Popup += new System.EventHandler(this.popupMenu1_Popup);
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// comboRock
			// 
			resources.ApplyResources(this.comboRock, "comboRock");
			this.comboRock.Name = "comboRock";
			this.comboRock.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboRock.Properties.Buttons"))))});
			this.comboRock.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboRock.SelectedIndexChanged += new System.EventHandler(this.comboRocks_SelectedIndexChanged);
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// labelControl20
			// 
			resources.ApplyResources(this.labelControl20, "labelControl20");
			this.labelControl20.Name = "labelControl20";
			// 
			// labelUnitStr16
			// 
			resources.ApplyResources(this.labelUnitStr16, "labelUnitStr16");
			this.labelUnitStr16.Name = "labelUnitStr16";
			// 
			// editSDDrillAccuracy
			// 
			resources.ApplyResources(this.editSDDrillAccuracy, "editSDDrillAccuracy");
			this.editSDDrillAccuracy.Name = "editSDDrillAccuracy";
			this.editSDDrillAccuracy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editSDDrillAccuracy.Properties.Buttons"))))});
			this.editSDDrillAccuracy.Properties.DisplayFormat.FormatString = "f2";
			this.editSDDrillAccuracy.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.editSDDrillAccuracy.Properties.EditFormat.FormatString = "f2";
			this.editSDDrillAccuracy.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.editSDDrillAccuracy.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.editSDDrillAccuracy.Tag = "";
			// 
			// labelControl15
			// 
			resources.ApplyResources(this.labelControl15, "labelControl15");
			this.labelControl15.Name = "labelControl15";
			// 
			// checkRatio
			// 
			resources.ApplyResources(this.checkRatio, "checkRatio");
			this.checkRatio.Name = "checkRatio";
			this.checkRatio.Properties.Caption = resources.GetString("checkRatio.Properties.Caption");
			this.checkRatio.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkRatio.Properties.GlyphAlignment")));
			this.checkRatio.CheckedChanged += new System.EventHandler(this.checkRatio_CheckedChanged);
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// labelUnitStrDiam
			// 
			resources.ApplyResources(this.labelUnitStrDiam, "labelUnitStrDiam");
			this.labelUnitStrDiam.Name = "labelUnitStrDiam";
			// 
			// spinDiameter
			// 
			resources.ApplyResources(this.spinDiameter, "spinDiameter");
			this.spinDiameter.Name = "spinDiameter";
			this.spinDiameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinDiameter.Properties.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged);
			this.spinDiameter.Tag = "DIAMETER";
			this.spinDiameter.EditValueChanged += new System.EventHandler(this.spinDiameter_EditValueChanged);
			// 
			// labelControl13
			// 
			resources.ApplyResources(this.labelControl13, "labelControl13");
			this.labelControl13.Name = "labelControl13";
			// 
			// labelUnitStr2
			// 
			resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
			this.labelUnitStr2.Name = "labelUnitStr2";
			// 
			// spinFaceHeight
			// 
			resources.ApplyResources(this.spinFaceHeight, "spinFaceHeight");
			this.spinFaceHeight.Name = "spinFaceHeight";
			this.spinFaceHeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinFaceHeight.Properties.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged);
			this.spinFaceHeight.Tag = "DOMAIN_EDIT";
			this.spinFaceHeight.EditValueChanged += new System.EventHandler(this.spinFaceHeight_EditValueChanged);
			// 
			// labelControl9
			// 
			resources.ApplyResources(this.labelControl9, "labelControl9");
			this.labelControl9.Name = "labelControl9";
			// 
			// spinRatio
			// 
			resources.ApplyResources(this.spinRatio, "spinRatio");
			this.spinRatio.Name = "spinRatio";
			this.spinRatio.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinRatio.Properties.DisplayFormat.FormatString = "f2";
			this.spinRatio.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinRatio.Properties.EditFormat.FormatString = "f2";
			this.spinRatio.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinRatio.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinRatio.Properties.Mask.EditMask = resources.GetString("spinRatio.Properties.Mask.EditMask");
			this.spinRatio.Properties.MaxValue = new decimal(new int[] {
			20,
			0,
			0,
			0});
			this.spinRatio.Properties.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinRatio.Tag = "";
			this.spinRatio.EditValueChanged += new System.EventHandler(this.spinRatio_EditValueChanged);
			// 
			// labelUnitSubdrill
			// 
			resources.ApplyResources(this.labelUnitSubdrill, "labelUnitSubdrill");
			this.labelUnitSubdrill.Name = "labelUnitSubdrill";
			// 
			// lblSpacingUnit
			// 
			resources.ApplyResources(this.lblSpacingUnit, "lblSpacingUnit");
			this.lblSpacingUnit.Name = "lblSpacingUnit";
			// 
			// lblBurdenUnit
			// 
			resources.ApplyResources(this.lblBurdenUnit, "lblBurdenUnit");
			this.lblBurdenUnit.Name = "lblBurdenUnit";
			// 
			// spinSubdrill
			// 
			resources.ApplyResources(this.spinSubdrill, "spinSubdrill");
			this.spinSubdrill.Name = "spinSubdrill";
			this.spinSubdrill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinSubdrill.Properties.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged);
			this.spinSubdrill.Tag = "DOMAIN_EDIT";
			this.spinSubdrill.EditValueChanged += new System.EventHandler(this.spinSubdrill_EditValueChanged_1);
			// 
			// labelControl7
			// 
			resources.ApplyResources(this.labelControl7, "labelControl7");
			this.labelControl7.Name = "labelControl7";
			// 
			// spinHoleAngle
			// 
			resources.ApplyResources(this.spinHoleAngle, "spinHoleAngle");
			this.spinHoleAngle.Name = "spinHoleAngle";
			this.spinHoleAngle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinHoleAngle.Properties.DisplayFormat.FormatString = "f0";
			this.spinHoleAngle.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinHoleAngle.Properties.EditFormat.FormatString = "f0";
			this.spinHoleAngle.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinHoleAngle.Properties.MaxValue = new decimal(new int[] {
			90,
			0,
			0,
			0});
			this.spinHoleAngle.Properties.MinValue = new decimal(new int[] {
			90,
			0,
			0,
			-2147483648});
			this.spinHoleAngle.Tag = "HOLE_ANGLE";
			this.spinHoleAngle.EditValueChanged += new System.EventHandler(this.spinHoleAngle_EditValueChanged);
			// 
			// spinSpacing
			// 
			resources.ApplyResources(this.spinSpacing, "spinSpacing");
			this.spinSpacing.Name = "spinSpacing";
			this.spinSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinSpacing.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinSpacing.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.spinSpacing.Properties.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinSpacing.Tag = "DOMAIN_EDIT_POS";
			this.spinSpacing.EditValueChanged += new System.EventHandler(this.spinSpacing_EditValueChanged);
			// 
			// spinBurden
			// 
			resources.ApplyResources(this.spinBurden, "spinBurden");
			this.spinBurden.Name = "spinBurden";
			this.spinBurden.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinBurden.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinBurden.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.spinBurden.Properties.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinBurden.Tag = "DOMAIN_EDIT_POS";
			this.spinBurden.EditValueChanged += new System.EventHandler(this.spinBurden_EditValueChanged);
			// 
			// chkStaggered
			// 
			resources.ApplyResources(this.chkStaggered, "chkStaggered");
			this.chkStaggered.Name = "chkStaggered";
			this.chkStaggered.Properties.Caption = resources.GetString("chkStaggered.Properties.Caption");
			this.chkStaggered.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkStaggered.Properties.GlyphAlignment")));
			// 
			// labelControl6
			// 
			resources.ApplyResources(this.labelControl6, "labelControl6");
			this.labelControl6.Name = "labelControl6";
			// 
			// lblBurden
			// 
			resources.ApplyResources(this.lblBurden, "lblBurden");
			this.lblBurden.Name = "lblBurden";
			// 
			// loadingChart1
			// 
			resources.ApplyResources(this.loadingChart1, "loadingChart1");
			this.loadingChart1.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart1.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
			this.loadingChart1.HoleID = null;
			this.loadingChart1.InterceptPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
			this.loadingChart1.ISDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
			this.loadingChart1.Loading = null;
			this.loadingChart1.Name = "loadingChart1";
			this.loadingChart1.Printing = false;
			this.loadingChart1.Reporting = false;
			this.loadingChart1.RLPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
			this.loadingChart1.SelectedHorizon = 0;
			this.loadingChart1.ShowActual = false;
			this.loadingChart1.ShowDiameter = true;
			this.loadingChart1.ShowExpl = true;
			this.loadingChart1.ShowGrade = true;
			this.loadingChart1.ShowHoleID = true;
			this.loadingChart1.ShowIS = true;
			this.loadingChart1.ShowPF = true;
			this.loadingChart1.ShowWater = true;
			this.loadingChart1.WaterAmt = 0D;
			// 
			// btnEditLoading
			// 
			resources.ApplyResources(this.btnEditLoading, "btnEditLoading");
			this.btnEditLoading.Name = "btnEditLoading";
			this.btnEditLoading.Click += new System.EventHandler(this.btnEditLoading_Click);
			// 
			// groupControl6
			// 
			resources.ApplyResources(this.groupControl6, "groupControl6");
			this.groupControl6.Controls.Add(this.radSpecifyParameters);
			this.groupControl6.Controls.Add(this.btnCalculateFromRock);
			this.groupControl6.Controls.Add(this.radCalculateFromRock);
			this.groupControl6.Controls.Add(this.grpSpecifyParameters);
			this.groupControl6.Controls.Add(this.btnConfigureDataPairs);
			this.groupControl6.Controls.Add(this.radCalibrateFromData);
			this.groupControl6.Name = "groupControl6";
			// 
			// radSpecifyParameters
			// 
			resources.ApplyResources(this.radSpecifyParameters, "radSpecifyParameters");
			this.radSpecifyParameters.Name = "radSpecifyParameters";
			this.radSpecifyParameters.Properties.Caption = resources.GetString("radSpecifyParameters.Properties.Caption");
			this.radSpecifyParameters.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radSpecifyParameters.Properties.RadioGroupIndex = 1;
			this.radSpecifyParameters.CheckedChanged += new System.EventHandler(this.radSpecifyParameters_CheckedChanged);
			// 
			// btnCalculateFromRock
			// 
			resources.ApplyResources(this.btnCalculateFromRock, "btnCalculateFromRock");
			this.btnCalculateFromRock.Name = "btnCalculateFromRock";
			this.btnCalculateFromRock.Click += new System.EventHandler(this.btnCalculateFromRock_Click);
			// 
			// radCalculateFromRock
			// 
			resources.ApplyResources(this.radCalculateFromRock, "radCalculateFromRock");
			this.radCalculateFromRock.Name = "radCalculateFromRock";
			this.radCalculateFromRock.Properties.Caption = resources.GetString("radCalculateFromRock.Properties.Caption");
			this.radCalculateFromRock.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radCalculateFromRock.Properties.RadioGroupIndex = 1;
			this.radCalculateFromRock.TabStop = false;
			this.radCalculateFromRock.CheckedChanged += new System.EventHandler(this.radCalculateFromRock_CheckedChanged);
			// 
			// grpSpecifyParameters
			// 
			this.grpSpecifyParameters.Controls.Add(this.lblMaxSize);
			this.grpSpecifyParameters.Controls.Add(this.spinX50);
			this.grpSpecifyParameters.Controls.Add(this.spinUndulationParameter);
			this.grpSpecifyParameters.Controls.Add(this.lblUnitX50);
			this.grpSpecifyParameters.Controls.Add(this.lblUnitMaxSize);
			this.grpSpecifyParameters.Controls.Add(this.labelX50);
			this.grpSpecifyParameters.Controls.Add(this.lblUndulationParameter);
			this.grpSpecifyParameters.Controls.Add(this.spinMaxSize);
			resources.ApplyResources(this.grpSpecifyParameters, "grpSpecifyParameters");
			this.grpSpecifyParameters.Name = "grpSpecifyParameters";
			this.grpSpecifyParameters.TabStop = false;
			// 
			// lblMaxSize
			// 
			resources.ApplyResources(this.lblMaxSize, "lblMaxSize");
			this.lblMaxSize.Name = "lblMaxSize";
			// 
			// spinX50
			// 
			resources.ApplyResources(this.spinX50, "spinX50");
			this.spinX50.Name = "spinX50";
			this.spinX50.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinX50.Properties.DisplayFormat.FormatString = "f0";
			this.spinX50.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinX50.Properties.EditFormat.FormatString = "f0";
			this.spinX50.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinX50.Properties.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinX50.Properties.Mask.EditMask = resources.GetString("spinX50.Properties.Mask.EditMask");
			this.spinX50.Properties.MaxValue = new decimal(new int[] {
			5000,
			0,
			0,
			0});
			this.spinX50.Properties.MinValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinX50.Tag = "ROCK_JOINTS";
			this.spinX50.EditValueChanged += new System.EventHandler(this.spinX50_EditValueChanged);
			// 
			// spinUndulationParameter
			// 
			resources.ApplyResources(this.spinUndulationParameter, "spinUndulationParameter");
			this.spinUndulationParameter.Name = "spinUndulationParameter";
			this.spinUndulationParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinUndulationParameter.Properties.DisplayFormat.FormatString = "f3";
			this.spinUndulationParameter.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinUndulationParameter.Properties.EditFormat.FormatString = "f3";
			this.spinUndulationParameter.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinUndulationParameter.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinUndulationParameter.Properties.Mask.EditMask = resources.GetString("spinUndulationParameter.Properties.Mask.EditMask");
			this.spinUndulationParameter.Properties.MaxValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinUndulationParameter.Properties.MinValue = new decimal(new int[] {
			5,
			0,
			0,
			65536});
			this.spinUndulationParameter.EditValueChanged += new System.EventHandler(this.spinUndulationParameter_EditValueChanged);
			// 
			// lblUnitX50
			// 
			resources.ApplyResources(this.lblUnitX50, "lblUnitX50");
			this.lblUnitX50.Name = "lblUnitX50";
			// 
			// lblUnitMaxSize
			// 
			resources.ApplyResources(this.lblUnitMaxSize, "lblUnitMaxSize");
			this.lblUnitMaxSize.Name = "lblUnitMaxSize";
			// 
			// labelX50
			// 
			resources.ApplyResources(this.labelX50, "labelX50");
			this.labelX50.Name = "labelX50";
			// 
			// lblUndulationParameter
			// 
			resources.ApplyResources(this.lblUndulationParameter, "lblUndulationParameter");
			this.lblUndulationParameter.Name = "lblUndulationParameter";
			// 
			// spinMaxSize
			// 
			resources.ApplyResources(this.spinMaxSize, "spinMaxSize");
			this.spinMaxSize.Name = "spinMaxSize";
			this.spinMaxSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinMaxSize.Properties.DisplayFormat.FormatString = "f0";
			this.spinMaxSize.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinMaxSize.Properties.EditFormat.FormatString = "f0";
			this.spinMaxSize.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinMaxSize.Properties.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinMaxSize.Properties.Mask.EditMask = resources.GetString("spinMaxSize.Properties.Mask.EditMask");
			this.spinMaxSize.Properties.MaxValue = new decimal(new int[] {
			50000,
			0,
			0,
			0});
			this.spinMaxSize.Tag = "ROCK_JOINTS";
			this.spinMaxSize.EditValueChanged += new System.EventHandler(this.spinMaxSize_EditValueChanged);
			// 
			// btnConfigureDataPairs
			// 
			resources.ApplyResources(this.btnConfigureDataPairs, "btnConfigureDataPairs");
			this.btnConfigureDataPairs.Name = "btnConfigureDataPairs";
			this.btnConfigureDataPairs.Click += new System.EventHandler(this.btnConfigureDataPairs_Click);
			// 
			// radCalibrateFromData
			// 
			resources.ApplyResources(this.radCalibrateFromData, "radCalibrateFromData");
			this.radCalibrateFromData.Name = "radCalibrateFromData";
			this.radCalibrateFromData.Properties.Caption = resources.GetString("radCalibrateFromData.Properties.Caption");
			this.radCalibrateFromData.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.radCalibrateFromData.Properties.RadioGroupIndex = 1;
			this.radCalibrateFromData.TabStop = false;
			this.radCalibrateFromData.CheckedChanged += new System.EventHandler(this.radCalibrateFromData_CheckedChanged);
			// 
			// groupControl1
			// 
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Controls.Add(this.loadingChart1);
			this.groupControl1.Controls.Add(this.btnEditLoading);
			this.groupControl1.Name = "groupControl1";
			// 
			// frmEditSwebrecBaseCase
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.chartSwebrecResults);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.groupControl6);
			this.Controls.Add(this.groupControl4);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditSwebrecBaseCase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditSwebrecRock_FormClosing);
			this.Load += new System.EventHandler(this.frmEditSwebrecRock_Load);
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			this.groupControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scatterLineSeriesView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartSwebrecResults)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboRock.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editSDDrillAccuracy.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkRatio.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinDiameter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinFaceHeight.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRatio.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSubdrill.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinHoleAngle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinSpacing.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinBurden.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkStaggered.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
			this.groupControl6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radSpecifyParameters.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalculateFromRock.Properties)).EndInit();
			this.grpSpecifyParameters.ResumeLayout(false);
			this.grpSpecifyParameters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinX50.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinUndulationParameter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinMaxSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radCalibrateFromData.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraEditors.LabelControl labelControl20;
		private Galmevo.CommonDesign.Controls.LoadingChart loadingChart1;
		private DevExpress.XtraEditors.LabelControl labelUnitStr16;
		private DevExpress.XtraEditors.SpinEdit editSDDrillAccuracy;
		private DevExpress.XtraEditors.LabelControl labelControl15;
		private DevExpress.XtraEditors.CheckEdit checkRatio;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelUnitStrDiam;
		private DevExpress.XtraEditors.SpinEdit spinDiameter;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.LabelControl labelUnitStr2;
		private DevExpress.XtraEditors.SpinEdit spinFaceHeight;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.SpinEdit spinRatio;
		private DevExpress.XtraEditors.LabelControl labelUnitSubdrill;
		private DevExpress.XtraEditors.LabelControl lblSpacingUnit;
		private DevExpress.XtraEditors.LabelControl lblBurdenUnit;
		private DevExpress.XtraEditors.SpinEdit spinSubdrill;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.SimpleButton btnEditLoading;
		private DevExpress.XtraEditors.SpinEdit spinHoleAngle;
		private DevExpress.XtraEditors.SpinEdit spinSpacing;
		private DevExpress.XtraEditors.SpinEdit spinBurden;
		private DevExpress.XtraEditors.CheckEdit chkStaggered;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl lblBurden;
		private DevExpress.XtraEditors.GroupControl groupControl6;
		private DevExpress.XtraEditors.CheckEdit radSpecifyParameters;
		private DevExpress.XtraEditors.SimpleButton btnCalculateFromRock;
		private DevExpress.XtraEditors.CheckEdit radCalculateFromRock;
		private System.Windows.Forms.GroupBox grpSpecifyParameters;
		private DevExpress.XtraEditors.LabelControl lblMaxSize;
		private DevExpress.XtraEditors.SpinEdit spinX50;
		private DevExpress.XtraEditors.SpinEdit spinUndulationParameter;
		private DevExpress.XtraEditors.LabelControl lblUnitX50;
		private DevExpress.XtraEditors.LabelControl lblUnitMaxSize;
		private DevExpress.XtraEditors.LabelControl labelX50;
		private DevExpress.XtraEditors.LabelControl lblUndulationParameter;
		private DevExpress.XtraEditors.SpinEdit spinMaxSize;
		private DevExpress.XtraEditors.SimpleButton btnConfigureDataPairs;
		private DevExpress.XtraEditors.CheckEdit radCalibrateFromData;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.ComboBoxEdit comboRock;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraCharts.ChartControl chartSwebrecResults;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.PopupMenu popupMenu1;
		private DevExpress.XtraBars.BarCheckItem mnuPopupLinear;
		private DevExpress.XtraBars.BarCheckItem mnuPopupLogLinear;
		private DevExpress.XtraBars.BarCheckItem mnuPopupLogLog;
		private DevExpress.XtraEditors.TextEdit editDescription;
		private DevExpress.XtraEditors.LabelControl labelControl2;
	}
}
