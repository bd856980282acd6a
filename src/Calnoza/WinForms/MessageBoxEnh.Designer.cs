namespace Calnoza.WinForms
{
    partial class MessageBoxEnh
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelIcon;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PanelControl panelCheckBox;
        private DevExpress.XtraEditors.PanelControl panelButtons;
        public DevExpress.XtraEditors.CheckEdit chkDontAskAgain;
        private DevExpress.XtraEditors.LabelControl labText;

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
            this.components = new System.ComponentModel.Container();
            this.panelIcon = new System.Windows.Forms.Panel();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panelCheckBox = new DevExpress.XtraEditors.PanelControl();
            this.chkDontAskAgain = new DevExpress.XtraEditors.CheckEdit();
            this.panelButtons = new DevExpress.XtraEditors.PanelControl();
            this.labText = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelCheckBox)).BeginInit();
            this.panelCheckBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontAskAgain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.SuspendLayout();
            // 
            // panelIcon
            // 
            this.panelIcon.BackColor = System.Drawing.Color.Transparent;
            this.panelIcon.Location = new System.Drawing.Point(12, 12);
            this.panelIcon.Name = "panelIcon";
            this.panelIcon.Size = new System.Drawing.Size(32, 32);
            this.panelIcon.TabIndex = 5;
            // 
            // panelCheckBox
            // 
            this.panelCheckBox.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.panelCheckBox.Appearance.Options.UseBackColor = true;
            this.panelCheckBox.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelCheckBox.Controls.Add(this.chkDontAskAgain);
            this.panelCheckBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelCheckBox.Location = new System.Drawing.Point(0, 101);
            this.panelCheckBox.Name = "panelCheckBox";
            this.panelCheckBox.Size = new System.Drawing.Size(406, 27);
            this.panelCheckBox.TabIndex = 10;
            // 
            // chkDontAskAgain
            // 
            this.chkDontAskAgain.Location = new System.Drawing.Point(10, 5);
            this.chkDontAskAgain.Name = "chkDontAskAgain";
            this.chkDontAskAgain.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkDontAskAgain.Properties.Appearance.Options.UseFont = true;
            this.chkDontAskAgain.Properties.AutoWidth = true;
            this.chkDontAskAgain.Properties.Caption = "Do not ask me again.";
            this.chkDontAskAgain.Size = new System.Drawing.Size(124, 20);
            this.chkDontAskAgain.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 128);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(406, 38);
            this.panelButtons.TabIndex = 11;
            // 
            // labText
            // 
            this.labText.AllowHtmlString = true;
            this.labText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labText.Location = new System.Drawing.Point(75, 13);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(253, 13);
            this.labText.TabIndex = 13;
            this.labText.Text = "labelControl1";
            this.labText.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.labText_HyperlinkClick);
            // 
            // MessageBoxEnh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 166);
            this.ControlBox = false;
            this.Controls.Add(this.labText);
            this.Controls.Add(this.panelCheckBox);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxEnh";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "...";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageBoxEnh_FormClosing);
            this.Load += new System.EventHandler(this.MessageBoxEnh_Load);
            this.Shown += new System.EventHandler(this.MessageBoxEnh_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.panelCheckBox)).EndInit();
            this.panelCheckBox.ResumeLayout(false);
            this.panelCheckBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontAskAgain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
