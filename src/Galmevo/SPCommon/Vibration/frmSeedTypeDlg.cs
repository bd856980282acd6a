using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>Asks what a monitor point's seed waveform holds and the time step between its samples.</summary>
    public class frmSeedTypeDlg : XtraForm
    {
        private readonly ComboBox cbxSeedType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown editStep = DialogRows.Number(0, 0, 1e6, 6);

        private frmSeedTypeDlg(SPMonitorPointClass monitor, string stepUnits)
        {
            cbxSeedType.Items.AddRange(Enum.GetNames(typeof(MonitorSeedType)));
            cbxSeedType.SelectedIndex = (int)monitor.SeedType;
            editStep.Value = (decimal)Math.Max(0, monitor.VibModelData.VIB_SeedStep);
            DialogRows.Build(this, "Seed Waveform", ("Seed type", cbxSeedType), ("Time step (" + stepUnits + ")", editStep));
        }

        /// <summary>Stores the chosen seed type and time step on the monitor point when the user presses OK.</summary>
        public static bool Execute(IWin32Window owner, SPMonitorPointClass monitor, string stepUnits)
        {
            using (var dlg = new frmSeedTypeDlg(monitor, stepUnits))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK) return false;
                monitor.SeedType = (MonitorSeedType)dlg.cbxSeedType.SelectedIndex;
                monitor.VibModelData.VIB_SeedStep = (double)dlg.editStep.Value;
                return true;
            }
        }
    }
}
