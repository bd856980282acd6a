using System.Windows.Forms;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks for the layout of a simple pattern (burden, spacing, holes a row, rows, staggered);
    /// the holes take the rest of the blast's primary hole design.
    /// </summary>
    public class frmAddSimplePatternDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudBurden, nudSpacing, nudHoles, nudRows;
        private readonly CheckBox chkStaggered;

        private frmAddSimplePatternDlg(HoleDesignData data) : base("Simple Pattern")
        {
            nudBurden = AddRow("Burden", LengthNum(data.Burden, 0, 1000));
            nudSpacing = AddRow("Spacing", LengthNum(data.Spacing, 0, 1000));
            nudHoles = AddRow("Holes a row", Num(data.NHoles, 0, 1, 10000));
            nudRows = AddRow("Rows", Num(data.NRows, 0, 1, 10000));
            chkStaggered = AddCheck("Staggered", data.Staggered);
            AddOkCancel();
        }

        /// <summary>Shows the dialog (the data made from the primary design when null); true on OK.</summary>
        public static bool Execute(IWin32Window owner, ref HoleDesignData data)
        {
            if (data == null)
                data = (HoleDesignData)BlastContext.Context.SPDesignData.HoleDefaults.PrimaryDesignData().Clone();
            using (var frm = new frmAddSimplePatternDlg(data))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                data.Burden = LengthOf(frm.nudBurden);
                data.Spacing = LengthOf(frm.nudSpacing);
                data.NHoles = (int)frm.nudHoles.Value;
                data.NRows = (int)frm.nudRows.Value;
                data.Staggered = frm.chkStaggered.Checked;
                return true;
            }
        }
    }
}
