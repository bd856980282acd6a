/*
 * Shows one section's ID, its thickness and the X, Y and Z of both end points as editable fields.
 * On acceptance the closure handed to ApplyEdit writes all eight values back. Lengths are shown
 * through LengthNum and read back through LengthOf.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon
{
    /// <summary>Edits the ID, thickness and end points of a section line, as one undo step.</summary>
    public class frmEditSectionClassDlg : SimpleEditDlg
    {
        private readonly TextBox txtID;
        private readonly NumericUpDown nudThickness, nudX1, nudY1, nudZ1, nudX2, nudY2, nudZ2;

        private frmEditSectionClassDlg(SPSectionClass section) : base("Edit Section")
        {
            txtID = AddRow("ID", new TextBox { Text = section.ID });
            nudThickness = AddRow("Thickness", LengthNum(section.Thickness, 0));
            nudX1 = AddRow("Start X", LengthNum(section.StartCoords.X));
            nudY1 = AddRow("Start Y", LengthNum(section.StartCoords.Y));
            nudZ1 = AddRow("Start Z", LengthNum(section.StartCoords.Z));
            nudX2 = AddRow("End X", LengthNum(section.EndCoords.X));
            nudY2 = AddRow("End Y", LengthNum(section.EndCoords.Y));
            nudZ2 = AddRow("End Z", LengthNum(section.EndCoords.Z));
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the first section of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            // Only the first section in the group is edited. A group with none returns false
            // without showing a dialog.
            var section = group.OfType<SPSectionClass>().FirstOrDefault();
            if (section == null)
                return false;
            var dlg = new frmEditSectionClassDlg(section);
            return ApplyEdit(parent, owner, section, dlg, () =>
            {
                section.ID = dlg.txtID.Text;
                section.Thickness = LengthOf(dlg.nudThickness);
                // The end points are written one component at a time on the existing StartCoords
                // and EndCoords.
                section.StartCoords.X = LengthOf(dlg.nudX1);
                section.StartCoords.Y = LengthOf(dlg.nudY1);
                section.StartCoords.Z = LengthOf(dlg.nudZ1);
                section.EndCoords.X = LengthOf(dlg.nudX2);
                section.EndCoords.Y = LengthOf(dlg.nudY2);
                section.EndCoords.Z = LengthOf(dlg.nudZ2);
            });
        }
    }
}
