namespace Galmevo.CommonDesign.Forms
{
    partial class ucLoadingPrefs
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLoadingPrefs));
            this.editTail = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.editInHole = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.editSurface = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.editPrimer = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.chkUseBackfillTolerance = new DevExpress.XtraEditors.CheckEdit();
            this.chkUsePillowDecks = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.chkLockedDesign = new DevExpress.XtraEditors.CheckEdit();
            this.chkPackagedPrimers = new DevExpress.XtraEditors.CheckEdit();
            this.chkPrimerWeight = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.comboItemCountRounding = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkReapplyRule = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.editTail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInHole.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSurface.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPrimer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseBackfillTolerance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePillowDecks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockedDesign.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPackagedPrimers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrimerWeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboItemCountRounding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReapplyRule.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editTail
            // 
            resources.ApplyResources(this.editTail, "editTail");
            this.editTail.Name = "editTail";
            this.editTail.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editTail.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editTail.Tag = "HOLE_LENGTH";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // editInHole
            // 
            resources.ApplyResources(this.editInHole, "editInHole");
            this.editInHole.Name = "editInHole";
            this.editInHole.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editInHole.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editInHole.Tag = "PERCENTAGE";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // editSurface
            // 
            resources.ApplyResources(this.editSurface, "editSurface");
            this.editSurface.Name = "editSurface";
            this.editSurface.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editSurface.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editSurface.Tag = "PERCENTAGE";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // editPrimer
            // 
            resources.ApplyResources(this.editPrimer, "editPrimer");
            this.editPrimer.Name = "editPrimer";
            this.editPrimer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editPrimer.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editPrimer.Tag = "DECK_LENGTH";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // chkUseBackfillTolerance
            // 
            resources.ApplyResources(this.chkUseBackfillTolerance, "chkUseBackfillTolerance");
            this.chkUseBackfillTolerance.Name = "chkUseBackfillTolerance";
            this.chkUseBackfillTolerance.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUseBackfillTolerance.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUseBackfillTolerance.Properties.Caption = resources.GetString("chkUseBackfillTolerance.Properties.Caption");
            this.chkUseBackfillTolerance.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkUseBackfillTolerance.Properties.GlyphAlignment")));
            // 
            // chkUsePillowDecks
            // 
            resources.ApplyResources(this.chkUsePillowDecks, "chkUsePillowDecks");
            this.chkUsePillowDecks.Name = "chkUsePillowDecks";
            this.chkUsePillowDecks.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUsePillowDecks.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUsePillowDecks.Properties.Caption = resources.GetString("chkUsePillowDecks.Properties.Caption");
            this.chkUsePillowDecks.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkUsePillowDecks.Properties.GlyphAlignment")));
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // chkLockedDesign
            // 
            resources.ApplyResources(this.chkLockedDesign, "chkLockedDesign");
            this.chkLockedDesign.Name = "chkLockedDesign";
            this.chkLockedDesign.Properties.Appearance.Options.UseTextOptions = true;
            this.chkLockedDesign.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkLockedDesign.Properties.Caption = resources.GetString("chkLockedDesign.Properties.Caption");
            this.chkLockedDesign.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkLockedDesign.Properties.GlyphAlignment")));
            // 
            // chkPackagedPrimers
            // 
            resources.ApplyResources(this.chkPackagedPrimers, "chkPackagedPrimers");
            this.chkPackagedPrimers.Name = "chkPackagedPrimers";
            this.chkPackagedPrimers.Properties.Appearance.Options.UseTextOptions = true;
            this.chkPackagedPrimers.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkPackagedPrimers.Properties.Caption = resources.GetString("chkPackagedPrimers.Properties.Caption");
            this.chkPackagedPrimers.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkPackagedPrimers.Properties.GlyphAlignment")));
            // 
            // chkPrimerWeight
            // 
            resources.ApplyResources(this.chkPrimerWeight, "chkPrimerWeight");
            this.chkPrimerWeight.Name = "chkPrimerWeight";
            this.chkPrimerWeight.Properties.Appearance.Options.UseTextOptions = true;
            this.chkPrimerWeight.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkPrimerWeight.Properties.Caption = resources.GetString("chkPrimerWeight.Properties.Caption");
            this.chkPrimerWeight.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkPrimerWeight.Properties.GlyphAlignment")));
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // comboItemCountRounding
            // 
            resources.ApplyResources(this.comboItemCountRounding, "comboItemCountRounding");
            this.comboItemCountRounding.Name = "comboItemCountRounding";
            this.comboItemCountRounding.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboItemCountRounding.Properties.Buttons"))))});
            this.comboItemCountRounding.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboItemCountRounding.SelectedIndexChanged += new System.EventHandler(this.comboItemCountRounding_SelectedIndexChanged);
            // 
            // chkReapplyRule
            // 
            resources.ApplyResources(this.chkReapplyRule, "chkReapplyRule");
            this.chkReapplyRule.Name = "chkReapplyRule";
            this.chkReapplyRule.Properties.Appearance.Options.UseTextOptions = true;
            this.chkReapplyRule.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkReapplyRule.Properties.Caption = resources.GetString("chkReapplyRule.Properties.Caption");
            this.chkReapplyRule.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkReapplyRule.Properties.GlyphAlignment")));
            // 
            // labelControl10
            // 
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // ucLoadingPrefs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.chkReapplyRule);
            this.Controls.Add(this.comboItemCountRounding);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.chkPrimerWeight);
            this.Controls.Add(this.chkPackagedPrimers);
            this.Controls.Add(this.chkLockedDesign);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.chkUsePillowDecks);
            this.Controls.Add(this.chkUseBackfillTolerance);
            this.Controls.Add(this.editPrimer);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.editSurface);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.editInHole);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.editTail);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelHeading);
            this.Name = "ucLoadingPrefs";
            this.Load += new System.EventHandler(this.ucLoadingRulesPrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.editTail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInHole.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSurface.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editPrimer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseBackfillTolerance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePillowDecks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockedDesign.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPackagedPrimers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrimerWeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboItemCountRounding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReapplyRule.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SpinEdit editTail;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraEditors.SpinEdit editInHole;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SpinEdit editSurface;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit editPrimer;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit chkUseBackfillTolerance;
        private DevExpress.XtraEditors.CheckEdit chkUsePillowDecks;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.CheckEdit chkLockedDesign;
        private DevExpress.XtraEditors.CheckEdit chkPackagedPrimers;
        private DevExpress.XtraEditors.CheckEdit chkPrimerWeight;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.ComboBoxEdit comboItemCountRounding;
        private DevExpress.XtraEditors.CheckEdit chkReapplyRule;
        private DevExpress.XtraEditors.LabelControl labelControl10;
    }
}
