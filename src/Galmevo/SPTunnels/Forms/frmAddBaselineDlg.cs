using System.Windows.Forms;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Tools;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Asks for the name of a new baseline before its two points are clicked.</summary>
    public class frmAddBaselineDlg : SimpleEditDlg
    {
        private readonly TextBox txtName;

        private frmAddBaselineDlg(SPTBaselineDesignData data) : base("Add Baseline")
        {
            txtName = AddRow("Name", new TextBox { Text = data.Name });
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the name is stored in the data and true returned.</summary>
        public static bool Execute(IWin32Window owner, ref SPTBaselineDesignData data)
        {
            using (var frm = new frmAddBaselineDlg(data))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                data.Name = frm.txtName.Text;
                return true;
            }
        }
    }
}
