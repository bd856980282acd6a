namespace Cosmos.XApi
{
    partial class frmExportPlan2
    {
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
            this.components = new System.ComponentModel.Container();
            this.lblSite = new DevExpress.XtraEditors.LabelControl();
            this.lblPlanName = new DevExpress.XtraEditors.LabelControl();
            this.txtPlanName = new DevExpress.XtraEditors.TextEdit();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
            this.cmbSite = new DevExpress.XtraEditors.LookUpEdit();
            this.chkExportLoadingRules = new DevExpress.XtraEditors.CheckEdit();
            this.chkExportTolerances = new DevExpress.XtraEditors.CheckEdit();
            this.backgroundWorkerSites = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerPlans = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerProducts = new System.ComponentModel.BackgroundWorker();
            this.checkExportSurfaceTieUp = new DevExpress.XtraEditors.CheckEdit();
            this.labelDisabledExceptInAlpha = new DevExpress.XtraEditors.LabelControl();
            this.checkExportDeckActuals = new DevExpress.XtraEditors.CheckEdit();
            this.backgroundWorkerDeckActuals = new System.ComponentModel.BackgroundWorker();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelHintSurfaceTieup = new DevExpress.XtraEditors.LabelControl();
            this.labelHintActualLoading = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.backgroundWorkerPlanPreparation = new System.ComponentModel.BackgroundWorker();
            this.labBlastControlLicenceWarning = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lblSite
            // 
            this.lblSite.Location = new System.Drawing.Point(12, 15);
            this.lblSite.Name = "lblSite";
            this.lblSite.Text = "Site";
            // 
            // cmbSite
            // 
            this.cmbSite.Location = new System.Drawing.Point(110, 12);
            this.cmbSite.Name = "cmbSite";
            this.cmbSite.Size = new System.Drawing.Size(300, 20);
            this.cmbSite.Properties.DisplayMember = "Name";
            this.cmbSite.Properties.ValueMember = "Id";
            this.cmbSite.EditValueChanged += new System.EventHandler(this.field_EditValueChanged);
            // 
            // lblPlanName
            // 
            this.lblPlanName.Location = new System.Drawing.Point(12, 45);
            this.lblPlanName.Name = "lblPlanName";
            this.lblPlanName.Text = Galmevo.SPCommon.Properties.StrResources.stExportPlanName;
            // 
            // txtPlanName
            // 
            this.txtPlanName.Location = new System.Drawing.Point(110, 42);
            this.txtPlanName.Name = "txtPlanName";
            this.txtPlanName.Size = new System.Drawing.Size(300, 20);
            this.txtPlanName.EditValueChanged += new System.EventHandler(this.txtPlanName_EditValueChanged);
            this.txtPlanName.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtPlanName_EditValueChanging);
            // 
            // chkExportLoadingRules
            // 
            this.chkExportLoadingRules.Location = new System.Drawing.Point(110, 74);
            this.chkExportLoadingRules.Name = "chkExportLoadingRules";
            this.chkExportLoadingRules.Size = new System.Drawing.Size(300, 19);
            this.chkExportLoadingRules.Properties.Caption = "Loading rules";
            // 
            // chkExportTolerances
            // 
            this.chkExportTolerances.Location = new System.Drawing.Point(110, 99);
            this.chkExportTolerances.Name = "chkExportTolerances";
            this.chkExportTolerances.Size = new System.Drawing.Size(300, 19);
            this.chkExportTolerances.Properties.Caption = "Tolerances";
            // 
            // checkExportSurfaceTieUp
            // 
            this.checkExportSurfaceTieUp.Location = new System.Drawing.Point(110, 124);
            this.checkExportSurfaceTieUp.Name = "checkExportSurfaceTieUp";
            this.checkExportSurfaceTieUp.Size = new System.Drawing.Size(300, 19);
            this.checkExportSurfaceTieUp.Properties.Caption = "Surface tie-up";
            // 
            // labelHintSurfaceTieup
            // 
            this.labelHintSurfaceTieup.Location = new System.Drawing.Point(416, 126);
            this.labelHintSurfaceTieup.Name = "labelHintSurfaceTieup";
            this.labelHintSurfaceTieup.Text = "?";
            // 
            // checkExportDeckActuals
            // 
            this.checkExportDeckActuals.Location = new System.Drawing.Point(110, 149);
            this.checkExportDeckActuals.Name = "checkExportDeckActuals";
            this.checkExportDeckActuals.Size = new System.Drawing.Size(300, 19);
            this.checkExportDeckActuals.Properties.Caption = "Actual loading";
            // 
            // labelHintActualLoading
            // 
            this.labelHintActualLoading.Location = new System.Drawing.Point(416, 151);
            this.labelHintActualLoading.Name = "labelHintActualLoading";
            this.labelHintActualLoading.Text = "?";
            // 
            // labelDisabledExceptInAlpha
            // 
            this.labelDisabledExceptInAlpha.Location = new System.Drawing.Point(110, 174);
            this.labelDisabledExceptInAlpha.Name = "labelDisabledExceptInAlpha";
            this.labelDisabledExceptInAlpha.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 77);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = "Export";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 174);
            this.labelControl2.Name = "labelControl2";
            // 
            // labBlastControlLicenceWarning
            // 
            this.labBlastControlLicenceWarning.Location = new System.Drawing.Point(12, 196);
            this.labBlastControlLicenceWarning.Name = "labBlastControlLicenceWarning";
            this.labBlastControlLicenceWarning.Visible = false;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(254, 222);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(335, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = Galmevo.SPCommon.Properties.StrResources.stCancel;
            // 
            // background workers
            // 
            this.backgroundWorkerSites.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSites_DoWork);
            this.backgroundWorkerPlans.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPlans_DoWork);
            this.backgroundWorkerProducts.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProducts_DoWork);
            this.backgroundWorkerDeckActuals.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerDeckActuals_DoWork);
            this.backgroundWorkerPlanPreparation.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPlanPreparation_DoWork);
            // 
            // frmExportPlan2
            // 
            this.AcceptButton = this.btnExport;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(436, 257);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.cmbSite);
            this.Controls.Add(this.lblPlanName);
            this.Controls.Add(this.txtPlanName);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.chkExportLoadingRules);
            this.Controls.Add(this.chkExportTolerances);
            this.Controls.Add(this.checkExportSurfaceTieUp);
            this.Controls.Add(this.labelHintSurfaceTieup);
            this.Controls.Add(this.checkExportDeckActuals);
            this.Controls.Add(this.labelHintActualLoading);
            this.Controls.Add(this.labelDisabledExceptInAlpha);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labBlastControlLicenceWarning);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportPlan2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmExportPlan_Load);
            this.Shown += new System.EventHandler(this.frmExportPlan_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
