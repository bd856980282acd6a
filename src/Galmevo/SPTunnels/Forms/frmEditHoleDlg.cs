/*
 * Edits one or more tunnel holes in a modal dialog. Execute hands the entity list over before
 * ShowDialog. Load fills the editors from the first hole and flags as Mixed each editor whose
 * value differs on a later hole. Closing with OK runs UpdateEntities, which writes every non-mixed
 * value to each hole and redrills it. While the dialog is open, editor change handlers call
 * UpdateHole, which writes to the first hole only and redrills it; the _Setup and _ManualChange
 * flags keep these handlers from firing during loading and during their own write-backs. The
 * loading buttons change the holes' loadings at once, and translation-check mode skips all entity
 * work.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Calnoza.WinForms;
using System.Windows.Forms;
using System.Collections.Generic;
using Galmevo.EVLibrary;
using Galmevo.WinForms;

using QuateLio;
using QuateLio.Forms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmEditHoleDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {

        /// <summary>
        /// Stays true until Load has filled every editor, so ValueChanged events raised while the
        /// editors are being filled do not reach UpdateHole and write half-loaded values into the
        /// hole.
        /// </summary>
        private bool _Setup = true;

        /// <summary>
        /// Set by Execute before the dialog is shown. The first element is the template whose
        /// values fill the editors, and it is the only hole UpdateHole changes.
        /// </summary>
        private List<BaseEntity> _Entities;
        /// <summary>
        /// True while UpdateHole writes the recalculated Z and length back into the editors. The
        /// ValueChanged events those assignments raise then return early instead of re-entering
        /// UpdateHole.
        /// </summary>
        private bool _ManualChange;
        private readonly UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Set by ShowTranslationView. Load and FormClosing then return before touching preferences
        /// or entities.
        /// </summary>
        private bool _TransCheck = false;

        public frmEditHoleDlg()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> entities)
        {
            using (frmEditHoleDlg dlg = new frmEditHoleDlg())
            {
                dlg._Entities = entities;
                return dlg.ShowDialog(parent) == DialogResult.OK;
            }
        }

        private void frmEditHoleDlg_Load(object sender, EventArgs e)
        {
            if (_TransCheck)
                return;

            _UIPrefs.RememberForm(UserInterfacePrefsMgr.FIXED_SIZE);
            UIEditControlsMgr.SetUIEditors(this);

            // Layout preferences and editor setup are applied even when there are no entities to
            // show.
            if (_Entities == null)
                return;

            // In horizontal/vertical mode the two angle editors are relabelled. Both are also
            // re-registered under the TUN_HOLE_ANGLE_NEG_2 editor setting instead of the settings
            // taken from their tags.
            if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
            {
                labelAngle.Text = Properties.strResources.stHoleLegendHorizontalAngle;
                labelBearing.Text = Properties.strResources.stHoleLegendVerticalAngle;
                UIEditControlsMgr.SetUIEditor("TUN_HOLE_ANGLE_NEG_2", editAngle.spinEdit);
                UIEditControlsMgr.SetUIEditor("TUN_HOLE_ANGLE_NEG_2", editBearing.spinEdit);
            }

            labLengthUnit2.Text = @"(" + UnitsMgr.UnitStr(UnitType.Length) + @")";

            // This default applies when the first entity is not a hole. When it is, the check is
            // overwritten from the hole's drill method further down.
            checkDrillMaxAdvance.Checked = true;

            // The items are added in index order, so a combo SelectedIndex maps one-to-one onto
            // the HoleType number stored on a hole.
            for (int i = 0; i < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i++)
                cbxHoleType.comboBoxEdit.Properties.Items.Add((BlastContext.Context as IBaseTunnelOwner).SPTHoleTypeNames(i));

            // A group edit cannot share one ID, so the ID editor is disabled. UpdateEntities
            // writes HoleID only when there is a single entity.
            if (_Entities.Count > 1)
            {
                Text = Properties.strResources.stEditGroupHoles;
                editID.Enabled = false;
                loadingChart.Visible = false;
            }

            if ((_Entities.Count > 0) && (_Entities[0] is SPTHole))
            {
                var tei = _Entities[0] as SPTHole;

                coordsEdit.X = tei.Coords.X;
                coordsEdit.Y = tei.Coords.Y;
                coordsEdit.Z = tei.Coords.Z;

                // The check box holds the inverse of CollarKnown.
                checkDrillFromFacePlane.Checked = (!tei.CollarKnown);

                editID.Text = tei.HoleID;

                cbxHoleType.comboBoxEdit.SelectedIndex = tei.HoleType;

                // Holes store values in internal units. UnitsMgr.Convert turns them into display
                // units here, and ConvertExternal turns editor values back on the way in.
                editLength2.spinEdit.Value = Convert.ToDecimal(UnitsMgr.Convert(tei.DesignLength, UnitType.Length));
                editDiameter.DirectValue = UnitsMgr.Convert(tei.Diameter, UnitType.Diameter);
                if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
                {
                    editAngle.spinEdit.Value = Convert.ToDecimal(UnitsMgr.Convert(tei.HorizontalAngle, UnitType.Angle));
                    editBearing.spinEdit.Value = Convert.ToDecimal(UnitsMgr.Convert(tei.VerticalAngle, UnitType.Bearing));
                }
                else
                {
                    editAngle.spinEdit.Value = Convert.ToDecimal(UnitsMgr.Convert(tei.Angle, UnitType.Angle));
                    editBearing.spinEdit.Value = Convert.ToDecimal(UnitsMgr.Convert(tei.Bearing, UnitType.Bearing));
                }

                // Both radio checks share RadioGroupIndex 3. Setting both explicitly keeps exactly
                // one of them on.
                checkDrillMaxAdvance.Checked = (tei.DrillMethod == DrillingMethodType.DrillMaxAdvance);
                checkDrillLength.Checked = !checkDrillMaxAdvance.Checked;

                editComment.textEdit.Text = tei.Comment;

                // Enables the length editor only in drill-to-length mode.
                UpdateEnableState();

                // With one hole the chart shows its planned loading. In a group edit the chart is
                // hidden, which also stops UpdateEntities from copying loadings until
                // btnEditLoading shows the chart again.
                if (_Entities.Count == 1)
                {
                    loadingChart.Loading = tei;
                    loadingChart.ShowActual = false;

                    labTemplateName.Text = tei.Loading.TemplateName;
                    loadingChart.Refresh();
                    labelControl34.Visible = false;
                }
                else
                {
                    loadingChart.Loading = tei;
                    loadingChart.ShowActual = false;
                    loadingChart.Visible = false;
                    labTemplateName.Text = "";

                }


                // Each further hole is compared with the first. A difference above the tolerance
                // marks the editor Mixed, and UpdateEntities then leaves that property alone on
                // every hole. Example: Z of 100.000 against 100.0005 is a difference of 0.0005, so
                // the editor is not mixed; against 100.002 it is mixed.
                for (int i = 1; i < _Entities.Count; i++)
                {
                    if (_Entities[i] is SPTHole)
                    {
                        if (Math.Abs((_Entities[i] as SPTHole).Coords.X - tei.Coords.X) > 0.001)
                            coordsEdit.editX.Mixed = true;
                        if (Math.Abs((_Entities[i] as SPTHole).Coords.Y - tei.Coords.Y) > 0.001)
                            coordsEdit.editY.Mixed = true;
                        if (Math.Abs((_Entities[i] as SPTHole).Coords.Z - tei.Coords.Z) > 0.001)
                            coordsEdit.editZ.Mixed = true;

                        // The box holds !first.CollarKnown, so equality here means this hole's
                        // CollarKnown differs from the first hole's. The box is then put into its
                        // grayed third state.
                        if ((_Entities[i] as SPTHole).CollarKnown == checkDrillFromFacePlane.Checked)
                        {
                            checkDrillFromFacePlane.Properties.AllowGrayed = true;
                            checkDrillFromFacePlane.CheckState = CheckState.Indeterminate;
                        }

                        if ((_Entities[i] as SPTHole).HoleType != tei.HoleType)
                            cbxHoleType.Mixed = true;

                        if (Math.Abs((_Entities[i] as SPTHole).Length - tei.Length) > 0.001)
                            editLength2.Mixed = true;

                        if (Math.Abs((_Entities[i] as SPTHole).Angle - tei.Angle) > 0.001)
                            editAngle.Mixed = true;

                        if (Math.Abs((_Entities[i] as SPTHole).Bearing - tei.Bearing) > 0.001)
                            editBearing.Mixed = true;

                        if (Math.Abs((_Entities[i] as SPTHole).Length - tei.Length) > 0.001)
                            editLength2.Mixed = true;

                        // Diameter uses a looser tolerance of 0.1, in stored units.
                        if (Math.Abs((_Entities[i] as SPTHole).Diameter - tei.Diameter) > 0.1)
                            editDiameter.Mixed = true;

                        if ((_Entities[i] as SPTHole).Comment != tei.Comment)
                            editComment.Mixed = true;
                    }
                  }
            }

            // From this point, editor events may update the hole.
            _Setup = false;
        }

        private void frmEditHoleDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_Entities == null || _TransCheck)
                return;

            if (DialogResult != DialogResult.Cancel)
            {
                // The length limit is checked only in drill-to-length mode and only when the blast
                // header sets a positive maximum. The editor value is converted to internal units
                // before the comparison. Example: with a maximum of 5.0, an entered 5.2 shows the
                // message and cancels the close, so neither the preferences nor the entities are
                // saved.
                if (checkDrillLength.Checked && BlastContext.Context.BlastHeader.MaxDrillLength > 0)
                {
                    if (UnitsMgr.ConvertExternal(Convert.ToDouble(editLength2.Value), UnitType.Length) > BlastContext.Context.BlastHeader.MaxDrillLength)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(Properties.strResources.stDrillLengthTooLong);
                        e.Cancel = true;
                        return;
                    }
                }
            }


            // Reached for every close that passes validation, including Cancel, so the form
            // preferences are saved either way.
            _UIPrefs.Save();

            if (DialogResult == DialogResult.OK)
            {
                UpdateEntities();
            }

        }

        /// <summary>
        /// Writes the dialog state to every SPTHole in the list. Called on OK and by Apply; Apply
        /// leaves the dialog open.
        /// </summary>
        private void UpdateEntities()
        {
            // HoleID is written only for a single hole, so a group edit never gives all holes the
            // same ID.
            if (_Entities.Count == 1)
            {
                if (_Entities[0] is SPTHole)
                {
                    var tb = _Entities[0] as SPTHole;
                    tb.HoleID = editID.Text;
                }
            }

            foreach (BaseEntity ent in _Entities)
            {
                if (ent is SPTHole)
                {
                    var tb = ent as SPTHole;

                    if (!coordsEdit.editX.Mixed)
                        tb.Coords.X = coordsEdit.X;
                    if (!coordsEdit.editY.Mixed)
                        tb.Coords.Y = coordsEdit.Y;
                    if (!coordsEdit.editZ.Mixed)
                        tb.Coords.Z = coordsEdit.Z;

                    // The length is also skipped while its editor is disabled, that is in
                    // max-advance mode, where DrillHole works out the length.
                    if (!editLength2.Mixed && editLength2.Enabled)
                    {
                        tb.Length = UnitsMgr.ConvertExternal(Convert.ToDouble(editLength2.spinEdit.Value), UnitType.Length);
                    }

                    // Horizontal/vertical angles go through a single SetAngles call, so if either
                    // editor is mixed, neither angle is written.
                    if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
                    {
                        if (!editAngle.Mixed && !editBearing.Mixed)
                        {
                            tb.SetAngles(UnitsMgr.ConvertExternal(Convert.ToDouble(editAngle.spinEdit.Value), UnitType.Bearing),
                                         UnitsMgr.ConvertExternal(Convert.ToDouble(editBearing.spinEdit.Value), UnitType.Bearing));
                        }
                    }
                    else
                    {
                        if (!editAngle.Mixed)
                            tb.Angle = UnitsMgr.ConvertExternal(Convert.ToDouble(editAngle.spinEdit.Value), UnitType.Angle);
                        if (!editBearing.Mixed)
                            tb.Bearing = UnitsMgr.ConvertExternal(Convert.ToDouble(editBearing.spinEdit.Value), UnitType.Bearing);
                    }

                    // An index of -1 means nothing is selected, and the hole keeps its current
                    // type.
                    if (!cbxHoleType.Mixed && cbxHoleType.comboBoxEdit.SelectedIndex > -1)
                        tb.HoleType = cbxHoleType.comboBoxEdit.SelectedIndex;

                    if (!editComment.Mixed)
                        tb.Comment = editComment.textEdit.Text;

                    if (!editDiameter.Mixed)
                        tb.Diameter = UnitsMgr.ConvertExternal(editDiameter.DirectValue, UnitType.Diameter);

                    // Drill method and collar flag have no mixed state, so they are written to
                    // every hole.
                    tb.DrillMethod = checkDrillLength.Checked ? DrillingMethodType.DrillToLength : DrillingMethodType.DrillMaxAdvance;
                    tb.CollarKnown = !checkDrillFromFacePlane.Checked;
                    tb.DrillHole();
                    tb.SetInitPointHorizons();

                    // Loading is copied only while the chart is visible. Each hole other than the
                    // first receives the first hole's loading as a template. Its initiator times
                    // are saved before the copy and restored after it, so the copy does not
                    // replace them.
                    if (loadingChart.Visible)
                    {
                        if (tb != _Entities[0])
                        {
                            tb.SaveInitiatorTimes();
                            tb.Loading.AssignTemplate((_Entities[0] as BaseHole).Loading, tb, 0.001);
                            tb.RestoreInitiatorTimes();
                        }

                        tb.UpdateGolddetsAfterEdit(true);
                    }

                    // Records the change as an edit for undo.
                    tb.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
            }

            // Redrilling can change Z and length, so the editors are reloaded from the single
            // hole. This matters after Apply, which keeps the dialog open.
            if (_Entities.Count == 1)
            {
                if (_Entities[0] is SPTHole)
                {
                    var tb = _Entities[0] as SPTHole;
                    coordsEdit.Z = tb.Coords.Z;
                    editLength2.spinEdit.Value = Convert.ToDecimal(UnitsMgr.Convert(tb.Length, UnitType.Length));
                }
            }

        }

        private void rgbDrillMethod_Properties_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
            UpdateHole();
        }

        /// <summary>
        /// Commits like OK without closing the dialog, then refreshes the owner's views. Nothing
        /// happens when the first entity has no owner.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if ((_Entities.Count > 0) && (_Entities[0].Owner != null))
            {
                UpdateEntities();
                _Entities[0].Owner.RefreshViews();
                loadingChart.Refresh();
            }

        }

        private void rgpLoading_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Entities.Count == 1)
            {
                if (_Entities[0] is SPTHole)
                {
                    var tei = _Entities[0] as SPTHole;
                    loadingChart.Refresh();
                }
            }
        }

        /// <summary>
        /// Opens the loading editor for the first hole only. The flag word starts from a fixed
        /// base, and extra bits are ORed in according to the enabled features and the read-only
        /// context. Afterwards the chart is made visible, so a later OK or Apply copies this
        /// loading to the other holes.
        /// </summary>
        private void btnEditLoading_Click(object sender, EventArgs e)
        {
            if (!(_Entities[0] is SPTHole))
                return;

            List<BaseEntity> holes = new List<BaseEntity>() { _Entities[0] };

            int pFlags = 96;

            if (SPFeatures.AdvLoadingRules)
            {
                pFlags |= 256;
            }

            if (SPFeatures.UseHorizons)
                pFlags |= 2 | 128 | 256;
            if (BlastContext.Context.Readonly)
                pFlags |= 1;

            frmEditLoadingDlg.Execute(this, (_Entities[0] as SPTHole).Loading, pFlags, holes, null, null);

            labelControl34.Visible = false;
            loadingChart.Visible = true;
            loadingChart.Refresh();
        }

        /// <summary>
        /// Clears both the planned and the actual loading on every hole immediately, outside the
        /// OK/Cancel flow. The actual loading length is reset to the hole length.
        /// </summary>
        private void btnEmpty_Click(object sender, EventArgs e)
        {
            foreach (BaseEntity ent in _Entities)
            {
                if (ent is SPTHole)
                {
                    var tb = ent as SPTHole;
                    tb.Loading.EmptyHole();
                    tb.ActualLoading.EmptyHole();
                    tb.ActualLoading.Length = tb.Length;
                }
            }

            loadingChart.Refresh();
        }

        /// <summary>
        /// Applies the loading rules to every hole at once. Initiator times are saved before and
        /// restored after, so applying the rules does not change them. Both out results are
        /// discarded.
        /// </summary>
        private void btnApplyRules_Click(object sender, EventArgs e)
        {
            foreach (var ent in _Entities)
            {
                if (ent is SPTHole)
                {
                    var tb = ent as SPTHole;
                    tb.SaveInitiatorTimes();
                    BlastContext.Context.SPDesignData.LoadingRules.ApplyRules(tb.Loading, tb, true, true, out _, out _);
                    tb.RestoreInitiatorTimes();
                }
            }

            loadingChart.Refresh();
        }

        /// <summary>
        /// The input box is prefilled with the first hole's first-deck factor. A value is accepted
        /// only strictly between 0.1 and 10.0: 1.25 is applied to every hole, while 0.1 or text
        /// that does not parse shows the invalid-value message.
        /// </summary>
        private void btnLoadingFactor_Click(object sender, EventArgs e)
        {
            double d = (_Entities[0] as SPTHole).Loading.Decks[0].LoadingFactor;
            string s;

            if (InputBoxEnh.Show(Properties.strResources.stEnterLoadingFactor, Properties.strResources.stLoading, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, out s, d.ToString("f2"), false, 10) != DialogResult.OK)
                return;

            if (double.TryParse(s, out d) && ((d > 0.1) && (d < 10.0)))
            {
                foreach (BaseEntity ent in _Entities)
                {
                    if (ent is SPTHole)
                    {
                        var tb = ent as SPTHole;
                        tb.Loading.LoadingFactor = d;
                    }
                }
                loadingChart.Refresh();
            }
            else
            {
                MessageBoxEnh.Show(string.Format(Properties.strResources.stInvalidLoadingFactor, s));
            }

        }

        /// <summary>
        /// Live preview that writes the current editors to the first hole only and redrills it.
        /// Unlike UpdateEntities, it writes ID and comment without checks and does not write X or
        /// Y.
        /// </summary>
        private void UpdateHole()
        {
            if (_Setup)
                return;

            if (!(_Entities[0] is SPTHole))
                return;

            SPTHole tb = _Entities[0] as SPTHole;

            // Set before the editors are written back below, so their change events are ignored.
            _ManualChange = true;

            tb.HoleID = editID.Text;
            tb.Comment = editComment.textEdit.Text;

            if (!coordsEdit.editZ.Mixed)
                tb.Coords.Z = coordsEdit.Z;

            if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
            {
                if (!editAngle.Mixed && !editBearing.Mixed)
                {
                    tb.SetAngles(UnitsMgr.ConvertExternal(Convert.ToDouble(editAngle.spinEdit.Value), UnitType.Bearing),
                                 UnitsMgr.ConvertExternal(Convert.ToDouble(editBearing.spinEdit.Value), UnitType.Bearing));
                }
            }
            else
            {
                if (!editAngle.Mixed)
                    tb.Angle = UnitsMgr.ConvertExternal(Convert.ToDouble(editAngle.spinEdit.Value), UnitType.Angle);
                if (!editBearing.Mixed)
                    tb.Bearing = UnitsMgr.ConvertExternal(Convert.ToDouble(editBearing.spinEdit.Value), UnitType.Bearing);
            }

            if (!editLength2.Mixed && editLength2.Enabled)
                tb.Length = UnitsMgr.ConvertExternal(Convert.ToDouble(editLength2.spinEdit.Value), UnitType.Length);

            tb.DrillMethod = checkDrillLength.Checked ? DrillingMethodType.DrillToLength : DrillingMethodType.DrillMaxAdvance;

            if (!editDiameter.Mixed)
                tb.Diameter = UnitsMgr.ConvertExternal(editDiameter.DirectValue, UnitType.Diameter);

            tb.CollarKnown = !checkDrillFromFacePlane.Checked;
            tb.DrillHole(); // need to rebuild path after changing bearing etc

            // The redrill can move Z and recompute the length, so both editors are reloaded from
            // the hole.
            coordsEdit.Z = tb.Coords.Z;
            editLength2.spinEdit.Value = Convert.ToDecimal(UnitsMgr.Convert(tb.Length, UnitType.Length));

            loadingChart.Refresh();
            _ManualChange = false;

        }

        private void ucCoordsEdit_ValueChanged(object sender, EventArgs e)
        {
            if (_ManualChange)
                return;

            UpdateHole();
        }

        /// <summary>
        /// The three loading buttons are only ever made visible here, when advanced loading rules
        /// are off; otherwise they keep their designer state. The length editor, its label and its
        /// unit follow the drill-to-length radio.
        /// </summary>
        private void UpdateEnableState()
        {
            if (!SPFeatures.AdvLoadingRules)
            {
                btnEmpty2.Visible = true;
                btnSetFactor2.Visible = true;
                btnApplyRules2.Visible = true;
                loadingChart.ShowWater = false;
            }

            if (!SPFeatures.AdvDrilling)
            {
                loadingChart.ShowGrade = false;
            }

            labelControl32.Enabled = checkDrillLength.Checked;
            editLength2.Enabled = checkDrillLength.Checked;
            labLengthUnit2.Enabled = checkDrillLength.Checked;
        }

        #region IFormTranslations

        /// <summary>
        /// Shared by the angle, bearing and length editors.
        /// </summary>
        private void editAngle_ValueChanged(object sender, EventArgs e)
        {
            if (_ManualChange)
                return;

            UpdateHole();
        }

        private void btnSetFactor2_Click(object sender, EventArgs e)
        {
            btnLoadingFactor_Click(sender, e);
        }

        private void btnApplyRules2_Click(object sender, EventArgs e)
        {
            btnApplyRules_Click(sender, e);
        }

        private void btnEmpty2_Click(object sender, EventArgs e)
        {
            btnEmpty_Click(sender, e);
        }

        /// <summary>
        /// One view for each of the two tab pages.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 2;
        }

        /// <summary>
        /// _TransCheck is set before Show, so Load returns at once and FormClosing does no entity
        /// work.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            _TransCheck = true;
            xtraTabControl1.SelectedTabPageIndex = view;
            Show();
        }

        #endregion

        private void checkDrillMaxAdvance_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void checkDrillLength_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// The current angles are converted to internal units before the calculator opens. The
        /// calculator receives the owner's required advance in max-advance mode (0 when the owner
        /// is not a tunnel owner), otherwise the length editor's value. Its results are written
        /// back to the editors only when it returns true.
        /// </summary>
        private void btnHoleAngleCalculate_Click(object sender, EventArgs e)
        {
            double ang = UnitsMgr.ConvertExternal(Convert.ToDouble(editAngle.Value), UnitType.Angle);
            double bear = UnitsMgr.ConvertExternal(Convert.ToDouble(editBearing.Value), UnitType.Angle);
            double maxLength = 0;

            if (_Entities[0].Owner is IBaseTunnelOwner)
                maxLength = (_Entities[0].Owner as IBaseTunnelOwner).RequiredAdvance;

            if (frmHoleAngleCalculator.Execute(this, checkDrillMaxAdvance.Checked, checkDrillMaxAdvance.Checked ? maxLength : editLength2.DirectValue, ref ang, ref bear, false))
            {
                editAngle.Value = UnitsMgr.Convert(ang, UnitType.Angle);
                editBearing.Value = UnitsMgr.Convert(bear, UnitType.Angle);
            }
        }

        /// <summary>
        /// Clearing AllowGrayed leaves the box with two states once the user changes it. UpdateHole
        /// then redrills the first hole, which can change its Z, so Z is compared against the other
        /// holes again and the editor is marked mixed when it no longer matches.
        /// </summary>
        private void checkDrillFromFacePlane_CheckedChanged(object sender, EventArgs e)
        {
            if (_ManualChange)
                return;

            checkDrillFromFacePlane.Properties.AllowGrayed = false;
            UpdateHole();

            if (_Entities.Count <= 1)
                return;

            SPTHole tei = _Entities[0] as SPTHole;
            if (tei == null)
                return;

            foreach (BaseEntity ent in _Entities)
            {
                SPTHole s = ent as SPTHole;
                if ((s != null) && (s != tei) && (Math.Abs(s.Coords.Z - tei.Coords.Z) > 0.001))
                    coordsEdit.editZ.Mixed = true;
            }
        }

    }
}
