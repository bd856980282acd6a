/*
 * Edits one reference point's position and bearing. Execute takes the first reference point in the
 * group and builds the dialog from its current values. It then hands ApplyEdit a callback that
 * copies the entered values back onto the point.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits the position and bearing of a reference point, as one undo step.</summary>
    public class frmEditReferencePoint : SimpleEditDlg
    {
        private readonly NumericUpDown nudX, nudY, nudZ, nudBearing;

        private frmEditReferencePoint(ReferencePointClass point) : base("Edit Reference Point")
        {
            nudX = AddRow("X", LengthNum(point.Coords.X));
            nudY = AddRow("Y", LengthNum(point.Coords.Y));
            nudZ = AddRow("Z", LengthNum(point.Coords.Z));
            nudBearing = AddRow("Bearing", AngleNum(point.Bearing));
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the first reference point of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            // Other entity types and any further reference points in the group are ignored. With
            // none, it returns false and no dialog is created.
            var point = group.OfType<ReferencePointClass>().FirstOrDefault();
            if (point == null)
                return false;
            var dlg = new frmEditReferencePoint(point);
            return ApplyEdit(parent, owner, point, dlg, () =>
            {
                // Each value is read back with the helper matching the one that filled it:
                // LengthOf for the LengthNum rows and AngleOf for the AngleNum row.
                point.Coords.X = LengthOf(dlg.nudX);
                point.Coords.Y = LengthOf(dlg.nudY);
                point.Coords.Z = LengthOf(dlg.nudZ);
                point.Bearing = AngleOf(dlg.nudBearing);
            });
        }
    }
}
