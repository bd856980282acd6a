namespace Galmevo.SPCommon.IkonDigital
{
	partial class frmIkonDigitalDownloadHelix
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.btnClose = new global::DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager = new global::DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
			this.gridControl1 = new global::DevExpress.XtraGrid.GridControl();
			this.gridView1 = new global::DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new global::DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new global::DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new global::DevExpress.XtraGrid.Columns.GridColumn();
			this.labelControl1 = new global::DevExpress.XtraEditors.LabelControl();
			this.labelAssignedSite = new global::DevExpress.XtraEditors.LabelControl();
			this.labelPlanName = new global::DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new global::DevExpress.XtraEditors.LabelControl();
			this.btnDownloadFile = new global::DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(298, 347);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Cancel";
			// 
			// splashScreenManager
			// 
			this.splashScreenManager.ClosingDelay = 500;
			// 
			// gridControl1
			// 
			this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl1.Location = new System.Drawing.Point(12, 65);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(361, 264);
			this.gridControl1.TabIndex = 11;
			this.gridControl1.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn2,
			this.gridColumn3});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowAddRows = global::DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AllowDeleteRows = global::DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsBehavior.ReadOnly = true;
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.SelectionChanged += new global::DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "Username";
			this.gridColumn1.FieldName = "UploadedByFullName";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			// 
			// gridColumn2
			// 
			this.gridColumn2.Caption = "Device";
			this.gridColumn2.FieldName = "DeviceName";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			// 
			// gridColumn3
			// 
			this.gridColumn3.Caption = "Date modified";
			this.gridColumn3.DisplayFormat.FormatString = "d";
			this.gridColumn3.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.DateTime;
			this.gridColumn3.FieldName = "DateModified";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 2;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(16, 11);
			this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(47, 13);
			this.labelControl1.TabIndex = 12;
			this.labelControl1.Text = "Site name";
			// 
			// labelAssignedSite
			// 
			this.labelAssignedSite.Location = new System.Drawing.Point(109, 11);
			this.labelAssignedSite.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.labelAssignedSite.Name = "labelAssignedSite";
			this.labelAssignedSite.Size = new System.Drawing.Size(78, 13);
			this.labelAssignedSite.TabIndex = 13;
			this.labelAssignedSite.Text = "No site assigned";
			// 
			// labelPlanName
			// 
			this.labelPlanName.Location = new System.Drawing.Point(109, 37);
			this.labelPlanName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.labelPlanName.Name = "labelPlanName";
			this.labelPlanName.Size = new System.Drawing.Size(83, 13);
			this.labelPlanName.TabIndex = 15;
			this.labelPlanName.Text = "Not uploaded yet";
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(16, 37);
			this.labelControl3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(49, 13);
			this.labelControl3.TabIndex = 14;
			this.labelControl3.Text = "Plan name";
			// 
			// btnDownloadFile
			// 
			this.btnDownloadFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDownloadFile.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnDownloadFile.Location = new System.Drawing.Point(183, 347);
			this.btnDownloadFile.Name = "btnDownloadFile";
			this.btnDownloadFile.Size = new System.Drawing.Size(109, 23);
			this.btnDownloadFile.TabIndex = 23;
			this.btnDownloadFile.Text = "Download file";
			// 
			// frmIkonDigitalDownloadHelix
			// 
			this.AcceptButton = this.btnDownloadFile;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(385, 382);
			this.Controls.Add(this.btnDownloadFile);
			this.Controls.Add(this.labelPlanName);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.labelAssignedSite);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmIkonDigitalDownloadHelix";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "i-kon Digital download file";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmIkonDigitalSelectSite_FormClosing);
			this.Load += new System.EventHandler(this.frmIkonDigitalSelectSite_Load);
			this.Shown += new System.EventHandler(this.frmIkonDigitalSelectSite_Shown);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private global::DevExpress.XtraEditors.SimpleButton btnClose;
		private global::DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
		private global::DevExpress.XtraGrid.GridControl gridControl1;
		private global::DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private global::DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private global::DevExpress.XtraEditors.LabelControl labelControl1;
		private global::DevExpress.XtraEditors.LabelControl labelAssignedSite;
		private global::DevExpress.XtraEditors.LabelControl labelPlanName;
		private global::DevExpress.XtraEditors.LabelControl labelControl3;
		private global::DevExpress.XtraEditors.SimpleButton btnDownloadFile;
	}
}
