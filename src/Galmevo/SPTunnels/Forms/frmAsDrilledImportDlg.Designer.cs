namespace Galmevo.SPTunnels.Forms
    {
    partial class frmAsDrilledImportDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAsDrilledImportDlg));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.editFilename = new DevExpress.XtraEditors.ButtonEdit();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.radioGroup2 = new DevExpress.XtraEditors.RadioGroup();
            this.groupControlDrilling = new DevExpress.XtraEditors.GroupControl();
            this.editDrillLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.checkDrillEndPlane = new DevExpress.XtraEditors.CheckEdit();
            this.checkDrillLength = new DevExpress.XtraEditors.CheckEdit();
            this.checkPoleLength = new DevExpress.XtraEditors.CheckEdit();
            this.editPoleLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.editFilename.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlDrilling)).BeginInit();
            this.groupControlDrilling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editDrillLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillEndPlane.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkPoleLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPoleLength.Properties)).BeginInit();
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
            // editFilename
            // 
            resources.ApplyResources(this.editFilename, "editFilename");
            this.editFilename.Name = "editFilename";
            this.editFilename.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editFilename.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editFilename_ButtonClick);
            this.editFilename.EditValueChanged += new System.EventHandler(this.editFilename_EditValueChanged);
            // 
            // radioGroup1
            // 
            resources.ApplyResources(this.radioGroup1, "radioGroup1");
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("radioGroup1.Properties.Appearance.BackColor")));
            this.radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3"))});
            // 
            // radioGroup2
            // 
            resources.ApplyResources(this.radioGroup2, "radioGroup2");
            this.radioGroup2.Name = "radioGroup2";
            this.radioGroup2.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("radioGroup2.Properties.Appearance.BackColor")));
            this.radioGroup2.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup2.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup2.Properties.Items"), resources.GetString("radioGroup2.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup2.Properties.Items2"), resources.GetString("radioGroup2.Properties.Items3"))});
            // 
            // groupControlDrilling
            // 
            resources.ApplyResources(this.groupControlDrilling, "groupControlDrilling");
            this.groupControlDrilling.Controls.Add(this.editDrillLength);
            this.groupControlDrilling.Controls.Add(this.labelUnitStr2);
            this.groupControlDrilling.Controls.Add(this.checkDrillEndPlane);
            this.groupControlDrilling.Controls.Add(this.checkDrillLength);
            this.groupControlDrilling.Controls.Add(this.checkPoleLength);
            this.groupControlDrilling.Controls.Add(this.editPoleLength);
            this.groupControlDrilling.Controls.Add(this.labelUnitStr1);
            this.groupControlDrilling.Name = "groupControlDrilling";
            // 
            // editDrillLength
            // 
            resources.ApplyResources(this.editDrillLength, "editDrillLength");
            this.editDrillLength.Name = "editDrillLength";
            this.editDrillLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editDrillLength.Properties.Buttons"))))});
            this.editDrillLength.Tag = "SMALL_MEASURE";
            // 
            // labelUnitStr2
            // 
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // checkDrillEndPlane
            // 
            resources.ApplyResources(this.checkDrillEndPlane, "checkDrillEndPlane");
            this.checkDrillEndPlane.Name = "checkDrillEndPlane";
            this.checkDrillEndPlane.Properties.Caption = resources.GetString("checkDrillEndPlane.Properties.Caption");
            this.checkDrillEndPlane.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkDrillEndPlane.Properties.RadioGroupIndex = 1;
            this.checkDrillEndPlane.TabStop = false;
            this.checkDrillEndPlane.CheckedChanged += new System.EventHandler(this.checkDrillEndPlane_CheckedChanged);
            // 
            // checkDrillLength
            // 
            resources.ApplyResources(this.checkDrillLength, "checkDrillLength");
            this.checkDrillLength.Name = "checkDrillLength";
            this.checkDrillLength.Properties.Caption = resources.GetString("checkDrillLength.Properties.Caption");
            this.checkDrillLength.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkDrillLength.Properties.RadioGroupIndex = 1;
            this.checkDrillLength.TabStop = false;
            this.checkDrillLength.CheckedChanged += new System.EventHandler(this.checkDrillLength_CheckedChanged);
            // 
            // checkPoleLength
            // 
            resources.ApplyResources(this.checkPoleLength, "checkPoleLength");
            this.checkPoleLength.Name = "checkPoleLength";
            this.checkPoleLength.Properties.Caption = resources.GetString("checkPoleLength.Properties.Caption");
            this.checkPoleLength.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkPoleLength.Properties.RadioGroupIndex = 1;
            this.checkPoleLength.CheckedChanged += new System.EventHandler(this.checkPoleLength_CheckedChanged);
            // 
            // editPoleLength
            // 
            resources.ApplyResources(this.editPoleLength, "editPoleLength");
            this.editPoleLength.Name = "editPoleLength";
            this.editPoleLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editPoleLength.Properties.Buttons"))))});
            this.editPoleLength.Tag = "SMALL_MEASURE";
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.editFilename);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // frmAsDrilledImportDlg
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControlDrilling);
            this.Controls.Add(this.radioGroup2);
            this.Controls.Add(this.radioGroup1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAsDrilledImportDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAsDrilledImportDlg_FormClosing);
            this.Load += new System.EventHandler(this.frmAsDrilledImportDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.editFilename.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlDrilling)).EndInit();
            this.groupControlDrilling.ResumeLayout(false);
            this.groupControlDrilling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editDrillLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillEndPlane.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDrillLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkPoleLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPoleLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);

            }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.ButtonEdit editFilename;
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.RadioGroup radioGroup2;
        private DevExpress.XtraEditors.GroupControl groupControlDrilling;
        private DevExpress.XtraEditors.SpinEdit editDrillLength;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.CheckEdit checkDrillEndPlane;
        private DevExpress.XtraEditors.CheckEdit checkDrillLength;
        private DevExpress.XtraEditors.CheckEdit checkPoleLength;
        private DevExpress.XtraEditors.SpinEdit editPoleLength;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        }
    }
