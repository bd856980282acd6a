/*
 * Edits the floor height of the blast selected in a section view and writes it straight into that
 * blast summary.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Edits the height above the floor at which the section view takes its metrics, for the blast the view shows.</summary>
    public class frmTunnelSectionViewSettings : XtraForm
    {
        private readonly NumericUpDown editHeight;

        private frmTunnelSectionViewSettings(double height)
        {
            // Accepts heights from 0 to 100 with two decimals.
            editHeight = DialogRows.Number(height, 0, 100, 2);
            DialogRows.Build(this, "Tunnel Section View Settings", ("Height above floor (m)", editHeight));
        }

        public static bool Execute(frmTunnelSectionView view)
        {
            BlastSummary blast = view.SelectedBlast;
            // With no blast selected the dialog is not shown and false is returned.
            if (blast == null)
                return false;
            using (var dlg = new frmTunnelSectionViewSettings(blast._ScanHeightFromFloor))
            {
                // The view itself is the owner of the modal dialog.
                if (dlg.ShowDialog(view) != DialogResult.OK)
                    return false;
                // The new height is written only on OK. True tells the caller the value may have
                // changed.
                blast._ScanHeightFromFloor = (double)dlg.editHeight.Value;
                return true;
            }
        }
    }
}
