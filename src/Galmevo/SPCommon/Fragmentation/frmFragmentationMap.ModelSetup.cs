/*
 * Supplies this form's drawing objects, handles its notifications and settings popup, and edits a
 * Swebrec base case. ViewObjects passes the blast's non-hole objects through, then adds
 * fragmentation objects for each visible hole, coloured from mapColors. GetArea works out a hole's
 * area from its Voronoi cell, clipped to the blast boundary. The colour handlers rebuild the map
 * data and redraw, and cancelling or closing the popup puts back the saved settings. The Swebrec
 * handlers copy values between the spin editors and _BaseCase/_Domain through SetControls and
 * GetControls, with _ManualSet stopping the edit handlers from reacting to those copies, and
 * redraw the size-distribution chart whenever a parameter changes.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using C5;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors.Controls;
using Galmevo.EVLibrary.Clipper;
using Galmevo.RMLibrary.Forms;
using OpenTK;
using SPCosmos;
using Galmevo.CommonDesign.Forms;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.RMLibrary.Classes;
using Galmevo.CommonDesign.Classes;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.CommonDesign;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Interfaces;
using DevExpress.XtraBars;
using Calnoza.Utils;

namespace Galmevo.SPCommon.Fragmentation
{
#pragma warning disable OPENDESIGN0002
    public partial class frmFragmentationMap : XtraForm, IEntityOwner, IFormTranslationCheck, INotifyObserver, IDelaunayLookup
#pragma warning restore OPENDESIGN0002
    {
        #region IDataView Implementation

        /// <summary>
        /// Every call throws NotSupportedException, so views cannot be attached to this form
        /// through this member.
        /// </summary>
        public void AttachView(IDataView view)
        {
            throw new NotSupportedException();
        }

        public void ReleaseView(IDataView view)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Calculations cannot be attached either; each of these members throws.
        /// </summary>
        public void AttachCalculation(ICalculation calculation)
        {
            throw new NotSupportedException();
        }

        public void ReleaseCalculation(ICalculation calculation)
        {
            throw new NotSupportedException();
        }

        public void ReleaseAll()
        {
            throw new NotSupportedException();
        }

        public void Invalidate(IInvalidationSet mask)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds what a view draws. Blast objects come first, then one collar-and-indicator object
        /// for every visible hole, then one track object for every visible hole. The collar objects
        /// for all holes are emitted before any track object.
        /// </summary>
        public IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
        {
            // These two flags are local and fixed at false, so abandoned and not-drilled holes are
            // always handed to the hole objects with both options off.
            bool _ShowAbandoned = false;
            bool _ShowNotDrilled = false;
            // Zone-of-influence drawing is on only when the results' mapping display mode asks for
            // it.
            bool _ZoneOfInfluence = _ModelData.Results.MappingDisplayMode == FragmentationMappingDisplayMode.ZoneOfInfluence;

            // When _ShowCollarsOnly is set, the blast's own objects are left out entirely and only
            // the hole objects below are returned.
            if (_ShowCollarsOnly == false)
            {
                foreach (EVBaseViewObject baseViewObject in _Blast.ViewObjects(view))
                {
                    // Hole entities are skipped here because the fragmentation hole objects below
                    // draw the holes instead.
                    if (baseViewObject.Entity is BaseHole) continue;
                    yield return baseViewObject;
                }
            }

            // A lazy query: each of the two loops below runs it again, so IsVisible is checked
            // once per hole per loop.
            var lstHoles = _Blast.Holes().OfType<SPHole>().Where(h => h.IsVisible());

            foreach (SPHole h in lstHoles)
            {
                // A hole with no entry in mapColors is drawn with Color.Transparent.
                yield return new SPFragmentationHoleViewObj(h, view, _ZoneOfInfluence, _ShowAbandoned, _ShowNotDrilled, SPFragmentationHoleViewObj.DrawElements.Collar | SPFragmentationHoleViewObj.DrawElements.Indicator, mapColors.ContainsKey(h) ? mapColors[h] : Color.Transparent);
            }

            foreach (SPHole h in lstHoles)
            {
                yield return new SPFragmentationHoleViewObj(h, view, _ZoneOfInfluence, _ShowAbandoned, _ShowNotDrilled, SPFragmentationHoleViewObj.DrawElements.Track, mapColors.ContainsKey(h) ? mapColors[h] : Color.Transparent);
            }
        }

        /// <summary>
        /// Asks for an update when any one of the timing, layer-property or layer flags is invalid.
        /// Other flags are ignored.
        /// </summary>
        public bool NeedsUpdate(IInvalidationSet mask)
        {
            return (mask.IsInvalid(SPInvalidationSet.INVLD_TIMING) ||
                    mask.IsInvalid(SPInvalidationSet.INVLD_LAYERPROPS) ||
                    mask.IsInvalid(SPInvalidationSet.INVLD_LAYERS));
        }

        /// <summary>
        /// Takes the origin of the first node whose GetOrigin returns a value. If the blast has no
        /// nodes, or none has an origin, it falls back to a new default T3DVector.
        /// </summary>
        public T3DVector CoordinateOrigin()
        {
            T3DVector origin = null;
            foreach (BaseNode node in _Blast.Nodes)
            {
                if (origin == null && node.GetOrigin() != null)
                {
                    origin = node.GetOrigin();
                    break;
                }
            }
            if (origin == null)
            {
                origin = new T3DVector();
            }
            return origin;
        }
        #endregion

        /// <summary>
        /// Empty body; calling it does nothing, whatever inUndo is.
        /// </summary>
        public void RefreshViews(bool inUndo = false)
        {
        }

        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenDetailsWindow();
        }

        /// <summary>
        /// Creates the result window only once and sets its Blast only at that point. Later calls
        /// reuse the same instance and only show it again, owned by this form, when it is hidden.
        /// </summary>
        private void OpenDetailsWindow()
        {
            if (_frmFragmentationResult == null)
            {
                _frmFragmentationResult = new frmFragmentationResult();
                _frmFragmentationResult.Blast = _Blast;
            }
            if (_frmFragmentationResult.Visible == false)
            {
                _frmFragmentationResult.Show(this);
            }
        }


#pragma warning disable OPENDESIGN0002
        public void Notification(NotificationMessage anObject)
#pragma warning restore OPENDESIGN0002
        {


            // This check stands alone, so a selection change redraws straight away even if a later
            // branch also matches the message.
            if (anObject is NotificationSelectionChanged)
            {
                glControl.RefreshViewImmediate(null);
            }
            if (anObject is NotificationDoubleClick)
            {
                BaseEntity entity = (anObject as NotificationDoubleClick)._Entity;
                // A double-click opens the details window only when it carries an entity; one
                // without an entity does nothing.
                if (entity != null)
                {
                    OpenDetailsWindow();
                    return;
                }
            }
            else if (anObject is NotificationRockChanged)
            {

                // Fills the material-type map with data from the rock library entry whose id it
                // holds. If the manager has no rock with that id, the map is left unchanged.
                MaterialTypeBaseCaseMap map = (anObject as NotificationRockChanged)._Map;
                RMRockClass rock = _RockClassMgr.GetRock(map.RockId);
                if (rock != null)
                {
                    map.PopulateRock(rock);
                }
            }

        }

        /// <summary>
        /// After a grid edit, posts a rock-changed notification carrying the edited row's map. The
        /// Notification handler above then fills that map from the rock library.
        /// </summary>
        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            NotificationMgr.PostNotification(new NotificationRockChanged((MaterialTypeBaseCaseMap)gridView1.GetRow(e.RowHandle)));
        }

        private void colorEditFinest_EditValueChanged(object sender, EventArgs e)
        {
            // Each colour change rebuilds the map data at once and invalidates the view, so the
            // user sees a live preview before confirming.
            _FinestColor = ((ColorEdit)sender).Color;
            PopulateMapData();
            glControl.InvalidateView();
        }

        private void colorEditCoarsest_EditValueChanged(object sender, EventArgs e)
        {
            _CoarsestColor = ((ColorEdit)sender).Color;
            PopulateMapData();
            glControl.InvalidateView();
        }

        private void btnMappingSettingsCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before the popup is hidden. If the hide raises CloseUp, that handler
            // sees the flag and skips its own restore.
            _UserCloseSettingsPopup = true;
            popupMappingSettings.HidePopup();
            // Puts back the colours, sizes and indicator size saved in the _Save fields, then
            // rebuilds the map and redraws.
            _FinestColor = _SaveFinestColor;
            _CoarsestColor = _SaveCoarsestColor;
            _FinestSize = _SaveFinestSize;
            _CoarsestSize = _SaveCoarsestSize;
            _Blast.UserSettings.FragmentationIndicatorSize = GetIndicatorSize(_SaveFragmentationIndicatorSize);
            PopulateMapData();
            glControl.InvalidateView();
        }

        private void colorEditFinest_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Shows the colour as #RRGGBB in upper-case hex with alpha dropped. For example,
            // R=255, G=128, B=0 displays as "#FF8000".
            Color c = (Color)e.Value;
            e.DisplayText = String.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
        }

        private void colorEditCoarsest_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            Color c = (Color)e.Value;
            e.DisplayText = String.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
        }

        private void popupMappingSettings_CloseUp(object sender, EventArgs e)
        {
            // Closing the popup any way other than through the cancel button reverts the settings
            // the same way. This path also refreshes the export tooltip, which the cancel button
            // does not.
            if (_UserCloseSettingsPopup == false)
            {
                _FinestColor = _SaveFinestColor;
                _CoarsestColor = _SaveCoarsestColor;
                _FinestSize = _SaveFinestSize;
                _CoarsestSize = _SaveCoarsestSize;
                _Blast.UserSettings.FragmentationIndicatorSize = GetIndicatorSize(_SaveFragmentationIndicatorSize);
                PopulateMapData();
                glControl.InvalidateView();

                SetExportResultsTooltip();
            }
        }

        private void btnRockManager_Click(object sender, EventArgs e)
        {
            bool SO = false;
            // The rock manager may add, edit or remove rocks, so the combo is refilled afterwards.
            // The current rock is then selected again using the manager's instance for the same
            // GlobalId.
            RMLibrary.Forms.frmRockResourceMgr.Execute(this, SO, _RockClassMgr);
            PopulateRockCombo();
            if (_Rock != null)
            {
                comboRock.SelectedItem = _RockClassMgr.GetRock(_Rock.GlobalId);
            }

            // Clearing the data source first, then setting the list again, makes the lookup editor
            // rebind to the updated rock list.
            repositoryItemLookUpEdit1.DataSource = null;
            repositoryItemLookUpEdit1.DataSource = _RockClassMgr.Rocks;
        }

        /// <summary>
        /// Reports whether the base-case loading has an explosive deck without usable explosive
        /// data.
        /// </summary>
        private bool BaseCaseInvalidExplosives()
        {
            return InvalidExplosives(_BaseCase.Domain.Loading);
        }

        private bool BlastInvalidExplosives()
        {
            // True if any hole in the blast fails the check below; false for a blast with no
            // holes.
            return _Blast.Holes().Any(x => InvalidExplosives(x.Loading));
        }

        /// <summary>
        /// Skips non-explosive decks. Fails only when an explosive has neither CPEX nor IDEX
        /// records; a loading with no explosive decks passes.
        /// </summary>
        private bool InvalidExplosives(HoleLoading loading)
        {
            return loading.Decks.Where(x => !x.IsNonExplosive)
                                .Any(x => !x.Explosive.HasCpexRecords() && !x.Explosive.HasIdexRecords());
        }

        /// <summary>
        /// Collects the distinct material types used by the blast's holes. Each must index an entry
        /// in the map that has a rock. For example, with three map entries, a hole of type 3 makes
        /// this return false. With no holes it returns true.
        /// </summary>
        private bool AllMaterialTypesSpecified()
        {
            int[] types =
                _Blast.GetHoleList(false).Select(x => x.MaterialType).Distinct().ToArray();
            foreach (int type in types)
            {
                if (type >= _ModelData.MaterialTypeMgr.Map.Count || _ModelData.MaterialTypeMgr.Map[type].Rock == null)
                {
                    return false;
                }
            }
            return true;
        }

        private void btnUpdateBaseCaseFromLibrary_Click(object sender, EventArgs e)
        {
            // Refreshes every map entry from the current rock library. Entries whose rock id is
            // not in the manager keep their old data.
            foreach (MaterialTypeBaseCaseMap map in _ModelData.MaterialTypeMgr.Map)
            {
                RMRockClass rock = _RockClassMgr.GetRock(map.RockId);
                if (rock != null)
                {
                    map.PopulateRock(rock);
                }
            }

            repositoryItemLookUpEdit1.DataSource = null;
            repositoryItemLookUpEdit1.DataSource = _RockClassMgr.Rocks;
            // Rebinds the lookup list, then refreshes the grid so the changed map rows are shown.
            gridMaterialTypeMap.RefreshDataSource();
        }

        private void mnuToolsSaveFragmentationCurve_ItemClick(object sender, ItemClickEventArgs e)
        {
            string description;
            // Cancelling the description prompt saves nothing.
            if (InputBoxEnh.Show(StrResources.stFragmentationCurveDescription, out description) == DialogResult.Cancel)
            {
                return;
            }
            // The saved curve is built from the current model's summary results, not from the
            // Swebrec spin editors.
            FragmentationResultCurve curve = new FragmentationResultCurve(_ModelData.Results?.SummaryResults.AsEnumerable());
            curve.Description = description;
            FragmentationResultCurve.PutFragmentationResultCurve(this, curve);
        }

        private void mnuToolsLoadFragmentationCurve_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A null result means nothing was picked. Otherwise the curve is added to the series
            // shown on the results graph.
            FragmentationResultCurve curve = FragmentationResultCurve.GetFragmentationResultCurve(this);
            if (curve == null) return;
            _FragmentationSeries.Add(curve);
            PopulateResultsGraph();
            UpdateEnableState();
        }

        private void mnuToolsRemoveFragmentationCurve_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<int> indexList;
            // The dialog returns the indexes of the series to keep.
            if (frmManageFragmentationCurves.Execute(this, _FragmentationSeries, out indexList))
            {
                // Walks backwards so that removing an item does not shift indexes not yet visited.
                // For example, with four series and [0, 2] kept, index 3 is removed, then index 1.
                for (int index = _FragmentationSeries.Count - 1; index >= 0; index--)
                {
                    if (indexList.IndexOf(index) == -1)
                    {
                        _FragmentationSeries.RemoveAt(index);
                    }
                }
                PopulateResultsGraph();
                UpdateEnableState();
            }
        }
        #region SWEBREC
        /// <summary>
        /// Copies _BaseCase and _Domain into the editors, converting to display units. _ManualSet
        /// stays true throughout so the burden, spacing, ratio and geometry handlers ignore these
        /// changes.
        /// </summary>
        private void SetControls()
        {
            _ManualSet = true;
            if (_Rock != null)
            {
                comboRock.SelectedItem = _RockClassMgr.GetRock(_Rock.GlobalId);
            }

            editDescription.EditValue = _BaseCase.Description;
            spinBurden.EditValue = UnitsMgr.Convert(_Domain.Burden, UnitType.Length);
            spinSpacing.EditValue = UnitsMgr.Convert(_Domain.Spacing, UnitType.Length);
            // The ratio is spacing over burden, shown as 0 when burden is 0 so the division never
            // runs on zero.
            spinRatio.EditValue = (_Domain.Burden == 0) ? 0 : _Domain.Spacing / _Domain.Burden;
            chkStaggered.Checked = _Domain.Staggered;
            spinHoleAngle.EditValue = UnitsMgr.Convert(_Domain.Angle, UnitType.Angle);
            spinSubdrill.EditValue = UnitsMgr.Convert(_Domain.Subdrill, UnitType.Length);
            spinFaceHeight.EditValue = UnitsMgr.Convert(_Domain.FaceHeight, UnitType.Length);
            spinDiameter.EditValue = UnitsMgr.Convert(_Domain.Diameter, UnitType.Diameter);
            editSDDrillAccuracy.EditValue = UnitsMgr.Convert(_Domain.StdDevDrillAccuracy, UnitType.Length);

            // RockQualityMethod 0, 1 and 2 select the specify, calculate-from-rock and
            // calibrate-from-data options in that order.
            radSpecifyParameters.Checked = _BaseCase.RockQualityMethod == 0;
            radCalculateFromRock.Checked = _BaseCase.RockQualityMethod == 1;
            radCalibrateFromData.Checked = _BaseCase.RockQualityMethod == 2;

            // Metric units show sizes with no decimals and others with two. The format strings
            // become "f0" or "f2".
            int prec = UnitsMgr.IsMetric ? 0 : 2;

            string spinFormat = "f" + prec;
            spinMaxSize.Properties.DisplayFormat.FormatString = spinMaxSize.Properties.EditFormat.FormatString = spinMaxSize.Properties.EditMask = spinFormat;
            spinX50.Properties.DisplayFormat.FormatString = spinX50.Properties.EditFormat.FormatString = spinX50.Properties.EditMask = spinFormat;
            // Stored Swebrec sizes are multiplied by 10 before unit conversion; GetControls
            // divides by 10 on the way back. For example, a stored X50 of 2.5 becomes 25 before
            // conversion.
            spinMaxSize.EditValue = Math.Round(UnitsMgr.Convert(_BaseCase.SwebrecXMax * 10.0, UnitType.FragmentationMeasure), prec);
            spinUndulationParameter.EditValue = _BaseCase.SwebrecUndulation;
            spinX50.EditValue = Math.Round(UnitsMgr.Convert(_BaseCase.SwebrecX50 * 10.0, UnitType.FragmentationMeasure), prec);

            // Hands the current loading to the chart, then sets its length from the geometry
            // editors.
            loadingChart1.Loading = _Domain?.Loading;
            SetLoadingChartLength();

            _ManualSet = false;
        }

        /// <summary>
        /// Inverse of SetControls: converts editor values back to internal units and writes them
        /// into _Domain and _BaseCase.
        /// </summary>
        private void GetControls()
        {
            _BaseCase.Description = editDescription.Text;
            _Domain.Burden = UnitsMgr.ConvertExternal(Convert.ToDouble(spinBurden.Value), UnitType.Length);
            _Domain.Spacing = UnitsMgr.ConvertExternal(Convert.ToDouble(spinSpacing.Value), UnitType.Length);
            _Domain.Staggered = chkStaggered.Checked;
            _Domain.Angle = UnitsMgr.ConvertExternal(Convert.ToDouble(spinHoleAngle.Value), UnitType.Angle);
            _Domain.Subdrill = UnitsMgr.ConvertExternal(Convert.ToDouble(spinSubdrill.Value), UnitType.Length);
            _Domain.FaceHeight = UnitsMgr.ConvertExternal(Convert.ToDouble(spinFaceHeight.Value), UnitType.Length);
            _Domain.Diameter = UnitsMgr.ConvertExternal(Convert.ToDouble(spinDiameter.Value), UnitType.Diameter);
            _Domain.StdDevDrillAccuracy = UnitsMgr.ConvertExternal(Convert.ToDouble(editSDDrillAccuracy.Value), UnitType.Length);
            // The three Swebrec parameters are read back only in specify mode. In the other modes
            // the base case keeps the values it got from calculation or calibration.
            if (radSpecifyParameters.Checked)
            {
                _BaseCase.SwebrecUndulation = Convert.ToDouble(spinUndulationParameter.Value);
                _BaseCase.SwebrecX50 = (UnitsMgr.ConvertExternal(Convert.ToDouble(spinX50.Value), UnitType.FragmentationMeasure) / 10.0);
                _BaseCase.SwebrecXMax = (UnitsMgr.ConvertExternal(Convert.ToDouble(spinMaxSize.Value), UnitType.FragmentationMeasure) / 10.0);
            }
            if (radSpecifyParameters.Checked)
            {
                _BaseCase.RockQualityMethod = 0;
            }
            else if (radCalibrateFromData.Checked)
            {
                _BaseCase.RockQualityMethod = 2;
            }
            else
            {
                _BaseCase.RockQualityMethod = 1;
            }
        }

        /// <summary>
        /// Charge-column length in display units: face height divided by the cosine of the hole
        /// angle, plus subdrill. Only the angle is converted to internal units before Math.Cos. For
        /// example, face height 10 at angle 0 with subdrill 1 gives 11.
        /// </summary>
        private double HoleLength
        {
            get
            {
                double faceHeight = Convert.ToDouble(spinFaceHeight.Value);
                double subdrill = Convert.ToDouble(spinSubdrill.Value);
                double angle = UnitsMgr.ConvertExternal(Convert.ToDouble(spinHoleAngle.Value), UnitType.Angle);
                return (faceHeight / Math.Cos(angle)) + subdrill;
            }
        }

        /// <summary>
        /// Same slanted face-height length as HoleLength but without the subdrill, so it marks
        /// where the grade lies along the hole.
        /// </summary>
        private double Grade
        {
            get
            {
                double faceHeight = Convert.ToDouble(spinFaceHeight.Value);
                double angle = UnitsMgr.ConvertExternal(Convert.ToDouble(spinHoleAngle.Value), UnitType.Angle);
                return faceHeight / Math.Cos(angle);
            }
        }

        /// <summary>
        /// Converts both display-unit lengths to internal units, stores them on the domain loading,
        /// and redraws the loading chart.
        /// </summary>
        private void SetLoadingChartLength()
        {
            _Domain.Loading.Grade = UnitsMgr.ConvertExternal(Grade, UnitType.Length);
            _Domain.Loading.Length = UnitsMgr.ConvertExternal(HoleLength, UnitType.Length);
            loadingChart1.Refresh();
        }

        private void spinBurden_EditValueChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
            {
                return;
            }

            // Works out the ratio again from the current burden and spacing. For example, burden 4
            // and spacing 5 give 1.25.
            double burden = Convert.ToDouble(spinBurden.Value);
            double spacing = Convert.ToDouble(spinSpacing.Value);

            // _ManualSet is raised around the write so the ratio handler does not in turn rewrite
            // spacing.
            _ManualSet = true;
            spinRatio.EditValue = (burden == 0) ? 0 : spacing / burden;
            _ManualSet = false;
        }

        private void spinSpacing_EditValueChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
            {
                return;
            }

            // Same ratio update as for a burden change, with the same guard against a loop.
            double burden = Convert.ToDouble(spinBurden.Value);
            double spacing = Convert.ToDouble(spinSpacing.Value);

            _ManualSet = true;
            spinRatio.EditValue = (burden == 0) ? 0 : spacing / burden;
            _ManualSet = false;
        }

        private void checkRatio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// Face height, subdrill and angle all feed HoleLength and Grade, so each change updates
        /// the loading lengths and the chart.
        /// </summary>
        private void spinHoleAngle_EditValueChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
            {
                return;
            }
            SetLoadingChartLength();
        }

        private void spinSubdrill_EditValueChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
            {
                return;
            }
            SetLoadingChartLength();
        }

        private void spinFaceHeight_EditValueChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
            {
                return;
            }
            SetLoadingChartLength();
        }

        private void btnEditLoading_Click(object sender, EventArgs e)
        {
            // Pushes the current geometry into the loading before the editor opens, so the deck
            // editor works on the hole length and diameter now shown.
            _Domain.Loading.Length = UnitsMgr.ConvertExternal(HoleLength, UnitType.Length);
            _Domain.Loading.Diameter = UnitsMgr.ConvertExternal(Convert.ToDouble(spinDiameter.Value), UnitType.Diameter);

            int properties = 96;
            MwdProfileAlternative profileAlternative;
            // Whether the editor offers only CPEX explosives follows the checkbox on this form.
            frmEditExplLoadingDlg.Execute(this, _Domain.Loading, properties, null, out profileAlternative, StrResources.stEditLoading, null, checkOnlyCpexExplosives.Checked, null, null);
            loadingChart1.Refresh();
        }

        private void btnConfigureDataPairs_Click(object sender, EventArgs e)
        {
            // When the data-pairs dialog confirms, the fitted parameters are copied into the
            // spins. Each assignment also triggers a redraw from the controls, and the graph is
            // then drawn once more from the model.
            if (frmFragmentationData.Execute(this, _BaseCase))
            {
                spinMaxSize.EditValue = UnitsMgr.Convert(_BaseCase.SwebrecXMax * 10.0, UnitType.FragmentationMeasure);
                spinUndulationParameter.EditValue = _BaseCase.SwebrecUndulation;
                spinX50.EditValue = UnitsMgr.Convert(_BaseCase.SwebrecX50 * 10.0, UnitType.FragmentationMeasure);
                PopulateGraphFromModel();
            }
        }

        private void btnCalculateFromRock_Click(object sender, EventArgs e)
        {
            // A zero relative weight strength on the domain aborts the calculation with a message
            // before any control value is read back.
            if (_Domain.RelativeWeightStrength == 0.0)
            {
                XtraMessageBox.Show(StrResources.stFragCalcZeroRWEE);
                return;
            }
            CalculateSwebrec();
            PopulateGraphFromModel();
        }

        private void radSpecifyParameters_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void radCalculateFromRock_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void radCalibrateFromData_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// The reverse link: a new ratio sets spacing to ratio times burden. For example, ratio
        /// 1.25 with burden 4 gives spacing 5. The guard stops the spacing handler from
        /// recalculating the ratio.
        /// </summary>
        void spinRatio_EditValueChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
            {
                return;
            }

            double burden = Convert.ToDouble(spinBurden.Value);
            double ratio = Convert.ToDouble(spinRatio.Value);

            _ManualSet = true;
            spinSpacing.EditValue = ratio * burden;
            _ManualSet = false;
        }

        /// <summary>
        /// A diameter change goes straight into the loading; it does not change HoleLength.
        /// </summary>
        private void spinDiameter_EditValueChanged(object sender, EventArgs e)
        {
            if (_ManualSet)
            {
                return;
            }
            _Domain.Loading.Diameter = UnitsMgr.ConvertExternal(Convert.ToDouble(spinDiameter.Value), UnitType.Diameter);
            loadingChart1.Refresh();
        }

        /// <summary>
        /// GetControls runs first so the calculation uses what is currently in the editors. The
        /// results are then written back to the spins, which also redraws the chart.
        /// </summary>
        private void CalculateSwebrec()
        {
            GetControls();

            _BaseCase.CalculateSwebrec();

            spinMaxSize.EditValue = (UnitsMgr.Convert(_BaseCase.SwebrecXMax * 10.0, UnitType.FragmentationMeasure));
            spinUndulationParameter.EditValue = _BaseCase.SwebrecUndulation;
            spinX50.EditValue = (UnitsMgr.Convert(_BaseCase.SwebrecX50 * 10.0, UnitType.FragmentationMeasure));

            UpdateEnableState();
        }

        /// <summary>
        /// Draws series 0 from the parameters stored in the base case, then applies the chart's
        /// current graphing mode.
        /// </summary>
        private void PopulateGraphFromModel()
        {
            PopulateGraph(new FragmentationResultItem(_BaseCase.SwebrecUndulation, _BaseCase.SwebrecX50, _BaseCase.SwebrecXMax).Results, chartSwebrecResults.Series[0]);
            ApplyGraphingMode(chartSwebrecResults);
        }

        /// <summary>
        /// Draws the same curve from the unsaved editor values, using the same divide-by-10
        /// conversion as GetControls, so edits preview before they are stored.
        /// </summary>
        private void PopulateGraphFromControls()
        {
            var X50 = (UnitsMgr.ConvertExternal(Convert.ToDouble(spinX50.Value), UnitType.FragmentationMeasure) / 10.0);
            var XMax = (UnitsMgr.ConvertExternal(Convert.ToDouble(spinMaxSize.Value), UnitType.FragmentationMeasure) / 10.0);

            PopulateGraph(
                new FragmentationResultItem(
                    Convert.ToDouble(spinUndulationParameter.Value),
                    X50, XMax).Results,               chartSwebrecResults.Series[0]);
            ApplyGraphingMode(chartSwebrecResults);
        }

        /// <summary>
        /// These three handlers have no _ManualSet guard, so the chart also redraws while
        /// SetControls loads values.
        /// </summary>
        private void spinMaxSize_EditValueChanged(object sender, EventArgs e)
        {
            PopulateGraphFromControls();
        }

        private void spinX50_EditValueChanged(object sender, EventArgs e)
        {
            PopulateGraphFromControls();
        }

        private void spinUndulationParameter_EditValueChanged(object sender, EventArgs e)
        {
            PopulateGraphFromControls();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = SwebrecBaseCase.FILE_EXTENSION;
                dlg.Filter = Utilities.BuildFilter(StrResources.stFragmentationBaseCaseFiles, SwebrecBaseCase.FILE_FILTER);

                if (dlg.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                // The file is loaded into a separate object and its data copied into the existing
                // _BaseCase, so the same base case instance is kept. The editors are then reloaded
                // from it.
                SwebrecBaseCase importedCase = SwebrecBaseCase.FromFile(dlg.FileName, BlastContext.Context.Resources);
                _BaseCase.AssignData(importedCase);
                SetControls();
                UpdateEnableState();
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // GetControls runs before the dialog so the saved file holds current edits even if the
            // user never confirmed them elsewhere.
            GetControls();
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = SwebrecBaseCase.FILE_EXTENSION;
                dlg.Filter = Utilities.BuildFilter(StrResources.stFragmentationBaseCaseFiles, SwebrecBaseCase.FILE_FILTER);
                // The trimmed description is offered as the default file name.
                dlg.FileName = editDescription.Text.Trim();

                if (dlg.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                string fileName = dlg.FileName;
                _BaseCase.SaveToFile(fileName, BlastContext.Context.Resources);
                UpdateEnableState();
            }
        }

        private void editDescription_EditValueChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void btnSaveFragmentationResult_Click(object sender, EventArgs e)
        {
            string description;
            if (InputBoxEnh.Show(
                    StrResources.stFragmentationCurveDescription,
                    out description) == DialogResult.Cancel)
            {
                return;
            }
            // Builds a curve from the three parameters shown in the editors. Nothing is written
            // into the base case.
            double x50 = (UnitsMgr.ConvertExternal(Convert.ToDouble(spinX50.Value), UnitType.FragmentationMeasure) / 10.0);
            double xMax = (UnitsMgr.ConvertExternal(Convert.ToDouble(spinMaxSize.Value), UnitType.FragmentationMeasure) / 10.0);

            FragmentationResultCurve curve =
                    new FragmentationResultCurve(Convert.ToDouble(spinUndulationParameter.Value), x50, xMax);
            
            curve.Description = description;
            FragmentationResultCurve.PutFragmentationResultCurve(this, curve);
        }

        private void comboRock_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection that is not an RMRockClass, or no selection, sets the base-case rock to
            // null.
            _BaseCase.Rock = comboRock.SelectedItem as RMRockClass;
        }

        #endregion SWEBREC

        #region IDelaunayLookup Implementation

        /// <summary>
        /// Returns null when there is no triangulation or the hole has no vertex in the lookup.
        /// Otherwise returns the hole's Voronoi cell, clipped to the blast boundary.
        /// </summary>
        List<T3DVector> GetVoronoiRegion(SPHole hole)
        {
            if (_Delaunay == null || !_DelaunayLookup.ContainsKey(hole))
            {
                return null;
            }

            // Clipping uses only the first boundary polygon.
            var polygon = _Delaunay.GetVoronoiPolygon(_DelaunayLookup[hole]).ToList();

            // If the blast boundary isn't available or there is no intersect, return the polygon
            if (_BlastBounds == null || _BlastBounds.Count == 0) return polygon;

            // Perform intersection clip against blast boundary
            var clip = ClipperInterface.Intersection(polygon, _BlastBounds[0].CoordsList);
            
            // When the clip yields several pieces, only the first one is kept as the hole's
            // region.
            if (clip.Count == 0) return polygon; // no intersect so return polygon
            return clip[0];
        }

        /// <summary>
        /// Null means no region is available for the hole; otherwise the planar area of its cell is
        /// returned.
        /// </summary>
        public double? GetArea(SPHole hole)
        {
            var polygon = GetVoronoiRegion(hole);
            if (polygon != null) return Galmevo.EVLibrary.EVGeometricAlgor.Get2DArea(polygon);
            return null;
        }
        #endregion
    }
}
