namespace Galmevo.RMLibrary.Forms
{
    partial class ucRMLibraryPrefs
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucRMLibraryPrefs));
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.cbxRegion = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labRegion = new DevExpress.XtraEditors.LabelControl();
            this.chkBeta = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxRegion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBeta.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // cbxRegion
            // 
            resources.ApplyResources(this.cbxRegion, "cbxRegion");
            this.cbxRegion.Name = "cbxRegion";
            this.cbxRegion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxRegion.Properties.Buttons"))))});
            this.cbxRegion.Properties.Sorted = true;
            this.cbxRegion.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labRegion
            // 
            resources.ApplyResources(this.labRegion, "labRegion");
            this.labRegion.Name = "labRegion";
            // 
            // chkBeta
            // 
            resources.ApplyResources(this.chkBeta, "chkBeta");
            this.chkBeta.Name = "chkBeta";
            this.chkBeta.Properties.Caption = resources.GetString("chkBeta.Properties.Caption");
            // 
            // ucRMLibraryPrefs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkBeta);
            this.Controls.Add(this.labRegion);
            this.Controls.Add(this.cbxRegion);
            this.Controls.Add(this.labelHeading);
            this.Name = "ucRMLibraryPrefs";
            ((System.ComponentModel.ISupportInitialize)(this.cbxRegion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBeta.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraEditors.ComboBoxEdit cbxRegion;
        private DevExpress.XtraEditors.LabelControl labRegion;
        private DevExpress.XtraEditors.CheckEdit chkBeta;
    }
}
