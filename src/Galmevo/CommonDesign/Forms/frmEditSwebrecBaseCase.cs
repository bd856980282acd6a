/*
 * Edits a Swebrec base case in a modal dialog. Load fills the rock list and copies the base case
 * and its domain into the editors through SetControls, and on OK GetControls writes them back.
 * While the dialog is open, handlers keep burden, spacing and their ratio in step, and push hole
 * length and diameter into the domain's loading for the loading chart. They also redraw the
 * passing curve from the three Swebrec editors. _ManualSet is raised whenever code itself sets
 * editor values, so the guarded handlers ignore those changes. The rock combo, loading editor and
 * calculate button write into the base case before OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary.Classes;
using System.Collections;
using QuateLio;
using Galmevo.RMLibrary.Forms;

namespace Galmevo.CommonDesign.Forms {
	public partial class frmEditSwebrecBaseCase : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck {

		/// <summary>
		/// Edits baseCase in place and returns true only when the user pressed OK. The editor
		/// values are copied back only on that path, but changes made meanwhile by the rock combo,
		/// the loading dialog or the calculate button stay on the object either way.
		/// </summary>
		public static bool Execute(IWin32Window parent, SwebrecBaseCase baseCase) {
			using (frmEditSwebrecBaseCase frm = new frmEditSwebrecBaseCase()) {
				frm._BaseCase = baseCase;
				if (frm.ShowDialog(parent) == DialogResult.OK) {
					frm.GetControls();
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Each form gets its own manager; it supplies the combo items and is the lookup used to
		/// match rocks by GlobalId.
		/// </summary>
		RMLibrary.Classes.RMRockClassMgr _RockClassMgr = new RMLibrary.Classes.RMRockClassMgr();

		// current settings
		GraphMode _GraphMode;
		BaseCaseDomainClass _Domain { get { return _BaseCase.Domain; } }
		RMLibrary.RMRockClass _Rock { get { return _BaseCase.Rock; } }
		SwebrecBaseCase _BaseCase;
		/// <summary>
		/// True while code is setting editor values; the guarded EditValueChanged handlers return
		/// at once so one programmatic change does not cascade into others.
		/// </summary>
		bool _ManualSet = false;
		Calnoza.WinForms.UserInterfacePrefsMgr _UIPrefs;
				
		public frmEditSwebrecBaseCase() {
			InitializeComponent();

			_UIPrefs = new Calnoza.WinForms.UserInterfacePrefsMgr(this);

		}

		// control data from business object
		void SetControls() {
			// The rock is matched by GlobalId through the manager so that SelectedItem is the same
			// instance already in the combo's items; PopulateRockCombo must therefore run first.
			_ManualSet = true;

			if (_Rock != null) {
				comboRock.SelectedItem = _RockClassMgr.GetRock(_Rock.GlobalId);
			}

			editDescription.EditValue = _BaseCase.Description;

			spinBurden.EditValue = _Domain.Burden.Convert(UnitType.Length);
			spinSpacing.EditValue = _Domain.Spacing.Convert(UnitType.Length);
			// The ratio is derived, not stored: burden 4 and spacing 5 give 1.25.
			spinRatio.EditValue = _Domain.Spacing / _Domain.Burden;

			chkStaggered.Checked = _Domain.Staggered;

			spinHoleAngle.EditValue = _Domain.Angle * 180 / System.Math.PI;
			spinSubdrill.EditValue = _Domain.Subdrill.Convert(UnitType.Length);
			spinFaceHeight.EditValue = _Domain.FaceHeight.Convert(UnitType.Length);
			spinDiameter.EditValue = _Domain.Diameter.Convert(UnitType.Diameter);
			editSDDrillAccuracy.EditValue = (_Domain.StdDevDrillAccuracy).Convert(UnitType.Length);

			// RockQualityMethod 0, 1 and 2 select specify, calculate-from-rock and
			// calibrate-from-data; the three editors share radio group 1, so one is checked.
			radSpecifyParameters.Checked = _BaseCase.RockQualityMethod == 0;
			radCalculateFromRock.Checked = _BaseCase.RockQualityMethod == 1;
			radCalibrateFromData.Checked = _BaseCase.RockQualityMethod == 2;
			// Size editors show whole numbers in metric units and two decimals otherwise; the mask
			// and both formats are set together so typing and display agree.
			var DecPlaces = UnitsMgr.IsMetric ? 0 : 2;
			string format = "f" + DecPlaces;
			spinMaxSize.Properties.EditMask = spinMaxSize.Properties.EditFormat.FormatString = spinMaxSize.Properties.DisplayFormat.FormatString = format;
			spinX50.Properties.EditMask = spinX50.Properties.EditFormat.FormatString = spinX50.Properties.DisplayFormat.FormatString = format;
			// Stored sizes are multiplied by 10 before unit conversion, and GetControls divides by
			// 10 after converting back, so a stored X50 of 25 is shown as the converted value of
			// 250.
			spinMaxSize.EditValue = Math.Round((_BaseCase.SwebrecXMax * 10.0).Convert(UnitType.FragmentationMeasure), DecPlaces);
			spinUndulationParameter.EditValue = _BaseCase.SwebrecUndulation;
			spinX50.EditValue = Math.Round((_BaseCase.SwebrecX50 * 10.0).Convert(UnitType.FragmentationMeasure), DecPlaces);

			_ManualSet = false;
		}

		// set business object data from UI
		void GetControls() {
			_BaseCase.Description = editDescription.Text;

			_Domain.Burden = ((double)spinBurden.Value).ConvertExternal(UnitType.Length);
			_Domain.Spacing = ((double)spinSpacing.Value).ConvertExternal(UnitType.Length);

			_Domain.Staggered = chkStaggered.Checked;

			_Domain.Angle = ((double)spinHoleAngle.Value).ConvertExternal(UnitType.Angle);
			_Domain.Subdrill = ((double)spinSubdrill.Value).ConvertExternal(UnitType.Length);
			_Domain.FaceHeight = ((double)spinFaceHeight.Value).ConvertExternal(UnitType.Length);
			_Domain.Diameter = ((double)spinDiameter.Value).ConvertExternal(UnitType.Diameter);
			_Domain.StdDevDrillAccuracy = Convert.ToDouble(editSDDrillAccuracy.Value).ConvertExternal(UnitType.Length);

			// Swebrec parameters are copied from the editors only in specify mode; in the other
			// modes the base case keeps the values set by calculation or calibration.
			if (radSpecifyParameters.Checked) {
				_BaseCase.SwebrecUndulation = Convert.ToDouble(spinUndulationParameter.Value);
				_BaseCase.SwebrecX50 = Convert.ToDouble(spinX50.Value).ConvertExternal(UnitType.FragmentationMeasure) / 10.0;
				_BaseCase.SwebrecXMax = Convert.ToDouble(spinMaxSize.Value).ConvertExternal(UnitType.FragmentationMeasure) / 10.0;
			}

			if (radSpecifyParameters.Checked) {
				_BaseCase.RockQualityMethod = 0;
			}
			else if (radCalibrateFromData.Checked) {
				_BaseCase.RockQualityMethod = 2;
			}
			else {
				_BaseCase.RockQualityMethod = 1;
			}
		}

		/// <summary>
		/// The order matters: unit labels and chart text first, then the rock list before
		/// SetControls, and SetControls before SetLoadingChartLength, because the loading length is
		/// computed from the spin values SetControls fills in.
		/// </summary>
		private void frmEditSwebrecRock_Load(object sender, System.EventArgs e) {
			_UIPrefs.RememberForm(true);
			var meshUnit = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
			var meshUnitFormat = UnitsMgr.IsMetric ? "F0" : "F2";
			var chartDia = (DevExpress.XtraCharts.XYDiagram)chartSwebrecResults.Diagram;
			// The crosshair pattern is built from the axis titles read from resources, before the
			// X title is replaced by the unit-specific one.
			chartSwebrecResults.Series[0].CrosshairLabelPattern = string.Format(Properties.StrResources.stFragmentationMapGraphLabelFormat, chartDia.AxisX.Title.Text, meshUnit, chartDia.AxisY.Title.Text, meshUnitFormat);
			chartDia.AxisX.Title.Text = string.Format(Properties.StrResources.stFragmentationMapMeshSizeAxisTitle, meshUnit);
			chartDia.AxisX.WholeRange.SideMarginsValue = 0;
			lblBurdenUnit.Text = UnitsMgr.UnitStr(UnitType.Length);
			lblSpacingUnit.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitSubdrill.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitStrDiam.Text = UnitsMgr.UnitStr(UnitType.Diameter);
			labelUnitStr16.Text = UnitsMgr.UnitStr(UnitType.Length);
			lblUnitMaxSize.Text = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
			lblUnitX50.Text = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);

			PopulateRockCombo();
			SetControls();
			loadingChart1.Loading = _Domain?.Loading;
			SetLoadingChartLength();
			PopulateGraphFromModel();
			UpdateEnableState();
		}

		private void frmEditSwebrecRock_FormClosing(object sender, FormClosingEventArgs e) {
			_UIPrefs.Save();
		}

		/// <summary>
		/// Bound to the Properties.EditValueChanged of diameter, face height and subdrill, and does
		/// nothing; the handlers that react are wired to each editor's own EditValueChanged.
		/// </summary>
		private void spinSubdrill_EditValueChanged(object sender, System.EventArgs e) {

		}

		#region IFormTranslationCheck Members

		/// <summary>
		/// One translation view: ShowTranslationView ignores its argument and simply shows the
		/// form.
		/// </summary>
		public int GetNumTranslationViews() {
			return 1;
		}

		public void ShowTranslationView(int view) {
			Show();
		}

		#endregion

		#region Event handlers

		private void PopulateRockCombo() {
			comboRock.Properties.Items.Clear();
			foreach (var r in _RockClassMgr.Rocks) {
				comboRock.Properties.Items.Add(r);
			}
		}


		/// <summary>
		/// Linear leaves both axes linear, LogLinear makes only X logarithmic and LogLog makes
		/// both; minor grid lines are shown exactly on the logarithmic axes.
		/// </summary>
		private void ApplyGraphingMode(DevExpress.XtraCharts.ChartControl chart) {
			var dia = chart.Diagram as DevExpress.XtraCharts.XYDiagram;
			dia.AxisX.Logarithmic = dia.AxisX.GridLines.MinorVisible = _GraphMode == GraphMode.LogLinear || _GraphMode == GraphMode.LogLog;
			dia.AxisY.Logarithmic = dia.AxisY.GridLines.MinorVisible = _GraphMode == GraphMode.LogLog;
		}

		private void PopulateGraph(IEnumerable<FragmentationPercentItem> results, DevExpress.XtraCharts.ChartControl chart) {

			if (results != null && results.Any()) {
				//Trim the range to the position we start at 100%
				var i100Idx = results.OrderBy(r => r.Passing).ToList().FindIndex(r => Math.Round(r.Passing, 1) >= 99.9);
				if (i100Idx >= 0) {
					results = results.Take(i100Idx + 1);
				}
			}

			var points = results?.Select(r => {
				// Mesh size is converted to display units for X; the item Id is kept on the
				// point's Tag.
				return new DevExpress.XtraCharts.SeriesPoint(r.MeshSize.Convert(UnitType.FragmentationMeasure), r.Passing) {
					Tag = r.Id
				};
			}).ToArray();

			var series = chart.Series[0];
			// Clearing and refilling inside BeginUpdate/EndUpdate redraws the chart once; a null
			// or empty result leaves the series empty.
			series.Points.BeginUpdate();
			series.Points.Clear();
			if (points != null && points.Any()) {
				series.Points.AddRange(points);
			}
			series.Points.EndUpdate();

			// Reapplied after each refill so axis scaling follows the current graph mode.
			ApplyGraphingMode(chart);
		}

		void UpdateEnableState() {
			// With the ratio locked, spacing is derived from burden and ratio, so only one of
			// spacing and ratio is editable.
			spinSpacing.Enabled = lblSpacingUnit.Enabled = !checkRatio.Checked;
			spinRatio.Enabled = checkRatio.Checked;
			grpSpecifyParameters.Enabled = radSpecifyParameters.Checked;
			btnConfigureDataPairs.Enabled = radCalibrateFromData.Checked;
			btnCalculateFromRock.Enabled = radCalculateFromRock.Checked;
			labelControl15.Enabled = radCalculateFromRock.Checked;
			editSDDrillAccuracy.Enabled = radCalculateFromRock.Checked;
			labelUnitStr16.Enabled = radCalculateFromRock.Checked;

			// Disable OK if rock combo is not valid
			btnOK.Enabled = comboRock.SelectedIndex != -1;
		}

		/// <summary>
		/// Hole length from the editors: face height divided by the cosine of the converted angle,
		/// plus subdrill. With a converted angle of 0, face height 10 and subdrill 1 give 11.
		/// </summary>
		double HoleLength {
			get {
				var FaceHeight = (double)spinFaceHeight.Value;
				var Subdrill = (double)spinSubdrill.Value;
				var Angle = ((double)spinHoleAngle.Value).ConvertExternal(UnitType.Angle);

				var length = FaceHeight / Math.Cos(Angle) + Subdrill;
				return length;
			}
		}
		/// <summary>
		/// The same slanted length without subdrill.
		/// </summary>
		double Grade {
			get {
				var FaceHeight = (double)spinFaceHeight.Value;
				var Angle = ((double)spinHoleAngle.Value).ConvertExternal(UnitType.Angle);

				var length = FaceHeight / Math.Cos(Angle);
				return length;
			}
		}

		/// <summary>
		/// Writes both lengths into the domain's loading, which the loading chart displays, and
		/// redraws the chart.
		/// </summary>
		void SetLoadingChartLength() {
			_Domain.Loading.Grade = Grade.ConvertExternal(UnitType.Length);
			_Domain.Loading.Length = HoleLength.ConvertExternal(UnitType.Length);
			loadingChart1.Refresh();
		}

		private void spinBurden_EditValueChanged(object sender, EventArgs e) {
			if (_ManualSet) return;
			var burden = (double)spinBurden.Value;
			var spacing = (double)spinSpacing.Value;

			_ManualSet = true;
			// With the ratio locked, spacing follows burden, so burden 5 and ratio 1.2 give
			// spacing 6; otherwise the ratio is recomputed, and a zero burden yields ratio 0
			// instead of a division by zero.
			if (checkRatio.Checked) {
				spinSpacing.EditValue = ((double)spinRatio.Value * burden);
			}
			else {
				spinRatio.EditValue = (burden == 0 ? 0 : (spacing / burden));
			}
			_ManualSet = false;
		}

		private void spinSpacing_EditValueChanged(object sender, EventArgs e) {
			if (_ManualSet) return;
			var burden = (double)spinBurden.Value;
			var spacing = (double)spinSpacing.Value;

			_ManualSet = true;
			// Raising the flag stops the ratio handler from writing spacing back while the ratio
			// is recomputed.
			spinRatio.EditValue = (burden == 0 ? 0 : (spacing / burden));
			_ManualSet = false;
		}

		private void checkRatio_CheckedChanged(object sender, EventArgs e) {
			UpdateEnableState();
		}

		private void spinHoleAngle_EditValueChanged(object sender, EventArgs e) {
			if (_ManualSet) return;
			SetLoadingChartLength();
		}

		private void spinFaceHeight_EditValueChanged(object sender, EventArgs e) {
			if (_ManualSet) return;
			SetLoadingChartLength();
		}

		private void btnEditLoading_Click(object sender, EventArgs e) {
			// Length and diameter are pushed into the loading first so the loading dialog sees the
			// current editor values; that dialog edits the domain's loading directly.
			_Domain.Loading.Length = HoleLength.ConvertExternal(UnitType.Length);
			_Domain.Loading.Diameter = ((double)spinDiameter.Value).ConvertExternal(UnitType.Diameter);
			var undErd = 96;
			frmEditLoadingDlg.Execute(this, _Domain.Loading, undErd, null, Properties.StrResources.stEditLoading, null);
			loadingChart1.Refresh();
		}

		private void btnConfigureDataPairs_Click(object sender, EventArgs e) {
			// On success the calibration has updated the base case, so the editors and curve are
			// refilled from it.
			if (frmFragmentationData.Execute(this, _BaseCase)) {
				// These assignments are not guarded, so each one also triggers a redraw from the
				// editors.
				spinMaxSize.EditValue = (_BaseCase.SwebrecXMax * 10.0).Convert(UnitType.FragmentationMeasure);
				spinUndulationParameter.EditValue = _BaseCase.SwebrecUndulation;
				spinX50.EditValue = (_BaseCase.SwebrecX50 * 10.0).Convert(UnitType.FragmentationMeasure);
				PopulateGraphFromModel();
			}
		}

		private void btnCalculateFromRock_Click(object sender, EventArgs e) {
			CalculateSwebrec();
			PopulateGraphFromModel();
		}

		private void radSpecifyParameters_CheckedChanged(object sender, EventArgs e) {
			UpdateEnableState();
		}

		private void radCalibrateFromData_CheckedChanged(object sender, EventArgs e) {
			UpdateEnableState();
		}

		private void radCalculateFromRock_CheckedChanged(object sender, EventArgs e) {
			UpdateEnableState();
		}

		private void spinRatio_EditValueChanged(object sender, EventArgs e) {
			if (_ManualSet) return;
			var burden = (double)spinBurden.Value;
			var ratio = (double)spinRatio.Value;

			_ManualSet = true;
			spinSpacing.EditValue = (ratio * burden);
			_ManualSet = false;
		}

		private void spinDiameter_EditValueChanged(object sender, EventArgs e) {
			if (_ManualSet) return;
			_Domain.Loading.Diameter = ((double)spinDiameter.Value).ConvertExternal(UnitType.Diameter);
			loadingChart1.Refresh();
		}

		private void CalculateSwebrec() {
			// GetControls runs first so the calculation uses the current editor values; this
			// writes the editors into the base case before OK is pressed.
			GetControls();
			_BaseCase.CalculateSwebrec();
			spinMaxSize.EditValue = (_BaseCase.SwebrecXMax * 10.0).Convert(UnitType.FragmentationMeasure);
			spinUndulationParameter.EditValue = _BaseCase.SwebrecUndulation;
			spinX50.EditValue = (_BaseCase.SwebrecX50 * 10.0).Convert(UnitType.FragmentationMeasure);
			UpdateEnableState();
		}

		private void PopulateGraphFromModel() {
			// Draws the curve from the values stored on the base case, in stored units.
			var swb = new FragmentationResultItem(_BaseCase.SwebrecUndulation, _BaseCase.SwebrecX50, _BaseCase.SwebrecXMax);
			PopulateGraph(swb.Results, chartSwebrecResults);
		}
		private void PopulateGraphFromControls() {
			// Draws the curve from the editors, undoing the display conversion and the factor of
			// 10 applied in SetControls.
			var swb = new FragmentationResultItem(Convert.ToDouble(spinUndulationParameter.Value), Convert.ToDouble(spinX50.Value).ConvertExternal(UnitType.FragmentationMeasure) / 10.0, Convert.ToDouble(spinMaxSize.Value).ConvertExternal(UnitType.FragmentationMeasure) / 10.0);
			PopulateGraph(swb.Results, chartSwebrecResults);
		}

		/// <summary>
		/// These three handlers do not check _ManualSet, so programmatic updates redraw the curve
		/// too.
		/// </summary>
		private void spinMaxSize_EditValueChanged(object sender, EventArgs e) {
			PopulateGraphFromControls();
		}

		private void spinX50_EditValueChanged(object sender, EventArgs e) {
			PopulateGraphFromControls();
		}

		private void spinUndulationParameter_EditValueChanged(object sender, EventArgs e) {
			PopulateGraphFromControls();
		}

		/// <summary>
		/// Syncs the check marks with _GraphMode each time the menu opens.
		/// </summary>
		private void popupMenu1_Popup(object sender, EventArgs e) {
			mnuPopupLinear.Checked = _GraphMode == GraphMode.Linear;
			mnuPopupLogLinear.Checked = _GraphMode == GraphMode.LogLinear;
			mnuPopupLogLog.Checked = _GraphMode == GraphMode.LogLog;
		}

		private void mnuPopupLinear_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			_GraphMode = GraphMode.Linear;
			ApplyGraphingMode(chartSwebrecResults);
		}

		private void mnuPopupLogLinear_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			_GraphMode = GraphMode.LogLinear;
			ApplyGraphingMode(chartSwebrecResults);
		}

		private void mnuPopupLogLog_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			_GraphMode = GraphMode.LogLog;
			ApplyGraphingMode(chartSwebrecResults);
		}
		#endregion
		private void comboRocks_SelectedIndexChanged(object sender, EventArgs e) {
			// The base case receives the manager's instance for the chosen GlobalId; OK then
			// becomes available because a rock is selected.
			_BaseCase.Rock = _RockClassMgr.GetRock(SelectedRock.GlobalId);
			UpdateEnableState();
		}

		enum GraphMode { Linear, LogLinear, LogLog }

		private RMLibrary.RMRockClass SelectedRock => comboRock.SelectedItem as RMLibrary.RMRockClass;

		private void spinSubdrill_EditValueChanged_1(object sender, EventArgs e) {
			if (_ManualSet) return;
			SetLoadingChartLength();
		}
	}
}
