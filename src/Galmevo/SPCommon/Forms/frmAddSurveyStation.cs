/*
 * Shows a survey station's current values and, only when the user confirms with OK, copies every
 * field back into the caller's data, so cancelling leaves the data unchanged.
 */
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the name, ID, elevation, instrument and target heights and comment of a new survey station.</summary>
    public class frmAddSurveyStation : SimpleEditDlg
    {
        private readonly TextBox txtName, txtComment;
        private readonly NumericUpDown nudID, nudElevation, nudInstrument, nudTarget1, nudTarget2, nudTarget3;

        private frmAddSurveyStation(SPSurveyStationDesignData data) : base("Add Survey Station")
        {
            txtName = AddRow("Name", new TextBox { Text = data._Name });
            // The ID takes whole numbers from 0 up to int.MaxValue, so the cast back to int cannot
            // overflow.
            nudID = AddRow("ID", Num(data._ID, 0, 0, int.MaxValue));
            // Elevation and heights use three decimal places and are read back with a plain
            // decimal cast, with no conversion between length units.
            nudElevation = AddRow("Elevation", Num(data._Elevation, 3));
            nudInstrument = AddRow("Instrument height", Num(data._InstrumentHeight, 3));
            nudTarget1 = AddRow("Target height 1", Num(data._TargetHeight1, 3));
            nudTarget2 = AddRow("Target height 2", Num(data._TargetHeight2, 3));
            nudTarget3 = AddRow("Target height 3", Num(data._TargetHeight3, 3));
            txtComment = AddRow("Comment", new TextBox { Text = data._Comment });
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the values are stored in the data and true returned.</summary>
        public static bool Execute(IWin32Window owner, ref SPSurveyStationDesignData data)
        {
            using (var frm = new frmAddSurveyStation(data))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                // Text boxes are copied as typed, an empty name or comment included.
                data._Name = frm.txtName.Text;
                data._ID = (int)frm.nudID.Value;
                data._Elevation = (double)frm.nudElevation.Value;
                data._InstrumentHeight = (double)frm.nudInstrument.Value;
                data._TargetHeight1 = (double)frm.nudTarget1.Value;
                data._TargetHeight2 = (double)frm.nudTarget2.Value;
                data._TargetHeight3 = (double)frm.nudTarget3.Value;
                data._Comment = frm.txtComment.Text;
                return true;
            }
        }
    }
}
