/*
 * Loads a blast project's outcome record and header fields into the dialog's editors, and writes
 * them back on save. Stored measurements go through UnitsMgr.Convert on the way in and
 * UnitsMgr.ConvertExternal on the way out, so the editors always hold display units. The vibration
 * and resource grids are bound to deep-cloned working lists, `_Vibrations` and `_Resources`, which
 * the row buttons and populate buttons change; the model only receives them when Save clones them
 * back. UpdateView must run before the grid buttons are used, because it creates those working
 * lists. The two fragmentation limit handlers keep the "greater than" limit at or above the "less
 * than" limit and refresh the label that shows it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.WinForms;
using C5;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;
using Calnoza.Utils;

namespace Galmevo.SPCommon.Forms
{
	public partial class frmBlastOutcomesDlg : XtraForm, IFormTranslationCheck
	{
		private void UpdateView()
		{
			// Local alias for the project's outcome record; every field is read from it and turned
			// into display units for the controls.
			SPBlastOutcomes _BlastOutcomes = _Project.BlastOutcomes;
			spinEditCloudCover.Value = Convert.ToDecimal( _BlastOutcomes.CloudCover );
			spinEditWind.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.WindSpeed, UnitType.Length));
			textEditDirection.Text = _BlastOutcomes.Direction;
			// FumeExtent is held as a character code, and subtracting 65 maps 'A' to index 0; for
			// example 'C' (67) selects index 2. Save adds 65 back.
			comboBoxFumeExtent.SelectedIndex = _BlastOutcomes.FumeExtent - 65;
			comboBoxFumeLevel.SelectedIndex = _BlastOutcomes.FumeLevel;
			spinEditThrow.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.Throw, UnitType.Length));
			spinEditHeight.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.RockPileHeight, UnitType.Length));
			spinEditWidth.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.PowerTroughWidth, UnitType.Length));
			spinEditDepth.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.PowerTroughHeight, UnitType.Length));
			textEditProfileComment.Text = _BlastOutcomes.ProfileComment;

			spinEditFragmentationlt1.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.MaxDimLT, UnitType.Length));
			spinEditFragmentation1to2.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.MaxDimBetween, UnitType.Length));
			spinEditFragmentationgt2.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.MaxDimGT, UnitType.Length));
			textEditFragmentationCustomerComment.Text = _BlastOutcomes.CustomerComment;
			textEditFragmentationGalmevoComment.Text = _BlastOutcomes.IntComment;
			spinEditFragmentationMaxDimGT.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.MaxDimGTConstraint, UnitType.Length));
			spinEditFragmentationMaxDimLT.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.MaxDimLTConstraint, UnitType.Length));
			// The label is built from the stored constraint converted to display units;
			// UpdateMaxDimGreaterThan later rebuilds the same text from the spin edit, which
			// already holds display units.
			labelMaxDimGreaterThan.Text = string.Format(Properties.StrResources.stBlastOutcomesFragmentationGreaterThan, UnitsMgr.Convert(_BlastOutcomes.MaxDimGTConstraint, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));

			spinEditSide.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.SideBreak, UnitType.Length));
			spinEditBack.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.BackBreak, UnitType.Length));
			textEditOverbreakComment.Text = _BlastOutcomes.OverBreakComment;

			// Each KPI value is converted to an int for its track bar; Save stores the track bar
			// position straight back.
			trackBarKPIThrow.Value = Convert.ToInt32(_BlastOutcomes.KPIThrow);
			trackBarKPIFragmentation.Value = Convert.ToInt32(_BlastOutcomes.KPIFragmentation);
			trackBarKPIDigability.Value = Convert.ToInt32(_BlastOutcomes.KPIDigability);
			trackBarKPIEnvironmentals.Value = Convert.ToInt32(_BlastOutcomes.KPIEnviromentals);
			trackBarKPIFiringSchedule.Value = Convert.ToInt32(_BlastOutcomes.KPIScheduleFiring);
			textEditKPIThrowComment.Text = _BlastOutcomes.KPIThrowComment;
			textEditKPIFragmentationComment.Text = _BlastOutcomes.KPIFragmentationComment;
			textEditKPIDigabilityComment.Text = _BlastOutcomes.KPIDigabilityComment;
			textEditKPIEnvironmentalsComment.Text = _BlastOutcomes.KPIEnviromentalsComment;
			textEditKPIFiringScheduleComment.Text = _BlastOutcomes.KPIScheduleFiringComment;

			// A stored class of 0 means none and clears the combo; otherwise the combo is offset
			// by 3, so class 3 is index 0 and class 5 is index 2. Save applies the reverse
			// mapping.
			if (_Project.BlastOutcomes.BlastClass == 0)
				comboBlastClass.SelectedIndex = -1;
			else
				comboBlastClass.SelectedIndex = _Project.BlastOutcomes.BlastClass - 3;


			textEditOrderNo.Text = _Project.BlastHeader.OrderNo;
			textEditShotFirer.Text = _Project.BlastHeader.ShotFirer;
			editBoretracker.Text = _Project.BlastHeader.Boretracker;
			editSurveyor.Text = _Project.BlastHeader.Surveyer;
			editEngineer.Text = _Project.BlastHeader.Engineer;
			textEditShotFirer.Text = _Project.BlastHeader.ShotFirer;
			textEditBlastType.Text = _Project.BlastHeader.BlastType;
			textEditRockType.Text = _Project.BlastHeader.RockType;
			textDescriptor1.Text = _Project.BlastHeader.Descriptor1;
			textDescriptor2.Text = _Project.BlastHeader.Descriptor2;

			// Each nullable header time either sets the date editor or clears its EditValue, and
			// Save turns a cleared editor back into null.
			if (_Project.BlastHeader.FiringTime != null)
				dateEditBlastDate.DateTime = _Project.BlastHeader.FiringTime.Value;
			else
				dateEditBlastDate.EditValue = null;

			if (_Project.BlastHeader.SurveyTime != null)
				dateSurvey.DateTime = _Project.BlastHeader.SurveyTime.Value;
			else
				dateSurvey.EditValue = null;

			if (_Project.BlastHeader.BoretrackTime != null)
				dateBoretrack.DateTime = _Project.BlastHeader.BoretrackTime.Value;
			else
				dateBoretrack.EditValue = null;

			if (_Project.BlastHeader.StartLoadingTime != null)
				dateEditStartLoading.DateTime = _Project.BlastHeader.StartLoadingTime.Value;
			else
				dateEditStartLoading.EditValue = null;

			if (_Project.BlastHeader.FinishLoadingTime != null)
				dateEditFinishLoading.DateTime = _Project.BlastHeader.FinishLoadingTime.Value;
			else
				dateEditFinishLoading.EditValue = null;


			// Project design vs actual 
			spinEditBlastholes.Value = _BlastOutcomes.NoBlastholes;
			// Diameter uses its own unit type, distinct from the Length type used for the other
			// hole dimensions, so the two can show different units.
			spinEditBlastholeDiameter.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.Diameter, UnitType.Diameter));
			spinEditBlastholeHeight.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.BenchHeight, UnitType.Length));
			spinEditBurden.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.Burden, UnitType.Length));
			spinEditSpacing.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.Spacing, UnitType.Length));
			spinEditStemming.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.Stemming, UnitType.Length));
			spinEditSubdrill.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.Subdrill, UnitType.Length));
			// MIC, powder factor, volume and angle each use their own unit type, and Save must
			// pair each field with the same type to round-trip the value.
			spinEditMIC.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.MIC, UnitType.DeckWeight));
			spinEditPowderFactor.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.PowderFactor, UnitType.PF));
			spinEditBlastVolume.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.BlastVolume, UnitType.Volume));
			spinEditDrillMetres.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.DrillMetres, UnitType.Length));
			spinEditHoleAngle.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.HoleAngle, UnitType.Angle));

			// The "Act" fields repeat the design block field for field with the same unit types,
			// giving a design column and an actual column.
			spinEditBlastholesAct.Value = _BlastOutcomes.NoBlastholesAct;
			spinEditBlastholeDiameterAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.DiameterAct, UnitType.Diameter));
			spinEditBlastholeHeightAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.BenchHeightAct, UnitType.Length));
			spinEditBurdenAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.BurdenAct, UnitType.Length));
			spinEditSpacingAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.SpacingAct, UnitType.Length));
			spinEditStemmingAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.StemmingAct, UnitType.Length));
			spinEditSubdrillAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.SubdrillAct, UnitType.Length));
			spinEditMICAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.MICAct, UnitType.DeckWeight));
			spinEditPowderFactorAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.PowderFactorAct, UnitType.PF));
			spinEditBlastVolumeAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.BlastVolumeAct, UnitType.Volume));
			spinEditDrillMetresAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.DrillMetresAct, UnitType.Length));
			spinEditHoleAngleAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_BlastOutcomes.HoleAngleAct, UnitType.Angle));

			// The grid is bound to a deep copy, so adding, deleting or editing rows changes only
			// this working list until Save clones it back into the model.
			_Vibrations = CalnozaUtils.DeepCloneList<VibrationRecord>(_BlastOutcomes.EnvironmentReadings);
			gridControlVibration.DataSource = _Vibrations;

			// Same working-copy arrangement as the vibration grid, for resource usage rows.
			_Resources = CalnozaUtils.DeepCloneList<ResourceUsage>(_BlastOutcomes.Resources);
			gridControlResources.DataSource = _Resources;

			checkProductReconcile.Checked = _BlastOutcomes.ProductNotReconcile;
			textEditReconcileReason.Text = _BlastOutcomes.ProductNotReconcileReason;
			memoEditEvaluationComment.Text = _BlastOutcomes.EvaluationComment;
			memoEditCustomerComment.Text = _BlastOutcomes.CustomerEvaluationComment;
		}




		/// <summary>
		/// Copies every editor back into the project, converting display units to stored units with
		/// ConvertExternal; it returns true on every path, so callers that test the result always
		/// see success.
		/// </summary>
		private  bool Save()
		{
			SPBlastOutcomes _BlastOutcomes = _Project.BlastOutcomes;

			_BlastOutcomes.CloudCover = Convert.ToDouble(spinEditCloudCover.Value);
			_BlastOutcomes.WindSpeed = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditWind.Value), UnitType.Length);
			_BlastOutcomes.Direction = textEditDirection.Text;
			// Reverses the -65 offset used on load; index 0 stores 'A'. With no selection (index
			// -1) the stored code is 64.
			_BlastOutcomes.FumeExtent = (char)(comboBoxFumeExtent.SelectedIndex + 65);
			// FumeLevel is the combo index itself, so -1 is stored when nothing is selected.
			_BlastOutcomes.FumeLevel = comboBoxFumeLevel.SelectedIndex;
			_BlastOutcomes.Throw = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditThrow.Value), UnitType.Length);
			_BlastOutcomes.RockPileHeight = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditHeight.Value), UnitType.Length);
			_BlastOutcomes.PowerTroughWidth = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditWidth.Value), UnitType.Length);
			_BlastOutcomes.PowerTroughHeight = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditDepth.Value), UnitType.Length);
			_BlastOutcomes.ProfileComment = textEditProfileComment.Text;

			_BlastOutcomes.MaxDimLT = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditFragmentationlt1.Value), UnitType.Length);
			_BlastOutcomes.MaxDimBetween = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditFragmentation1to2.Value), UnitType.Length);
			_BlastOutcomes.MaxDimGT = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditFragmentationgt2.Value), UnitType.Length);
			_BlastOutcomes.CustomerComment = textEditFragmentationCustomerComment.Text;
			_BlastOutcomes.IntComment = textEditFragmentationGalmevoComment.Text;
			_BlastOutcomes.MaxDimGTConstraint = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditFragmentationMaxDimGT.Value), UnitType.Length);
			_BlastOutcomes.MaxDimLTConstraint = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditFragmentationMaxDimLT.Value), UnitType.Length);

			_BlastOutcomes.SideBreak = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditSide.Value), UnitType.Length);
			_BlastOutcomes.BackBreak = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBack.Value), UnitType.Length);
			_BlastOutcomes.OverBreakComment = textEditOverbreakComment.Text;

			// Track bar positions are ints and are stored directly as the KPI values.
			_BlastOutcomes.KPIThrow = trackBarKPIThrow.Value;
			_BlastOutcomes.KPIFragmentation = trackBarKPIFragmentation.Value;
			_BlastOutcomes.KPIDigability = trackBarKPIDigability.Value;
			_BlastOutcomes.KPIEnviromentals = trackBarKPIEnvironmentals.Value;
			_BlastOutcomes.KPIScheduleFiring = trackBarKPIFiringSchedule.Value;
			_BlastOutcomes.KPIThrowComment = textEditKPIThrowComment.Text;
			_BlastOutcomes.KPIFragmentationComment = textEditKPIFragmentationComment.Text;
			_BlastOutcomes.KPIDigabilityComment = textEditKPIDigabilityComment.Text;
			_BlastOutcomes.KPIEnviromentalsComment = textEditKPIEnvironmentalsComment.Text;
			_BlastOutcomes.KPIScheduleFiringComment = textEditKPIFiringScheduleComment.Text;

			// Index -1 (no selection) stores 0; any other index adds 3, so index 2 stores class 5,
			// matching the mapping in UpdateView.
			if (comboBlastClass.SelectedIndex == -1)
				_Project.BlastOutcomes.BlastClass = 0;
			else
				_Project.BlastOutcomes.BlastClass = comboBlastClass.SelectedIndex + 3;


			_Project.BlastHeader.OrderNo = textEditOrderNo.Text;
			_Project.BlastHeader.ShotFirer = textEditShotFirer.Text;
			_Project.BlastHeader.Surveyer = editSurveyor.Text;
			_Project.BlastHeader.Boretracker = editBoretracker.Text;
			_Project.BlastHeader.Engineer = editEngineer.Text;
			_Project.BlastHeader.BlastType = textEditBlastType.Text;
			_Project.BlastHeader.RockType = textEditRockType.Text;
			_Project.BlastHeader.Descriptor1 = textDescriptor1.Text;
			_Project.BlastHeader.Descriptor2 = textDescriptor2.Text;
			// A cleared date editor has a null EditValue, and that becomes a null time instead of
			// the editor's DateTime value.
			if (dateEditBlastDate.EditValue != null)
				_Project.BlastHeader.FiringTime = dateEditBlastDate.DateTime;
			else
				_Project.BlastHeader.FiringTime = null;

			if( dateBoretrack.EditValue != null )
				_Project.BlastHeader.BoretrackTime = dateBoretrack.DateTime;
			else
				_Project.BlastHeader.BoretrackTime = null;

			if( dateSurvey.EditValue != null )
				_Project.BlastHeader.SurveyTime = dateSurvey.DateTime;
			else
				_Project.BlastHeader.SurveyTime = null;

			if (dateEditStartLoading.EditValue != null)
				_Project.BlastHeader.StartLoadingTime = dateEditStartLoading.DateTime;
			else
				_Project.BlastHeader.StartLoadingTime = null;

			if (dateEditFinishLoading.EditValue != null)
				_Project.BlastHeader.FinishLoadingTime = dateEditFinishLoading.DateTime;
			else
				_Project.BlastHeader.FinishLoadingTime = null;


			// Project design vs actual 
			_BlastOutcomes.NoBlastholes = Convert.ToInt32(spinEditBlastholes.Value);
			_BlastOutcomes.Diameter = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBlastholeDiameter.Value), UnitType.Diameter);
			_BlastOutcomes.BenchHeight = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBlastholeHeight.Value), UnitType.Length);
			_BlastOutcomes.Burden = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBurden.Value), UnitType.Length);
			_BlastOutcomes.Spacing = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditSpacing.Value), UnitType.Length);
			_BlastOutcomes.Stemming = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditStemming.Value), UnitType.Length);
			_BlastOutcomes.Subdrill = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditSubdrill.Value), UnitType.Length);
			_BlastOutcomes.MIC = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditMIC.Value), UnitType.DeckWeight);
			_BlastOutcomes.PowderFactor = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditPowderFactor.Value), UnitType.PF);
			_BlastOutcomes.BlastVolume = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBlastVolume.Value), UnitType.Volume);
			_BlastOutcomes.DrillMetres = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditDrillMetres.Value), UnitType.Length);
			_BlastOutcomes.HoleAngle = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditHoleAngle.Value), UnitType.Angle);

			_BlastOutcomes.NoBlastholesAct = Convert.ToInt32(spinEditBlastholesAct.Value);
			_BlastOutcomes.DiameterAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBlastholeDiameterAct.Value), UnitType.Diameter);
			_BlastOutcomes.BenchHeightAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBlastholeHeightAct.Value), UnitType.Length);
			_BlastOutcomes.BurdenAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBurdenAct.Value), UnitType.Length);
			_BlastOutcomes.SpacingAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditSpacingAct.Value), UnitType.Length);
			_BlastOutcomes.StemmingAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditStemmingAct.Value), UnitType.Length);
			_BlastOutcomes.SubdrillAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditSubdrillAct.Value), UnitType.Length);
			_BlastOutcomes.MICAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditMICAct.Value), UnitType.DeckWeight);
			_BlastOutcomes.PowderFactorAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditPowderFactorAct.Value), UnitType.PF);
			_BlastOutcomes.BlastVolumeAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditBlastVolumeAct.Value), UnitType.Volume);
			_BlastOutcomes.DrillMetresAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditDrillMetresAct.Value), UnitType.Length);
			_BlastOutcomes.HoleAngleAct = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEditHoleAngleAct.Value), UnitType.Angle);


			// Cloning again on save means the model and the still-bound grid lists do not share
			// record objects, so later grid edits before another save stay out of the model.
			_BlastOutcomes.EnvironmentReadings = CalnozaUtils.DeepCloneList<VibrationRecord>(_Vibrations);
			_BlastOutcomes.Resources = CalnozaUtils.DeepCloneList<ResourceUsage>(_Resources);

			_BlastOutcomes.ProductNotReconcile = checkProductReconcile.Checked;
			_BlastOutcomes.ProductNotReconcileReason = textEditReconcileReason.Text;
			_BlastOutcomes.EvaluationComment = memoEditEvaluationComment.Text;
			_BlastOutcomes.CustomerEvaluationComment = memoEditCustomerComment.Text;
			return true;
		}





		/// <summary>
		/// Appends a placeholder row with a default location text and zero values, then refreshes
		/// the grid so it shows the new row.
		/// </summary>
		private void btnVibrationAddRow_Click(object sender, EventArgs e)
		{
			_Vibrations.Add( new VibrationRecord("location", 0, 0, 0, false) );
			gridControlVibration.RefreshDataSource();
		}

		private void btnVibrationDeleteRow_Click(object sender, EventArgs e)
		{
			// The focused row is mapped to its index in the data source, so a sorted or filtered
			// grid still removes the matching list item. An index outside the list, such as -1
			// when no row is focused, removes nothing, but the grid is still refreshed.
			int index = gridViewVibration.GetFocusedDataSourceRowIndex();
			if (index >= 0 && index < _Vibrations.Count)
				_Vibrations.RemoveAt(index);
			gridControlVibration.RefreshDataSource();
		}

		/// <summary>
		/// Replaces every vibration row with one row per project monitor point, with both readings
		/// at zero and the distance field set from the blast centre.
		/// </summary>
		private void btnPopulateFromBlast_Click(object sender, EventArgs e)
		{
			_Vibrations.Clear();
			foreach (SPMonitorPointClass monitor in _Project.MonitorPoints)
			{
				// The centre is fetched anew for each monitor, then SubVector is applied with the
				// monitor's coordinates and the magnitude of the result is stored. For example,
				// centre (10,0,0) and monitor (4,8,0) give (6,-8,0), so the distance is 10.
				T3DVector centre = _Project.BlastCentre();
				centre.SubVector(monitor.Coords);
				_Vibrations.Add( new VibrationRecord(monitor.ID, 0.0, 0.0, centre.Magnitude(), false) );
			}
			gridControlVibration.RefreshDataSource();
		}

		/// <summary>
		/// Fills both the design and actual columns from the drill template chosen in
		/// comboBoxDrills and from project totals. UpdateEnableState enables this button only when
		/// that combo has a selection, so the index is not -1 here.
		/// </summary>
		private void btnPopulateFromDesign_Click(object sender, EventArgs e)
		{
			HoleDesignData data = _Project.SPDesignData.HoleDefaults[comboBoxDrills.SelectedIndex];
			double volume = _Project.CalculateBlastVolume();

			// Project average design bench height
			double avgBenchHeight = 0.0;
			int count = 0;
			foreach (BaseHole h in _Project.Holes())
			{
				if (h is SPHole)
				{
					avgBenchHeight = avgBenchHeight + (h as SPHole).DesignBenchHeight.GetValueOrDefault();
					count++;
				}
			}
			// With no SPHole holes the count stays 0 and the average stays 0, which avoids
			// dividing by zero.
			if (count > 0)
				avgBenchHeight /= count;

			spinEditBlastholes.Value = Convert.ToDecimal(_Project.HoleCount);
			spinEditBlastholeDiameter.Value = Convert.ToDecimal(UnitsMgr.Convert(data.DrillDiameter, UnitType.Diameter));
			spinEditBlastholeHeight.Value = Convert.ToDecimal(UnitsMgr.Convert(data.BenchHeight, UnitType.Length));
			spinEditBurden.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Burden, UnitType.Length));
			spinEditSpacing.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Spacing, UnitType.Length));
			spinEditStemming.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Stemming, UnitType.Length));
			spinEditSubdrill.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Subdrill, UnitType.Length));
			spinEditHoleAngle.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Angle, UnitType.Angle));
			// The design MIC comes from the project calculation rather than the template, and
			// powder factor is reset to zero in both columns.
			spinEditMIC.Value = Convert.ToDecimal(UnitsMgr.Convert(_Project.CalculateMIC(8), UnitType.DeckWeight));
			spinEditPowderFactor.Value = 0m;
			spinEditBlastVolume.Value = Convert.ToDecimal(UnitsMgr.Convert(volume, UnitType.Volume));

			spinEditBlastholesAct.Value = Convert.ToDecimal(_Project.HoleCount);
			spinEditBlastholeDiameterAct.Value = Convert.ToDecimal(UnitsMgr.Convert(data.DrillDiameter, UnitType.Diameter));
			// The actual bench height is the averaged per-hole design height. The design column
			// uses the template's bench height, so these two fields can differ while the other
			// copied fields match.
			spinEditBlastholeHeightAct.Value = Convert.ToDecimal(UnitsMgr.Convert(avgBenchHeight, UnitType.Length));
			spinEditBurdenAct.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Burden, UnitType.Length));
			spinEditSpacingAct.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Spacing, UnitType.Length));
			spinEditStemmingAct.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Stemming, UnitType.Length));
			spinEditSubdrillAct.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Subdrill, UnitType.Length));
			spinEditHoleAngleAct.Value = Convert.ToDecimal(UnitsMgr.Convert(data.Angle, UnitType.Angle));
			// Copies the design MIC spin value, which is already in display units, so it is not
			// converted again.
			spinEditMICAct.Value = spinEditMIC.Value;
			spinEditPowderFactorAct.Value = 0m;
			spinEditBlastVolumeAct.Value = Convert.ToDecimal(UnitsMgr.Convert(volume, UnitType.Volume));

			// Drill metres for both columns come from the project's drilled length, not from the
			// template.
			spinEditDrillMetres.Value = Convert.ToDecimal(UnitsMgr.Convert(_Project.DrilledLength(), UnitType.Length));
			spinEditDrillMetresAct.Value = Convert.ToDecimal(UnitsMgr.Convert(_Project.DrilledLength(), UnitType.Length));
		}

		/// <summary>
		/// Unlike the label text set in UpdateView, this reads the spin edit directly, which
		/// already holds display units, so no unit conversion is applied.
		/// </summary>
		private void UpdateMaxDimGreaterThan()
		{
			labelMaxDimGreaterThan.Text = string.Format(Properties.StrResources.stBlastOutcomesFragmentationGreaterThan, Convert.ToDouble(spinEditFragmentationMaxDimGT.Value), UnitsMgr.UnitStr(UnitType.Length));
		}

		/// <summary>
		/// Raising the "less than" limit above the "greater than" limit pulls the latter up to
		/// match; for example, with LT 0.5 and GT 1.0, setting LT to 1.5 makes GT 1.5. Afterwards
		/// the two are equal, so if the other handler fires from this change its test is false.
		/// </summary>
		private void spinEditFragmentationMaxDimLT_EditValueChanged(object sender, EventArgs e)
		{
			if (spinEditFragmentationMaxDimGT.Value < spinEditFragmentationMaxDimLT.Value)
				spinEditFragmentationMaxDimGT.Value = spinEditFragmentationMaxDimLT.Value;
			UpdateMaxDimGreaterThan();
		}

		/// <summary>
		/// Lowering the "greater than" limit below the "less than" limit pulls the latter down, so
		/// GT ≥ LT holds whichever editor changes.
		/// </summary>
		private void spinEditFragmentationMaxDimGT_EditValueChanged(object sender, EventArgs e)
		{
			if (spinEditFragmentationMaxDimGT.Value < spinEditFragmentationMaxDimLT.Value)
				spinEditFragmentationMaxDimLT.Value = spinEditFragmentationMaxDimGT.Value;
			UpdateMaxDimGreaterThan();
		}

		private void btnDeleteResource_Click(object sender, EventArgs e)
		{
			// Maps the focused row handle to its data source index before removing; an
			// out-of-range index, including the one returned when no row is focused, leaves the
			// list unchanged.
			int index = gridViewResources.GetDataSourceRowIndex(gridViewResources.FocusedRowHandle);
			if (index >= 0 && index < _Resources.Count)
				_Resources.RemoveAt(index);
			gridControlResources.RefreshDataSource();
		}

		/// <summary>
		/// Filling from the design needs a project and a chosen drill template.
		/// </summary>
		private void UpdateEnableState()
		{
			// A combo with no selection reports index -1, which btnPopulateFromDesign would
			// otherwise use to index HoleDefaults.
			btnPopulateFromDesign.Enabled = _Project != null && comboBoxDrills.SelectedIndex >= 0;
		}
	}
}
