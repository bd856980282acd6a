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
