/*
 * Shows an IREDES hole type and a drop-down of the blast's hole type names, and returns the chosen
 * index through a ref parameter.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.IREDES;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Asks which of the blast's hole types an IREDES hole type that has no mapping yet stands for.</summary>
    public class frmIredesHoleTypeMap : XtraForm
    {
        private readonly ComboBox cbxHoleType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        private frmIredesHoleTypeMap(List<string> holeTypeNames, TypeOfHole iredesType, int type)
        {
            cbxHoleType.Items.AddRange(holeTypeNames.ToArray());
            // Keeps the caller's index when it is valid and otherwise falls back to the first
            // name. For example, 5 with three names becomes 0, and an empty list gives -1.
            cbxHoleType.SelectedIndex = type >= 0 && type < cbxHoleType.Items.Count ? type : (cbxHoleType.Items.Count > 0 ? 0 : -1);
            var lblIredes = new Label { Text = iredesType.ToString() };
            DialogRows.Build(this, "IREDES Hole Type", ("IREDES hole type", lblIredes), ("Hole type", cbxHoleType));
        }

        public static bool Execute(IWin32Window owner, List<string> holeTypeNames, TypeOfHole iredesType, ref int type)
        {
            using (var dlg = new frmIredesHoleTypeMap(holeTypeNames, iredesType, type))
            {
                // An empty name list leaves the index at -1, so even OK returns false there.
                if (dlg.ShowDialog(owner) != DialogResult.OK || dlg.cbxHoleType.SelectedIndex < 0) return false;
                // The ref value is changed only on OK with a valid selection.
                type = dlg.cbxHoleType.SelectedIndex;
                return true;
            }
        }
    }
}
