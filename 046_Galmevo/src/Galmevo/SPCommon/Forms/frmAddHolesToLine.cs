using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks how holes are put along the selected line: their spacing, their height relative to
    /// the line, whether the line marks the stemming or the toe instead of the collar, even
    /// spacing (offered only where the caller allows it) and whether each segment is a line of
    /// its own.
    /// </summary>
    public class frmAddHolesToLine : SimpleEditDlg
    {
        private readonly NumericUpDown nudSpacing, nudRelHeight;
        private readonly CheckBox chkStem, chkToe, chkEven, chkMulti;

        private frmAddHolesToLine(PolylineClass line, double spacing, double relHeight, bool stem, bool toe, bool even, bool multi, bool checkEvenSpacing)
            : base("Add Holes Along Line")
        {
            nudSpacing = AddRow("Spacing", LengthNum(spacing, 0));
            nudRelHeight = AddRow("Relative height", LengthNum(relHeight));
            chkStem = AddCheck("Line marks the top of stemming", stem);
            chkToe = AddCheck("Line marks the toe", toe);
            chkEven = AddCheck("Even spacing over the line", even && checkEvenSpacing);
            chkEven.Enabled = checkEvenSpacing;
            chkMulti = AddCheck("Each segment separately", multi);
            chkMulti.Enabled = line == null || line.Count > 2;
            // The line marks one of collar, stemming or toe.
            chkStem.CheckedChanged += (s, e) => { if (chkStem.Checked) chkToe.Checked = false; };
            chkToe.CheckedChanged += (s, e) => { if (chkToe.Checked) chkStem.Checked = false; };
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
