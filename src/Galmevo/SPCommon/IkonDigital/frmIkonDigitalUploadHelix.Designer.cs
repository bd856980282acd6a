namespace Galmevo.SPCommon.IkonDigital
{
    partial class frmIkonDigitalUploadHelix
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
        private DevExpress.XtraEditors.SimpleButton btnGetFileList;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelAssignedSite;
        private DevExpress.XtraEditors.LabelControl labelPlanName;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SimpleButton btnUploadHelixFile;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelLastUpdated;
        private DevExpress.XtraEditors.LabelControl labelEnvironmentMismatchWarning;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
            this.btnGetFileList = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelAssignedSite = new DevExpress.XtraEditors.LabelControl();
            this.labelPlanName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnUploadHelixFile = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelLastUpdated = new DevExpress.XtraEditors.LabelControl();
            this.labelEnvironmentMismatchWarning = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(298, 147);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Cancel";
            // 
            // splashScreenManager
            // 
            this.splashScreenManager.ClosingDelay = 500;
            // 
            // btnGetFileList
            // 
            this.btnGetFileList.Location = new System.Drawing.Point(264, 58);
            this.btnGetFileList.Name = "btnGetFileList";
            this.btnGetFileList.Size = new System.Drawing.Size(109, 23);
            this.btnGetFileList.TabIndex = 10;
            this.btnGetFileList.Text = "Get file list";
            this.btnGetFileList.Visible = false;
            this.btnGetFileList.Click += new System.EventHandler(this.btnGetFileList_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(16, 11);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(47, 13);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Text = "Site name";
            // 
            // labelAssignedSite
            // 
            this.labelAssignedSite.Location = new System.Drawing.Point(113, 11);
            this.labelAssignedSite.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelAssignedSite.Name = "labelAssignedSite";
            this.labelAssignedSite.Size = new System.Drawing.Size(78, 13);
            this.labelAssignedSite.TabIndex = 13;
            this.labelAssignedSite.Text = "No site assigned";
            // 
            // labelPlanName
            // 
            this.labelPlanName.Location = new System.Drawing.Point(113, 37);
            this.labelPlanName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelPlanName.Name = "labelPlanName";
            this.labelPlanName.Size = new System.Drawing.Size(83, 13);
            this.labelPlanName.TabIndex = 15;
            this.labelPlanName.Text = "Not uploaded yet";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(16, 37);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(49, 13);
            this.labelControl3.TabIndex = 14;
            this.labelControl3.Text = "Plan name";
            // 
            // btnUploadHelixFile
            // 
            this.btnUploadHelixFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnUploadHelixFile.Location = new System.Drawing.Point(161, 147);
            this.btnUploadHelixFile.Name = "btnUploadHelixFile";
            this.btnUploadHelixFile.Size = new System.Drawing.Size(131, 23);
            this.btnUploadHelixFile.TabIndex = 21;
            this.btnUploadHelixFile.Text = "Upload i-kon Digital file";
            this.btnUploadHelixFile.Click += new System.EventHandler(this.btnUploadHelixFile_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(16, 63);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(63, 13);
            this.labelControl2.TabIndex = 22;
            this.labelControl2.Text = "Last updated";
            // 
            // labelLastUpdated
            // 
            this.labelLastUpdated.Location = new System.Drawing.Point(113, 63);
            this.labelLastUpdated.Name = "labelLastUpdated";
            this.labelLastUpdated.Size = new System.Drawing.Size(83, 13);
            this.labelLastUpdated.TabIndex = 23;
            this.labelLastUpdated.Text = "Not uploaded yet";
            // 
            // labelEnvironmentMismatchWarning
            // 
            this.labelEnvironmentMismatchWarning.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.labelEnvironmentMismatchWarning.Appearance.Options.UseForeColor = true;
            this.labelEnvironmentMismatchWarning.Appearance.Options.UseTextOptions = true;
            this.labelEnvironmentMismatchWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelEnvironmentMismatchWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelEnvironmentMismatchWarning.Location = new System.Drawing.Point(16, 87);
            this.labelEnvironmentMismatchWarning.Name = "labelEnvironmentMismatchWarning";
            this.labelEnvironmentMismatchWarning.Size = new System.Drawing.Size(357, 47);
            this.labelEnvironmentMismatchWarning.TabIndex = 24;
            this.labelEnvironmentMismatchWarning.Text = "The site associated with this blast plan cannot be reached. Please check your site" +
    " permissions and that you are using the correct BlastIQ environment.";
            // 
            // frmIkonDigitalUploadHelix
            // 
            this.AcceptButton = this.btnUploadHelixFile;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(385, 182);
            this.Controls.Add(this.labelEnvironmentMismatchWarning);
            this.Controls.Add(this.labelLastUpdated);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.btnUploadHelixFile);
            this.Controls.Add(this.labelPlanName);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelAssignedSite);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnGetFileList);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIkonDigitalUploadHelix";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "i-kon Digital upload file";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmIkonDigitalSelectSite_FormClosing);
            this.Load += new System.EventHandler(this.frmIkonDigitalSelectSite_Load);
            this.Shown += new System.EventHandler(this.frmIkonDigitalSelectSite_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
