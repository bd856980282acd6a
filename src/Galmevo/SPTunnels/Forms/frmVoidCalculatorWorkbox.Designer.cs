namespace Galmevo.SPTunnels.Forms
{
    partial class frmVoidCalculatorWorkbox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVoidCalculatorWorkbox));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelMode1Description = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelRockArea = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelVoidArea = new DevExpress.XtraEditors.LabelControl();
            this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelVoidRatio = new DevExpress.XtraEditors.LabelControl();
            this.btnReset = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.labelNoVoidHoles = new DevExpress.XtraEditors.LabelControl();
            this.btnSetHoleTypes = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl1.Appearance.ForeColor")));
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelMode1Description
            // 
            this.labelMode1Description.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelMode1Description, "labelMode1Description");
            this.labelMode1Description.Name = "labelMode1Description";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl3.Appearance.Font")));
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelRockArea
            // 
            this.labelRockArea.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelRockArea.Appearance.Font")));
            this.labelRockArea.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelRockArea, "labelRockArea");
            this.labelRockArea.Name = "labelRockArea";
            // 
            // labelUnitStr1
            // 
            this.labelUnitStr1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelUnitStr1.Appearance.Font")));
            resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
            this.labelUnitStr1.Name = "labelUnitStr1";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl6.Appearance.Font")));
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelVoidArea
            // 
            this.labelVoidArea.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelVoidArea.Appearance.Font")));
            this.labelVoidArea.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelVoidArea, "labelVoidArea");
            this.labelVoidArea.Name = "labelVoidArea";
            // 
            // labelUnitStr2
            // 
            this.labelUnitStr2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelUnitStr2.Appearance.Font")));
            resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
            this.labelUnitStr2.Name = "labelUnitStr2";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl9.Appearance.Font")));
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // labelVoidRatio
            // 
            this.labelVoidRatio.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelVoidRatio.Appearance.Font")));
            this.labelVoidRatio.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelVoidRatio, "labelVoidRatio");
            this.labelVoidRatio.Name = "labelVoidRatio";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // checkEdit1
            // 
            resources.ApplyResources(this.checkEdit1, "checkEdit1");
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            this.checkEdit1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEdit1.Properties.RadioGroupIndex = 0;
            this.checkEdit1.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // checkEdit2
            // 
            resources.ApplyResources(this.checkEdit2, "checkEdit2");
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = resources.GetString("checkEdit2.Properties.Caption");
            this.checkEdit2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEdit2.Properties.RadioGroupIndex = 0;
            this.checkEdit2.TabStop = false;
            this.checkEdit2.CheckedChanged += new System.EventHandler(this.checkEdit2_CheckedChanged);
            // 
            // checkEdit3
            // 
            resources.ApplyResources(this.checkEdit3, "checkEdit3");
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = resources.GetString("checkEdit3.Properties.Caption");
            this.checkEdit3.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEdit3.Properties.RadioGroupIndex = 0;
            this.checkEdit3.TabStop = false;
            this.checkEdit3.CheckedChanged += new System.EventHandler(this.checkEdit3_CheckedChanged);
            // 
            // labelNoVoidHoles
            // 
            this.labelNoVoidHoles.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelNoVoidHoles.Appearance.ForeColor")));
            this.labelNoVoidHoles.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelNoVoidHoles, "labelNoVoidHoles");
            this.labelNoVoidHoles.Name = "labelNoVoidHoles";
            // 
            // btnSetHoleTypes
            // 
            resources.ApplyResources(this.btnSetHoleTypes, "btnSetHoleTypes");
            this.btnSetHoleTypes.Name = "btnSetHoleTypes";
            this.btnSetHoleTypes.Click += new System.EventHandler(this.btnSetHoleTypes_Click);
            // 
            // frmVoidCalculatorWorkbox
            // 
            this.Appearance.Options.UseTextOptions = true;
            this.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSetHoleTypes);
            this.Controls.Add(this.labelNoVoidHoles);
            this.Controls.Add(this.checkEdit3);
            this.Controls.Add(this.checkEdit2);
            this.Controls.Add(this.checkEdit1);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.labelVoidRatio);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelUnitStr2);
            this.Controls.Add(this.labelVoidArea);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelUnitStr1);
            this.Controls.Add(this.labelRockArea);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelMode1Description);
            this.Controls.Add(this.labelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVoidCalculatorWorkbox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmVoidCalculatorWorkbox_FormClosing);
            this.Load += new System.EventHandler(this.frmVoidCalculatorWorkbox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelMode1Description;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelRockArea;
        private DevExpress.XtraEditors.LabelControl labelUnitStr1;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelVoidArea;
        private DevExpress.XtraEditors.LabelControl labelUnitStr2;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelVoidRatio;
        private DevExpress.XtraEditors.SimpleButton btnReset;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private DevExpress.XtraEditors.LabelControl labelNoVoidHoles;
        private DevExpress.XtraEditors.SimpleButton btnSetHoleTypes;
    }
}
