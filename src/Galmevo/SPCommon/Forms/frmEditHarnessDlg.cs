using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits the name of a harness and, where the caller allows it, whether its path is closed,
    /// as one undo step.
    /// </summary>
    public class frmEditHarnessDlg : SimpleEditDlg
    {
        private readonly TextBox txtName;
        private readonly CheckBox chkClosed;

        private frmEditHarnessDlg(SPHarness harness, bool allowClosedPath) : base("Edit Harness")
        {
            txtName = AddRow("Name", new TextBox { Text = harness.HarnessName });
            chkClosed = AddCheck("Closed path", harness.ClosedPath);
            chkClosed.Enabled = allowClosedPath;
            AddOkCancel();
        }

        /// <summary>Shows the dialog for the first harness of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group, bool allowClosedPath)
        {
            var harness = group.OfType<SPHarness>().FirstOrDefault();
            if (harness == null)
                return false;
            var dlg = new frmEditHarnessDlg(harness, allowClosedPath);
            return ApplyEdit(parent, owner, harness, dlg, () =>
            {
                harness.HarnessName = dlg.txtName.Text;
                harness.ClosedPath = dlg.chkClosed.Checked;
            });
        }
    }
}
