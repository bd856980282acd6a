using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraWizard;
using Galmevo.EVLibrary;
using QuateLio;
using Calnoza.WinForms;
#if SPBLAST_APP
using Galmevo.SPBlast.Forms;
#endif





namespace Galmevo.SPCommon.Forms
    {
    public partial class ucViewCustomData: 
        DevExpress.XtraEditors.XtraUserControl, 
        IDataView, 
        INotifyObserver, 
        IucTranslationCheck
        {
        
        
        #region Event Handlers
            
        private void AttachHoleVisibilityItems()
            {
            if (_HoleOwner == null)
                {
                return;
                }

            var holeNames =  new List<string>
            {
                checkInterceptA.Text,
                checkInterceptB.Text,
                checkInterceptC.Text,
                checkInterceptD.Text,
                checkInterceptE.Text,
                checkInterceptF.Text,
                checkInterceptG.Text,
                checkInterceptH.Text,
                checkInterceptI.Text,
                checkInterceptJ.Text,
                checkInterceptK.Text,
                checkInterceptL.Text,
                checkInterceptM.Text,
                checkInterceptN.Text,
                checkInterceptO.Text,
                checkInterceptP.Text,
                checkInterceptQ.Text,
                checkInterceptR.Text,
                checkInterceptS.Text,
                checkInterceptT.Text,
                checkInterceptU.Text,
                checkInterceptV.Text,
                checkInterceptW.Text,
                checkInterceptX.Text
            };
            if (_HoleOwner is SPBlast)
                {
                holeNames = Blast.SPDefaultValues.InterceptNames;

                }

            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleLegend, chkHoleLegend );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleStateLegend, chkHoleStateLegend );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.TieLegend, chkTieLegend );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLegend, checkFlagsLegend );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Grid, chkGrid );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.GridLabels, chkGridLabels );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Axes, chkAxes );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleLabels, checkHoldID );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.DippedTrack, checkDippedTrack );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.SurfaceNominal, checkSurfaceNominal );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.ProgramTime, checkProgramTime );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.BestCollar, checkBestCollar );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.BestTrack, checkBestTrack );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InholeNominal, checkInholeNom );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InholeDelayNumbers, checkInholeDelayNum );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Sequence, checkSequence );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.ChargeSequence, checkDeckSequence );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Angle, checkAngle );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleAngleFrontRow, checkFrontRowAngle );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Diameter, checkDiameter );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.StemmingAmt, checkStemming );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Bearing, checkBearing );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Elevation, checkElevation );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Depth, checkDepth );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Temperature, checkTemperature );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.SpecificEnergy, checkSpecificEnergy );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleDesignTrack, checkDesignTrack );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleDrilledTrack, checkAsDrilled );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleCollar, checkHoleCollar );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.ActualHoleCollar, checkActualHoleCollar );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.GradePoint, checkGradePoint );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleDeviation, checkHoleDeviation );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleProfile, checkProfile );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FragmentationPrediction, checkFragmentationPrediction );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.ExplosivesPerHole, checkExplosivesPerHole );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.ExplosivesPerDeck, checkExplosivesPerDeck );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Charges, checkCharges );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.ActualChargeTrack, checkActualCharges );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.BurdenMarker, checkBurdenMarker );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit(SPHoleVisibilityType.ActualBurdenMarker, checkActualBurdenMarker );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.MwdIndicator, checkMwdIndicator );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.Subdrill, checkSubdrill );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HoleToeRL, checkHoleToeRL );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.HasComments, checkHasComments );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagBlue, checkBlueFlag );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagGreen, checkGreenFlag );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagOrange, checkOrangeFlag );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagRed, checkRedFlag );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.IkonDetonatorIds, chkIkonId );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.LogExBlockedHole, chkBlockedHole);
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.LogExExtraDet, chkExtraDet );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.LogExExtraHole, chkExtraHole );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.LogExMissingDet, chkMissingDet );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.LogExNoLog, chkNoLog );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.LogExNotDrilled, chkNotDrilled );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.LogExDeleted, chkDeletedDet );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStateDesigned, checkFlagsHoleStateDesigned );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStateDrilled, checkFlagsHoleStateDrilled );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStateMeasured, checkFlagsHoleStateMeasured );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStatePartiallyLoaded, checkFlagsHoleStatePartiallyLoaded );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStateLoaded, checkFlagsHoleStateLoaded );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStateStemmed, checkFlagsHoleStateStemmed );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStateNotDrilled, checkFlagsHoleStateNotDrilled );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.FlagsLoadingStateAbandoned, checkFlagsHoleStateAbandoned );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptLabels, checkInterceptLabels );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.DrawCoal, checkDrawCoal);
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptA, checkInterceptA, holeNames[0] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptB, checkInterceptB, holeNames[1] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptC, checkInterceptC, holeNames[2]);
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptD, checkInterceptD, holeNames[3] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptE, checkInterceptE, holeNames[4] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptF, checkInterceptF, holeNames[5] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptG, checkInterceptG, holeNames[6]);
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptH, checkInterceptH, holeNames[7] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptI, checkInterceptI, holeNames[8] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptJ, checkInterceptJ, holeNames[9] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptK, checkInterceptK, holeNames[10]);
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptL, checkInterceptL, holeNames[11] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptM, checkInterceptM, holeNames[12] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptN, checkInterceptN, holeNames[13] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptO, checkInterceptO, holeNames[14]);
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptP, checkInterceptP, holeNames[15] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptQ, checkInterceptQ, holeNames[16] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptR, checkInterceptR, holeNames[17] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptS, checkInterceptS, holeNames[18]);
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptT, checkInterceptT, holeNames[19] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptU, checkInterceptU, holeNames[20] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptV, checkInterceptV, holeNames[21] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptW, checkInterceptW, holeNames[22] );
            _HoleOwner.HoleVisibilityMgr.AttachCheckEdit( SPHoleVisibilityType.InterceptX, checkInterceptX, holeNames[23]);
            }

        public void Notification(NotificationMessage anObject)
            {
            if (anObject is NotifyHoleVisibilityChanged)
                {
                if (_HoleOwner != null)
                    _HoleOwner.HoleVisibilityMgr.SetAllCheckItems();
                UpdateEnableState();
                return;
                }

            var message = anObject as NotifyPreferencesUpdated;
            if (message != null)
            {
               
                if (_HoleOwner is SPBlast)
                {
                    var names = Blast.SPDefaultValues.InterceptNames;
                    ((Control)checkInterceptA).Text = names[0];
                    ((Control)checkInterceptB).Text = names[1];
                    ((Control)checkInterceptC).Text = names[2];
                    ((Control)checkInterceptD).Text = names[3];
                    ((Control)checkInterceptE).Text = names[4];
                    ((Control)checkInterceptF).Text = names[5];
                    ((Control)checkInterceptG).Text = names[6];
                    ((Control)checkInterceptH).Text = names[7];
                    ((Control)checkInterceptI).Text = names[8];
                    ((Control)checkInterceptJ).Text = names[9];
                    ((Control)checkInterceptK).Text = names[10];
                    ((Control)checkInterceptL).Text = names[11];
                    ((Control)checkInterceptM).Text = names[12];
                    ((Control)checkInterceptN).Text = names[13];
                    ((Control)checkInterceptO).Text = names[14];
                    ((Control)checkInterceptP).Text = names[15];
                    ((Control)checkInterceptQ).Text = names[16];
                    ((Control)checkInterceptR).Text = names[17];
                    ((Control)checkInterceptS).Text = names[18];
                    ((Control)checkInterceptT).Text = names[19];
                    ((Control)checkInterceptU).Text = names[20];
                    ((Control)checkInterceptV).Text = names[21];
                    ((Control)checkInterceptW).Text = names[22];
                    ((Control)checkInterceptX).Text = names[23];
                    SetUpNames();

                }
            }
            else if (anObject is NotificationCultureChanged)
                {
                var resources = new System.ComponentModel.ComponentResourceManager(GetType());
                resources.ApplyResources(this, "$this");
                LocalizationMgr.RefreshControlResources(resources, this);
                }
            }
            
        private void HideUnwantedOptions()
            {
            if (!SPFeatures.UseHoleStates)
            {
                chkHoleStateLegend.Visible = false;
            }
            if (!SPFeatures.AdvDrilling)
            {
                checkGradePoint.Visible = false;
            }
            if (!SPFeatures.AdvHoleLayout)
            {
                checkHoleDeviation.Visible = false;
                checkProfile.Visible = false;        
                checkTemperature.Visible = false;    
            }

            if (!SPFeatures.AdvLoadingRules)
            {
                checkSpecificEnergy.Visible = false;
            }
            if (!SPFeatures.Allow12Intercepts)
            {
                checkInterceptG.Visible = false;
                checkInterceptH.Visible = false;
                checkInterceptI.Visible = false;
                checkInterceptJ.Visible = false;
                checkInterceptK.Visible = false;
                checkInterceptL.Visible = false;
            }

            if (!SPFeatures.Allow24Intercepts)
            {
                checkInterceptM.Visible = false;
                checkInterceptN.Visible = false;
                checkInterceptO.Visible = false;
                checkInterceptP.Visible = false;
                checkInterceptQ.Visible = false;
                checkInterceptR.Visible = false;
                checkInterceptS.Visible = false;
                checkInterceptT.Visible = false;
                checkInterceptU.Visible = false;
                checkInterceptV.Visible = false;
                checkInterceptW.Visible = false;
                checkInterceptX.Visible = false;
            }

            }
		        #region UI Event Handlers
        
        
        private void UpdateEnableState()
            {
            _Updating = true;
            try
                {
                checkFlagsGenericAll.Checked = checkBlueFlag.Checked && checkGreenFlag.Checked && checkOrangeFlag.Checked && checkRedFlag.Checked;
                checkFlagsGenericAll.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 0;
                checkBlueFlag.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 0;
                checkGreenFlag.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 0;
                checkOrangeFlag.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 0;
                checkRedFlag.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 0;

                SetHoleTypeCheckAll();
                checkFlagsHoleTypesAll.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 1;
                checkListHoleTypes.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 1;
                SetMaterialTypeCheckAll();
                checkFlagsMaterialTypesAll.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 2;
                checkListMaterialTypes.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 2;

                chkAllIkonExceptions.Checked = chkBlockedHole.Checked && chkExtraDet.Checked && chkExtraHole.Checked && chkMissingDet.Checked && chkNoLog.Checked && chkNotDrilled.Checked && chkDeletedDet.Checked;
                chkAllIkonExceptions.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;
                chkBlockedHole.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;
                chkExtraDet.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;
                chkExtraHole.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;
                chkMissingDet.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;
                chkNoLog.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;
                chkNotDrilled.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;
                chkDeletedDet.Enabled = comboBoxFlagTypeSelector.SelectedIndex == 3;

                chkGridLabels.Enabled = chkGrid.Checked;

                checkAllIntercepts.Checked =
                    checkInterceptA.Checked &&
                    checkInterceptB.Checked &&
                    checkInterceptC.Checked &&
                    checkInterceptD.Checked &&
                    checkInterceptE.Checked &&
                    checkInterceptF.Checked &&
                    checkInterceptG.Checked &&
                    checkInterceptH.Checked &&
                    checkInterceptI.Checked &&
                    checkInterceptJ.Checked &&
                    checkInterceptK.Checked &&
                    checkInterceptL.Checked &&
                    checkInterceptM.Checked &&
                    checkInterceptN.Checked &&
                    checkInterceptO.Checked &&
                    checkInterceptP.Checked &&
                    checkInterceptQ.Checked &&
                    checkInterceptR.Checked &&
                    checkInterceptS.Checked &&
                    checkInterceptT.Checked &&
                    checkInterceptU.Checked &&
                    checkInterceptV.Checked &&
                    checkInterceptW.Checked &&
                    checkInterceptX.Checked;
                }
            finally
                {
                _Updating = false;
                }
            }
        private void checkFlagsAll_CheckedChanged(object sender, EventArgs e)
            {
            if (_Updating)
                return;

            checkBlueFlag.Checked = checkFlagsGenericAll.Checked;
            checkGreenFlag.Checked = checkFlagsGenericAll.Checked;
            checkOrangeFlag.Checked = checkFlagsGenericAll.Checked;
            checkRedFlag.Checked = checkFlagsGenericAll.Checked;
            }

        private void chkAllIkonExceptions_CheckedChanged(object sender, EventArgs e)
            {
            if (_Updating)
                return;
            chkBlockedHole.Checked = chkAllIkonExceptions.Checked;
            chkExtraDet.Checked =chkAllIkonExceptions.Checked;
            chkExtraHole.Checked = chkAllIkonExceptions.Checked;
            chkMissingDet.Checked = chkAllIkonExceptions.Checked;
            chkNoLog.Checked = chkAllIkonExceptions.Checked;
            chkNotDrilled.Checked = chkAllIkonExceptions.Checked;
            chkDeletedDet.Checked = chkAllIkonExceptions.Checked;
            }
        private void checkFlagsHoleTypesAll_CheckedChanged(object sender, EventArgs e)
            {
            if (_Updating)
                return;
            if( checkFlagsHoleTypesAll.Checked )
                checkListHoleTypes.CheckAll();
            else
                checkListHoleTypes.UnCheckAll();
            }

        private void checkFlagsMaterialTypesAll_CheckedChanged(object sender, EventArgs e)
            {
            if (_Updating)
                return;

            if (checkFlagsMaterialTypesAll.Checked)
                checkListMaterialTypes.CheckAll();
            else
                checkListMaterialTypes.UnCheckAll();
            }

        private void chkAxes_CheckedChanged(object sender, EventArgs e)
            {
            chkGridLabels.Enabled = chkGrid.Checked;
            if (_EditView != null)
                {
                _EditView.ShowAxes = chkAxes.Checked;
                _EditView.ShowGrid = chkGrid.Checked;
                _EditView.ShowGridLabels = chkGridLabels.Checked;
                }
            }
        #endregion UI Event Handlers
        #endregion Event Handlers

        #region ITranslationView Members

        public int GetNumTranslationViews()
            {
            return 1;
            }

        public void ShowTranslationView(int view)
            {
            }

        #endregion ITranslationView Members
        #region IDataView Members

        public void Update(IInvalidationSet mask)
            {
            mask.IsInvalid(SPInvalidationSet.INVLD_ADDDELETE);
            }

        public void RefreshView()
        {
            if (layoutControlGroupAutoSurfaces.Expanded)
            {
                UpdateFirstLengthControl();
            }
        }
            #endregion IDataView Members

        private void checkAllIntercepts_CheckedChanged(object sender, EventArgs e)
            {
            if (_Updating)
                return;

            checkInterceptA.Checked = checkAllIntercepts.Checked;
            checkInterceptB.Checked = checkAllIntercepts.Checked;
            checkInterceptC.Checked = checkAllIntercepts.Checked;
            checkInterceptD.Checked = checkAllIntercepts.Checked;
            checkInterceptE.Checked = checkAllIntercepts.Checked;
            checkInterceptF.Checked = checkAllIntercepts.Checked;
            checkInterceptG.Checked = checkAllIntercepts.Checked;
            checkInterceptH.Checked = checkAllIntercepts.Checked;
            checkInterceptI.Checked = checkAllIntercepts.Checked;
            checkInterceptJ.Checked = checkAllIntercepts.Checked;
            checkInterceptK.Checked = checkAllIntercepts.Checked;
            checkInterceptL.Checked = checkAllIntercepts.Checked;
            checkInterceptM.Checked = checkAllIntercepts.Checked;
            checkInterceptN.Checked = checkAllIntercepts.Checked;
            checkInterceptO.Checked = checkAllIntercepts.Checked;
            checkInterceptP.Checked = checkAllIntercepts.Checked;
            checkInterceptQ.Checked = checkAllIntercepts.Checked;
            checkInterceptR.Checked = checkAllIntercepts.Checked;
            checkInterceptS.Checked = checkAllIntercepts.Checked;
            checkInterceptT.Checked = checkAllIntercepts.Checked;
            checkInterceptU.Checked = checkAllIntercepts.Checked;
            checkInterceptV.Checked = checkAllIntercepts.Checked;
            checkInterceptW.Checked = checkAllIntercepts.Checked;
            checkInterceptX.Checked = checkAllIntercepts.Checked;
            }

        private void checkBestCollar_CheckedChanged(object sender, EventArgs e)
            {
            if (checkBestCollar.Checked)
                {
                checkActualHoleCollar.Checked = false;
                checkHoleCollar.Checked = false;
                }
            }

        private void checkBestTrack_CheckedChanged(object sender, EventArgs e)
            {
            if (checkBestTrack.Checked)
                {
                checkDippedTrack.Checked = false;
                checkAsDrilled.Checked = false;
                checkDesignTrack.Checked = false;
                }
            }

        private void checkAutoDesign_CheckedChanged(object sender, EventArgs e)
            {
            Blast.SetAutoSurfaceVisibility(SPAutoSurfaceType.Design, checkAutoDesign.Checked);
            }


        private void checkAutoDipped_CheckedChanged(object sender, EventArgs e)
            {
            Blast.SetAutoSurfaceVisibility(SPAutoSurfaceType.Dipped, checkAutoDipped.Checked);
            }

        private void checkAutoGrade_CheckedChanged(object sender, EventArgs e)
            {
            Blast.SetAutoSurfaceVisibility(SPAutoSurfaceType.Grade, checkAutoGrade.Checked);
            }

        private void checkAutoFirstLength_CheckedChanged(object sender, EventArgs e)
        {
            Blast.SetAutoSurfaceVisibility(SPAutoSurfaceType.FirstLength, checkAutoFirstLength.Checked);
        }


        private void checkAutoDrilled_CheckedChanged(object sender, EventArgs e)
            {
            Blast.SetAutoSurfaceVisibility(SPAutoSurfaceType.Drilled, checkAutoDrilled.Checked);
            }

        private void checkAutoChargeToe_CheckedChanged(object sender, EventArgs e)
            {
            Blast.SetAutoSurfaceVisibility(SPAutoSurfaceType.ChargeToe, checkAutoChargeToe.Checked);
            }


        private void layoutControlGroupAutoSurfaces_Showing(object sender, EventArgs e)
        {
            // Hide auto first length control if HasFirstLengths is false
            
            UpdateFirstLengthControl();
        }

        private void UpdateFirstLengthControl()
        {
            SPBaseBlast baseblast = _HoleOwner as SPBaseBlast;
            if (baseblast != null)
            {
                checkAutoFirstLength.Visible = baseblast.HasFirstLengths;
            }
        }

        private void layoutControlGroupAutoSurfaces_Click(object sender, EventArgs e)
        {
            // Hide auto first length control if HasFirstLengths is false
            UpdateFirstLengthControl();
        }

        private void SetIndicatorSize(double size)
            {
            clickableTrackBarControl1.Value = Convert.ToInt32((size - .5) * 2);
            }
        


        }
    }
