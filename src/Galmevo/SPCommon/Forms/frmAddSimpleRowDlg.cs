using System.Windows.Forms;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks for the hole spacing of a simple row; the holes take the rest of the blast's primary
    /// hole design.
    /// </summary>
    public class frmAddSimpleRowDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudSpacing;

        private frmAddSimpleRowDlg(HoleDesignData data) : base("Simple Row")
        {
            nudSpacing = AddRow("Spacing", LengthNum(data.Spacing, 0, 1000));
            AddOkCancel();
        }

        /// <summary>Shows the dialog (the data made from the primary design when null); true on OK.</summary>
        public static bool Execute(IWin32Window owner, ref HoleDesignData data)
        {
            if (data == null)
                data = (HoleDesignData)BlastContext.Context.SPDesignData.HoleDefaults.PrimaryDesignData().Clone();
            using (var frm = new frmAddSimpleRowDlg(data))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                data.Spacing = LengthOf(frm.nudSpacing);
                return true;
            }
        }
    }
}
