namespace Galmevo.SPTunnels.Forms
{
    partial class frmEditBlastHeader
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditBlastHeader));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.editTitle = new DevExpress.XtraEditors.TextEdit();
            this.editAuthor = new DevExpress.XtraEditors.TextEdit();
            this.editDescription = new DevExpress.XtraEditors.MemoEdit();
            this.cbxTemplate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.editLocation = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.editRequiredAdvance = new DevExpress.XtraEditors.SpinEdit();
            this.editMaxDrillLength = new DevExpress.XtraEditors.SpinEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            this.editChainage = new DevExpress.XtraEditors.SpinEdit();
            this.labelChainage = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.comboRoundType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.checkHolesAreVertical = new DevExpress.XtraEditors.CheckEdit();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.groupTemplate = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.editTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editAuthor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRequiredAdvance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMaxDrillLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editChainage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboRoundType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkHolesAreVertical.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTemplate)).BeginInit();
            this.groupTemplate.SuspendLayout();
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
            // labelControl1
            // 
            this.labelControl1.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl1.Appearance.ForeColor")));
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Click += new System.EventHandler(this.labelControl3_Click);
            // 
            // editTitle
            // 
            resources.ApplyResources(this.editTitle, "editTitle");
            this.editTitle.Name = "editTitle";
            this.editTitle.Properties.MaxLength = 50;
            this.editTitle.EditValueChanged += new System.EventHandler(this.editTitle_EditValueChanged);
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            this.editAuthor.Name = "editAuthor";
            this.editAuthor.Properties.MaxLength = 50;
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.Name = "editDescription";
            this.editDescription.Properties.MaxLength = 1000;
            // 
            // cbxTemplate
            // 
            resources.ApplyResources(this.cbxTemplate, "cbxTemplate");
            this.cbxTemplate.Name = "cbxTemplate";
            this.cbxTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxTemplate.Properties.Buttons"))))});
            this.cbxTemplate.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbxTemplate.SelectedIndexChanged += new System.EventHandler(this.cbxTemplate_SelectedIndexChanged);
            // 
            // editLocation
            // 
            resources.ApplyResources(this.editLocation, "editLocation");
            this.editLocation.Name = "editLocation";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // editRequiredAdvance
            // 
            resources.ApplyResources(this.editRequiredAdvance, "editRequiredAdvance");
            this.editRequiredAdvance.Name = "editRequiredAdvance";
            this.editRequiredAdvance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editRequiredAdvance.Tag = "TUNNEL_DIMENSION";
            // 
            // editMaxDrillLength
            // 
            resources.ApplyResources(this.editMaxDrillLength, "editMaxDrillLength");
            this.editMaxDrillLength.Name = "editMaxDrillLength";
            this.editMaxDrillLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editMaxDrillLength.Tag = "TUNNEL_DIMENSION";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelUnitStr3);
            this.groupControl1.Controls.Add(this.editChainage);
            this.groupControl1.Controls.Add(this.labelChainage);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.comboRoundType);
            this.groupControl1.Controls.Add(this.editLocation);
            this.groupControl1.Controls.Add(this.editAuthor);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.editTitle);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // labelUnitStr3
            // 
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // editChainage
            // 
            resources.ApplyResources(this.editChainage, "editChainage");
            this.editChainage.Name = "editChainage";
            this.editChainage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editChainage.Tag = "COORD";
            // 
            // labelChainage
            // 
            this.labelChainage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelChainage, "labelChainage");
            this.labelChainage.Name = "labelChainage";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // comboRoundType
            // 
            resources.ApplyResources(this.comboRoundType, "comboRoundType");
            this.comboRoundType.Name = "comboRoundType";
            this.comboRoundType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboRoundType.Properties.Buttons"))))});
            this.comboRoundType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.editDescription);
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Name = "groupControl3";
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.checkHolesAreVertical);
            this.groupControl4.Controls.Add(this.labelUnitStr2);
            this.groupControl4.Controls.Add(this.labelUnitStr1);
            this.groupControl4.Controls.Add(this.editMaxDrillLength);
            this.groupControl4.Controls.Add(this.labelControl7);
            this.groupControl4.Controls.Add(this.labelControl8);
            this.groupControl4.Controls.Add(this.editRequiredAdvance);
            resources.ApplyResources(this.groupControl4, "groupControl4");
            this.groupControl4.Name = "groupControl4";
            // 
            // checkHolesAreVertical
            // 
            resources.ApplyResources(this.checkHolesAreVertical, "checkHolesAreVertical");
            this.checkHolesAreVertical.Name = "checkHolesAreVertical";
            this.checkHolesAreVertical.Properties.Caption = resources.GetString("checkHolesAreVertical.Properties.Caption");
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
            // groupTemplate
            // 
            this.groupTemplate.Controls.Add(this.cbxTemplate);
            this.groupTemplate.Controls.Add(this.btnBrowse);
            resources.ApplyResources(this.groupTemplate, "groupTemplate");
            this.groupTemplate.Name = "groupTemplate";
            // 
            // frmEditBlastHeader
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupTemplate);
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditBlastHeader";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditProjectHeader_FormClosing);
            this.Load += new System.EventHandler(this.frmEditProjectHeader_Load);
            ((System.ComponentModel.ISupportInitialize)(this.editTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editAuthor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRequiredAdvance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMaxDrillLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editChainage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboRoundType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkHolesAreVertical.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupTemplate)).EndInit();
            this.groupTemplate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit editTitle;
        private DevExpress.XtraEditors.TextEdit editAuthor;
        private DevExpress.XtraEditors.MemoEdit editDescription;
        private DevExpress.XtraEditors.ComboBoxEdit cbxTemplate;
        private DevExpress.XtraEditors.TextEdit editLocation;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private System.Windows.Forms.Button btnBrowse;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.SpinEdit editRequiredAdvance;
        private DevExpress.XtraEditors.SpinEdit editMaxDrillLength;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.GroupControl groupTemplate;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.ComboBoxEdit comboRoundType;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit checkHolesAreVertical;
        private DevExpress.XtraEditors.LabelControl labelUnitStr3;
        private DevExpress.XtraEditors.SpinEdit editChainage;
        private DevExpress.XtraEditors.LabelControl labelChainage;
    }
}
