using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the grid spacing at which a surface is sampled again when it is simplified.</summary>
    public class frmSimplifySurfaceOptions : XtraForm
    {
        private readonly NumericUpDown editSpacing = DialogRows.Number(5, 0.01, 10000, 2);

        private frmSimplifySurfaceOptions()
        {
            DialogRows.Build(this, "Simplify Surface", ("Sample spacing (m)", editSpacing));
        }

        /// <summary>True with the spacing (always positive) when the user pressed OK.</summary>
        public static bool Execute(IWin32Window owner, out double decimateSpacing)
        {
            using (var dlg = new frmSimplifySurfaceOptions())
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                decimateSpacing = (double)dlg.editSpacing.Value;
                return ok;
            }
        }
    }
}
