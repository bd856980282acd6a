using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks for the reference RL of a surveyed elevation point and whether that point is used as
    /// the mined floor.
    /// </summary>
    public class frmFloorElevationDlg : XtraForm
    {
        public readonly NumericUpDown spinReferenceRL = DialogRows.Number(0, -100000, 100000, 3);
        public readonly CheckBox checkUseAsFloor = new CheckBox { Text = "Use as floor" };

        public frmFloorElevationDlg()
        {
            DialogRows.Build(this, "Floor Elevation", ("Reference RL (m)", spinReferenceRL), (null, checkUseAsFloor));
        }
    }
}
