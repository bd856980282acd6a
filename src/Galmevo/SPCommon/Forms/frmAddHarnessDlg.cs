using System.Windows.Forms;
using Galmevo.SPCommon.Tools;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the name of a new harness and whether its path closes on itself.</summary>
    public class frmAddHarnessDlg : SimpleEditDlg
    {
        private readonly TextBox txtName;
        private readonly CheckBox chkClosed;

        private frmAddHarnessDlg(bool wireOnly, HarnessDesignData data) : base(wireOnly ? "Add Wire" : "Add Harness")
        {
            txtName = AddRow("Name", new TextBox { Text = data.HarnessName });
            chkClosed = AddCheck("Closed path", data.ClosedPath);
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the values are stored in the data and true returned.</summary>
        public static bool Execute(IWin32Window owner, bool wireOnly, ref HarnessDesignData data)
        {
            using (var frm = new frmAddHarnessDlg(wireOnly, data))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                data.HarnessName = frm.txtName.Text;
                data.ClosedPath = frm.chkClosed.Checked;
                return true;
            }
        }
    }
}
