namespace Galmevo.SPTunnels.Forms
{
	partial class frmDefaultSPTHoleProps
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDefaultSPTHoleProps));
			this.cbxHoleType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.checkDrillLength = new DevExpress.XtraEditors.CheckEdit();
			this.checkDrillMaxAdvance = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labUnitLength = new DevExpress.XtraEditors.LabelControl();
			this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
			this.labelBearing = new DevExpress.XtraEditors.LabelControl();
			this.editBearing = new DevExpress.XtraEditors.SpinEdit();
			this.labelAngle = new DevExpress.XtraEditors.LabelControl();
			this.editAngle = new DevExpress.XtraEditors.SpinEdit();
			this.editHoleID = new DevExpress.XtraEditors.TextEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.editLength = new DevExpress.XtraEditors.SpinEdit();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.editDrillDiameter = new DevExpress.XtraEditors.SpinEdit();
			this.labelUnitDiameter = new DevExpress.XtraEditors.LabelControl();
			this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnEditLoading = new DevExpress.XtraEditors.SimpleButton();
			this.labTemplateName = new DevExpress.XtraEditors.LabelControl();
			this.loadingChart = new Galmevo.CommonDesign.Controls.LoadingChart(this.components);
			((System.ComponentModel.ISupportInitialize)(this.cbxHoleType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkDrillLength.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkDrillMaxAdvance.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editBearing.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editAngle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editHoleID.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editLength.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editDrillDiameter.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// cbxHoleType
			// 
			resources.ApplyResources(this.cbxHoleType, "cbxHoleType");
			this.cbxHoleType.Name = "cbxHoleType";
			this.cbxHoleType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxHoleType.Properties.Buttons"))))});
			this.cbxHoleType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxHoleType.SelectedIndexChanged += new System.EventHandler(this.cbxHoleType_SelectedIndexChanged);
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.checkDrillLength);
			this.groupControl2.Controls.Add(this.checkDrillMaxAdvance);
			this.groupControl2.Controls.Add(this.labelControl2);
			this.groupControl2.Controls.Add(this.labUnitLength);
			this.groupControl2.Controls.Add(this.labelControl37);
			this.groupControl2.Controls.Add(this.labelBearing);
			this.groupControl2.Controls.Add(this.editBearing);
			this.groupControl2.Controls.Add(this.labelAngle);
			this.groupControl2.Controls.Add(this.editAngle);
			this.groupControl2.Controls.Add(this.editHoleID);
			this.groupControl2.Controls.Add(this.labelControl1);
			this.groupControl2.Controls.Add(this.labelControl6);
			this.groupControl2.Controls.Add(this.cbxHoleType);
			this.groupControl2.Controls.Add(this.labelControl5);
			this.groupControl2.Controls.Add(this.editLength);
			resources.ApplyResources(this.groupControl2, "groupControl2");
			this.groupControl2.Name = "groupControl2";
			// 
			// checkDrillLength
			// 
			resources.ApplyResources(this.checkDrillLength, "checkDrillLength");
			this.checkDrillLength.Name = "checkDrillLength";
			this.checkDrillLength.Properties.Caption = resources.GetString("checkDrillLength.Properties.Caption");
			this.checkDrillLength.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.checkDrillLength.Properties.RadioGroupIndex = 3;
			this.checkDrillLength.TabStop = false;
			this.checkDrillLength.CheckedChanged += new System.EventHandler(this.checkDrillLength_CheckedChanged);
			// 
			// checkDrillMaxAdvance
			// 
			resources.ApplyResources(this.checkDrillMaxAdvance, "checkDrillMaxAdvance");
			this.checkDrillMaxAdvance.Name = "checkDrillMaxAdvance";
			this.checkDrillMaxAdvance.Properties.Caption = resources.GetString("checkDrillMaxAdvance.Properties.Caption");
			this.checkDrillMaxAdvance.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.checkDrillMaxAdvance.Properties.RadioGroupIndex = 3;
			this.checkDrillMaxAdvance.CheckedChanged += new System.EventHandler(this.checkDrillMaxAdvance_CheckedChanged);
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// labUnitLength
			// 
			resources.ApplyResources(this.labUnitLength, "labUnitLength");
			this.labUnitLength.Name = "labUnitLength";
			// 
			// labelControl37
			// 
			resources.ApplyResources(this.labelControl37, "labelControl37");
			this.labelControl37.Name = "labelControl37";
			// 
			// labelBearing
			// 
			this.labelBearing.Appearance.Options.UseTextOptions = true;
			this.labelBearing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelBearing, "labelBearing");
			this.labelBearing.Name = "labelBearing";
			// 
			// editBearing
			// 
			resources.ApplyResources(this.editBearing, "editBearing");
			this.editBearing.Name = "editBearing";
			this.editBearing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editBearing.Tag = "BEARING";
			// 
			// labelAngle
			// 
			this.labelAngle.Appearance.Options.UseTextOptions = true;
			this.labelAngle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelAngle, "labelAngle");
			this.labelAngle.Name = "labelAngle";
			// 
			// editAngle
			// 
			resources.ApplyResources(this.editAngle, "editAngle");
			this.editAngle.Name = "editAngle";
			this.editAngle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editAngle.Tag = "TUN_HOLE_ANGLE";
			this.editAngle.EditValueChanged += new System.EventHandler(this.editAngle_EditValueChanged);
			// 
			// editHoleID
			// 
			resources.ApplyResources(this.editHoleID, "editHoleID");
			this.editHoleID.Name = "editHoleID";
			// 
			// labelControl6
			// 
			this.labelControl6.Appearance.Options.UseTextOptions = true;
			this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelControl6, "labelControl6");
			this.labelControl6.Name = "labelControl6";
			// 
			// labelControl5
			// 
			this.labelControl5.Appearance.Options.UseTextOptions = true;
			this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// editLength
			// 
			resources.ApplyResources(this.editLength, "editLength");
			this.editLength.Name = "editLength";
			this.editLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editLength.Tag = "HOLE_LENGTH";
			this.editLength.EditValueChanged += new System.EventHandler(this.editLength_EditValueChanged);
			// 
			// groupControl4
			// 
			this.groupControl4.Controls.Add(this.editDrillDiameter);
			this.groupControl4.Controls.Add(this.labelUnitDiameter);
			this.groupControl4.Controls.Add(this.labelControl15);
			resources.ApplyResources(this.groupControl4, "groupControl4");
			this.groupControl4.Name = "groupControl4";
			// 
			// editDrillDiameter
			// 
			resources.ApplyResources(this.editDrillDiameter, "editDrillDiameter");
			this.editDrillDiameter.Name = "editDrillDiameter";
			this.editDrillDiameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editDrillDiameter.Tag = "TUN_DIAMETER";
			// 
			// labelUnitDiameter
			// 
			resources.ApplyResources(this.labelUnitDiameter, "labelUnitDiameter");
			this.labelUnitDiameter.Name = "labelUnitDiameter";
			// 
			// labelControl15
			// 
			this.labelControl15.Appearance.Options.UseTextOptions = true;
			this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelControl15, "labelControl15");
			this.labelControl15.Name = "labelControl15";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			// 
			// btnEditLoading
			// 
			resources.ApplyResources(this.btnEditLoading, "btnEditLoading");
			this.btnEditLoading.Name = "btnEditLoading";
			this.btnEditLoading.Click += new System.EventHandler(this.btnEditLoading_Click);
			// 
			// labTemplateName
			// 
			resources.ApplyResources(this.labTemplateName, "labTemplateName");
			this.labTemplateName.Name = "labTemplateName";
			// 
			// loadingChart
			// 
			this.loadingChart.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
			this.loadingChart.HoleID = null;
			this.loadingChart.InterceptPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
			this.loadingChart.ISDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart.Loading = null;
			resources.ApplyResources(this.loadingChart, "loadingChart");
			this.loadingChart.Name = "loadingChart";
			this.loadingChart.Printing = false;
			this.loadingChart.Reporting = false;
			this.loadingChart.RLPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.DontShow;
			this.loadingChart.SelectedHorizon = 0;
			this.loadingChart.ShowActual = false;
			this.loadingChart.ShowDiameter = true;
			this.loadingChart.ShowExpl = true;
			this.loadingChart.ShowGrade = true;
			this.loadingChart.ShowHoleID = true;
			this.loadingChart.ShowIS = true;
			this.loadingChart.ShowPF = true;
			this.loadingChart.ShowWater = true;
			this.loadingChart.WaterAmt = 0D;
			// 
			// frmDefaultSPTHoleProps
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.labTemplateName);
			this.Controls.Add(this.btnEditLoading);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupControl4);
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.loadingChart);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDefaultSPTHoleProps";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDefaultHoleProps_FormClosing);
			this.Load += new System.EventHandler(this.frmDefaultHoleProps_Load);
			((System.ComponentModel.ISupportInitialize)(this.cbxHoleType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkDrillLength.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkDrillMaxAdvance.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editBearing.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editAngle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editHoleID.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editLength.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			this.groupControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editDrillDiameter.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraEditors.ComboBoxEdit cbxHoleType;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private Galmevo.CommonDesign.Controls.LoadingChart loadingChart;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.SpinEdit editLength;
		private DevExpress.XtraEditors.TextEdit editHoleID;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelBearing;
		private DevExpress.XtraEditors.SpinEdit editBearing;
		private DevExpress.XtraEditors.LabelControl labelAngle;
		private DevExpress.XtraEditors.SpinEdit editAngle;
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraEditors.LabelControl labelControl15;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnEditLoading;
		private DevExpress.XtraEditors.LabelControl labTemplateName;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labUnitLength;
		private DevExpress.XtraEditors.LabelControl labelControl37;
		private DevExpress.XtraEditors.CheckEdit checkDrillLength;
		private DevExpress.XtraEditors.CheckEdit checkDrillMaxAdvance;
		private DevExpress.XtraEditors.SpinEdit editDrillDiameter;
		private DevExpress.XtraEditors.LabelControl labelUnitDiameter;
	}
}
