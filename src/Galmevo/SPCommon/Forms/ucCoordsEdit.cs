using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.WinForms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits a point's easting, northing and elevation in display units: three length edits
    /// side by side, each of which may show "mixed" when several points differ.
    /// </summary>
    public class ucCoordsEdit : XtraUserControl
    {
        public ucGroupSpinEdit editX;
        public ucGroupSpinEdit editY;
        public ucGroupSpinEdit editZ;

        public ucCoordsEdit()
        {
            editX = new ucGroupSpinEdit { Name = "editX", Dock = DockStyle.Left };
            editY = new ucGroupSpinEdit { Name = "editY", Dock = DockStyle.Left };
            editZ = new ucGroupSpinEdit { Name = "editZ", Dock = DockStyle.Left };
            // docked left in reverse order so they read X, Y, Z from the left
            Controls.Add(editZ);
            Controls.Add(editY);
            Controls.Add(editX);
            Name = "ucCoordsEdit";
            Height = editX.Height;
            editX.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, e);
            editY.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, e);
            editZ.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, e);
        }

        /// <summary>Raised when any of the three values changes.</summary>
        public event System.EventHandler ValueChanged;

        /// <summary>The point, in internal length units.</summary>
        public Galmevo.EVLibrary.T3DVector Coords
        {
            get { return new Galmevo.EVLibrary.T3DVector(X, Y, Z); }
            set { X = value.X; Y = value.Y; Z = value.Z; }
        }

        /// <summary>Easting, in internal length units.</summary>
        public double X
        {
            get { return editX.Value; }
            set { editX.Value = value; }
        }

        /// <summary>Northing, in internal length units.</summary>
        public double Y
        {
            get { return editY.Value; }
            set { editY.Value = value; }
        }

        /// <summary>Elevation, in internal length units.</summary>
        public double Z
        {
            get { return editZ.Value; }
            set { editZ.Value = value; }
        }
    }
}
