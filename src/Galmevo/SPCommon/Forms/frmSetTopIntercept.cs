using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the horizon (intercept index) the collar of the selected holes is set to.</summary>
    public class frmSetTopIntercept : XtraForm
    {
        private readonly NumericUpDown editHorizon = DialogRows.Number(0, 0, CDDefinitions.MAX_INTERCEPTS - 1, 0);

        private frmSetTopIntercept()
        {
            DialogRows.Build(this, "Set Top Intercept", ("New collar horizon", editHorizon));
        }

        /// <summary>True with the chosen horizon (0 to MAX_INTERCEPTS - 1) when the user pressed OK.</summary>
        public static bool Execute(IWin32Window owner, out int newTopIntercept)
        {
            using (var dlg = new frmSetTopIntercept())
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                newTopIntercept = (int)dlg.editHorizon.Value;
                return ok;
            }
        }
    }
}
