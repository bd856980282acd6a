namespace Galmevo.CommonDesign.Forms
{
    partial class ucLoadingRulesPrefs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLoadingRulesPrefs));
            this.chkMergeDry = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.editWaterBuffer = new DevExpress.XtraEditors.SpinEdit();
            this.chkCoalBackfill = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.cbxCoalBackfill = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.editTolerance = new DevExpress.XtraEditors.SpinEdit();
            this.cbxBackfill = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnClearFill = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnClearAlt = new DevExpress.XtraEditors.SimpleButton();
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.labUnits2 = new DevExpress.XtraEditors.LabelControl();
            this.labUnits1 = new DevExpress.XtraEditors.LabelControl();
            this.chkMergeLikeDecks = new DevExpress.XtraEditors.CheckEdit();
            this.chkNewGUI = new DevExpress.XtraEditors.CheckEdit();
            this.labUnits3 = new DevExpress.XtraEditors.LabelControl();
            this.editWSMindeckLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labUnits4 = new DevExpress.XtraEditors.LabelControl();
            this.editMindeckLength = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.editWgtTol = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkMergeDry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editWaterBuffer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCoalBackfill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCoalBackfill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTolerance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxBackfill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMergeLikeDecks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNewGUI.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editWSMindeckLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMindeckLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editWgtTol.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkMergeDry
            // 
            resources.ApplyResources(this.chkMergeDry, "chkMergeDry");
            this.chkMergeDry.Name = "chkMergeDry";
            this.chkMergeDry.Properties.Caption = resources.GetString("chkMergeDry.Properties.Caption");
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // editWaterBuffer
            // 
            resources.ApplyResources(this.editWaterBuffer, "editWaterBuffer");
            this.editWaterBuffer.Name = "editWaterBuffer";
            this.editWaterBuffer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editWaterBuffer.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editWaterBuffer.Tag = "HOLE_LENGTH";
            // 
            // chkCoalBackfill
            // 
            resources.ApplyResources(this.chkCoalBackfill, "chkCoalBackfill");
            this.chkCoalBackfill.Name = "chkCoalBackfill";
            this.chkCoalBackfill.Properties.Appearance.Options.UseTextOptions = true;
            this.chkCoalBackfill.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.chkCoalBackfill.Properties.AutoHeight = ((bool)(resources.GetObject("chkCoalBackfill.Properties.AutoHeight")));
            this.chkCoalBackfill.Properties.Caption = resources.GetString("chkCoalBackfill.Properties.Caption");
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // cbxCoalBackfill
            // 
            resources.ApplyResources(this.cbxCoalBackfill, "cbxCoalBackfill");
            this.cbxCoalBackfill.Name = "cbxCoalBackfill";
            this.cbxCoalBackfill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCoalBackfill.Properties.Buttons"))))});
            this.cbxCoalBackfill.SelectedIndexChanged += new System.EventHandler(this.cbxCoalBackfill_SelectedIndexChanged);
            this.cbxCoalBackfill.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxCoalBackfill_DrawItem);
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // editTolerance
            // 
            resources.ApplyResources(this.editTolerance, "editTolerance");
            this.editTolerance.Name = "editTolerance";
            this.editTolerance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editTolerance.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editTolerance.Tag = "DECK_LENGTH";
            // 
            // cbxBackfill
            // 
            resources.ApplyResources(this.cbxBackfill, "cbxBackfill");
            this.cbxBackfill.Name = "cbxBackfill";
            this.cbxBackfill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxBackfill.Properties.Buttons"))))});
            this.cbxBackfill.SelectedIndexChanged += new System.EventHandler(this.cbxBackfill_SelectedIndexChanged);
            this.cbxBackfill.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cbxBackfill_DrawItem);
            // 
            // btnClearFill
            // 
            resources.ApplyResources(this.btnClearFill, "btnClearFill");
            this.btnClearFill.Name = "btnClearFill";
            this.btnClearFill.Click += new System.EventHandler(this.btnClearFill_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // btnClearAlt
            // 
            resources.ApplyResources(this.btnClearAlt, "btnClearAlt");
            this.btnClearAlt.Name = "btnClearAlt";
            this.btnClearAlt.Click += new System.EventHandler(this.btnClearAlt_Click);
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // labUnits2
            // 
            resources.ApplyResources(this.labUnits2, "labUnits2");
            this.labUnits2.Name = "labUnits2";
            // 
            // labUnits1
            // 
            resources.ApplyResources(this.labUnits1, "labUnits1");
            this.labUnits1.Name = "labUnits1";
            // 
            // chkMergeLikeDecks
            // 
            resources.ApplyResources(this.chkMergeLikeDecks, "chkMergeLikeDecks");
            this.chkMergeLikeDecks.Name = "chkMergeLikeDecks";
            this.chkMergeLikeDecks.Properties.Caption = resources.GetString("chkMergeLikeDecks.Properties.Caption");
            // 
            // chkNewGUI
            // 
            resources.ApplyResources(this.chkNewGUI, "chkNewGUI");
            this.chkNewGUI.Name = "chkNewGUI";
            this.chkNewGUI.Properties.Caption = resources.GetString("chkNewGUI.Properties.Caption");
            this.chkNewGUI.CheckedChanged += new System.EventHandler(this.chkNewGUI_CheckedChanged);
            // 
            // labUnits3
            // 
            resources.ApplyResources(this.labUnits3, "labUnits3");
            this.labUnits3.Name = "labUnits3";
            // 
            // editWSMindeckLength
            // 
            resources.ApplyResources(this.editWSMindeckLength, "editWSMindeckLength");
            this.editWSMindeckLength.Name = "editWSMindeckLength";
            this.editWSMindeckLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editWSMindeckLength.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            131072});
            this.editWSMindeckLength.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editWSMindeckLength.Tag = "DECK_LENGTH";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labUnits4
            // 
            resources.ApplyResources(this.labUnits4, "labUnits4");
            this.labUnits4.Name = "labUnits4";
            // 
            // editMindeckLength
            // 
            resources.ApplyResources(this.editMindeckLength, "editMindeckLength");
            this.editMindeckLength.Name = "editMindeckLength";
            this.editMindeckLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editMindeckLength.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            131072});
            this.editMindeckLength.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editMindeckLength.Tag = "DECK_LENGTH";
            this.editMindeckLength.ValueChanged += new System.EventHandler(this.editMindeckLength_ValueChanged);
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // editWgtTol
            // 
            resources.ApplyResources(this.editWgtTol, "editWgtTol");
            this.editWgtTol.Name = "editWgtTol";
            this.editWgtTol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editWgtTol.Properties.MaxValue = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.editWgtTol.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.editWgtTol.Tag = "PERCENT";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // ucLoadingRulesPrefs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.editWgtTol);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labUnits4);
            this.Controls.Add(this.editMindeckLength);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labUnits3);
            this.Controls.Add(this.editWSMindeckLength);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.chkNewGUI);
            this.Controls.Add(this.chkCoalBackfill);
            this.Controls.Add(this.chkMergeLikeDecks);
            this.Controls.Add(this.labUnits1);
            this.Controls.Add(this.labUnits2);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.btnClearAlt);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.chkMergeDry);
            this.Controls.Add(this.btnClearFill);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.cbxBackfill);
            this.Controls.Add(this.editTolerance);
            this.Controls.Add(this.editWaterBuffer);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.cbxCoalBackfill);
            this.Name = "ucLoadingRulesPrefs";
            this.Load += new System.EventHandler(this.ucLoadingRulesPrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chkMergeDry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editWaterBuffer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCoalBackfill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCoalBackfill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editTolerance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxBackfill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMergeLikeDecks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNewGUI.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editWSMindeckLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMindeckLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editWgtTol.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private DevExpress.XtraEditors.CheckEdit chkMergeDry;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit editWaterBuffer;
        private DevExpress.XtraEditors.CheckEdit chkCoalBackfill;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCoalBackfill;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SpinEdit editTolerance;
        private DevExpress.XtraEditors.ComboBoxEdit cbxBackfill;
        private DevExpress.XtraEditors.SimpleButton btnClearFill;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnClearAlt;
        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraEditors.LabelControl labUnits2;
        private DevExpress.XtraEditors.LabelControl labUnits1;
        private DevExpress.XtraEditors.CheckEdit chkMergeLikeDecks;
        private DevExpress.XtraEditors.CheckEdit chkNewGUI;
        private DevExpress.XtraEditors.LabelControl labUnits3;
        private DevExpress.XtraEditors.SpinEdit editWSMindeckLength;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labUnits4;
        private DevExpress.XtraEditors.SpinEdit editMindeckLength;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SpinEdit editWgtTol;
        private DevExpress.XtraEditors.LabelControl labelControl9;
    }
}
