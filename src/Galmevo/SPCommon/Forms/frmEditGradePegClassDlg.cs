/*
 * Edits the grade pegs of a group through one dialog that starts from the first peg, then writes
 * the elevation, grade and bearing to every peg. The ID is tied to a single peg. It can be edited
 * only when exactly one peg is selected, and only then is it written back. As in the other edit
 * dialogs, ApplyEdit gets the first peg, and the lambda marks the rest for undo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits the ID, elevation, grade percent and bearing of the selected grade pegs, as one undo step.</summary>
    public class frmEditGradePegClassDlg : SimpleEditDlg
    {
        private readonly TextBox txtID;
        private readonly NumericUpDown nudElevation, nudPercent, nudBearing;

        private frmEditGradePegClassDlg(SPGradePegClass peg, bool single) : base("Edit Grade Peg")
        {
            // The box is disabled for a multi-peg edit, so several pegs are never given the same
            // ID.
            txtID = AddRow("ID", new TextBox { Text = peg.ID, Enabled = single });
            nudElevation = AddRow("Elevation", LengthNum(peg.Coords.Z));
            nudPercent = AddRow("Grade (%)", Num(peg.Percent, 2));
            nudBearing = AddRow("Bearing", AngleNum(peg.Bearing));
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the grade pegs of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var pegs = group.OfType<SPGradePegClass>().ToList();
            if (pegs.Count == 0)
                return false;
            var dlg = new frmEditGradePegClassDlg(pegs[0], pegs.Count == 1);
            return ApplyEdit(parent, owner, pegs[0], dlg, () =>
            {
                foreach (var peg in pegs)
                {
                    if (peg != pegs[0])
                        owner.UndoManager.MarkForEditUndo(peg);
                    // The count is checked here as well as in the disabled box, so the first peg's
                    // ID is never copied onto the others.
                    if (pegs.Count == 1)
                        peg.ID = dlg.txtID.Text;
                    peg.Coords.Z = LengthOf(dlg.nudElevation);
                    peg.Percent = (double)dlg.nudPercent.Value;
                    peg.Bearing = AngleOf(dlg.nudBearing);
                }
            });
        }
    }
}
