/*
 * Runs the hole edit dialog's show-time warning, keeps control visibility and enabled state in
 * line with feature flags, design lock, drill method and hole state, and checks input when the
 * dialog closes with OK. UpdateEnableState reads the first entity to set _DesignLocked, and it
 * ends by calling ApplyReadOnlyOverlay so read-only mode overrides anything it enabled.
 * SetStrataDisabled and SetGammaEnabled adjust their own controls separately. On OK, FormClosing
 * runs blocking checks in a fixed order and cancels the close at the first failure; only then does
 * it call UpdateEntities(true) and show warnings that do not stop the close.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using C5;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Controls;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon;
using QuateLio;
using Galmevo.WinForms;
using QuateLio;
using SHOTPlus.Services;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using static Galmevo.CommonDesign.CDDefinitions;
using BaseEntity = Galmevo.EVLibrary.BaseEntity;
using DataTable = System.Data.DataTable;

namespace Galmevo.SPCommon.Forms;
public partial class frmEditHoleDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
{
    #region Control Event Handlers
    private void frmEditHoleDlg_Shown(object sender, EventArgs e)
    {
        AnalyticsService.Instance.TrackFormView(this);

        // Only warns and leaves the dialog open. It fires if any SPHole has a design diameter or
        // drilled diameter below MIN_DIAMETER.
        if (_Entities.OfType<SPHole>().Any(x => (x.DesignDiameter.HasValue && x.DesignDiameter.Value < CDDefinitions.MIN_DIAMETER) || x.Diameter < CDDefinitions.MIN_DIAMETER))
        {
            // The plural text is chosen by how many SPHole entities there are, not how many are
            // invalid. For example, with three holes and one bad diameter the plural message is
            // shown.
            XtraMessageBox.Show(_Entities.OfType<SPHole>().Count() > 1 ? Galmevo.SPCommon.Properties.StrResources.stInvalidDiameterPlural : Galmevo.SPCommon.Properties.StrResources.stInvalidDiameterSingular, Galmevo.SPCommon.Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Recomputes enabled and visible state from scratch each time it is called. The decision rests
    /// on the first entity only, and then on the current drill method, the not-drilled flag and the
    /// diameter edits.
    /// </summary>
    private void UpdateEnableState()
    {
        if (_Entities[0] is SPHole spHole)
        {
            // Locked only when the first hole is not in Actual mode and the blast design lock is
            // set. If the first entity is not an SPHole, _DesignLocked keeps its previous value.
            _DesignLocked = spHole.DesignMode != DesignModeType.Actual && BlastContext.Context.SPDesignData.LockDesign;
        }

        // Shown first on every call so that the AdvDrilling check below can hide it again; the
        // feature checks that follow only hide controls and never show them.
        cbxDrillFloor.Visible = true;
        if (!SPFeatures.UseHorizons)
        {
            loadingChart.InterceptPosition = LoadDiaShowPosition.DontShow;
            xtraTabStrata.PageVisible = false;
        }

        if (!SPFeatures.UseMaterialType)
        {
            cbxMaterialType.Visible = false;
            labelControl3.Visible = false;
        }

        if (!SPFeatures.UseHoleStates)
        {
            // Either a missing UseHoleStates or a missing AdvLoadingRules hides
            // chkShowActualLoading.
            chkShowActualLoading.Visible = false;
            chkShowActualLoading.Enabled = false;
            labelControl8.Visible = false;
            labTempUnit.Visible = false;
            editTemp.Visible = false;
        }

        if (!SPFeatures.AdvLoadingRules)
        {
            chkShowActualLoading.Visible = false;
            labelControl4.Visible = false;
            labelControl5.Visible = false;
            editWater.Visible = false;
            editWetSides.Visible = false;
            labWaterUnit.Visible = false;
            labWetSideUnit.Visible = false;
            chkIsWet.Visible = false;

            loadingChart.ShowWater = false;
        }

        if (!SPFeatures.AdvDrilling)
        {
            labelControl23.Visible = false;
            labelControl27.Visible = false;
            labelControl28.Visible = false;
            labelControl29.Visible = false;
            labDesignBenchUnit.Visible = false;
            labDesignSubdrillUnit.Visible = false;
            labDesignGradeRLUnit.Visible = false;
            editDesignRL.Visible = false;
            editDesignBench.Visible = false;
            editDesignSubdrill.Visible = false;
            rgbDrillMethod.Visible = false;
            btnDrillMethodMixed.Visible = false;
            chkFixBench.Visible = false;
            loadingChart.ShowGrade = false;
            chkMaintainPlane.Visible = false;
            cbxDrillFloor.Visible = false;
            panelControl2.Visible = false;
        }

        if (!SPFeatures.UseMWD)
        {
            btnGamma.Enabled = false;
            btnClearGamma.Enabled = false;
            labelControl22.Visible = false;
        }

        // This must run before the coordinate enabling below, because editZ depends on
        // chkFixBench.Checked. A fixed bench cannot stay checked once no bench surface is
        // available.
        if (chkFixBench.Checked && !BlastContext.Context.SurfaceMgr.BenchSurfaceAvailable)
        {
            chkFixBench.Checked = false;
        }

        // Maintain-plane locks X, Y and Z, while fix-bench locks only Z. For example, with
        // fix-bench checked and maintain-plane unchecked, X and Y stay editable and Z is disabled.
        if (SPFeatures.AdvHoleLayout)
        {
            designCoordsEdit.editX.Enabled = !chkMaintainPlane.Checked;
            designCoordsEdit.editY.Enabled = !chkMaintainPlane.Checked;
            designCoordsEdit.editZ.Enabled = !chkFixBench.Checked && !chkMaintainPlane.Checked;
        }
        else
        {
            designCoordsEdit.editX.Enabled = true;
            designCoordsEdit.editY.Enabled = true;
            designCoordsEdit.editZ.Enabled = true;
            // When the first entity is an unlocked SPHole, the branch below sets
            // chkMaintainPlane.Enabled to true again.
            chkMaintainPlane.Enabled = false;
        }

        if (_Entities[0] is SPHole spHole1)
        {
            btnEditLoading.Enabled = true;
            // Once a hole has actual charging recorded, rule-driven loading changes are disabled,
            // but the loading editor button stays available.
            btnApplyRules.Enabled = !_HasActualCharging;
            btnLoadingFactor.Enabled = !_HasActualCharging;
            btnEmpty.Enabled = !_HasActualCharging;
            // Design lock disables every design input, including the coordinate edits enabled
            // above. The two checkboxes are shown in italics as a disabled cue.
            if (_DesignLocked)
            {
                editDesignRL.Enabled = false;
                editDesignBench.Enabled = false;
                editDesignSubdrill.Enabled = false;
                rgbDrillMethod.Enabled = false;
                editDesignLength.Enabled = false;
                editDesignAngle.Enabled = false;
                editDesignBearing.Enabled = false;
                editDesignDiameter.Enabled = false;
                chkFixBench.Enabled = false;
                chkMaintainPlane.Enabled = false;
                chkMaintainPlane.Font = _ItalicFont;
                chkFixBench.Font = _ItalicFont;
                designCoordsEdit.editX.Enabled = false;
                designCoordsEdit.editY.Enabled = false;
                designCoordsEdit.editZ.Enabled = false;
            }
            else
            {
                rgbDrillMethod.Enabled = true;
                // Fix-bench can only be used when a bench surface exists; the italic font marks it
                // as unavailable.
                chkFixBench.Enabled = BlastContext.Context.SurfaceMgr.BenchSurfaceAvailable;
                if (chkFixBench.Enabled)
                {
                    chkFixBench.Font = Font;
                }
                else
                {
                    chkFixBench.Font = _ItalicFont;
                }
                chkMaintainPlane.Enabled = true;
                chkMaintainPlane.Font = Font;
                if (SPFeatures.AdvDrilling)
                {
                    // A visible mixed button takes precedence over the selected index and locks
                    // length, RL, bench and subdrill. Otherwise the index decides: 0 lets length,
                    // RL and subdrill be edited; 1 lets bench and subdrill be edited; 2 lets RL
                    // and subdrill be edited; any other index, 3 included, leaves only subdrill
                    // editable.
                    if (btnDrillMethodMixed.Visible)
                    {
                        editDesignLength.Enabled = false;
                        editDesignRL.Enabled = false;
                        editDesignBench.Enabled = false;
                        editDesignSubdrill.Enabled = false;
                        chkMaintainPlane.Enabled = true;
                        loadingChart.Refresh();
                    }
                    else if (rgbDrillMethod.SelectedIndex == 0)
                    {
                        editDesignLength.Enabled = true;
                        editDesignRL.Enabled = true;
                        editDesignBench.Enabled = false;
                        editDesignSubdrill.Enabled = true;
                        chkMaintainPlane.Enabled = true;
                        loadingChart.Refresh();
                    }
                    else if (rgbDrillMethod.SelectedIndex == 1)
                    {
                        editDesignLength.Enabled = false;
                        editDesignRL.Enabled = false;
                        editDesignBench.Enabled = true;
                        editDesignSubdrill.Enabled = true;
                        chkMaintainPlane.Enabled = true;
                        loadingChart.Refresh();
                    }
                    else if (rgbDrillMethod.SelectedIndex == 2)
                    {
                        editDesignLength.Enabled = false;
                        editDesignRL.Enabled = true;
                        editDesignBench.Enabled = false;
                        editDesignSubdrill.Enabled = true;
                        chkMaintainPlane.Enabled = true;
                    }
                    else
                    {
                        editDesignLength.Enabled = false;
                        editDesignRL.Enabled = false;
                        editDesignBench.Enabled = false;
                        editDesignSubdrill.Enabled = true;
                        chkMaintainPlane.Enabled = true;
                    }
                }
            }
            // Runs after both lock branches, so the fix-bench font ends up depending only on
            // bench-surface availability. This replaces the italic font set under design lock.
            if (!BlastContext.Context.SurfaceMgr.BenchSurfaceAvailable)
            {
                chkFixBench.Font = _ItalicFont;
            }
            else
            {
                chkFixBench.Font = Font;
            }

            // Intercept histories can only be opened for a single entity, and only when UseBML is
            // on.
            btnInterceptHistories.Enabled = _Entities.Count == 1 && SPFeatures.UseBML;
        }

        // Runs whatever type the first entity is: the drill-floor combo is only enabled for drill
        // method index 3.
        cbxDrillFloor.Enabled = rgbDrillMethod.SelectedIndex == 3;
        // A hole marked not drilled cannot have measured data, water, wet sides, temperature,
        // abandoned or redrill edits. The mark only counts while its checkbox is enabled.
        if (_Entities[0] is SPHole && ucCheckNotDrilled.Enabled && ucCheckNotDrilled.Value)
        {
            editMeasuredDia.Enabled = false;
            editMeasuredLength.Enabled = false;
            editMeasuredX.Enabled = false;
            editMeasuredY.Enabled = false;
            editMeasuredZ.Enabled = false;
            editWater.Enabled = false;
            editWetSides.Enabled = false;
            editTemp.Enabled = false;
            groupControl3.Enabled = false;
            ucCheckAbandoned.Enabled = false;
            chkRedrill.Enabled = false;
        }
        else
        {
            editWater.Enabled = true;
            editWetSides.Enabled = true;
            editMeasuredDia.Enabled = true;
            editMeasuredLength.Enabled = true;
            editMeasuredX.Enabled = true;
            editMeasuredY.Enabled = true;
            editMeasuredZ.Enabled = true;
            editTemp.Enabled = true;
            groupControl3.Enabled = true;
            ucCheckAbandoned.Enabled = true;
            chkRedrill.Enabled = true;
        }

        // The warning shows only for a single, non-mixed diameter value below MIN_DIAMETER. The
        // panel turns reddish when it applies and returns to neutral grey when it does not.
        bool showIncorrectDiameterWarning = !editDesignDiameter.Mixed && editDesignDiameter.NullableDiaValue.HasValue && editDesignDiameter.DiaValue < CDDefinitions.MIN_DIAMETER;
        pictureDiameterWarning.Visible = showIncorrectDiameterWarning;
        panelControl7.BackColor = showIncorrectDiameterWarning ? Color.FromArgb(0xFF, 0xC0, 0xC0) : Color.FromArgb(0xF0, 0xF0, 0xF0);
        // The drill-diameter warning also stays hidden while btnDrillMultiple is visible.
        bool showDrillIncorrectDiameterWarning = !btnDrillMultiple.Visible && !editDrillDia.Mixed && editDrillDia.NullableDiaValue.HasValue && editDrillDia.DiaValue < CDDefinitions.MIN_DIAMETER;
        pictureDrillDiameterWarning.Visible = showDrillIncorrectDiameterWarning;
        panelControl8.BackColor = showDrillIncorrectDiameterWarning ? Color.FromArgb(0xFF, 0xC0, 0xC0) : Color.FromArgb(0xF0, 0xF0, 0xF0);

        // Must stay last so that read-only mode disables controls that the steps above may have
        // enabled.
        ApplyReadOnlyOverlay();
    }

    /// <summary>
    /// Does nothing unless _ReadOnly is set. It only disables controls, so it never undoes an
    /// earlier state.
    /// </summary>
    private void ApplyReadOnlyOverlay()
    {
        if (!_ReadOnly) return;
        groupControl1.Enabled = false;
        groupControl2.Enabled = false;
        panelControl3.Enabled = false;
        panelControl4.Enabled = false;
        panelControl5.Enabled = false;
        btnEditLoading.Enabled = false;
        btnEBSOffsets.Enabled = false;
        btnDesignHistory.Enabled = false;
        btnOK.Enabled = false;
        btnApply.Enabled = false;
    }

    /// <summary>
    /// Disables every direct child of the strata tab, then re-enables the ignore-intercepts
    /// checkbox and its two labels. The order matters so that the user can still toggle ignoring
    /// intercepts.
    /// </summary>
    private void SetStrataDisabled()
    {
        foreach (Control ctrl in xtraTabStrata.Controls)
        {
            ctrl.Enabled = false;
        }

        cbxIgnoreIntercepts.Enabled = true;
        labIgnoreMixed.Enabled = true;
        labelControl51.Enabled = true;
    }

    private void SetGammaEnabled()
    {
        // Gamma counts as present only when UseMWD is on and at least one SPHole has a non-null
        // GammaLog. btnGamma itself is left unchanged.
        bool gammaPresent = (SPFeatures.UseMWD && _Entities.OfType<SPHole>().Where(x => x.GammaLog != null).Any());
        btnClearGamma.Enabled = gammaPresent;
        labelControl22.Visible = gammaPresent;
    }

    private void frmEditHoleDlg_FormClosing(object sender, FormClosingEventArgs e)
    {
        // With no entities loaded there is nothing to check or save, so the close goes ahead.
        if (_Entities == null) return;

        // Only an OK close is checked; any other result closes the dialog without checks.
        if (DialogResult == DialogResult.OK)
        {
            // The preferences are saved before any check runs, so they are kept even if the close
            // is then cancelled.
            _UIPrefs.Save();

            SPHole spHole = _Entities[0] as SPHole;

            // The logger type comes from the hole's own lead-in when that is an SPEBSLeadin.
            // Otherwise the blast's lead-ins are searched, and the first exact SPEBSLeadin whose
            // DetData names this hole's Guid is used. Subtypes are skipped because the type must
            // match exactly.
            SPEBSLeadin spebsLeadin = spHole?.Leadin as SPEBSLeadin;
            EBSLoggerType? holeLeadInLoggerType = null;
            if (spebsLeadin == null)
            {
                var holeGuid = spHole?.Guid;
                foreach (var leadin in _SPBlast.Leadins)
                {
                    if (leadin.GetType() != typeof(SPEBSLeadin)) continue;
                    foreach (var detData in (leadin as SPEBSLeadin).DetData)
                    {
                        // Entries without a HoleGuid never match. If spHole is null, holeGuid is
                        // null too, so nothing is found.
                        if (detData.HoleGuid == null || detData.HoleGuid != holeGuid) continue;
                        holeLeadInLoggerType = (leadin as SPEBSLeadin).LoggerType;
                        break;
                    }
                    if (holeLeadInLoggerType.HasValue)
                        break;
                }
            }
            else
            {
                holeLeadInLoggerType = spebsLeadin.LoggerType;
            }

            // The hole-name rule applies for every found logger type except Former, IConnect and
            // UNI_SCANNER. A name the hole rejects for that type cancels the close.
            if (holeLeadInLoggerType.HasValue && holeLeadInLoggerType.Value != EBSLoggerType.Former &&
                holeLeadInLoggerType.Value != EBSLoggerType.IConnect && holeLeadInLoggerType.Value != EBSLoggerType.UNI_SCANNER)
            {
                var isValidHoleId = spHole.IsValidHoleName(editID.Text, holeLeadInLoggerType.Value);
                if (DialogResult == DialogResult.OK && !isValidHoleId)
                {
                    XtraMessageBox.Show(Galmevo.SPCommon.Properties.StrResources.stIkonInvlHoleID, Galmevo.SPCommon.Properties.StrResources.stIkonRetimingMode, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                    return;
                }
            }


            if (_SPBlast.SPDefaultValues.EBSBlasterModel == EBSBlasterType.WirelessV1)
            {
                // The ID is trimmed before a case-insensitive compare, so " Abc " is checked as
                // "Abc" against the forbidden names.
                string holeName = editID.Text.Trim();
                bool isForbidden = WirelessResources.FORBIDDEN_HOLE_NAMES.Contains(holeName, StringComparer.OrdinalIgnoreCase);
                if (DialogResult == DialogResult.OK && isForbidden)
                {
                    XtraMessageBox.Show(string.Format(Galmevo.SPCommon.Properties.StrResources.stWirelessExportForbiddenHoleName, holeName));
                    e.Cancel = true;
                    return;
                }
            }
            // Water depth and wet sides are measured along the hole, so they are rejected unless a
            // measured length is given.
            if (!editWater.IsNull && editMeasuredLength.IsNull)
            {
                XtraMessageBox.Show(Galmevo.SPCommon.Properties.StrResources.stInvalidWaterDesc, Galmevo.SPCommon.Properties.StrResources.stInvalidWater, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }
            if (!editWetSides.IsNull && editMeasuredLength.IsNull)
            {
                XtraMessageBox.Show(Galmevo.SPCommon.Properties.StrResources.stInvalidWetSidesDesc, Galmevo.SPCommon.Properties.StrResources.stInvalidWetSides, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }
            // The grade RL may not lie above the design collar Z. For example, with Z = 100 an RL
            // of 101 is rejected, while an RL of 100 passes.
            if (!editDesignRL.IsNull && spHole?.DesignCoords != null && editDesignRL.Value > spHole.DesignCoords.Z)
            {
                XtraMessageBox.Show(Galmevo.SPCommon.Properties.StrResources.stInvalidGradeRL2, Galmevo.SPCommon.Properties.StrResources.stInvalidGradeRL, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            // && binds tighter than ||, so either a design diameter or a drill diameter below
            // MIN_DIAMETER blocks the close on its own.
            if (!editDesignDiameter.IsNull && editDesignDiameter.DiaValue < CDDefinitions.MIN_DIAMETER ||
                !editDrillDia.IsNull && editDrillDia.DiaValue < CDDefinitions.MIN_DIAMETER)
            {
                XtraMessageBox.Show(_Entities.OfType<SPHole>().Count() > 1 ? Galmevo.SPCommon.Properties.StrResources.stInvalidDiameterPlural : Galmevo.SPCommon.Properties.StrResources.stInvalidDiameterSingular, Galmevo.SPCommon.Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
                return;
            }

            // The entities are updated only after every blocking check has passed. The loading and
            // water checks after this only warn and never cancel the close.
            UpdateEntities(true);

            var invalidReason = "";
            // A failed loading check shows its reason as a warning, and the dialog still closes.
            if (spHole != null && !spHole.VerifyLoading(out invalidReason))
            {
                XtraMessageBox.Show(this, Galmevo.SPCommon.Properties.StrResources.stWarning + " " + invalidReason, Galmevo.SPCommon.Properties.StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (spHole != null && spHole.WaterConflict)
            {
                _SPBlast.ShowConflictWaterWarning(this, -2);
            }
        }
    }
    #endregion
}
