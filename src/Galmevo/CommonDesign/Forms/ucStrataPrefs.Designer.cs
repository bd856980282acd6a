namespace Galmevo.CommonDesign.Forms
{
    public partial class ucStrataPrefs : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IModuleAppSettingsPage, Calnoza.WinForms.IucTranslationCheck
    {
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ucStrataPrefs));
            this.labelHeading = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon2 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptA = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon1 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptB = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.editInterceptD = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon4 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon3 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptC = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.editInterceptF = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon6 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon5 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptE = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.editInterceptH = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon8 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon7 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptG = new DevExpress.XtraEditors.TextEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.editInterceptJ = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon10 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon9 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptI = new DevExpress.XtraEditors.TextEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.editInterceptL = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon12 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon11 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptK = new DevExpress.XtraEditors.TextEdit();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon13 = new DevExpress.XtraEditors.TextEdit();
            this.colorEdit12 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit11 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit10 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit9 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit8 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit7 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit6 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit5 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit4 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit3 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit2 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit1 = new DevExpress.XtraEditors.ColorEdit();
            this.btnColourToBlue = new DevExpress.XtraEditors.SimpleButton();
            this.btnRainbowColours = new DevExpress.XtraEditors.SimpleButton();
            this.colorEdit13 = new DevExpress.XtraEditors.ColorEdit();
            this.editInterceptM = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptN = new DevExpress.XtraEditors.TextEdit();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl41 = new DevExpress.XtraEditors.LabelControl();
            this.colorEdit24 = new DevExpress.XtraEditors.ColorEdit();
            this.editInterceptO = new DevExpress.XtraEditors.TextEdit();
            this.colorEdit23 = new DevExpress.XtraEditors.ColorEdit();
            this.editHorizon15 = new DevExpress.XtraEditors.TextEdit();
            this.colorEdit22 = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl43 = new DevExpress.XtraEditors.LabelControl();
            this.colorEdit21 = new DevExpress.XtraEditors.ColorEdit();
            this.editInterceptP = new DevExpress.XtraEditors.TextEdit();
            this.colorEdit20 = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl44 = new DevExpress.XtraEditors.LabelControl();
            this.colorEdit19 = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl45 = new DevExpress.XtraEditors.LabelControl();
            this.colorEdit18 = new DevExpress.XtraEditors.ColorEdit();
            this.colorEdit17 = new DevExpress.XtraEditors.ColorEdit();
            this.editInterceptQ = new DevExpress.XtraEditors.TextEdit();
            this.colorEdit16 = new DevExpress.XtraEditors.ColorEdit();
            this.editHorizon17 = new DevExpress.XtraEditors.TextEdit();
            this.colorEdit15 = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl47 = new DevExpress.XtraEditors.LabelControl();
            this.colorEdit14 = new DevExpress.XtraEditors.ColorEdit();
            this.editInterceptR = new DevExpress.XtraEditors.TextEdit();
            this.labelControl48 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon24 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl49 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon22 = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon20 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptS = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon18 = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon19 = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon16 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl51 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon14 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptT = new DevExpress.XtraEditors.TextEdit();
            this.labelControl52 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl53 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon25 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl57 = new DevExpress.XtraEditors.LabelControl();
            this.editInterceptU = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptX = new DevExpress.XtraEditors.TextEdit();
            this.editHorizon21 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl58 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl59 = new DevExpress.XtraEditors.LabelControl();
            this.editHorizon23 = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptV = new DevExpress.XtraEditors.TextEdit();
            this.editInterceptW = new DevExpress.XtraEditors.TextEdit();
            this.labelControl60 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl62 = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.chkIsCoal9 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor9 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal10 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor10 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal11 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor11 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal12 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor12 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal13 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor13 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal14 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor14 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal15 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor15 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal16 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor16 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal18 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor18 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal19 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor19 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal20 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor20 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal24 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor24 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal25 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor25 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal5 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor5 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal23 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor23 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal22 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor22 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal21 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor21 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal8 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor8 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal7 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor7 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal6 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor6 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal17 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor17 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal4 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor4 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal3 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor3 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal2 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor2 = new DevExpress.XtraEditors.ColorEdit();
            this.chkIsCoal1 = new DevExpress.XtraEditors.CheckEdit();
            this.EditHorzColor1 = new DevExpress.XtraEditors.ColorEdit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptH.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptG.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptJ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptI.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptM.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit24.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit23.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit22.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit21.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit20.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit19.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit18.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit17.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon17.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon24.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon22.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon20.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon18.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon19.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon25.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptU.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptX.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon21.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editHorizon23.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptV.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptW.Properties)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal18.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor18.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal19.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor19.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal20.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor20.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal24.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor24.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal25.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor25.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal23.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor23.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal22.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor22.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal21.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor21.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal17.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor17.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelHeading.Appearance.Font")));
            this.labelHeading.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // editHorizon2
            // 
            resources.ApplyResources(this.editHorizon2, "editHorizon2");
            this.editHorizon2.Name = "editHorizon2";
            // 
            // editInterceptA
            // 
            resources.ApplyResources(this.editInterceptA, "editInterceptA");
            this.editInterceptA.Name = "editInterceptA";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl1.Appearance.Options.UseBackColor = true;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl1.Name = "labelControl1";
            // 
            // editHorizon1
            // 
            resources.ApplyResources(this.editHorizon1, "editHorizon1");
            this.editHorizon1.Name = "editHorizon1";
            // 
            // editInterceptB
            // 
            resources.ApplyResources(this.editInterceptB, "editInterceptB");
            this.editInterceptB.Name = "editInterceptB";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl3.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl3.Appearance.Options.UseBackColor = true;
            this.labelControl3.Appearance.Options.UseForeColor = true;
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl4.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl4.Appearance.Options.UseBackColor = true;
            this.labelControl4.Appearance.Options.UseForeColor = true;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl5.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl5.Appearance.Options.UseBackColor = true;
            this.labelControl5.Appearance.Options.UseForeColor = true;
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl7.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl7.Appearance.Options.UseBackColor = true;
            this.labelControl7.Appearance.Options.UseForeColor = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl7.Name = "labelControl7";
            // 
            // editInterceptD
            // 
            resources.ApplyResources(this.editInterceptD, "editInterceptD");
            this.editInterceptD.Name = "editInterceptD";
            // 
            // editHorizon4
            // 
            resources.ApplyResources(this.editHorizon4, "editHorizon4");
            this.editHorizon4.Name = "editHorizon4";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl8.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl8.Appearance.Options.UseBackColor = true;
            this.labelControl8.Appearance.Options.UseForeColor = true;
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl8.Name = "labelControl8";
            // 
            // editHorizon3
            // 
            resources.ApplyResources(this.editHorizon3, "editHorizon3");
            this.editHorizon3.Name = "editHorizon3";
            // 
            // editInterceptC
            // 
            resources.ApplyResources(this.editInterceptC, "editInterceptC");
            this.editInterceptC.Name = "editInterceptC";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl9.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl9.Appearance.Options.UseBackColor = true;
            this.labelControl9.Appearance.Options.UseForeColor = true;
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl9.Name = "labelControl9";
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl11.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl11.Appearance.Options.UseBackColor = true;
            this.labelControl11.Appearance.Options.UseForeColor = true;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl11.Name = "labelControl11";
            // 
            // editInterceptF
            // 
            resources.ApplyResources(this.editInterceptF, "editInterceptF");
            this.editInterceptF.Name = "editInterceptF";
            // 
            // editHorizon6
            // 
            resources.ApplyResources(this.editHorizon6, "editHorizon6");
            this.editHorizon6.Name = "editHorizon6";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl12.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl12.Appearance.Options.UseBackColor = true;
            this.labelControl12.Appearance.Options.UseForeColor = true;
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl12, "labelControl12");
            this.labelControl12.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl12.Name = "labelControl12";
            // 
            // editHorizon5
            // 
            resources.ApplyResources(this.editHorizon5, "editHorizon5");
            this.editHorizon5.Name = "editHorizon5";
            // 
            // editInterceptE
            // 
            resources.ApplyResources(this.editInterceptE, "editInterceptE");
            this.editInterceptE.Name = "editInterceptE";
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl13.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl13.Appearance.Options.UseBackColor = true;
            this.labelControl13.Appearance.Options.UseForeColor = true;
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl13.Name = "labelControl13";
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl15.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl15.Appearance.Options.UseBackColor = true;
            this.labelControl15.Appearance.Options.UseForeColor = true;
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl15, "labelControl15");
            this.labelControl15.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl15.Name = "labelControl15";
            // 
            // editInterceptH
            // 
            resources.ApplyResources(this.editInterceptH, "editInterceptH");
            this.editInterceptH.Name = "editInterceptH";
            // 
            // editHorizon8
            // 
            resources.ApplyResources(this.editHorizon8, "editHorizon8");
            this.editHorizon8.Name = "editHorizon8";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl16.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl16.Appearance.Options.UseBackColor = true;
            this.labelControl16.Appearance.Options.UseForeColor = true;
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl16, "labelControl16");
            this.labelControl16.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl16.Name = "labelControl16";
            // 
            // editHorizon7
            // 
            resources.ApplyResources(this.editHorizon7, "editHorizon7");
            this.editHorizon7.Name = "editHorizon7";
            // 
            // editInterceptG
            // 
            resources.ApplyResources(this.editInterceptG, "editInterceptG");
            this.editInterceptG.Name = "editInterceptG";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl17.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl17.Appearance.Options.UseBackColor = true;
            this.labelControl17.Appearance.Options.UseForeColor = true;
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl17, "labelControl17");
            this.labelControl17.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl17.Name = "labelControl17";
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl19.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl19.Appearance.Options.UseBackColor = true;
            this.labelControl19.Appearance.Options.UseForeColor = true;
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl19, "labelControl19");
            this.labelControl19.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl19.Name = "labelControl19";
            // 
            // editInterceptJ
            // 
            resources.ApplyResources(this.editInterceptJ, "editInterceptJ");
            this.editInterceptJ.Name = "editInterceptJ";
            // 
            // editHorizon10
            // 
            resources.ApplyResources(this.editHorizon10, "editHorizon10");
            this.editHorizon10.Name = "editHorizon10";
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl20.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl20.Appearance.Options.UseBackColor = true;
            this.labelControl20.Appearance.Options.UseForeColor = true;
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl20, "labelControl20");
            this.labelControl20.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl20.Name = "labelControl20";
            // 
            // editHorizon9
            // 
            resources.ApplyResources(this.editHorizon9, "editHorizon9");
            this.editHorizon9.Name = "editHorizon9";
            // 
            // editInterceptI
            // 
            resources.ApplyResources(this.editInterceptI, "editInterceptI");
            this.editInterceptI.Name = "editInterceptI";
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl21.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl21.Appearance.Options.UseBackColor = true;
            this.labelControl21.Appearance.Options.UseForeColor = true;
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl21, "labelControl21");
            this.labelControl21.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl21.Name = "labelControl21";
            // 
            // labelControl23
            // 
            this.labelControl23.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl23.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl23.Appearance.Options.UseBackColor = true;
            this.labelControl23.Appearance.Options.UseForeColor = true;
            this.labelControl23.Appearance.Options.UseTextOptions = true;
            this.labelControl23.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl23, "labelControl23");
            this.labelControl23.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl23.Name = "labelControl23";
            // 
            // editInterceptL
            // 
            resources.ApplyResources(this.editInterceptL, "editInterceptL");
            this.editInterceptL.Name = "editInterceptL";
            // 
            // editHorizon12
            // 
            resources.ApplyResources(this.editHorizon12, "editHorizon12");
            this.editHorizon12.Name = "editHorizon12";
            // 
            // labelControl24
            // 
            this.labelControl24.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl24.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl24.Appearance.Options.UseBackColor = true;
            this.labelControl24.Appearance.Options.UseForeColor = true;
            this.labelControl24.Appearance.Options.UseTextOptions = true;
            this.labelControl24.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl24, "labelControl24");
            this.labelControl24.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl24.Name = "labelControl24";
            // 
            // editHorizon11
            // 
            resources.ApplyResources(this.editHorizon11, "editHorizon11");
            this.editHorizon11.Name = "editHorizon11";
            // 
            // editInterceptK
            // 
            resources.ApplyResources(this.editInterceptK, "editInterceptK");
            this.editInterceptK.Name = "editInterceptK";
            // 
            // labelControl25
            // 
            this.labelControl25.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl25.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl25.Appearance.Options.UseBackColor = true;
            this.labelControl25.Appearance.Options.UseForeColor = true;
            this.labelControl25.Appearance.Options.UseTextOptions = true;
            this.labelControl25.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl25, "labelControl25");
            this.labelControl25.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl25.Name = "labelControl25";
            // 
            // editHorizon13
            // 
            resources.ApplyResources(this.editHorizon13, "editHorizon13");
            this.editHorizon13.Name = "editHorizon13";
            // 
            // colorEdit12
            // 
            resources.ApplyResources(this.colorEdit12, "colorEdit12");
            this.colorEdit12.Name = "colorEdit12";
            this.colorEdit12.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit12.Properties.Buttons")))),
            });
            // 
            // colorEdit11
            // 
            resources.ApplyResources(this.colorEdit11, "colorEdit11");
            this.colorEdit11.Name = "colorEdit11";
            this.colorEdit11.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit11.Properties.Buttons")))),
            });
            // 
            // colorEdit10
            // 
            resources.ApplyResources(this.colorEdit10, "colorEdit10");
            this.colorEdit10.Name = "colorEdit10";
            this.colorEdit10.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit10.Properties.Buttons")))),
            });
            // 
            // colorEdit9
            // 
            resources.ApplyResources(this.colorEdit9, "colorEdit9");
            this.colorEdit9.Name = "colorEdit9";
            this.colorEdit9.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit9.Properties.Buttons")))),
            });
            // 
            // colorEdit8
            // 
            resources.ApplyResources(this.colorEdit8, "colorEdit8");
            this.colorEdit8.Name = "colorEdit8";
            this.colorEdit8.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit8.Properties.Buttons")))),
            });
            // 
            // colorEdit7
            // 
            resources.ApplyResources(this.colorEdit7, "colorEdit7");
            this.colorEdit7.Name = "colorEdit7";
            this.colorEdit7.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit7.Properties.Buttons")))),
            });
            // 
            // colorEdit6
            // 
            resources.ApplyResources(this.colorEdit6, "colorEdit6");
            this.colorEdit6.Name = "colorEdit6";
            this.colorEdit6.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit6.Properties.Buttons")))),
            });
            // 
            // colorEdit5
            // 
            resources.ApplyResources(this.colorEdit5, "colorEdit5");
            this.colorEdit5.Name = "colorEdit5";
            this.colorEdit5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit5.Properties.Buttons")))),
            });
            // 
            // colorEdit4
            // 
            resources.ApplyResources(this.colorEdit4, "colorEdit4");
            this.colorEdit4.Name = "colorEdit4";
            this.colorEdit4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit4.Properties.Buttons")))),
            });
            // 
            // colorEdit3
            // 
            resources.ApplyResources(this.colorEdit3, "colorEdit3");
            this.colorEdit3.Name = "colorEdit3";
            this.colorEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit3.Properties.Buttons")))),
            });
            // 
            // colorEdit2
            // 
            resources.ApplyResources(this.colorEdit2, "colorEdit2");
            this.colorEdit2.Name = "colorEdit2";
            this.colorEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit2.Properties.Buttons")))),
            });
            // 
            // colorEdit1
            // 
            resources.ApplyResources(this.colorEdit1, "colorEdit1");
            this.colorEdit1.Name = "colorEdit1";
            this.colorEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit1.Properties.Buttons")))),
            });
            // 
            // btnColourToBlue
            // 
            resources.ApplyResources(this.btnColourToBlue, "btnColourToBlue");
            this.btnColourToBlue.Name = "btnColourToBlue";
            this.btnColourToBlue.Click += new System.EventHandler(this.btnResetColours_Click);
            // 
            // btnRainbowColours
            // 
            resources.ApplyResources(this.btnRainbowColours, "btnRainbowColours");
            this.btnRainbowColours.Name = "btnRainbowColours";
            this.btnRainbowColours.Click += new System.EventHandler(this.btnRainbowColours_Click);
            // 
            // colorEdit13
            // 
            resources.ApplyResources(this.colorEdit13, "colorEdit13");
            this.colorEdit13.Name = "colorEdit13";
            this.colorEdit13.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit13.Properties.Buttons")))),
            });
            // 
            // editInterceptM
            // 
            resources.ApplyResources(this.editInterceptM, "editInterceptM");
            this.editInterceptM.Name = "editInterceptM";
            // 
            // editInterceptN
            // 
            resources.ApplyResources(this.editInterceptN, "editInterceptN");
            this.editInterceptN.Name = "editInterceptN";
            // 
            // labelControl40
            // 
            this.labelControl40.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl40.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl40.Appearance.Options.UseBackColor = true;
            this.labelControl40.Appearance.Options.UseForeColor = true;
            this.labelControl40.Appearance.Options.UseTextOptions = true;
            this.labelControl40.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl40, "labelControl40");
            this.labelControl40.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl40.Name = "labelControl40";
            // 
            // labelControl41
            // 
            this.labelControl41.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl41.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl41.Appearance.Options.UseBackColor = true;
            this.labelControl41.Appearance.Options.UseForeColor = true;
            this.labelControl41.Appearance.Options.UseTextOptions = true;
            this.labelControl41.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl41, "labelControl41");
            this.labelControl41.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl41.Name = "labelControl41";
            // 
            // colorEdit24
            // 
            resources.ApplyResources(this.colorEdit24, "colorEdit24");
            this.colorEdit24.Name = "colorEdit24";
            this.colorEdit24.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit24.Properties.Buttons")))),
            });
            // 
            // editInterceptO
            // 
            resources.ApplyResources(this.editInterceptO, "editInterceptO");
            this.editInterceptO.Name = "editInterceptO";
            // 
            // colorEdit23
            // 
            resources.ApplyResources(this.colorEdit23, "colorEdit23");
            this.colorEdit23.Name = "colorEdit23";
            this.colorEdit23.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit23.Properties.Buttons")))),
            });
            // 
            // editHorizon15
            // 
            resources.ApplyResources(this.editHorizon15, "editHorizon15");
            this.editHorizon15.Name = "editHorizon15";
            // 
            // colorEdit22
            // 
            resources.ApplyResources(this.colorEdit22, "colorEdit22");
            this.colorEdit22.Name = "colorEdit22";
            this.colorEdit22.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit22.Properties.Buttons")))),
            });
            // 
            // labelControl43
            // 
            this.labelControl43.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl43.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl43.Appearance.Options.UseBackColor = true;
            this.labelControl43.Appearance.Options.UseForeColor = true;
            this.labelControl43.Appearance.Options.UseTextOptions = true;
            this.labelControl43.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl43, "labelControl43");
            this.labelControl43.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl43.Name = "labelControl43";
            // 
            // colorEdit21
            // 
            resources.ApplyResources(this.colorEdit21, "colorEdit21");
            this.colorEdit21.Name = "colorEdit21";
            this.colorEdit21.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit21.Properties.Buttons")))),
            });
            // 
            // editInterceptP
            // 
            resources.ApplyResources(this.editInterceptP, "editInterceptP");
            this.editInterceptP.Name = "editInterceptP";
            // 
            // colorEdit20
            // 
            resources.ApplyResources(this.colorEdit20, "colorEdit20");
            this.colorEdit20.Name = "colorEdit20";
            this.colorEdit20.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit20.Properties.Buttons")))),
            });
            // 
            // labelControl44
            // 
            this.labelControl44.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl44.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl44.Appearance.Options.UseBackColor = true;
            this.labelControl44.Appearance.Options.UseForeColor = true;
            this.labelControl44.Appearance.Options.UseTextOptions = true;
            this.labelControl44.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl44, "labelControl44");
            this.labelControl44.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl44.Name = "labelControl44";
            // 
            // colorEdit19
            // 
            resources.ApplyResources(this.colorEdit19, "colorEdit19");
            this.colorEdit19.Name = "colorEdit19";
            this.colorEdit19.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit19.Properties.Buttons")))),
            });
            // 
            // labelControl45
            // 
            this.labelControl45.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl45.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl45.Appearance.Options.UseBackColor = true;
            this.labelControl45.Appearance.Options.UseForeColor = true;
            this.labelControl45.Appearance.Options.UseTextOptions = true;
            this.labelControl45.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl45, "labelControl45");
            this.labelControl45.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl45.Name = "labelControl45";
            // 
            // colorEdit18
            // 
            resources.ApplyResources(this.colorEdit18, "colorEdit18");
            this.colorEdit18.Name = "colorEdit18";
            this.colorEdit18.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit18.Properties.Buttons")))),
            });
            // 
            // colorEdit17
            // 
            resources.ApplyResources(this.colorEdit17, "colorEdit17");
            this.colorEdit17.Name = "colorEdit17";
            this.colorEdit17.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit17.Properties.Buttons")))),
            });
            // 
            // editInterceptQ
            // 
            resources.ApplyResources(this.editInterceptQ, "editInterceptQ");
            this.editInterceptQ.Name = "editInterceptQ";
            // 
            // colorEdit16
            // 
            resources.ApplyResources(this.colorEdit16, "colorEdit16");
            this.colorEdit16.Name = "colorEdit16";
            this.colorEdit16.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit16.Properties.Buttons")))),
            });
            // 
            // editHorizon17
            // 
            resources.ApplyResources(this.editHorizon17, "editHorizon17");
            this.editHorizon17.Name = "editHorizon17";
            // 
            // colorEdit15
            // 
            resources.ApplyResources(this.colorEdit15, "colorEdit15");
            this.colorEdit15.Name = "colorEdit15";
            this.colorEdit15.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit15.Properties.Buttons")))),
            });
            // 
            // labelControl47
            // 
            this.labelControl47.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl47.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl47.Appearance.Options.UseBackColor = true;
            this.labelControl47.Appearance.Options.UseForeColor = true;
            this.labelControl47.Appearance.Options.UseTextOptions = true;
            this.labelControl47.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl47, "labelControl47");
            this.labelControl47.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl47.Name = "labelControl47";
            // 
            // colorEdit14
            // 
            resources.ApplyResources(this.colorEdit14, "colorEdit14");
            this.colorEdit14.Name = "colorEdit14";
            this.colorEdit14.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit14.Properties.Buttons")))),
            });
            // 
            // editInterceptR
            // 
            resources.ApplyResources(this.editInterceptR, "editInterceptR");
            this.editInterceptR.Name = "editInterceptR";
            // 
            // labelControl48
            // 
            this.labelControl48.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl48.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl48.Appearance.Options.UseBackColor = true;
            this.labelControl48.Appearance.Options.UseForeColor = true;
            this.labelControl48.Appearance.Options.UseTextOptions = true;
            this.labelControl48.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl48, "labelControl48");
            this.labelControl48.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl48.Name = "labelControl48";
            // 
            // editHorizon24
            // 
            resources.ApplyResources(this.editHorizon24, "editHorizon24");
            this.editHorizon24.Name = "editHorizon24";
            // 
            // labelControl49
            // 
            this.labelControl49.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl49.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl49.Appearance.Options.UseBackColor = true;
            this.labelControl49.Appearance.Options.UseForeColor = true;
            this.labelControl49.Appearance.Options.UseTextOptions = true;
            this.labelControl49.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl49, "labelControl49");
            this.labelControl49.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl49.Name = "labelControl49";
            // 
            // editHorizon22
            // 
            resources.ApplyResources(this.editHorizon22, "editHorizon22");
            this.editHorizon22.Name = "editHorizon22";
            // 
            // editHorizon20
            // 
            resources.ApplyResources(this.editHorizon20, "editHorizon20");
            this.editHorizon20.Name = "editHorizon20";
            // 
            // editInterceptS
            // 
            resources.ApplyResources(this.editInterceptS, "editInterceptS");
            this.editInterceptS.Name = "editInterceptS";
            // 
            // editHorizon18
            // 
            resources.ApplyResources(this.editHorizon18, "editHorizon18");
            this.editHorizon18.Name = "editHorizon18";
            // 
            // editHorizon19
            // 
            resources.ApplyResources(this.editHorizon19, "editHorizon19");
            this.editHorizon19.Name = "editHorizon19";
            // 
            // editHorizon16
            // 
            resources.ApplyResources(this.editHorizon16, "editHorizon16");
            this.editHorizon16.Name = "editHorizon16";
            // 
            // labelControl51
            // 
            this.labelControl51.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl51.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl51.Appearance.Options.UseBackColor = true;
            this.labelControl51.Appearance.Options.UseForeColor = true;
            this.labelControl51.Appearance.Options.UseTextOptions = true;
            this.labelControl51.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl51, "labelControl51");
            this.labelControl51.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl51.Name = "labelControl51";
            // 
            // editHorizon14
            // 
            resources.ApplyResources(this.editHorizon14, "editHorizon14");
            this.editHorizon14.Name = "editHorizon14";
            // 
            // editInterceptT
            // 
            resources.ApplyResources(this.editInterceptT, "editInterceptT");
            this.editInterceptT.Name = "editInterceptT";
            // 
            // labelControl52
            // 
            this.labelControl52.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl52.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl52.Appearance.Options.UseBackColor = true;
            this.labelControl52.Appearance.Options.UseForeColor = true;
            this.labelControl52.Appearance.Options.UseTextOptions = true;
            this.labelControl52.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl52, "labelControl52");
            this.labelControl52.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl52.Name = "labelControl52";
            // 
            // labelControl53
            // 
            this.labelControl53.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl53.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl53.Appearance.Options.UseBackColor = true;
            this.labelControl53.Appearance.Options.UseForeColor = true;
            this.labelControl53.Appearance.Options.UseTextOptions = true;
            this.labelControl53.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl53, "labelControl53");
            this.labelControl53.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl53.Name = "labelControl53";
            // 
            // editHorizon25
            // 
            resources.ApplyResources(this.editHorizon25, "editHorizon25");
            this.editHorizon25.Name = "editHorizon25";
            // 
            // labelControl54
            // 
            this.labelControl54.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl54.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl54.Appearance.Options.UseBackColor = true;
            this.labelControl54.Appearance.Options.UseForeColor = true;
            this.labelControl54.Appearance.Options.UseTextOptions = true;
            this.labelControl54.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl54, "labelControl54");
            this.labelControl54.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl54.Name = "labelControl54";
            // 
            // labelControl55
            // 
            this.labelControl55.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl55.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl55.Appearance.Options.UseBackColor = true;
            this.labelControl55.Appearance.Options.UseForeColor = true;
            this.labelControl55.Appearance.Options.UseTextOptions = true;
            this.labelControl55.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl55, "labelControl55");
            this.labelControl55.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl55.Name = "labelControl55";
            // 
            // labelControl57
            // 
            this.labelControl57.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl57.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl57.Appearance.Options.UseBackColor = true;
            this.labelControl57.Appearance.Options.UseForeColor = true;
            this.labelControl57.Appearance.Options.UseTextOptions = true;
            this.labelControl57.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl57, "labelControl57");
            this.labelControl57.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl57.Name = "labelControl57";
            // 
            // editInterceptU
            // 
            resources.ApplyResources(this.editInterceptU, "editInterceptU");
            this.editInterceptU.Name = "editInterceptU";
            // 
            // editInterceptX
            // 
            resources.ApplyResources(this.editInterceptX, "editInterceptX");
            this.editInterceptX.Name = "editInterceptX";
            // 
            // editHorizon21
            // 
            resources.ApplyResources(this.editHorizon21, "editHorizon21");
            this.editHorizon21.Name = "editHorizon21";
            // 
            // labelControl58
            // 
            this.labelControl58.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl58.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl58.Appearance.Options.UseBackColor = true;
            this.labelControl58.Appearance.Options.UseForeColor = true;
            this.labelControl58.Appearance.Options.UseTextOptions = true;
            this.labelControl58.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl58, "labelControl58");
            this.labelControl58.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl58.Name = "labelControl58";
            // 
            // labelControl59
            // 
            this.labelControl59.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl59.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl59.Appearance.Options.UseBackColor = true;
            this.labelControl59.Appearance.Options.UseForeColor = true;
            this.labelControl59.Appearance.Options.UseTextOptions = true;
            this.labelControl59.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl59, "labelControl59");
            this.labelControl59.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl59.Name = "labelControl59";
            // 
            // editHorizon23
            // 
            resources.ApplyResources(this.editHorizon23, "editHorizon23");
            this.editHorizon23.Name = "editHorizon23";
            // 
            // editInterceptV
            // 
            resources.ApplyResources(this.editInterceptV, "editInterceptV");
            this.editInterceptV.Name = "editInterceptV";
            // 
            // editInterceptW
            // 
            resources.ApplyResources(this.editInterceptW, "editInterceptW");
            this.editInterceptW.Name = "editInterceptW";
            // 
            // labelControl60
            // 
            this.labelControl60.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl60.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl60.Appearance.Options.UseBackColor = true;
            this.labelControl60.Appearance.Options.UseForeColor = true;
            this.labelControl60.Appearance.Options.UseTextOptions = true;
            this.labelControl60.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl60, "labelControl60");
            this.labelControl60.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl60.Name = "labelControl60";
            // 
            // labelControl62
            // 
            this.labelControl62.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl62.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl62.Appearance.Options.UseBackColor = true;
            this.labelControl62.Appearance.Options.UseForeColor = true;
            this.labelControl62.Appearance.Options.UseTextOptions = true;
            this.labelControl62.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl62, "labelControl62");
            this.labelControl62.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl62.Name = "labelControl62";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.labelControl31);
            this.xtraScrollableControl1.Controls.Add(this.labelControl30);
            this.xtraScrollableControl1.Controls.Add(this.labelControl29);
            this.xtraScrollableControl1.Controls.Add(this.labelControl28);
            this.xtraScrollableControl1.Controls.Add(this.labelControl27);
            this.xtraScrollableControl1.Controls.Add(this.labelControl26);
            this.xtraScrollableControl1.Controls.Add(this.labelControl22);
            this.xtraScrollableControl1.Controls.Add(this.labelControl18);
            this.xtraScrollableControl1.Controls.Add(this.labelControl14);
            this.xtraScrollableControl1.Controls.Add(this.labelControl10);
            this.xtraScrollableControl1.Controls.Add(this.labelControl6);
            this.xtraScrollableControl1.Controls.Add(this.labelControl2);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal9);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor9);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal10);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor10);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal11);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor11);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal12);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor12);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal13);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor13);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal14);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor14);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal15);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor15);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal16);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor16);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal18);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor18);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal19);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor19);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal20);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor20);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal24);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor24);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal25);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor25);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal5);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor5);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal23);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor23);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal22);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor22);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal21);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor21);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal8);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor8);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal7);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor7);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal6);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor6);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal17);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor17);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal4);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor4);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal3);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor3);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal2);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor2);
            this.xtraScrollableControl1.Controls.Add(this.chkIsCoal1);
            this.xtraScrollableControl1.Controls.Add(this.EditHorzColor1);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit16);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit6);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit15);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit4);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit3);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit14);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit1);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit13);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptA);
            this.xtraScrollableControl1.Controls.Add(this.labelControl12);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptB);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptM);
            this.xtraScrollableControl1.Controls.Add(this.labelControl11);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon5);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptC);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon12);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptN);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptD);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit5);
            this.xtraScrollableControl1.Controls.Add(this.labelControl40);
            this.xtraScrollableControl1.Controls.Add(this.labelControl9);
            this.xtraScrollableControl1.Controls.Add(this.labelControl41);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptE);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit24);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon10);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptO);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptF);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit23);
            this.xtraScrollableControl1.Controls.Add(this.labelControl5);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon15);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon8);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit22);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptG);
            this.xtraScrollableControl1.Controls.Add(this.labelControl43);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit7);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit21);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon6);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptP);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptH);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit20);
            this.xtraScrollableControl1.Controls.Add(this.labelControl7);
            this.xtraScrollableControl1.Controls.Add(this.labelControl44);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit19);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon7);
            this.xtraScrollableControl1.Controls.Add(this.labelControl45);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptI);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit18);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit8);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit17);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon4);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptQ);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptJ);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon17);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit9);
            this.xtraScrollableControl1.Controls.Add(this.labelControl47);
            this.xtraScrollableControl1.Controls.Add(this.labelControl16);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptR);
            this.xtraScrollableControl1.Controls.Add(this.labelControl8);
            this.xtraScrollableControl1.Controls.Add(this.labelControl48);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon24);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon2);
            this.xtraScrollableControl1.Controls.Add(this.labelControl49);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit10);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon22);
            this.xtraScrollableControl1.Controls.Add(this.labelControl17);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon20);
            this.xtraScrollableControl1.Controls.Add(this.labelControl25);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptS);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit2);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon18);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon3);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon19);
            this.xtraScrollableControl1.Controls.Add(this.labelControl15);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon16);
            this.xtraScrollableControl1.Controls.Add(this.labelControl19);
            this.xtraScrollableControl1.Controls.Add(this.labelControl51);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit11);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon14);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptT);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon13);
            this.xtraScrollableControl1.Controls.Add(this.labelControl52);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptK);
            this.xtraScrollableControl1.Controls.Add(this.labelControl53);
            this.xtraScrollableControl1.Controls.Add(this.colorEdit12);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon25);
            this.xtraScrollableControl1.Controls.Add(this.labelControl54);
            this.xtraScrollableControl1.Controls.Add(this.labelControl13);
            this.xtraScrollableControl1.Controls.Add(this.labelControl55);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon11);
            this.xtraScrollableControl1.Controls.Add(this.labelControl57);
            this.xtraScrollableControl1.Controls.Add(this.labelControl4);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptU);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptX);
            this.xtraScrollableControl1.Controls.Add(this.labelControl21);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon21);
            this.xtraScrollableControl1.Controls.Add(this.labelControl20);
            this.xtraScrollableControl1.Controls.Add(this.labelControl58);
            this.xtraScrollableControl1.Controls.Add(this.labelControl3);
            this.xtraScrollableControl1.Controls.Add(this.labelControl59);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon1);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon23);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptV);
            this.xtraScrollableControl1.Controls.Add(this.labelControl24);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptW);
            this.xtraScrollableControl1.Controls.Add(this.labelControl60);
            this.xtraScrollableControl1.Controls.Add(this.labelControl23);
            this.xtraScrollableControl1.Controls.Add(this.labelControl62);
            this.xtraScrollableControl1.Controls.Add(this.editHorizon9);
            this.xtraScrollableControl1.Controls.Add(this.labelControl1);
            this.xtraScrollableControl1.Controls.Add(this.editInterceptL);
            resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            // 
            // labelControl31
            // 
            this.labelControl31.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl31.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl31.Appearance.Options.UseBackColor = true;
            this.labelControl31.Appearance.Options.UseForeColor = true;
            this.labelControl31.Appearance.Options.UseTextOptions = true;
            this.labelControl31.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl31, "labelControl31");
            this.labelControl31.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl31.Name = "labelControl31";
            // 
            // labelControl30
            // 
            this.labelControl30.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl30.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl30.Appearance.Options.UseBackColor = true;
            this.labelControl30.Appearance.Options.UseForeColor = true;
            this.labelControl30.Appearance.Options.UseTextOptions = true;
            this.labelControl30.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl30, "labelControl30");
            this.labelControl30.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl30.Name = "labelControl30";
            // 
            // labelControl29
            // 
            this.labelControl29.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl29.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl29.Appearance.Options.UseBackColor = true;
            this.labelControl29.Appearance.Options.UseForeColor = true;
            this.labelControl29.Appearance.Options.UseTextOptions = true;
            this.labelControl29.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl29, "labelControl29");
            this.labelControl29.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl29.Name = "labelControl29";
            // 
            // labelControl28
            // 
            this.labelControl28.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl28.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl28.Appearance.Options.UseBackColor = true;
            this.labelControl28.Appearance.Options.UseForeColor = true;
            this.labelControl28.Appearance.Options.UseTextOptions = true;
            this.labelControl28.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl28, "labelControl28");
            this.labelControl28.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl28.Name = "labelControl28";
            // 
            // labelControl27
            // 
            this.labelControl27.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl27.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl27.Appearance.Options.UseBackColor = true;
            this.labelControl27.Appearance.Options.UseForeColor = true;
            this.labelControl27.Appearance.Options.UseTextOptions = true;
            this.labelControl27.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl27, "labelControl27");
            this.labelControl27.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl27.Name = "labelControl27";
            // 
            // labelControl26
            // 
            this.labelControl26.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl26.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl26.Appearance.Options.UseBackColor = true;
            this.labelControl26.Appearance.Options.UseForeColor = true;
            this.labelControl26.Appearance.Options.UseTextOptions = true;
            this.labelControl26.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl26, "labelControl26");
            this.labelControl26.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl26.Name = "labelControl26";
            // 
            // labelControl22
            // 
            this.labelControl22.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl22.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl22.Appearance.Options.UseBackColor = true;
            this.labelControl22.Appearance.Options.UseForeColor = true;
            this.labelControl22.Appearance.Options.UseTextOptions = true;
            this.labelControl22.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl22, "labelControl22");
            this.labelControl22.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl22.Name = "labelControl22";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl18.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl18.Appearance.Options.UseBackColor = true;
            this.labelControl18.Appearance.Options.UseForeColor = true;
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl18, "labelControl18");
            this.labelControl18.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl18.Name = "labelControl18";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl14.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl14.Appearance.Options.UseBackColor = true;
            this.labelControl14.Appearance.Options.UseForeColor = true;
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl14, "labelControl14");
            this.labelControl14.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl14.Name = "labelControl14";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl10.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl10.Appearance.Options.UseBackColor = true;
            this.labelControl10.Appearance.Options.UseForeColor = true;
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl10.Name = "labelControl10";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl6.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl6.Appearance.Options.UseBackColor = true;
            this.labelControl6.Appearance.Options.UseForeColor = true;
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControl2.Appearance.Options.UseBackColor = true;
            this.labelControl2.Appearance.Options.UseForeColor = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControl2.Name = "labelControl2";
            // 
            // chkIsCoal9
            // 
            resources.ApplyResources(this.chkIsCoal9, "chkIsCoal9");
            this.chkIsCoal9.Name = "chkIsCoal9";
            this.chkIsCoal9.Properties.Caption = resources.GetString("chkIsCoal9.Properties.Caption");
            this.chkIsCoal9.CheckedChanged += new System.EventHandler(this.chkIsCoal9_CheckedChanged);
            // 
            // EditHorzColor9
            // 
            resources.ApplyResources(this.EditHorzColor9, "EditHorzColor9");
            this.EditHorzColor9.Name = "EditHorzColor9";
            this.EditHorzColor9.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor9.Properties.Buttons")))),
            });
            // 
            // chkIsCoal10
            // 
            resources.ApplyResources(this.chkIsCoal10, "chkIsCoal10");
            this.chkIsCoal10.Name = "chkIsCoal10";
            this.chkIsCoal10.Properties.Caption = resources.GetString("chkIsCoal10.Properties.Caption");
            this.chkIsCoal10.CheckedChanged += new System.EventHandler(this.chkIsCoal10_CheckedChanged);
            // 
            // EditHorzColor10
            // 
            resources.ApplyResources(this.EditHorzColor10, "EditHorzColor10");
            this.EditHorzColor10.Name = "EditHorzColor10";
            this.EditHorzColor10.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor10.Properties.Buttons")))),
            });
            // 
            // chkIsCoal11
            // 
            resources.ApplyResources(this.chkIsCoal11, "chkIsCoal11");
            this.chkIsCoal11.Name = "chkIsCoal11";
            this.chkIsCoal11.Properties.Caption = resources.GetString("chkIsCoal11.Properties.Caption");
            this.chkIsCoal11.CheckedChanged += new System.EventHandler(this.chkIsCoal11_CheckedChanged);
            // 
            // EditHorzColor11
            // 
            resources.ApplyResources(this.EditHorzColor11, "EditHorzColor11");
            this.EditHorzColor11.Name = "EditHorzColor11";
            this.EditHorzColor11.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor11.Properties.Buttons")))),
            });
            // 
            // chkIsCoal12
            // 
            resources.ApplyResources(this.chkIsCoal12, "chkIsCoal12");
            this.chkIsCoal12.Name = "chkIsCoal12";
            this.chkIsCoal12.Properties.Caption = resources.GetString("chkIsCoal12.Properties.Caption");
            this.chkIsCoal12.CheckedChanged += new System.EventHandler(this.chkIsCoal12_CheckedChanged);
            // 
            // EditHorzColor12
            // 
            resources.ApplyResources(this.EditHorzColor12, "EditHorzColor12");
            this.EditHorzColor12.Name = "EditHorzColor12";
            this.EditHorzColor12.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor12.Properties.Buttons")))),
            });
            // 
            // chkIsCoal13
            // 
            resources.ApplyResources(this.chkIsCoal13, "chkIsCoal13");
            this.chkIsCoal13.Name = "chkIsCoal13";
            this.chkIsCoal13.Properties.Caption = resources.GetString("chkIsCoal13.Properties.Caption");
            this.chkIsCoal13.CheckedChanged += new System.EventHandler(this.chkIsCoal13_CheckedChanged);
            // 
            // EditHorzColor13
            // 
            resources.ApplyResources(this.EditHorzColor13, "EditHorzColor13");
            this.EditHorzColor13.Name = "EditHorzColor13";
            this.EditHorzColor13.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor13.Properties.Buttons")))),
            });
            // 
            // chkIsCoal14
            // 
            resources.ApplyResources(this.chkIsCoal14, "chkIsCoal14");
            this.chkIsCoal14.Name = "chkIsCoal14";
            this.chkIsCoal14.Properties.Caption = resources.GetString("chkIsCoal14.Properties.Caption");
            this.chkIsCoal14.CheckedChanged += new System.EventHandler(this.chkIsCoal14_CheckedChanged);
            // 
            // EditHorzColor14
            // 
            resources.ApplyResources(this.EditHorzColor14, "EditHorzColor14");
            this.EditHorzColor14.Name = "EditHorzColor14";
            this.EditHorzColor14.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor14.Properties.Buttons")))),
            });
            // 
            // chkIsCoal15
            // 
            resources.ApplyResources(this.chkIsCoal15, "chkIsCoal15");
            this.chkIsCoal15.Name = "chkIsCoal15";
            this.chkIsCoal15.Properties.Caption = resources.GetString("chkIsCoal15.Properties.Caption");
            this.chkIsCoal15.CheckedChanged += new System.EventHandler(this.chkIsCoal15_CheckedChanged);
            // 
            // EditHorzColor15
            // 
            resources.ApplyResources(this.EditHorzColor15, "EditHorzColor15");
            this.EditHorzColor15.Name = "EditHorzColor15";
            this.EditHorzColor15.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor15.Properties.Buttons")))),
            });
            // 
            // chkIsCoal16
            // 
            resources.ApplyResources(this.chkIsCoal16, "chkIsCoal16");
            this.chkIsCoal16.Name = "chkIsCoal16";
            this.chkIsCoal16.Properties.Caption = resources.GetString("chkIsCoal16.Properties.Caption");
            this.chkIsCoal16.CheckedChanged += new System.EventHandler(this.chkIsCoal16_CheckedChanged);
            // 
            // EditHorzColor16
            // 
            resources.ApplyResources(this.EditHorzColor16, "EditHorzColor16");
            this.EditHorzColor16.Name = "EditHorzColor16";
            this.EditHorzColor16.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor16.Properties.Buttons")))),
            });
            // 
            // chkIsCoal18
            // 
            resources.ApplyResources(this.chkIsCoal18, "chkIsCoal18");
            this.chkIsCoal18.Name = "chkIsCoal18";
            this.chkIsCoal18.Properties.Caption = resources.GetString("chkIsCoal18.Properties.Caption");
            this.chkIsCoal18.CheckedChanged += new System.EventHandler(this.chkIsCoal18_CheckedChanged);
            // 
            // EditHorzColor18
            // 
            resources.ApplyResources(this.EditHorzColor18, "EditHorzColor18");
            this.EditHorzColor18.Name = "EditHorzColor18";
            this.EditHorzColor18.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor18.Properties.Buttons")))),
            });
            // 
            // chkIsCoal19
            // 
            resources.ApplyResources(this.chkIsCoal19, "chkIsCoal19");
            this.chkIsCoal19.Name = "chkIsCoal19";
            this.chkIsCoal19.Properties.Caption = resources.GetString("chkIsCoal19.Properties.Caption");
            this.chkIsCoal19.CheckedChanged += new System.EventHandler(this.chkIsCoal19_CheckedChanged);
            // 
            // EditHorzColor19
            // 
            resources.ApplyResources(this.EditHorzColor19, "EditHorzColor19");
            this.EditHorzColor19.Name = "EditHorzColor19";
            this.EditHorzColor19.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor19.Properties.Buttons")))),
            });
            // 
            // chkIsCoal20
            // 
            resources.ApplyResources(this.chkIsCoal20, "chkIsCoal20");
            this.chkIsCoal20.Name = "chkIsCoal20";
            this.chkIsCoal20.Properties.Caption = resources.GetString("chkIsCoal20.Properties.Caption");
            this.chkIsCoal20.CheckedChanged += new System.EventHandler(this.chkIsCoal20_CheckedChanged);
            // 
            // EditHorzColor20
            // 
            resources.ApplyResources(this.EditHorzColor20, "EditHorzColor20");
            this.EditHorzColor20.Name = "EditHorzColor20";
            this.EditHorzColor20.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor20.Properties.Buttons")))),
            });
            // 
            // chkIsCoal24
            // 
            resources.ApplyResources(this.chkIsCoal24, "chkIsCoal24");
            this.chkIsCoal24.Name = "chkIsCoal24";
            this.chkIsCoal24.Properties.Caption = resources.GetString("chkIsCoal24.Properties.Caption");
            this.chkIsCoal24.CheckedChanged += new System.EventHandler(this.chkIsCoal24_CheckedChanged);
            // 
            // EditHorzColor24
            // 
            resources.ApplyResources(this.EditHorzColor24, "EditHorzColor24");
            this.EditHorzColor24.Name = "EditHorzColor24";
            this.EditHorzColor24.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor24.Properties.Buttons")))),
            });
            // 
            // chkIsCoal25
            // 
            resources.ApplyResources(this.chkIsCoal25, "chkIsCoal25");
            this.chkIsCoal25.Name = "chkIsCoal25";
            this.chkIsCoal25.Properties.Caption = resources.GetString("chkIsCoal25.Properties.Caption");
            this.chkIsCoal25.CheckedChanged += new System.EventHandler(this.chkIsCoal25_CheckedChanged);
            // 
            // EditHorzColor25
            // 
            resources.ApplyResources(this.EditHorzColor25, "EditHorzColor25");
            this.EditHorzColor25.Name = "EditHorzColor25";
            this.EditHorzColor25.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor25.Properties.Buttons")))),
            });
            // 
            // chkIsCoal5
            // 
            resources.ApplyResources(this.chkIsCoal5, "chkIsCoal5");
            this.chkIsCoal5.Name = "chkIsCoal5";
            this.chkIsCoal5.Properties.Caption = resources.GetString("chkIsCoal5.Properties.Caption");
            this.chkIsCoal5.CheckedChanged += new System.EventHandler(this.chkIsCoal5_CheckedChanged);
            // 
            // EditHorzColor5
            // 
            resources.ApplyResources(this.EditHorzColor5, "EditHorzColor5");
            this.EditHorzColor5.Name = "EditHorzColor5";
            this.EditHorzColor5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor5.Properties.Buttons")))),
            });
            // 
            // chkIsCoal23
            // 
            resources.ApplyResources(this.chkIsCoal23, "chkIsCoal23");
            this.chkIsCoal23.Name = "chkIsCoal23";
            this.chkIsCoal23.Properties.Caption = resources.GetString("chkIsCoal23.Properties.Caption");
            this.chkIsCoal23.CheckedChanged += new System.EventHandler(this.chkIsCoal23_CheckedChanged);
            // 
            // EditHorzColor23
            // 
            resources.ApplyResources(this.EditHorzColor23, "EditHorzColor23");
            this.EditHorzColor23.Name = "EditHorzColor23";
            this.EditHorzColor23.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor23.Properties.Buttons")))),
            });
            // 
            // chkIsCoal22
            // 
            resources.ApplyResources(this.chkIsCoal22, "chkIsCoal22");
            this.chkIsCoal22.Name = "chkIsCoal22";
            this.chkIsCoal22.Properties.Caption = resources.GetString("chkIsCoal22.Properties.Caption");
            this.chkIsCoal22.CheckedChanged += new System.EventHandler(this.chkIsCoal22_CheckedChanged);
            // 
            // EditHorzColor22
            // 
            resources.ApplyResources(this.EditHorzColor22, "EditHorzColor22");
            this.EditHorzColor22.Name = "EditHorzColor22";
            this.EditHorzColor22.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor22.Properties.Buttons")))),
            });
            // 
            // chkIsCoal21
            // 
            resources.ApplyResources(this.chkIsCoal21, "chkIsCoal21");
            this.chkIsCoal21.Name = "chkIsCoal21";
            this.chkIsCoal21.Properties.Caption = resources.GetString("chkIsCoal21.Properties.Caption");
            this.chkIsCoal21.CheckedChanged += new System.EventHandler(this.chkIsCoal21_CheckedChanged);
            // 
            // EditHorzColor21
            // 
            resources.ApplyResources(this.EditHorzColor21, "EditHorzColor21");
            this.EditHorzColor21.Name = "EditHorzColor21";
            this.EditHorzColor21.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor21.Properties.Buttons")))),
            });
            // 
            // chkIsCoal8
            // 
            resources.ApplyResources(this.chkIsCoal8, "chkIsCoal8");
            this.chkIsCoal8.Name = "chkIsCoal8";
            this.chkIsCoal8.Properties.Caption = resources.GetString("chkIsCoal8.Properties.Caption");
            this.chkIsCoal8.CheckedChanged += new System.EventHandler(this.chkIsCoal8_CheckedChanged);
            // 
            // EditHorzColor8
            // 
            resources.ApplyResources(this.EditHorzColor8, "EditHorzColor8");
            this.EditHorzColor8.Name = "EditHorzColor8";
            this.EditHorzColor8.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor8.Properties.Buttons")))),
            });
            // 
            // chkIsCoal7
            // 
            resources.ApplyResources(this.chkIsCoal7, "chkIsCoal7");
            this.chkIsCoal7.Name = "chkIsCoal7";
            this.chkIsCoal7.Properties.Caption = resources.GetString("chkIsCoal7.Properties.Caption");
            this.chkIsCoal7.CheckedChanged += new System.EventHandler(this.chkIsCoal7_CheckedChanged);
            // 
            // EditHorzColor7
            // 
            resources.ApplyResources(this.EditHorzColor7, "EditHorzColor7");
            this.EditHorzColor7.Name = "EditHorzColor7";
            this.EditHorzColor7.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor7.Properties.Buttons")))),
            });
            // 
            // chkIsCoal6
            // 
            resources.ApplyResources(this.chkIsCoal6, "chkIsCoal6");
            this.chkIsCoal6.Name = "chkIsCoal6";
            this.chkIsCoal6.Properties.Caption = resources.GetString("chkIsCoal6.Properties.Caption");
            this.chkIsCoal6.CheckedChanged += new System.EventHandler(this.chkIsCoal6_CheckedChanged);
            // 
            // EditHorzColor6
            // 
            resources.ApplyResources(this.EditHorzColor6, "EditHorzColor6");
            this.EditHorzColor6.Name = "EditHorzColor6";
            this.EditHorzColor6.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor6.Properties.Buttons")))),
            });
            // 
            // chkIsCoal17
            // 
            resources.ApplyResources(this.chkIsCoal17, "chkIsCoal17");
            this.chkIsCoal17.Name = "chkIsCoal17";
            this.chkIsCoal17.Properties.Caption = resources.GetString("chkIsCoal17.Properties.Caption");
            this.chkIsCoal17.CheckedChanged += new System.EventHandler(this.chkIsCoal17_CheckedChanged);
            // 
            // EditHorzColor17
            // 
            resources.ApplyResources(this.EditHorzColor17, "EditHorzColor17");
            this.EditHorzColor17.Name = "EditHorzColor17";
            this.EditHorzColor17.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor17.Properties.Buttons")))),
            });
            // 
            // chkIsCoal4
            // 
            resources.ApplyResources(this.chkIsCoal4, "chkIsCoal4");
            this.chkIsCoal4.Name = "chkIsCoal4";
            this.chkIsCoal4.Properties.Caption = resources.GetString("chkIsCoal4.Properties.Caption");
            this.chkIsCoal4.CheckedChanged += new System.EventHandler(this.chkIsCoal4_CheckedChanged);
            // 
            // EditHorzColor4
            // 
            resources.ApplyResources(this.EditHorzColor4, "EditHorzColor4");
            this.EditHorzColor4.Name = "EditHorzColor4";
            this.EditHorzColor4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor4.Properties.Buttons")))),
            });
            // 
            // chkIsCoal3
            // 
            resources.ApplyResources(this.chkIsCoal3, "chkIsCoal3");
            this.chkIsCoal3.Name = "chkIsCoal3";
            this.chkIsCoal3.Properties.Caption = resources.GetString("chkIsCoal3.Properties.Caption");
            this.chkIsCoal3.CheckedChanged += new System.EventHandler(this.chkIsCoal3_CheckedChanged);
            // 
            // EditHorzColor3
            // 
            resources.ApplyResources(this.EditHorzColor3, "EditHorzColor3");
            this.EditHorzColor3.Name = "EditHorzColor3";
            this.EditHorzColor3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor3.Properties.Buttons")))),
            });
            // 
            // chkIsCoal2
            // 
            resources.ApplyResources(this.chkIsCoal2, "chkIsCoal2");
            this.chkIsCoal2.Name = "chkIsCoal2";
            this.chkIsCoal2.Properties.Caption = resources.GetString("chkIsCoal2.Properties.Caption");
            this.chkIsCoal2.CheckedChanged += new System.EventHandler(this.chkIsCoal2_CheckedChanged);
            // 
            // EditHorzColor2
            // 
            resources.ApplyResources(this.EditHorzColor2, "EditHorzColor2");
            this.EditHorzColor2.Name = "EditHorzColor2";
            this.EditHorzColor2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor2.Properties.Buttons")))),
            });
            // 
            // chkIsCoal1
            // 
            resources.ApplyResources(this.chkIsCoal1, "chkIsCoal1");
            this.chkIsCoal1.Name = "chkIsCoal1";
            this.chkIsCoal1.Properties.Caption = resources.GetString("chkIsCoal1.Properties.Caption");
            this.chkIsCoal1.CheckedChanged += new System.EventHandler(this.chkIsCoal1_CheckedChanged);
            // 
            // EditHorzColor1
            // 
            resources.ApplyResources(this.EditHorzColor1, "EditHorzColor1");
            this.EditHorzColor1.Name = "EditHorzColor1";
            this.EditHorzColor1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("EditHorzColor1.Properties.Buttons")))),
            });
            // 
            // ucStrataPrefs
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.btnRainbowColours);
            this.Controls.Add(this.btnColourToBlue);
            this.Controls.Add(this.labelHeading);
            this.Name = "ucStrataPrefs";
            this.Load += new System.EventHandler(this.ucStrataPrefs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptH.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptG.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptJ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptI.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptM.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit24.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit23.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit22.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit21.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit20.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit19.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit18.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit17.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon17.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon24.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon22.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon20.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon18.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon19.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon25.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptU.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptX.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon21.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editHorizon23.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptV.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editInterceptW.Properties)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal18.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor18.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal19.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor19.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal20.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor20.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal24.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor24.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal25.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor25.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal23.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor23.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal22.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor22.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal21.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor21.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal17.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor17.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsCoal1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditHorzColor1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
