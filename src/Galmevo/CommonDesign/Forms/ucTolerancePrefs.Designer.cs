namespace Galmevo.CommonDesign.Forms
{
    partial class ucTolerancePrefs
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.checkCalcTolerancesUsingAdjDesignLength = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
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
            this.gridColumnOverweightKg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditOverweightKg = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnUnderweightKg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditUnderweightKg = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnOverweightPc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditOverweightPc = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnUnderweightPc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditUnderweightPc = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnOverstemmed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditOverstemmed = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnUnderstemmed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditUnderstemmed = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.TSDrilling = new DevExpress.XtraTab.XtraTabPage();
            this.TSHoleState = new DevExpress.XtraTab.XtraTabPage();
            this.TSLoading = new DevExpress.XtraTab.XtraTabPage();
            this.checkAllowBulk = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCalcTolerancesUsingAdjDesignLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTolerances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverdrill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderdrill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditBackfill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditRedrill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditWetState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditCollarXY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverweightKg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderweightKg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverweightPc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderweightPc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverstemmed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderstemmed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkAllowBulk.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkCalcTolerancesUsingAdjDesignLength
            // 
            this.checkCalcTolerancesUsingAdjDesignLength.Location = new System.Drawing.Point(17, 30);
            this.checkCalcTolerancesUsingAdjDesignLength.Name = "checkCalcTolerancesUsingAdjDesignLength";
            this.checkCalcTolerancesUsingAdjDesignLength.Properties.Caption = "Calculate tolerances using Adjusted Design Length";
            this.checkCalcTolerancesUsingAdjDesignLength.Size = new System.Drawing.Size(310, 20);
            this.checkCalcTolerancesUsingAdjDesignLength.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(17, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(159, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Hole tolerances preferences";
            // 
            // gridTolerances
            // 
            this.gridTolerances.Location = new System.Drawing.Point(17, 85);
            this.gridTolerances.MainView = this.gridView1;
            this.gridTolerances.Name = "gridTolerances";
            this.gridTolerances.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEditBackfill,
            this.repositoryItemSpinEditRedrill,
            this.repositoryItemSpinEditCollarXY,
            this.repositoryItemSpinEditWetState,
            this.repositoryItemSpinEditOverdrill,
            this.repositoryItemSpinEditUnderdrill,
            this.repositoryItemSpinEditOverweightKg,
            this.repositoryItemSpinEditUnderweightKg,
            this.repositoryItemSpinEditOverweightPc,
            this.repositoryItemSpinEditUnderweightPc,
            this.repositoryItemSpinEditOverstemmed,
            this.repositoryItemSpinEditUnderstemmed});
            this.gridTolerances.Size = new System.Drawing.Size(605, 482);
            this.gridTolerances.TabIndex = 3;
            this.gridTolerances.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridTolerances.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.gridTolerances_ProcessGridKey);
            // 
            // gridView1
            // 
            this.gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridView1.ColumnPanelRowHeight = 35;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnOverdrill,
            this.gridColumnUnderdrill,
            this.gridColumnBackfill,
            this.gridColumnRedrill,
            this.gridColumnWetState,
            this.gridColumnCollarXY,
            this.gridColumnOverweightKg,
            this.gridColumnUnderweightKg,
            this.gridColumnOverweightPc,
            this.gridColumnUnderweightPc,
            this.gridColumnOverstemmed,
            this.gridColumnUnderstemmed});
            this.gridView1.GridControl = this.gridTolerances;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView1.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.Tag = "TOLERANCE";
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Hole type";
            this.gridColumnName.FieldName = "HoleTypeName";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            this.gridColumnName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnName.OptionsColumn.AllowMove = false;
            this.gridColumnName.OptionsColumn.AllowShowHide = false;
            this.gridColumnName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnName.OptionsColumn.ReadOnly = true;
            this.gridColumnName.Tag = "";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            // 
            // gridColumnOverdrill
            // 
            this.gridColumnOverdrill.Caption = "Overdrill";
            this.gridColumnOverdrill.ColumnEdit = this.repositoryItemSpinEditOverdrill;
            this.gridColumnOverdrill.FieldName = "Overdrill";
            this.gridColumnOverdrill.Name = "gridColumnOverdrill";
            this.gridColumnOverdrill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverdrill.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverdrill.OptionsColumn.AllowMove = false;
            this.gridColumnOverdrill.OptionsColumn.AllowShowHide = false;
            this.gridColumnOverdrill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverdrill.Tag = "TOLERANCE";
            this.gridColumnOverdrill.Visible = true;
            this.gridColumnOverdrill.VisibleIndex = 6;
            // 
            // repositoryItemSpinEditOverdrill
            // 
            this.repositoryItemSpinEditOverdrill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditOverdrill.AutoHeight = false;
            this.repositoryItemSpinEditOverdrill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditOverdrill.Name = "repositoryItemSpinEditOverdrill";
            this.repositoryItemSpinEditOverdrill.NullText = "-";
            this.repositoryItemSpinEditOverdrill.Tag = "TOLERANCE";
            this.repositoryItemSpinEditOverdrill.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditOverdrill.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnUnderdrill
            // 
            this.gridColumnUnderdrill.Caption = "Underdrill";
            this.gridColumnUnderdrill.ColumnEdit = this.repositoryItemSpinEditUnderdrill;
            this.gridColumnUnderdrill.FieldName = "Underdrill";
            this.gridColumnUnderdrill.Name = "gridColumnUnderdrill";
            this.gridColumnUnderdrill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderdrill.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderdrill.OptionsColumn.AllowMove = false;
            this.gridColumnUnderdrill.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnderdrill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderdrill.Tag = "TOLERANCE";
            this.gridColumnUnderdrill.Visible = true;
            this.gridColumnUnderdrill.VisibleIndex = 7;
            // 
            // repositoryItemSpinEditUnderdrill
            // 
            this.repositoryItemSpinEditUnderdrill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditUnderdrill.AutoHeight = false;
            this.repositoryItemSpinEditUnderdrill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditUnderdrill.Name = "repositoryItemSpinEditUnderdrill";
            this.repositoryItemSpinEditUnderdrill.NullText = "-";
            this.repositoryItemSpinEditUnderdrill.Tag = "TOLERANCE";
            this.repositoryItemSpinEditUnderdrill.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditUnderdrill.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnBackfill
            // 
            this.gridColumnBackfill.Caption = "Backfill";
            this.gridColumnBackfill.ColumnEdit = this.repositoryItemSpinEditBackfill;
            this.gridColumnBackfill.FieldName = "Backfill";
            this.gridColumnBackfill.Name = "gridColumnBackfill";
            this.gridColumnBackfill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnBackfill.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnBackfill.OptionsColumn.AllowMove = false;
            this.gridColumnBackfill.OptionsColumn.AllowShowHide = false;
            this.gridColumnBackfill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnBackfill.Tag = "TOLERANCE";
            this.gridColumnBackfill.Visible = true;
            this.gridColumnBackfill.VisibleIndex = 2;
            // 
            // repositoryItemSpinEditBackfill
            // 
            this.repositoryItemSpinEditBackfill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditBackfill.AutoHeight = false;
            this.repositoryItemSpinEditBackfill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditBackfill.Name = "repositoryItemSpinEditBackfill";
            this.repositoryItemSpinEditBackfill.NullText = "-";
            this.repositoryItemSpinEditBackfill.Tag = "ZEROABLE_TOLERANCE";
            this.repositoryItemSpinEditBackfill.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditBackfill.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnRedrill
            // 
            this.gridColumnRedrill.Caption = "Redrill";
            this.gridColumnRedrill.ColumnEdit = this.repositoryItemSpinEditRedrill;
            this.gridColumnRedrill.FieldName = "Redrill";
            this.gridColumnRedrill.Name = "gridColumnRedrill";
            this.gridColumnRedrill.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnRedrill.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnRedrill.OptionsColumn.AllowMove = false;
            this.gridColumnRedrill.OptionsColumn.AllowShowHide = false;
            this.gridColumnRedrill.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnRedrill.Tag = "TOLERANCE";
            this.gridColumnRedrill.Visible = true;
            this.gridColumnRedrill.VisibleIndex = 3;
            // 
            // repositoryItemSpinEditRedrill
            // 
            this.repositoryItemSpinEditRedrill.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditRedrill.AutoHeight = false;
            this.repositoryItemSpinEditRedrill.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditRedrill.Name = "repositoryItemSpinEditRedrill";
            this.repositoryItemSpinEditRedrill.NullText = "-";
            this.repositoryItemSpinEditRedrill.Tag = "ZEROABLE_TOLERANCE";
            this.repositoryItemSpinEditRedrill.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditRedrill.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnWetState
            // 
            this.gridColumnWetState.Caption = "Wet state";
            this.gridColumnWetState.ColumnEdit = this.repositoryItemSpinEditWetState;
            this.gridColumnWetState.FieldName = "WetState";
            this.gridColumnWetState.Name = "gridColumnWetState";
            this.gridColumnWetState.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnWetState.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnWetState.OptionsColumn.AllowMove = false;
            this.gridColumnWetState.OptionsColumn.AllowShowHide = false;
            this.gridColumnWetState.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnWetState.Tag = "TOLERANCE";
            this.gridColumnWetState.Visible = true;
            this.gridColumnWetState.VisibleIndex = 4;
            // 
            // repositoryItemSpinEditWetState
            // 
            this.repositoryItemSpinEditWetState.AutoHeight = false;
            this.repositoryItemSpinEditWetState.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditWetState.Name = "repositoryItemSpinEditWetState";
            this.repositoryItemSpinEditWetState.Tag = "WETSTATE_TOLERANCE";
            this.repositoryItemSpinEditWetState.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditWetState.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnCollarXY
            // 
            this.gridColumnCollarXY.Caption = "Collar XY";
            this.gridColumnCollarXY.ColumnEdit = this.repositoryItemSpinEditCollarXY;
            this.gridColumnCollarXY.FieldName = "CollarXY";
            this.gridColumnCollarXY.Name = "gridColumnCollarXY";
            this.gridColumnCollarXY.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCollarXY.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCollarXY.OptionsColumn.AllowMove = false;
            this.gridColumnCollarXY.OptionsColumn.AllowShowHide = false;
            this.gridColumnCollarXY.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCollarXY.Tag = "COLLAR_TOLERANCE";
            this.gridColumnCollarXY.Visible = true;
            this.gridColumnCollarXY.VisibleIndex = 5;
            // 
            // repositoryItemSpinEditCollarXY
            // 
            this.repositoryItemSpinEditCollarXY.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditCollarXY.AutoHeight = false;
            this.repositoryItemSpinEditCollarXY.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditCollarXY.Name = "repositoryItemSpinEditCollarXY";
            this.repositoryItemSpinEditCollarXY.NullText = "-";
            this.repositoryItemSpinEditCollarXY.Tag = "COLLAR_TOLERANCE";
            this.repositoryItemSpinEditCollarXY.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditCollarXY.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnOverweightKg
            // 
            this.gridColumnOverweightKg.Caption = "Overweight (kg)";
            this.gridColumnOverweightKg.ColumnEdit = this.repositoryItemSpinEditOverweightKg;
            this.gridColumnOverweightKg.FieldName = "OverweightKg";
            this.gridColumnOverweightKg.Name = "gridColumnOverweightKg";
            this.gridColumnOverweightKg.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverweightKg.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverweightKg.OptionsColumn.AllowMove = false;
            this.gridColumnOverweightKg.OptionsColumn.AllowShowHide = false;
            this.gridColumnOverweightKg.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverweightKg.Visible = true;
            this.gridColumnOverweightKg.VisibleIndex = 8;
            // 
            // repositoryItemSpinEditOverweightKg
            // 
            this.repositoryItemSpinEditOverweightKg.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditOverweightKg.AutoHeight = false;
            this.repositoryItemSpinEditOverweightKg.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditOverweightKg.Name = "repositoryItemSpinEditOverweightKg";
            this.repositoryItemSpinEditOverweightKg.NullText = "-";
            this.repositoryItemSpinEditOverweightKg.Tag = "WEIGHT_TOLERANCE";
            this.repositoryItemSpinEditOverweightKg.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditOverweightKg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnUnderweightKg
            // 
            this.gridColumnUnderweightKg.Caption = "Underweight (kg)";
            this.gridColumnUnderweightKg.ColumnEdit = this.repositoryItemSpinEditUnderweightKg;
            this.gridColumnUnderweightKg.FieldName = "UnderweightKg";
            this.gridColumnUnderweightKg.Name = "gridColumnUnderweightKg";
            this.gridColumnUnderweightKg.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderweightKg.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderweightKg.OptionsColumn.AllowMove = false;
            this.gridColumnUnderweightKg.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnderweightKg.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderweightKg.Visible = true;
            this.gridColumnUnderweightKg.VisibleIndex = 9;
            // 
            // repositoryItemSpinEditUnderweightKg
            // 
            this.repositoryItemSpinEditUnderweightKg.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditUnderweightKg.AutoHeight = false;
            this.repositoryItemSpinEditUnderweightKg.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditUnderweightKg.Name = "repositoryItemSpinEditUnderweightKg";
            this.repositoryItemSpinEditUnderweightKg.NullText = "-";
            this.repositoryItemSpinEditUnderweightKg.Tag = "WEIGHT_TOLERANCE";
            this.repositoryItemSpinEditUnderweightKg.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditUnderweightKg.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnOverweightPc
            // 
            this.gridColumnOverweightPc.Caption = "Overweight (%)";
            this.gridColumnOverweightPc.ColumnEdit = this.repositoryItemSpinEditOverweightPc;
            this.gridColumnOverweightPc.FieldName = "OverweightPCDisp";
            this.gridColumnOverweightPc.Name = "gridColumnOverweightPc";
            this.gridColumnOverweightPc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverweightPc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverweightPc.OptionsColumn.AllowMove = false;
            this.gridColumnOverweightPc.OptionsColumn.AllowShowHide = false;
            this.gridColumnOverweightPc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverweightPc.Visible = true;
            this.gridColumnOverweightPc.VisibleIndex = 10;
            // 
            // repositoryItemSpinEditOverweightPc
            // 
            this.repositoryItemSpinEditOverweightPc.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditOverweightPc.AutoHeight = false;
            this.repositoryItemSpinEditOverweightPc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditOverweightPc.DisplayFormat.FormatString = "F0";
            this.repositoryItemSpinEditOverweightPc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditOverweightPc.EditFormat.FormatString = "F0";
            this.repositoryItemSpinEditOverweightPc.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditOverweightPc.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEditOverweightPc.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEditOverweightPc.Name = "repositoryItemSpinEditOverweightPc";
            this.repositoryItemSpinEditOverweightPc.NullText = "-";
            this.repositoryItemSpinEditOverweightPc.Tag = "";
            this.repositoryItemSpinEditOverweightPc.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditOverweightPc.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnUnderweightPc
            // 
            this.gridColumnUnderweightPc.Caption = "Underweight (%)";
            this.gridColumnUnderweightPc.ColumnEdit = this.repositoryItemSpinEditUnderweightPc;
            this.gridColumnUnderweightPc.FieldName = "UnderweightPCDisp";
            this.gridColumnUnderweightPc.Name = "gridColumnUnderweightPc";
            this.gridColumnUnderweightPc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderweightPc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderweightPc.OptionsColumn.AllowMove = false;
            this.gridColumnUnderweightPc.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnderweightPc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderweightPc.Visible = true;
            this.gridColumnUnderweightPc.VisibleIndex = 11;
            // 
            // repositoryItemSpinEditUnderweightPc
            // 
            this.repositoryItemSpinEditUnderweightPc.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditUnderweightPc.AutoHeight = false;
            this.repositoryItemSpinEditUnderweightPc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditUnderweightPc.DisplayFormat.FormatString = "F0";
            this.repositoryItemSpinEditUnderweightPc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditUnderweightPc.EditFormat.FormatString = "F0";
            this.repositoryItemSpinEditUnderweightPc.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditUnderweightPc.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEditUnderweightPc.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEditUnderweightPc.Name = "repositoryItemSpinEditUnderweightPc";
            this.repositoryItemSpinEditUnderweightPc.NullText = "-";
            this.repositoryItemSpinEditUnderweightPc.Tag = "";
            this.repositoryItemSpinEditUnderweightPc.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditUnderweightPc.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnOverstemmed
            // 
            this.gridColumnOverstemmed.Caption = "Overstemmed";
            this.gridColumnOverstemmed.ColumnEdit = this.repositoryItemSpinEditOverstemmed;
            this.gridColumnOverstemmed.FieldName = "Overstemmed";
            this.gridColumnOverstemmed.Name = "gridColumnOverstemmed";
            this.gridColumnOverstemmed.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverstemmed.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverstemmed.OptionsColumn.AllowMove = false;
            this.gridColumnOverstemmed.OptionsColumn.AllowShowHide = false;
            this.gridColumnOverstemmed.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverstemmed.Visible = true;
            this.gridColumnOverstemmed.VisibleIndex = 12;
            // 
            // repositoryItemSpinEditOverstemmed
            // 
            this.repositoryItemSpinEditOverstemmed.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditOverstemmed.AutoHeight = false;
            this.repositoryItemSpinEditOverstemmed.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditOverstemmed.Name = "repositoryItemSpinEditOverstemmed";
            this.repositoryItemSpinEditOverstemmed.NullText = "-";
            this.repositoryItemSpinEditOverstemmed.Tag = "TOLERANCE";
            this.repositoryItemSpinEditOverstemmed.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditOverstemmed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // gridColumnUnderstemmed
            // 
            this.gridColumnUnderstemmed.Caption = "Understemmed";
            this.gridColumnUnderstemmed.ColumnEdit = this.repositoryItemSpinEditUnderstemmed;
            this.gridColumnUnderstemmed.FieldName = "Understemmed";
            this.gridColumnUnderstemmed.Name = "gridColumnUnderstemmed";
            this.gridColumnUnderstemmed.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderstemmed.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderstemmed.OptionsColumn.AllowMove = false;
            this.gridColumnUnderstemmed.OptionsColumn.AllowShowHide = false;
            this.gridColumnUnderstemmed.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnUnderstemmed.Visible = true;
            this.gridColumnUnderstemmed.VisibleIndex = 13;
            // 
            // repositoryItemSpinEditUnderstemmed
            // 
            this.repositoryItemSpinEditUnderstemmed.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemSpinEditUnderstemmed.AutoHeight = false;
            this.repositoryItemSpinEditUnderstemmed.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEditUnderstemmed.Name = "repositoryItemSpinEditUnderstemmed";
            this.repositoryItemSpinEditUnderstemmed.NullText = "-";
            this.repositoryItemSpinEditUnderstemmed.Tag = "TOLERANCE";
            this.repositoryItemSpinEditUnderstemmed.EditValueChanged += new System.EventHandler(this.repositoryItemSpinEdit_EditValueChanged);
            this.repositoryItemSpinEditUnderstemmed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.repositoryItemSpinEdit_KeyUp);
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.labelControl2.Appearance.Options.UseForeColor = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.Location = new System.Drawing.Point(17, 576);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(287, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Press Ctrl-Del to disable a specific tolerance for a hole type.";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(17, 61);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.TSDrilling;
            this.xtraTabControl1.Size = new System.Drawing.Size(605, 24);
            this.xtraTabControl1.TabIndex = 5;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TSDrilling,
            this.TSHoleState,
            this.TSLoading});
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // TSDrilling
            // 
            this.TSDrilling.Name = "TSDrilling";
            this.TSDrilling.Size = new System.Drawing.Size(603, 0);
            this.TSDrilling.Text = "Drilling";
            // 
            // TSHoleState
            // 
            this.TSHoleState.Name = "TSHoleState";
            this.TSHoleState.Size = new System.Drawing.Size(603, 0);
            this.TSHoleState.Text = "Hole state";
            // 
            // TSLoading
            // 
            this.TSLoading.Name = "TSLoading";
            this.TSLoading.Size = new System.Drawing.Size(603, 0);
            this.TSLoading.Text = "Loading";
            // 
            // checkAllowBulk
            // 
            this.checkAllowBulk.Location = new System.Drawing.Point(512, 573);
            this.checkAllowBulk.Name = "checkAllowBulk";
            this.checkAllowBulk.Properties.Caption = "Allow bulk action";
            this.checkAllowBulk.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.checkAllowBulk.Size = new System.Drawing.Size(109, 20);
            this.checkAllowBulk.TabIndex = 6;
            this.checkAllowBulk.CheckedChanged += new System.EventHandler(this.checkAllowBulk_CheckedChanged);
            // 
            // ucTolerancePrefs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkAllowBulk);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.gridTolerances);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.checkCalcTolerancesUsingAdjDesignLength);
            this.Name = "ucTolerancePrefs";
            this.Size = new System.Drawing.Size(638, 600);
            this.Load += new System.EventHandler(this.ucTolerancePrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkCalcTolerancesUsingAdjDesignLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTolerances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverdrill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderdrill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditBackfill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditRedrill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditWetState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditCollarXY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverweightKg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderweightKg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverweightPc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderweightPc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditOverstemmed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditUnderstemmed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkAllowBulk.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit checkCalcTolerancesUsingAdjDesignLength;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.GridControl gridTolerances;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOverdrill;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditOverdrill;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnderdrill;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditUnderdrill;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBackfill;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditBackfill;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRedrill;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditRedrill;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWetState;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditWetState;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCollarXY;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditCollarXY;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage TSDrilling;
        private DevExpress.XtraTab.XtraTabPage TSHoleState;
        private DevExpress.XtraTab.XtraTabPage TSLoading;
        private DevExpress.XtraEditors.CheckEdit checkAllowBulk;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOverweightKg;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditOverweightKg;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnderweightKg;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditUnderweightKg;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOverweightPc;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditOverweightPc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnderweightPc;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditUnderweightPc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOverstemmed;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditOverstemmed;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnderstemmed;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditUnderstemmed;
    }
}
