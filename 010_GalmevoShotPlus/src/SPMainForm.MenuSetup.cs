/*
 * Sets up the main form's menus, toolbars and status text from the licensed feature flags, the
 * build's test configuration and the current project. HideUnwantedOptions turns each flag into a
 * BarItemVisibility through FromBool and assigns it to menu items. It then syncs the check marks
 * for Cosmos environment, language and display units, and restores the default toolbars. The
 * check-mark helpers unhook their CheckedChanged handlers while they set Checked, so loading the
 * state does not act as a user choice. The other members keep the project dirty flag, the
 * recent-files list, the window caption, the "modified" text and the layer combo in step with
 * _Project.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Text;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using Galmevo.EVLibrary;
using Calnoza.WinForms;
using Calnoza.Utils;
using Cosmos.Authentication;
using Cosmos.Security;
using Fis.Updater;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCosmos;
using QuateLio;
using DevExpress.Utils;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
	public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
	{
		private void HideUnwantedOptions()
		{

			// Alpha (debug) build only; debugging below is also true for Beta (release candidate).
			var deconfiguring = AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Alpha;
			var moreDebugging = AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Beta;
			var debugging = deconfiguring || moreDebugging;
			var premType = VersionIsPrem();
			var premOrPro = VersionIsProOrPrem();
			var allowGalmevoInternal = QuateLio.SPFeatures.AllowGalmevoInternal;
			var asVis = FromBool(QuateLio.SPFeatures.AdvBlastSurvey);
			var ahlVis = FromBool(QuateLio.SPFeatures.AdvHoleLayout);
			var alrVis = FromBool(QuateLio.SPFeatures.AdvLoadingRules);
			var bsVis = FromBool(QuateLio.SPFeatures.BlastSurvey);
			// This depends on whether a debugger is attached at run time, not on the test
			// configuration, so a release build run under a debugger also shows the test-only
			// items below.
			var debugVis = FromBool(Debugger.IsAttached);
			var drVis = FromBool(QuateLio.SPFeatures.DesignReports);
			var ldsVis = FromBool(QuateLio.SPFeatures.LaserSurvey);
			var mgsVis = FromBool(QuateLio.SPFeatures.ReportMgr);
			var premVis = FromBool(QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.ShotplusPrem);			
			var netPremVis = FromBool(debugging && QuateLio.SPFeatures.Variant == QuateLio.SPFeatures.SPVariant.ShotplusPrem);
			var proVis = FromBool(premOrPro);
			var pyroVis = FromBool(!QuateLio.SPFeatures.PyrotechnicsOnly);
			var sbVis = FromBool(QuateLio.SPFeatures.StrataBlasting);
			var bmlVis = FromBool(QuateLio.SPFeatures.UseBML);
			var hzVis = FromBool(QuateLio.SPFeatures.UseHorizons);
			var mwdVis = FromBool(QuateLio.SPFeatures.UseMWD);
			var vibModelVis = FromBool(QuateLio.SPFeatures.VibrationModel);
			var allowGalmevoInternalVis = FromBool(allowGalmevoInternal);
			var allowMonteCarloVis = FromBool(QuateLio.SPFeatures.AllowMonteCarlo);
			var allowAvmVis = FromBool(QuateLio.SPFeatures.AllowAvmOnline);

			//Cross Homes Add-On options
			mnuToolsCrossSection.Visibility = asVis;
			mnuToolsSurfacesBatterTool.Visibility = asVis;
			mnuToolsCrossSection.Visibility = asVis;
			mnuViewSectionView.Visibility = asVis;
			mnuOptimizeTool.Visibility = asVis;
			mnuPackRowsTool.Visibility = asVis;

			//Blast Toolkit = Ahl
			mnuTableView.Visibility = ahlVis;
			mnuBaselineTool.Visibility = ahlVis;
			mnuToolsConvertCirclesToPolygons.Visibility = ahlVis;
			mnuHoleMeasureTool.Visibility = ahlVis;
			mnuFillPolygonWizard.Visibility = ahlVis;
			// The template item is the reverse of the user setting: it is hidden when
			// ShowNewBlastAssistant is true or missing, since the default is true, and shown only
			// when the setting is false.
			mnuFileNewFromTemplate.Visibility = FromBool(!AppUtils.UserData.asBool("General/ShowNewBlastAssistant", true));

			//Optiblast
			mnuFileExportDeckTable.Visibility = mnuFileExportQuantities.Visibility = alrVis;
			mnuToolsHolesClearIntercepts.Visibility = mnuToolsHolesClearAllIntercepts.Visibility = alrVis;
			mnuLoadingTool.Visibility = alrVis;

			//Blast Survey
			mnuLockHolesTool.Visibility = mnuUnlockHoles.Visibility = bsVis;
			mnuToolsSurveyClipPolylineInsidePolygon.Visibility = bsVis;
			mnuToolsSurveyCentreGravityPolygons.Visibility = bsVis;
			mnuToolsRows.Visibility = mnuToolsHolesCreatePointsAtGrade.Visibility = mnuToolsHolesCreatePointsAtGradeWithBoretrak.Visibility = bsVis;
			mnuToolsHolesCreatePointsAtToe.Visibility = mnuToolsSurfaces.Visibility = mnuEditBlastOutcomes.Visibility = bsVis;
			mnuViewBullseye.Visibility = mnuViewHorizontalSlice.Visibility = mnuViewFlyThru.Visibility = mnuViewRowCheckView.Visibility = bsVis;



			// These views appear only in Alpha configurations, whatever features are licensed.
			mnuViewBurdenCheckView.Visibility = FromBool(deconfiguring);
			mnuViewFrontRowVolumeView.Visibility = FromBool(deconfiguring);

			//Blast Survey Pro Only
			mnuGradePegTool.Visibility = mnuProfileTool.Visibility = mnuMarkOutTool.Visibility = bsVis;
			// mnuHoleMeasureTool was given ahlVis above, but this later assignment replaces it
			// with bsVis, so the Blast Survey flag decides its final visibility.
			mnuFrontRowTool.Visibility = mnuVolumeTool.Visibility = mnuHoleMeasureTool.Visibility = mnuSurfaceManager.Visibility = mnuCalculationsExceptions.Visibility = bsVis;
			mnuFileImportObjFile.Visibility = mnuFileImportBlastMetrixObj.Visibility = mnuFileImportLasLidarFiles.Visibility = bsVis;

			//Blast Survery Premium Only
			mnuPrintMgrTool.Visibility = FromBool(false); //CM1-2006 tmp removed from UI, resource & features turned off pending titan headhunting for front-end

			mnuToolsSurveyAssessment.Visibility = bsVis;

			//DesignIQ Plus only
			mnuVolumeOverviewTool.Visibility = proVis;

			//testApp only
			mnuHelpOpenGLConsole.Visibility = debugVis;
			mnuHelpCheckTranslation.Visibility = debugVis;
			mnuTBTestMethod.Visibility = debugVis;
			barButtonItem1.Visibility = debugVis;
			mnuHelpTestException.Visibility = debugVis;

			//CM-1995 Rev-2 Remove Report Designer so that we have more time to flush out more sever bugs
			mnuToolsReportDesigner.Visibility = drVis;

			//Single visibility options
			mnuSurveyPtTool.Visibility = mnuToolsSurveyStations.Visibility = mnuLaserWizard.Visibility = mnuBoreTrackTool.Visibility = mnuToolsHolesCreatePolylineOfBoretrak.Visibility = ldsVis;
			mnuFileImportRhinoData.Visibility = mnuFileImportBulkRhinoData.Visibility = proVis;
			// The three Devi boretrak importers depend only on the Alpha configuration, not on any
			// licensed feature.
			mnuFileImportDeviGyroBoretrakCsvFile.Visibility = FromBool(deconfiguring);
			mnuFileImportDeviShotBoretrakCsvFile.Visibility = FromBool(deconfiguring);
			mnuFileImportDeviShotBoretrakStrFile.Visibility = FromBool(deconfiguring);
			mnuFileImportGeoTif.Visibility = mnuFileImportBoretrakCarlsonDRL.Visibility = proVis;
			//CM-1995 Rev-2
			mnuFileImportIredesPlanFile.Visibility = mnuFileImportIredesQuality.Visibility = mnuFileImportIredesQualityUpdate.Visibility = proVis;
			// pyroVis is the inverse of PyrotechnicsOnly, so a pyrotechnics-only variant hides
			// every EBS tool and finder set here.
			mnuEBSOpeningPtTool.Visibility = mnuEBSRowSetTool.Visibility = mnuEBSSetTool.Visibility = mnuEBSAdvTimingLineTool.Visibility = mnuEBSTimeSetTool.Visibility = mnuEBSVeeSetTool.Visibility = mnuIkonLoggerTool.Visibility = pyroVis;
			mnuCalculationsLoggers.Visibility = mnuCalculationsFieldReport.Visibility = mnuToolsEBS.Visibility = mnuToolsHolesFindHolesByEBSInitID.Visibility = mnuToolsHolesFindHolesUnprogrammedEBSInits.Visibility = mnuToolsHolesFindHolesWirelessDrxID.Visibility = mnuToolsHolesFindHolesWirelessBoosterID.Visibility = pyroVis;
			// This item shows in both Alpha and Beta configurations, unlike the deconfiguring
			// items, which show only in Alpha.
			mnuToolsGeneralOffsetPolyline.Visibility = FromBool(debugging);
			mnuToolsGeneralCurvedReference.Visibility = (proVis);
			mnuEditResourceCostScheme.Visibility = mnuCalculationsProjectCosts.Visibility = debugVis;

			//Extra-Ordinary Calcs
			mnuCalculationsEnvironmental.Visibility = allowMonteCarloVis;
			//CM1-513@Begin
			mnuCalculationsEnvironmentalAirblastPrediction.Visibility = allowMonteCarloVis;
			mnuCalculationsEnvironmentalAirblastMap.Visibility = allowMonteCarloVis;
			mnuCalculationsEnvironmentalVibrationPrediction.Visibility = allowMonteCarloVis;
			mnuCalculationsEnvironmentalVibrationMap.Visibility = allowMonteCarloVis;
			mnuCalculationsMSWVibration.Visibility = allowMonteCarloVis;
			mnuCalculationsMSWVibrationModel.Visibility = allowMonteCarloVis;
			mnuCalculationsMSWAutoVibrationModel.Visibility = allowMonteCarloVis;
			mnuCalculationsMSWScaleLawCalculator.Visibility = allowMonteCarloVis;
			//CM1-513@End

			//CM-1995 Rev-2
			mnuCalculationsFragmentationMap.Visibility = mnuFlyrockCalculatorTool.Visibility = mnuFileExportLoadSheet.Visibility = proVis;

			//Calculations
			mnuCalculationsBlis.Visibility = FromBool(premOrPro);

			//Importers
			mnuFileImportXolFile.Visibility = proVis;

			mnuFilePrintReports.Visibility = mgsVis;

			//Cm1-680 Make visible.
			//Copy times between surfaces
			mnuToolsTiesCopyTimesBetweenHorizons.Visibility = sbVis;

			//SPDesign-1344 Horizon selection combo and No Strata Mode
			barHorizonSelect.Visibility = sbVis;
			barNoStrataMode.Visibility = sbVis;

			mnuFileImportIntercepts.Visibility = hzVis;

			mnuFileImportLasFiles.Visibility = mnuFileImportIredesMwd.Visibility = mnuFileImportMwdSingleFile.Visibility = mnuToolsHolesGammaProfileLogging.Visibility = mnuToolsHolesClearProfileLogging.Visibility = mwdVis;

			//Cosmos
			mnuCosmosExportDrillPlan.Visibility = mnuCosmosImportDrillPlan.Visibility = proVis;

			//BlastIQ
			mnuBlastiqMoveHoles.Visibility = FromBool(premOrPro);
			mnuBlastIqBlastReport.Visibility = mnuBlastIQSetSiteAndResources.Visibility = mnuBlastIQExportHoleHistories.Visibility = mnuBlastIQExportDeckHistories.Visibility = mnuBlastIQBlastProperties.Visibility = proVis;
			mnuBlastIQEditActualLoading.Visibility = mnuBlastIQPlanNotes.Visibility = proVis;
			// The Helix site and file items follow debugVis, so they appear only when a debugger
			// is attached.
			mnuBlastIQSelectHelixSite.Visibility = mnuBlastIQDownloadHelixFile.Visibility = mnuBlastIQUploadHelixFile.Visibility = debugVis;

			//Avm Online
			mnuBlastIQAvm.Visibility = FromBool(premOrPro && QuateLio.SPFeatures.AllowAvmOnline);
			mnuBlastIQAvmSelectDomain.Visibility = mnuBlastIQAvmSubmitJob.Visibility = FromBool(premOrPro && QuateLio.SPFeatures.AllowAvmOnline);
			mnuBlastIQAvmJobQueue.Visibility = FromBool(premOrPro && QuateLio.SPFeatures.AllowAvmOnline);

			//Visibility bought by PremOrPro && At-least one item
			mnuMonitorPtTool.Visibility = mnuFileExportFiringDataCosines.Visibility = mnuFileExportFiringExtendedCosines.Visibility = mnuConvertPtsMonitorPts.Visibility = vibModelVis;
			// This overrides the allowMonteCarloVis value set earlier, and it has to run after all
			// the child items have been set. The parent shows only when premOrPro is true and at
			// least one linked child is not Never. For example, if AllowMonteCarlo is false, every
			// child set above is hidden, so the parent is hidden too.
			mnuCalculationsEnvironmental.Visibility =
			FromBool(premOrPro && mnuCalculationsEnvironmental.ItemLinks.Any(i => i.Item != null && i.Item.Visibility != BarItemVisibility.Never));

			//Check for updates...
			mnuHelpCheckForUpdates.Visibility = FromBool(UpdateHelper.IsUpdaterPresent(null));

			//Dashboard
			mnuCalculationsDashboard.Visibility = FromBool(deconfiguring);

			//Disable icon style
			mnuToolbarIconStyle.Visibility = FromBool(false); //This makes lookup column goofy.

			//Cosmos Environments
			mnuCheckCosmosLocalEnvironment.Visibility = mnuCheckCosmosDevelopmentEnvironment.Visibility = FromBool(deconfiguring);
			// The environment submenu needs a debugging configuration and at least one child that
			// is not Never. Only in that case are its check marks synced to the current Cosmos
			// configuration.
			if (debugging && mnuCosmosEnvironment.ItemLinks.Any(i => i.Item != null && i.Item.Visibility != BarItemVisibility.Never))
			{
				mnuCosmosEnvironment.Visibility = BarItemVisibility.Always;
				UpdateSelectedCosmosEnvironment();
			}
			else
				mnuCosmosEnvironment.Visibility = BarItemVisibility.Never;

			mnuHelpTestIkonTiming.Visibility = FromBool(deconfiguring); // CM1-1712

			mnuHelpSelectVisualStyle.Visibility = FromBool(deconfiguring); // CM1-1712

			//[SPDesign-571]: Set language controls UI (Done also from the Menu behavior form Designer). 
			UpdateSelectedLanguage();

			//[SPDesign-2240]
			UpdateSelectedDisplayUnits();

			//Hide EBS ToolBar for Pyro Only
			if (QuateLio.SPFeatures.PyrotechnicsOnly)
			{
				// Besides setting Visible here, the EBS bar is passed to SetBarVisibility below
				// with the inverse of PyrotechnicsOnly.
				barEBSTools.Visible = false;
			}

			//[SPDesign-979]
			//Restore Visibility for always on bars
			_UserSetBarVisibility = false;
			SetBarVisibility(barDrawingTools, true);
			SetBarVisibility(barViewTools, true);
			SetBarVisibility(barSurveyTools, true);
			SetBarVisibility(barBlastDesignTools, true);
			SetBarVisibility(barLoadingTools, true);
			SetBarVisibility(barEBSTools, !QuateLio.SPFeatures.PyrotechnicsOnly);
			SetBarVisibility(barBlastManagement, true);
			SetBarVisibility(barBlastIqTools, true);
			_UserSetBarVisibility = true;

			//Bar Hidden hickup for variant AB -- 20160315
			barSurveyTools.OptionsBar.Hidden = !QuateLio.SPFeatures.AdvBlastSurvey;
			barBlastManagement.OptionsBar.Hidden = !QuateLio.SPFeatures.UseBML;
			barBlastIqTools.OptionsBar.Hidden = !premOrPro;

			//SPDesign-897: Make mnuRestore Layout visible
			mnuHelpRestoreLayout.Visibility = BarItemVisibility.Always;
			// The item is added only when the Help menu does not already contain it, so calling
			// this method again does not add a second link.
			if (!mnuHelp.ContainsItem(mnuHelpRestoreLayout)) mnuHelp.AddItem(mnuHelpRestoreLayout);
		}

		#region Cosmos environments
		/// <summary>
		/// Checks the menu item that matches CosmosConfiguration.Environment, with the shared
		/// handler detached so the change does not register as a user selection.
		/// </summary>
		private void UpdateSelectedCosmosEnvironment()
		{
			//This suppresses the events so that SelectedValueChange does not fire.
			mnuCheckCosmosDevelopmentEnvironment.CheckedChanged -= this.mnuCosmosEnvironment_CheckedChanged;
			mnuCheckCosmosLocalEnvironment.CheckedChanged -= this.mnuCosmosEnvironment_CheckedChanged;
			mnuCheckCosmosTestEnvironment.CheckedChanged -= this.mnuCosmosEnvironment_CheckedChanged;
			mnuCheckCosmosProductionEnvironment.CheckedChanged -= this.mnuCosmosEnvironment_CheckedChanged;

			switch (CosmosConfiguration.Environment)
			{
				// Development and any other value, including Local, fall to the default branch, so
				// the Local item is never checked here.
				default:
					mnuCheckCosmosDevelopmentEnvironment.Checked = true;
					break;
				case CosmosEnvironment.Test:
					mnuCheckCosmosTestEnvironment.Checked = true;
					break;
				case CosmosEnvironment.Production:
					mnuCheckCosmosProductionEnvironment.Checked = true;
					break;
			}

			//This resumes the events.
			mnuCheckCosmosDevelopmentEnvironment.CheckedChanged += this.mnuCosmosEnvironment_CheckedChanged;
			mnuCheckCosmosLocalEnvironment.CheckedChanged += this.mnuCosmosEnvironment_CheckedChanged;
			mnuCheckCosmosTestEnvironment.CheckedChanged += this.mnuCosmosEnvironment_CheckedChanged;
			mnuCheckCosmosProductionEnvironment.CheckedChanged += this.mnuCosmosEnvironment_CheckedChanged;
		}
		#endregion

		#region Language & culture
		/// <summary>
		/// [SPDesign-571] Determine what culture / language combo item is actually selected
		/// so that the combobox can be set to show the currently selected language
		/// and so that the ToolTips can be set to individually know which language they represent
		/// to get around the bug in the DevExpress API that doesn't support ToolTips on combobox items
		/// </summary>
		private void UpdateSelectedLanguage()
		{
			// Every link in mnuLanguage is expected to hold a BarCheckItem; any other item type
			// becomes null through the "as" cast.
			var items = mnuLanguage.ItemLinks.Select(x => x.Item as BarCheckItem).ToList();
			foreach (var item in items)
			{
				item.CheckedChanged -= this.mnuLanguage_CheckedChanged;
				// Each item's Tag holds a culture name, and the match ignores case. For example, a
				// Tag of "en-us" matches a current culture of "en-US". If each Tag is unique, at
				// most one item ends up checked.
				item.Checked = String.Equals(item.Tag as string, LocalizationMgr.CurrentCultureName, StringComparison.OrdinalIgnoreCase);
				item.CheckedChanged += this.mnuLanguage_CheckedChanged;
			}
		}
		#endregion

		/// <summary>
		/// Sets the unit check marks from UnitsMgr, with the handlers detached so these assignments
		/// do not trigger a units change.
		/// </summary>
		private void UpdateSelectedDisplayUnits()
		{
			mnuDisplayUnitsMetric.CheckedChanged -= this.mnuDisplayUnits_CheckedChanged;
			mnuDisplayUnitsImperial.CheckedChanged -= this.mnuDisplayUnits_CheckedChanged;
			mnuDisplayUnitsImperialFeetAndInches.CheckedChanged -= this.mnuDisplayUnitsImperialFeetAndInches_CheckedChanged;

			mnuDisplayUnitsMetric.Checked = UnitsMgr.IsMetric;
			// The Imperial item is checked, and the feet-and-inches option enabled, only when
			// UnitsMgr is not metric. Under metric, feet-and-inches is disabled but keeps its
			// stored checked state.
			mnuDisplayUnitsImperial.Checked = mnuDisplayUnitsImperialFeetAndInches.Enabled = !UnitsMgr.IsMetric;
			mnuDisplayUnitsImperialFeetAndInches.Checked = UnitsMgr.ImperialFeetAndInches;

			mnuDisplayUnitsMetric.CheckedChanged += this.mnuDisplayUnits_CheckedChanged;
			mnuDisplayUnitsImperial.CheckedChanged += this.mnuDisplayUnits_CheckedChanged;
			mnuDisplayUnitsImperialFeetAndInches.CheckedChanged += this.mnuDisplayUnitsImperialFeetAndInches_CheckedChanged;
		}

		/// <summary>
		/// Marks the project as dirty & displays "modified" on status bar.
		/// </summary>
		public void ProjectDataChanged()
		{
			// _Project must not be null here. The status-bar text is refreshed straight away from
			// the new dirty flag.
			_Project.IsDirty = true;
			SetModified();
		}

		/// <summary>
		/// Marks the project as dirty & displays "modified" on status bar.
		/// </summary>
		public void ProjectDataChanged(bool isDirty)
		{
			// Passing false clears the dirty flag, and SetModified then blanks the "modified"
			// text.
			_Project.IsDirty = isDirty;
			SetModified();
		}

		private bool FinishAllEdits()
		{
			// With no tool manager there are no pending edits, so the result is true; otherwise
			// the tool manager's own result is returned.
			return (_ToolManager == null || _ToolManager.FinishAllEdits());
		}

		private void AddToMostRecentFiles(string name)
		{
			// Uses the File menu's recent-files list as the target.
			AddToMostRecentFiles(name, mnuFileRecentFiles);
		}

		/// <summary>
		/// _MRUFiles holds full paths and list.Strings holds their shortened captions at the same
		/// indexes. Every removal and insert below is applied to both lists so the indexes stay
		/// matched.
		/// </summary>
		private void AddToMostRecentFiles(string name, BarListItem list)
		{
			//
			// Remove duplicates first
			//
			for (int i = 0; i < _MRUFiles.Count; ++i)
			{
				// The match is an exact, case-sensitive string comparison of full paths.
				if (_MRUFiles[i] == name)
				{
					_MRUFiles.RemoveAt(i);
					list.Strings.RemoveAt(i);
				}
			}

			//
			// Ensure we'll be within the limit
			//
			if (list.Strings.Count >= MAX_RECENT_FILES)
			{
				// The oldest entry is dropped before the insert, so the count never goes above
				// MAX_RECENT_FILES. For example, with a limit of 10 and 10 entries, the last one
				// is removed and the new one goes in at index 0, which leaves 10.
				list.Strings.RemoveAt(list.Strings.Count - 1);
				_MRUFiles.RemoveAt(_MRUFiles.Count - 1);
			}

			//
			// Add item
			//
			list.Strings.Insert(0, CalnozaUtils.LimitFilePathToNChars(name, 50));
			_MRUFiles.Insert(0, name);
		}

		/// <summary>
		/// Builds the window title in this order: the app name, the development environment name if
		/// there is one, then " - " with the file name and its last-write time, and finally a
		/// read-only marker.
		/// </summary>
		private void SetFormCaption()
		{
			var s = new StringBuilder();

			s.Append(QuateLio.SPFeatures.AppDisplayName);

			var developmentEnvironmentName = CommonUtils.GetDevelopmentEnvironmentName();
			if (!string.IsNullOrEmpty(developmentEnvironmentName))
			{
				s.Append(" ");
				s.Append(developmentEnvironmentName);
			}

			if (_FileName != string.Empty)
			{
				s.Append(" - ");
				s.Append(_FileName);
				// The timestamp is added only when the file exists on disk, so a named project
				// that has not been saved yet shows the name without a time.
				if (File.Exists(_FileName))
				{
					s.Append(" ");
					s.Append(File.GetLastWriteTime(_FileName).ToString("yyyy-MMM-dd HH:mm"));
				}
			}

			// When _Project is null, the null-conditional gives null, and "?? false" turns that
			// into no read-only marker.
			if (_Project?.DataFileMgr.ReadOnly ?? false)
			{
				s.Append(" (");
				s.Append(StrResources.stReadonly);
				s.Append(")");
			}

			Text = s.ToString();
		}

		private void SetModified()
		{
			// The text is blank when there is no project or when the project is clean, and shows
			// the modified string only when it is dirty.
			if (_Project == null || !_Project.IsDirty)
			{
				barStaticItemModified.Caption = "";
			}
			else
			{
				barStaticItemModified.Caption = StrResources.stModified;
			}
		}

		/// <summary>
		/// Rebuilds the layer combo from the project's visible, selectable layers and selects the
		/// default layer.
		/// </summary>
		private void PopulateLayerCombo()
		{
			// We need to do this in order to prevent the infinite loop which occurs on this form's SetVisibleLayer event handler
			_PopulatingLayers = true;

			// BeginUpdate and EndUpdate group the Clear and AddRange, so the editor handles the
			// new item list once rather than once per change.
			repositoryItemComboLayers.BeginUpdate();
			repositoryItemComboLayers.Items.Clear();

			// With no project, the combo is left empty.
			if (_Project != null)
			{
				// Hidden layers are left out, and each layer is wrapped in a ListItemHelper that
				// shows its name and carries the layer itself.
				repositoryItemComboLayers.Items.AddRange(_Project.LayerManager.SelectableLayers().Where(x => x.Visible).Cast<BaseLayer>().Select(l => new ListItemHelper<ILayer>(l.Name, l)).ToArray());
				barLayerCombo.EditValue = ListItemHelper<ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _Project.LayerManager.DefaultLayer);
				// The default layer may not be in the list, for example when it is hidden. In that
				// case the layer with ID 1 is selected instead and becomes the project's default,
				// even if the lookup for it also found no entry.
				if (barLayerCombo.EditValue == null)
				{
					//Fall back to the blast layer in case we don't have a layer combo value
					var blastLayer = _Project.LayerManager.LayerByID(1);
					barLayerCombo.EditValue = ListItemHelper<ILayer>.FindHelperInList(repositoryItemComboLayers.Items, blastLayer);
					//Update the default layer to reflect the selected layer
					_Project.LayerManager.DefaultLayer = blastLayer;
				}
			}
			repositoryItemComboLayers.EndUpdate();

			// The flag is cleared only after EndUpdate, so the rebuild and the selection above
			// happen while it is still true.
			_PopulatingLayers = false;
		}
	}
}
