namespace Galmevo.SHOTPlusUG.Forms
{
    partial class frmManualProductKeyActivation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManualProductKeyActivation));
            this.btnCopyClip2 = new DevExpress.XtraEditors.SimpleButton();
            this.editActReq = new DevExpress.XtraEditors.TextEdit();
            this.editManProductKey = new DevExpress.XtraEditors.TextEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.btnGenerateRequestCode = new DevExpress.XtraEditors.SimpleButton();
            this.btnActivateProductKey = new DevExpress.XtraEditors.SimpleButton();
            this.txtProductActivationKey = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labErrorMessage = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.editActReq.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editManProductKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProductActivationKey.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCopyClip2
            // 
            resources.ApplyResources(this.btnCopyClip2, "btnCopyClip2");
            this.btnCopyClip2.Name = "btnCopyClip2";
            // 
            // editActReq
            // 
            resources.ApplyResources(this.editActReq, "editActReq");
            this.editActReq.Name = "editActReq";
            // 
            // editManProductKey
            // 
            resources.ApplyResources(this.editManProductKey, "editManProductKey");
            this.editManProductKey.Name = "editManProductKey";
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl21, "labelControl21");
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Click += new System.EventHandler(this.labelControl21_Click);
            // 
            // labelControl20
            // 
            resources.ApplyResources(this.labelControl20, "labelControl20");
            this.labelControl20.Name = "labelControl20";
            // 
            // labelControl19
            // 
            resources.ApplyResources(this.labelControl19, "labelControl19");
            this.labelControl19.Name = "labelControl19";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl17.Appearance.Font")));
            this.labelControl17.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labelControl17.Appearance.ForeColor")));
            this.labelControl17.Appearance.Options.UseFont = true;
            this.labelControl17.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.labelControl17, "labelControl17");
            this.labelControl17.Name = "labelControl17";
            // 
            // btnGenerateRequestCode
            // 
            resources.ApplyResources(this.btnGenerateRequestCode, "btnGenerateRequestCode");
            this.btnGenerateRequestCode.Name = "btnGenerateRequestCode";
            this.btnGenerateRequestCode.Click += new System.EventHandler(this.btnGenerateRequestCode_Click);
            // 
            // btnActivateProductKey
            // 
            resources.ApplyResources(this.btnActivateProductKey, "btnActivateProductKey");
            this.btnActivateProductKey.Name = "btnActivateProductKey";
            this.btnActivateProductKey.Click += new System.EventHandler(this.btnActivateProductKey_Click);
            // 
            // txtProductActivationKey
            // 
            resources.ApplyResources(this.txtProductActivationKey, "txtProductActivationKey");
            this.txtProductActivationKey.Name = "txtProductActivationKey";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labErrorMessage
            // 
            this.labErrorMessage.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("labErrorMessage.Appearance.ForeColor")));
            this.labErrorMessage.Appearance.Options.UseForeColor = true;
            this.labErrorMessage.Appearance.Options.UseTextOptions = true;
            this.labErrorMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labErrorMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labErrorMessage, "labErrorMessage");
            this.labErrorMessage.Name = "labErrorMessage";
            // 
            // frmManualProductKeyActivation
            // 
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("frmManualProductKeyActivation.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labErrorMessage);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.btnActivateProductKey);
            this.Controls.Add(this.txtProductActivationKey);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnGenerateRequestCode);
            this.Controls.Add(this.btnCopyClip2);
            this.Controls.Add(this.editActReq);
            this.Controls.Add(this.editManProductKey);
            this.Controls.Add(this.labelControl21);
            this.Controls.Add(this.labelControl20);
            this.Controls.Add(this.labelControl19);
            this.Controls.Add(this.labelControl17);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManualProductKeyActivation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.frmManualProductKeyActivation_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.editActReq.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editManProductKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProductActivationKey.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnCopyClip2;
        private DevExpress.XtraEditors.TextEdit editActReq;
        private DevExpress.XtraEditors.TextEdit editManProductKey;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.SimpleButton btnGenerateRequestCode;
        private DevExpress.XtraEditors.SimpleButton btnActivateProductKey;
        private DevExpress.XtraEditors.TextEdit txtProductActivationKey;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labErrorMessage;
    }
}
