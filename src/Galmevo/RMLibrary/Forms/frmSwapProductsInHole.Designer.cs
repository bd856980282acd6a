using DevExpress.XtraEditors.Controls;
namespace Galmevo.RMLibrary.Forms
{
  partial class frmSwapProductsInHole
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

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSwapProductsInHole));
      this.cbxType = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
      this.cbxFromResource = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.cbxToResource = new DevExpress.XtraEditors.ComboBoxEdit();
      this.btnOK = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.rbtnAllHoles = new System.Windows.Forms.RadioButton();
      this.rbtnSelectedOnly = new System.Windows.Forms.RadioButton();
      ((System.ComponentModel.ISupportInitialize)(this.cbxType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxFromResource.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxToResource.Properties)).BeginInit();
      this.SuspendLayout();

      resources.ApplyResources(this.cbxType, "cbxType");
      this.cbxType.Name = "cbxType";
      this.cbxType.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton((ButtonPredefines)resources.GetObject("cbxType.Properties.Buttons"))});
      this.cbxType.Properties.Items.AddRange(new object[] {
        resources.GetString("cbxType.Properties.Items"),
        resources.GetString("cbxType.Properties.Items1"),
        resources.GetString("cbxType.Properties.Items2")});
      this.cbxType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbxType.SelectedIndexChanged += new System.EventHandler(this.cbxType_SelectedIndexChanged);

      resources.ApplyResources(this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";

      resources.ApplyResources(this.labelControl2, "labelControl2");
      this.labelControl2.Name = "labelControl2";

      resources.ApplyResources(this.cbxFromResource, "cbxFromResource");
      this.cbxFromResource.Name = "cbxFromResource";
      this.cbxFromResource.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton((ButtonPredefines)resources.GetObject("cbxFromResource.Properties.Buttons"))});
      this.cbxFromResource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbxFromResource.SelectedIndexChanged += new System.EventHandler(this.cbxFromResource_SelectedIndexChanged);
      this.cbxFromResource.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxFromResource_DrawItem);

      resources.ApplyResources(this.labelControl3, "labelControl3");
      this.labelControl3.Name = "labelControl3";

      resources.ApplyResources(this.cbxToResource, "cbxToResource");
      this.cbxToResource.Name = "cbxToResource";
      this.cbxToResource.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton((ButtonPredefines)resources.GetObject("cbxToResource.Properties.Buttons"))});
      this.cbxToResource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbxToResource.SelectedIndexChanged += new System.EventHandler(this.cbxToResource_SelectedIndexChanged);
      this.cbxToResource.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxToResource_DrawItem);

      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.Name = "btnOK";

      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";

      resources.ApplyResources(this.rbtnAllHoles, "rbtnAllHoles");
      this.rbtnAllHoles.Name = "rbtnAllHoles";
      this.rbtnAllHoles.UseVisualStyleBackColor = true;

      resources.ApplyResources(this.rbtnSelectedOnly, "rbtnSelectedOnly");
      this.rbtnSelectedOnly.Checked = true;
      this.rbtnSelectedOnly.Name = "rbtnSelectedOnly";
      this.rbtnSelectedOnly.TabStop = true;
      this.rbtnSelectedOnly.UseVisualStyleBackColor = true;

      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.rbtnSelectedOnly);
      this.Controls.Add(this.rbtnAllHoles);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.labelControl3);
      this.Controls.Add(this.cbxToResource);
      this.Controls.Add(this.labelControl2);
      this.Controls.Add(this.cbxFromResource);
      this.Controls.Add(this.labelControl1);
      this.Controls.Add(this.cbxType);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmSwapProductsInHole";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSwapProducts_FormClosing);
      this.Load += new System.EventHandler(this.frmSwapProducts_Load);
      this.Shown += new System.EventHandler(this.frmSwapProducts_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.cbxType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxFromResource.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxToResource.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private DevExpress.XtraEditors.ComboBoxEdit cbxType;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.ComboBoxEdit cbxFromResource;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.ComboBoxEdit cbxToResource;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private System.Windows.Forms.RadioButton rbtnAllHoles;
    private System.Windows.Forms.RadioButton rbtnSelectedOnly;
  }
}
