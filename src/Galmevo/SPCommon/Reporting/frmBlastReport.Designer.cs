namespace Galmevo.SPCommon.Reporting
{
	partial class frmBlastReport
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBlastReport));
			this.wizBlastReport = new DevExpress.XtraWizard.WizardControl();
			this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
			this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
			this.wizardPageBlastHeader = new DevExpress.XtraWizard.WizardPage();
			this.labelHeaderComment = new DevExpress.XtraEditors.LabelControl();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.labelHeaderBlastName = new DevExpress.XtraEditors.LabelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.labelHeaderLocation = new DevExpress.XtraEditors.LabelControl();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.labelHeaderDateFired = new DevExpress.XtraEditors.LabelControl();
			this.labelHeaderAuthor = new DevExpress.XtraEditors.LabelControl();
			this.labelHeaderMine = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.wizardPageReportContents = new DevExpress.XtraWizard.WizardPage();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.checkViewsQuantitiesByHoleType = new DevExpress.XtraEditors.CheckEdit();
			this.checkQuantitiesInertProducts = new DevExpress.XtraEditors.CheckEdit();
			this.checkQuantitiesBulkExplosives = new DevExpress.XtraEditors.CheckEdit();
			this.checkQuantitiesPackagedExplosives = new DevExpress.XtraEditors.CheckEdit();
			this.checkQuantitiesWebGen = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsQuantities = new DevExpress.XtraEditors.CheckEdit();
			this.checkQuantitiesInitiatingSystems = new DevExpress.XtraEditors.CheckEdit();
			this.checkQuantitiesAccessories = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
			this.checkViewsTimeEnvelope = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsBurdenRelief = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsFirstMovement = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsAngleOfInitiation = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.checkViewsHoleWeightPercentage = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.checkViewsTemperature = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.checkViewsMeasuredVsDesign = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsWaterDepth = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsFirstLengthVsDesign = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsDrillVsDesign = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.checkViewsBlastSummary = new DevExpress.XtraEditors.CheckEdit();
			this.checkViewsBlastHeader = new DevExpress.XtraEditors.CheckEdit();
			this.wizardPagePageFormat = new DevExpress.XtraWizard.WizardPage();
			this.labPrintScale = new DevExpress.XtraEditors.LabelControl();
			this.spinCustomScale = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.cbxPageSize = new DevExpress.XtraEditors.ComboBoxEdit();
			this.rgpLandscape = new DevExpress.XtraEditors.RadioGroup();
			this.chkShowNorth = new DevExpress.XtraEditors.CheckEdit();
			this.radioScale = new DevExpress.XtraEditors.RadioGroup();
			this.btnPageSettings = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.spinTextSize = new DevExpress.XtraEditors.SpinEdit();
			this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Galmevo.SPCommon.Forms.frmWaitDialog), true, true);
			this.checkViewsEnvironmentReport = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.wizBlastReport)).BeginInit();
			this.wizBlastReport.SuspendLayout();
			this.wizardPageBlastHeader.SuspendLayout();
			this.wizardPageReportContents.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsQuantitiesByHoleType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesInertProducts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesBulkExplosives.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesPackagedExplosives.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesWebGen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsQuantities.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesInitiatingSystems.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesAccessories.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
			this.groupControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsTimeEnvelope.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsBurdenRelief.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsFirstMovement.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsAngleOfInitiation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsHoleWeightPercentage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsTemperature.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsMeasuredVsDesign.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsWaterDepth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsFirstLengthVsDesign.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsDrillVsDesign.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsBlastSummary.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsBlastHeader.Properties)).BeginInit();
			this.wizardPagePageFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinCustomScale.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxPageSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgpLandscape.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowNorth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioScale.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinTextSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsEnvironmentReport.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// wizBlastReport
			// 
			this.wizBlastReport.Controls.Add(this.welcomeWizardPage1);
			this.wizBlastReport.Controls.Add(this.completionWizardPage1);
			this.wizBlastReport.Controls.Add(this.wizardPageBlastHeader);
			this.wizBlastReport.Controls.Add(this.wizardPageReportContents);
			this.wizBlastReport.Controls.Add(this.wizardPagePageFormat);
			this.wizBlastReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizBlastReport.Name = "wizBlastReport";
			this.wizBlastReport.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
			this.welcomeWizardPage1,
			this.wizardPageBlastHeader,
			this.wizardPageReportContents,
			this.wizardPagePageFormat,
			this.completionWizardPage1});
			this.wizBlastReport.Size = new System.Drawing.Size(518, 475);
			this.wizBlastReport.Text = "SHOTPlus™ Blast Report";
			this.wizBlastReport.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizardControl1_SelectedPageChanged);
			this.wizBlastReport.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizBlastReport_CancelClick);
			this.wizBlastReport.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizBlastReport_FinishClick);
			// 
			// welcomeWizardPage1
			// 
			this.welcomeWizardPage1.IntroductionText = resources.GetString("welcomeWizardPage1.IntroductionText");
			this.welcomeWizardPage1.Name = "welcomeWizardPage1";
			this.welcomeWizardPage1.Size = new System.Drawing.Size(301, 320);
			this.welcomeWizardPage1.Text = "Welcome to the SHOTPlus™ Blast Report";
			// 
			// completionWizardPage1
			// 
			this.completionWizardPage1.FinishText = "Click Finish to generate the report.";
			this.completionWizardPage1.Name = "completionWizardPage1";
			this.completionWizardPage1.Size = new System.Drawing.Size(301, 343);
			this.completionWizardPage1.Text = "Generate the report";
			// 
			// wizardPageBlastHeader
			// 
			this.wizardPageBlastHeader.Controls.Add(this.labelHeaderComment);
			this.wizardPageBlastHeader.Controls.Add(this.labelControl13);
			this.wizardPageBlastHeader.Controls.Add(this.labelHeaderBlastName);
			this.wizardPageBlastHeader.Controls.Add(this.labelControl4);
			this.wizardPageBlastHeader.Controls.Add(this.labelHeaderLocation);
			this.wizardPageBlastHeader.Controls.Add(this.labelControl12);
			this.wizardPageBlastHeader.Controls.Add(this.labelHeaderDateFired);
			this.wizardPageBlastHeader.Controls.Add(this.labelHeaderAuthor);
			this.wizardPageBlastHeader.Controls.Add(this.labelHeaderMine);
			this.wizardPageBlastHeader.Controls.Add(this.labelControl6);
			this.wizardPageBlastHeader.Controls.Add(this.labelControl5);
			this.wizardPageBlastHeader.Controls.Add(this.labelControl2);
			this.wizardPageBlastHeader.DescriptionText = "Review the site and blast headers that will appear in the report header";
			this.wizardPageBlastHeader.Name = "wizardPageBlastHeader";
			this.wizardPageBlastHeader.Size = new System.Drawing.Size(486, 332);
			this.wizardPageBlastHeader.Text = "Review the report header";
			// 
			// labelHeaderComment
			// 
			this.labelHeaderComment.Appearance.Options.UseTextOptions = true;
			this.labelHeaderComment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.labelHeaderComment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.labelHeaderComment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelHeaderComment.Location = new System.Drawing.Point(115, 145);
			this.labelHeaderComment.Name = "labelHeaderComment";
			this.labelHeaderComment.Size = new System.Drawing.Size(359, 68);
			this.labelHeaderComment.TabIndex = 21;
			this.labelHeaderComment.Text = "Comment";
			// 
			// labelControl13
			// 
			this.labelControl13.Location = new System.Drawing.Point(29, 145);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new System.Drawing.Size(49, 13);
			this.labelControl13.TabIndex = 20;
			this.labelControl13.Text = "Comment:";
			// 
			// labelHeaderBlastName
			// 
			this.labelHeaderBlastName.Location = new System.Drawing.Point(115, 97);
			this.labelHeaderBlastName.Name = "labelHeaderBlastName";
			this.labelHeaderBlastName.Size = new System.Drawing.Size(52, 13);
			this.labelHeaderBlastName.TabIndex = 19;
			this.labelHeaderBlastName.Text = "Blast name";
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(29, 97);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(56, 13);
			this.labelControl4.TabIndex = 18;
			this.labelControl4.Text = "Blast name:";
			// 
			// labelHeaderLocation
			// 
			this.labelHeaderLocation.Location = new System.Drawing.Point(115, 49);
			this.labelHeaderLocation.Name = "labelHeaderLocation";
			this.labelHeaderLocation.Size = new System.Drawing.Size(39, 13);
			this.labelHeaderLocation.TabIndex = 17;
			this.labelHeaderLocation.Text = "Country";
			// 
			// labelControl12
			// 
			this.labelControl12.Location = new System.Drawing.Point(29, 49);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(44, 13);
			this.labelControl12.TabIndex = 16;
			this.labelControl12.Text = "Location:";
			// 
			// labelHeaderDateFired
			// 
			this.labelHeaderDateFired.Location = new System.Drawing.Point(115, 121);
			this.labelHeaderDateFired.Name = "labelHeaderDateFired";
			this.labelHeaderDateFired.Size = new System.Drawing.Size(48, 13);
			this.labelHeaderDateFired.TabIndex = 15;
			this.labelHeaderDateFired.Text = "Date fired";
			// 
			// labelHeaderAuthor
			// 
			this.labelHeaderAuthor.Location = new System.Drawing.Point(115, 73);
			this.labelHeaderAuthor.Name = "labelHeaderAuthor";
			this.labelHeaderAuthor.Size = new System.Drawing.Size(33, 13);
			this.labelHeaderAuthor.TabIndex = 14;
			this.labelHeaderAuthor.Text = "Author";
			// 
			// labelHeaderMine
			// 
			this.labelHeaderMine.Location = new System.Drawing.Point(115, 25);
			this.labelHeaderMine.Name = "labelHeaderMine";
			this.labelHeaderMine.Size = new System.Drawing.Size(22, 13);
			this.labelHeaderMine.TabIndex = 12;
			this.labelHeaderMine.Text = "Mine";
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(29, 121);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(52, 13);
			this.labelControl6.TabIndex = 11;
			this.labelControl6.Text = "Date fired:";
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(29, 73);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(37, 13);
			this.labelControl5.TabIndex = 10;
			this.labelControl5.Text = "Author:";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(29, 25);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(26, 13);
			this.labelControl2.TabIndex = 8;
			this.labelControl2.Text = "Mine:";
			// 
			// wizardPageReportContents
			// 
			this.wizardPageReportContents.Controls.Add(this.groupControl1);
			this.wizardPageReportContents.Controls.Add(this.groupControl5);
			this.wizardPageReportContents.Controls.Add(this.groupControl4);
			this.wizardPageReportContents.Controls.Add(this.groupControl3);
			this.wizardPageReportContents.DescriptionText = "The following items are optional components of the blast report";
			this.wizardPageReportContents.Name = "wizardPageReportContents";
			this.wizardPageReportContents.Size = new System.Drawing.Size(486, 332);
			this.wizardPageReportContents.Text = "Select report contents";
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.checkViewsQuantitiesByHoleType);
			this.groupControl1.Controls.Add(this.checkQuantitiesInertProducts);
			this.groupControl1.Controls.Add(this.checkQuantitiesBulkExplosives);
			this.groupControl1.Controls.Add(this.checkQuantitiesPackagedExplosives);
			this.groupControl1.Controls.Add(this.checkQuantitiesWebGen);
			this.groupControl1.Controls.Add(this.checkViewsQuantities);
			this.groupControl1.Controls.Add(this.checkQuantitiesInitiatingSystems);
			this.groupControl1.Controls.Add(this.checkQuantitiesAccessories);
			this.groupControl1.Location = new System.Drawing.Point(251, 132);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(200, 193);
			this.groupControl1.TabIndex = 17;
			this.groupControl1.Text = "Quantities";
			// 
			// checkViewsQuantitiesByHoleType
			// 
			this.checkViewsQuantitiesByHoleType.Location = new System.Drawing.Point(14, 44);
			this.checkViewsQuantitiesByHoleType.Name = "checkViewsQuantitiesByHoleType";
			this.checkViewsQuantitiesByHoleType.Properties.Caption = "Quantities by hole type";
			this.checkViewsQuantitiesByHoleType.Size = new System.Drawing.Size(152, 20);
			this.checkViewsQuantitiesByHoleType.TabIndex = 7;
			this.checkViewsQuantitiesByHoleType.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkQuantitiesInertProducts
			// 
			this.checkQuantitiesInertProducts.Location = new System.Drawing.Point(14, 104);
			this.checkQuantitiesInertProducts.Name = "checkQuantitiesInertProducts";
			this.checkQuantitiesInertProducts.Properties.Caption = "Inert products";
			this.checkQuantitiesInertProducts.Size = new System.Drawing.Size(129, 20);
			this.checkQuantitiesInertProducts.TabIndex = 6;
			this.checkQuantitiesInertProducts.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkQuantitiesBulkExplosives
			// 
			this.checkQuantitiesBulkExplosives.Location = new System.Drawing.Point(14, 64);
			this.checkQuantitiesBulkExplosives.Name = "checkQuantitiesBulkExplosives";
			this.checkQuantitiesBulkExplosives.Properties.Caption = "Bulk explosives";
			this.checkQuantitiesBulkExplosives.Size = new System.Drawing.Size(129, 20);
			this.checkQuantitiesBulkExplosives.TabIndex = 4;
			this.checkQuantitiesBulkExplosives.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkQuantitiesPackagedExplosives
			// 
			this.checkQuantitiesPackagedExplosives.Location = new System.Drawing.Point(14, 84);
			this.checkQuantitiesPackagedExplosives.Name = "checkQuantitiesPackagedExplosives";
			this.checkQuantitiesPackagedExplosives.Properties.Caption = "Packaged explosives";
			this.checkQuantitiesPackagedExplosives.Size = new System.Drawing.Size(129, 20);
			this.checkQuantitiesPackagedExplosives.TabIndex = 5;
			this.checkQuantitiesPackagedExplosives.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkQuantitiesWebGen
			// 
			this.checkQuantitiesWebGen.Location = new System.Drawing.Point(14, 164);
			this.checkQuantitiesWebGen.Name = "checkQuantitiesWebGen";
			this.checkQuantitiesWebGen.Properties.Caption = "WebGen";
			this.checkQuantitiesWebGen.Size = new System.Drawing.Size(129, 20);
			this.checkQuantitiesWebGen.TabIndex = 3;
			this.checkQuantitiesWebGen.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsQuantities
			// 
			this.checkViewsQuantities.Location = new System.Drawing.Point(14, 24);
			this.checkViewsQuantities.Name = "checkViewsQuantities";
			this.checkViewsQuantities.Properties.Caption = "Blast quantities";
			this.checkViewsQuantities.Size = new System.Drawing.Size(129, 20);
			this.checkViewsQuantities.TabIndex = 0;
			this.checkViewsQuantities.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkQuantitiesInitiatingSystems
			// 
			this.checkQuantitiesInitiatingSystems.Location = new System.Drawing.Point(14, 124);
			this.checkQuantitiesInitiatingSystems.Name = "checkQuantitiesInitiatingSystems";
			this.checkQuantitiesInitiatingSystems.Properties.Caption = "Initiating systems";
			this.checkQuantitiesInitiatingSystems.Size = new System.Drawing.Size(129, 20);
			this.checkQuantitiesInitiatingSystems.TabIndex = 1;
			this.checkQuantitiesInitiatingSystems.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkQuantitiesAccessories
			// 
			this.checkQuantitiesAccessories.Location = new System.Drawing.Point(14, 144);
			this.checkQuantitiesAccessories.Name = "checkQuantitiesAccessories";
			this.checkQuantitiesAccessories.Properties.Caption = "Accessories";
			this.checkQuantitiesAccessories.Size = new System.Drawing.Size(129, 20);
			this.checkQuantitiesAccessories.TabIndex = 2;
			this.checkQuantitiesAccessories.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// groupControl5
			// 
			this.groupControl5.Controls.Add(this.checkViewsTimeEnvelope);
			this.groupControl5.Controls.Add(this.checkViewsBurdenRelief);
			this.groupControl5.Controls.Add(this.checkViewsFirstMovement);
			this.groupControl5.Controls.Add(this.checkViewsAngleOfInitiation);
			this.groupControl5.Location = new System.Drawing.Point(251, 12);
			this.groupControl5.Name = "groupControl5";
			this.groupControl5.Size = new System.Drawing.Size(200, 114);
			this.groupControl5.TabIndex = 16;
			this.groupControl5.Text = "Calculations";
			// 
			// checkViewsTimeEnvelope
			// 
			this.checkViewsTimeEnvelope.Location = new System.Drawing.Point(14, 86);
			this.checkViewsTimeEnvelope.Name = "checkViewsTimeEnvelope";
			this.checkViewsTimeEnvelope.Properties.Caption = "Time envelope";
			this.checkViewsTimeEnvelope.Size = new System.Drawing.Size(129, 20);
			this.checkViewsTimeEnvelope.TabIndex = 7;
			this.checkViewsTimeEnvelope.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsBurdenRelief
			// 
			this.checkViewsBurdenRelief.Location = new System.Drawing.Point(14, 66);
			this.checkViewsBurdenRelief.Name = "checkViewsBurdenRelief";
			this.checkViewsBurdenRelief.Properties.Caption = "Burden relief";
			this.checkViewsBurdenRelief.Size = new System.Drawing.Size(129, 20);
			this.checkViewsBurdenRelief.TabIndex = 6;
			this.checkViewsBurdenRelief.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsFirstMovement
			// 
			this.checkViewsFirstMovement.Location = new System.Drawing.Point(14, 46);
			this.checkViewsFirstMovement.Name = "checkViewsFirstMovement";
			this.checkViewsFirstMovement.Properties.Caption = "First movement";
			this.checkViewsFirstMovement.Size = new System.Drawing.Size(129, 20);
			this.checkViewsFirstMovement.TabIndex = 5;
			this.checkViewsFirstMovement.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsAngleOfInitiation
			// 
			this.checkViewsAngleOfInitiation.Location = new System.Drawing.Point(14, 26);
			this.checkViewsAngleOfInitiation.Name = "checkViewsAngleOfInitiation";
			this.checkViewsAngleOfInitiation.Properties.Caption = "Angle of initiation";
			this.checkViewsAngleOfInitiation.Size = new System.Drawing.Size(129, 20);
			this.checkViewsAngleOfInitiation.TabIndex = 4;
			this.checkViewsAngleOfInitiation.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// groupControl4
			// 
			this.groupControl4.Controls.Add(this.checkViewsHoleWeightPercentage);
			this.groupControl4.Controls.Add(this.labelControl7);
			this.groupControl4.Controls.Add(this.labelControl8);
			this.groupControl4.Controls.Add(this.checkViewsTemperature);
			this.groupControl4.Controls.Add(this.labelControl9);
			this.groupControl4.Controls.Add(this.checkViewsMeasuredVsDesign);
			this.groupControl4.Controls.Add(this.checkViewsWaterDepth);
			this.groupControl4.Controls.Add(this.checkViewsFirstLengthVsDesign);
			this.groupControl4.Controls.Add(this.checkViewsDrillVsDesign);
			this.groupControl4.Location = new System.Drawing.Point(12, 107);
			this.groupControl4.Name = "groupControl4";
			this.groupControl4.Size = new System.Drawing.Size(232, 218);
			this.groupControl4.TabIndex = 15;
			this.groupControl4.Text = "Analytics view";
			// 
			// checkViewsHoleWeightPercentage
			// 
			this.checkViewsHoleWeightPercentage.Location = new System.Drawing.Point(22, 191);
			this.checkViewsHoleWeightPercentage.Name = "checkViewsHoleWeightPercentage";
			this.checkViewsHoleWeightPercentage.Properties.Caption = "Hole weight %";
			this.checkViewsHoleWeightPercentage.Size = new System.Drawing.Size(134, 20);
			this.checkViewsHoleWeightPercentage.TabIndex = 12;
			this.checkViewsHoleWeightPercentage.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// labelControl7
			// 
			this.labelControl7.Location = new System.Drawing.Point(5, 172);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(37, 13);
			this.labelControl7.TabIndex = 11;
			this.labelControl7.Text = "Loading";
			// 
			// labelControl8
			// 
			this.labelControl8.Location = new System.Drawing.Point(5, 24);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(73, 13);
			this.labelControl8.TabIndex = 9;
			this.labelControl8.Text = "Hole properties";
			// 
			// checkViewsTemperature
			// 
			this.checkViewsTemperature.Location = new System.Drawing.Point(22, 43);
			this.checkViewsTemperature.Name = "checkViewsTemperature";
			this.checkViewsTemperature.Properties.Caption = "Temperature";
			this.checkViewsTemperature.Size = new System.Drawing.Size(108, 20);
			this.checkViewsTemperature.TabIndex = 3;
			this.checkViewsTemperature.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// labelControl9
			// 
			this.labelControl9.Location = new System.Drawing.Point(5, 88);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(175, 13);
			this.labelControl9.TabIndex = 10;
			this.labelControl9.Text = "Drilling accuracy - Under/over drilling";
			// 
			// checkViewsMeasuredVsDesign
			// 
			this.checkViewsMeasuredVsDesign.Location = new System.Drawing.Point(22, 147);
			this.checkViewsMeasuredVsDesign.Name = "checkViewsMeasuredVsDesign";
			this.checkViewsMeasuredVsDesign.Properties.Caption = "Design vs Dipped";
			this.checkViewsMeasuredVsDesign.Size = new System.Drawing.Size(134, 20);
			this.checkViewsMeasuredVsDesign.TabIndex = 7;
			this.checkViewsMeasuredVsDesign.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsWaterDepth
			// 
			this.checkViewsWaterDepth.Location = new System.Drawing.Point(22, 63);
			this.checkViewsWaterDepth.Name = "checkViewsWaterDepth";
			this.checkViewsWaterDepth.Properties.Caption = "Water depth";
			this.checkViewsWaterDepth.Size = new System.Drawing.Size(108, 20);
			this.checkViewsWaterDepth.TabIndex = 4;
			this.checkViewsWaterDepth.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsFirstLengthVsDesign
			// 
			this.checkViewsFirstLengthVsDesign.Location = new System.Drawing.Point(22, 127);
			this.checkViewsFirstLengthVsDesign.Name = "checkViewsFirstLengthVsDesign";
			this.checkViewsFirstLengthVsDesign.Properties.Caption = "Design vs First length";
			this.checkViewsFirstLengthVsDesign.Size = new System.Drawing.Size(134, 20);
			this.checkViewsFirstLengthVsDesign.TabIndex = 6;
			this.checkViewsFirstLengthVsDesign.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsDrillVsDesign
			// 
			this.checkViewsDrillVsDesign.Location = new System.Drawing.Point(22, 107);
			this.checkViewsDrillVsDesign.Name = "checkViewsDrillVsDesign";
			this.checkViewsDrillVsDesign.Properties.Caption = "Design vs Drilled";
			this.checkViewsDrillVsDesign.Size = new System.Drawing.Size(134, 20);
			this.checkViewsDrillVsDesign.TabIndex = 5;
			this.checkViewsDrillVsDesign.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.checkViewsEnvironmentReport);
			this.groupControl3.Controls.Add(this.checkViewsBlastSummary);
			this.groupControl3.Controls.Add(this.checkViewsBlastHeader);
			this.groupControl3.Location = new System.Drawing.Point(12, 12);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(232, 89);
			this.groupControl3.TabIndex = 14;
			this.groupControl3.Text = "Blast properties";
			// 
			// checkViewsBlastSummary
			// 
			this.checkViewsBlastSummary.Location = new System.Drawing.Point(14, 46);
			this.checkViewsBlastSummary.Name = "checkViewsBlastSummary";
			this.checkViewsBlastSummary.Properties.Caption = "Blast summary data";
			this.checkViewsBlastSummary.Size = new System.Drawing.Size(142, 20);
			this.checkViewsBlastSummary.TabIndex = 1;
			this.checkViewsBlastSummary.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// checkViewsBlastHeader
			// 
			this.checkViewsBlastHeader.Location = new System.Drawing.Point(14, 26);
			this.checkViewsBlastHeader.Name = "checkViewsBlastHeader";
			this.checkViewsBlastHeader.Properties.Caption = "Blast header";
			this.checkViewsBlastHeader.Size = new System.Drawing.Size(106, 20);
			this.checkViewsBlastHeader.TabIndex = 0;
			this.checkViewsBlastHeader.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// wizardPagePageFormat
			// 
			this.wizardPagePageFormat.Controls.Add(this.labPrintScale);
			this.wizardPagePageFormat.Controls.Add(this.spinCustomScale);
			this.wizardPagePageFormat.Controls.Add(this.labelControl11);
			this.wizardPagePageFormat.Controls.Add(this.cbxPageSize);
			this.wizardPagePageFormat.Controls.Add(this.rgpLandscape);
			this.wizardPagePageFormat.Controls.Add(this.chkShowNorth);
			this.wizardPagePageFormat.Controls.Add(this.radioScale);
			this.wizardPagePageFormat.Controls.Add(this.btnPageSettings);
			this.wizardPagePageFormat.Controls.Add(this.labelControl3);
			this.wizardPagePageFormat.Controls.Add(this.spinTextSize);
			this.wizardPagePageFormat.DescriptionText = "Use the gray rectangular to select which region of the plan will be displayed in the report";
			this.wizardPagePageFormat.Name = "wizardPagePageFormat";
			this.wizardPagePageFormat.Size = new System.Drawing.Size(486, 332);
			this.wizardPagePageFormat.Text = "Select the page format and print region";
			// 
			// labPrintScale
			// 
			this.labPrintScale.Location = new System.Drawing.Point(133, 104);
			this.labPrintScale.Name = "labPrintScale";
			this.labPrintScale.Size = new System.Drawing.Size(23, 13);
			this.labPrintScale.TabIndex = 59;
			this.labPrintScale.Text = "(1:?)";
			// 
			// spinCustomScale
			// 
			this.spinCustomScale.EditValue = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.spinCustomScale.Location = new System.Drawing.Point(112, 240);
			this.spinCustomScale.Name = "spinCustomScale";
			this.spinCustomScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinCustomScale.Properties.Increment = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.spinCustomScale.Properties.MaxValue = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.spinCustomScale.Properties.MinValue = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.spinCustomScale.Size = new System.Drawing.Size(59, 20);
			this.spinCustomScale.TabIndex = 58;
			this.spinCustomScale.ValueChanged += new System.EventHandler(this.spinCustomScale_ValueChanged);
			// 
			// labelControl11
			// 
			this.labelControl11.Location = new System.Drawing.Point(19, 11);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(45, 13);
			this.labelControl11.TabIndex = 57;
			this.labelControl11.Text = "Page size";
			// 
			// cbxPageSize
			// 
			this.cbxPageSize.Location = new System.Drawing.Point(19, 31);
			this.cbxPageSize.Name = "cbxPageSize";
			this.cbxPageSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbxPageSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbxPageSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cbxPageSize.Size = new System.Drawing.Size(328, 20);
			this.cbxPageSize.TabIndex = 56;
			this.cbxPageSize.SelectedIndexChanged += new System.EventHandler(this.cbxPageSize_SelectedIndexChanged);
			// 
			// rgpLandscape
			// 
			this.rgpLandscape.EditValue = ((short)(0));
			this.rgpLandscape.Location = new System.Drawing.Point(19, 57);
			this.rgpLandscape.Name = "rgpLandscape";
			this.rgpLandscape.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgpLandscape.Properties.Appearance.Options.UseBackColor = true;
			this.rgpLandscape.Properties.ColumnIndent = 0;
			this.rgpLandscape.Properties.Columns = 2;
			this.rgpLandscape.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "Landscape"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Portrait")});
			this.rgpLandscape.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rgpLandscape.Size = new System.Drawing.Size(328, 31);
			this.rgpLandscape.TabIndex = 55;
			this.rgpLandscape.SelectedIndexChanged += new System.EventHandler(this.UpdatePageSelection);
			// 
			// chkShowNorth
			// 
			this.chkShowNorth.Location = new System.Drawing.Point(220, 169);
			this.chkShowNorth.Name = "chkShowNorth";
			this.chkShowNorth.Properties.Caption = "Show north pointer";
			this.chkShowNorth.Size = new System.Drawing.Size(145, 20);
			this.chkShowNorth.TabIndex = 54;
			this.chkShowNorth.CheckedChanged += new System.EventHandler(this.chkShowNorth_CheckedChanged);
			// 
			// radioScale
			// 
			this.radioScale.EditValue = 0D;
			this.radioScale.Location = new System.Drawing.Point(19, 94);
			this.radioScale.Name = "radioScale";
			this.radioScale.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.radioScale.Properties.Appearance.Options.UseBackColor = true;
			this.radioScale.Properties.Columns = 1;
			this.radioScale.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(0D, "Print area scale"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(250D, "1:250"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(500D, "1:500"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(1000D, "1:1000"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(2500D, "1:2500"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(5000D, "1:5000"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem("-1", "Custom")});
			this.radioScale.Properties.SelectedIndexChanged += new System.EventHandler(this.radioScale_SelectedIndexChanged);
			this.radioScale.Size = new System.Drawing.Size(177, 177);
			this.radioScale.TabIndex = 53;
			// 
			// btnPageSettings
			// 
			this.btnPageSettings.Location = new System.Drawing.Point(220, 94);
			this.btnPageSettings.Name = "btnPageSettings";
			this.btnPageSettings.Size = new System.Drawing.Size(127, 23);
			this.btnPageSettings.TabIndex = 52;
			this.btnPageSettings.Text = "Page settings";
			this.btnPageSettings.Click += new System.EventHandler(this.btnPageSettings_Click);
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(221, 135);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(43, 13);
			this.labelControl3.TabIndex = 50;
			this.labelControl3.Text = "Text size";
			// 
			// spinTextSize
			// 
			this.spinTextSize.EditValue = new decimal(new int[] {
			8,
			0,
			0,
			0});
			this.spinTextSize.Location = new System.Drawing.Point(273, 132);
			this.spinTextSize.Name = "spinTextSize";
			this.spinTextSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinTextSize.Properties.IsFloatValue = false;
			this.spinTextSize.Properties.MaskSettings.Set("mask", "N00");
			this.spinTextSize.Properties.MaxValue = new decimal(new int[] {
			32,
			0,
			0,
			0});
			this.spinTextSize.Properties.MinValue = new decimal(new int[] {
			2,
			0,
			0,
			0});
			this.spinTextSize.Size = new System.Drawing.Size(59, 20);
			this.spinTextSize.TabIndex = 51;
			this.spinTextSize.EditValueChanged += new System.EventHandler(this.spinTextSize_EditValueChanged);
			// 
			// splashScreenManager
			// 
			this.splashScreenManager.ClosingDelay = 500;
			// 
			// checkViewsEnvironmentReport
			// 
			this.checkViewsEnvironmentReport.Location = new System.Drawing.Point(14, 66);
			this.checkViewsEnvironmentReport.Name = "checkViewsEnvironmentReport";
			this.checkViewsEnvironmentReport.Properties.Caption = "Environment report";
			this.checkViewsEnvironmentReport.Size = new System.Drawing.Size(142, 20);
			this.checkViewsEnvironmentReport.TabIndex = 2;
			this.checkViewsEnvironmentReport.CheckedChanged += new System.EventHandler(this.ViewsCheckElements_CheckedChanged);
			// 
			// frmBlastReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(518, 475);
			this.ControlBox = false;
			this.Controls.Add(this.wizBlastReport);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(520, 482);
			this.Name = "frmBlastReport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SHOTPlus™ Blast Report";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBlastIqBlastReport_FormClosing);
			this.Load += new System.EventHandler(this.frmBlastIqBlastReport_Load);
			this.Shown += new System.EventHandler(this.frmBlastIqBlastReport_Shown);
			((System.ComponentModel.ISupportInitialize)(this.wizBlastReport)).EndInit();
			this.wizBlastReport.ResumeLayout(false);
			this.wizardPageBlastHeader.ResumeLayout(false);
			this.wizardPageBlastHeader.PerformLayout();
			this.wizardPageReportContents.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkViewsQuantitiesByHoleType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesInertProducts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesBulkExplosives.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesPackagedExplosives.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesWebGen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsQuantities.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesInitiatingSystems.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkQuantitiesAccessories.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
			this.groupControl5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkViewsTimeEnvelope.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsBurdenRelief.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsFirstMovement.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsAngleOfInitiation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			this.groupControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsHoleWeightPercentage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsTemperature.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsMeasuredVsDesign.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsWaterDepth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsFirstLengthVsDesign.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsDrillVsDesign.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkViewsBlastSummary.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsBlastHeader.Properties)).EndInit();
			this.wizardPagePageFormat.ResumeLayout(false);
			this.wizardPagePageFormat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinCustomScale.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbxPageSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgpLandscape.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowNorth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioScale.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinTextSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkViewsEnvironmentReport.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraWizard.WizardControl wizBlastReport;
		private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
		private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
		private DevExpress.XtraWizard.WizardPage wizardPageBlastHeader;
		private DevExpress.XtraWizard.WizardPage wizardPageReportContents;
		private DevExpress.XtraWizard.WizardPage wizardPagePageFormat;
		private DevExpress.XtraEditors.RadioGroup rgpLandscape;
		private DevExpress.XtraEditors.CheckEdit chkShowNorth;
		private DevExpress.XtraEditors.RadioGroup radioScale;
		private DevExpress.XtraEditors.SimpleButton btnPageSettings;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.SpinEdit spinTextSize;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.GroupControl groupControl5;
		private DevExpress.XtraEditors.CheckEdit checkViewsBurdenRelief;
		private DevExpress.XtraEditors.CheckEdit checkViewsFirstMovement;
		private DevExpress.XtraEditors.CheckEdit checkViewsAngleOfInitiation;
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraEditors.CheckEdit checkViewsHoleWeightPercentage;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.CheckEdit checkViewsTemperature;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.CheckEdit checkViewsMeasuredVsDesign;
		private DevExpress.XtraEditors.CheckEdit checkViewsWaterDepth;
		private DevExpress.XtraEditors.CheckEdit checkViewsFirstLengthVsDesign;
		private DevExpress.XtraEditors.CheckEdit checkViewsDrillVsDesign;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.CheckEdit checkViewsBlastHeader;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.ComboBoxEdit cbxPageSize;
		private DevExpress.XtraEditors.LabelControl labelHeaderDateFired;
		private DevExpress.XtraEditors.LabelControl labelHeaderAuthor;
		private DevExpress.XtraEditors.LabelControl labelHeaderMine;
		private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
		private DevExpress.XtraEditors.SpinEdit spinCustomScale;
		private DevExpress.XtraEditors.LabelControl labPrintScale;
		private DevExpress.XtraEditors.LabelControl labelHeaderLocation;
		private DevExpress.XtraEditors.LabelControl labelControl12;
		private DevExpress.XtraEditors.CheckEdit checkViewsTimeEnvelope;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.CheckEdit checkQuantitiesWebGen;
		private DevExpress.XtraEditors.CheckEdit checkViewsQuantities;
		private DevExpress.XtraEditors.CheckEdit checkQuantitiesInitiatingSystems;
		private DevExpress.XtraEditors.CheckEdit checkQuantitiesAccessories;
		private DevExpress.XtraEditors.CheckEdit checkViewsQuantitiesByHoleType;
		private DevExpress.XtraEditors.CheckEdit checkQuantitiesInertProducts;
		private DevExpress.XtraEditors.CheckEdit checkQuantitiesBulkExplosives;
		private DevExpress.XtraEditors.CheckEdit checkQuantitiesPackagedExplosives;
		private DevExpress.XtraEditors.LabelControl labelHeaderComment;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.LabelControl labelHeaderBlastName;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.CheckEdit checkViewsBlastSummary;
		private DevExpress.XtraEditors.CheckEdit checkViewsEnvironmentReport;
	}
}
