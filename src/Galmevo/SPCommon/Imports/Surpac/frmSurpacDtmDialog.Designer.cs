namespace Galmevo.SPCommon.Imports.Surpac
{
    partial class frmSurpacDtmDialog
    {
        private System.ComponentModel.IContainer components;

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
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.checkReverseHoleCoordinates = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkReverseHoleCoordinates.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(130, 64);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(211, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // checkReverseHoleCoordinates
            // 
            this.checkReverseHoleCoordinates.Location = new System.Drawing.Point(21, 12);
            this.checkReverseHoleCoordinates.Name = "checkReverseHoleCoordinates";
            this.checkReverseHoleCoordinates.Properties.Caption = "Reverse hole coordinates";
            this.checkReverseHoleCoordinates.Size = new System.Drawing.Size(220, 20);
            this.checkReverseHoleCoordinates.TabIndex = 2;
            // 
            // frmSurpacDtmDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(298, 99);
            this.Controls.Add(this.checkReverseHoleCoordinates);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.Name = "frmSurpacDtmDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Surpac DTM file";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSurpacDtmDialog_FormClosing);
            this.Load += new System.EventHandler(this.frmSurpacDtmDialog_Load);
            this.Shown += new System.EventHandler(this.frmSurpacDtmDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.checkReverseHoleCoordinates.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.CheckEdit checkReverseHoleCoordinates;
    }
}
