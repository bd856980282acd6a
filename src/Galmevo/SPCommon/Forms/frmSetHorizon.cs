using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the horizon (intercept index) the selected holes are set to.</summary>
    public class frmSetHorizon : XtraForm
    {
        private readonly NumericUpDown editHorizon = DialogRows.Number(0, 0, CDDefinitions.MAX_INTERCEPTS - 1, 0);

        private frmSetHorizon()
        {
            DialogRows.Build(this, "Set Horizon", ("Horizon", editHorizon));
        }

        /// <summary>True with the chosen horizon (0 to MAX_INTERCEPTS - 1) when the user pressed OK.</summary>
        public static bool Execute(IWin32Window owner, out int newHorizon)
        {
            using (var dlg = new frmSetHorizon())
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                newHorizon = (int)dlg.editHorizon.Value;
                return ok;
            }
        }
    }
}
