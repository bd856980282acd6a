namespace Galmevo.CommonDesign.Forms
{
	partial class ucMaterialTypesPrefs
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucMaterialTypesPrefs));
			this.labelHeading = new DevExpress.XtraEditors.LabelControl();
			this.gridMaterialTypes = new DevExpress.XtraGrid.GridControl();
			this.viewMaterialTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colMaterialTypeLabel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMaterialTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repMaterialTypeName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.gridMaterialTypes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.viewMaterialTypes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repMaterialTypeName)).BeginInit();
			this.SuspendLayout();
			// 
			// labelHeading
			// 
			this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
			this.labelHeading.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.labelHeading, "labelHeading");
			this.labelHeading.Name = "labelHeading";
			// 
			// gridMaterialTypes
			// 
			resources.ApplyResources(this.gridMaterialTypes, "gridMaterialTypes");
			this.gridMaterialTypes.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridMaterialTypes.EmbeddedNavigator.Margin")));
			this.gridMaterialTypes.MainView = this.viewMaterialTypes;
			this.gridMaterialTypes.Name = "gridMaterialTypes";
			this.gridMaterialTypes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repMaterialTypeName});
			this.gridMaterialTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.viewMaterialTypes});
			// 
			// viewMaterialTypes
			// 
			this.viewMaterialTypes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colMaterialTypeLabel,
			this.colMaterialTypeName});
			this.viewMaterialTypes.DetailHeight = 284;
			this.viewMaterialTypes.GridControl = this.gridMaterialTypes;
			this.viewMaterialTypes.Name = "viewMaterialTypes";
			this.viewMaterialTypes.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.viewMaterialTypes.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.viewMaterialTypes.OptionsCustomization.AllowColumnMoving = false;
			this.viewMaterialTypes.OptionsCustomization.AllowFilter = false;
			this.viewMaterialTypes.OptionsCustomization.AllowGroup = false;
			this.viewMaterialTypes.OptionsCustomization.AllowQuickHideColumns = false;
			this.viewMaterialTypes.OptionsCustomization.AllowSort = false;
			this.viewMaterialTypes.OptionsFind.AllowFindPanel = false;
			this.viewMaterialTypes.OptionsMenu.EnableColumnMenu = false;
			this.viewMaterialTypes.OptionsView.ShowGroupPanel = false;
			this.viewMaterialTypes.OptionsView.ShowIndicator = false;
			this.viewMaterialTypes.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.viewMaterialTypes_RowCellClick);
			// 
			// colMaterialTypeLabel
			// 
			resources.ApplyResources(this.colMaterialTypeLabel, "colMaterialTypeLabel");
			this.colMaterialTypeLabel.FieldName = "Label";
			this.colMaterialTypeLabel.MinWidth = 17;
			this.colMaterialTypeLabel.Name = "colMaterialTypeLabel";
			this.colMaterialTypeLabel.OptionsColumn.AllowEdit = false;
			this.colMaterialTypeLabel.OptionsColumn.AllowFocus = false;
			// 
			// colMaterialTypeName
			// 
			resources.ApplyResources(this.colMaterialTypeName, "colMaterialTypeName");
			this.colMaterialTypeName.ColumnEdit = this.repMaterialTypeName;
			this.colMaterialTypeName.FieldName = "Name";
			this.colMaterialTypeName.MinWidth = 17;
			this.colMaterialTypeName.Name = "colMaterialTypeName";
			// 
			// repMaterialTypeName
			// 
			this.repMaterialTypeName.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(this.repMaterialTypeName, "repMaterialTypeName");
			this.repMaterialTypeName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repMaterialTypeName.Buttons"))))});
			this.repMaterialTypeName.MaxLength = 24;
			this.repMaterialTypeName.Name = "repMaterialTypeName";
			this.repMaterialTypeName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repHoleTypeName_ButtonClick);
			this.repMaterialTypeName.Enter += new System.EventHandler(this.repHoleTypeName_Enter);
			// 
			// ucMaterialTypesPrefs
			// 
			this.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridMaterialTypes);
			this.Controls.Add(this.labelHeading);
			this.Name = "ucMaterialTypesPrefs";
			this.Load += new System.EventHandler(this.ucMaterialTypesPrefs_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridMaterialTypes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.viewMaterialTypes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repMaterialTypeName)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevExpress.XtraEditors.LabelControl labelHeading;
		private DevExpress.XtraGrid.GridControl gridMaterialTypes;
		private DevExpress.XtraGrid.Views.Grid.GridView viewMaterialTypes;
		private DevExpress.XtraGrid.Columns.GridColumn colMaterialTypeLabel;
		private DevExpress.XtraGrid.Columns.GridColumn colMaterialTypeName;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repMaterialTypeName;
	}
}
