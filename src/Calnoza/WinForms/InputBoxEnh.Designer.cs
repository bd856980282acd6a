namespace Calnoza.WinForms
{
    partial class InputBoxEnh
    {
        /// <summary>
        /// Dispose of the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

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
            this.editInput = new DevExpress.XtraEditors.TextEdit();
            this.panelEdit = new DevExpress.XtraEditors.PanelControl();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.labText = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelCheckBox)).BeginInit();
            this.panelCheckBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontAskAgain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInput.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelEdit)).BeginInit();
            this.panelEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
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
            this.panelCheckBox.Size = new System.Drawing.Size(294, 27);
            this.panelCheckBox.TabIndex = 10;
            // 
            // chkDontAskAgain
            // 
            this.chkDontAskAgain.Location = new System.Drawing.Point(10, 5);
            this.chkDontAskAgain.Name = "chkDontAskAgain";
            this.chkDontAskAgain.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDontAskAgain.Properties.Appearance.Options.UseFont = true;
            this.chkDontAskAgain.Properties.AutoWidth = true;
            this.chkDontAskAgain.Properties.Caption = "Do not ask me again.";
            this.chkDontAskAgain.Size = new System.Drawing.Size(124, 20);
            this.chkDontAskAgain.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelButtons.Appearance.Options.UseBackColor = true;
            this.panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 128);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(294, 38);
            this.panelButtons.TabIndex = 11;
            // 
            // editInput
            // 
            this.editInput.Location = new System.Drawing.Point(57, 6);
            this.editInput.Name = "editInput";
            this.editInput.Size = new System.Drawing.Size(225, 20);
            this.editInput.TabIndex = 0;
            // 
            // panelEdit
            // 
            this.panelEdit.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.panelEdit.Appearance.Options.UseBackColor = true;
            this.panelEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelEdit.Controls.Add(this.editInput);
            this.panelEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEdit.Location = new System.Drawing.Point(0, 69);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(294, 32);
            this.panelEdit.TabIndex = 14;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // labText
            // 
            this.labText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labText.Location = new System.Drawing.Point(57, 12);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(225, 13);
            this.labText.TabIndex = 15;
            this.labText.Text = "labelControl1";
            // 
            // InputBoxEnh
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 166);
            this.ControlBox = false;
            this.Controls.Add(this.labText);
            this.Controls.Add(this.panelEdit);
            this.Controls.Add(this.panelCheckBox);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelIcon);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.Name = "InputBoxEnh";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InputBoxEnh_FormClosing);
            this.Load += new System.EventHandler(this.MessageBoxEnh_Load);
            this.Shown += new System.EventHandler(this.MessageBoxEnh_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.panelCheckBox)).EndInit();
            this.panelCheckBox.ResumeLayout(false);
            this.panelCheckBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontAskAgain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelEdit)).EndInit();
            this.panelEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Windows Form Designer generated fields

        /// <summary>
        /// name: components
        /// 
        /// <p>Required designer variable.</p>
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// name: panelIcon
        /// 
        /// <p>Panel to show icon.</p>
        /// </summary>
        private System.Windows.Forms.Panel panelIcon;

        private DevExpress.Utils.ToolTipController toolTipController1;

        private DevExpress.XtraEditors.PanelControl panelCheckBox;
        private DevExpress.XtraEditors.PanelControl panelButtons;
        public DevExpress.XtraEditors.CheckEdit chkDontAskAgain;
        private DevExpress.XtraEditors.PanelControl panelEdit;
        private DevExpress.XtraEditors.TextEdit editInput;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.LabelControl labText;
        #endregion

    }
}
