using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the inter- and intra-deck delays to apply, to the whole plot or the selected holes.</summary>
    public class frmAdjustEBSIncrements : SimpleEditDlg
    {
        private readonly NumericUpDown nudInter, nudIntra;
        private readonly CheckBox chkWholePlot;

        private frmAdjustEBSIncrements(double interDeckDelay, double intraDeckDelay) : base("Adjust EBS Increments")
        {
            nudInter = AddRow("Inter-deck delay (ms)", Num(interDeckDelay, 1, -100000, 100000));
            nudIntra = AddRow("Intra-deck delay (ms)", Num(intraDeckDelay, 1, -100000, 100000));
            chkWholePlot = AddCheck("Whole plot (else selected holes)", true);
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the delays and the whole-plot choice are returned with true.</summary>
        public static bool Execute(IWin32Window owner, out bool wholePlot, ref double interDeckDelay, ref double intraDeckDelay)
        {
            wholePlot = true;
            using (var frm = new frmAdjustEBSIncrements(interDeckDelay, intraDeckDelay))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                wholePlot = frm.chkWholePlot.Checked;
                interDeckDelay = (double)frm.nudInter.Value;
                intraDeckDelay = (double)frm.nudIntra.Value;
                return true;
            }
        }
    }
}
