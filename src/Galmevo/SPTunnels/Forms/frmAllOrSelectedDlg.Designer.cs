namespace Galmevo.SPTunnels.Forms
{
    partial class frmAllOrSelectedDlg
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAllOrSelectedDlg));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.rgpItems = new DevExpress.XtraEditors.RadioGroup();
            this.checkRetainTiming = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.rgpItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkRetainTiming.Properties)).BeginInit();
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
            // rgpItems
            // 
            resources.ApplyResources(this.rgpItems, "rgpItems");
            this.rgpItems.Name = "rgpItems";
            this.rgpItems.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("rgpItems.Properties.Appearance.BackColor")));
            this.rgpItems.Properties.Appearance.Options.UseBackColor = true;
            this.rgpItems.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpItems.Properties.Items"), resources.GetString("rgpItems.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpItems.Properties.Items2"), resources.GetString("rgpItems.Properties.Items3"))});
            // 
            // checkRetainTiming
            // 
            resources.ApplyResources(this.checkRetainTiming, "checkRetainTiming");
            this.checkRetainTiming.Name = "checkRetainTiming";
            this.checkRetainTiming.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // frmAllOrSelectedDlg
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkRetainTiming);
            this.Controls.Add(this.rgpItems);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAllOrSelectedDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmAllOrSelectedDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAllOrSelectedDlg_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.rgpItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkRetainTiming.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.RadioGroup rgpItems;
        private DevExpress.XtraEditors.CheckEdit checkRetainTiming;
    }
}
