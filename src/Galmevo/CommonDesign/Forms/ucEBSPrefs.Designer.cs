namespace Galmevo.CommonDesign.Forms
{
    partial class ucEBSPrefs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucEBSPrefs));
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.chkUseOffsets = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.editDelayInc1 = new DevExpress.XtraEditors.SpinEdit();
            this.editDelayInc2 = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.editDelayInc3 = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.editMaxTime = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.editIntraDeck = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.editInterDeck = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.cbxBlaster = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.chkUseNotional = new DevExpress.XtraEditors.CheckEdit();
            this.chkStrataBlast = new DevExpress.XtraEditors.CheckEdit();
            this.cbxComPort = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.chkFixedList = new DevExpress.XtraEditors.CheckEdit();
            this.chkRetiming = new DevExpress.XtraEditors.CheckEdit();
            this.chkUsingIkon1 = new DevExpress.XtraEditors.CheckEdit();
            this.chkUse522d = new DevExpress.XtraEditors.CheckEdit();
            this.chkMarkManualHoles = new DevExpress.XtraEditors.CheckEdit();
            this.chkAllowSubMSTiming = new DevExpress.XtraEditors.CheckEdit();
            this.lblSubMSDelayUnits3 = new DevExpress.XtraEditors.LabelControl();
            this.lblSubMSDelayUnits2 = new DevExpress.XtraEditors.LabelControl();
            this.lblSubMSDelayUnits1 = new DevExpress.XtraEditors.LabelControl();
            this.editSubMSDelayInc3 = new DevExpress.XtraEditors.SpinEdit();
            this.lblSubMSDelayInc3 = new DevExpress.XtraEditors.LabelControl();
            this.editSubMSDelayInc2 = new DevExpress.XtraEditors.SpinEdit();
            this.lblSubMSDelayInc2 = new DevExpress.XtraEditors.LabelControl();
            this.editSubMSDelayInc1 = new DevExpress.XtraEditors.SpinEdit();
            this.lblSubMSDelayInc1 = new DevExpress.XtraEditors.LabelControl();
            this.chkAllowAllCharges = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseOffsets.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDelayInc1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDelayInc2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDelayInc3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMaxTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editIntraDeck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterDeck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxBlaster.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseNotional.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStrataBlast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxComPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFixedList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRetiming.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsingIkon1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUse522d.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMarkManualHoles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowSubMSTiming.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSubMSDelayInc3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSubMSDelayInc2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSubMSDelayInc1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowAllCharges.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // chkUseOffsets
            // 
            resources.ApplyResources(this.chkUseOffsets, "chkUseOffsets");
            this.chkUseOffsets.Name = "chkUseOffsets";
            this.chkUseOffsets.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUseOffsets.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUseOffsets.Properties.Caption = resources.GetString("chkUseOffsets.Properties.Caption");
            this.chkUseOffsets.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkUseOffsets.Properties.GlyphAlignment")));
            this.chkUseOffsets.CheckedChanged += new System.EventHandler(this.chkUseOffsets_CheckedChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // editDelayInc1
            // 
            resources.ApplyResources(this.editDelayInc1, "editDelayInc1");
            this.editDelayInc1.Name = "editDelayInc1";
            this.editDelayInc1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editDelayInc1.Tag = "EBSDELAY_TIME";
            // 
            // editDelayInc2
            // 
            resources.ApplyResources(this.editDelayInc2, "editDelayInc2");
            this.editDelayInc2.Name = "editDelayInc2";
            this.editDelayInc2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editDelayInc2.Tag = "EBSDELAY_TIME";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // editDelayInc3
            // 
            resources.ApplyResources(this.editDelayInc3, "editDelayInc3");
            this.editDelayInc3.Name = "editDelayInc3";
            this.editDelayInc3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editDelayInc3.Tag = "EBSDELAY_TIME";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // editMaxTime
            // 
            resources.ApplyResources(this.editMaxTime, "editMaxTime");
            this.editMaxTime.Name = "editMaxTime";
            this.editMaxTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editMaxTime.Tag = "DELAY_TIME";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // editIntraDeck
            // 
            resources.ApplyResources(this.editIntraDeck, "editIntraDeck");
            this.editIntraDeck.Name = "editIntraDeck";
            this.editIntraDeck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editIntraDeck.Tag = "EBSDELAY_TIME";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // editInterDeck
            // 
            resources.ApplyResources(this.editInterDeck, "editInterDeck");
            this.editInterDeck.Name = "editInterDeck";
            this.editInterDeck.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editInterDeck.Tag = "EBSDELAY_TIME";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // cbxBlaster
            // 
            resources.ApplyResources(this.cbxBlaster, "cbxBlaster");
            this.cbxBlaster.Name = "cbxBlaster";
            this.cbxBlaster.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxBlaster.Properties.Buttons"))))});
            this.cbxBlaster.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbxBlaster.SelectedIndexChanged += new System.EventHandler(this.cbxBlaster_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl9
            // 
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // labelControl10
            // 
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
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
            // labelControl13
            // 
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.Name = "labelControl13";
            // 
            // chkUseNotional
            // 
            resources.ApplyResources(this.chkUseNotional, "chkUseNotional");
            this.chkUseNotional.Name = "chkUseNotional";
            this.chkUseNotional.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUseNotional.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUseNotional.Properties.Caption = resources.GetString("chkUseNotional.Properties.Caption");
            this.chkUseNotional.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkUseNotional.Properties.GlyphAlignment")));
            // 
            // chkStrataBlast
            // 
            resources.ApplyResources(this.chkStrataBlast, "chkStrataBlast");
            this.chkStrataBlast.Name = "chkStrataBlast";
            this.chkStrataBlast.Properties.Appearance.Options.UseTextOptions = true;
            this.chkStrataBlast.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkStrataBlast.Properties.Caption = resources.GetString("chkStrataBlast.Properties.Caption");
            this.chkStrataBlast.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkStrataBlast.Properties.GlyphAlignment")));
            this.chkStrataBlast.CheckedChanged += new System.EventHandler(this.chkStrataBlast_CheckedChanged);
            // 
            // cbxComPort
            // 
            resources.ApplyResources(this.cbxComPort, "cbxComPort");
            this.cbxComPort.Name = "cbxComPort";
            this.cbxComPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxComPort.Properties.Buttons"))))});
            this.cbxComPort.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // labelControl15
            // 
            resources.ApplyResources(this.labelControl15, "labelControl15");
            this.labelControl15.Name = "labelControl15";
            // 
            // chkFixedList
            // 
            resources.ApplyResources(this.chkFixedList, "chkFixedList");
            this.chkFixedList.Name = "chkFixedList";
            this.chkFixedList.Properties.Caption = resources.GetString("chkFixedList.Properties.Caption");
            this.chkFixedList.CheckedChanged += new System.EventHandler(this.chkFixedList_CheckedChanged);
            // 
            // chkRetiming
            // 
            resources.ApplyResources(this.chkRetiming, "chkRetiming");
            this.chkRetiming.Name = "chkRetiming";
            this.chkRetiming.Properties.Appearance.Options.UseTextOptions = true;
            this.chkRetiming.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkRetiming.Properties.Caption = resources.GetString("chkRetiming.Properties.Caption");
            this.chkRetiming.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkRetiming.Properties.GlyphAlignment")));
            // 
            // chkUsingIkon1
            // 
            resources.ApplyResources(this.chkUsingIkon1, "chkUsingIkon1");
            this.chkUsingIkon1.Name = "chkUsingIkon1";
            this.chkUsingIkon1.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUsingIkon1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUsingIkon1.Properties.Caption = resources.GetString("chkUsingIkon1.Properties.Caption");
            this.chkUsingIkon1.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkUsingIkon1.Properties.GlyphAlignment")));
            // 
            // chkUse522d
            // 
            resources.ApplyResources(this.chkUse522d, "chkUse522d");
            this.chkUse522d.Name = "chkUse522d";
            this.chkUse522d.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUse522d.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkUse522d.Properties.Caption = resources.GetString("chkUse522d.Properties.Caption");
            this.chkUse522d.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkUse522d.Properties.GlyphAlignment")));
            // 
            // chkMarkManualHoles
            // 
            resources.ApplyResources(this.chkMarkManualHoles, "chkMarkManualHoles");
            this.chkMarkManualHoles.Name = "chkMarkManualHoles";
            this.chkMarkManualHoles.Properties.Appearance.Options.UseTextOptions = true;
            this.chkMarkManualHoles.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkMarkManualHoles.Properties.Caption = resources.GetString("chkMarkManualHoles.Properties.Caption");
            this.chkMarkManualHoles.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkMarkManualHoles.Properties.GlyphAlignment")));
            // 
            // chkAllowSubMSTiming
            // 
            resources.ApplyResources(this.chkAllowSubMSTiming, "chkAllowSubMSTiming");
            this.chkAllowSubMSTiming.Name = "chkAllowSubMSTiming";
            this.chkAllowSubMSTiming.Properties.Appearance.Options.UseTextOptions = true;
            this.chkAllowSubMSTiming.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkAllowSubMSTiming.Properties.Caption = resources.GetString("chkAllowSubMSTiming.Properties.Caption");
            this.chkAllowSubMSTiming.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkAllowSubMSTiming.Properties.GlyphAlignment")));
            this.chkAllowSubMSTiming.CheckedChanged += new System.EventHandler(this.chkSubMSTiming_CheckedChanged);
            // 
            // lblSubMSDelayUnits3
            // 
            resources.ApplyResources(this.lblSubMSDelayUnits3, "lblSubMSDelayUnits3");
            this.lblSubMSDelayUnits3.Name = "lblSubMSDelayUnits3";
            // 
            // lblSubMSDelayUnits2
            // 
            resources.ApplyResources(this.lblSubMSDelayUnits2, "lblSubMSDelayUnits2");
            this.lblSubMSDelayUnits2.Name = "lblSubMSDelayUnits2";
            // 
            // lblSubMSDelayUnits1
            // 
            resources.ApplyResources(this.lblSubMSDelayUnits1, "lblSubMSDelayUnits1");
            this.lblSubMSDelayUnits1.Name = "lblSubMSDelayUnits1";
            // 
            // editSubMSDelayInc3
            // 
            resources.ApplyResources(this.editSubMSDelayInc3, "editSubMSDelayInc3");
            this.editSubMSDelayInc3.Name = "editSubMSDelayInc3";
            this.editSubMSDelayInc3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editSubMSDelayInc3.Tag = "EBSDELAY_TIME_SUBMILLISECOND";
            // 
            // lblSubMSDelayInc3
            // 
            this.lblSubMSDelayInc3.Appearance.Options.UseTextOptions = true;
            this.lblSubMSDelayInc3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblSubMSDelayInc3, "lblSubMSDelayInc3");
            this.lblSubMSDelayInc3.Name = "lblSubMSDelayInc3";
            // 
            // editSubMSDelayInc2
            // 
            resources.ApplyResources(this.editSubMSDelayInc2, "editSubMSDelayInc2");
            this.editSubMSDelayInc2.Name = "editSubMSDelayInc2";
            this.editSubMSDelayInc2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editSubMSDelayInc2.Tag = "EBSDELAY_TIME_SUBMILLISECOND";
            // 
            // lblSubMSDelayInc2
            // 
            this.lblSubMSDelayInc2.Appearance.Options.UseTextOptions = true;
            this.lblSubMSDelayInc2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblSubMSDelayInc2, "lblSubMSDelayInc2");
            this.lblSubMSDelayInc2.Name = "lblSubMSDelayInc2";
            // 
            // editSubMSDelayInc1
            // 
            resources.ApplyResources(this.editSubMSDelayInc1, "editSubMSDelayInc1");
            this.editSubMSDelayInc1.Name = "editSubMSDelayInc1";
            this.editSubMSDelayInc1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editSubMSDelayInc1.Tag = "EBSDELAY_TIME_SUBMILLISECOND";
            // 
            // lblSubMSDelayInc1
            // 
            this.lblSubMSDelayInc1.Appearance.Options.UseTextOptions = true;
            this.lblSubMSDelayInc1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblSubMSDelayInc1, "lblSubMSDelayInc1");
            this.lblSubMSDelayInc1.Name = "lblSubMSDelayInc1";
            // 
            // chkAllowAllCharges
            // 
            resources.ApplyResources(this.chkAllowAllCharges, "chkAllowAllCharges");
            this.chkAllowAllCharges.Name = "chkAllowAllCharges";
            this.chkAllowAllCharges.Properties.Appearance.Options.UseTextOptions = true;
            this.chkAllowAllCharges.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkAllowAllCharges.Properties.Caption = resources.GetString("chkAllowAllCharges.Properties.Caption");
            this.chkAllowAllCharges.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkAllowAllCharges.Properties.GlyphAlignment")));
            // 
            // ucEBSPrefs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkAllowAllCharges);
            this.Controls.Add(this.lblSubMSDelayUnits3);
            this.Controls.Add(this.lblSubMSDelayUnits2);
            this.Controls.Add(this.lblSubMSDelayUnits1);
            this.Controls.Add(this.editSubMSDelayInc3);
            this.Controls.Add(this.lblSubMSDelayInc3);
            this.Controls.Add(this.editSubMSDelayInc2);
            this.Controls.Add(this.lblSubMSDelayInc2);
            this.Controls.Add(this.editSubMSDelayInc1);
            this.Controls.Add(this.lblSubMSDelayInc1);
            this.Controls.Add(this.chkAllowSubMSTiming);
            this.Controls.Add(this.chkMarkManualHoles);
            this.Controls.Add(this.chkUse522d);
            this.Controls.Add(this.chkUsingIkon1);
            this.Controls.Add(this.chkRetiming);
            this.Controls.Add(this.cbxComPort);
            this.Controls.Add(this.labelControl15);
            this.Controls.Add(this.chkFixedList);
            this.Controls.Add(this.chkStrataBlast);
            this.Controls.Add(this.chkUseNotional);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.labelControl12);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cbxBlaster);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.editInterDeck);
            this.Controls.Add(this.editMaxTime);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.editDelayInc3);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.editDelayInc2);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.editDelayInc1);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.chkUseOffsets);
            this.Controls.Add(this.labelHeading);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.editIntraDeck);
            this.Name = "ucEBSPrefs";
            this.Load += new System.EventHandler(this.ucEBSPrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chkUseOffsets.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDelayInc1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDelayInc2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editDelayInc3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editMaxTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editIntraDeck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterDeck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxBlaster.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseNotional.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStrataBlast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxComPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFixedList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRetiming.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsingIkon1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUse522d.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMarkManualHoles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowSubMSTiming.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSubMSDelayInc3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSubMSDelayInc2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editSubMSDelayInc1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowAllCharges.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelHeading;
        private DevExpress.XtraEditors.CheckEdit chkUseOffsets;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SpinEdit editDelayInc1;
        private DevExpress.XtraEditors.SpinEdit editDelayInc2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit editDelayInc3;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SpinEdit editMaxTime;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.SpinEdit editIntraDeck;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SpinEdit editInterDeck;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.ComboBoxEdit cbxBlaster;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.CheckEdit chkUseNotional;
        private DevExpress.XtraEditors.CheckEdit chkStrataBlast;
        private DevExpress.XtraEditors.ComboBoxEdit cbxComPort;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.CheckEdit chkFixedList;
        private DevExpress.XtraEditors.CheckEdit chkRetiming;
        private DevExpress.XtraEditors.CheckEdit chkUsingIkon1;
        private DevExpress.XtraEditors.CheckEdit chkUse522d;
        private DevExpress.XtraEditors.CheckEdit chkMarkManualHoles;
        private DevExpress.XtraEditors.CheckEdit chkAllowSubMSTiming;
        private DevExpress.XtraEditors.LabelControl lblSubMSDelayUnits3;
        private DevExpress.XtraEditors.LabelControl lblSubMSDelayUnits2;
        private DevExpress.XtraEditors.LabelControl lblSubMSDelayUnits1;
        private DevExpress.XtraEditors.SpinEdit editSubMSDelayInc3;
        private DevExpress.XtraEditors.LabelControl lblSubMSDelayInc3;
        private DevExpress.XtraEditors.SpinEdit editSubMSDelayInc2;
        private DevExpress.XtraEditors.LabelControl lblSubMSDelayInc2;
        private DevExpress.XtraEditors.SpinEdit editSubMSDelayInc1;
        private DevExpress.XtraEditors.LabelControl lblSubMSDelayInc1;
        private DevExpress.XtraEditors.CheckEdit chkAllowAllCharges;
    }
}
