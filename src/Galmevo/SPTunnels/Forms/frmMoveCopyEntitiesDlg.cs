using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using QuateLio;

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
            string unit = " (" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            DialogRows.Build(this, "Move / Copy Entities", ("Offset X" + unit, editX), ("Offset Y" + unit, editY),
                             ("Offset Z" + unit, editZ), (null, checkCopy));
        }

        public static bool Execute(IWin32Window owner, out T3DVector offset, out bool copy)
        {
            using (var dlg = new frmMoveCopyEntitiesDlg())
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK;
                // the offset is entered in the display length unit and handed on in internal units
                offset = new T3DVector(UnitsMgr.ConvertExternal((double)dlg.editX.Value, UnitType.Length),
                    UnitsMgr.ConvertExternal((double)dlg.editY.Value, UnitType.Length), UnitsMgr.ConvertExternal((double)dlg.editZ.Value, UnitType.Length));
                copy = dlg.checkCopy.Checked;
                return ok;
            }
        }
    }
}
