namespace Galmevo.SPTunnels.Forms
{
    partial class frmEdevDuplicateDelay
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEdevDuplicateDelay));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.checkReorder = new DevExpress.XtraEditors.CheckEdit();
            this.checkClear = new DevExpress.XtraEditors.CheckEdit();
            this.checkCancel = new DevExpress.XtraEditors.CheckEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.checkReorder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkClear.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCancel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // checkReorder
            // 
            resources.ApplyResources(this.checkReorder, "checkReorder");
            this.checkReorder.Name = "checkReorder";
            this.checkReorder.Properties.Caption = resources.GetString("checkReorder.Properties.Caption");
            this.checkReorder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkReorder.Properties.RadioGroupIndex = 0;
            // 
            // checkClear
            // 
            resources.ApplyResources(this.checkClear, "checkClear");
            this.checkClear.Name = "checkClear";
            this.checkClear.Properties.Caption = resources.GetString("checkClear.Properties.Caption");
            this.checkClear.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkClear.Properties.RadioGroupIndex = 0;
            this.checkClear.TabStop = false;
            // 
            // checkCancel
            // 
            resources.ApplyResources(this.checkCancel, "checkCancel");
            this.checkCancel.Name = "checkCancel";
            this.checkCancel.Properties.Caption = resources.GetString("checkCancel.Properties.Caption");
            this.checkCancel.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkCancel.Properties.RadioGroupIndex = 0;
            this.checkCancel.TabStop = false;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmEdevDuplicateDelay
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.checkCancel);
            this.Controls.Add(this.checkClear);
            this.Controls.Add(this.checkReorder);
            this.Controls.Add(this.labelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEdevDuplicateDelay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmEdevDuplicateDelay_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEdevDuplicateDelay_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.checkReorder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkClear.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCancel.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit checkReorder;
        private DevExpress.XtraEditors.CheckEdit checkClear;
        private DevExpress.XtraEditors.CheckEdit checkCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
