namespace Galmevo.SPTunnels.Ncvib.Forms
{
    partial class ucNcvibWebServiceConnector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucNcvibWebServiceConnector));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelProxySettings = new DevExpress.XtraEditors.LabelControl();
            this.btnChangeProxy = new DevExpress.XtraEditors.SimpleButton();
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.comboServerAddress = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.comboServerAddress.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelProxySettings
            // 
            this.labelProxySettings.Appearance.Options.UseTextOptions = true;
            this.labelProxySettings.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelProxySettings.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelProxySettings, "labelProxySettings");
            this.labelProxySettings.Name = "labelProxySettings";
            // 
            // btnChangeProxy
            // 
            resources.ApplyResources(this.btnChangeProxy, "btnChangeProxy");
            this.btnChangeProxy.Name = "btnChangeProxy";
            this.btnChangeProxy.Click += new System.EventHandler(this.btnChangeProxy_Click);
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // comboServerAddress
            // 
            resources.ApplyResources(this.comboServerAddress, "comboServerAddress");
            this.comboServerAddress.Name = "comboServerAddress";
            this.comboServerAddress.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboServerAddress.Properties.Buttons"))))});
            this.comboServerAddress.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ucNcvibWebServiceConnector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboServerAddress);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.btnChangeProxy);
            this.Controls.Add(this.labelProxySettings);
            this.Controls.Add(this.labelControl1);
            this.Name = "ucNcvibWebServiceConnector";
            ((System.ComponentModel.ISupportInitialize)(this.comboServerAddress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelProxySettings;
        private DevExpress.XtraEditors.SimpleButton btnChangeProxy;
        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraEditors.ComboBoxEdit comboServerAddress;
    }
}
