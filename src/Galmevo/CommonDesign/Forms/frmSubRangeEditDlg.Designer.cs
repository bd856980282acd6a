namespace Galmevo.CommonDesign.Forms
{
	partial class frmSubRangeEditDlg
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
		private DevExpress.XtraEditors.SimpleButton btnDelete;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SpinEdit spinRequiredLength;
		private DevExpress.XtraEditors.LabelControl labelUnitStr1;
		private DevExpress.XtraEditors.LabelControl labelRemainingLength;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelUnitStr2;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.SpinEdit spinScaledDepthOfBurial;
		private DevExpress.XtraEditors.LabelControl labelUnitStr3;
		private DevExpress.XtraEditors.LabelControl labelUnitStr4;
		private DevExpress.XtraEditors.LabelControl labelScaledDepthOfBurial;
		private DevExpress.XtraEditors.SimpleButton btnFind;
		private DevExpress.XtraEditors.LabelControl labelFindSdobResult;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.SpinEdit spinBelowCharge;
		private DevExpress.XtraEditors.SpinEdit spinAboveCharge;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.SimpleButton btnAddAnother;
		private ucLoadingEditor3 ucLoadingEditor31;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextNoEdit;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSubRangeEditDlg));
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextNoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.spinRequiredLength = new DevExpress.XtraEditors.SpinEdit();
			this.labelUnitStr1 = new DevExpress.XtraEditors.LabelControl();
			this.labelRemainingLength = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.spinScaledDepthOfBurial = new DevExpress.XtraEditors.SpinEdit();
			this.labelUnitStr3 = new DevExpress.XtraEditors.LabelControl();
			this.labelUnitStr4 = new DevExpress.XtraEditors.LabelControl();
			this.labelScaledDepthOfBurial = new DevExpress.XtraEditors.LabelControl();
			this.btnFind = new DevExpress.XtraEditors.SimpleButton();
			this.labelFindSdobResult = new DevExpress.XtraEditors.LabelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.spinBelowCharge = new DevExpress.XtraEditors.SpinEdit();
			this.spinAboveCharge = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.btnAddAnother = new DevExpress.XtraEditors.SimpleButton();
			this.ucLoadingEditor31 = new ucLoadingEditor3();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextNoEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRequiredLength.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinScaledDepthOfBurial.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinBelowCharge.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAboveCharge.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			// 
			// gridControl1
			// 
			resources.ApplyResources(this.gridControl1, "gridControl1");
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemTextNoEdit});
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
			this.gridView1.OptionsCustomization.AllowColumnMoving = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView1.OptionsCustomization.AllowSort = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
			this.gridView1.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEditForEditing);
			this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
			this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
			this.gridView1.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanging);
			// 
			// gridColumn1
			// 
			this.gridColumn1.AppearanceCell.BackColor = System.Drawing.Color.Silver;
			this.gridColumn1.AppearanceCell.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridColumn1.AppearanceCell.BackColor2")));
			this.gridColumn1.AppearanceCell.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridColumn1.AppearanceCell.GradientMode")));
			this.gridColumn1.AppearanceCell.Options.UseBackColor = true;
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.FieldName = "Deck";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowFocus = false;
			this.gridColumn1.OptionsColumn.AllowMove = false;
			this.gridColumn1.OptionsColumn.AllowSize = false;
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.ColumnEdit = this.repositoryItemSpinEdit1;
			this.gridColumn2.FieldName = "Length";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Tag = "DECK_LENGTH";
			// 
			// repositoryItemSpinEdit1
			// 
			resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
			this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit1.DisplayFormat.FormatString = "F1";
			this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemSpinEdit1.EditFormat.FormatString = "F1";
			this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemSpinEdit1.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.repositoryItemSpinEdit1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
			this.repositoryItemSpinEdit1.Tag = "DECK_LENGTH";
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.ColumnEdit = this.repositoryItemTextNoEdit;
			this.gridColumn3.FieldName = "Weight";
			this.gridColumn3.Name = "gridColumn3";
			// 
			// repositoryItemTextNoEdit
			// 
			resources.ApplyResources(this.repositoryItemTextNoEdit, "repositoryItemTextNoEdit");
			this.repositoryItemTextNoEdit.DisplayFormat.FormatString = "F1";
			this.repositoryItemTextNoEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemTextNoEdit.EditFormat.FormatString = "F1";
			this.repositoryItemTextNoEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemTextNoEdit.Name = "repositoryItemTextNoEdit";
			this.repositoryItemTextNoEdit.ReadOnly = true;
			// 
			// repositoryItemSpinEdit2
			// 
			resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
			this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEdit2.Buttons"))))});
			this.repositoryItemSpinEdit2.DisplayFormat.FormatString = "F0";
			this.repositoryItemSpinEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemSpinEdit2.EditFormat.FormatString = "F0";
			this.repositoryItemSpinEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.repositoryItemSpinEdit2.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
			this.repositoryItemSpinEdit2.Tag = "DECK_WEIGHT";
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// spinRequiredLength
			// 
			resources.ApplyResources(this.spinRequiredLength, "spinRequiredLength");
			this.spinRequiredLength.Name = "spinRequiredLength";
			this.spinRequiredLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinRequiredLength.Properties.Buttons"))))});
			this.spinRequiredLength.Tag = "DECK_LENGTH";
			this.spinRequiredLength.EditValueChanged += new System.EventHandler(this.spinRequiredLength_EditValueChanged);
			// 
			// labelUnitStr1
			// 
			resources.ApplyResources(this.labelUnitStr1, "labelUnitStr1");
			this.labelUnitStr1.Name = "labelUnitStr1";
			// 
			// labelRemainingLength
			// 
			this.labelRemainingLength.Appearance.Options.UseTextOptions = true;
			this.labelRemainingLength.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelRemainingLength, "labelRemainingLength");
			this.labelRemainingLength.Name = "labelRemainingLength";
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// labelUnitStr2
			// 
			resources.ApplyResources(this.labelUnitStr2, "labelUnitStr2");
			this.labelUnitStr2.Name = "labelUnitStr2";
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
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
			this.spinScaledDepthOfBurial.EditValueChanged += new System.EventHandler(this.spinScaledDepthOfBurial_EditValueChanged);
			// 
			// labelUnitStr3
			// 
			resources.ApplyResources(this.labelUnitStr3, "labelUnitStr3");
			this.labelUnitStr3.Name = "labelUnitStr3";
			// 
			// labelUnitStr4
			// 
			resources.ApplyResources(this.labelUnitStr4, "labelUnitStr4");
			this.labelUnitStr4.Name = "labelUnitStr4";
			// 
			// labelScaledDepthOfBurial
			// 
			this.labelScaledDepthOfBurial.Appearance.Options.UseTextOptions = true;
			this.labelScaledDepthOfBurial.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelScaledDepthOfBurial, "labelScaledDepthOfBurial");
			this.labelScaledDepthOfBurial.Name = "labelScaledDepthOfBurial";
			// 
			// btnFind
			// 
			resources.ApplyResources(this.btnFind, "btnFind");
			this.btnFind.Name = "btnFind";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// labelFindSdobResult
			// 
			this.labelFindSdobResult.Appearance.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.labelFindSdobResult.Appearance.Options.UseForeColor = true;
			this.labelFindSdobResult.Appearance.Options.UseTextOptions = true;
			this.labelFindSdobResult.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.labelFindSdobResult, "labelFindSdobResult");
			this.labelFindSdobResult.Name = "labelFindSdobResult";
			// 
			// labelControl4
			// 
			resources.ApplyResources(this.labelControl4, "labelControl4");
			this.labelControl4.Name = "labelControl4";
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.spinBelowCharge);
			this.groupControl1.Controls.Add(this.spinAboveCharge);
			this.groupControl1.Controls.Add(this.labelControl6);
			this.groupControl1.Controls.Add(this.labelControl5);
			this.groupControl1.Controls.Add(this.labelFindSdobResult);
			this.groupControl1.Controls.Add(this.btnFind);
			this.groupControl1.Controls.Add(this.labelScaledDepthOfBurial);
			this.groupControl1.Controls.Add(this.labelUnitStr3);
			this.groupControl1.Controls.Add(this.spinScaledDepthOfBurial);
			this.groupControl1.Controls.Add(this.labelUnitStr4);
			this.groupControl1.Controls.Add(this.labelControl2);
			this.groupControl1.Controls.Add(this.labelControl4);
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Name = "groupControl1";
			// 
			// spinBelowCharge
			// 
			resources.ApplyResources(this.spinBelowCharge, "spinBelowCharge");
			this.spinBelowCharge.Name = "spinBelowCharge";
			this.spinBelowCharge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinBelowCharge.Properties.Buttons"))))});
			this.spinBelowCharge.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
			this.spinBelowCharge.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            65536});
			this.spinBelowCharge.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            65536});
			this.spinBelowCharge.EditValueChanged += new System.EventHandler(this.spinBelowCharge_EditValueChanged);
			// 
			// spinAboveCharge
			// 
			resources.ApplyResources(this.spinAboveCharge, "spinAboveCharge");
			this.spinAboveCharge.Name = "spinAboveCharge";
			this.spinAboveCharge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinAboveCharge.Properties.Buttons"))))});
			this.spinAboveCharge.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
			this.spinAboveCharge.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			this.spinAboveCharge.Properties.MinValue = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.spinAboveCharge.EditValueChanged += new System.EventHandler(this.spinAboveCharge_EditValueChanged);
			// 
			// labelControl6
			// 
			resources.ApplyResources(this.labelControl6, "labelControl6");
			this.labelControl6.Name = "labelControl6";
			// 
			// labelControl5
			// 
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// btnAddAnother
			// 
			resources.ApplyResources(this.btnAddAnother, "btnAddAnother");
			this.btnAddAnother.Name = "btnAddAnother";
			this.btnAddAnother.Click += new System.EventHandler(this.btnAddAnother_Click);
			// 
			// ucLoadingEditor31
			// 
			this.ucLoadingEditor31.AllowToeDrag = false;
			this.ucLoadingEditor31.Appearance.BackColor = System.Drawing.Color.White;
			this.ucLoadingEditor31.Appearance.Options.UseBackColor = true;
			this.ucLoadingEditor31.DepthPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			this.ucLoadingEditor31.ExplDataPosition = Galmevo.CommonDesign.Controls.LoadDiaShowPosition.ShowOnLeft;
			resources.ApplyResources(this.ucLoadingEditor31, "ucLoadingEditor31");
			this.ucLoadingEditor31.Name = "ucLoadingEditor31";
			this.ucLoadingEditor31.ShowDiameter = true;
			// 
			// frmSubRangeEditDlg
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.ucLoadingEditor31);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnAddAnother);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.labelUnitStr2);
			this.Controls.Add(this.labelRemainingLength);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.labelUnitStr1);
			this.Controls.Add(this.spinRequiredLength);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.gridControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSubRangeEditDlg";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLoadingTableItemDlg_FormClosing);
			this.Shown += new System.EventHandler(this.frmLoadingTableItemDlg_Shown);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextNoEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinRequiredLength.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinScaledDepthOfBurial.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinBelowCharge.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAboveCharge.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
