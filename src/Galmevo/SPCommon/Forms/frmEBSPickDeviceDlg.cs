using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks which EBS device (of the blast's detonator selectors) pyrotechnic detonators become.</summary>
    public class frmEBSPickDeviceDlg : SimpleEditDlg
    {
        private readonly ComboBox cboDevice;

        private frmEBSPickDeviceDlg() : base("Pick EBS Device")
        {
            var devices = BlastContext.Context.Resources.Selectors.Where(s => s.IsEBS()).ToList();
            cboDevice = AddRow("Device", Choice(null, devices));
            cboDevice.FormattingEnabled = true;
            cboDevice.Format += (s, e) => e.Value = ((RMISSelector)e.ListItem).GetPickName();
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the chosen device's RID is returned with true.</summary>
        public static bool Execute(IWin32Window owner, out string selectorDesc)
        {
            selectorDesc = null;
            using (var frm = new frmEBSPickDeviceDlg())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK || frm.cboDevice.SelectedItem == null)
                    return false;
                selectorDesc = ((RMISSelector)frm.cboDevice.SelectedItem).XRID;
                return true;
            }
        }
    }
}
