namespace Galmevo.SPTunnels.Forms
{
    partial class ucTunnelScanTools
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucTunnelScanTools));
            this.btnGetScanSections = new DevExpress.XtraEditors.SimpleButton();
            this.btnGetDesignSections = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearProfiles = new DevExpress.XtraEditors.SimpleButton();
            this.btnGetAsDrilledSections = new DevExpress.XtraEditors.SimpleButton();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.editSectionSmoothness = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.btnGetShotcreteSections = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.editSectionSmoothness.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnGetScanSections
            // 
            resources.ApplyResources(this.btnGetScanSections, "btnGetScanSections");
            this.btnGetScanSections.Name = "btnGetScanSections";
            this.btnGetScanSections.Click += new System.EventHandler(this.btnGetScanProfiles_Click);
            // 
            // btnGetDesignSections
            // 
            resources.ApplyResources(this.btnGetDesignSections, "btnGetDesignSections");
            this.btnGetDesignSections.Name = "btnGetDesignSections";
            this.btnGetDesignSections.Click += new System.EventHandler(this.btnGetDesignProfiles_Click);
            // 
            // btnClearProfiles
            // 
            resources.ApplyResources(this.btnClearProfiles, "btnClearProfiles");
            this.btnClearProfiles.Name = "btnClearProfiles";
            this.btnClearProfiles.Click += new System.EventHandler(this.btnClearProfiles_Click);
            // 
            // btnGetAsDrilledSections
            // 
            resources.ApplyResources(this.btnGetAsDrilledSections, "btnGetAsDrilledSections");
            this.btnGetAsDrilledSections.Name = "btnGetAsDrilledSections";
            this.btnGetAsDrilledSections.Click += new System.EventHandler(this.btnGetAsDrilledProfiles_Click);
            //
            // labelUnitStr1
            //
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            //
            // editSectionSmoothness
            //
            resources.ApplyResources(this.editSectionSmoothness, "editSectionSmoothness");
            this.editSectionSmoothness.Name = "editSectionSmoothness";
            this.editSectionSmoothness.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editSectionSmoothness.Properties.Buttons"))))});
            this.editSectionSmoothness.Properties.DisplayFormat.FormatString = "F2";
            this.editSectionSmoothness.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editSectionSmoothness.Properties.EditFormat.FormatString = "F2";
            this.editSectionSmoothness.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editSectionSmoothness.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.editSectionSmoothness.Properties.MaxValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.editSectionSmoothness.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.editSectionSmoothness.EditValueChanged += new System.EventHandler(this.editSectionSmoothness_EditValueChanged);
            //
            // labelControl4
            //
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // btnGetShotcreteSections
            // 
            resources.ApplyResources(this.btnGetShotcreteSections, "btnGetShotcreteSections");
            this.btnGetShotcreteSections.Name = "btnGetShotcreteSections";
            this.btnGetShotcreteSections.Click += new System.EventHandler(this.btnGetShotcreteSections_Click);
            // 
            // ucTunnelScanTools
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnGetShotcreteSections);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.editSectionSmoothness);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.btnGetAsDrilledSections);
            this.Controls.Add(this.btnClearProfiles);
            this.Controls.Add(this.btnGetDesignSections);
            this.Controls.Add(this.btnGetScanSections);
            this.Name = "ucTunnelScanTools";
            this.Load += new System.EventHandler(this.ucTunnelScanTools_Load);
            ((System.ComponentModel.ISupportInitialize)(this.editSectionSmoothness.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnGetScanSections;
        private DevExpress.XtraEditors.SimpleButton btnGetDesignSections;
        private DevExpress.XtraEditors.SimpleButton btnClearProfiles;
        private DevExpress.XtraEditors.SimpleButton btnGetAsDrilledSections;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.SpinEdit editSectionSmoothness;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton btnGetShotcreteSections;
        
    }
}
