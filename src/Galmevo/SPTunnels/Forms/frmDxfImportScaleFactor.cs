using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Shows the size of the imported shape and asks for the factor its coordinates are divided
    /// by (e.g. 1000 for a drawing in millimetres).
    /// </summary>
    public class frmDxfImportScaleFactor : XtraForm
    {
        private readonly NumericUpDown editScaleFactor = DialogRows.Number(1, 0.000001, 1000000, 6);

        private frmDxfImportScaleFactor(T3DRectPrism extents)
        {
            var labelSize = new Label { Text = string.Format("{0:0.###} x {1:0.###}", extents.Width, extents.Height) };
            DialogRows.Build(this, "DXF Import Scale Factor", ("Size (width x height)", labelSize), ("Divide coordinates by", editScaleFactor));
        }

        public static bool Execute(IWin32Window owner, T3DRectPrism extents, out double scaleFactor)
        {
            using (var dlg = new frmDxfImportScaleFactor(extents))
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                scaleFactor = (double)dlg.editScaleFactor.Value;
                return ok;
            }
        }
    }
}
