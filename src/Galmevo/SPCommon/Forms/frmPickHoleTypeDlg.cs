/*
 * Lets the user choose one of the blast's hole defaults by name and returns its position in that
 * list as the hole type.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Asks for the hole type (index into the blast's hole defaults) that extra holes get.</summary>
    public class frmPickHoleTypeDlg : XtraForm
    {
        private readonly ComboBox cbxHoleType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        private frmPickHoleTypeDlg(SPBlast blast)
        {
            foreach (HoleDesignData hdd in blast.SPDesignData.HoleDefaults)
                cbxHoleType.Items.Add(hdd.Name);
            // With no hole defaults nothing is selected, so Execute returns false even on OK.
            if (cbxHoleType.Items.Count > 0) cbxHoleType.SelectedIndex = 0;
            DialogRows.Build(this, "Hole Type", ("Hole type of new holes", cbxHoleType));
        }

        public static bool Execute(IWin32Window owner, SPBlast blast, out int holeType)
        {
            using (var dlg = new frmPickHoleTypeDlg(blast))
            {
                bool ok = dlg.ShowDialog(owner) == DialogResult.OK && dlg.cbxHoleType.SelectedIndex >= 0;
                // holeType is -1 whenever false is returned. Otherwise it is the combo index,
                // which is also the index into HoleDefaults because the items were added in
                // enumeration order.
                holeType = ok ? dlg.cbxHoleType.SelectedIndex : -1;
                return ok;
            }
        }
    }
}
