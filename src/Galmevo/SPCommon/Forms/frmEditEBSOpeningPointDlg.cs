using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The values of an EBS opening point: whether the blast opens here, its first time, bearing
    /// and horizon, and whether manually timed holes are timed from it. The opening point tool
    /// fills and reads the properties; Execute edits opening points of the plan.
    /// </summary>
    public class frmEditEBSOpeningPointDlg : SimpleEditDlg
    {
        private readonly CheckBox chkOpenHere, chkApplyManual;
        private readonly NumericUpDown nudFirstTime, nudBearing, nudHorizon;

        public frmEditEBSOpeningPointDlg() : base("EBS Opening Point")
        {
            chkOpenHere = AddCheck("Open here", true);
            nudFirstTime = AddRow("First time (ms)", Num(0, 1, -100000, 100000));
            nudBearing = AddRow("Bearing", AngleNum(0));
            nudHorizon = AddRow("Horizon", Num(0, 0, 0, 1000));
            chkApplyManual = AddCheck("Apply to manually timed holes", false);
            AddOkCancel();
        }

        public bool OpenHere { get { return chkOpenHere.Checked; } set { chkOpenHere.Checked = value; } }

        public double FirstTime { get { return (double)nudFirstTime.Value; } set { nudFirstTime.Value = Num(value, 1, -100000, 100000).Value; } }

        /// <summary>The bearing in radians.</summary>
        public double Bearing { get { return AngleOf(nudBearing); } set { nudBearing.Value = AngleNum(value).Value; } }

        public int Horizon { get { return (int)nudHorizon.Value; } set { nudHorizon.Value = Num(value, 0, 0, 1000).Value; } }

        public bool ApplyToManaual { get { return chkApplyManual.Checked; } set { chkApplyManual.Checked = value; } }

        /// <summary>Shows the dialog for the opening points of the group; on OK they take the values as one undo step.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var points = group.OfType<SPEBSOpeningPoint>().ToList();
            if (points.Count == 0)
                return false;
            var dlg = new frmEditEBSOpeningPointDlg { OpenHere = points[0].OpenHere, FirstTime = points[0].Offset, Bearing = points[0].Bearing, Horizon = points[0].Horizon };
            return ApplyEdit(parent, owner, points[0], dlg, () =>
            {
                foreach (var point in points)
                {
                    if (point != points[0])
                        owner.UndoManager.MarkForEditUndo(point);
                    point.OpenHere = dlg.OpenHere;
                    point.Offset = dlg.FirstTime;
                    point.Bearing = dlg.Bearing;
                    point.Horizon = dlg.Horizon;
                    point.ApplyToManuallyTimed = dlg.ApplyToManaual;
                    // The point times its holes again with the values edited.
                    point.RequiresReCalc = true;
                }
                owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            });
        }
    }
}
