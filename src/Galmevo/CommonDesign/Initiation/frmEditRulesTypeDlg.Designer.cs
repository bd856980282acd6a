namespace Galmevo.CommonDesign.Initiation
{
	partial class frmEditRulesTypeDlg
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditRulesTypeDlg));
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.rgpProducts = new DevExpress.XtraEditors.RadioGroup();
			((System.ComponentModel.ISupportInitialize)(this.rgpProducts.Properties)).BeginInit();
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
			// rgpProducts
			// 
			resources.ApplyResources(this.rgpProducts, "rgpProducts");
			this.rgpProducts.Name = "rgpProducts";
			this.rgpProducts.Properties.Columns = 1;
			this.rgpProducts.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpProducts.Properties.Items"), resources.GetString("rgpProducts.Properties.Items1")),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpProducts.Properties.Items2"), resources.GetString("rgpProducts.Properties.Items3")),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpProducts.Properties.Items4"), resources.GetString("rgpProducts.Properties.Items5")),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgpProducts.Properties.Items6"), resources.GetString("rgpProducts.Properties.Items7"))});
			// 
			// frmEditRulesTypeDlg
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.rgpProducts);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditRulesTypeDlg";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditRulesTypeDlg_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.rgpProducts.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private DevExpress.XtraEditors.RadioGroup rgpProducts;
	}
}
