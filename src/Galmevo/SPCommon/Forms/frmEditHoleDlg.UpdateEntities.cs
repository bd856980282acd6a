/*
 * Writes the values in the hole edit dialog back onto the selected holes. The first block runs
 * only when exactly one hole is selected. It sets the hole ID, the manual strata intercepts and
 * the re-drill parent. The loop then applies the shared settings to every SPHole in the selection:
 * position, hole and material type, ignored intercepts, flags, loading, timing, snapshots and
 * ties. Controls in a mixed or indeterminate state are skipped, so a multi-hole edit keeps values
 * that differ between holes. The closing argument decides whether snapshots are recorded.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using EV = Galmevo.EVLibrary;
using Galmevo;
using SP = Galmevo.SPCommon;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmEditHoleDlg : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        /// <summary>
        /// Reads form state (_Entities, _SPBlast, _TimingEditted, _WasManuallyEditted and the
        /// dialog controls) and changes the hole objects in place. Pass closing as true only when
        /// the edit is being committed, because snapshots and their volume invalidation are made
        /// only in that case.
        /// </summary>
        private void UpdateEntities(bool closing)
        {
            // With zero entities, several entities, or a single entity that is not an SPHole, the
            // whole single-hole block is skipped and only the loop below runs.
            if (_Entities.Count == 1 && _Entities[0] as SPHole != null)
            {
                SPHole first_hole = _Entities[0] as SPHole;
                // The ID is trimmed of leading and trailing whitespace before it is stored.
                first_hole.HoleID = editID.Text.Trim();

                // When the strata tab is hidden, UseManualIntercepts and the intercept arrays keep
                // their current values.
                if (xtraTabStrata.PageVisible)
                {
                    // The flag is stored before the check below. Unchecking the box turns manual
                    // intercepts off but leaves the stored intercept values as they were.
                    first_hole.UseManualIntercepts = chkManual.Checked;
                    if (chkManual.Checked)
                    {
                        // Each of these 24 checks converts one editor value from display units
                        // with ConvertExternal and compares it with the stored intercept at the
                        // same index. Example: stored 12.00 and converted 12.005 differ by 0.005,
                        // so nothing happens; 12.02 differs by 0.02, which exceeds 0.01, so the
                        // hole enters updated mode and its strata surface is invalidated. These
                        // checks must run before the assignments below, because once the values
                        // are overwritten every difference is zero.
                        if (Math.Abs(first_hole.Intercepts[0] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[1] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[2] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[3] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[4] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[5] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[6] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[7] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[8] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[9] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[10] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[11] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[12] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[13] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[14] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[15] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[16] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[17] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[18] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[19] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptT.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[20] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptU.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[21] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptV.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[22] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptW.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }
                        if (Math.Abs(first_hole.Intercepts[23] - UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptX.Value), UnitType.Length)) > 0.01) { first_hole.EnterUpdatedMode(true); first_hole.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF); }

                        // A copy of the old intercepts is taken before any overwrite, so
                        // SetRecalcFlags below can compare the new values against the previous
                        // ones.
                        double[] pOldIntercepts = (double[])(first_hole.Intercepts.Clone());
                        // All 24 values are written whether or not they changed. Editors A through
                        // X map in order to indices 0 through 23, and that order must match the
                        // comparisons above.
                        first_hole.Intercepts[0] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length);
                        first_hole.Intercepts[1] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length);
                        first_hole.Intercepts[2] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length);
                        first_hole.Intercepts[3] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length);
                        first_hole.Intercepts[4] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length);
                        first_hole.Intercepts[5] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length);
                        first_hole.Intercepts[6] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length);
                        first_hole.Intercepts[7] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length);
                        first_hole.Intercepts[8] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length);
                        first_hole.Intercepts[9] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length);
                        first_hole.Intercepts[10] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length);
                        first_hole.Intercepts[11] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length);
                        first_hole.Intercepts[12] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length);
                        first_hole.Intercepts[13] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length);
                        first_hole.Intercepts[14] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length);
                        first_hole.Intercepts[15] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length);
                        first_hole.Intercepts[16] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length);
                        first_hole.Intercepts[17] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length);
                        first_hole.Intercepts[18] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length);
                        first_hole.Intercepts[19] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptT.Value), UnitType.Length);
                        first_hole.Intercepts[20] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptU.Value), UnitType.Length);
                        first_hole.Intercepts[21] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptV.Value), UnitType.Length);
                        first_hole.Intercepts[22] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptW.Value), UnitType.Length);
                        first_hole.Intercepts[23] = UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptX.Value), UnitType.Length);
                        // Checkboxes 1 through 24 map to ActualIntercepts indices 0 through 23,
                        // the same positions as the intercept editors.
                        first_hole.ActualIntercepts[0] = chkImported1.Checked;
                        first_hole.ActualIntercepts[1] = chkImported2.Checked;
                        first_hole.ActualIntercepts[2] = chkImported3.Checked;
                        first_hole.ActualIntercepts[3] = chkImported4.Checked;
                        first_hole.ActualIntercepts[4] = chkImported5.Checked;
                        first_hole.ActualIntercepts[5] = chkImported6.Checked;
                        first_hole.ActualIntercepts[6] = chkImported7.Checked;
                        first_hole.ActualIntercepts[7] = chkImported8.Checked;
                        first_hole.ActualIntercepts[8] = chkImported9.Checked;
                        first_hole.ActualIntercepts[9] = chkImported10.Checked;
                        first_hole.ActualIntercepts[10] = chkImported11.Checked;
                        first_hole.ActualIntercepts[11] = chkImported12.Checked;
                        first_hole.ActualIntercepts[12] = chkImported13.Checked;
                        first_hole.ActualIntercepts[13] = chkImported14.Checked;
                        first_hole.ActualIntercepts[14] = chkImported15.Checked;
                        first_hole.ActualIntercepts[15] = chkImported16.Checked;
                        first_hole.ActualIntercepts[16] = chkImported17.Checked;
                        first_hole.ActualIntercepts[17] = chkImported18.Checked;
                        first_hole.ActualIntercepts[18] = chkImported19.Checked;
                        first_hole.ActualIntercepts[19] = chkImported20.Checked;
                        first_hole.ActualIntercepts[20] = chkImported21.Checked;
                        first_hole.ActualIntercepts[21] = chkImported22.Checked;
                        first_hole.ActualIntercepts[22] = chkImported23.Checked;
                        first_hole.ActualIntercepts[23] = chkImported24.Checked;
                        // CheckIntercepts runs only after every intercept and ActualIntercepts
                        // entry has been written.
                        first_hole.CheckIntercepts();

                        // Check recalculated intercepts. If any are different, methane pushes still need to be calculated.
                        _SPBlast.SurfaceMgr.SetRecalcFlags(first_hole.Intercepts, pOldIntercepts);

                    }
                }

                // The re-drill link is set only in the single-hole case, so a multi-hole edit
                // never changes RedrillOf.
                if (chkRedrill.Checked)
                {
                    // If the box is checked but no parent is selected, a warning is shown and
                    // RedrillOf keeps its previous value. The rest of the update still runs.
                    if (cbxRedrillOf.SelectedIndex > -1)
                        first_hole.RedrillOf = (cbxRedrillOf.SelectedItem as ListItemHelper<BaseHole>).Payload;
                    else
                        XtraMessageBox.Show("Re-drill holes must select a \"child of\" hole", "Warning");
                }
                else
                    first_hole.RedrillOf = null;

            }

            // OfType skips any entity that is not an SPHole. In the single-hole case the same hole
            // also passes through this loop, so it receives both sets of updates.
            foreach (var pEnt in _Entities.OfType<SPHole>())
            {
                // The coordinates are captured before UpdateHole so a move can be detected
                // afterwards.
                EV.T3DVector pOldCoords = new EV.T3DVector(pEnt.Coords);
                // UpdateHole runs before the movement test, because that test compares the
                // coordinates it produces against the captured ones.
                UpdateHole(pEnt);
                // A move larger than the 0.01 tolerance invalidates strata and volume only for
                // holes on manual intercepts. Holes on automatic intercepts are not invalidated
                // here.
                if (!(pEnt.Coords.Equals(pOldCoords, 0.01)) && pEnt.UseManualIntercepts)
                {
                    pEnt.Invalidate(EV.SPInvalidationSet.INVLD_STRATA_SURF);
                    pEnt.Invalidate(EV.SPInvalidationSet.INVLD_VOLUME_CALC);
                }


                #region Update Hole Type
                // Mixed means the selected holes disagree, and index -1 means nothing is selected.
                // In both cases the hole type is left alone. Otherwise the selected index itself
                // is stored as the type.
                if (!cbxHoleType.Mixed && cbxHoleType.comboBoxEdit.SelectedIndex > -1)
                {
                    pEnt.HoleType = cbxHoleType.comboBoxEdit.SelectedIndex;
                }
                #endregion

                #region Update Material Type
                // Same rule as hole type: a mixed value or no selection leaves MaterialType
                // unchanged, and otherwise the selected index is stored.
                if (!cbxMaterialType.Mixed && cbxMaterialType.comboBoxEdit.SelectedIndex > -1)
                {
                    pEnt.MaterialType = cbxMaterialType.comboBoxEdit.SelectedIndex;
                }
                #endregion

                #region Process Excluded Intercepts
                // This is gated only on the combo being enabled. The selected index is assigned as
                // it stands, without a -1 check.
                if (cbxIgnoreIntercepts.Enabled)
                {
                    pEnt.IgnoreInterceptsAbove = cbxIgnoreIntercepts.SelectedIndex;
                }
                #endregion

                #region Process Flags
                // An indeterminate checkbox means the selected holes disagree, so that flag is
                // left as it is. Blue, green, orange and red map to Flags indices 0 to 3.
                if (checkBlueFlag.CheckState != System.Windows.Forms.CheckState.Indeterminate)
                {
                    pEnt.Flags[0] = checkBlueFlag.Checked;
                }

                if (checkGreenFlag.CheckState != System.Windows.Forms.CheckState.Indeterminate)
                {
                    pEnt.Flags[1] = checkGreenFlag.Checked;
                }

                if (checkOrangeFlag.CheckState != System.Windows.Forms.CheckState.Indeterminate)
                {
                    pEnt.Flags[2] = checkOrangeFlag.Checked;
                }

                if (checkRedFlag.CheckState != System.Windows.Forms.CheckState.Indeterminate)
                {
                    pEnt.Flags[3] = checkRedFlag.Checked;
                }
                #endregion

                #region Redrill Of
                // DrillHole and UpdateBestAvailableData run for every hole after the type and flag
                // fields have been set.
                pEnt.DrillHole();
                pEnt.UpdateBestAvailableData(true);
                #endregion

                // Initial-point horizons are set for every hole before the loading branches below.
                pEnt.SetInitPointHorizons();

                // Only assign initiator timing and loading if it's on the loading panel.
                if (loadingChart.Visible)
                {
                    // The first entity is the source. Each other hole copies its loading through
                    // AssignTemplate with a 0.001 tolerance, and the first hole keeps its own
                    // loading.
                    if (pEnt != _Entities[0])
                    {
                        // Initiator times are saved before the template assignment so they can be
                        // put back below when timing was not edited in this dialog.
                        pEnt.SaveInitiatorTimes();
                        pEnt.Loading.AssignTemplate((_Entities[0] as BaseHole).Loading, (ILoadingRulesHoleData)pEnt, 0.001, true);
                        // If the source hole's loading was edited by hand, or timing was edited in
                        // this dialog, the target is marked as manually loaded and its current
                        // loading becomes its template.
                        if (((_Entities[0] as SPHole).Loading.ManuallyEditted) || this._TimingEditted)
                        {
                            pEnt.Loading.SetManualLoading(true);
                            pEnt.LoadingTemplate = pEnt.Loading;
                        }

                        // When timing was edited in this dialog, the assigned times are kept.
                        // Otherwise EBS programming is undone and the saved times are restored.
                        if (!this._TimingEditted)
                        {
                            // setting the intital points messes up EBS timing, so they are reset after assignment.  The function
                            // won't work after programming regardless.
                            pEnt.Loading.UnProgramEBS();
                            // This must follow UnProgramEBS, because the restore refers to the
                            // times saved before AssignTemplate.
                            pEnt.RestoreInitiatorTimes();
                        }
                        // Runs on both the edited-timing and restored-timing paths, once the
                        // template has been applied.
                        pEnt.SetUnassignedTimes();
                    }

                    // Manual loading or edited timing is kept by copying the hole's loading into
                    // its template. Otherwise the rules are reapplied, which rebuilds the loading.
                    if (pEnt.Loading.ManuallyEditted || this._TimingEditted)
                    {
                        pEnt.LoadingTemplate.AssignData(pEnt.Loading);
                    }
                    else
                    {
                        pEnt.ReapplyRules(false, false);
                    }

                    // Runs for every hole on the loading panel, after the template data has been
                    // copied or the rules reapplied.
                    pEnt.UpdateGolddetsAfterEdit(true);

                    // Snapshots are recorded only on close. The source is ManualLoading when
                    // _WasManuallyEditted is set and User otherwise.
                    if (closing == true)
                    {
                        if (_WasManuallyEditted)
                        {
                            // Volume is invalidated only when MakeSnapshot returns true.
                            if (pEnt.MakeSnapshot(Galmevo.CommonDesign.Classes.HoleUpdateSource.ManualLoading, null, null, null))
                            {
                                pEnt.Invalidate(EV.SPInvalidationSet.INVLD_VOLUME_CALC);
                            }
                        }
                        else
                        {
                            if (pEnt.MakeSnapshot(Galmevo.CommonDesign.Classes.HoleUpdateSource.User, null, null, null))
                            {
                                pEnt.Invalidate(EV.SPInvalidationSet.INVLD_VOLUME_CALC);
                            }
                        }
                    }
                }
                else
                {
                    // With the loading panel hidden, no loading is copied between holes. Only each
                    // hole's own ManuallyEditted flag decides the path, and _TimingEditted is not
                    // consulted.
                    if (pEnt.Loading.ManuallyEditted)
                    {
                        pEnt.LoadingTemplate.AssignData(pEnt.Loading);
                    }
                    else
                    {
                        // need -to update loading for the new hole because the stemlength (packing length) may
                        // have changed. Galmevo.Cosmos.Common.SPHole.FormatStemming(...) for ApkAdvanced stemming method
                        // uses the stemlength to determine when to switch from rockdust/rokstem to stemrite at the collar
                        pEnt.ReapplyRules(false, false);
                    }

                    // On close, the snapshot source here is always User, whatever
                    // _WasManuallyEditted holds.
                    if (closing == true)
                    {
                        if (pEnt.MakeSnapshot(Galmevo.CommonDesign.Classes.HoleUpdateSource.User, null, null, null))
                        {
                            pEnt.Invalidate(EV.SPInvalidationSet.INVLD_VOLUME_CALC);
                        }
                    }
                }

                // Get any changes to strata intercepts (manual edit) from rock conditions.
                pEnt.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);

                #region Update Hole Ties
                // Ties are updated after the loading and invalidation steps above.
                pEnt.UpdateTies();
                #endregion

                // Update logging exceptions.
                pEnt.UpdateLoggingExceptions();

                // Only top-hammer holes have their drill surfaces invalidated here. Other drill
                // methods skip this step.
                if (pEnt.DrillMethod == Galmevo.CommonDesign.DrillingMethodType.TOP_HAMMER)
                {
                    pEnt.Invalidate(EV.SPInvalidationSet.INVLD_DRILLSURFACES);
                }

            }
        }
    }
}
