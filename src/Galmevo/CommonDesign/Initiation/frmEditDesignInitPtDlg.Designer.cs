namespace Galmevo.CommonDesign.Initiation
{
	partial class frmEditDesignInitPtDlg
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditDesignInitPtDlg));
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.cbxSelector = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelSelector = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.cbxBooster = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.cbxPosition = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.editPercentage = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.editEBSOffset = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.editNumBoosters = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
			this.cbxDrx = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.cbxSelector.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxBooster.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxPosition.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editPercentage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editEBSOffset.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editNumBoosters.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxDrx.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			// 
			// cbxSelector
			// 
			resources.ApplyResources(this.cbxSelector, "cbxSelector");
			this.cbxSelector.Name = "cbxSelector";
			this.cbxSelector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxSelector.Properties.Buttons"))))});
			this.cbxSelector.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxSelector.SelectedIndexChanged += new System.EventHandler(this.cbxSelector_SelectedIndexChanged);
			this.cbxSelector.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxSelector_DrawItem);
			// 
			// labelSelector
			// 
			resources.ApplyResources(this.labelSelector, "labelSelector");
			this.labelSelector.Name = "labelSelector";
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// cbxBooster
			// 
			resources.ApplyResources(this.cbxBooster, "cbxBooster");
			this.cbxBooster.Name = "cbxBooster";
			this.cbxBooster.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxBooster.Properties.Buttons"))))});
			this.cbxBooster.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxBooster.SelectedIndexChanged += new System.EventHandler(this.cbxBooster_SelectedIndexChanged);
			this.cbxBooster.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxBooster_DrawItem);
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// cbxPosition
			// 
			resources.ApplyResources(this.cbxPosition, "cbxPosition");
			this.cbxPosition.Name = "cbxPosition";
			this.cbxPosition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxPosition.Properties.Buttons"))))});
			this.cbxPosition.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxPosition.Properties.Items"),
            resources.GetString("cbxPosition.Properties.Items1"),
            resources.GetString("cbxPosition.Properties.Items2"),
            resources.GetString("cbxPosition.Properties.Items3"),
            resources.GetString("cbxPosition.Properties.Items4")});
			this.cbxPosition.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxPosition.SelectedIndexChanged += new System.EventHandler(this.comboPosition_SelectedIndexChanged);
			// 
			// labelControl6
			// 
			resources.ApplyResources(this.labelControl6, "labelControl6");
			this.labelControl6.Name = "labelControl6";
			// 
			// editPercentage
			// 
			resources.ApplyResources(this.editPercentage, "editPercentage");
			this.editPercentage.Name = "editPercentage";
			this.editPercentage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editPercentage.Properties.Buttons"))))});
			this.editPercentage.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// labelControl7
			// 
			resources.ApplyResources(this.labelControl7, "labelControl7");
			this.labelControl7.Name = "labelControl7";
			// 
			// editEBSOffset
			// 
			resources.ApplyResources(this.editEBSOffset, "editEBSOffset");
			this.editEBSOffset.Name = "editEBSOffset";
			this.editEBSOffset.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editEBSOffset.Properties.Buttons"))))});
			this.editEBSOffset.Tag = "EBSDELAY_TIME";
			// 
			// labelControl8
			// 
			resources.ApplyResources(this.labelControl8, "labelControl8");
			this.labelControl8.Name = "labelControl8";
			// 
			// editNumBoosters
			// 
			resources.ApplyResources(this.editNumBoosters, "editNumBoosters");
			this.editNumBoosters.Name = "editNumBoosters";
			this.editNumBoosters.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("editNumBoosters.Properties.Buttons"))))});
			this.editNumBoosters.Properties.IsFloatValue = false;
			this.editNumBoosters.Properties.Mask.EditMask = resources.GetString("editNumBoosters.Properties.Mask.EditMask");
			this.editNumBoosters.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// labelControl11
			// 
			resources.ApplyResources(this.labelControl11, "labelControl11");
			this.labelControl11.Name = "labelControl11";
			// 
			// labelControl12
			// 
			resources.ApplyResources(this.labelControl12, "labelControl12");
			this.labelControl12.Name = "labelControl12";
			// 
			// labelControl14
			// 
			resources.ApplyResources(this.labelControl14, "labelControl14");
			this.labelControl14.Name = "labelControl14";
			// 
			// cbxDrx
			// 
			resources.ApplyResources(this.cbxDrx, "cbxDrx");
			this.cbxDrx.Name = "cbxDrx";
			this.cbxDrx.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxDrx.Properties.Buttons"))))});
			this.cbxDrx.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxDrx.SelectedIndexChanged += new System.EventHandler(this.cbxDrx_SelectedIndexChanged);
			this.cbxDrx.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxDrx_DrawItem);
			// 
			// frmEditDesignInitPtDlg
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.labelControl14);
			this.Controls.Add(this.cbxDrx);
			this.Controls.Add(this.labelControl12);
			this.Controls.Add(this.labelControl11);
			this.Controls.Add(this.labelControl8);
			this.Controls.Add(this.editNumBoosters);
			this.Controls.Add(this.labelControl7);
			this.Controls.Add(this.editEBSOffset);
			this.Controls.Add(this.labelControl6);
			this.Controls.Add(this.editPercentage);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.cbxPosition);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.cbxBooster);
			this.Controls.Add(this.labelSelector);
			this.Controls.Add(this.cbxSelector);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditDesignInitPtDlg";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditLoadingDecisionDlg_FormClosing);
			this.Load += new System.EventHandler(this.frmEditLoadingDecisionDlg_Load);
			this.Shown += new System.EventHandler(this.frmEditLoadingDecisionDlg_Shown);
			((System.ComponentModel.ISupportInitialize)(this.cbxSelector.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxBooster.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxPosition.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editPercentage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editEBSOffset.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editNumBoosters.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxDrx.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private DevExpress.XtraEditors.ComboBoxEdit cbxSelector;
		private DevExpress.XtraEditors.LabelControl labelSelector;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.ComboBoxEdit cbxBooster;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.ComboBoxEdit cbxPosition;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.SpinEdit editPercentage;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.SpinEdit editEBSOffset;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.SpinEdit editNumBoosters;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LabelControl labelControl12;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private DevExpress.XtraEditors.ComboBoxEdit cbxDrx;
	}
}
