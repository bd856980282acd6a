namespace Galmevo.SPCommon.Forms
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    public partial class ucViewCustomData : XtraUserControl, Galmevo.EVLibrary.IDataView, Calnoza.WinForms.INotifyObserver, Calnoza.WinForms.IucTranslationCheck
    {
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ucViewCustomData));
            checkHoldID = new DevExpress.XtraEditors.CheckEdit();
            checkDepth = new DevExpress.XtraEditors.CheckEdit();
            checkAngle = new DevExpress.XtraEditors.CheckEdit();
            checkDiameter = new DevExpress.XtraEditors.CheckEdit();
            checkInholeNom = new DevExpress.XtraEditors.CheckEdit();
            checkInholeDelayNum = new DevExpress.XtraEditors.CheckEdit();
            checkSequence = new DevExpress.XtraEditors.CheckEdit();
            checkSurfaceNominal = new DevExpress.XtraEditors.CheckEdit();
            checkDippedTrack = new DevExpress.XtraEditors.CheckEdit();
            checkTemperature = new DevExpress.XtraEditors.CheckEdit();
            checkExplosivesPerHole = new DevExpress.XtraEditors.CheckEdit();
            checkExplosivesPerDeck = new DevExpress.XtraEditors.CheckEdit();
            checkDeckSequence = new DevExpress.XtraEditors.CheckEdit();
            checkHoleCollar = new DevExpress.XtraEditors.CheckEdit();
            checkGradePoint = new DevExpress.XtraEditors.CheckEdit();
            checkDesignTrack = new DevExpress.XtraEditors.CheckEdit();
            checkHoleDeviation = new DevExpress.XtraEditors.CheckEdit();
            checkProfile = new DevExpress.XtraEditors.CheckEdit();
            checkBearing = new DevExpress.XtraEditors.CheckEdit();
            checkElevation = new DevExpress.XtraEditors.CheckEdit();
            checkCharges = new DevExpress.XtraEditors.CheckEdit();
            chkHoleLegend = new DevExpress.XtraEditors.CheckEdit();
            chkTieLegend = new DevExpress.XtraEditors.CheckEdit();
            chkGrid = new DevExpress.XtraEditors.CheckEdit();
            chkAxes = new DevExpress.XtraEditors.CheckEdit();
            checkBurdenMarker = new DevExpress.XtraEditors.CheckEdit();
            panelHoleLegend = new DevExpress.XtraEditors.PanelControl();
            checkFrontRowAngle = new DevExpress.XtraEditors.CheckEdit();
            checkHasComments = new DevExpress.XtraEditors.CheckEdit();
            checkHoleToeRL = new DevExpress.XtraEditors.CheckEdit();
            checkSubdrill = new DevExpress.XtraEditors.CheckEdit();
            checkStemming = new DevExpress.XtraEditors.CheckEdit();
            checkProgramTime = new DevExpress.XtraEditors.CheckEdit();
            checkMwdIndicator = new DevExpress.XtraEditors.CheckEdit();
            checkSpecificEnergy = new DevExpress.XtraEditors.CheckEdit();
            checkFragmentationPrediction = new DevExpress.XtraEditors.CheckEdit();
            chkIkonId = new DevExpress.XtraEditors.CheckEdit();
            checkAsDrilled = new DevExpress.XtraEditors.CheckEdit();
            checkActualCharges = new DevExpress.XtraEditors.CheckEdit();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            panelAutoSurfaces = new DevExpress.XtraEditors.PanelControl();
            checkAutoChargeToe = new DevExpress.XtraEditors.CheckEdit();
            checkAutoFirstLength = new DevExpress.XtraEditors.CheckEdit();
            checkAutoDrilled = new DevExpress.XtraEditors.CheckEdit();
            checkAutoGrade = new DevExpress.XtraEditors.CheckEdit();
            checkAutoDipped = new DevExpress.XtraEditors.CheckEdit();
            checkAutoDesign = new DevExpress.XtraEditors.CheckEdit();
            panelIntercepts = new DevExpress.XtraEditors.PanelControl();
            checkDrawCoal = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptX = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptW = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptV = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptU = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptT = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptS = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptR = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptQ = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptP = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptO = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptN = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptM = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptLabels = new DevExpress.XtraEditors.CheckEdit();
            checkAllIntercepts = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptL = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptK = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptJ = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptI = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptH = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptG = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptF = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptE = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptD = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptC = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptB = new DevExpress.XtraEditors.CheckEdit();
            checkInterceptA = new DevExpress.XtraEditors.CheckEdit();
            panelControlHoleTrack = new DevExpress.XtraEditors.PanelControl();
            checkBestCollar = new DevExpress.XtraEditors.CheckEdit();
            checkBestTrack = new DevExpress.XtraEditors.CheckEdit();
            labelControl12 = new DevExpress.XtraEditors.LabelControl();
            checkActualBurdenMarker = new DevExpress.XtraEditors.CheckEdit();
            checkEdit7 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            checkActualHoleCollar = new DevExpress.XtraEditors.CheckEdit();
            labelControl11 = new DevExpress.XtraEditors.LabelControl();
            labelControl10 = new DevExpress.XtraEditors.LabelControl();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            panelGeneral = new DevExpress.XtraEditors.PanelControl();
            checkFlagsLegend = new DevExpress.XtraEditors.CheckEdit();
            chkGridLabels = new DevExpress.XtraEditors.CheckEdit();
            chkHoleStateLegend = new DevExpress.XtraEditors.CheckEdit();
            panelFlags = new DevExpress.XtraEditors.PanelControl();
            XtraTabControlFlags = new DevExpress.XtraTab.XtraTabControl();
            TSFlagsLoadingState = new DevExpress.XtraTab.XtraTabPage();
            checkFlagsHoleStateLoaded = new DevExpress.XtraEditors.CheckEdit();
            checkFlagsHoleStateAbandoned = new DevExpress.XtraEditors.CheckEdit();
            checkFlagsHoleStateNotDrilled = new DevExpress.XtraEditors.CheckEdit();
            checkFlagsHoleStateStemmed = new DevExpress.XtraEditors.CheckEdit();
            checkFlagsHoleStateDesigned = new DevExpress.XtraEditors.CheckEdit();
            checkFlagsHoleStatePartiallyLoaded = new DevExpress.XtraEditors.CheckEdit();
            checkFlagsHoleStateMeasured = new DevExpress.XtraEditors.CheckEdit();
            checkFlagsHoleStateDrilled = new DevExpress.XtraEditors.CheckEdit();
            TSFlagsGeneric = new DevExpress.XtraTab.XtraTabPage();
            checkFlagsGenericAll = new DevExpress.XtraEditors.CheckEdit();
            checkRedFlag = new DevExpress.XtraEditors.CheckEdit();
            checkBlueFlag = new DevExpress.XtraEditors.CheckEdit();
            checkGreenFlag = new DevExpress.XtraEditors.CheckEdit();
            checkOrangeFlag = new DevExpress.XtraEditors.CheckEdit();
            TSFlagsHoleTypes = new DevExpress.XtraTab.XtraTabPage();
            checkFlagsHoleTypesAll = new DevExpress.XtraEditors.CheckEdit();
            checkListHoleTypes = new DevExpress.XtraEditors.CheckedListBoxControl();
            TSFlagsMaterialTypes = new DevExpress.XtraTab.XtraTabPage();
            checkFlagsMaterialTypesAll = new DevExpress.XtraEditors.CheckEdit();
            checkListMaterialTypes = new DevExpress.XtraEditors.CheckedListBoxControl();
            TSFlagsEbsExceptions = new DevExpress.XtraTab.XtraTabPage();
            chkAllIkonExceptions = new DevExpress.XtraEditors.CheckEdit();
            chkExtraHole = new DevExpress.XtraEditors.CheckEdit();
            chkBlockedHole = new DevExpress.XtraEditors.CheckEdit();
            chkExtraDet = new DevExpress.XtraEditors.CheckEdit();
            chkNotDrilled = new DevExpress.XtraEditors.CheckEdit();
            chkMissingDet = new DevExpress.XtraEditors.CheckEdit();
            chkNoLog = new DevExpress.XtraEditors.CheckEdit();
            chkDeletedDet = new DevExpress.XtraEditors.CheckEdit();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            labelControl14 = new DevExpress.XtraEditors.LabelControl();
            comboBoxFlagTypeSelector = new DevExpress.XtraEditors.ComboBoxEdit();
            panelFlagsIndicatorSize = new DevExpress.XtraEditors.PanelControl();
            labelControl13 = new DevExpress.XtraEditors.LabelControl();
            clickableTrackBarControl1 = new Calnoza.WinForms.WinControls.ClickableTrackBarControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroupHoleLegend = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGeneral = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupFlags = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupGeneral = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroupHoleTrack = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupAutoSurfaces = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupIntercepts = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlIntercepts = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)checkHoldID.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkDepth.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAngle.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkDiameter.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInholeNom.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInholeDelayNum.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkSequence.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkSurfaceNominal.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkDippedTrack.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkTemperature.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkExplosivesPerHole.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkExplosivesPerDeck.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkDeckSequence.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkHoleCollar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkGradePoint.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkDesignTrack.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkHoleDeviation.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkProfile.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkBearing.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkElevation.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkCharges.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkHoleLegend.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkTieLegend.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkGrid.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkAxes.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkBurdenMarker.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelHoleLegend).BeginInit();
            panelHoleLegend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkFrontRowAngle.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkHasComments.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkHoleToeRL.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkSubdrill.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkStemming.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkProgramTime.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkMwdIndicator.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkSpecificEnergy.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFragmentationPrediction.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkIkonId.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAsDrilled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkActualCharges.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelAutoSurfaces).BeginInit();
            panelAutoSurfaces.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkAutoChargeToe.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoFirstLength.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoDrilled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoGrade.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoDipped.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoDesign.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelIntercepts).BeginInit();
            panelIntercepts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkDrawCoal.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptX.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptW.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptV.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptU.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptT.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptS.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptR.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptQ.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptP.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptO.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptN.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptM.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptLabels.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkAllIntercepts.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptL.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptK.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptJ.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptI.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptH.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptG.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptF.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptE.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptD.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptC.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptB.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptA.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControlHoleTrack).BeginInit();
            panelControlHoleTrack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkBestCollar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkBestTrack.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkActualBurdenMarker.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit7.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit5.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit4.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit3.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkActualHoleCollar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelGeneral).BeginInit();
            panelGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkFlagsLegend.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkGridLabels.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkHoleStateLegend.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelFlags).BeginInit();
            panelFlags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)XtraTabControlFlags).BeginInit();
            XtraTabControlFlags.SuspendLayout();
            TSFlagsLoadingState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateLoaded.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateAbandoned.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateNotDrilled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateStemmed.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateDesigned.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStatePartiallyLoaded.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateMeasured.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateDrilled.Properties).BeginInit();
            TSFlagsGeneric.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkFlagsGenericAll.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkRedFlag.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkBlueFlag.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkGreenFlag.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkOrangeFlag.Properties).BeginInit();
            TSFlagsHoleTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleTypesAll.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkListHoleTypes).BeginInit();
            TSFlagsMaterialTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkFlagsMaterialTypesAll.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkListMaterialTypes).BeginInit();
            TSFlagsEbsExceptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkAllIkonExceptions.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkExtraHole.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkBlockedHole.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkExtraDet.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkNotDrilled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkMissingDet.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkNoLog.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkDeletedDet.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)comboBoxFlagTypeSelector.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelFlagsIndicatorSize).BeginInit();
            panelFlagsIndicatorSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)clickableTrackBarControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)clickableTrackBarControl1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupHoleLegend).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGeneral).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupFlags).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupGeneral).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupHoleTrack).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupAutoSurfaces).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupIntercepts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlIntercepts).BeginInit();
            SuspendLayout();
            // 
            // checkHoldID
            // 
            resources.ApplyResources(checkHoldID, "checkHoldID");
            checkHoldID.Name = "checkHoldID";
            checkHoldID.Properties.Caption = resources.GetString("checkHoldID.Properties.Caption");
            // 
            // checkDepth
            // 
            resources.ApplyResources(checkDepth, "checkDepth");
            checkDepth.Name = "checkDepth";
            checkDepth.Properties.Caption = resources.GetString("checkDepth.Properties.Caption");
            // 
            // checkAngle
            // 
            resources.ApplyResources(checkAngle, "checkAngle");
            checkAngle.Name = "checkAngle";
            checkAngle.Properties.Caption = resources.GetString("checkAngle.Properties.Caption");
            checkAngle.CheckedChanged += new System.EventHandler(this.checkAngle_CheckedChanged);
            // 
            // checkDiameter
            // 
            resources.ApplyResources(checkDiameter, "checkDiameter");
            checkDiameter.Name = "checkDiameter";
            checkDiameter.Properties.Caption = resources.GetString("checkDiameter.Properties.Caption");
            // 
            // checkInholeNom
            // 
            resources.ApplyResources(checkInholeNom, "checkInholeNom");
            checkInholeNom.Name = "checkInholeNom";
            checkInholeNom.Properties.Caption = resources.GetString("checkInholeNom.Properties.Caption");
            // 
            // checkInholeDelayNum
            // 
            resources.ApplyResources(checkInholeDelayNum, "checkInholeDelayNum");
            checkInholeDelayNum.Name = "checkInholeDelayNum";
            checkInholeDelayNum.Properties.Caption = resources.GetString("checkInholeDelayNum.Properties.Caption");
            // 
            // checkSequence
            // 
            resources.ApplyResources(checkSequence, "checkSequence");
            checkSequence.Name = "checkSequence";
            checkSequence.Properties.Caption = resources.GetString("checkSequence.Properties.Caption");
            // 
            // checkSurfaceNominal
            // 
            resources.ApplyResources(checkSurfaceNominal, "checkSurfaceNominal");
            checkSurfaceNominal.Name = "checkSurfaceNominal";
            checkSurfaceNominal.Properties.Caption = resources.GetString("checkSurfaceNominal.Properties.Caption");
            // 
            // checkDippedTrack
            // 
            resources.ApplyResources(checkDippedTrack, "checkDippedTrack");
            checkDippedTrack.Name = "checkDippedTrack";
            checkDippedTrack.Properties.Caption = resources.GetString("checkDippedTrack.Properties.Caption");
            checkDippedTrack.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkDippedTrack.Properties.GlyphAlignment");
            // 
            // checkTemperature
            // 
            resources.ApplyResources(checkTemperature, "checkTemperature");
            checkTemperature.Name = "checkTemperature";
            checkTemperature.Properties.Caption = resources.GetString("checkTemperature.Properties.Caption");
            // 
            // checkExplosivesPerHole
            // 
            resources.ApplyResources(checkExplosivesPerHole, "checkExplosivesPerHole");
            checkExplosivesPerHole.Name = "checkExplosivesPerHole";
            checkExplosivesPerHole.Properties.Caption = resources.GetString("checkExplosivesPerHole.Properties.Caption");
            // 
            // checkExplosivesPerDeck
            // 
            resources.ApplyResources(checkExplosivesPerDeck, "checkExplosivesPerDeck");
            checkExplosivesPerDeck.Name = "checkExplosivesPerDeck";
            checkExplosivesPerDeck.Properties.Caption = resources.GetString("checkExplosivesPerDeck.Properties.Caption");
            // 
            // checkDeckSequence
            // 
            resources.ApplyResources(checkDeckSequence, "checkDeckSequence");
            checkDeckSequence.Name = "checkDeckSequence";
            checkDeckSequence.Properties.Caption = resources.GetString("checkDeckSequence.Properties.Caption");
            // 
            // checkHoleCollar
            // 
            resources.ApplyResources(checkHoleCollar, "checkHoleCollar");
            checkHoleCollar.Name = "checkHoleCollar";
            checkHoleCollar.Properties.Caption = resources.GetString("checkHoleCollar.Properties.Caption");
            checkHoleCollar.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkHoleCollar.Properties.GlyphAlignment");
            // 
            // checkGradePoint
            // 
            resources.ApplyResources(checkGradePoint, "checkGradePoint");
            checkGradePoint.Name = "checkGradePoint";
            checkGradePoint.Properties.Caption = resources.GetString("checkGradePoint.Properties.Caption");
            checkGradePoint.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkGradePoint.Properties.GlyphAlignment");
            // 
            // checkDesignTrack
            // 
            resources.ApplyResources(checkDesignTrack, "checkDesignTrack");
            checkDesignTrack.Name = "checkDesignTrack";
            checkDesignTrack.Properties.Caption = resources.GetString("checkDesignTrack.Properties.Caption");
            checkDesignTrack.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkDesignTrack.Properties.GlyphAlignment");
            // 
            // checkHoleDeviation
            // 
            resources.ApplyResources(checkHoleDeviation, "checkHoleDeviation");
            checkHoleDeviation.Name = "checkHoleDeviation";
            checkHoleDeviation.Properties.Caption = resources.GetString("checkHoleDeviation.Properties.Caption");
            checkHoleDeviation.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkHoleDeviation.Properties.GlyphAlignment");
            // 
            // checkProfile
            // 
            resources.ApplyResources(checkProfile, "checkProfile");
            checkProfile.Name = "checkProfile";
            checkProfile.Properties.Caption = resources.GetString("checkProfile.Properties.Caption");
            checkProfile.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkProfile.Properties.GlyphAlignment");
            // 
            // checkBearing
            // 
            resources.ApplyResources(checkBearing, "checkBearing");
            checkBearing.Name = "checkBearing";
            checkBearing.Properties.Caption = resources.GetString("checkBearing.Properties.Caption");
            // 
            // checkElevation
            // 
            resources.ApplyResources(checkElevation, "checkElevation");
            checkElevation.Name = "checkElevation";
            checkElevation.Properties.Caption = resources.GetString("checkElevation.Properties.Caption");
            // 
            // checkCharges
            // 
            resources.ApplyResources(checkCharges, "checkCharges");
            checkCharges.Name = "checkCharges";
            checkCharges.Properties.Caption = resources.GetString("checkCharges.Properties.Caption");
            checkCharges.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkCharges.Properties.GlyphAlignment");
            // 
            // chkHoleLegend
            // 
            resources.ApplyResources(chkHoleLegend, "chkHoleLegend");
            chkHoleLegend.Name = "chkHoleLegend";
            chkHoleLegend.Properties.Caption = resources.GetString("chkHoleLegend.Properties.Caption");
            // 
            // chkTieLegend
            // 
            resources.ApplyResources(chkTieLegend, "chkTieLegend");
            chkTieLegend.Name = "chkTieLegend";
            chkTieLegend.Properties.Caption = resources.GetString("chkTieLegend.Properties.Caption");
            // 
            // chkGrid
            // 
            resources.ApplyResources(chkGrid, "chkGrid");
            chkGrid.Name = "chkGrid";
            chkGrid.Properties.Caption = resources.GetString("chkGrid.Properties.Caption");
            chkGrid.CheckedChanged += new System.EventHandler(this.chkAxes_CheckedChanged);
            // 
            // chkAxes
            // 
            resources.ApplyResources(chkAxes, "chkAxes");
            chkAxes.Name = "chkAxes";
            chkAxes.Properties.Caption = resources.GetString("chkAxes.Properties.Caption");
            chkAxes.CheckedChanged += new System.EventHandler(this.chkAxes_CheckedChanged);
            // 
            // checkBurdenMarker
            // 
            resources.ApplyResources(checkBurdenMarker, "checkBurdenMarker");
            checkBurdenMarker.Name = "checkBurdenMarker";
            checkBurdenMarker.Properties.Caption = resources.GetString("checkBurdenMarker.Properties.Caption");
            checkBurdenMarker.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkBurdenMarker.Properties.GlyphAlignment");
            // 
            // panelHoleLegend
            // 
            panelHoleLegend.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelHoleLegend.Controls.Add(checkFrontRowAngle);
            panelHoleLegend.Controls.Add(checkHasComments);
            panelHoleLegend.Controls.Add(checkHoleToeRL);
            panelHoleLegend.Controls.Add(checkSubdrill);
            panelHoleLegend.Controls.Add(checkStemming);
            panelHoleLegend.Controls.Add(checkProgramTime);
            panelHoleLegend.Controls.Add(checkMwdIndicator);
            panelHoleLegend.Controls.Add(checkSpecificEnergy);
            panelHoleLegend.Controls.Add(checkFragmentationPrediction);
            panelHoleLegend.Controls.Add(chkIkonId);
            panelHoleLegend.Controls.Add(checkDeckSequence);
            panelHoleLegend.Controls.Add(checkDepth);
            panelHoleLegend.Controls.Add(checkInholeNom);
            panelHoleLegend.Controls.Add(checkSurfaceNominal);
            panelHoleLegend.Controls.Add(checkExplosivesPerDeck);
            panelHoleLegend.Controls.Add(checkExplosivesPerHole);
            panelHoleLegend.Controls.Add(checkTemperature);
            panelHoleLegend.Controls.Add(checkElevation);
            panelHoleLegend.Controls.Add(checkSequence);
            panelHoleLegend.Controls.Add(checkInholeDelayNum);
            panelHoleLegend.Controls.Add(checkBearing);
            panelHoleLegend.Controls.Add(checkDiameter);
            panelHoleLegend.Controls.Add(checkHoldID);
            panelHoleLegend.Controls.Add(checkAngle);
            resources.ApplyResources(panelHoleLegend, "panelHoleLegend");
            panelHoleLegend.Name = "panelHoleLegend";
            // 
            // checkFrontRowAngle
            // 
            resources.ApplyResources(checkFrontRowAngle, "checkFrontRowAngle");
            checkFrontRowAngle.Name = "checkFrontRowAngle";
            checkFrontRowAngle.Properties.Caption = resources.GetString("checkFrontRowAngle.Properties.Caption");
            checkFrontRowAngle.CheckedChanged += new System.EventHandler(this.checkFrontRowAngle_CheckedChanged);
            // 
            // checkHasComments
            // 
            resources.ApplyResources(checkHasComments, "checkHasComments");
            checkHasComments.Name = "checkHasComments";
            checkHasComments.Properties.Caption = resources.GetString("checkHasComments.Properties.Caption");
            // 
            // checkHoleToeRL
            // 
            resources.ApplyResources(checkHoleToeRL, "checkHoleToeRL");
            checkHoleToeRL.Name = "checkHoleToeRL";
            checkHoleToeRL.Properties.Caption = resources.GetString("checkHoleToeRL.Properties.Caption");
            // 
            // checkSubdrill
            // 
            resources.ApplyResources(checkSubdrill, "checkSubdrill");
            checkSubdrill.Name = "checkSubdrill";
            checkSubdrill.Properties.Caption = resources.GetString("checkSubdrill.Properties.Caption");
            // 
            // checkStemming
            // 
            resources.ApplyResources(checkStemming, "checkStemming");
            checkStemming.Name = "checkStemming";
            checkStemming.Properties.Caption = resources.GetString("checkStemming.Properties.Caption");
            // 
            // checkProgramTime
            // 
            resources.ApplyResources(checkProgramTime, "checkProgramTime");
            checkProgramTime.Name = "checkProgramTime";
            checkProgramTime.Properties.Caption = resources.GetString("checkProgramTime.Properties.Caption");
            // 
            // checkMwdIndicator
            // 
            resources.ApplyResources(checkMwdIndicator, "checkMwdIndicator");
            checkMwdIndicator.Name = "checkMwdIndicator";
            checkMwdIndicator.Properties.Caption = resources.GetString("checkMwdIndicator.Properties.Caption");
            // 
            // checkSpecificEnergy
            // 
            resources.ApplyResources(checkSpecificEnergy, "checkSpecificEnergy");
            checkSpecificEnergy.Name = "checkSpecificEnergy";
            checkSpecificEnergy.Properties.Caption = resources.GetString("checkSpecificEnergy.Properties.Caption");
            // 
            // checkFragmentationPrediction
            // 
            resources.ApplyResources(checkFragmentationPrediction, "checkFragmentationPrediction");
            checkFragmentationPrediction.Name = "checkFragmentationPrediction";
            checkFragmentationPrediction.Properties.Caption = resources.GetString("checkFragmentationPrediction.Properties.Caption");
            // 
            // chkIkonId
            // 
            resources.ApplyResources(chkIkonId, "chkIkonId");
            chkIkonId.Name = "chkIkonId";
            chkIkonId.Properties.Caption = resources.GetString("chkIkonId.Properties.Caption");
            // 
            // checkAsDrilled
            // 
            resources.ApplyResources(checkAsDrilled, "checkAsDrilled");
            checkAsDrilled.Name = "checkAsDrilled";
            checkAsDrilled.Properties.Caption = resources.GetString("checkAsDrilled.Properties.Caption");
            checkAsDrilled.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkAsDrilled.Properties.GlyphAlignment");
            // 
            // checkActualCharges
            // 
            resources.ApplyResources(checkActualCharges, "checkActualCharges");
            checkActualCharges.Name = "checkActualCharges";
            checkActualCharges.Properties.Caption = resources.GetString("checkActualCharges.Properties.Caption");
            checkActualCharges.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkActualCharges.Properties.GlyphAlignment");
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(panelAutoSurfaces);
            layoutControl1.Controls.Add(panelIntercepts);
            layoutControl1.Controls.Add(panelControlHoleTrack);
            layoutControl1.Controls.Add(panelGeneral);
            layoutControl1.Controls.Add(panelHoleLegend);
            layoutControl1.Controls.Add(panelFlags);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(557, 142, 374, 484);
            layoutControl1.OptionsView.AlwaysScrollActiveControlIntoView = false;
            layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            layoutControl1.Root = layoutControlGroup1;
            // 
            // panelAutoSurfaces
            // 
            panelAutoSurfaces.Controls.Add(checkAutoChargeToe);
            panelAutoSurfaces.Controls.Add(checkAutoFirstLength);
            panelAutoSurfaces.Controls.Add(checkAutoDrilled);
            panelAutoSurfaces.Controls.Add(checkAutoGrade);
            panelAutoSurfaces.Controls.Add(checkAutoDipped);
            panelAutoSurfaces.Controls.Add(checkAutoDesign);
            resources.ApplyResources(panelAutoSurfaces, "panelAutoSurfaces");
            panelAutoSurfaces.Name = "panelAutoSurfaces";
            // 
            // checkAutoChargeToe
            // 
            resources.ApplyResources(checkAutoChargeToe, "checkAutoChargeToe");
            checkAutoChargeToe.Name = "checkAutoChargeToe";
            checkAutoChargeToe.Properties.Caption = resources.GetString("checkAutoChargeToe.Properties.Caption");
            checkAutoChargeToe.CheckedChanged += new System.EventHandler(this.checkAutoChargeToe_CheckedChanged);
            // 
            // checkAutoFirstLength
            // 
            resources.ApplyResources(checkAutoFirstLength, "checkAutoFirstLength");
            checkAutoFirstLength.Name = "checkAutoFirstLength";
            checkAutoFirstLength.Properties.Caption = resources.GetString("checkAutoFirstLength.Properties.Caption");
            checkAutoFirstLength.CheckedChanged += new System.EventHandler(this.checkAutoFirstLength_CheckedChanged);
            // 
            // checkAutoDrilled
            // 
            resources.ApplyResources(checkAutoDrilled, "checkAutoDrilled");
            checkAutoDrilled.Name = "checkAutoDrilled";
            checkAutoDrilled.Properties.Caption = resources.GetString("checkAutoDrilled.Properties.Caption");
            checkAutoDrilled.CheckedChanged += new System.EventHandler(this.checkAutoDrilled_CheckedChanged);
            // 
            // checkAutoGrade
            // 
            resources.ApplyResources(checkAutoGrade, "checkAutoGrade");
            checkAutoGrade.Name = "checkAutoGrade";
            checkAutoGrade.Properties.Caption = resources.GetString("checkAutoGrade.Properties.Caption");
            checkAutoGrade.CheckedChanged += new System.EventHandler(this.checkAutoGrade_CheckedChanged);
            // 
            // checkAutoDipped
            // 
            resources.ApplyResources(checkAutoDipped, "checkAutoDipped");
            checkAutoDipped.Name = "checkAutoDipped";
            checkAutoDipped.Properties.Caption = resources.GetString("checkAutoDipped.Properties.Caption");
            checkAutoDipped.CheckedChanged += new System.EventHandler(this.checkAutoDipped_CheckedChanged);
            // 
            // checkAutoDesign
            // 
            resources.ApplyResources(checkAutoDesign, "checkAutoDesign");
            checkAutoDesign.Name = "checkAutoDesign";
            checkAutoDesign.Properties.Caption = resources.GetString("checkAutoDesign.Properties.Caption");
            checkAutoDesign.CheckedChanged += new System.EventHandler(this.checkAutoDesign_CheckedChanged);
            // 
            // panelIntercepts
            // 
            panelIntercepts.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelIntercepts.Controls.Add(checkDrawCoal);
            panelIntercepts.Controls.Add(checkInterceptX);
            panelIntercepts.Controls.Add(checkInterceptW);
            panelIntercepts.Controls.Add(checkInterceptV);
            panelIntercepts.Controls.Add(checkInterceptU);
            panelIntercepts.Controls.Add(checkInterceptT);
            panelIntercepts.Controls.Add(checkInterceptS);
            panelIntercepts.Controls.Add(checkInterceptR);
            panelIntercepts.Controls.Add(checkInterceptQ);
            panelIntercepts.Controls.Add(checkInterceptP);
            panelIntercepts.Controls.Add(checkInterceptO);
            panelIntercepts.Controls.Add(checkInterceptN);
            panelIntercepts.Controls.Add(checkInterceptM);
            panelIntercepts.Controls.Add(checkInterceptLabels);
            panelIntercepts.Controls.Add(checkAllIntercepts);
            panelIntercepts.Controls.Add(checkInterceptL);
            panelIntercepts.Controls.Add(checkInterceptK);
            panelIntercepts.Controls.Add(checkInterceptJ);
            panelIntercepts.Controls.Add(checkInterceptI);
            panelIntercepts.Controls.Add(checkInterceptH);
            panelIntercepts.Controls.Add(checkInterceptG);
            panelIntercepts.Controls.Add(checkInterceptF);
            panelIntercepts.Controls.Add(checkInterceptE);
            panelIntercepts.Controls.Add(checkInterceptD);
            panelIntercepts.Controls.Add(checkInterceptC);
            panelIntercepts.Controls.Add(checkInterceptB);
            panelIntercepts.Controls.Add(checkInterceptA);
            resources.ApplyResources(panelIntercepts, "panelIntercepts");
            panelIntercepts.Name = "panelIntercepts";
            // 
            // checkDrawCoal
            // 
            resources.ApplyResources(checkDrawCoal, "checkDrawCoal");
            checkDrawCoal.Name = "checkDrawCoal";
            checkDrawCoal.Properties.Caption = resources.GetString("checkDrawCoal.Properties.Caption");
            // 
            // checkInterceptX
            // 
            resources.ApplyResources(checkInterceptX, "checkInterceptX");
            checkInterceptX.Name = "checkInterceptX";
            checkInterceptX.Properties.Caption = resources.GetString("checkInterceptX.Properties.Caption");
            // 
            // checkInterceptW
            // 
            resources.ApplyResources(checkInterceptW, "checkInterceptW");
            checkInterceptW.Name = "checkInterceptW";
            checkInterceptW.Properties.Caption = resources.GetString("checkInterceptW.Properties.Caption");
            // 
            // checkInterceptV
            // 
            resources.ApplyResources(checkInterceptV, "checkInterceptV");
            checkInterceptV.Name = "checkInterceptV";
            checkInterceptV.Properties.Caption = resources.GetString("checkInterceptV.Properties.Caption");
            // 
            // checkInterceptU
            // 
            resources.ApplyResources(checkInterceptU, "checkInterceptU");
            checkInterceptU.Name = "checkInterceptU";
            checkInterceptU.Properties.Caption = resources.GetString("checkInterceptU.Properties.Caption");
            // 
            // checkInterceptT
            // 
            resources.ApplyResources(checkInterceptT, "checkInterceptT");
            checkInterceptT.Name = "checkInterceptT";
            checkInterceptT.Properties.Caption = resources.GetString("checkInterceptT.Properties.Caption");
            // 
            // checkInterceptS
            // 
            resources.ApplyResources(checkInterceptS, "checkInterceptS");
            checkInterceptS.Name = "checkInterceptS";
            checkInterceptS.Properties.Caption = resources.GetString("checkInterceptS.Properties.Caption");
            // 
            // checkInterceptR
            // 
            resources.ApplyResources(checkInterceptR, "checkInterceptR");
            checkInterceptR.Name = "checkInterceptR";
            checkInterceptR.Properties.Caption = resources.GetString("checkInterceptR.Properties.Caption");
            // 
            // checkInterceptQ
            // 
            resources.ApplyResources(checkInterceptQ, "checkInterceptQ");
            checkInterceptQ.Name = "checkInterceptQ";
            checkInterceptQ.Properties.Caption = resources.GetString("checkInterceptQ.Properties.Caption");
            // 
            // checkInterceptP
            // 
            resources.ApplyResources(checkInterceptP, "checkInterceptP");
            checkInterceptP.Name = "checkInterceptP";
            checkInterceptP.Properties.Caption = resources.GetString("checkInterceptP.Properties.Caption");
            // 
            // checkInterceptO
            // 
            resources.ApplyResources(checkInterceptO, "checkInterceptO");
            checkInterceptO.Name = "checkInterceptO";
            checkInterceptO.Properties.Caption = resources.GetString("checkInterceptO.Properties.Caption");
            // 
            // checkInterceptN
            // 
            resources.ApplyResources(checkInterceptN, "checkInterceptN");
            checkInterceptN.Name = "checkInterceptN";
            checkInterceptN.Properties.Caption = resources.GetString("checkInterceptN.Properties.Caption");
            // 
            // checkInterceptM
            // 
            resources.ApplyResources(checkInterceptM, "checkInterceptM");
            checkInterceptM.Name = "checkInterceptM";
            checkInterceptM.Properties.Caption = resources.GetString("checkInterceptM.Properties.Caption");
            // 
            // checkInterceptLabels
            // 
            resources.ApplyResources(checkInterceptLabels, "checkInterceptLabels");
            checkInterceptLabels.Name = "checkInterceptLabels";
            checkInterceptLabels.Properties.Caption = resources.GetString("checkInterceptLabels.Properties.Caption");
            // 
            // checkAllIntercepts
            // 
            resources.ApplyResources(checkAllIntercepts, "checkAllIntercepts");
            checkAllIntercepts.Name = "checkAllIntercepts";
            checkAllIntercepts.Properties.Caption = resources.GetString("checkAllIntercepts.Properties.Caption");
            checkAllIntercepts.CheckedChanged += new System.EventHandler(this.checkAllIntercepts_CheckedChanged);
            // 
            // checkInterceptL
            // 
            resources.ApplyResources(checkInterceptL, "checkInterceptL");
            checkInterceptL.Name = "checkInterceptL";
            checkInterceptL.Properties.Caption = resources.GetString("checkInterceptL.Properties.Caption");
            // 
            // checkInterceptK
            // 
            resources.ApplyResources(checkInterceptK, "checkInterceptK");
            checkInterceptK.Name = "checkInterceptK";
            checkInterceptK.Properties.Caption = resources.GetString("checkInterceptK.Properties.Caption");
            // 
            // checkInterceptJ
            // 
            resources.ApplyResources(checkInterceptJ, "checkInterceptJ");
            checkInterceptJ.Name = "checkInterceptJ";
            checkInterceptJ.Properties.Caption = resources.GetString("checkInterceptJ.Properties.Caption");
            // 
            // checkInterceptI
            // 
            resources.ApplyResources(checkInterceptI, "checkInterceptI");
            checkInterceptI.Name = "checkInterceptI";
            checkInterceptI.Properties.Caption = resources.GetString("checkInterceptI.Properties.Caption");
            // 
            // checkInterceptH
            // 
            resources.ApplyResources(checkInterceptH, "checkInterceptH");
            checkInterceptH.Name = "checkInterceptH";
            checkInterceptH.Properties.Caption = resources.GetString("checkInterceptH.Properties.Caption");
            // 
            // checkInterceptG
            // 
            resources.ApplyResources(checkInterceptG, "checkInterceptG");
            checkInterceptG.Name = "checkInterceptG";
            checkInterceptG.Properties.Caption = resources.GetString("checkInterceptG.Properties.Caption");
            // 
            // checkInterceptF
            // 
            resources.ApplyResources(checkInterceptF, "checkInterceptF");
            checkInterceptF.Name = "checkInterceptF";
            checkInterceptF.Properties.Caption = resources.GetString("checkInterceptF.Properties.Caption");
            // 
            // checkInterceptE
            // 
            resources.ApplyResources(checkInterceptE, "checkInterceptE");
            checkInterceptE.Name = "checkInterceptE";
            checkInterceptE.Properties.Caption = resources.GetString("checkInterceptE.Properties.Caption");
            // 
            // checkInterceptD
            // 
            resources.ApplyResources(checkInterceptD, "checkInterceptD");
            checkInterceptD.Name = "checkInterceptD";
            checkInterceptD.Properties.Caption = resources.GetString("checkInterceptD.Properties.Caption");
            // 
            // checkInterceptC
            // 
            resources.ApplyResources(checkInterceptC, "checkInterceptC");
            checkInterceptC.Name = "checkInterceptC";
            checkInterceptC.Properties.Caption = resources.GetString("checkInterceptC.Properties.Caption");
            // 
            // checkInterceptB
            // 
            resources.ApplyResources(checkInterceptB, "checkInterceptB");
            checkInterceptB.Name = "checkInterceptB";
            checkInterceptB.Properties.Caption = resources.GetString("checkInterceptB.Properties.Caption");
            // 
            // checkInterceptA
            // 
            resources.ApplyResources(checkInterceptA, "checkInterceptA");
            checkInterceptA.Name = "checkInterceptA";
            checkInterceptA.Properties.Caption = resources.GetString("checkInterceptA.Properties.Caption");
            // 
            // panelControlHoleTrack
            // 
            panelControlHoleTrack.Controls.Add(checkBestCollar);
            panelControlHoleTrack.Controls.Add(checkBestTrack);
            panelControlHoleTrack.Controls.Add(labelControl12);
            panelControlHoleTrack.Controls.Add(checkActualBurdenMarker);
            panelControlHoleTrack.Controls.Add(checkEdit7);
            panelControlHoleTrack.Controls.Add(checkEdit5);
            panelControlHoleTrack.Controls.Add(checkEdit4);
            panelControlHoleTrack.Controls.Add(checkEdit3);
            panelControlHoleTrack.Controls.Add(checkEdit2);
            panelControlHoleTrack.Controls.Add(checkEdit1);
            panelControlHoleTrack.Controls.Add(checkActualHoleCollar);
            panelControlHoleTrack.Controls.Add(labelControl11);
            panelControlHoleTrack.Controls.Add(labelControl10);
            panelControlHoleTrack.Controls.Add(labelControl9);
            panelControlHoleTrack.Controls.Add(labelControl8);
            panelControlHoleTrack.Controls.Add(labelControl7);
            panelControlHoleTrack.Controls.Add(labelControl6);
            panelControlHoleTrack.Controls.Add(labelControl5);
            panelControlHoleTrack.Controls.Add(labelControl4);
            panelControlHoleTrack.Controls.Add(labelControl3);
            panelControlHoleTrack.Controls.Add(labelControl2);
            panelControlHoleTrack.Controls.Add(labelControl1);
            panelControlHoleTrack.Controls.Add(checkHoleCollar);
            panelControlHoleTrack.Controls.Add(checkGradePoint);
            panelControlHoleTrack.Controls.Add(checkDesignTrack);
            panelControlHoleTrack.Controls.Add(checkAsDrilled);
            panelControlHoleTrack.Controls.Add(checkActualCharges);
            panelControlHoleTrack.Controls.Add(checkCharges);
            panelControlHoleTrack.Controls.Add(checkBurdenMarker);
            panelControlHoleTrack.Controls.Add(checkDippedTrack);
            panelControlHoleTrack.Controls.Add(checkProfile);
            panelControlHoleTrack.Controls.Add(checkHoleDeviation);
            resources.ApplyResources(panelControlHoleTrack, "panelControlHoleTrack");
            panelControlHoleTrack.Name = "panelControlHoleTrack";
            // 
            // checkBestCollar
            // 
            resources.ApplyResources(checkBestCollar, "checkBestCollar");
            checkBestCollar.Name = "checkBestCollar";
            checkBestCollar.Properties.Caption = resources.GetString("checkBestCollar.Properties.Caption");
            checkBestCollar.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkBestCollar.Properties.GlyphAlignment");
            checkBestCollar.CheckedChanged += new System.EventHandler(this.checkBestCollar_CheckedChanged);
            // 
            // checkBestTrack
            // 
            resources.ApplyResources(checkBestTrack, "checkBestTrack");
            checkBestTrack.Name = "checkBestTrack";
            checkBestTrack.Properties.Caption = resources.GetString("checkBestTrack.Properties.Caption");
            checkBestTrack.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkBestTrack.Properties.GlyphAlignment");
            checkBestTrack.CheckedChanged += new System.EventHandler(this.checkBestTrack_CheckedChanged);
            // 
            // labelControl12
            // 
            labelControl12.Appearance.Options.UseTextOptions = true;
            labelControl12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(labelControl12, "labelControl12");
            labelControl12.Name = "labelControl12";
            // 
            // checkActualBurdenMarker
            // 
            resources.ApplyResources(checkActualBurdenMarker, "checkActualBurdenMarker");
            checkActualBurdenMarker.Name = "checkActualBurdenMarker";
            checkActualBurdenMarker.Properties.Caption = resources.GetString("checkActualBurdenMarker.Properties.Caption");
            checkActualBurdenMarker.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkActualBurdenMarker.Properties.GlyphAlignment");
            // 
            // checkEdit7
            // 
            resources.ApplyResources(checkEdit7, "checkEdit7");
            checkEdit7.Name = "checkEdit7";
            checkEdit7.Properties.AllowGrayed = true;
            checkEdit7.Properties.Caption = resources.GetString("checkEdit7.Properties.Caption");
            checkEdit7.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkEdit7.Properties.GlyphAlignment");
            // 
            // checkEdit5
            // 
            resources.ApplyResources(checkEdit5, "checkEdit5");
            checkEdit5.Name = "checkEdit5";
            checkEdit5.Properties.AllowGrayed = true;
            checkEdit5.Properties.Caption = resources.GetString("checkEdit5.Properties.Caption");
            checkEdit5.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkEdit5.Properties.GlyphAlignment");
            // 
            // checkEdit4
            // 
            resources.ApplyResources(checkEdit4, "checkEdit4");
            checkEdit4.Name = "checkEdit4";
            checkEdit4.Properties.AllowGrayed = true;
            checkEdit4.Properties.Caption = resources.GetString("checkEdit4.Properties.Caption");
            checkEdit4.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkEdit4.Properties.GlyphAlignment");
            // 
            // checkEdit3
            // 
            resources.ApplyResources(checkEdit3, "checkEdit3");
            checkEdit3.Name = "checkEdit3";
            checkEdit3.Properties.AllowGrayed = true;
            checkEdit3.Properties.Caption = resources.GetString("checkEdit3.Properties.Caption");
            checkEdit3.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkEdit3.Properties.GlyphAlignment");
            // 
            // checkEdit2
            // 
            resources.ApplyResources(checkEdit2, "checkEdit2");
            checkEdit2.Name = "checkEdit2";
            checkEdit2.Properties.AllowGrayed = true;
            checkEdit2.Properties.Caption = resources.GetString("checkEdit2.Properties.Caption");
            checkEdit2.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkEdit2.Properties.GlyphAlignment");
            // 
            // checkEdit1
            // 
            resources.ApplyResources(checkEdit1, "checkEdit1");
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.AllowGrayed = true;
            checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            checkEdit1.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkEdit1.Properties.GlyphAlignment");
            // 
            // checkActualHoleCollar
            // 
            resources.ApplyResources(checkActualHoleCollar, "checkActualHoleCollar");
            checkActualHoleCollar.Name = "checkActualHoleCollar";
            checkActualHoleCollar.Properties.Caption = resources.GetString("checkActualHoleCollar.Properties.Caption");
            checkActualHoleCollar.Properties.GlyphAlignment = (HorzAlignment)resources.GetObject("checkActualHoleCollar.Properties.GlyphAlignment");
            // 
            // labelControl11
            // 
            resources.ApplyResources(labelControl11, "labelControl11");
            labelControl11.Name = "labelControl11";
            // 
            // labelControl10
            // 
            resources.ApplyResources(labelControl10, "labelControl10");
            labelControl10.Name = "labelControl10";
            // 
            // labelControl9
            // 
            resources.ApplyResources(labelControl9, "labelControl9");
            labelControl9.Name = "labelControl9";
            // 
            // labelControl8
            // 
            resources.ApplyResources(labelControl8, "labelControl8");
            labelControl8.Name = "labelControl8";
            // 
            // labelControl7
            // 
            resources.ApplyResources(labelControl7, "labelControl7");
            labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            resources.ApplyResources(labelControl6, "labelControl6");
            labelControl6.Name = "labelControl6";
            // 
            // labelControl5
            // 
            resources.ApplyResources(labelControl5, "labelControl5");
            labelControl5.Name = "labelControl5";
            // 
            // labelControl4
            // 
            resources.ApplyResources(labelControl4, "labelControl4");
            labelControl4.Name = "labelControl4";
            // 
            // labelControl3
            // 
            resources.ApplyResources(labelControl3, "labelControl3");
            labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(labelControl2, "labelControl2");
            labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // panelGeneral
            // 
            panelGeneral.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelGeneral.Controls.Add(checkFlagsLegend);
            panelGeneral.Controls.Add(chkGridLabels);
            panelGeneral.Controls.Add(chkHoleStateLegend);
            panelGeneral.Controls.Add(chkTieLegend);
            panelGeneral.Controls.Add(chkHoleLegend);
            panelGeneral.Controls.Add(chkGrid);
            panelGeneral.Controls.Add(chkAxes);
            resources.ApplyResources(panelGeneral, "panelGeneral");
            panelGeneral.Name = "panelGeneral";
            // 
            // checkFlagsLegend
            // 
            resources.ApplyResources(checkFlagsLegend, "checkFlagsLegend");
            checkFlagsLegend.Name = "checkFlagsLegend";
            checkFlagsLegend.Properties.Caption = resources.GetString("checkFlagsLegend.Properties.Caption");
            // 
            // chkGridLabels
            // 
            resources.ApplyResources(chkGridLabels, "chkGridLabels");
            chkGridLabels.Name = "chkGridLabels";
            chkGridLabels.Properties.Caption = resources.GetString("chkGridLabels.Properties.Caption");
            chkGridLabels.CheckedChanged += new System.EventHandler(this.chkAxes_CheckedChanged);
            // 
            // chkHoleStateLegend
            // 
            resources.ApplyResources(chkHoleStateLegend, "chkHoleStateLegend");
            chkHoleStateLegend.Name = "chkHoleStateLegend";
            chkHoleStateLegend.Properties.Caption = resources.GetString("chkHoleStateLegend.Properties.Caption");
            // 
            // panelFlags
            // 
            panelFlags.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelFlags.Controls.Add(XtraTabControlFlags);
            panelFlags.Controls.Add(panelControl1);
            panelFlags.Controls.Add(panelFlagsIndicatorSize);
            resources.ApplyResources(panelFlags, "panelFlags");
            panelFlags.Name = "panelFlags";
            // 
            // XtraTabControlFlags
            // 
            resources.ApplyResources(XtraTabControlFlags, "XtraTabControlFlags");
            XtraTabControlFlags.Name = "XtraTabControlFlags";
            XtraTabControlFlags.SelectedTabPage = TSFlagsLoadingState;
            XtraTabControlFlags.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            TSFlagsGeneric,
            TSFlagsHoleTypes,
            TSFlagsMaterialTypes,
            TSFlagsEbsExceptions,
            TSFlagsLoadingState});
            // 
            // TSFlagsLoadingState
            // 
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStateLoaded);
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStateAbandoned);
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStateNotDrilled);
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStateStemmed);
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStateDesigned);
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStatePartiallyLoaded);
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStateMeasured);
            TSFlagsLoadingState.Controls.Add(checkFlagsHoleStateDrilled);
            TSFlagsLoadingState.Name = "TSFlagsLoadingState";
            resources.ApplyResources(TSFlagsLoadingState, "TSFlagsLoadingState");
            // 
            // checkFlagsHoleStateLoaded
            // 
            resources.ApplyResources(checkFlagsHoleStateLoaded, "checkFlagsHoleStateLoaded");
            checkFlagsHoleStateLoaded.Name = "checkFlagsHoleStateLoaded";
            checkFlagsHoleStateLoaded.Properties.Caption = resources.GetString("checkFlagsHoleStateLoaded.Properties.Caption");
            // 
            // checkFlagsHoleStateAbandoned
            // 
            resources.ApplyResources(checkFlagsHoleStateAbandoned, "checkFlagsHoleStateAbandoned");
            checkFlagsHoleStateAbandoned.Name = "checkFlagsHoleStateAbandoned";
            checkFlagsHoleStateAbandoned.Properties.Caption = resources.GetString("checkFlagsHoleStateAbandoned.Properties.Caption");
            // 
            // checkFlagsHoleStateNotDrilled
            // 
            resources.ApplyResources(checkFlagsHoleStateNotDrilled, "checkFlagsHoleStateNotDrilled");
            checkFlagsHoleStateNotDrilled.Name = "checkFlagsHoleStateNotDrilled";
            checkFlagsHoleStateNotDrilled.Properties.Caption = resources.GetString("checkFlagsHoleStateNotDrilled.Properties.Caption");
            // 
            // checkFlagsHoleStateStemmed
            // 
            resources.ApplyResources(checkFlagsHoleStateStemmed, "checkFlagsHoleStateStemmed");
            checkFlagsHoleStateStemmed.Name = "checkFlagsHoleStateStemmed";
            checkFlagsHoleStateStemmed.Properties.Caption = resources.GetString("checkFlagsHoleStateStemmed.Properties.Caption");
            // 
            // checkFlagsHoleStateDesigned
            // 
            resources.ApplyResources(checkFlagsHoleStateDesigned, "checkFlagsHoleStateDesigned");
            checkFlagsHoleStateDesigned.Name = "checkFlagsHoleStateDesigned";
            checkFlagsHoleStateDesigned.Properties.Caption = resources.GetString("checkFlagsHoleStateDesigned.Properties.Caption");
            // 
            // checkFlagsHoleStatePartiallyLoaded
            // 
            resources.ApplyResources(checkFlagsHoleStatePartiallyLoaded, "checkFlagsHoleStatePartiallyLoaded");
            checkFlagsHoleStatePartiallyLoaded.Name = "checkFlagsHoleStatePartiallyLoaded";
            checkFlagsHoleStatePartiallyLoaded.Properties.Caption = resources.GetString("checkFlagsHoleStatePartiallyLoaded.Properties.Caption");
            // 
            // checkFlagsHoleStateMeasured
            // 
            resources.ApplyResources(checkFlagsHoleStateMeasured, "checkFlagsHoleStateMeasured");
            checkFlagsHoleStateMeasured.Name = "checkFlagsHoleStateMeasured";
            checkFlagsHoleStateMeasured.Properties.Caption = resources.GetString("checkFlagsHoleStateMeasured.Properties.Caption");
            // 
            // checkFlagsHoleStateDrilled
            // 
            resources.ApplyResources(checkFlagsHoleStateDrilled, "checkFlagsHoleStateDrilled");
            checkFlagsHoleStateDrilled.Name = "checkFlagsHoleStateDrilled";
            checkFlagsHoleStateDrilled.Properties.Caption = resources.GetString("checkFlagsHoleStateDrilled.Properties.Caption");
            // 
            // TSFlagsGeneric
            // 
            TSFlagsGeneric.Controls.Add(checkFlagsGenericAll);
            TSFlagsGeneric.Controls.Add(checkRedFlag);
            TSFlagsGeneric.Controls.Add(checkBlueFlag);
            TSFlagsGeneric.Controls.Add(checkGreenFlag);
            TSFlagsGeneric.Controls.Add(checkOrangeFlag);
            TSFlagsGeneric.Name = "TSFlagsGeneric";
            resources.ApplyResources(TSFlagsGeneric, "TSFlagsGeneric");
            // 
            // checkFlagsGenericAll
            // 
            resources.ApplyResources(checkFlagsGenericAll, "checkFlagsGenericAll");
            checkFlagsGenericAll.Name = "checkFlagsGenericAll";
            checkFlagsGenericAll.Properties.Caption = resources.GetString("checkFlagsGenericAll.Properties.Caption");
            checkFlagsGenericAll.CheckedChanged += new System.EventHandler(this.checkFlagsAll_CheckedChanged);
            // 
            // checkRedFlag
            // 
            resources.ApplyResources(checkRedFlag, "checkRedFlag");
            checkRedFlag.Name = "checkRedFlag";
            checkRedFlag.Properties.Caption = resources.GetString("checkRedFlag.Properties.Caption");
            // 
            // checkBlueFlag
            // 
            resources.ApplyResources(checkBlueFlag, "checkBlueFlag");
            checkBlueFlag.Name = "checkBlueFlag";
            checkBlueFlag.Properties.Caption = resources.GetString("checkBlueFlag.Properties.Caption");
            // 
            // checkGreenFlag
            // 
            resources.ApplyResources(checkGreenFlag, "checkGreenFlag");
            checkGreenFlag.Name = "checkGreenFlag";
            checkGreenFlag.Properties.Caption = resources.GetString("checkGreenFlag.Properties.Caption");
            // 
            // checkOrangeFlag
            // 
            resources.ApplyResources(checkOrangeFlag, "checkOrangeFlag");
            checkOrangeFlag.Name = "checkOrangeFlag";
            checkOrangeFlag.Properties.Caption = resources.GetString("checkOrangeFlag.Properties.Caption");
            // 
            // TSFlagsHoleTypes
            // 
            TSFlagsHoleTypes.Controls.Add(checkFlagsHoleTypesAll);
            TSFlagsHoleTypes.Controls.Add(checkListHoleTypes);
            TSFlagsHoleTypes.Name = "TSFlagsHoleTypes";
            resources.ApplyResources(TSFlagsHoleTypes, "TSFlagsHoleTypes");
            // 
            // checkFlagsHoleTypesAll
            // 
            resources.ApplyResources(checkFlagsHoleTypesAll, "checkFlagsHoleTypesAll");
            checkFlagsHoleTypesAll.Name = "checkFlagsHoleTypesAll";
            checkFlagsHoleTypesAll.Properties.Caption = resources.GetString("checkFlagsHoleTypesAll.Properties.Caption");
            checkFlagsHoleTypesAll.CheckedChanged += new System.EventHandler(this.checkFlagsHoleTypesAll_CheckedChanged);
            // 
            // checkListHoleTypes
            // 
            resources.ApplyResources(checkListHoleTypes, "checkListHoleTypes");
            checkListHoleTypes.CheckOnClick = true;
            checkListHoleTypes.Cursor = System.Windows.Forms.Cursors.Default;
            checkListHoleTypes.DisplayMember = "Label";
            checkListHoleTypes.Name = "checkListHoleTypes";
            checkListHoleTypes.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.checkListHoleTypes_ItemCheck);
            // 
            // TSFlagsMaterialTypes
            // 
            TSFlagsMaterialTypes.Controls.Add(checkFlagsMaterialTypesAll);
            TSFlagsMaterialTypes.Controls.Add(checkListMaterialTypes);
            TSFlagsMaterialTypes.Name = "TSFlagsMaterialTypes";
            resources.ApplyResources(TSFlagsMaterialTypes, "TSFlagsMaterialTypes");
            // 
            // checkFlagsMaterialTypesAll
            // 
            resources.ApplyResources(checkFlagsMaterialTypesAll, "checkFlagsMaterialTypesAll");
            checkFlagsMaterialTypesAll.Name = "checkFlagsMaterialTypesAll";
            checkFlagsMaterialTypesAll.Properties.Caption = resources.GetString("checkFlagsMaterialTypesAll.Properties.Caption");
            checkFlagsMaterialTypesAll.CheckedChanged += new System.EventHandler(this.checkFlagsMaterialTypesAll_CheckedChanged);
            // 
            // checkListMaterialTypes
            // 
            resources.ApplyResources(checkListMaterialTypes, "checkListMaterialTypes");
            checkListMaterialTypes.CheckOnClick = true;
            checkListMaterialTypes.Cursor = System.Windows.Forms.Cursors.Default;
            checkListMaterialTypes.DisplayMember = "Label";
            checkListMaterialTypes.Name = "checkListMaterialTypes";
            checkListMaterialTypes.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.checkListMaterialTypes_ItemCheck);
            // 
            // TSFlagsEbsExceptions
            // 
            TSFlagsEbsExceptions.Controls.Add(chkAllIkonExceptions);
            TSFlagsEbsExceptions.Controls.Add(chkExtraHole);
            TSFlagsEbsExceptions.Controls.Add(chkBlockedHole);
            TSFlagsEbsExceptions.Controls.Add(chkExtraDet);
            TSFlagsEbsExceptions.Controls.Add(chkNotDrilled);
            TSFlagsEbsExceptions.Controls.Add(chkMissingDet);
            TSFlagsEbsExceptions.Controls.Add(chkNoLog);
            TSFlagsEbsExceptions.Controls.Add(chkDeletedDet);
            TSFlagsEbsExceptions.Name = "TSFlagsEbsExceptions";
            resources.ApplyResources(TSFlagsEbsExceptions, "TSFlagsEbsExceptions");
            // 
            // chkAllIkonExceptions
            // 
            resources.ApplyResources(chkAllIkonExceptions, "chkAllIkonExceptions");
            chkAllIkonExceptions.Name = "chkAllIkonExceptions";
            chkAllIkonExceptions.Properties.Caption = resources.GetString("chkAllIkonExceptions.Properties.Caption");
            chkAllIkonExceptions.CheckedChanged += new System.EventHandler(this.chkAllIkonExceptions_CheckedChanged);
            // 
            // chkExtraHole
            // 
            resources.ApplyResources(chkExtraHole, "chkExtraHole");
            chkExtraHole.Name = "chkExtraHole";
            chkExtraHole.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            chkExtraHole.Properties.Appearance.Options.UseForeColor = true;
            chkExtraHole.Properties.Caption = resources.GetString("chkExtraHole.Properties.Caption");
            // 
            // chkBlockedHole
            // 
            resources.ApplyResources(chkBlockedHole, "chkBlockedHole");
            chkBlockedHole.Name = "chkBlockedHole";
            chkBlockedHole.Properties.Appearance.ForeColor = System.Drawing.Color.Purple;
            chkBlockedHole.Properties.Appearance.Options.UseForeColor = true;
            chkBlockedHole.Properties.Caption = resources.GetString("chkBlockedHole.Properties.Caption");
            // 
            // chkExtraDet
            // 
            resources.ApplyResources(chkExtraDet, "chkExtraDet");
            chkExtraDet.Name = "chkExtraDet";
            chkExtraDet.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            chkExtraDet.Properties.Appearance.Options.UseForeColor = true;
            chkExtraDet.Properties.Caption = resources.GetString("chkExtraDet.Properties.Caption");
            // 
            // chkNotDrilled
            // 
            resources.ApplyResources(chkNotDrilled, "chkNotDrilled");
            chkNotDrilled.Name = "chkNotDrilled";
            chkNotDrilled.Properties.Appearance.ForeColor = System.Drawing.Color.Blue;
            chkNotDrilled.Properties.Appearance.Options.UseForeColor = true;
            chkNotDrilled.Properties.Caption = resources.GetString("chkNotDrilled.Properties.Caption");
            // 
            // chkMissingDet
            // 
            resources.ApplyResources(chkMissingDet, "chkMissingDet");
            chkMissingDet.Name = "chkMissingDet";
            chkMissingDet.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            chkMissingDet.Properties.Appearance.Options.UseForeColor = true;
            chkMissingDet.Properties.Caption = resources.GetString("chkMissingDet.Properties.Caption");
            // 
            // chkNoLog
            // 
            resources.ApplyResources(chkNoLog, "chkNoLog");
            chkNoLog.Name = "chkNoLog";
            chkNoLog.Properties.Appearance.ForeColor = System.Drawing.Color.Red;
            chkNoLog.Properties.Appearance.Options.UseForeColor = true;
            chkNoLog.Properties.Caption = resources.GetString("chkNoLog.Properties.Caption");
            // 
            // chkDeletedDet
            // 
            resources.ApplyResources(chkDeletedDet, "chkDeletedDet");
            chkDeletedDet.Name = "chkDeletedDet";
            chkDeletedDet.Properties.Appearance.ForeColor = System.Drawing.Color.Red;
            chkDeletedDet.Properties.Appearance.Options.UseForeColor = true;
            chkDeletedDet.Properties.Caption = resources.GetString("chkDeletedDet.Properties.Caption");
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(labelControl14);
            panelControl1.Controls.Add(comboBoxFlagTypeSelector);
            resources.ApplyResources(panelControl1, "panelControl1");
            panelControl1.Name = "panelControl1";
            // 
            // labelControl14
            // 
            resources.ApplyResources(labelControl14, "labelControl14");
            labelControl14.Name = "labelControl14";
            // 
            // comboBoxFlagTypeSelector
            // 
            resources.ApplyResources(comboBoxFlagTypeSelector, "comboBoxFlagTypeSelector");
            comboBoxFlagTypeSelector.Name = "comboBoxFlagTypeSelector";
            comboBoxFlagTypeSelector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("comboBoxFlagTypeSelector.Properties.Buttons"))});
            comboBoxFlagTypeSelector.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxFlagTypeSelector.Properties.Items"),
            resources.GetString("comboBoxFlagTypeSelector.Properties.Items1"),
            resources.GetString("comboBoxFlagTypeSelector.Properties.Items2"),
            resources.GetString("comboBoxFlagTypeSelector.Properties.Items3"),
            resources.GetString("comboBoxFlagTypeSelector.Properties.Items4")});
            comboBoxFlagTypeSelector.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxFlagTypeSelector.SelectedIndexChanged += new System.EventHandler(this.comboBoxFlagTypeSelector_SelectedIndexChanged);
            // 
            // panelFlagsIndicatorSize
            // 
            panelFlagsIndicatorSize.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelFlagsIndicatorSize.Controls.Add(labelControl13);
            panelFlagsIndicatorSize.Controls.Add(clickableTrackBarControl1);
            resources.ApplyResources(panelFlagsIndicatorSize, "panelFlagsIndicatorSize");
            panelFlagsIndicatorSize.Name = "panelFlagsIndicatorSize";
            // 
            // labelControl13
            // 
            resources.ApplyResources(labelControl13, "labelControl13");
            labelControl13.Name = "labelControl13";
            // 
            // clickableTrackBarControl1
            // 
            resources.ApplyResources(clickableTrackBarControl1, "clickableTrackBarControl1");
            clickableTrackBarControl1.Name = "clickableTrackBarControl1";
            clickableTrackBarControl1.Properties.LabelAppearance.Options.UseTextOptions = true;
            clickableTrackBarControl1.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            clickableTrackBarControl1.Value = 1;
            clickableTrackBarControl1.EditValueChanged += new System.EventHandler(this.clickableTrackBarControl1_EditValueChanged);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.ExpandButtonVisible = true;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlGroupHoleLegend,
            layoutControlGroupFlags,
            layoutControlGroupGeneral,
            emptySpaceItem1,
            layoutControlGroupHoleTrack,
            layoutControlGroupAutoSurfaces,
            layoutControlGroupIntercepts});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup1.Size = new System.Drawing.Size(302, 767);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroupHoleLegend
            // 
            layoutControlGroupHoleLegend.BestFitWeight = 0;
            resources.ApplyResources(layoutControlGroupHoleLegend, "layoutControlGroupHoleLegend");
            layoutControlGroupHoleLegend.ExpandButtonVisible = true;
            layoutControlGroupHoleLegend.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlGeneral});
            layoutControlGroupHoleLegend.Location = new System.Drawing.Point(0, 30);
            layoutControlGroupHoleLegend.Name = "layoutControlGroupHoleLegend";
            layoutControlGroupHoleLegend.OptionsItemText.TextToControlDistance = 5;
            layoutControlGroupHoleLegend.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroupHoleLegend.Size = new System.Drawing.Size(298, 316);
            // 
            // layoutControlGeneral
            // 
            layoutControlGeneral.Control = panelHoleLegend;
            resources.ApplyResources(layoutControlGeneral, "layoutControlGeneral");
            layoutControlGeneral.Location = new System.Drawing.Point(0, 0);
            layoutControlGeneral.Name = "layoutControlGeneral";
            layoutControlGeneral.OptionsCustomization.AllowDrag = DevExpress.XtraLayout.ItemDragDropMode.UseParentOptions;
            layoutControlGeneral.OptionsCustomization.AllowDrop = DevExpress.XtraLayout.ItemDragDropMode.UseParentOptions;
            layoutControlGeneral.Size = new System.Drawing.Size(286, 283);
            layoutControlGeneral.TextSize = new System.Drawing.Size(0, 0);
            layoutControlGeneral.TextVisible = false;
            // 
            // layoutControlGroupFlags
            // 
            resources.ApplyResources(layoutControlGroupFlags, "layoutControlGroupFlags");
            layoutControlGroupFlags.ExpandButtonVisible = true;
            layoutControlGroupFlags.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem5});
            layoutControlGroupFlags.Location = new System.Drawing.Point(0, 376);
            layoutControlGroupFlags.Name = "layoutControlGroupFlags";
            layoutControlGroupFlags.OptionsItemText.TextToControlDistance = 5;
            layoutControlGroupFlags.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroupFlags.Size = new System.Drawing.Size(298, 317);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = panelFlags;
            resources.ApplyResources(layoutControlItem5, "layoutControlItem5");
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(286, 284);
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlGroupGeneral
            // 
            resources.ApplyResources(layoutControlGroupGeneral, "layoutControlGroupGeneral");
            layoutControlGroupGeneral.ExpandButtonVisible = true;
            layoutControlGroupGeneral.Expanded = false;
            layoutControlGroupGeneral.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem6});
            layoutControlGroupGeneral.Location = new System.Drawing.Point(0, 0);
            layoutControlGroupGeneral.Name = "layoutControlGroupGeneral";
            layoutControlGroupGeneral.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroupGeneral.Size = new System.Drawing.Size(298, 30);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = panelGeneral;
            resources.ApplyResources(layoutControlItem6, "layoutControlItem6");
            layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(303, 95);
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 753);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(298, 10);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupHoleTrack
            // 
            resources.ApplyResources(layoutControlGroupHoleTrack, "layoutControlGroupHoleTrack");
            layoutControlGroupHoleTrack.ExpandButtonVisible = true;
            layoutControlGroupHoleTrack.Expanded = false;
            layoutControlGroupHoleTrack.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem11});
            layoutControlGroupHoleTrack.Location = new System.Drawing.Point(0, 346);
            layoutControlGroupHoleTrack.Name = "layoutControlGroupHoleTrack";
            layoutControlGroupHoleTrack.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroupHoleTrack.Size = new System.Drawing.Size(298, 30);
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = panelControlHoleTrack;
            layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(286, 224);
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlGroupAutoSurfaces
            // 
            resources.ApplyResources(layoutControlGroupAutoSurfaces, "layoutControlGroupAutoSurfaces");
            layoutControlGroupAutoSurfaces.ExpandButtonVisible = true;
            layoutControlGroupAutoSurfaces.Expanded = false;
            layoutControlGroupAutoSurfaces.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1});
            layoutControlGroupAutoSurfaces.Location = new System.Drawing.Point(0, 693);
            layoutControlGroupAutoSurfaces.Name = "layoutControlGroupAutoSurfaces";
            layoutControlGroupAutoSurfaces.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroupAutoSurfaces.Size = new System.Drawing.Size(298, 30);
            layoutControlGroupAutoSurfaces.Showing += new System.EventHandler(this.layoutControlGroupAutoSurfaces_Showing);
            layoutControlGroupAutoSurfaces.Click += new System.EventHandler(this.layoutControlGroupAutoSurfaces_Click);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = panelAutoSurfaces;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(303, 76);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroupIntercepts
            // 
            layoutControlGroupIntercepts.ExpandButtonVisible = true;
            layoutControlGroupIntercepts.Expanded = false;
            layoutControlGroupIntercepts.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlIntercepts});
            layoutControlGroupIntercepts.Location = new System.Drawing.Point(0, 723);
            layoutControlGroupIntercepts.Name = "layoutControlGroupIntercepts";
            layoutControlGroupIntercepts.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroupIntercepts.Size = new System.Drawing.Size(298, 30);
            resources.ApplyResources(layoutControlGroupIntercepts, "layoutControlGroupIntercepts");
            // 
            // layoutControlIntercepts
            // 
            layoutControlIntercepts.Control = panelIntercepts;
            layoutControlIntercepts.Location = new System.Drawing.Point(0, 0);
            layoutControlIntercepts.Name = "layoutControlIntercepts";
            layoutControlIntercepts.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlIntercepts.Size = new System.Drawing.Size(286, 310);
            layoutControlIntercepts.TextSize = new System.Drawing.Size(0, 0);
            layoutControlIntercepts.TextVisible = false;
            // 
            // ucViewCustomData
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "ucViewCustomData";
            Load += new System.EventHandler(ucViewCustomData_Load);
            ((System.ComponentModel.ISupportInitialize)checkHoldID.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkDepth.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAngle.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkDiameter.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInholeNom.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInholeDelayNum.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkSequence.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkSurfaceNominal.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkDippedTrack.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkTemperature.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkExplosivesPerHole.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkExplosivesPerDeck.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkDeckSequence.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkHoleCollar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkGradePoint.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkDesignTrack.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkHoleDeviation.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkProfile.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkBearing.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkElevation.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkCharges.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkHoleLegend.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkTieLegend.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkGrid.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkAxes.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkBurdenMarker.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelHoleLegend).EndInit();
            panelHoleLegend.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkFrontRowAngle.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkHasComments.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkHoleToeRL.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkSubdrill.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkStemming.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkProgramTime.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkMwdIndicator.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkSpecificEnergy.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFragmentationPrediction.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkIkonId.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAsDrilled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkActualCharges.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelAutoSurfaces).EndInit();
            panelAutoSurfaces.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkAutoChargeToe.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoFirstLength.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoDrilled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoGrade.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoDipped.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAutoDesign.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelIntercepts).EndInit();
            panelIntercepts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkDrawCoal.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptX.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptW.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptV.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptU.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptT.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptS.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptR.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptQ.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptP.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptO.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptN.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptM.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptLabels.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkAllIntercepts.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptL.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptK.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptJ.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptI.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptH.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptG.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptF.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptE.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptD.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptC.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptB.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkInterceptA.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControlHoleTrack).EndInit();
            panelControlHoleTrack.ResumeLayout(false);
            panelControlHoleTrack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)checkBestCollar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkBestTrack.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkActualBurdenMarker.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit7.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit5.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit4.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit3.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkActualHoleCollar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelGeneral).EndInit();
            panelGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkFlagsLegend.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkGridLabels.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkHoleStateLegend.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelFlags).EndInit();
            panelFlags.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)XtraTabControlFlags).EndInit();
            XtraTabControlFlags.ResumeLayout(false);
            TSFlagsLoadingState.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateLoaded.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateAbandoned.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateNotDrilled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateStemmed.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateDesigned.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStatePartiallyLoaded.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateMeasured.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleStateDrilled.Properties).EndInit();
            TSFlagsGeneric.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkFlagsGenericAll.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkRedFlag.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkBlueFlag.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkGreenFlag.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkOrangeFlag.Properties).EndInit();
            TSFlagsHoleTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkFlagsHoleTypesAll.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkListHoleTypes).EndInit();
            TSFlagsMaterialTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkFlagsMaterialTypesAll.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkListMaterialTypes).EndInit();
            TSFlagsEbsExceptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkAllIkonExceptions.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkExtraHole.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkBlockedHole.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkExtraDet.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkNotDrilled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkMissingDet.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkNoLog.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkDeletedDet.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)comboBoxFlagTypeSelector.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelFlagsIndicatorSize).EndInit();
            panelFlagsIndicatorSize.ResumeLayout(false);
            panelFlagsIndicatorSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)clickableTrackBarControl1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)clickableTrackBarControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupHoleLegend).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGeneral).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupFlags).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupGeneral).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupHoleTrack).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupAutoSurfaces).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroupIntercepts).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlIntercepts).EndInit();
            ResumeLayout(false);
        }
    }
}
