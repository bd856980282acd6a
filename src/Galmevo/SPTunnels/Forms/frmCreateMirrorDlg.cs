using System.Windows.Forms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Asks whether all holes or the selected ones are mirrored, and whether as copies or in place.</summary>
    public class frmCreateMirrorDlg : SimpleEditDlg
    {
        private readonly CheckBox chkAll, chkCopy;

        private frmCreateMirrorDlg() : base("Create Mirror Image")
        {
            chkAll = AddCheck("All holes (else the selected ones)", false);
            chkCopy = AddCheck("Make a mirrored copy (else move the holes)", true);
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the two choices are returned with true.</summary>
        public static bool Execute(IWin32Window owner, out bool allHoles, out bool makeCopy)
        {
            allHoles = false;
            makeCopy = true;
            using (var frm = new frmCreateMirrorDlg())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                allHoles = frm.chkAll.Checked;
                makeCopy = frm.chkCopy.Checked;
                return true;
            }
        }
    }
}
