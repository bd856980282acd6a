/*
 * Shows a dialog to enter the new location of the origin point, a rotation in degrees and a scale
 * factor. Execute opens it with the suggested location, parses every box in the current culture,
 * and on success writes the location into newLocation and returns the rotation in radians and the
 * scale.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// Asks where the origin point moves to, and the turn (degrees, anticlockwise) and scale
    /// applied about it.
    /// </summary>
    public class frmTransformCoordsDlg : Form
    {
        private readonly TextBox _X = new TextBox(), _Y = new TextBox(), _Z = new TextBox(), _Rotation = new TextBox(), _Scale = new TextBox();

        public frmTransformCoordsDlg(T3DVector origin, T3DVector newLocation)
        {
            Text = Properties.strResources.stTransformCoords;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 210);
            string[] captions = { "X", "Y", "Z", "Rotation", "Scale" };
            TextBox[] boxes = { _X, _Y, _Z, _Rotation, _Scale };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Labels and boxes share five rows 30 pixels apart.
                Controls.Add(new Label { Text = captions[i], Location = new Point(10, 13 + 30 * i), AutoSize = true });
                boxes[i].Location = new Point(100, 10 + 30 * i);
                boxes[i].Width = 145;
                Controls.Add(boxes[i]);
            }
            // Values are shown with three decimals in the current culture, matching what Read
            // parses.
            _X.Text = newLocation.X.ToString("f3");
            _Y.Text = newLocation.Y.ToString("f3");
            _Z.Text = newLocation.Z.ToString("f3");
            // The defaults, 0 and 1, mean no turn and no change of size.
            _Rotation.Text = "0";
            _Scale.Text = "1";
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 170) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(172, 170) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static bool Read(TextBox box, out double value)
        {
            return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>False when cancelled or a value is not a number; rotation comes back in radians.</summary>
        public static bool Execute(IWin32Window owner, T3DVector origin, T3DVector newLocation, out double rotation, out double scale)
        {
            rotation = 0;
            scale = 1;
            using (var dlg = new frmTransformCoordsDlg(origin, newLocation))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                // The first box that does not parse ends with false; a bad scale box leaves scale
                // at 0, as TryParse sets on failure.
                if (!Read(dlg._X, out double x) || !Read(dlg._Y, out double y) || !Read(dlg._Z, out double z)
                    || !Read(dlg._Rotation, out double degrees) || !Read(dlg._Scale, out scale))
                    return false;
                // newLocation is changed only after all five boxes have parsed.
                newLocation.AssignValues(x, y, z);
                // Degrees to radians: 90 gives π/2, about 1.5708.
                rotation = degrees * Math.PI / 180;
                return true;
            }
        }
    }
}
