namespace Galmevo.SPCommon.IREDES {
  partial class frmExportIredes {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportIredes));
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
      this.checkHoleIdToName = new DevExpress.XtraEditors.CheckEdit();
      this.radioGroup2 = new DevExpress.XtraEditors.RadioGroup();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.checkIncludeLinefeeds = new DevExpress.XtraEditors.CheckEdit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkHoleIdToName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkIncludeLinefeeds.Properties)).BeginInit();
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
      resources.ApplyResources(this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";
      // 
      // radioGroup1
      // 
      resources.ApplyResources(this.radioGroup1, "radioGroup1");
      this.radioGroup1.Name = "radioGroup1";
      this.radioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.radioGroup1.Properties.Appearance.Options.UseBackColor = true;
      this.radioGroup1.Properties.Columns = 1;
      this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items4"), resources.GetString("radioGroup1.Properties.Items5"))});
      // 
      // checkHoleIdToName
      // 
      resources.ApplyResources(this.checkHoleIdToName, "checkHoleIdToName");
      this.checkHoleIdToName.Name = "checkHoleIdToName";
      this.checkHoleIdToName.Properties.Caption = resources.GetString("checkHoleIdToName.Properties.Caption");
      // 
      // radioGroup2
      // 
      resources.ApplyResources(this.radioGroup2, "radioGroup2");
      this.radioGroup2.Name = "radioGroup2";
      this.radioGroup2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.radioGroup2.Properties.Appearance.Options.UseBackColor = true;
      this.radioGroup2.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup2.Properties.Items"), resources.GetString("radioGroup2.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup2.Properties.Items2"), resources.GetString("radioGroup2.Properties.Items3"))});
      // 
      // labelControl2
      // 
      resources.ApplyResources(this.labelControl2, "labelControl2");
      this.labelControl2.Name = "labelControl2";
      // 
      // checkIncludeLinefeeds
      // 
      resources.ApplyResources(this.checkIncludeLinefeeds, "checkIncludeLinefeeds");
      this.checkIncludeLinefeeds.Name = "checkIncludeLinefeeds";
      this.checkIncludeLinefeeds.Properties.Appearance.Options.UseTextOptions = true;
      this.checkIncludeLinefeeds.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.checkIncludeLinefeeds.Properties.Caption = resources.GetString("checkIncludeLinefeeds.Properties.Caption");
      // 
      // frmExportIredes
      // 
      this.AcceptButton = this.btnOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.checkIncludeLinefeeds);
      this.Controls.Add(this.radioGroup2);
      this.Controls.Add(this.labelControl2);
      this.Controls.Add(this.checkHoleIdToName);
      this.Controls.Add(this.radioGroup1);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmExportIredes";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExportIredes_FormClosing);
      this.Load += new System.EventHandler(this.frmExportIredes_Load);
      this.Shown += new System.EventHandler(this.frmExportIredes_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkHoleIdToName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkIncludeLinefeeds.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.RadioGroup radioGroup1;
    private DevExpress.XtraEditors.CheckEdit checkHoleIdToName;
    private DevExpress.XtraEditors.RadioGroup radioGroup2;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.CheckEdit checkIncludeLinefeeds;
  }
}
