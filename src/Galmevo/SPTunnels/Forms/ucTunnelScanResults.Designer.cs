namespace Galmevo.SPTunnels.Forms
{
    partial class ucTunnelScanResults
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucTunnelScanResults));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelProfileVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelDesignedVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
            this.labelAsDrilledVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr4 = new DevExpress.XtraEditors.LabelControl();
            this.labelBlastedVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelLongitudinalMetric = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.labelSmoothnessMetric = new DevExpress.XtraEditors.LabelControl();
            this.labelUnderbreakMetric = new DevExpress.XtraEditors.LabelControl();
            this.labelOverbreakMetric = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr8 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr7 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr6 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr5 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr9 = new DevExpress.XtraEditors.LabelControl();
            this.labelVolumeDifference = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.comboMetrics = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelVolumeDifferencePercent = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr11 = new DevExpress.XtraEditors.LabelControl();
            this.labelBlastedVolumeWithFace = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr13 = new DevExpress.XtraEditors.LabelControl();
            this.labelShotcreteVolumeWithFace = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr12 = new DevExpress.XtraEditors.LabelControl();
            this.labelShotcreteVolume = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.btnExportMetrics = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.comboMetrics.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelProfileVolume
            // 
            this.labelProfileVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelProfileVolume, "labelProfileVolume");
            this.labelProfileVolume.Name = "labelProfileVolume";
            // 
            // labelUnitStr1
            // 
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelUnitStr2
            // 
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // labelDesignedVolume
            // 
            this.labelDesignedVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelDesignedVolume, "labelDesignedVolume");
            this.labelDesignedVolume.Name = "labelDesignedVolume";
            // 
            // labelUnitStr3
            // 
            resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
            this.labelUnitStr3.Name = "labelUnitStr3";
            // 
            // labelAsDrilledVolume
            // 
            this.labelAsDrilledVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelAsDrilledVolume, "labelAsDrilledVolume");
            this.labelAsDrilledVolume.Name = "labelAsDrilledVolume";
            // 
            // labelUnitStr4
            // 
            resources.ApplyResources(this.labelUnitStr4, "labelUnitStr4");
            this.labelUnitStr4.Name = "labelUnitStr4";
            // 
            // labelBlastedVolume
            // 
            this.labelBlastedVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelBlastedVolume, "labelBlastedVolume");
            this.labelBlastedVolume.Name = "labelBlastedVolume";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl6.Appearance.Font")));
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelLongitudinalMetric
            // 
            this.labelLongitudinalMetric.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelLongitudinalMetric, "labelLongitudinalMetric");
            this.labelLongitudinalMetric.Name = "labelLongitudinalMetric";
            this.labelLongitudinalMetric.ToolTipController = this.toolTipController1;
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 8000;
            // 
            // labelSmoothnessMetric
            // 
            this.labelSmoothnessMetric.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelSmoothnessMetric, "labelSmoothnessMetric");
            this.labelSmoothnessMetric.Name = "labelSmoothnessMetric";
            this.labelSmoothnessMetric.ToolTipController = this.toolTipController1;
            // 
            // labelUnderbreakMetric
            // 
            this.labelUnderbreakMetric.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelUnderbreakMetric, "labelUnderbreakMetric");
            this.labelUnderbreakMetric.Name = "labelUnderbreakMetric";
            this.labelUnderbreakMetric.ToolTipController = this.toolTipController1;
            // 
            // labelOverbreakMetric
            // 
            this.labelOverbreakMetric.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelOverbreakMetric, "labelOverbreakMetric");
            this.labelOverbreakMetric.Name = "labelOverbreakMetric";
            this.labelOverbreakMetric.ToolTipController = this.toolTipController1;
            // 
            // labelControl11
            // 
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.ToolTipController = this.toolTipController1;
            // 
            // labelControl12
            // 
            resources.ApplyResources(this.labelControl12, "labelControl12");
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.ToolTipController = this.toolTipController1;
            // 
            // labelControl13
            // 
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.ToolTipController = this.toolTipController1;
            // 
            // labelControl14
            // 
            resources.ApplyResources(this.labelControl14, "labelControl14");
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.ToolTipController = this.toolTipController1;
            // 
            // labelUnitStr8
            // 
            resources.ApplyResources(this.labelUnitStr8, "labelUnitStr8");
            this.labelUnitStr8.Name = "labelUnitStr8";
            // 
            // labelUnitStr7
            // 
            resources.ApplyResources(this.labelUnitStr7, "labelUnitStr7");
            this.labelUnitStr7.Name = "labelUnitStr7";
            // 
            // labelUnitStr6
            // 
            resources.ApplyResources(this.labelUnitStr6, "labelUnitStr6");
            this.labelUnitStr6.Name = "labelUnitStr6";
            // 
            // labelUnitStr5
            // 
            resources.ApplyResources(this.labelUnitStr5, "labelUnitStr5");
            this.labelUnitStr5.Name = "labelUnitStr5";
            // 
            // labelUnitStr9
            // 
            resources.ApplyResources(this.labelUnitStr9, "labelUnitStr9");
            this.labelUnitStr9.Name = "labelUnitStr9";
            // 
            // labelVolumeDifference
            // 
            this.labelVolumeDifference.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelVolumeDifference, "labelVolumeDifference");
            this.labelVolumeDifference.Name = "labelVolumeDifference";
            // 
            // labelControl15
            // 
            resources.ApplyResources(this.labelControl15, "labelControl15");
            this.labelControl15.Name = "labelControl15";
            // 
            // comboMetrics
            // 
            resources.ApplyResources(this.comboMetrics, "comboMetrics");
            this.comboMetrics.Name = "comboMetrics";
            this.comboMetrics.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboMetrics.Properties.Buttons"))))});
            this.comboMetrics.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboMetrics.SelectedIndexChanged += new System.EventHandler(this.comboMetrics_SelectedIndexChanged);
            // 
            // labelVolumeDifferencePercent
            // 
            this.labelVolumeDifferencePercent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelVolumeDifferencePercent, "labelVolumeDifferencePercent");
            this.labelVolumeDifferencePercent.Name = "labelVolumeDifferencePercent";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelUnitStr11
            // 
            resources.ApplyResources(this.labelUnitStr11, "labelUnitStr11");
            this.labelUnitStr11.Name = "labelUnitStr11";
            // 
            // labelBlastedVolumeWithFace
            // 
            this.labelBlastedVolumeWithFace.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelBlastedVolumeWithFace, "labelBlastedVolumeWithFace");
            this.labelBlastedVolumeWithFace.Name = "labelBlastedVolumeWithFace";
            // 
            // labelControl10
            // 
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // labelUnitStr13
            // 
            resources.ApplyResources(this.labelUnitStr13, "labelUnitStr13");
            this.labelUnitStr13.Name = "labelUnitStr13";
            // 
            // labelShotcreteVolumeWithFace
            // 
            this.labelShotcreteVolumeWithFace.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelShotcreteVolumeWithFace, "labelShotcreteVolumeWithFace");
            this.labelShotcreteVolumeWithFace.Name = "labelShotcreteVolumeWithFace";
            // 
            // labelControl16
            // 
            resources.ApplyResources(this.labelControl16, "labelControl16");
            this.labelControl16.Name = "labelControl16";
            // 
            // labelUnitStr12
            // 
            resources.ApplyResources(this.labelUnitStr12, "labelUnitStr12");
            this.labelUnitStr12.Name = "labelUnitStr12";
            // 
            // labelShotcreteVolume
            // 
            this.labelShotcreteVolume.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelShotcreteVolume, "labelShotcreteVolume");
            this.labelShotcreteVolume.Name = "labelShotcreteVolume";
            // 
            // labelControl19
            // 
            resources.ApplyResources(this.labelControl19, "labelControl19");
            this.labelControl19.Name = "labelControl19";
            // 
            // btnExportMetrics
            // 
            resources.ApplyResources(this.btnExportMetrics, "btnExportMetrics");
            this.btnExportMetrics.Name = "btnExportMetrics";
            this.btnExportMetrics.Click += new System.EventHandler(this.btnExportMetrics_Click);
            // 
            // ucTunnelScanResults
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExportMetrics);
            this.Controls.Add(this.labelUnitStr13);
            this.Controls.Add(this.labelShotcreteVolumeWithFace);
            this.Controls.Add(this.labelControl16);
            this.Controls.Add(this.labelUnitStr12);
            this.Controls.Add(this.labelShotcreteVolume);
            this.Controls.Add(this.labelControl19);
            this.Controls.Add(this.labelUnitStr11);
            this.Controls.Add(this.labelBlastedVolumeWithFace);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelVolumeDifferencePercent);
            this.Controls.Add(this.comboMetrics);
            this.Controls.Add(this.labelUnitStr9);
            this.Controls.Add(this.labelVolumeDifference);
            this.Controls.Add(this.labelControl15);
            this.Controls.Add(this.labelUnitStr8);
            this.Controls.Add(this.labelUnitStr7);
            this.Controls.Add(this.labelUnitStr6);
            this.Controls.Add(this.labelUnitStr5);
            this.Controls.Add(this.labelLongitudinalMetric);
            this.Controls.Add(this.labelSmoothnessMetric);
            this.Controls.Add(this.labelUnderbreakMetric);
            this.Controls.Add(this.labelOverbreakMetric);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.labelControl12);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.labelControl14);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelUnitStr4);
            this.Controls.Add(this.labelBlastedVolume);
            this.Controls.Add(this.labelUnitStr3);
            this.Controls.Add(this.labelAsDrilledVolume);
            this.Controls.Add(this.labelUnitStr2);
            this.Controls.Add(this.labelDesignedVolume);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.labelProfileVolume);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Name = "ucTunnelScanResults";
            this.Load += new System.EventHandler(this.ucTunnelScanResults_Load);
            ((System.ComponentModel.ISupportInitialize)(this.comboMetrics.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelProfileVolume;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.LabelControl labelDesignedVolume;
        private DevExpress.XtraEditors.LabelControl labelUnitStr3;
        private DevExpress.XtraEditors.LabelControl labelAsDrilledVolume;
        private DevExpress.XtraEditors.LabelControl labelUnitStr4;
        private DevExpress.XtraEditors.LabelControl labelBlastedVolume;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelLongitudinalMetric;
        private DevExpress.XtraEditors.LabelControl labelSmoothnessMetric;
        private DevExpress.XtraEditors.LabelControl labelUnderbreakMetric;
        private DevExpress.XtraEditors.LabelControl labelOverbreakMetric;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelUnitStr8;
        private DevExpress.XtraEditors.LabelControl labelUnitStr7;
        private DevExpress.XtraEditors.LabelControl labelUnitStr6;
        private DevExpress.XtraEditors.LabelControl labelUnitStr5;
        private DevExpress.XtraEditors.LabelControl labelUnitStr9;
        private DevExpress.XtraEditors.LabelControl labelVolumeDifference;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.ComboBoxEdit comboMetrics;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.LabelControl labelVolumeDifferencePercent;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelUnitStr11;
        private DevExpress.XtraEditors.LabelControl labelBlastedVolumeWithFace;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelUnitStr13;
        private DevExpress.XtraEditors.LabelControl labelShotcreteVolumeWithFace;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelUnitStr12;
        private DevExpress.XtraEditors.LabelControl labelShotcreteVolume;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.SimpleButton btnExportMetrics;
    }
}
