namespace Galmevo.SPTunnels.Forms
{
    partial class frmAddHolesToLines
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddHolesToLines));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.radioNumberHoles = new DevExpress.XtraEditors.CheckEdit();
            this.radioHoleSpacing = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelAchievedSpacing = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.checkFullLengthOfLine = new DevExpress.XtraEditors.CheckEdit();
            this.editNumberOfHoles = new DevExpress.XtraEditors.SpinEdit();
            this.editHoleSpacing = new DevExpress.XtraEditors.SpinEdit();
            this.editStartAngle = new DevExpress.XtraEditors.SpinEdit();
            this.radioCircleAngleMode = new DevExpress.XtraEditors.RadioGroup();
            this.groupCircleOptions = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.radioNumberHoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioHoleSpacing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkFullLengthOfLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNumberOfHoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHoleSpacing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editStartAngle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioCircleAngleMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCircleOptions)).BeginInit();
            this.groupCircleOptions.SuspendLayout();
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
            // radioNumberHoles
            // 
            resources.ApplyResources(this.radioNumberHoles, "radioNumberHoles");
            this.radioNumberHoles.Name = "radioNumberHoles";
            this.radioNumberHoles.Properties.Caption = resources.GetString("radioNumberHoles.Properties.Caption");
            this.radioNumberHoles.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioNumberHoles.Properties.RadioGroupIndex = 0;
            this.radioNumberHoles.CheckedChanged += new System.EventHandler(this.radioNumberHoles_CheckedChanged);
            // 
            // radioHoleSpacing
            // 
            resources.ApplyResources(this.radioHoleSpacing, "radioHoleSpacing");
            this.radioHoleSpacing.Name = "radioHoleSpacing";
            this.radioHoleSpacing.Properties.Caption = resources.GetString("radioHoleSpacing.Properties.Caption");
            this.radioHoleSpacing.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioHoleSpacing.Properties.RadioGroupIndex = 0;
            this.radioHoleSpacing.TabStop = false;
            this.radioHoleSpacing.CheckedChanged += new System.EventHandler(this.radioHoleSpacing_CheckedChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl4.Appearance.Font")));
            this.labelControl4.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelAchievedSpacing
            // 
            this.labelAchievedSpacing.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelAchievedSpacing.Appearance.Font")));
            this.labelAchievedSpacing.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelAchievedSpacing, "labelAchievedSpacing");
            this.labelAchievedSpacing.Name = "labelAchievedSpacing";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // checkFullLengthOfLine
            // 
            resources.ApplyResources(this.checkFullLengthOfLine, "checkFullLengthOfLine");
            this.checkFullLengthOfLine.Name = "checkFullLengthOfLine";
            this.checkFullLengthOfLine.Properties.Caption = resources.GetString("checkFullLengthOfLine.Properties.Caption");
            this.checkFullLengthOfLine.CheckedChanged += new System.EventHandler(this.checkFullLengthOfLine_CheckedChanged);
            // 
            // editNumberOfHoles
            // 
            resources.ApplyResources(this.editNumberOfHoles, "editNumberOfHoles");
            this.editNumberOfHoles.Name = "editNumberOfHoles";
            this.editNumberOfHoles.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editNumberOfHoles.Properties.IsFloatValue = false;
            this.editNumberOfHoles.Properties.Mask.EditMask = resources.GetString("editNumberOfHoles.Properties.Mask.EditMask");
            this.editNumberOfHoles.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.editNumberOfHoles.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.editNumberOfHoles.Tag = "";
            this.editNumberOfHoles.EditValueChanged += new System.EventHandler(this.editNumberOfHoles_EditValueChanged);
            // 
            // editHoleSpacing
            // 
            resources.ApplyResources(this.editHoleSpacing, "editHoleSpacing");
            this.editHoleSpacing.Name = "editHoleSpacing";
            this.editHoleSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editHoleSpacing.Tag = "TUNNEL_DIMENSION";
            this.editHoleSpacing.EditValueChanged += new System.EventHandler(this.editHoleSpacing_EditValueChanged);
            // 
            // editStartAngle
            // 
            resources.ApplyResources(this.editStartAngle, "editStartAngle");
            this.editStartAngle.Name = "editStartAngle";
            this.editStartAngle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editStartAngle.Tag = "BEARING";
            // 
            // radioCircleAngleMode
            // 
            resources.ApplyResources(this.radioCircleAngleMode, "radioCircleAngleMode");
            this.radioCircleAngleMode.Name = "radioCircleAngleMode";
            this.radioCircleAngleMode.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("radioCircleAngleMode.Properties.Appearance.BackColor")));
            this.radioCircleAngleMode.Properties.Appearance.Options.UseBackColor = true;
            this.radioCircleAngleMode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioCircleAngleMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioCircleAngleMode.Properties.Items"), resources.GetString("radioCircleAngleMode.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioCircleAngleMode.Properties.Items2"), resources.GetString("radioCircleAngleMode.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioCircleAngleMode.Properties.Items4"), resources.GetString("radioCircleAngleMode.Properties.Items5"))});
            // 
            // groupCircleOptions
            // 
            this.groupCircleOptions.Controls.Add(this.radioCircleAngleMode);
            resources.ApplyResources(this.groupCircleOptions, "groupCircleOptions");
            this.groupCircleOptions.Name = "groupCircleOptions";
            // 
            // frmAddHolesToLines
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupCircleOptions);
            this.Controls.Add(this.editStartAngle);
            this.Controls.Add(this.editHoleSpacing);
            this.Controls.Add(this.editNumberOfHoles);
            this.Controls.Add(this.checkFullLengthOfLine);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelAchievedSpacing);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.radioHoleSpacing);
            this.Controls.Add(this.radioNumberHoles);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddHolesToLines";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAddHolesToLines_FormClosing);
            this.Load += new System.EventHandler(this.frmAddHolesToLines_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radioNumberHoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioHoleSpacing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkFullLengthOfLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editNumberOfHoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHoleSpacing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editStartAngle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioCircleAngleMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupCircleOptions)).EndInit();
            this.groupCircleOptions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.CheckEdit radioNumberHoles;
        private DevExpress.XtraEditors.CheckEdit radioHoleSpacing;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelAchievedSpacing;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.CheckEdit checkFullLengthOfLine;
        private DevExpress.XtraEditors.SpinEdit editNumberOfHoles;
        private DevExpress.XtraEditors.SpinEdit editHoleSpacing;
        private DevExpress.XtraEditors.SpinEdit editStartAngle;
        private DevExpress.XtraEditors.RadioGroup radioCircleAngleMode;
        private DevExpress.XtraEditors.GroupControl groupCircleOptions;
    }
}
