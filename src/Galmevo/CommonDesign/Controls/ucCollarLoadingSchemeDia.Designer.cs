namespace Galmevo.CommonDesign.Controls
{
  partial class ucCollarLoadingSchemeDia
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCollarLoadingSchemeDia));
      this.btnView = new DevExpress.XtraEditors.CheckButton();
      this.btnSelect = new DevExpress.XtraEditors.CheckButton();
      this.SuspendLayout();
      // 
      // btnView
      // 
      this.btnView.AllowAllUnchecked = true;
      this.btnView.GroupIndex = 1;
      this.btnView.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnView.ImageOptions.Image")));
      resources.ApplyResources(this.btnView, "btnView");
      this.btnView.Name = "btnView";
      this.btnView.TabStop = false;
      this.btnView.CheckedChanged += new System.EventHandler(this.btnSelect_Click);
      // 
      // btnSelect
      // 
      this.btnSelect.AllowAllUnchecked = true;
      this.btnSelect.Checked = true;
      this.btnSelect.GroupIndex = 1;
      this.btnSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.ImageOptions.Image")));
      resources.ApplyResources(this.btnSelect, "btnSelect");
      this.btnSelect.Name = "btnSelect";
      this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
      // 
      // ucCollarLoadingSchemeDia
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnView);
      this.Controls.Add(this.btnSelect);
      this.DoubleBuffered = true;
      this.Name = "ucCollarLoadingSchemeDia";
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucCollarLoadingSchemeDia_Paint);
      this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ucCollarLoadingSchemeDia_MouseDoubleClick);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucCollarLoadingSchemeDia_MouseDown);
      this.MouseEnter += new System.EventHandler(this.ucCollarLoadingSchemeDia_MouseEnter);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ucCollarLoadingSchemeDia_MouseMove);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ucCollarLoadingSchemeDia_MouseUp);
      this.ResumeLayout(false);
    }

    #endregion

    private DevExpress.XtraEditors.CheckButton btnView;
    private DevExpress.XtraEditors.CheckButton btnSelect;
  }
}
