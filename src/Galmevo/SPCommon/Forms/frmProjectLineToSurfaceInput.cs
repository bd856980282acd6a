using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks how a polyline is projected onto a surface: the projection line's angle from vertical
    /// (display angle unit, handed on in radians), whether it projects upslope, whether it drops
    /// straight down onto the floor grid instead, and whether the ends of the new line are joined.
    /// </summary>
    public class frmProjectLineToSurfaceInput : XtraForm
    {
        private readonly NumericUpDown editDistance = DialogRows.Number(0, 0, 360, 2);
        private readonly CheckBox checkUpslope = new CheckBox { Text = "Project upslope" };
        private readonly CheckBox checkFloorline = new CheckBox { Text = "Drop onto the floor grid" };
        private readonly CheckBox checkJoinEnds = new CheckBox { Text = "Join the ends" };

        private frmProjectLineToSurfaceInput(double howFar)
        {
            editDistance.Value = (decimal)System.Math.Max(0, UnitsMgr.Convert(howFar, UnitType.Angle));
            checkFloorline.CheckedChanged += (s, e) => editDistance.Enabled = checkUpslope.Enabled = !checkFloorline.Checked;
            DialogRows.Build(this, "Project Line to Surface", ("Angle from vertical (" + UnitsMgr.UnitStr(UnitType.Angle) + ")", editDistance), (null, checkUpslope),
                             (null, checkFloorline), (null, checkJoinEnds));
        }

        public static bool Execute(IWin32Window owner, ref double howFar, out bool upslope, out bool floorline, out bool joinEnds)
        {
            using (var dlg = new frmProjectLineToSurfaceInput(howFar))
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                if (ok) howFar = UnitsMgr.ConvertExternal((double)dlg.editDistance.Value, UnitType.Angle);
                upslope = dlg.checkUpslope.Checked;
                floorline = dlg.checkFloorline.Checked;
                joinEnds = dlg.checkJoinEnds.Checked;
                return ok;
            }
        }
    }
}
