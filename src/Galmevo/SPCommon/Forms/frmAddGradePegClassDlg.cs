using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the ID, elevation, grade, bearing and percent of a new grade peg.</summary>
    public class frmAddGradePegClassDlg : SimpleEditDlg
    {
        private readonly TextBox txtID;
        private readonly NumericUpDown nudElevation, nudGrade, nudBearing, nudPercent;

        private frmAddGradePegClassDlg(SPGradePegDesignData data) : base("Add Grade Peg")
        {
            txtID = AddRow("ID", new TextBox { Text = data._ID });
            nudElevation = AddRow("Elevation", LengthNum(data._Elevation));
            nudGrade = AddRow("Grade", Num(data._Grade, 3));
            nudBearing = AddRow("Bearing", AngleNum(data._Bearing));
            nudPercent = AddRow("Percent", Num(data._Percent, 2));
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the values are stored in the data and true returned.</summary>
        public static bool Execute(IWin32Window owner, ref SPGradePegDesignData data)
        {
            using (var frm = new frmAddGradePegClassDlg(data))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                data._ID = frm.txtID.Text;
                data._Elevation = LengthOf(frm.nudElevation);
                data._Grade = (double)frm.nudGrade.Value;
                data._Bearing = AngleOf(frm.nudBearing);
                data._Percent = (double)frm.nudPercent.Value;
                return true;
            }
        }
    }
}
