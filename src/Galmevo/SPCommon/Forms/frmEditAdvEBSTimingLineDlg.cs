using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits an advanced burn EBS timing line: on, horizon, which holes it times, and the burn
    /// rate, relief and progress of the segment at the grip edited.
    /// </summary>
    public class frmEditAdvEBSTimingLineDlg : SimpleEditDlg
    {
        private readonly SPEBSTimingLineItem _Segment;
        private readonly CheckBox chkEnabled, chkManual, chkReverse;
        private readonly NumericUpDown nudHorizon, nudBurnRate, nudRelief, nudProgress;

        private frmEditAdvEBSTimingLineDlg(SPEBSTimingLine line, int grip) : base("Edit Advanced EBS Timing Line")
        {
            chkEnabled = AddCheck("Enabled", line.Enabled);
            nudHorizon = AddRow("Horizon", Num(line.Horizon, 0, 0, 1000));
            chkManual = AddCheck("Apply to manually timed holes", line.ApplyToManuallyTimed);
            chkReverse = AddCheck("Reverse order", line.ReverseOrder);
            // The segment starting at the grip (the last one past the end).
            if (line.Data.Count > 0)
            {
                _Segment = line.Data[System.Math.Max(0, System.Math.Min(grip, line.Data.Count - 1))];
                nudBurnRate = AddRow("Segment " + _Segment.SegmentID + " burn rate", Num(_Segment.DisplayBurnRate, 3));
                nudRelief = AddRow("Segment relief", Num(_Segment.DisplayRelief, 3));
                nudProgress = AddRow("Segment progress", Num(_Segment.DisplayProgress, 3));
            }
            AddOkCancel();
        }

        private void Apply(IEntityOwner owner, SPEBSTimingLine line)
        {
            line.Enabled = chkEnabled.Checked;
            line.Horizon = (int)nudHorizon.Value;
            line.ApplyToManuallyTimed = chkManual.Checked;
            line.ReverseOrder = chkReverse.Checked;
            if (_Segment != null)
            {
                _Segment.DisplayBurnRate = (double)nudBurnRate.Value;
                _Segment.DisplayRelief = (double)nudRelief.Value;
                _Segment.DisplayProgress = (double)nudProgress.Value;
            }
            line.RequiresReCalc = true;
            owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
        }

        /// <summary>Shows the dialog; on OK the line takes the values as one undo step and true is returned.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, SPEBSTimingLine line, IViewObject editViewObj, int grip)
        {
            var dlg = new frmEditAdvEBSTimingLineDlg(line, grip);
            return ApplyEdit(parent, owner, line, dlg, () => dlg.Apply(owner, line));
        }
    }
}
