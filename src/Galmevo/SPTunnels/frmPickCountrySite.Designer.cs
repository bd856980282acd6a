namespace Galmevo.SPTunnels
{
	partial class frmPickCountrySite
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPickCountrySite));
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnSelect = new DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
			this.cbxCountries = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cbxSites = new DevExpress.XtraEditors.ComboBoxEdit();
			this.rbtnCountry = new System.Windows.Forms.RadioButton();
			this.rbtnSite = new System.Windows.Forms.RadioButton();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.cbxCountries.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxSites.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnSelect
			// 
			resources.ApplyResources(this.btnSelect, "btnSelect");
			this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// splashScreenManager
			// 
			this.splashScreenManager.ClosingDelay = 500;
			// 
			// cbxCountries
			// 
			resources.ApplyResources(this.cbxCountries, "cbxCountries");
			this.cbxCountries.Name = "cbxCountries";
			this.cbxCountries.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCountries.Properties.Buttons"))))});
			this.cbxCountries.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxCountries.SelectedIndexChanged += new System.EventHandler(this.cbxCountries_SelectedIndexChanged);
			// 
			// cbxSites
			// 
			resources.ApplyResources(this.cbxSites, "cbxSites");
			this.cbxSites.Name = "cbxSites";
			this.cbxSites.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxSites.Properties.Buttons"))))});
			this.cbxSites.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxSites.SelectedIndexChanged += new System.EventHandler(this.cbxSites_SelectedIndexChanged);
			// 
			// rbtnCountry
			// 
			resources.ApplyResources(this.rbtnCountry, "rbtnCountry");
			this.rbtnCountry.Name = "rbtnCountry";
			this.rbtnCountry.TabStop = true;
			this.rbtnCountry.UseVisualStyleBackColor = true;
			this.rbtnCountry.CheckedChanged += new System.EventHandler(this.rbtnCountry_CheckedChanged);
			// 
			// rbtnSite
			// 
			resources.ApplyResources(this.rbtnSite, "rbtnSite");
			this.rbtnSite.Name = "rbtnSite";
			this.rbtnSite.TabStop = true;
			this.rbtnSite.UseVisualStyleBackColor = true;
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl2.Appearance.Font")));
			this.labelControl2.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// frmPickCountrySite
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.rbtnSite);
			this.Controls.Add(this.rbtnCountry);
			this.Controls.Add(this.cbxSites);
			this.Controls.Add(this.cbxCountries);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSelect);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPickCountrySite";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPickCountrySite_FormClosing);
			this.Load += new System.EventHandler(this.frmGetAvailableResourcesFromCosmos_Load);
			this.Shown += new System.EventHandler(this.frmGetAvailableResourcesFromCosmos_Shown);
			((System.ComponentModel.ISupportInitialize)(this.cbxCountries.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxSites.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnSelect;
		private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
		private DevExpress.XtraEditors.ComboBoxEdit cbxCountries;
		private DevExpress.XtraEditors.ComboBoxEdit cbxSites;
		private System.Windows.Forms.RadioButton rbtnCountry;
		private System.Windows.Forms.RadioButton rbtnSite;
		private DevExpress.XtraEditors.LabelControl labelControl2;
	}
}
