using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks how holes are put along the selected line, in the order the blast's
    /// AddHolesAlongSelectedLines takes them: spacing, the offset of the first hole along the
    /// line, a hole at the end of the whole line, the line reversed, drilling to the right
    /// (offered only where the caller allows it) and design at grade.
    /// </summary>
    public class frmAddHolesToLine : SimpleEditDlg
    {
        private readonly NumericUpDown nudSpacing, nudRelHeight;
        private readonly CheckBox chkStem, chkToe, chkEven, chkMulti;

        private frmAddHolesToLine(PolylineClass line, double spacing, double relHeight, bool stem, bool toe, bool even, bool multi, bool checkEvenSpacing)
            : base("Add Holes Along Line")
        {
            nudSpacing = AddRow("Spacing", LengthNum(spacing, 0));
            nudRelHeight = AddRow("Offset along the line", LengthNum(relHeight));
            chkStem = AddCheck("Use the entire line", stem);
            chkToe = AddCheck("Reverse the line", toe);
            chkEven = AddCheck("Drill to the right", even && checkEvenSpacing);
            chkEven.Enabled = checkEvenSpacing;
            chkMulti = AddCheck("Design at grade", multi);
            AddOkCancel();
        }

        /// <summary>Shows the dialog on the given values; on OK they take the entered ones and true is returned.</summary>
        public static bool Execute(IWin32Window owner, PolylineClass line, ref double spacing, ref double relHeight, ref bool stem, ref bool toe,
            ref bool even, ref bool multi, bool checkEvenSpacing)
        {
            using (var frm = new frmAddHolesToLine(line, spacing, relHeight, stem, toe, even, multi, checkEvenSpacing))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                spacing = LengthOf(frm.nudSpacing);
                relHeight = LengthOf(frm.nudRelHeight);
                stem = frm.chkStem.Checked;
                toe = frm.chkToe.Checked;
                even = frm.chkEven.Checked;
                multi = frm.chkMulti.Checked;
                return true;
            }
        }
    }
}
