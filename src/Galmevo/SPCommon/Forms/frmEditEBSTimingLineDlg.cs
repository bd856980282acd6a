using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits an EBS timing line: on, horizon, relief, offset, progress and which holes it times.</summary>
    public class frmEditEBSTimingLineDlg : SimpleEditDlg
    {
        private readonly CheckBox chkEnabled, chkProgressive, chkManual, chkReverse;
        private readonly NumericUpDown nudHorizon, nudRelief, nudOffset, nudProgress;

        private frmEditEBSTimingLineDlg(SPEBSTimingLine line) : base("Edit EBS Timing Line")
        {
            chkEnabled = AddCheck("Enabled", line.Enabled);
            nudHorizon = AddRow("Horizon", Num(line.Horizon, 0, 0, 1000));
            // The relief (ms/m) is its segments' (BurdenRelief is the advanced line's, edited in its own dialog).
            nudRelief = AddRow("Burden relief", Num(line.Data.Count > 0 ? line.Data[0].Relief : 0, 2, -100000, 100000));
            nudOffset = AddRow("Offset", Num(line.Offset, 2, -100000, 100000));
            nudProgress = AddRow("Progress rate", Num(line.ProgressRate, 0, -100000, 100000));
            chkProgressive = AddCheck("Progressive", line.UseProgressive);
            chkManual = AddCheck("Apply to manually timed holes", line.ApplyToManuallyTimed);
            chkReverse = AddCheck("Reverse order", line.ReverseOrder);
            AddOkCancel();
        }

        /// <summary>Writes the entered values to the line and marks its timing for recalculation.</summary>
        internal void Apply(IEntityOwner owner, SPEBSTimingLine line)
        {
            line.Enabled = chkEnabled.Checked;
            line.Horizon = (int)nudHorizon.Value;
            foreach (SPEBSTimingLineItem item in line.Data)
                item.Relief = (double)nudRelief.Value;
            line.Offset = (double)nudOffset.Value;
            line.ProgressRate = (int)nudProgress.Value;
            line.UseProgressive = chkProgressive.Checked;
            line.ApplyToManuallyTimed = chkManual.Checked;
            line.ReverseOrder = chkReverse.Checked;
            line.RequiresReCalc = true;
            owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
        }

        /// <summary>Shows the dialog; on OK the line takes the values as one undo step and true is returned.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, SPEBSTimingLine line)
        {
            var dlg = new frmEditEBSTimingLineDlg(line);
            return ApplyEdit(parent, owner, line, dlg, () => dlg.Apply(owner, line));
        }
    }
}
