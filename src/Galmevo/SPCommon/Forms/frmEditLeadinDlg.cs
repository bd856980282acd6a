using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits the delay of lead-ins: the lead-in tool's delay, or the selected lead-ins' as one undo step.</summary>
    public class frmEditLeadinDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudDelay;

        private frmEditLeadinDlg(double delay) : base("Lead-in Delay")
        {
            nudDelay = AddRow("Delay (ms)", Num(delay, 1, 0, 100000));
            AddOkCancel();
        }

        /// <summary>The lead-in tool's delay; on OK it takes the entered one and true is returned.</summary>
        public static bool ExecuteTool(IWin32Window owner, ref double delay)
        {
            using (var frm = new frmEditLeadinDlg(delay))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                delay = (double)frm.nudDelay.Value;
                return true;
            }
        }

        /// <summary>Shows the dialog for the lead-ins of the group; true on OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var leadins = group.OfType<SPLeadin>().ToList();
            if (leadins.Count == 0)
                return false;
            var dlg = new frmEditLeadinDlg(leadins[0].Delay);
            return ApplyEdit(parent, owner, leadins[0], dlg, () =>
            {
                foreach (var leadin in leadins)
                {
                    if (leadin != leadins[0])
                        owner.UndoManager.MarkForEditUndo(leadin);
                    leadin.Delay = (double)dlg.nudDelay.Value;
                }
                owner.Invalidate(SPInvalidationSet.INVLD_TIMING);
            });
        }
    }
}
