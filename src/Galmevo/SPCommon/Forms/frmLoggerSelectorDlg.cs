using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks which blaster of a cascade (master 1, 2, ...) a logger upload comes from: two on a
    /// pair of DCMs, up to four on cascaded DCM5/6s.
    /// </summary>
    public class frmLoggerSelectorDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudMaster;

        private frmLoggerSelectorDlg(bool cascade) : base("Select Master")
        {
            nudMaster = AddRow("Master", Num(1, 0, 1, cascade ? 4 : 2));
            AddOkCancel();
        }

        /// <summary>True on OK, with the master chosen (1 based).</summary>
        public static bool Execute(IWin32Window owner, bool cascade, out int master)
        {
            master = 1;
            using (var dlg = new frmLoggerSelectorDlg(cascade))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
                master = (int)dlg.nudMaster.Value;
                return true;
            }
        }
    }
}
