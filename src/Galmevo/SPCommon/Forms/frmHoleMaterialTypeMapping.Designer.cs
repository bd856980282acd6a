namespace Galmevo.SPCommon.Forms
{
    partial class frmHoleMaterialTypeMapping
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
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.listLeft = new DevExpress.XtraEditors.ListBoxControl();
            this.listRight = new DevExpress.XtraEditors.ListBoxControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoveConnect = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.listMapped = new DevExpress.XtraEditors.ListBoxControl();
            this.btnMap = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnMapAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnAutoMap = new DevExpress.XtraEditors.SimpleButton();
            this.btnUnMapAll = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.listLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listMapped)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(667, 425);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(748, 425);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // listLeft
            // 
            this.listLeft.Location = new System.Drawing.Point(12, 31);
            this.listLeft.Name = "listLeft";
            this.listLeft.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listLeft.Size = new System.Drawing.Size(163, 361);
            this.listLeft.TabIndex = 2;
            this.listLeft.ToolTip = "Use Ctrl-click and Shift-click for extended selection";
            this.listLeft.SelectedIndexChanged += new System.EventHandler(this.listShotplus_SelectedIndexChanged);
            // 
            // listRight
            // 
            this.listRight.Location = new System.Drawing.Point(262, 31);
            this.listRight.Name = "listRight";
            this.listRight.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listRight.Size = new System.Drawing.Size(163, 361);
            this.listRight.TabIndex = 3;
            this.listRight.SelectedIndexChanged += new System.EventHandler(this.listBlastIQ_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(262, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(56, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "SHOTPlus™";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 12);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(45, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "BlastIQ™";
            // 
            // btnRemoveConnect
            // 
            this.btnRemoveConnect.Location = new System.Drawing.Point(431, 31);
            this.btnRemoveConnect.Name = "btnRemoveConnect";
            this.btnRemoveConnect.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveConnect.TabIndex = 12;
            this.btnRemoveConnect.Text = "<- Un-map";
            this.btnRemoveConnect.Click += new System.EventHandler(this.btnRemoveConnect_Click);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(512, 12);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(176, 13);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "Mapped (BlastIQ™ <-> SHOTPlus™)";
            // 
            // listMapped
            // 
            this.listMapped.Location = new System.Drawing.Point(512, 31);
            this.listMapped.Name = "listMapped";
            this.listMapped.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listMapped.Size = new System.Drawing.Size(311, 361);
            this.listMapped.TabIndex = 10;
            this.listMapped.SelectedIndexChanged += new System.EventHandler(this.listMapped_SelectedIndexChanged);
            // 
            // btnMap
            // 
            this.btnMap.Location = new System.Drawing.Point(181, 31);
            this.btnMap.Name = "btnMap";
            this.btnMap.Size = new System.Drawing.Size(75, 23);
            this.btnMap.TabIndex = 13;
            this.btnMap.Text = "Map ->";
            this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 430);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(174, 13);
            this.labelControl3.TabIndex = 14;
            this.labelControl3.Text = "Multi-select enabled for all listboxes.";
            // 
            // btnMapAll
            // 
            this.btnMapAll.Location = new System.Drawing.Point(181, 89);
            this.btnMapAll.Name = "btnMapAll";
            this.btnMapAll.Size = new System.Drawing.Size(75, 23);
            this.btnMapAll.TabIndex = 15;
            this.btnMapAll.Text = "Map all ->";
            this.btnMapAll.Click += new System.EventHandler(this.btnMapAll_Click);
            // 
            // btnAutoMap
            // 
            this.btnAutoMap.Location = new System.Drawing.Point(181, 60);
            this.btnAutoMap.Name = "btnAutoMap";
            this.btnAutoMap.Size = new System.Drawing.Size(75, 23);
            this.btnAutoMap.TabIndex = 16;
            this.btnAutoMap.Text = "Auto map ->";
            this.btnAutoMap.Click += new System.EventHandler(this.btnAutoMap_Click);
            // 
            // btnUnMapAll
            // 
            this.btnUnMapAll.Location = new System.Drawing.Point(431, 60);
            this.btnUnMapAll.Name = "btnUnMapAll";
            this.btnUnMapAll.Size = new System.Drawing.Size(75, 23);
            this.btnUnMapAll.TabIndex = 17;
            this.btnUnMapAll.Text = "<- Un-map all";
            this.btnUnMapAll.Click += new System.EventHandler(this.btnUnMapAll_Click);
            // 
            // frmHoleMaterialTypeMapping
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(835, 460);
            this.Controls.Add(this.btnUnMapAll);
            this.Controls.Add(this.btnAutoMap);
            this.Controls.Add(this.btnMapAll);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.btnMap);
            this.Controls.Add(this.btnRemoveConnect);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.listMapped);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.listRight);
            this.Controls.Add(this.listLeft);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHoleMaterialTypeMapping";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hole Type Mapping";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHoleMaterialTypeMapping_FormClosing);
            this.Load += new System.EventHandler(this.frmHoleMaterialTypeMapping_Load);
            this.Shown += new System.EventHandler(this.frmHoleMaterialTypeMapping_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.listLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listMapped)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.ListBoxControl listLeft;
        private DevExpress.XtraEditors.ListBoxControl listRight;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnRemoveConnect;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ListBoxControl listMapped;
        private DevExpress.XtraEditors.SimpleButton btnMap;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SimpleButton btnMapAll;
        private DevExpress.XtraEditors.SimpleButton btnAutoMap;
        private DevExpress.XtraEditors.SimpleButton btnUnMapAll;
    }
}
