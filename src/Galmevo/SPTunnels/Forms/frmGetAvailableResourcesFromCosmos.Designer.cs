namespace Galmevo.SPTunnels.Forms
{
    partial class frmGetAvailableResourcesFromCosmos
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGetAvailableResourcesFromCosmos));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelect = new DevExpress.XtraEditors.SimpleButton();
            this.lblSite = new DevExpress.XtraEditors.LabelControl();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
            this.cmbSite = new DevExpress.XtraEditors.LookUpEdit();
            this.backgroundWorkerProducts = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSites = new System.ComponentModel.BackgroundWorker();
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
            // splashScreenManager
            // 
            this.splashScreenManager.ClosingDelay = 500;
            // 
            // cmbSite
            // 
            resources.ApplyResources(this.cmbSite, "cmbSite");
            this.cmbSite.Name = "cmbSite";
            this.cmbSite.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.cmbSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbSite.Properties.Buttons"))))});
            this.cmbSite.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cmbSite.Properties.Columns"), resources.GetString("cmbSite.Properties.Columns1"), ((int)(resources.GetObject("cmbSite.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("cmbSite.Properties.Columns3"))), resources.GetString("cmbSite.Properties.Columns4"), ((bool)(resources.GetObject("cmbSite.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cmbSite.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("cmbSite.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("cmbSite.Properties.Columns8")))),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cmbSite.Properties.Columns9"), resources.GetString("cmbSite.Properties.Columns10"))});
            this.cmbSite.Properties.DisplayMember = "Name";
            this.cmbSite.Properties.NullText = resources.GetString("cmbSite.Properties.NullText");
            this.cmbSite.Properties.NullValuePrompt = resources.GetString("cmbSite.Properties.NullValuePrompt");
            this.cmbSite.Properties.ShowFooter = false;
            this.cmbSite.Properties.ShowHeader = false;
            this.cmbSite.Properties.ShowLines = false;
            this.cmbSite.Properties.ValueMember = "Id";
            this.cmbSite.EditValueChanged += new System.EventHandler(this.cmbSite_EditValueChanged);
            // 
            // backgroundWorkerProducts
            // 
            this.backgroundWorkerProducts.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProducts_DoWork);
            // 
            // backgroundWorkerSites
            // 
            this.backgroundWorkerSites.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSites_DoWork);
            // 
            // frmGetAvailableResourcesFromCosmos
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbSite);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lblSite);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetAvailableResourcesFromCosmos";
            this.Load += new System.EventHandler(this.frmGetAvailableResourcesFromCosmos_Load);
            this.Shown += new System.EventHandler(this.frmGetAvailableResourcesFromCosmos_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSite.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSelect;
        private DevExpress.XtraEditors.LabelControl lblSite;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
        private DevExpress.XtraEditors.LookUpEdit cmbSite;
        private System.ComponentModel.BackgroundWorker backgroundWorkerProducts;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSites;
    }
}
