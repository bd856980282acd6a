using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Asks for the offset the selected entities are moved (or copied) by, and whether they are copied.</summary>
    public class frmMoveCopyEntitiesDlg : XtraForm
    {
        private readonly NumericUpDown editX = DialogRows.Number(0, -1e6, 1e6, 3);
        private readonly NumericUpDown editY = DialogRows.Number(0, -1e6, 1e6, 3);
        private readonly NumericUpDown editZ = DialogRows.Number(0, -1e6, 1e6, 3);
        private readonly CheckBox checkCopy = new CheckBox { Text = "Copy (keep the originals)" };

        private frmMoveCopyEntitiesDlg()
        {
            DialogRows.Build(this, "Move / Copy Entities", ("Offset X (m)", editX), ("Offset Y (m)", editY),
                             ("Offset Z (m)", editZ), (null, checkCopy));
        }

        public static bool Execute(IWin32Window owner, out T3DVector offset, out bool copy)
        {
            using (var dlg = new frmMoveCopyEntitiesDlg())
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                offset = new T3DVector((double)dlg.editX.Value, (double)dlg.editY.Value, (double)dlg.editZ.Value);
                copy = dlg.checkCopy.Checked;
                return ok;
            }
        }
    }
}
