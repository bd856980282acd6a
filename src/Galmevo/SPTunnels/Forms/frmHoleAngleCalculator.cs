using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Works out a tunnel hole's angle off the tunnel axis from the look-out wanted at its toe:
    /// over the round's advance (the hole is drilled to the advance) or over the hole length.
    /// The bearing (direction of the look-out around the axis) is taken as entered. Angles in radians.
    /// </summary>
    public class frmHoleAngleCalculator : XtraForm
    {
        private readonly NumericUpDown editLength;
        private readonly NumericUpDown editLookout = DialogRows.Number(0, 0, 1000, 3);
        private readonly NumericUpDown editBearing;
        private readonly Label lblAngle = new Label();
        private readonly bool _OverAdvance;

        private frmHoleAngleCalculator(bool overAdvance, double length, double angle, double bearing, bool readOnly)
        {
            _OverAdvance = overAdvance;
            editLength = DialogRows.Number(length, 0.001, 10000, 3);
            editLookout.Value = (decimal)Math.Min(1000, Math.Abs(overAdvance ? length * Math.Tan(angle) : length * Math.Sin(angle)));
            editBearing = DialogRows.Number(bearing * 180.0 / Math.PI, -360, 360, 2);
            editLength.ValueChanged += (s, e) => ShowAngle();
            editLookout.ValueChanged += (s, e) => ShowAngle();
            editLength.Enabled = editLookout.Enabled = editBearing.Enabled = !readOnly;
            DialogRows.Build(this, "Hole Angle Calculator", (overAdvance ? "Advance (m)" : "Hole length (m)", editLength),
                             ("Look-out at toe (m)", editLookout), ("Bearing (deg)", editBearing), ("Angle (deg)", lblAngle));
            ShowAngle();
        }

        private double Angle()
        {
            double length = (double)editLength.Value, lookout = (double)editLookout.Value;
            if (_OverAdvance) return Math.Atan2(lookout, length);
            // A look-out longer than the hole can't be reached: the hole is then square to the axis.
            return Math.Asin(Math.Min(1.0, lookout / length));
        }

        private void ShowAngle()
        {
            lblAngle.Text = (Angle() * 180.0 / Math.PI).ToString("0.00");
        }

        public static bool Execute(IWin32Window owner, bool overAdvance, double length, ref double angle, ref double bearing, bool readOnly)
        {
            using (var dlg = new frmHoleAngleCalculator(overAdvance, length, angle, bearing, readOnly))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK || readOnly) return false;
                angle = dlg.Angle();
                bearing = (double)dlg.editBearing.Value * Math.PI / 180.0;
                return true;
            }
        }
    }
}
