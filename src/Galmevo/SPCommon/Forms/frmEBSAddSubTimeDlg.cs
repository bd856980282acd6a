using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Adds (or with a negative value subtracts) a time to the EBS program times of the selected
    /// holes. The caller has marked the holes for undo and commits or aborts.
    /// </summary>
    public class frmEBSAddSubTimeDlg : SimpleEditDlg
    {
        private readonly NumericUpDown nudTime;

        private frmEBSAddSubTimeDlg() : base("Add/Subtract Time")
        {
            nudTime = AddRow("Time to add (ms)", Num(0, 1, -100000, 100000));
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the time is added to the selected holes' EBS detonators and true returned.</summary>
        public static bool Execute(IWin32Window owner, BaseEntityOwner entityOwner)
        {
            using (var frm = new frmEBSAddSubTimeDlg())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                double delta = (double)frm.nudTime.Value;
                foreach (BaseHole hole in entityOwner.Selected().OfType<BaseHole>())
                {
                    foreach (InitiationPoint init in hole.Loading.InitPoints)
                    {
                        if (init.Selector != null && init.Selector.IsEBS())
                            init.ProgramTime = System.Math.Max(0, init.ProgramTime + delta);
                    }
                    hole.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                return true;
            }
        }
    }
}
