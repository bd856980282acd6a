/*
 * Copies the values in the hole editor's controls back onto the selected holes and reacts to the
 * dialog's buttons and check boxes. UpdateHole writes each editor that is enabled and not showing
 * a Mixed value into an SPHole. It then re-drills the hole, reapplies length rules and restores
 * the loading factors saved beforehand, and finally echoes the recalculated values back into the
 * editors. Shared flags link the handlers. _Setup mutes reactions while the form is being filled,
 * and chkIsWet_CheckedChanged sets _IsWetEditted so the wet flag is written only after the user
 * touches it. btnEmpty_Click sets _AvoidRules, and UpdateHole clears it and _MaintainGradeRL at
 * the end, so both last for one update. btnApply_Click checks water, wet sides and grade RL
 * against the measured length and design collar before it calls UpdateEntities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using DevExpress.XtraEditors;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Calnoza.WinForms;
using DevExpress.XtraTreeList.Nodes;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Interfaces;
using QuateLio;
using Calnoza.Utils;
using Galmevo.SPCommon.Properties;
using Galmevo.WinForms;
using DevExpress.XtraCharts;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using Rectangle = System.Drawing.Rectangle;
using IBlastHoleData = Galmevo.CommonDesign.Interfaces.IBlastHoleData;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Summary description for frmEditHoleDlg.
    /// </summary>
    public partial class frmEditHoleDlg : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Writes the editor values into one hole and refreshes the derived displays from it. It
        /// does nothing while the form is being set up, for a null hole, or when the dialog is
        /// read-only.
        /// </summary>
        private void UpdateHole(SPHole hole)
        {
            if (_Setup)
                return;
            if (hole == null)
                return;
            if (_ReadOnly)
                return;

            // Stays true from here until the last lines of the method, so it covers both the
            // writes into the hole and the writes back into the editors.
            _ManualChange = true;

            // The overall and per-deck loading factors are taken before DrillHole and
            // AfterLengthChange run below, so they can be put back afterwards.
            var save_LoadFactor = hole.Loading.LoadingFactor;
            var decks = hole.Loading.Decks.Select(x => new {x.DeckInx, x.Explosive, x.LoadingFactor}).ToArray();

            if (editID.Enabled)
                hole.HoleID = editID.Text;
            // Each design axis is written on its own. An axis editor that is disabled or Mixed
            // leaves that coordinate of the hole unchanged.
            if (!btnDesignCoordsNull.Visible)
            {
                if (designCoordsEdit.editX.Enabled && !designCoordsEdit.editX.Mixed)
                    hole.DesignCoords.X = designCoordsEdit.X;
                if (designCoordsEdit.editY.Enabled && !designCoordsEdit.editY.Mixed)
                    hole.DesignCoords.Y = designCoordsEdit.Y;
                if (designCoordsEdit.editZ.Enabled && !designCoordsEdit.editZ.Mixed)
                    hole.DesignCoords.Z = designCoordsEdit.Z;
            }

            // Angle and bearing are checked only for Mixed, not for Enabled, and they may write
            // null into the hole.
            if (!editDesignAngle.Mixed)
                hole.DesignAngle = editDesignAngle.NullableDrillAngleValue;
            if (!editDesignBearing.Mixed)
                hole.DesignBearing = editDesignBearing.NullableBearingValue;
            if (!editDesignLength.Mixed && editDesignLength.Enabled)
                hole.DesignLength = editDesignLength.Value;
            if (!editDesignDiameter.Mixed && editDesignDiameter.Enabled)
                hole.DesignDiameter = editDesignDiameter.DiaValue;

            // Keeps the grade RL in step with a new subdrill, but only when the flag is set, a
            // grade exists below the collar, and the hole is a design-mode blasthole with an
            // editable subdrill. The new grade is collar Z minus the vertical part of (Length −
            // subdrill). For example, Z 100, Length 12, subdrill 1 and Angle 0 give 100 − 11 × cos
            // 0 = 89.
            if (_MaintainGradeRL && hole.DesignGradeRL.HasValue && hole.Coords.Z > hole.DesignGradeRL.Value
                && hole.DrillMethod == DrillingMethodType.Blasthole && hole.DesignMode == DesignModeType.Design
                && !editDesignSubdrill.Mixed && editDesignSubdrill.Enabled)
            {
                hole.DesignSubDrill = editDesignSubdrill.NullableValue;
                if (hole.DesignSubDrill.HasValue)
                    hole.DesignGradeRL = hole.Coords.Z - ((hole.Length - hole.DesignSubDrill) * Math.Cos(hole.Angle));
                // The recalculated grade is pushed into editDesignRL here, so the grade RL write
                // further down stores this value rather than the old editor text; this step has to
                // come before that write.
                editDesignRL.NullableValue = hole.DesignGradeRL;
            }

            if (!editDesignBench.Mixed && editDesignBench.Enabled)
                hole.DesignBenchHeight = editDesignBench.NullableValue;
            // Outside the grade-maintaining branch this is the only place subdrill is written;
            // inside it, the same editor value is written a second time.
            if (!editDesignSubdrill.Mixed && editDesignSubdrill.Enabled)
                hole.DesignSubDrill = editDesignSubdrill.NullableValue;
            if (!editDesignRL.Mixed && editDesignRL.Enabled)
                hole.DesignGradeRL = editDesignRL.NullableValue;

            // An Indeterminate check box stands for differing values across the holes, and it
            // leaves each hole's own setting in place.
            if (chkFixBench.CheckState != CheckState.Indeterminate)
                hole.DrillFromBench = chkFixBench.Checked;
            if (chkMaintainPlane.CheckState != CheckState.Indeterminate)
                hole.MaintainTrack = chkMaintainPlane.Checked;

            // Measured coordinates are written only when all three editors hold a value. A hole
            // without measured coordinates gets a new vector; otherwise the existing vector is
            // changed in place.
            if (!btnMeasuresMultiple.Visible && !editMeasuredX.IsNull && !editMeasuredY.IsNull && !editMeasuredZ.IsNull)
            {
                if (hole.MeasuredCoords == null)
                    hole.MeasuredCoords = new T3DVector((double) editMeasuredX.NullableValue, (double) editMeasuredY.NullableValue, (double) editMeasuredZ.NullableValue);
                else 
                {
                    hole.MeasuredCoords.X = (double)editMeasuredX.NullableValue;
                    hole.MeasuredCoords.Y = (double)editMeasuredY.NullableValue;
                    hole.MeasuredCoords.Z = (double)editMeasuredZ.NullableValue;
                }            
            }
            if (!editMeasuredLength.Mixed && editMeasuredLength.Enabled)
                hole.MeasuredLength = editMeasuredLength.NullableValue;
            if (!editMeasuredDia.Mixed && editMeasuredDia.Enabled)
                hole.MeasuredDiameter = editMeasuredDia.NullableDiaValue;

            if (!editTemp.Mixed && editTemp.Enabled)
                hole.Temperature = editTemp.NullableTempValue;

            if (!ucCheckNotDrilled.Mixed && ucCheckNotDrilled.Enabled)
                hole.NotDrilled = ucCheckNotDrilled.Value;
            if (!ucCheckAbandoned.Mixed && ucCheckAbandoned.Enabled)
                hole.IsAbandoned = ucCheckAbandoned.Value;

            // Depth to water and wet sides exclude each other: a non-null value in one sets the
            // other to null. Wet sides is handled second, so if both editors hold values, wet
            // sides is kept and the depth is cleared. Each editor is then reloaded with the value
            // the hole actually stored.
            if (editWater.Enabled && !editWater.Mixed)
            {
                hole.DepthToWaterEx = editWater.NullableValue;
                if (hole.DepthToWaterEx != null)
                {
                    hole.WetSidesEx = null;
                    editWater.NullableValue = hole.DepthToWaterEx;
                }
            }
            if (editWetSides.Enabled && !editWetSides.Mixed)
            {
                hole.WetSidesEx = editWetSides.NullableValue;
                if (hole.WetSidesEx != null)
                {
                    hole.DepthToWaterEx = null;
                    editWetSides.NullableValue = hole.WetSidesEx;
                }
            }
            // The wet flag is written only after the user has toggled the check box outside setup.
            if (chkIsWet.Enabled && chkIsWet.CheckState != CheckState.Indeterminate && _IsWetEditted)
                hole.AssumeWetEx = chkIsWet.Checked;
            if (editSpecificEnergy.Enabled && !editSpecificEnergy.Mixed)
                hole.SpecificEnergy = editSpecificEnergy.NullableEnergyValue;

            // EditValue holds a boxed decimal, so it is unboxed to decimal before the conversion
            // to int. Unboxing it straight to int would throw InvalidCastException.
            if (!btnDrillMethodMixed.Visible)
                hole.DrillMethod = (DrillingMethodType)(int)(decimal)rgbDrillMethod.EditValue;

            // SelectedIndex > -1 skips the write when no floor is chosen; the stored value is the
            // int payload of the selected item.
            if (cbxDrillFloor.Visible && !cbxDrillFloor.Mixed && cbxDrillFloor.comboBoxEdit.SelectedIndex > -1)
                hole.DrillSurface = (cbxDrillFloor.comboBoxEdit.SelectedItem as ListItemHelper<int>).Payload;

            // The hole is re-drilled from the new values. AfterLengthChange is skipped on the
            // first update after Empty, because btnEmpty_Click sets _AvoidRules.
            hole.DrillHole();
            if (!_AvoidRules)
                hole.AfterLengthChange(true, true);

            // A deck's saved factor is restored only if that deck index still exists and still
            // holds the same explosive by GRID. For example, if three decks were saved and two
            // remain, the third saved factor is dropped, and a deck whose explosive changed keeps
            // its new factor.
            hole.Loading.LoadingFactor = save_LoadFactor;
            foreach (var deckSave in decks)
            {
                if (deckSave.DeckInx < hole.Loading.Decks.Count && deckSave.Explosive.GetGRID().Equals(hole.Loading.Decks[deckSave.DeckInx].ExplosiveGRID))
                    hole.Loading.Decks[deckSave.DeckInx].LoadingFactor = deckSave.LoadingFactor;
            }

            // Any mode other than Design or Updated is shown as the actual state.
            if (hole.DesignMode == DesignModeType.Design)
                labDesignState.Text = StrResources.stHoleStateDesignState;
            else if (hole.DesignMode == DesignModeType.Updated)
                labDesignState.Text = StrResources.stHoleStateUpdateState;
            else
                labDesignState.Text = StrResources.stHoleStateActualState;

            // The coordinate editor shows 0.0 when there are no design coordinates, while the
            // read-only text fields below show null.
            designCoordsEdit.X = hole.DesignCoords?.X ?? 0.0;
            designCoordsEdit.Y = hole.DesignCoords?.Y ?? 0.0;
            designCoordsEdit.Z = hole.DesignCoords?.Z ?? 0.0;
            measTextDesignX.NullableValue = hole.DesignCoords?.X;
            measTextDesignY.NullableValue = hole.DesignCoords?.Y;
            measTextDesignZ.NullableValue = hole.DesignCoords?.Z;
            textDrillDesignX.NullableValue = hole.DesignCoords?.X;
            textDrillDesignY.NullableValue = hole.DesignCoords?.Y;
            textDrillDesignZ.NullableValue = hole.DesignCoords?.Z;
            textDrillDesignToeX.NullableValue = hole.DesignToe?.X;
            textDrillDesignToeY.NullableValue = hole.DesignToe?.Y;
            textDrillDesignToeZ.NullableValue = hole.DesignToe?.Z;
            RefreshLabelTemp();
            editDesignLength.NullableValue = hole.DesignLength;
            editDesignAdjustedLength.NullableValue = hole.AdjustedDesignLength;
            editDesignBench.NullableValue = hole.DesignBenchHeight;
            editDesignSubdrill.NullableValue = hole.DesignSubDrill;
            editDesignRL.NullableValue = hole.DesignGradeRL;
            editDrillToeX.NullableValue = hole.DrilledToe?.X;
            editDrillToeY.NullableValue = hole.DrilledToe?.Y;
            editDrillToeZ.NullableValue = hole.DrilledToe?.Z;
            loadingChart.Refresh();
            labTemplateName.Text = hole.Loading.TemplateName;
            labTemplateName.Font = Font;
            // A template name that is set, not manually edited and whose loading rule is no longer
            // valid is shown in bold italic with a not-updated suffix. Otherwise the label uses
            // the form's normal font.
            if (!hole.Loading.ManuallyEditted && !hole.LoadingRuleValid && !string.IsNullOrEmpty(hole.Loading.TemplateName))
            {
                labTemplateName.Text = hole.Loading.TemplateName + " " + StrResources.stNotUpdated;
                labTemplateName.Font = new Font(Font, FontStyle.Bold | FontStyle.Italic);
            }
            // _MaintainGradeRL and _AvoidRules last for one update only, so whatever set them must
            // set them again before the next call.
            _ManualChange = false;
            _MaintainGradeRL = false;
            _AvoidRules = false;
        }

        /// <summary>
        /// Changes made while the form is being filled are not counted, so loaded values never
        /// reach the wet flag by themselves.
        /// </summary>
        private void chkIsWet_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Setup)
                _IsWetEditted = true;
        }

        /// <summary>
        /// The drill method, maintain plane, drill from bench and not drilled choices decide which
        /// fields can be edited, so the enabled states follow each change made by the user.
        /// </summary>
        private void EnableStateChoice_Changed(object sender, EventArgs e)
        {
            if (!_Setup)
                UpdateEnableState();
        }

        /// <summary>
        /// Each of the 24 intercept editors, and its matching chkImported box, is enabled only when
        /// manual entry is ticked and the CosmosIntercepts flag at that index is false. Letter A
        /// and box 1 map to index 0, and so on to X and box 24. When the first entity is not an
        /// SPHole, the flag is ignored.
        /// </summary>
        private void chkManual_CheckedChanged(object sender, EventArgs e)
        {
            SPHole hole = _Entities[0] as SPHole;
            editInterceptA.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[0]);
            editInterceptB.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[1]);
            editInterceptC.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[2]);
            editInterceptD.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[3]);
            editInterceptE.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[4]);
            editInterceptF.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[5]);
            editInterceptG.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[6]);
            editInterceptH.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[7]);
            editInterceptI.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[8]);
            editInterceptJ.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[9]);
            editInterceptK.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[10]);
            editInterceptL.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[11]);
            editInterceptM.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[12]);
            editInterceptN.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[13]);
            editInterceptO.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[14]);
            editInterceptP.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[15]);
            editInterceptQ.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[16]);
            editInterceptR.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[17]);
            editInterceptS.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[18]);
            editInterceptT.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[19]);
            editInterceptU.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[20]);
            editInterceptV.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[21]);
            editInterceptW.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[22]);
            editInterceptX.Enabled = chkManual.Checked &&
                                        (hole == null || !hole.CosmosIntercepts[23]);
            chkImported1.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[0]);
            chkImported2.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[1]);
            chkImported3.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[2]);
            chkImported4.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[3]);
            chkImported5.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[4]);
            chkImported6.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[5]);
            chkImported7.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[6]);
            chkImported8.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[7]);
            chkImported9.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[8]);
            chkImported10.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[9]);
            chkImported11.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[10]);
            chkImported12.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[11]);
            chkImported13.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[12]);
            chkImported14.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[13]);
            chkImported15.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[14]);
            chkImported16.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[15]);
            chkImported17.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[16]);
            chkImported18.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[17]);
            chkImported19.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[18]);
            chkImported20.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[19]);
            chkImported21.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[20]);
            chkImported22.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[21]);
            chkImported23.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[22]);
            chkImported24.Enabled = chkManual.Checked && (hole == null || !hole.CosmosIntercepts[23]);
        }

        /// <summary>
        /// Runs only when there is at least one entity and it has an owner. A water depth or
        /// wet-sides value is rejected unless a measured length is also given. A grade RL above the
        /// design collar Z is rejected. Only when all checks pass does it write the entities,
        /// refresh the owner's views and redraw the chart.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (_Entities.Count >= 1 && _Entities[0].Owner != null)
            {
                if (!editWater.IsNull && editMeasuredLength.IsNull)
                    XtraMessageBox.Show(StrResources.stInvalidWaterDesc,
                                        StrResources.stInvalidWater,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (!editWetSides.IsNull && editMeasuredLength.IsNull)
                    XtraMessageBox.Show(StrResources.stInvalidWetSidesDesc,
                                        StrResources.stInvalidWetSides,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    var hole = _Entities[0] as BaseHole;
                    if (!editDesignRL.IsNull
                        && hole.DesignCoords != null && editDesignRL.Value > hole.DesignCoords.Z)
                        XtraMessageBox.Show(StrResources.stInvalidGradeRL2,
                                        StrResources.stInvalidGradeRL,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        UpdateEntities(true);
                        _Entities[0].Owner.RefreshViews();
                        loadingChart.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// The toggle has effect only for a single entity. Loading editing is disabled while actual
        /// loading is shown.
        /// </summary>
        private void chkShowActualLoading_CheckedChanged(object sender, EventArgs e)
        {
            if (_Entities.Count == 1)
            {
                loadingChart.ShowActual = chkShowActualLoading.Checked;
                btnEditLoading.Enabled = !chkShowActualLoading.Checked;
                loadingChart.Refresh();
            }
        }

        /// <summary>
        /// Opens the loading editor for the first hole; with several holes selected, the other
        /// holes are not passed in the list.
        /// </summary>
        private void btnEditLoading_Click(object sender, EventArgs e)
        {
            var hole = _Entities[0] as SPHole;
            if (hole == null)
            {
                return;
            }
            // Editing several holes at once is refused when logged detonators are present.
            if (_HasLoggedDets && _Entities.Count > 1)
            {
                XtraMessageBox.Show(this, StrResources.stCantEditLoggedDets, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (_Entities.Count > 1)
            {
                // Yes allows initiator timing changes and No carries on without them; Cancel
                // aborts. The |= means an earlier Yes stays in force.
                var dr = XtraMessageBox.Show(this, StrResources.stEditingHoleGroup,
                    StrResources.stWarning,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Cancel)
                    return;
                _AllowISChanges |= (dr == DialogResult.Yes);
            }
            // The initiator times are saved before the dialog so they can be put back when timing
            // changes are not allowed.
            hole.SaveInitiatorTimes();
            List<BaseEntity> th = new List<BaseEntity> { hole };
            // The mask starts at 96, and feature switches add bits. For example, with advanced
            // loading rules and horizons both on, 96 | 256 | 2 | 128 = 482.
            var mask = 96;
            if (SPFeatures.AdvLoadingRules)
                mask |= 256;
            if (SPFeatures.UseHorizons)
                mask |= 2 | 128 | 256;
            if (SPFeatures.UseBML)
               mask |= 1024;
            if (chkShowActualLoading.Checked)
            {
                // Show the Actuals Loading
                bool dummyFlag;
                // The dialog's result and its horizon flag are ignored when actual loading is
                // shown.
                frmEditLoadingDlg.Execute(this, hole, true, mask, th, out dummyFlag, string.Format(StrResources.stLoadingForHole, hole.HoleID), hole);
            }
            else
            {
                // Design Loading
                var prompt = string.Format(StrResources.stLoadingForHole, hole.HoleID);
                if (_Entities.Count > 1)
                {
                    if (_AllowISChanges)
                        prompt = StrResources.stLoadingForHoles1;
                    else
                        prompt = StrResources.stLoadingForHoles;
                }
                bool applyHorizon;
                // The edits are kept only when Execute returns true; afterwards the original
                // initiator times come back unless changes were allowed.
                if (frmEditLoadingDlg.Execute(this, hole, false, mask, th, out applyHorizon, prompt, hole))
                {
                    if (!_AllowISChanges)
                        hole.RestoreInitiatorTimes();
                    // A horizon is switched to manual only when the dialog asks for it and timing
                    // changes are allowed; _TimingEditted records that this happened.
                    if (applyHorizon && _AllowISChanges)
                    {
                        hole.SetHorizonToManual(-1);
                        _TimingEditted = true;
                    }
                    hole.SetUnassignedTimes();
                    _WasManuallyEditted = true;
                    // Zero decks are removed before the loading is copied into the hole's
                    // template, so the template does not pick them up.
                    hole.Loading.DeleteZeroDecks();
                    hole.LoadingTemplate.AssignData(hole.Loading);
                }
            }

            // The template label is rebuilt the same way as in UpdateHole, whether or not the
            // dialog was accepted.
            labTemplateName.Text = hole.Loading.TemplateName;
            labTemplateName.Font = Font;
            if (!hole.Loading.ManuallyEditted && !hole.LoadingRuleValid && !string.IsNullOrEmpty(hole.Loading.TemplateName))
            {
                labTemplateName.Text = hole.Loading.TemplateName + " " + StrResources.stNotUpdated;
                labTemplateName.Font = new Font(Font, FontStyle.Bold | FontStyle.Italic);
            }
            // After any pass through the loading editor, the placeholder label is hidden and the
            // chart is shown.
            labelControl34.Visible = false;
            loadingChart.Visible = true;
            loadingChart.Refresh();

        }

        /// <summary>
        /// Empties the loading of every selected SPHole and takes snapshots around each one. If the
        /// EBS logging check refuses a hole, the loop stops at once. Holes already emptied stay
        /// empty, and the label and chart are not refreshed.
        /// </summary>
        private void btnEmpty_Click(object sender, EventArgs e)
        {
            foreach (var item in _Entities)
            {
                var sph = item as SPHole;
                if (sph != null)
                {
                    if (!SPHole.ContinueAfterEBSLoggingCheck(sph))
                        return;
                    sph.MarkForSnapshot();
                    sph.EmptyHole(true, true);
                    sph.AddUserSnapShot(StrResources.stEmptyhole);
                    // Makes the next UpdateHole skip AfterLengthChange for these holes.
                    _AvoidRules = true;
                }
            }
            labTemplateName.Text = "";
            loadingChart.Refresh();
        }

        /// <summary>
        /// Shows the temperature unit in use beside the temperature editor.
        /// </summary>
        private void RefreshLabelTemp()
        {
            // The unit is read from UnitsMgr on each call, so the label follows a change of
            // temperature units the next time UpdateHole runs.
            labTempUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Temperature) + ")";
        }
    }
}
