/*
 * Edits one row, the first SPRow in the group, and lays its holes out again from the new values.
 * Execute passes the dialog to ApplyEdit with a lambda that writes every field back and then calls
 * RecalcHoles. Other rows in the group are ignored. Because only one row is edited, the ID can
 * always be changed, unlike in the multi-entity dialogs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits a row's ID, burden, spacing, offsets, stagger and labelling and lays its holes out
    /// again along it, as one undo step.
    /// </summary>
    public class frmEditRowDlg : SimpleEditDlg
    {
        private readonly TextBox txtID;
        private readonly NumericUpDown nudBurden, nudSpacing, nudHoleOfs, nudLeftOfs, nudRightOfs, nudLabelStep;
        private readonly CheckBox chkStaggered, chkRevLabel;

        private frmEditRowDlg(SPRow row) : base("Edit Row")
        {
            txtID = AddRow("ID", new TextBox { Text = row.ID });
            nudBurden = AddRow("Burden", LengthNum(row.Burden, 0));
            nudSpacing = AddRow("Spacing", LengthNum(row.Spacing, 0));
            nudHoleOfs = AddRow("Hole offset", LengthNum(row.HoleOfs));
            nudLeftOfs = AddRow("Left offset", LengthNum(row.LeftOfs));
            nudRightOfs = AddRow("Right offset", LengthNum(row.RightOfs));
            chkStaggered = AddCheck("Staggered", row.Staggered);
            chkRevLabel = AddCheck("Label from the right", row.RevLabelOrder);
            // The label step starts at 1, so the dialog never offers a step of zero.
            nudLabelStep = AddRow("Label step", Num(row.LabelStep, 0, 1, 1000));
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the first row of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            // Only the first row is used, and a group with no row returns false without showing a
            // dialog.
            var row = group.OfType<SPRow>().FirstOrDefault();
            if (row == null)
                return false;
            var dlg = new frmEditRowDlg(row);
            return ApplyEdit(parent, owner, row, dlg, () =>
            {
                row.ID = dlg.txtID.Text;
                row.Burden = LengthOf(dlg.nudBurden);
                row.Spacing = LengthOf(dlg.nudSpacing);
                row.HoleOfs = LengthOf(dlg.nudHoleOfs);
                row.LeftOfs = LengthOf(dlg.nudLeftOfs);
                row.RightOfs = LengthOf(dlg.nudRightOfs);
                row.Staggered = dlg.chkStaggered.Checked;
                row.RevLabelOrder = dlg.chkRevLabel.Checked;
                row.LabelStep = (int)dlg.nudLabelStep.Value;
                // The holes are recalculated after every property is set, so the new layout uses
                // the burden, spacing, offsets, stagger and labelling just entered, not the old
                // ones.
                row.RecalcHoles(true, true, true, 0, null);
            });
        }
    }
}
