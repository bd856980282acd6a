/*
 * Edits a curved reference baseline through SimpleEditDlg. The fields start from the baseline's
 * settings, and on OK Apply writes them back and recalculates the hole positions. Only the first
 * curved baseline in the group is edited. Execute passes the dialog and an apply callback to
 * ApplyEdit, which runs the callback on the chosen baseline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Entities;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits the settings of a curved reference baseline (rows, burden and spacing offsets,
    /// stagger, hole type, directions) and lays its holes out again, as one undo step.
    /// </summary>
    public class frmEditCurvedReferenceBaselineDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudRows, nudBurden, nudSpacing, nudHoleType;
        private readonly ComboBox cboStagger;
        private readonly CheckBox chkSwitchStart, chkReverse, chkSwitchFront;

        private frmEditCurvedReferenceBaselineDlg(CurvedReferenceSettings s) : base("Edit Curved Reference Baseline")
        {
            // At least one row is required (range 1 to 1000); hole type may be 0 to 1000.
            nudRows = AddRow("Rows", Num(s.NumRows, 0, 1, 1000));
            nudBurden = AddRow("Burden offset", LengthNum(s.BurdenOffset));
            nudSpacing = AddRow("Spacing offset", LengthNum(s.SpacingOffset));
            // The stagger combo lists every StaggerType value, so the cast from SelectedItem in
            // Apply matches its items.
            cboStagger = AddRow("Stagger", Choice(s.Stagger, Enum.GetValues(typeof(CurvedReferenceSettings.StaggerType))));
            nudHoleType = AddRow("Hole type", Num(s.HoleType, 0, 0, 1000));
            chkSwitchStart = AddCheck("Switch line start", s.SwitchLineStart);
            chkReverse = AddCheck("Reverse direction", s.ReverseDirection);
            chkSwitchFront = AddCheck("Switch front row", s.SwitchFrontRow);
            AddOkCancel();
        }

        private void Apply(CurvedReferenceBaseline baseline)
        {
            // The settings object is changed in place, so every setting is written before the
            // positions are recalculated.
            var s = baseline.Settings;
            s.NumRows = (int)nudRows.Value;
            s.BurdenOffset = LengthOf(nudBurden);
            s.SpacingOffset = LengthOf(nudSpacing);
            s.Stagger = (CurvedReferenceSettings.StaggerType)cboStagger.SelectedItem;
            s.HoleType = (int)nudHoleType.Value;
            s.SwitchLineStart = chkSwitchStart.Checked;
            s.ReverseDirection = chkReverse.Checked;
            s.SwitchFrontRow = chkSwitchFront.Checked;
            // Positions are recalculated only when the baseline reports valid data. Otherwise the
            // new settings are stored without new holes.
            if (baseline.HasValidData())
                baseline.CalculateHolePositions();
        }

        /// <summary>Shows the dialog for the first curved reference baseline of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            // Other baselines in the group are ignored; a group without one returns false and
            // shows no dialog.
            var baseline = group.OfType<CurvedReferenceBaseline>().FirstOrDefault();
            if (baseline == null)
                return false;
            var dlg = new frmEditCurvedReferenceBaselineDlg(baseline.Settings);
            // The callback captures both the dialog and the baseline, so Apply runs on the exact
            // baseline shown.
            return ApplyEdit(parent, owner, baseline, dlg, () => dlg.Apply(baseline));
        }
    }
}
