/*
 * Fills the hole edit dialog when it loads, from one or more selected holes, and exposes its tabs
 * for a translation check. The load handler first sets up the editors and the unit labels. It then
 * shows or hides the intercept, drilling and EBS controls according to feature flags and fills the
 * pick lists. If the first entity is an SPHole, its values fill every tab; when several entities
 * are selected, each later hole is compared with that first hole, and any field that differs is
 * marked mixed or indeterminate instead. _Setup stays true while the controls are filled and is
 * cleared just before the closing UpdateEnableState call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPCommon.Forms {
	public partial class frmEditHoleDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck {
		// One translation view per tab page.
		public int GetNumTranslationViews() {
			// The count includes every tab page, hidden ones too, such as the drill data page when
			// advanced drilling is off, so a caller can step through views 0 to count minus 1.
			return xtraTabControl1.TabPages.Count;
		}

		/// <summary>
		/// The view index is used directly as the tab index, so it must lie between 0 and
		/// GetNumTranslationViews() minus 1. The tab is selected before Show so the form opens
		/// already on that page.
		/// </summary>
		public void ShowTranslationView(int view) {
			xtraTabControl1.SelectedTabPageIndex = view;
			this.Show();
		}

		#region Private form events
		private void frmEditHoleDlg_Load(object sender, EventArgs e) {
			// The italic variant of the form font is kept in a field so that the bench checkbox
			// can be drawn in italics further down when no bench surface exists.
			_ItalicFont = new System.Drawing.Font(Font, System.Drawing.FontStyle.Italic);
			_UIPrefs.RememberForm(UserInterfacePrefsMgr.FIXED_SIZE);
			UIEditControlsMgr.SetUIEditors(this);
			// Imperial units only: the three diameter spin editors are switched from the generic
			// diameter editor set up just above to the imperial one.
			if (!UnitsMgr.IsMetric) {
				// This line runs only inside the non-metric branch, so name is always
				// "DIAMETER_IMPERIAL" here.
				string name = UnitsMgr.IsMetric ? "DIAMETER" : "DIAMETER_IMPERIAL";
				UIEditControlsMgr.SetUIEditor(name, textDrillDesignDia.spinEdit);
				UIEditControlsMgr.SetUIEditor(name, editDrillDia.spinEdit);
				UIEditControlsMgr.SetUIEditor(name, editDesignDiameter.spinEdit);
			}
			// Without an entity list, only the editor and unit setup above takes effect; labels,
			// lists and values stay as the designer left them.
			if (_Entities == null) return;
			// The twenty-four intercept labels take their captions from the default intercept
			// names by position, so InterceptNames must hold at least 24 entries or the indexing
			// throws.
			labelInterA.Text = BlastContext.Context.SPDefaultValues.InterceptNames[0];
			labelInterB.Text = BlastContext.Context.SPDefaultValues.InterceptNames[1];
			labelInterC.Text = BlastContext.Context.SPDefaultValues.InterceptNames[2];
			labelInterD.Text = BlastContext.Context.SPDefaultValues.InterceptNames[3];
			labelInterF.Text = BlastContext.Context.SPDefaultValues.InterceptNames[4];
			labelInterG.Text = BlastContext.Context.SPDefaultValues.InterceptNames[5];
			labelInterH.Text = BlastContext.Context.SPDefaultValues.InterceptNames[6];
			labelInterI.Text = BlastContext.Context.SPDefaultValues.InterceptNames[7];
			labelControl21.Text = BlastContext.Context.SPDefaultValues.InterceptNames[8];
			labelControl20.Text = BlastContext.Context.SPDefaultValues.InterceptNames[9];
			labelControl33.Text = BlastContext.Context.SPDefaultValues.InterceptNames[10];
			labelControl36.Text = BlastContext.Context.SPDefaultValues.InterceptNames[11];
			labelControl39.Text = BlastContext.Context.SPDefaultValues.InterceptNames[12];
			labelControl41.Text = BlastContext.Context.SPDefaultValues.InterceptNames[13];
			labelControl44.Text = BlastContext.Context.SPDefaultValues.InterceptNames[14];
			labelControl45.Text = BlastContext.Context.SPDefaultValues.InterceptNames[15];
			labelControl46.Text = BlastContext.Context.SPDefaultValues.InterceptNames[16];
			labelControl47.Text = BlastContext.Context.SPDefaultValues.InterceptNames[17];
			labelControl48.Text = BlastContext.Context.SPDefaultValues.InterceptNames[18];
			labelControl49.Text = BlastContext.Context.SPDefaultValues.InterceptNames[19];
			labelControl50.Text = BlastContext.Context.SPDefaultValues.InterceptNames[20];
			labelControl53.Text = BlastContext.Context.SPDefaultValues.InterceptNames[21];
			labelControl57.Text = BlastContext.Context.SPDefaultValues.InterceptNames[22];
			labelControl52.Text = BlastContext.Context.SPDefaultValues.InterceptNames[23];
			// Each unit label shows the current display unit in brackets, e.g. "(m)" for a metric
			// length, so the captions follow the units setting in force when the dialog opens.
			labDesignBenchUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDesignDiameterUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Diameter) + ")";
			labDesignLengthUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labUpdatedDesignUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDesignGradeRLUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDesignSubdrillUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDesignGradeRLUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labMeasureLengthUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labMeasFirstLengthUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labMeasDiaUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Diameter) + ")";
			labMeasuredXUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labMeasuredYUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labMeasuredZUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labTempUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Temperature) + ")";
			labWaterUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labWetSideUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDrillXUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDrillYUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDrillZUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDrillToeXUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDrillToeYUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDrillToeZUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labDrillDiaUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Diameter) + ")";
			labDrillLengthUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptAUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptBUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptCUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptDUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptEUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptFUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptGUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptHUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptIUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptJUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptKUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptLUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptMUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptNUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptOUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptPUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptQUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptRUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptSUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptTUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptUUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptVUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptWUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			labInterceptXUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
			// The 7th to 12th intercepts (G to L) show only with the 12-intercept feature, and the
			// 13th to 24th (M to X) only with the 24-intercept feature; A to F are left visible.
			// Each intercept has a unit label, an imported checkbox, a name label and an editor,
			// and all four follow the same flag.
			labInterceptGUnit.Visible = SPFeatures.Allow12Intercepts;
			labInterceptHUnit.Visible = SPFeatures.Allow12Intercepts;
			labInterceptIUnit.Visible = SPFeatures.Allow12Intercepts;
			labInterceptJUnit.Visible = SPFeatures.Allow12Intercepts;
			labInterceptKUnit.Visible = SPFeatures.Allow12Intercepts;
			labInterceptLUnit.Visible = SPFeatures.Allow12Intercepts;
			labInterceptMUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptNUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptOUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptPUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptQUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptRUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptSUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptTUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptUUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptVUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptWUnit.Visible = SPFeatures.Allow24Intercepts;
			labInterceptXUnit.Visible = SPFeatures.Allow24Intercepts;
			chkImported7.Visible = SPFeatures.Allow12Intercepts;
			chkImported8.Visible = SPFeatures.Allow12Intercepts;
			chkImported9.Visible = SPFeatures.Allow12Intercepts;
			chkImported10.Visible = SPFeatures.Allow12Intercepts;
			chkImported11.Visible = SPFeatures.Allow12Intercepts;
			chkImported12.Visible = SPFeatures.Allow12Intercepts;
			chkImported13.Visible = SPFeatures.Allow24Intercepts;
			chkImported14.Visible = SPFeatures.Allow24Intercepts;
			chkImported15.Visible = SPFeatures.Allow24Intercepts;
			chkImported16.Visible = SPFeatures.Allow24Intercepts;
			chkImported17.Visible = SPFeatures.Allow24Intercepts;
			chkImported18.Visible = SPFeatures.Allow24Intercepts;
			chkImported19.Visible = SPFeatures.Allow24Intercepts;
			chkImported20.Visible = SPFeatures.Allow24Intercepts;
			chkImported21.Visible = SPFeatures.Allow24Intercepts;
			chkImported22.Visible = SPFeatures.Allow24Intercepts;
			chkImported23.Visible = SPFeatures.Allow24Intercepts;
			chkImported24.Visible = SPFeatures.Allow24Intercepts;
			labelInterI.Visible = SPFeatures.Allow12Intercepts;
			labelInterH.Visible = SPFeatures.Allow12Intercepts;
			labelControl20.Visible = SPFeatures.Allow12Intercepts;
			labelControl21.Visible = SPFeatures.Allow12Intercepts;
			labelControl33.Visible = SPFeatures.Allow12Intercepts;
			labelControl36.Visible = SPFeatures.Allow12Intercepts;
			labelControl39.Visible = SPFeatures.Allow24Intercepts;
			labelControl41.Visible = SPFeatures.Allow24Intercepts;
			labelControl44.Visible = SPFeatures.Allow24Intercepts;
			labelControl45.Visible = SPFeatures.Allow24Intercepts;
			labelControl45.Visible = SPFeatures.Allow24Intercepts;
			labelControl46.Visible = SPFeatures.Allow24Intercepts;
			labelControl47.Visible = SPFeatures.Allow24Intercepts;
			labelControl48.Visible = SPFeatures.Allow24Intercepts;
			labelControl49.Visible = SPFeatures.Allow24Intercepts;
			labelControl50.Visible = SPFeatures.Allow24Intercepts;
			labelControl53.Visible = SPFeatures.Allow24Intercepts;
			labelControl52.Visible = SPFeatures.Allow24Intercepts;
			labelControl57.Visible = SPFeatures.Allow24Intercepts;
			editInterceptG.Visible = SPFeatures.Allow12Intercepts;
			editInterceptH.Visible = SPFeatures.Allow12Intercepts;
			editInterceptI.Visible = SPFeatures.Allow12Intercepts;
			editInterceptJ.Visible = SPFeatures.Allow12Intercepts;
			editInterceptK.Visible = SPFeatures.Allow12Intercepts;
			editInterceptL.Visible = SPFeatures.Allow12Intercepts;
			editInterceptM.Visible = SPFeatures.Allow24Intercepts;
			editInterceptN.Visible = SPFeatures.Allow24Intercepts;
			editInterceptO.Visible = SPFeatures.Allow24Intercepts;
			editInterceptP.Visible = SPFeatures.Allow24Intercepts;
			editInterceptQ.Visible = SPFeatures.Allow24Intercepts;
			editInterceptR.Visible = SPFeatures.Allow24Intercepts;
			editInterceptS.Visible = SPFeatures.Allow24Intercepts;
			editInterceptT.Visible = SPFeatures.Allow24Intercepts;
			editInterceptU.Visible = SPFeatures.Allow24Intercepts;
			editInterceptV.Visible = SPFeatures.Allow24Intercepts;
			editInterceptW.Visible = SPFeatures.Allow24Intercepts;
			editInterceptX.Visible = SPFeatures.Allow24Intercepts;
			// Measured coordinates and diameter, the drill floor choice, the drill data tab and
			// the abandoned and misfire checks all depend on the advanced drilling feature.
			cbxDrillFloor.Visible = SPFeatures.AdvDrilling;
			// This sets a first value for the EBS offsets button; if the first entity is an
			// SPHole, its visibility is set again further down from the selection size and the
			// hole's EBS content.
			btnEBSOffsets.Visible = SPFeatures.AdvLoadingRules && BlastContext.Context.SPDesignData.EBSUseOffsets;
			xtraTabDrillData.PageVisible = SPFeatures.AdvDrilling;
			labelControl68.Visible = SPFeatures.AdvDrilling;
			labelControl69.Visible = SPFeatures.AdvDrilling;
			labelControl70.Visible = SPFeatures.AdvDrilling;
			labelControl72.Visible = SPFeatures.AdvDrilling;
			labelControl74.Visible = SPFeatures.AdvDrilling;
			labelControl80.Visible = SPFeatures.AdvDrilling;
			labelControl76.Visible = SPFeatures.AdvDrilling;
			labelControl13.Visible = SPFeatures.AdvDrilling;
			labelControl16.Visible = SPFeatures.AdvDrilling;
			measTextDesignX.Visible = SPFeatures.AdvDrilling;
			measTextDesignY.Visible = SPFeatures.AdvDrilling;
			measTextDesignZ.Visible = SPFeatures.AdvDrilling;
			editMeasuredX.Visible = SPFeatures.AdvDrilling;
			editMeasuredY.Visible = SPFeatures.AdvDrilling;
			editMeasuredZ.Visible = SPFeatures.AdvDrilling;
			labMeasuredXUnit.Visible = SPFeatures.AdvDrilling;
			labMeasuredYUnit.Visible = SPFeatures.AdvDrilling;
			labMeasuredZUnit.Visible = SPFeatures.AdvDrilling;
			labMeasFirstLengthUnit.Visible = SPFeatures.AdvDrilling;
			measTextDesignFirstLength.Visible = SPFeatures.AdvDrilling;
			measTextDesignDia.Visible = SPFeatures.AdvDrilling;
			editMeasuredDia.Visible = SPFeatures.AdvDrilling;
			labMeasDiaUnit.Visible = SPFeatures.AdvDrilling;
			ucCheckAbandoned.Visible = SPFeatures.AdvDrilling;
			ucPotentialMisfire.Visible = SPFeatures.AdvDrilling;
			// In metric the minimum diameter is formatted with "F0", which gives whole numbers; in
			// imperial it uses "F3", which gives three decimals. The formatted value is inserted
			// into the warning text.
			pictureDiameterWarning.ToolTip = string.Format(Properties.StrResources.stMinimumDesignDiameter, UnitsMgr.DisplayStrWithUnits(CommonDesign.CDDefinitions.MIN_DIAMETER, UnitType.Diameter, UnitsMgr.IsMetric ? "F0" : "F3"));
			pictureDrillDiameterWarning.ToolTip = string.Format(Properties.StrResources.stMinimumDrillDiameter, UnitsMgr.DisplayStrWithUnits(CommonDesign.CDDefinitions.MIN_DIAMETER, UnitType.Diameter, UnitsMgr.IsMetric ? "F0" : "F3"));
			loadingChart.SetOptions(BlastContext.Context.SPDefaultValues.LoadingChartPrefs);
			// The strata colours come from _SPBlast, while the chart options above come from
			// BlastContext.Context.
			loadingChart.StrataColors = _SPBlast.SPDefaultValues.HorizonDefinedColours.Colors;
			// The hole type and material lists are filled in the order of their sources, so a
			// hole's HoleType and MaterialType values are later used directly as indexes into
			// these lists.
			foreach (HoleDesignData hdd in BlastContext.Context.SPDesignData.HoleDefaults) {
				cbxHoleType.comboBoxEdit.Properties.Items.Add(hdd.Name);
			}
			foreach (string mat in BlastContext.Context.SPDefaultValues.MaterialTypes) {
				cbxMaterialType.comboBoxEdit.Properties.Items.Add(mat);
			}
			// The drill floor list holds two ranges. The codes 1 to MAX_DRILL_SURFACES come first
			// and use drill floor names. Then come the strata, with codes offset by
			// MAX_DRILL_SURFACES. With, say, 4 drill surfaces and 3 strata, the values run 1 to 4
			// and then 5 to 7. A hole's DrillSurface is matched against these values.
			for (int code = 1; code <= CommonDesign.CDDefinitions.MAX_DRILL_SURFACES; code++) {
				cbxDrillFloor.comboBoxEdit.Properties.Items.Add(new ListItemHelper<int>(SPSurfaceMgr.DrillFloorName(code), code));
			}
			for (int code = 1; code <= CommonDesign.CDDefinitions.MAX_STRATA; code++) {
				cbxDrillFloor.comboBoxEdit.Properties.Items.Add(new ListItemHelper<int>(SPSurfaceMgr.SurfaceName(SPSurfaceMgr.DrillSurfIndexToID(code + CommonDesign.CDDefinitions.MAX_DRILL_SURFACES)), code + CommonDesign.CDDefinitions.MAX_DRILL_SURFACES));
			}
			// Can't uncheck/not drilled if hole is NOT a design hole OR a notdrilled design hole
			ucCheckNotDrilled.Enabled = _Entities.OfType<SPHole>().All(x => x.DesignMode == CommonDesign.DesignModeType.Design || x.NotDrilled);
			// Can't Drill from Bench if there is no Bench surface
			chkFixBench.Enabled = BlastContext.Context.SurfaceMgr.BenchSurfaceAvailable;
			// A disabled bench option is drawn in italics so that its unavailable state stands
			// out.
			if (!chkFixBench.Enabled)
				chkFixBench.Font = _ItalicFont;
			// _Setup marks the span in which the controls are filled from the holes; it is reset
			// at the very end of the handler.
			_Setup = true;
			// Group edit with more than one entity. The ID and the loading chart are not
			// available, the redrill group is disabled, and the three-state checkboxes may show a
			// grayed state. The actual charging and loading flags cleared here are assigned again
			// from the first hole if it is an SPHole.
			if (_Entities.Count > 1) {
				_HasActualCharging = false;
				_HasActualLoading = false;
				Text = Properties.StrResources.stEditGroupHoles;
				editID.Enabled = false;
				loadingChart.Visible = false;
				chkShowActualLoading.Enabled = false;
				chkIsWet.Properties.AllowGrayed = false;
				if (chkFixBench.Enabled) {
					chkFixBench.Properties.AllowGrayed = true;
				}
				chkMaintainPlane.Properties.AllowGrayed = true;
				SetStrataDisabled();
				checkBlueFlag.Properties.AllowGrayed = true;
				checkGreenFlag.Properties.AllowGrayed = true;
				checkOrangeFlag.Properties.AllowGrayed = true;
				checkRedFlag.Properties.AllowGrayed = true;
				grpRedrill.Enabled = false;
				btnDrillMultiple.Visible = true;
				btnMeasuresMultiple.Visible = SPFeatures.AdvDrilling;
			}
			// Every value shown comes from the first entity; later entities only turn on the mixed
			// markers. If the first entity is not an SPHole, none of this runs, and the handler
			// goes straight to the final cleanup.
			if (_Entities.Count > 0 && _Entities[0] is SPHole) {
				SPHole hole = _Entities[0] as SPHole;
				_HasLoggedDets |= hole.HasEBSLogged();
				// The design counts as locked only when the first hole is no longer in Design mode
				// and the design data has LockDesign set.
				_DesignLocked = hole.DesignMode != CommonDesign.DesignModeType.Design && BlastContext.Context.SPDesignData.LockDesign;
				// This overrides the feature-based visibility set earlier. The button now shows
				// only when several entities are selected and the first hole contains EBS.
				btnEBSOffsets.Visible = _Entities.Count > 1 && (_Entities[0] as SPHole).ContainsEBS();
				// Keep track of cosmos collars
				if (hole.CosmosIntercepts[0])
					labelInterA.Text += "*";
				// The chart receives one flag per intercept from the first hole's cosmos
				// intercepts, in their existing order.
				loadingChart.StrataStar = hole.CosmosIntercepts.ToList();
				// The state label takes one of three texts: Design, Updated, or the actual state
				// for any other mode.
				if (hole.DesignMode == CommonDesign.DesignModeType.Design)
					labDesignState.Text = Properties.StrResources.stHoleStateDesignState;
				else if(hole.DesignMode == CommonDesign.DesignModeType.Updated)
					labDesignState.Text = Properties.StrResources.stHoleStateUpdateState;
				else
					labDesignState.Text = Properties.StrResources.stHoleStateActualState;
				_HasActualCharging = hole.HasActualChargingData() || hole.HasActualInitiators();
				_HasActualLoading = hole.IsPartiallyLoaded();
				editID.Text = hole.HoleID;
				cbxHoleType.comboBoxEdit.SelectedIndex = hole.HoleType;
				cbxMaterialType.comboBoxEdit.SelectedIndex = hole.MaterialType;
				checkBlueFlag.Checked = hole.Flags[0];
				checkGreenFlag.Checked = hole.Flags[1];
				checkOrangeFlag.Checked = hole.Flags[2];
				checkRedFlag.Checked = hole.Flags[3];
				// If there are no design coordinates, the null marker button is shown and the
				// coordinate editor keeps its default values.
				if (hole.DesignCoords == null)
					btnDesignCoordsNull.Visible = true;
				else {
					designCoordsEdit.X = hole.DesignCoords.X;
					designCoordsEdit.Y = hole.DesignCoords.Y;
					designCoordsEdit.Z = hole.DesignCoords.Z;
					// The Z field can be edited only when drilling from the bench is off or
					// unavailable and the plane is not being maintained. It reads the checkbox
					// states as they stand at this point.
					designCoordsEdit.editZ.Enabled = ((!chkFixBench.Checked || !chkFixBench.Enabled) && !chkMaintainPlane.Checked);
				}
				chkFixBench.Checked = hole.DrillFromBench;
				chkMaintainPlane.Checked = hole.MaintainTrack;
				// FindInList looks up the hole's DrillSurface among the list values built above;
				// if it finds no match, SelectedItem stays null and the check below applies.
				cbxDrillFloor.comboBoxEdit.SelectedIndex = ListItemHelperBase<string, int>.FindInList(cbxDrillFloor.comboBoxEdit.Properties.Items, hole.DrillSurface);
				// A hole set to drill to a floor that is not in the list is switched to drill to
				// length. This change is written to the hole itself, not only to the dialog.
				if (hole.DrillMethod == CommonDesign.DrillingMethodType.DrillToFloor && cbxDrillFloor.comboBoxEdit.SelectedItem == null) {
					hole.DrillMethod = CommonDesign.DrillingMethodType.DrillToLength;
				}
				// The radio order is length 0, bench height 1, RL 2 and floor 3. Any other method,
				// including DrillToLength, falls to index 0.
				switch (hole.DrillMethod) {
					case CommonDesign.DrillingMethodType.DrillToBenchHeight:
						rgbDrillMethod.SelectedIndex = 1;
						break;
					case CommonDesign.DrillingMethodType.DrillToRL:
						rgbDrillMethod.SelectedIndex = 2;
						break;
					case CommonDesign.DrillingMethodType.DrillToFloor:
						rgbDrillMethod.SelectedIndex = 3;
						break;
					default:
						rgbDrillMethod.SelectedIndex = 0;
						break;
				}
				// The design values appear on both the design and drill tabs, and the
				// null-conditional reads leave the coordinate and toe fields empty when a point is
				// null.
				editDesignLength.NullableValue = hole.DesignLength;
				editDesignAngle.NullableDrillAngleValue = hole.DesignAngle;
				editDesignBearing.NullableBearingValue = hole.DesignBearing;
				editDesignDiameter.NullableDiaValue = hole.DesignDiameter;
				editDesignRL.NullableValue = hole.DesignGradeRL;
				editDesignSubdrill.NullableValue = hole.DesignSubDrill;
				editDesignBench.NullableValue = hole.DesignBenchHeight;
				editDesignAdjustedLength.NullableValue = hole.AdjustedDesignLength;
				chkIsWet.Checked = hole.AssumeWet;
				textDrillDesignLength.NullableValue = hole.DesignLength;
				textDrillDesignAngle.NullableDrillAngleValue = hole.DesignAngle;
				textDrillDesignBearing.NullableBearingValue = hole.DesignBearing;
				textDrillDesignDia.NullableDiaValue = hole.DesignDiameter;
				textDrillDesignX.NullableValue = hole.DesignCoords?.X;
				textDrillDesignY.NullableValue = hole.DesignCoords?.Y;
				textDrillDesignZ.NullableValue = hole.DesignCoords?.Z;
				textDrillDesignToeX.NullableValue = hole.DesignToe?.X;
				textDrillDesignToeY.NullableValue = hole.DesignToe?.Y;
				textDrillDesignToeZ.NullableValue = hole.DesignToe?.Z;
				editDrillAngle.NullableDrillAngleValue = hole.DrilledAngle;
				editDrillBearing.NullableBearingValue = hole.DrilledBearing;
				editDrillDia.NullableDiaValue = hole.DrilledDiameter;
				editDrillLength.NullableValue = hole.DrilledLength;
				editDrillX.NullableValue = hole.DrilledCoords?.X;
				editDrillY.NullableValue = hole.DrilledCoords?.Y;
				editDrillZ.NullableValue = hole.DrilledCoords?.Z;
				editDrillToeX.NullableValue = hole.DrilledToe?.X;
				editDrillToeY.NullableValue = hole.DrilledToe?.Y;
				editDrillToeZ.NullableValue = hole.DrilledToe?.Z;
				// The redrill, water-after and intercept details are loaded only for a single
				// hole, as the group branch above disabled the redrill group.
				if (_Entities.Count == 1) {
					chkRedrill.Checked = hole.IsRedrilled;
					labelConflict.Visible = hole.WaterConflict;
					// If WaterAfter is exactly 0, the backfill label is shown; if it is positive,
					// the standoff label is shown. A null or negative value leaves both labels
					// hidden.
					if ((hole.WaterAfter is not null) && (hole.WaterAfter.Value == 0))
						labelWaterAfterBackfill.Visible = true;
					if ((hole.WaterAfter is not null) && (hole.WaterAfter.Value > 0))
						labelWaterAfterStandoff.Visible = true;
					// The redrill candidates are every hole in the blast except this one and any
					// hole that is itself a redrill. The current RedrillOf is then found in that
					// list; index -1 clears the selection.
					var answers = (from x in _SPBlast.Holes() where !x.IsRedrilled && x != hole select new ListItemHelper<CommonDesign.BaseHole>(x.HoleID, x)).ToList();
					cbxRedrillOf.Properties.Items.AddRange(answers.ToArray());
					if (hole.IsRedrilled)
						cbxRedrillOf.SelectedIndex = ListItemHelperBase<string, CommonDesign.BaseHole>.FindInList(answers, hole.RedrillOf);
					else
						cbxRedrillOf.SelectedIndex = -1;
					lbBoxRedrills.Items.AddRange((from x in hole.ReDrills select x.HoleID).ToArray());
				}
				// The measurement tab repeats the design coordinates, diameter and lengths next to
				// the measured values so that the two can be compared.
				ucCheckNotDrilled.Value = hole.NotDrilled;
				measTextDesignX.NullableValue = hole.DesignCoords?.X;
				measTextDesignY.NullableValue = hole.DesignCoords?.Y;
				measTextDesignZ.NullableValue = hole.DesignCoords?.Z;
				measTextDesignDia.NullableDiaValue = hole.DesignDiameter;
				measTextDesignLength.NullableValue = hole.DesignLength;
				measTextDesignFirstLength.NullableValue = hole.FirstLength;
				ucCheckAbandoned.Value = hole.IsAbandoned;
				ucPotentialMisfire.Value = hole.IsPotentialMisfire;
				editMeasuredLength.NullableValue = hole.MeasuredLength;
				editMeasuredDia.NullableDiaValue = hole.MeasuredDiameter;
				editMeasuredX.NullableValue = hole.MeasuredCoords?.X;
				editMeasuredY.NullableValue = hole.MeasuredCoords?.Y;
				editMeasuredZ.NullableValue = hole.MeasuredCoords?.Z;
				editWater.NullableValue = hole.DepthToWaterEx;
				editWetSides.NullableValue = hole.WetSidesEx;
				editTemp.NullableTempValue = hole.Temperature;
				editSpecificEnergy.NullableEnergyValue = hole.SpecificEnergy;
				// This call runs while _Setup is still true, before the intercept and loading
				// controls are filled; it is called again after _Setup is cleared.
				UpdateEnableState();
				if (_Entities.Count == 1) {
					chkManual.Checked = hole.UseManualIntercepts;
					// An intercept can be edited only when manual intercepts are on and that
					// intercept is not marked as a cosmos one. For example, with manual intercepts
					// on and CosmosIntercepts[2] true, C stays disabled while the others can be
					// edited.
					editInterceptA.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[0]);
					editInterceptB.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[1]);
					editInterceptC.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[2]);
					editInterceptD.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[3]);
					editInterceptE.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[4]);
					editInterceptF.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[5]);
					editInterceptG.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[6]);
					editInterceptH.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[7]);
					editInterceptI.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[8]);
					editInterceptJ.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[9]);
					editInterceptK.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[10]);
					editInterceptL.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[11]);
					// Stored intercepts are converted to the display length unit and then to
					// decimal for the editors. The hole's Intercepts, CosmosIntercepts and
					// ActualIntercepts are each indexed 0 to 23 here.
					editInterceptA.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[0], UnitType.Length));
					editInterceptB.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[1], UnitType.Length));
					editInterceptC.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[2], UnitType.Length));
					editInterceptD.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[3], UnitType.Length));
					editInterceptE.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[4], UnitType.Length));
					editInterceptF.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[5], UnitType.Length));
					editInterceptG.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[6], UnitType.Length));
					editInterceptH.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[7], UnitType.Length));
					editInterceptI.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[8], UnitType.Length));
					editInterceptJ.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[9], UnitType.Length));
					editInterceptK.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[10], UnitType.Length));
					editInterceptL.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[11], UnitType.Length));
					chkImported1.Checked = hole.ActualIntercepts[0];
					chkImported2.Checked = hole.ActualIntercepts[1];
					chkImported3.Checked = hole.ActualIntercepts[2];
					chkImported4.Checked = hole.ActualIntercepts[3];
					chkImported5.Checked = hole.ActualIntercepts[4];
					chkImported6.Checked = hole.ActualIntercepts[5];
					chkImported7.Checked = hole.ActualIntercepts[6];
					chkImported8.Checked = hole.ActualIntercepts[7];
					chkImported9.Checked = hole.ActualIntercepts[8];
					chkImported10.Checked = hole.ActualIntercepts[9];
					chkImported11.Checked = hole.ActualIntercepts[10];
					chkImported12.Checked = hole.ActualIntercepts[11];
					editInterceptM.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[12]);
					editInterceptN.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[13]);
					editInterceptO.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[14]);
					editInterceptP.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[15]);
					editInterceptQ.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[16]);
					editInterceptR.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[17]);
					editInterceptS.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[18]);
					editInterceptT.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[19]);
					editInterceptU.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[20]);
					editInterceptV.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[21]);
					editInterceptW.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[22]);
					editInterceptX.Enabled = (hole.UseManualIntercepts && !hole.CosmosIntercepts[23]);
					editInterceptM.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[12], UnitType.Length));
					editInterceptN.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[13], UnitType.Length));
					editInterceptO.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[14], UnitType.Length));
					editInterceptP.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[15], UnitType.Length));
					editInterceptQ.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[16], UnitType.Length));
					editInterceptR.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[17], UnitType.Length));
					editInterceptS.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[18], UnitType.Length));
					editInterceptT.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[19], UnitType.Length));
					editInterceptU.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[20], UnitType.Length));
					editInterceptV.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[21], UnitType.Length));
					editInterceptW.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[22], UnitType.Length));
					editInterceptX.Value = Convert.ToDecimal(UnitsMgr.Convert(hole.Intercepts[23], UnitType.Length));
					chkImported13.Checked = hole.ActualIntercepts[12];
					chkImported14.Checked = hole.ActualIntercepts[13];
					chkImported15.Checked = hole.ActualIntercepts[14];
					chkImported16.Checked = hole.ActualIntercepts[15];
					chkImported17.Checked = hole.ActualIntercepts[16];
					chkImported18.Checked = hole.ActualIntercepts[17];
					chkImported19.Checked = hole.ActualIntercepts[18];
					chkImported20.Checked = hole.ActualIntercepts[19];
					chkImported21.Checked = hole.ActualIntercepts[20];
					chkImported22.Checked = hole.ActualIntercepts[21];
					chkImported23.Checked = hole.ActualIntercepts[22];
					chkImported24.Checked = hole.ActualIntercepts[23];
				}
				// IgnoreInterceptsAbove is used directly as the combo index, so its value must be
				// a valid position in that list.
				cbxIgnoreIntercepts.SelectedIndex = hole.IgnoreInterceptsAbove;
				// For a single hole, the loading chart, the history grid and the template name are
				// shown, and the placeholder label is hidden.
				if (_Entities.Count == 1) {
					loadingChart.Loading = hole;
					loadingChart.ActualInitiators = hole.ActualInitiators;
					gridHistory.DataSource = hole.LoadingTracking.History;
					gridHistory.Visible = true;
					labelControl24.Visible = false;
					// If actual charging exists and the checkbox is enabled, loading edits are
					// blocked and the chart is forced to show actual data. The assignment both
					// sets ShowActual and passes true on to Checked.
					if (chkShowActualLoading.Enabled && _HasActualCharging) {
						btnEditLoading.Enabled = false;
						chkShowActualLoading.Checked = (loadingChart.ShowActual = true);
					}
					else {
						// Otherwise the checkbox mirrors the actual charging flag, and it can be
						// toggled only when the hole is partially loaded.
						chkShowActualLoading.Checked = _HasActualCharging;
						chkShowActualLoading.Enabled = _HasActualLoading;
						loadingChart.ShowActual = _HasActualCharging;
					}
					labTemplateName.Text = hole.Loading.TemplateName;
					labTemplateName.Font = Font;
					// The template name gets a "not updated" suffix and a bold italic font only
					// when the loading was not edited by hand, the loading rule is not valid, and
					// a template name exists.
					if (!hole.Loading.ManuallyEditted && !hole.LoadingRuleValid && !string.IsNullOrEmpty(hole.Loading.TemplateName)) {
						labTemplateName.Text = hole.Loading.TemplateName + " " + Properties.StrResources.stNotUpdated;
						labTemplateName.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
					}
					loadingChart.Refresh();
					labelControl34.Visible = false;
				}
				else {
					// In group mode the chart is still bound to the first hole but hidden, actual
					// display is off, and the placeholder labels are shown in its place.
					loadingChart.Loading = hole;
					loadingChart.ShowActual = false;
					loadingChart.Visible = false;
					chkShowActualLoading.Enabled = false;
					labTemplateName.Text = "";
					labelControl24.Visible = true;
					labelControl34.Visible = true;
				}
				// This overwrites the value combined with |= further up, so the flag now reflects
				// only the first hole.
				_HasLoggedDets = hole.HasEBSLogged();
				// second and subsequent holes
				for (int n = 1; n < _Entities.Count; n++) {
					SPHole nh = _Entities[n] as SPHole;
					if (nh is not null) {
						// Numbers count as different only when they differ by more than 0.001. For
						// example, X values of 100.0 and 100.0005 match, while 100.0 and 100.002
						// mark the field mixed. For coordinates and design lengths, both values
						// must be non-null before they are compared.
						if (nh.DesignCoords != null && hole.DesignCoords != null && ((Math.Abs(nh.DesignCoords.X - hole.DesignCoords.X)) > 0.001))
							designCoordsEdit.editX.Mixed = true;
						if (nh.DesignCoords != null && hole.DesignCoords != null && ((Math.Abs(nh.DesignCoords.Y - hole.DesignCoords.Y)) > 0.001))
							designCoordsEdit.editY.Mixed = true;
						if (nh.DesignCoords != null && hole.DesignCoords != null && ((Math.Abs(nh.DesignCoords.Z - hole.DesignCoords.Z)) > 0.001))
							designCoordsEdit.editZ.Mixed = true;
						if (nh.HoleType != hole.HoleType)
							cbxHoleType.Mixed = true;
						if (nh.MaterialType != hole.MaterialType)
							cbxMaterialType.Mixed = true;
						// A differing flag first allows the grayed state and then sets
						// Indeterminate, since the group branch only allowed gray for the flag
						// boxes and not for every checkbox that is treated this way.
						if (nh.Flags[0] != hole.Flags[0]) {
							checkBlueFlag.Properties.AllowGrayed = true;
							checkBlueFlag.CheckState = CheckState.Indeterminate;
						}
						if (nh.Flags[1] != hole.Flags[1]) {
							checkGreenFlag.Properties.AllowGrayed = true;
							checkGreenFlag.CheckState = CheckState.Indeterminate;
						}
						if (nh.Flags[2] != hole.Flags[2]) {
							checkOrangeFlag.Properties.AllowGrayed = true;
							checkOrangeFlag.CheckState = CheckState.Indeterminate;
						}
						if (nh.Flags[3] != hole.Flags[3]) {
							checkRedFlag.Properties.AllowGrayed = true;
							checkRedFlag.CheckState = CheckState.Indeterminate;
						}
						if (nh.DrillFromBench != hole.DrillFromBench) {
							chkFixBench.Properties.AllowGrayed = true;
							chkFixBench.CheckState = CheckState.Indeterminate;
						}
						if (nh.DrillSurface != hole.DrillSurface) {
							cbxDrillFloor.Mixed = true;
						}
						if (nh.MaintainTrack != hole.MaintainTrack) {
							chkMaintainPlane.Properties.AllowGrayed = true;
							chkMaintainPlane.CheckState = CheckState.Indeterminate;
						}
						if (nh.DesignLength != null && hole.DesignLength != null && ((Math.Abs(nh.DesignLength.Value - hole.DesignLength.Value)) > 0.001))
							editDesignLength.Mixed = true;
						if (nh.AdjustedDesignLength != null && hole.AdjustedDesignLength != null && ((Math.Abs(nh.AdjustedDesignLength.Value - hole.AdjustedDesignLength.Value)) > 0.001))
							editDesignAdjustedLength.Mixed = true;
						if ((Math.Abs(nh.Angle - hole.Angle)) > 0.001)
							editDesignAngle.Mixed = true;
						if ((Math.Abs(nh.Bearing - hole.Bearing)) > 0.001)
							editDesignBearing.Mixed = true;
						// Sub-drill and bench height treat null as 0, so a null value and a 0
						// value match.
						if ((Math.Abs(nh.DesignSubDrill.GetValueOrDefault() - hole.DesignSubDrill.GetValueOrDefault())) > 0.001)
							editDesignSubdrill.Mixed = true;
						if ((Math.Abs(nh.DesignBenchHeight.GetValueOrDefault() - hole.DesignBenchHeight.GetValueOrDefault())) > 0.001)
							editDesignBench.Mixed = true;
						// Grade RL, design diameter, temperature, specific energy and measured
						// length and diameter are also mixed when exactly one of the two values is
						// null.
						if (((nh.DesignGradeRL != null) && (hole.DesignGradeRL != null) && ((Math.Abs(nh.DesignGradeRL.Value - hole.DesignGradeRL.Value)) > 0.001)) ||
						    ((nh.DesignGradeRL != null) != (hole.DesignGradeRL != null))) {
							editDesignRL.Mixed = true;
						}
						if (((nh.DesignDiameter != null) && (hole.DesignDiameter != null) && ((Math.Abs(nh.DesignDiameter.Value - hole.DesignDiameter.Value)) > 0.001)) ||
						    ((nh.DesignDiameter != null) != (hole.DesignDiameter != null))) {
							editDesignDiameter.Mixed = true;
						}
						
						// When drill methods differ, no single method can be shown. The mixed
						// marker appears and design length editing is turned off.
						if (nh.DrillMethod != hole.DrillMethod) {
							btnDrillMethodMixed.Visible = true;
							editDesignLength.Enabled = false;
						}
						// Wetness is compared against the checkbox, which holds the first hole's
						// AssumeWet, and not against the first hole's wet state. A mismatch makes
						// the checkbox indeterminate, even though the group branch had disallowed
						// the grayed state.
						if ((nh.WetState == CommonDesign.WetStateType.KnownWater) != chkIsWet.Checked) {
							chkIsWet.Properties.AllowGrayed = true;
							chkIsWet.CheckState = CheckState.Indeterminate;
						}
						// Water is mixed when the two holes differ in whether AmtWaterEx is null,
						// or when their DepthToWaterEx values differ by more than 0.001, with null
						// read as 0.
						if (((nh.AmtWaterEx != null) != (hole.AmtWaterEx != null)) || (Math.Abs(nh.DepthToWaterEx.GetValueOrDefault() - hole.DepthToWaterEx.GetValueOrDefault()) > 0.001))
							editWater.Mixed = true;
						if (((nh.WetSidesEx != null) != (hole.WetSidesEx != null)) || (Math.Abs(nh.WetSidesEx.GetValueOrDefault() - hole.WetSidesEx.GetValueOrDefault()) > 0.001))
							editWetSides.Mixed = true;
						if (((nh.Temperature != null) && (hole.Temperature != null) && ((Math.Abs(nh.Temperature.Value - hole.Temperature.Value)) > 0.001)) ||
						    ((nh.Temperature != null) != (hole.Temperature != null))) {
							editTemp.Mixed = true;
						}
						if (((nh.SpecificEnergy != null) != (hole.SpecificEnergy != null)) || ((nh.SpecificEnergy != null) && (hole.SpecificEnergy != null) && ((Math.Abs(nh.SpecificEnergy.Value - hole.SpecificEnergy.Value)) > 0.001)))
							editSpecificEnergy.Mixed = true;
						if (nh.IsAbandoned != hole.IsAbandoned)
							ucCheckAbandoned.Mixed = true;
						if (nh.IsPotentialMisfire != hole.IsPotentialMisfire)
							ucPotentialMisfire.Mixed = true;
						if (((nh.MeasuredLength != null) && (hole.MeasuredLength != null) && ((Math.Abs(nh.MeasuredLength.Value - hole.MeasuredLength.Value)) > 0.001)) ||
						    ((nh.MeasuredLength != null) != (hole.MeasuredLength != null))) {
							editMeasuredLength.Mixed = true;
						}
						if (((nh.MeasuredDiameter != null) && (hole.MeasuredDiameter != null) && ((Math.Abs(nh.MeasuredDiameter.Value - hole.MeasuredDiameter.Value)) > 0.001)) ||
						    ((nh.MeasuredDiameter != null) != (hole.MeasuredDiameter != null))) {
							editMeasuredDia.Mixed = true;
						}
						if (nh.NotDrilled != hole.NotDrilled)
							ucCheckNotDrilled.Mixed = true;
						// When the holes differ in their ignore-above setting, the mixed label is
						// shown and the combo is disabled, so the first hole's index is not
						// applied to every hole.
						if (nh.IgnoreInterceptsAbove != hole.IgnoreInterceptsAbove) {
							labIgnoreMixed.Visible = true;
							cbxIgnoreIntercepts.Enabled = false;
						}
					}
				}
				// This is called once, after every hole has been compared, and still inside the
				// SPHole branch.
				SetGammaEnabled();
			}
			// These final steps run whether or not the first entity was an SPHole. The last
			// UpdateEnableState sees _Setup false and the controls fully filled.
			panelControl6.Visible = false;
			_Setup = false;
			UpdateEnableState();
		}
		#endregion
	}
}
