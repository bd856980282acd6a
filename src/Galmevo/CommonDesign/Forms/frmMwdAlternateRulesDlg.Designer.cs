namespace Galmevo.CommonDesign.Forms
{
	partial class frmMwdAlternateRulesDlg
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMwdAlternateRulesDlg));
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.lookupExplosive = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.lookupCondition = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
			this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.editMinTrigger = new DevExpress.XtraEditors.SpinEdit();
			this.editMinDeck = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.btnUp = new DevExpress.XtraEditors.SimpleButton();
			this.btnDown = new DevExpress.XtraEditors.SimpleButton();
			this.checkSetFromSdob = new DevExpress.XtraEditors.CheckEdit();
			this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
			this.spinScaledDepthOfBurial = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.btnDeleteRule = new DevExpress.XtraEditors.SimpleButton();
			this.editName = new DevExpress.XtraEditors.TextEdit();
			this.chkDefault = new DevExpress.XtraEditors.CheckEdit();
			this.btnAddRule = new DevExpress.XtraEditors.SimpleButton();
			this.TabControl = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lookupExplosive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lookupCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editMinTrigger.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editMinDeck.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkSetFromSdob.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinScaledDepthOfBurial.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDefault.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
			this.TabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			resources.ApplyResources(this.gridControl1, "gridControl1");
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.lookupExplosive,
			this.lookupCondition});
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumn1,
			this.gridColumn3,
			this.gridColumn2,
			this.gridColumn4});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
			this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
			this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
			// 
			// gridColumn1
			// 
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.ColumnEdit = this.lookupExplosive;
			this.gridColumn1.FieldName = "ExplosiveGRID";
			this.gridColumn1.Name = "gridColumn1";
			// 
			// lookupExplosive
			// 
			resources.ApplyResources(this.lookupExplosive, "lookupExplosive");
			this.lookupExplosive.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookupExplosive.Buttons"))))});
			this.lookupExplosive.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookupExplosive.Columns"), resources.GetString("lookupExplosive.Columns1"))});
			this.lookupExplosive.DisplayMember = "Name";
			this.lookupExplosive.Name = "lookupExplosive";
			this.lookupExplosive.ShowFooter = false;
			this.lookupExplosive.ShowHeader = false;
			this.lookupExplosive.ValueMember = "XRID";
			this.lookupExplosive.CustomDrawCell += new DevExpress.XtraEditors.Popup.LookUpCustomDrawCellEventHandler(this.lookupExplosive_CustomDrawCell);
			this.lookupExplosive.EditValueChanged += new System.EventHandler(this.lookupExplosive_EditValueChanged);
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.FieldName = "Value";
			this.gridColumn3.Name = "gridColumn3";
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.ColumnEdit = this.lookupCondition;
			this.gridColumn2.FieldName = "Condition";
			this.gridColumn2.Name = "gridColumn2";
			// 
			// lookupCondition
			// 
			resources.ApplyResources(this.lookupCondition, "lookupCondition");
			this.lookupCondition.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookupCondition.Buttons"))))});
			this.lookupCondition.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("lookupCondition.Items"), resources.GetObject("lookupCondition.Items1"), ((int)(resources.GetObject("lookupCondition.Items2")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("lookupCondition.Items3"), resources.GetObject("lookupCondition.Items4"), ((int)(resources.GetObject("lookupCondition.Items5"))))});
			this.lookupCondition.Name = "lookupCondition";
			// 
			// gridColumn4
			// 
			resources.ApplyResources(this.gridColumn4, "gridColumn4");
			this.gridColumn4.FieldName = "RangeStr";
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.OptionsColumn.AllowEdit = false;
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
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
			// editMinTrigger
			// 
			resources.ApplyResources(this.editMinTrigger, "editMinTrigger");
			this.editMinTrigger.Name = "editMinTrigger";
			this.editMinTrigger.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editMinTrigger.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.editMinTrigger.Tag = "DECKLENGTH";
			// 
			// editMinDeck
			// 
			resources.ApplyResources(this.editMinDeck, "editMinDeck");
			this.editMinDeck.Name = "editMinDeck";
			this.editMinDeck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editMinDeck.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.editMinDeck.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.editMinDeck.Tag = "DECKLENGTH";
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// btnUp
			// 
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.Name = "btnUp";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.Name = "btnDown";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// checkSetFromSdob
			// 
			resources.ApplyResources(this.checkSetFromSdob, "checkSetFromSdob");
			this.checkSetFromSdob.Name = "checkSetFromSdob";
			this.checkSetFromSdob.Properties.Caption = resources.GetString("checkSetFromSdob.Properties.Caption");
			this.checkSetFromSdob.CheckedChanged += new System.EventHandler(this.checkSetFromSdob_CheckedChanged);
			// 
			// labelUnitStr3
			// 
			resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
			this.labelUnitStr3.Name = "labelUnitStr3";
			// 
			// spinScaledDepthOfBurial
			// 
			resources.ApplyResources(this.spinScaledDepthOfBurial, "spinScaledDepthOfBurial");
			this.spinScaledDepthOfBurial.Name = "spinScaledDepthOfBurial";
			this.spinScaledDepthOfBurial.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinScaledDepthOfBurial.Properties.Buttons"))))});
			this.spinScaledDepthOfBurial.Properties.DisplayFormat.FormatString = "F2";
			this.spinScaledDepthOfBurial.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinScaledDepthOfBurial.Properties.EditFormat.FormatString = "F2";
			this.spinScaledDepthOfBurial.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinScaledDepthOfBurial.Properties.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.spinScaledDepthOfBurial.Properties.Mask.EditMask = resources.GetString("spinScaledDepthOfBurial.Properties.Mask.EditMask");
			this.spinScaledDepthOfBurial.Properties.MaxValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinScaledDepthOfBurial.Properties.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// labelUnitStr1
			// 
			resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
			this.labelUnitStr1.Name = "labelUnitStr1";
			// 
			// labelUnitStr2
			// 
			resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
			this.labelUnitStr2.Name = "labelUnitStr2";
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.btnDeleteRule);
			this.panelControl1.Controls.Add(this.editName);
			this.panelControl1.Controls.Add(this.btnAdd);
			this.panelControl1.Controls.Add(this.gridControl1);
			this.panelControl1.Controls.Add(this.btnRemove);
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.labelUnitStr1);
			this.panelControl1.Controls.Add(this.checkSetFromSdob);
			this.panelControl1.Controls.Add(this.labelControl2);
			this.panelControl1.Controls.Add(this.editMinTrigger);
			this.panelControl1.Controls.Add(this.btnUp);
			this.panelControl1.Controls.Add(this.spinScaledDepthOfBurial);
			this.panelControl1.Controls.Add(this.labelUnitStr3);
			this.panelControl1.Controls.Add(this.btnDown);
			this.panelControl1.Controls.Add(this.chkDefault);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// btnDeleteRule
			// 
			resources.ApplyResources(this.btnDeleteRule, "btnDeleteRule");
			this.btnDeleteRule.Name = "btnDeleteRule";
			this.btnDeleteRule.Click += new System.EventHandler(this.btnDeleteRule_Click);
			// 
			// editName
			// 
			resources.ApplyResources(this.editName, "editName");
			this.editName.Name = "editName";
			this.editName.EditValueChanged += new System.EventHandler(this.editName_EditValueChanged);
			// 
			// chkDefault
			// 
			resources.ApplyResources(this.chkDefault, "chkDefault");
			this.chkDefault.Name = "chkDefault";
			this.chkDefault.Properties.Caption = resources.GetString("chkDefault.Properties.Caption");
			this.chkDefault.CheckedChanged += new System.EventHandler(this.chkDefault_CheckedChanged);
			// 
			// btnAddRule
			// 
			resources.ApplyResources(this.btnAddRule, "btnAddRule");
			this.btnAddRule.Name = "btnAddRule";
			this.btnAddRule.Click += new System.EventHandler(this.btnAddRule_Click);
			// 
			// TabControl
			// 
			resources.ApplyResources(this.TabControl, "TabControl");
			this.TabControl.Name = "TabControl";
			this.TabControl.SelectedTabPage = this.xtraTabPage1;
			this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.xtraTabPage1});
			this.TabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.TabControl_SelectedPageChanged);
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Name = "xtraTabPage1";
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
			// 
			// frmMwdAlternateRulesDlg
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.TabControl);
			this.Controls.Add(this.btnAddRule);
			this.Controls.Add(this.labelUnitStr2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.editMinDeck);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMwdAlternateRulesDlg";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDeckProfileRulesDlg_FormClosing);
			this.Load += new System.EventHandler(this.frmDeckProfileRulesDlg_Load);
			this.Shown += new System.EventHandler(this.frmDeckProfileRulesDlg_Shown);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lookupExplosive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lookupCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editMinTrigger.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editMinDeck.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkSetFromSdob.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinScaledDepthOfBurial.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDefault.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
			this.TabControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraEditors.SimpleButton btnAdd;
		private DevExpress.XtraEditors.SimpleButton btnRemove;
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SpinEdit editMinTrigger;
		private DevExpress.XtraEditors.SpinEdit editMinDeck;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraEditors.SimpleButton btnUp;
		private DevExpress.XtraEditors.SimpleButton btnDown;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lookupExplosive;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox lookupCondition;
		private DevExpress.XtraEditors.CheckEdit checkSetFromSdob;
		private DevExpress.XtraEditors.LabelControl labelUnitStr3;
		private DevExpress.XtraEditors.SpinEdit spinScaledDepthOfBurial;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelUnitStr1;
		private DevExpress.XtraEditors.LabelControl labelUnitStr2;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton btnAddRule;
		private DevExpress.XtraTab.XtraTabControl TabControl;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraEditors.CheckEdit chkDefault;
		private DevExpress.XtraEditors.SimpleButton btnDeleteRule;
		private DevExpress.XtraEditors.TextEdit editName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
	}
}
