namespace Galmevo.CommonDesign.Forms
{
	partial class frmEditDesignTolerances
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditDesignTolerances));
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.gridTolerances = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnOverdrill = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEditOverdrill = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumnUnderdrill = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEditUnderdrill = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumnBackfill = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEditBackfill = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumnRedrill = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEditRedrill = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumnWetState = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEditWetState = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumnCollarXY = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEditCollarXY = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.gridTolerances)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverdrill)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderdrill)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditBackfill)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditRedrill)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditWetState)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditCollarXY)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// gridTolerances
			// 
			resources.ApplyResources(this.gridTolerances, "gridTolerances");
			this.gridTolerances.MainView = this.gridView1;
			this.gridTolerances.Name = "gridTolerances";
			this.gridTolerances.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemSpinEditBackfill,
			this.repositoryItemSpinEditRedrill,
			this.repositoryItemSpinEditCollarXY,
			this.repositoryItemSpinEditWetState,
			this.repositoryItemSpinEditOverdrill,
			this.repositoryItemSpinEditUnderdrill});
			this.gridTolerances.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumnName,
			this.gridColumnOverdrill,
			this.gridColumnUnderdrill,
			this.gridColumnBackfill,
			this.gridColumnRedrill,
			this.gridColumnWetState,
			this.gridColumnCollarXY});
			this.gridView1.GridControl = this.gridTolerances;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.Tag = "TOLERANCE";
			this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
			// 
			// gridColumnName
			// 
			resources.ApplyResources(this.gridColumnName, "gridColumnName");
			this.gridColumnName.FieldName = "HoleTypeName";
			this.gridColumnName.Name = "gridColumnName";
			this.gridColumnName.OptionsColumn.AllowEdit = false;
			this.gridColumnName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnName.OptionsColumn.AllowMove = false;
			this.gridColumnName.OptionsColumn.AllowShowHide = false;
			this.gridColumnName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnName.OptionsColumn.ReadOnly = true;
			this.gridColumnName.Tag = "";
			// 
			// gridColumnOverdrill
			// 
			resources.ApplyResources(this.gridColumnOverdrill, "gridColumnOverdrill");
			this.gridColumnOverdrill.ColumnEdit = this.repositoryItemSpinEditOverdrill;
			this.gridColumnOverdrill.FieldName = "Overdrill";
			this.gridColumnOverdrill.Name = "gridColumnOverdrill";
			this.gridColumnOverdrill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnOverdrill.OptionsColumn.AllowMove = false;
			this.gridColumnOverdrill.OptionsColumn.AllowShowHide = false;
			this.gridColumnOverdrill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnOverdrill.Tag = "TOLERANCE";
			// 
			// repositoryItemSpinEditOverdrill
			// 
			this.repositoryItemSpinEditOverdrill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.repositoryItemSpinEditOverdrill, "repositoryItemSpinEditOverdrill");
			this.repositoryItemSpinEditOverdrill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEditOverdrill.Buttons"))))});
			this.repositoryItemSpinEditOverdrill.Name = "repositoryItemSpinEditOverdrill";
			this.repositoryItemSpinEditOverdrill.Tag = "TOLERANCE";
			// 
			// gridColumnUnderdrill
			// 
			resources.ApplyResources(this.gridColumnUnderdrill, "gridColumnUnderdrill");
			this.gridColumnUnderdrill.ColumnEdit = this.repositoryItemSpinEditUnderdrill;
			this.gridColumnUnderdrill.FieldName = "Underdrill";
			this.gridColumnUnderdrill.Name = "gridColumnUnderdrill";
			this.gridColumnUnderdrill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnUnderdrill.OptionsColumn.AllowMove = false;
			this.gridColumnUnderdrill.OptionsColumn.AllowShowHide = false;
			this.gridColumnUnderdrill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnUnderdrill.Tag = "TOLERANCE";
			// 
			// repositoryItemSpinEditUnderdrill
			// 
			this.repositoryItemSpinEditUnderdrill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.repositoryItemSpinEditUnderdrill, "repositoryItemSpinEditUnderdrill");
			this.repositoryItemSpinEditUnderdrill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEditUnderdrill.Buttons"))))});
			this.repositoryItemSpinEditUnderdrill.Name = "repositoryItemSpinEditUnderdrill";
			this.repositoryItemSpinEditUnderdrill.Tag = "TOLERANCE";
			// 
			// gridColumnBackfill
			// 
			resources.ApplyResources(this.gridColumnBackfill, "gridColumnBackfill");
			this.gridColumnBackfill.ColumnEdit = this.repositoryItemSpinEditBackfill;
			this.gridColumnBackfill.FieldName = "Backfill";
			this.gridColumnBackfill.Name = "gridColumnBackfill";
			this.gridColumnBackfill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnBackfill.OptionsColumn.AllowMove = false;
			this.gridColumnBackfill.OptionsColumn.AllowShowHide = false;
			this.gridColumnBackfill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnBackfill.Tag = "TOLERANCE";
			// 
			// repositoryItemSpinEditBackfill
			// 
			this.repositoryItemSpinEditBackfill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.repositoryItemSpinEditBackfill, "repositoryItemSpinEditBackfill");
			this.repositoryItemSpinEditBackfill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEditBackfill.Buttons"))))});
			this.repositoryItemSpinEditBackfill.Name = "repositoryItemSpinEditBackfill";
			this.repositoryItemSpinEditBackfill.Tag = "ZEROABLE_TOLERANCE";
			// 
			// gridColumnRedrill
			// 
			resources.ApplyResources(this.gridColumnRedrill, "gridColumnRedrill");
			this.gridColumnRedrill.ColumnEdit = this.repositoryItemSpinEditRedrill;
			this.gridColumnRedrill.FieldName = "Redrill";
			this.gridColumnRedrill.Name = "gridColumnRedrill";
			this.gridColumnRedrill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnRedrill.OptionsColumn.AllowMove = false;
			this.gridColumnRedrill.OptionsColumn.AllowShowHide = false;
			this.gridColumnRedrill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnRedrill.Tag = "TOLERANCE";
			// 
			// repositoryItemSpinEditRedrill
			// 
			this.repositoryItemSpinEditRedrill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.repositoryItemSpinEditRedrill, "repositoryItemSpinEditRedrill");
			this.repositoryItemSpinEditRedrill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEditRedrill.Buttons"))))});
			this.repositoryItemSpinEditRedrill.Name = "repositoryItemSpinEditRedrill";
			this.repositoryItemSpinEditRedrill.Tag = "ZEROABLE_TOLERANCE";
			// 
			// gridColumnWetState
			// 
			resources.ApplyResources(this.gridColumnWetState, "gridColumnWetState");
			this.gridColumnWetState.ColumnEdit = this.repositoryItemSpinEditWetState;
			this.gridColumnWetState.FieldName = "WetState";
			this.gridColumnWetState.Name = "gridColumnWetState";
			this.gridColumnWetState.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnWetState.OptionsColumn.AllowMove = false;
			this.gridColumnWetState.OptionsColumn.AllowShowHide = false;
			this.gridColumnWetState.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnWetState.Tag = "TOLERANCE";
			// 
			// repositoryItemSpinEditWetState
			// 
			resources.ApplyResources(this.repositoryItemSpinEditWetState, "repositoryItemSpinEditWetState");
			this.repositoryItemSpinEditWetState.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEditWetState.Buttons"))))});
			this.repositoryItemSpinEditWetState.Name = "repositoryItemSpinEditWetState";
			this.repositoryItemSpinEditWetState.Tag = "WETSTATE_TOLERANCE";
			// 
			// gridColumnCollarXY
			// 
			resources.ApplyResources(this.gridColumnCollarXY, "gridColumnCollarXY");
			this.gridColumnCollarXY.ColumnEdit = this.repositoryItemSpinEditCollarXY;
			this.gridColumnCollarXY.FieldName = "CollarXY";
			this.gridColumnCollarXY.Name = "gridColumnCollarXY";
			this.gridColumnCollarXY.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnCollarXY.OptionsColumn.AllowMove = false;
			this.gridColumnCollarXY.OptionsColumn.AllowShowHide = false;
			this.gridColumnCollarXY.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnCollarXY.Tag = "COLLAR_TOLERANCE";
			// 
			// repositoryItemSpinEditCollarXY
			// 
			this.repositoryItemSpinEditCollarXY.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.repositoryItemSpinEditCollarXY, "repositoryItemSpinEditCollarXY");
			this.repositoryItemSpinEditCollarXY.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEditCollarXY.Buttons"))))});
			this.repositoryItemSpinEditCollarXY.Name = "repositoryItemSpinEditCollarXY";
			this.repositoryItemSpinEditCollarXY.Tag = "COLLAR_TOLERANCE";
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Appearance.ForeColor = System.Drawing.Color.Maroon;
			this.labelControl1.Appearance.Options.UseForeColor = true;
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.labelControl1.Name = "labelControl1";
			// 
			// frmEditDesignTolerances
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.gridTolerances);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditDesignTolerances";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditDesignTolerances_FormClosing);
			this.Load += new System.EventHandler(this.frmEditDesignTolerances_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridTolerances)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverdrill)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderdrill)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditBackfill)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditRedrill)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditWetState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditCollarXY)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraGrid.GridControl gridTolerances;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnBackfill;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditBackfill;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnRedrill;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditRedrill;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnCollarXY;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditCollarXY;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnWetState;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditWetState;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnOverdrill;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditOverdrill;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnderdrill;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditUnderdrill;
		private DevExpress.XtraEditors.LabelControl labelControl1;
	}
}
