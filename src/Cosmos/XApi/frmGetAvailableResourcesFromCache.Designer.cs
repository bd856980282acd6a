namespace Cosmos.XApi
{
    partial class frmGetAvailableResourcesFromCache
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGetAvailableResourcesFromCache));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelect = new DevExpress.XtraEditors.SimpleButton();
            this.lblSite = new DevExpress.XtraEditors.LabelControl();
            this.cmbSite = new DevExpress.XtraEditors.LookUpEdit();
            this.btnCosmos = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSite.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // lblSite
            // 
            resources.ApplyResources(this.lblSite, "lblSite");
            this.lblSite.Name = "lblSite";
            // 
            // cmbSite
            // 
            resources.ApplyResources(this.cmbSite, "cmbSite");
            this.cmbSite.Name = "cmbSite";
            this.cmbSite.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cmbSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbSite.Properties.Buttons"))))});
            this.cmbSite.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cmbSite.Properties.Columns"), resources.GetString("cmbSite.Properties.Columns1"))});
            this.cmbSite.Properties.DisplayMember = "SiteName";
            this.cmbSite.Properties.NullText = resources.GetString("cmbSite.Properties.NullText");
            this.cmbSite.Properties.NullValuePrompt = resources.GetString("cmbSite.Properties.NullValuePrompt");
            this.cmbSite.Properties.ShowFooter = false;
            this.cmbSite.Properties.ShowHeader = false;
            this.cmbSite.Properties.ShowLines = false;
            this.cmbSite.Properties.ValueMember = "SiteId";
            this.cmbSite.EditValueChanged += new System.EventHandler(this.cmbSite_EditValueChanged);
            // 
            // btnCosmos
            // 
            resources.ApplyResources(this.btnCosmos, "btnCosmos");
            this.btnCosmos.Name = "btnCosmos";
            this.btnCosmos.Click += new System.EventHandler(this.btnCosmos_Click);
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // frmGetAvailableResourcesFromCache
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCosmos);
            this.Controls.Add(this.cmbSite);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lblSite);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetAvailableResourcesFromCache";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGetAvailableResourcesFromCache_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmGetAvailableResourcesFromCache_FormClosed);
            this.Load += new System.EventHandler(this.frmGetAvailableResourcesFromCache_Load);
            this.Shown += new System.EventHandler(this.frmGetAvailableResourcesFromCache_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSite.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSelect;
        private DevExpress.XtraEditors.LabelControl lblSite;
        private DevExpress.XtraEditors.LookUpEdit cmbSite;
        private DevExpress.XtraEditors.SimpleButton btnCosmos;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
    }
}
