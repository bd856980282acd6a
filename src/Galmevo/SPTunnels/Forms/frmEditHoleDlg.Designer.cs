namespace Galmevo.SPTunnels.Forms
{
    partial class frmEditHoleDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditHoleDlg));
            Galmevo.EVLibrary.T3DVector t3DVector1 = new Galmevo.EVLibrary.T3DVector();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.coordsEdit = new Galmevo.SPCommon.Forms.ucCoordsEdit();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.editComment = new Galmevo.WinForms.ucGroupEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cbxHoleType = new Galmevo.WinForms.ucGroupComboEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.editID = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnEmpty2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnApplyRules2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnSetFactor2 = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.checkDrillFromFacePlane = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.editDiameter = new Galmevo.WinForms.ucGroupSpinEdit();
            this.btnHoleAngleCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.checkDrillLength = new DevExpress.XtraEditors.CheckEdit();
            this.checkDrillMaxAdvance = new DevExpress.XtraEditors.CheckEdit();
            this.labLengthUnit2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.editBearing = new Galmevo.WinForms.ucGroupSpinEdit();
            this.editAngle = new Galmevo.WinForms.ucGroupSpinEdit();
            this.labelBearing = new DevExpress.XtraEditors.LabelControl();
            this.labelAngle = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.editLength2 = new Galmevo.WinForms.ucGroupSpinEdit();
            this.btnEditLoading = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEdit4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            this.spinEdit6 = new DevExpress.XtraEditors.SpinEdit();
            this.loadingChart = new Galmevo.CommonDesign.Controls.LoadingChart(this.components);
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.labTemplateName = new DevExpress.XtraEditors.LabelControl();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillFromFacePlane.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillMaxAdvance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit6.Properties)).BeginInit();
            this.loadingChart.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            // 
            // coordsEdit
            // 
            this.coordsEdit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.coordsEdit.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.coordsEdit, "coordsEdit");
            t3DVector1.RealX = 0D;
            t3DVector1.RealY = 0D;
            t3DVector1.RealZ = 0D;
            t3DVector1.X = 0D;
            t3DVector1.Y = 0D;
            t3DVector1.Z = 0D;
            this.coordsEdit.Coords = t3DVector1;
            this.coordsEdit.Name = "coordsEdit";
            this.coordsEdit.X = 0D;
            this.coordsEdit.Y = 0D;
            this.coordsEdit.Z = 0D;
            this.coordsEdit.ValueChanged += new System.EventHandler(this.ucCoordsEdit_ValueChanged);
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabControl1.TabStop = false;
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.groupControl2);
            this.xtraTabPage1.Controls.Add(this.groupControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.editComment);
            this.groupControl2.Controls.Add(this.labelControl3);
            this.groupControl2.Controls.Add(this.cbxHoleType);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.editID);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.btnEmpty2);
            this.groupControl2.Controls.Add(this.btnApplyRules2);
            this.groupControl2.Controls.Add(this.btnSetFactor2);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // editComment
            // 
            resources.ApplyResources(this.editComment, "editComment");
            this.editComment.Mixed = false;
            this.editComment.Name = "editComment";
            this.editComment.Value = 0D;
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // cbxHoleType
            // 
            resources.ApplyResources(this.cbxHoleType, "cbxHoleType");
            this.cbxHoleType.Mixed = false;
            this.cbxHoleType.Name = "cbxHoleType";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // editID
            // 
            resources.ApplyResources(this.editID, "editID");
            this.editID.Name = "editID";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // btnEmpty2
            // 
            resources.ApplyResources(this.btnEmpty2, "btnEmpty2");
            this.btnEmpty2.Name = "btnEmpty2";
            this.btnEmpty2.Click += new System.EventHandler(this.btnEmpty2_Click);
            // 
            // btnApplyRules2
            // 
            resources.ApplyResources(this.btnApplyRules2, "btnApplyRules2");
            this.btnApplyRules2.Name = "btnApplyRules2";
            this.btnApplyRules2.Click += new System.EventHandler(this.btnApplyRules2_Click);
            // 
            // btnSetFactor2
            // 
            resources.ApplyResources(this.btnSetFactor2, "btnSetFactor2");
            this.btnSetFactor2.Name = "btnSetFactor2";
            this.btnSetFactor2.Click += new System.EventHandler(this.btnSetFactor2_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.checkDrillFromFacePlane);
            this.groupControl1.Controls.Add(this.coordsEdit);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // checkDrillFromFacePlane
            // 
            resources.ApplyResources(this.checkDrillFromFacePlane, "checkDrillFromFacePlane");
            this.checkDrillFromFacePlane.Name = "checkDrillFromFacePlane";
            this.checkDrillFromFacePlane.Properties.Caption = resources.GetString("checkDrillFromFacePlane.Properties.Caption");
            this.checkDrillFromFacePlane.CheckedChanged += new System.EventHandler(this.checkDrillFromFacePlane_CheckedChanged);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.editDiameter);
            this.xtraTabPage2.Controls.Add(this.btnHoleAngleCalculate);
            this.xtraTabPage2.Controls.Add(this.checkDrillLength);
            this.xtraTabPage2.Controls.Add(this.checkDrillMaxAdvance);
            this.xtraTabPage2.Controls.Add(this.labLengthUnit2);
            this.xtraTabPage2.Controls.Add(this.labelControl40);
            this.xtraTabPage2.Controls.Add(this.labelControl37);
            this.xtraTabPage2.Controls.Add(this.labelControl32);
            this.xtraTabPage2.Controls.Add(this.editBearing);
            this.xtraTabPage2.Controls.Add(this.editAngle);
            this.xtraTabPage2.Controls.Add(this.labelBearing);
            this.xtraTabPage2.Controls.Add(this.labelAngle);
            this.xtraTabPage2.Controls.Add(this.labelControl26);
            this.xtraTabPage2.Controls.Add(this.editLength2);
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // editDiameter
            // 
            this.editDiameter.AngleValue = 0D;
            this.editDiameter.DirectValue = 0D;
            this.editDiameter.DrillAngleValue = 0D;
            resources.ApplyResources(this.editDiameter, "editDiameter");
            this.editDiameter.Mixed = false;
            this.editDiameter.Name = "editDiameter";
            this.editDiameter.Nullable = false;
            this.editDiameter.ReadOnly = false;
            this.editDiameter.Tag = "TUN_DIAMETER";
            this.editDiameter.Value = 0D;
            // 
            // btnHoleAngleCalculate
            // 
            this.btnHoleAngleCalculate.ImageOptions.Image = global::Galmevo.SPTunnels.Properties.Resources.calculator;
            this.btnHoleAngleCalculate.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.btnHoleAngleCalculate, "btnHoleAngleCalculate");
            this.btnHoleAngleCalculate.Name = "btnHoleAngleCalculate";
            this.btnHoleAngleCalculate.Click += new System.EventHandler(this.btnHoleAngleCalculate_Click);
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
            // labLengthUnit2
            // 
            resources.ApplyResources(this.labLengthUnit2, "labLengthUnit2");
            this.labLengthUnit2.Name = "labLengthUnit2";
            // 
            // labelControl40
            // 
            resources.ApplyResources(this.labelControl40, "labelControl40");
            this.labelControl40.Name = "labelControl40";
            // 
            // labelControl37
            // 
            resources.ApplyResources(this.labelControl37, "labelControl37");
            this.labelControl37.Name = "labelControl37";
            // 
            // labelControl32
            // 
            this.labelControl32.Appearance.Options.UseTextOptions = true;
            this.labelControl32.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl32, "labelControl32");
            this.labelControl32.Name = "labelControl32";
            // 
            // editBearing
            // 
            this.editBearing.AngleValue = 0D;
            this.editBearing.DirectValue = 0D;
            this.editBearing.DrillAngleValue = 0D;
            resources.ApplyResources(this.editBearing, "editBearing");
            this.editBearing.Mixed = false;
            this.editBearing.Name = "editBearing";
            this.editBearing.Nullable = false;
            this.editBearing.ReadOnly = false;
            this.editBearing.Tag = "BEARING";
            this.editBearing.Value = 0D;
            this.editBearing.ValueChanged += new System.EventHandler(this.editAngle_ValueChanged);
            // 
            // editAngle
            // 
            this.editAngle.AngleValue = 0D;
            this.editAngle.DirectValue = 0D;
            this.editAngle.DrillAngleValue = 0D;
            resources.ApplyResources(this.editAngle, "editAngle");
            this.editAngle.Mixed = false;
            this.editAngle.Name = "editAngle";
            this.editAngle.Nullable = false;
            this.editAngle.ReadOnly = false;
            this.editAngle.Tag = "TUN_HOLE_ANGLE_2";
            this.editAngle.Value = 0D;
            this.editAngle.ValueChanged += new System.EventHandler(this.editAngle_ValueChanged);
            // 
            // labelBearing
            // 
            this.labelBearing.Appearance.Options.UseTextOptions = true;
            this.labelBearing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelBearing, "labelBearing");
            this.labelBearing.Name = "labelBearing";
            // 
            // labelAngle
            // 
            this.labelAngle.Appearance.Options.UseTextOptions = true;
            this.labelAngle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelAngle, "labelAngle");
            this.labelAngle.Name = "labelAngle";
            // 
            // labelControl26
            // 
            this.labelControl26.Appearance.Options.UseTextOptions = true;
            this.labelControl26.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.labelControl26, "labelControl26");
            this.labelControl26.Name = "labelControl26";
            // 
            // editLength2
            // 
            this.editLength2.AngleValue = 0D;
            this.editLength2.DirectValue = 0D;
            this.editLength2.DrillAngleValue = 0D;
            resources.ApplyResources(this.editLength2, "editLength2");
            this.editLength2.Mixed = false;
            this.editLength2.Name = "editLength2";
            this.editLength2.Nullable = false;
            this.editLength2.ReadOnly = false;
            this.editLength2.Tag = "TUNNEL_DIMENSION";
            this.editLength2.Value = 0D;
            this.editLength2.ValueChanged += new System.EventHandler(this.editAngle_ValueChanged);
            // 
            // btnEditLoading
            // 
            resources.ApplyResources(this.btnEditLoading, "btnEditLoading");
            this.btnEditLoading.Name = "btnEditLoading";
            this.btnEditLoading.Click += new System.EventHandler(this.btnEditLoading_Click);
            // 
            // simpleButton2
            // 
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.Name = "simpleButton2";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.Name = "labelControl11";
            // 
            // comboBoxEdit4
            // 
            resources.ApplyResources(this.comboBoxEdit4, "comboBoxEdit4");
            this.comboBoxEdit4.Name = "comboBoxEdit4";
            this.comboBoxEdit4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit4.Properties.Buttons"))))});
            // 
            // checkEdit4
            // 
            resources.ApplyResources(this.checkEdit4, "checkEdit4");
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Caption = resources.GetString("checkEdit4.Properties.Caption");
            // 
            // spinEdit6
            // 
            resources.ApplyResources(this.spinEdit6, "spinEdit6");
            this.spinEdit6.Name = "spinEdit6";
            this.spinEdit6.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // loadingChart
            // 
            this.loadingChart.Controls.Add(this.labelControl34);
            this.loadingChart.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
            this.loadingChart.HoleID = null;
            this.loadingChart.InterceptPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart.ISDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
            this.loadingChart.Loading = null;
            resources.ApplyResources(this.loadingChart, "loadingChart");
            this.loadingChart.Name = "loadingChart";
            this.loadingChart.Printing = false;
            this.loadingChart.Reporting = false;
            this.loadingChart.RLPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnRight;
            this.loadingChart.SelectedHorizon = 0;
            this.loadingChart.ShowActual = false;
            this.loadingChart.ShowDiameter = true;
            this.loadingChart.ShowExpl = true;
            this.loadingChart.ShowGrade = true;
            this.loadingChart.ShowHoleID = true;
            this.loadingChart.ShowInferredValues = false;
            this.loadingChart.ShowIS = true;
            this.loadingChart.ShowPF = true;
            this.loadingChart.ShowWater = true;
            this.loadingChart.WaterAmt = 0D;
            // 
            // labelControl34
            // 
            resources.ApplyResources(this.labelControl34, "labelControl34");
            this.labelControl34.Name = "labelControl34";
            // 
            // labTemplateName
            // 
            resources.ApplyResources(this.labTemplateName, "labTemplateName");
            this.labTemplateName.Name = "labTemplateName";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // frmEditHoleDlg
            // 
            this.AcceptButton = this.btnOK;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.loadingChart);
            this.Controls.Add(this.labTemplateName);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnEditLoading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditHoleDlg";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditHoleDlg_FormClosing);
            this.Load += new System.EventHandler(this.frmEditHoleDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillFromFacePlane.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillMaxAdvance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit6.Properties)).EndInit();
            this.loadingChart.ResumeLayout(false);
            this.loadingChart.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private Galmevo.SPCommon.Forms.ucCoordsEdit coordsEdit;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.TextEdit editID;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnEditLoading;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit4;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraEditors.SpinEdit spinEdit6;
        private Galmevo.CommonDesign.Controls.LoadingChart loadingChart;
        private DevExpress.XtraEditors.LabelControl labTemplateName;
        private Galmevo.WinForms.ucGroupComboEdit cbxHoleType;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private Galmevo.WinForms.ucGroupSpinEdit editBearing;
        private Galmevo.WinForms.ucGroupSpinEdit editAngle;
        private DevExpress.XtraEditors.LabelControl labelBearing;
        private DevExpress.XtraEditors.LabelControl labelAngle;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl labelControl40;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.SimpleButton btnSetFactor2;
        private DevExpress.XtraEditors.SimpleButton btnApplyRules2;
        private DevExpress.XtraEditors.SimpleButton btnEmpty2;
        private DevExpress.XtraEditors.LabelControl labLengthUnit2;
        private Galmevo.WinForms.ucGroupSpinEdit editLength2;
        private DevExpress.XtraEditors.CheckEdit checkDrillLength;
        private DevExpress.XtraEditors.CheckEdit checkDrillMaxAdvance;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SimpleButton btnHoleAngleCalculate;
        private Galmevo.WinForms.ucGroupEdit editComment;
        private DevExpress.XtraEditors.CheckEdit checkDrillFromFacePlane;
        private Galmevo.WinForms.ucGroupSpinEdit editDiameter;
    }
}
