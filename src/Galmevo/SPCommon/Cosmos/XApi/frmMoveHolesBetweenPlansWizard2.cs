using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    /// <summary>
    /// Moves the selected holes of the linked plan to another plan of the site: the blast
    /// management window does this (destination plan, renames of clashing hole names).
    /// </summary>
    public static class frmMoveHolesBetweenPlansWizard2
    {
        public static Task<bool> ExecuteAsync(IWin32Window owner, SPBlast blast)
        {
            return frmBlastManagement.ExecuteAsync(owner, blast);
        }
    }
}
