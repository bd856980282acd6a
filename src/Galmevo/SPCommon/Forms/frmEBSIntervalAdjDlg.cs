using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Asks how EBS intervals are adjusted: the minimum intervals between charges at the two wave
    /// sensors, the maximum charge a delay (when checked), whether the charges of a hole fire as
    /// one, whether later charges shift too (option 0) or only the charge moved (1), and the
    /// monitor point whose wave speed the arrival times use (none: the times as programmed).
    /// </summary>
    public class frmEBSIntervalAdjDlg : SimpleEditDlg
    {
        private const string NoMonitorPoint = "(none)";
        private readonly NumericUpDown nudSensor1, nudSensor2, nudMaxCharge;
        private readonly CheckBox chkMaxCharge, chkSimultaneous;
        private readonly ComboBox cboOptions, cboMonitor;

        private frmEBSIntervalAdjDlg(SPBlast blast) : base("Adjust EBS Intervals")
        {
            nudSensor1 = AddRow("Wave sensor 1 interval (ms)", Num(8, 1, 0, 100000));
            nudSensor2 = AddRow("Wave sensor 2 interval (ms)", Num(8, 1, 0, 100000));
            chkMaxCharge = AddCheck("Limit the charge a delay", false);
            nudMaxCharge = AddRow("Maximum charge (kg)", Num(0, 2, 0, 1000000));
            chkSimultaneous = AddCheck("Charges of a hole fire as one", false);
            cboOptions = AddRow("On a shift", Choice(null, new[] { "Shift all later charges", "Shift only the charge" }));
            var points = new object[] { NoMonitorPoint }.Concat(blast?.MonitorPointsEnum ?? Enumerable.Empty<SPMonitorPointClass>());
            cboMonitor = AddRow("Monitor point", Choice(NoMonitorPoint, points));
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the entered values are returned with true.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast, out bool showMaxCharge, out double waveSensor1IntervalMs, out double waveSensor2IntervalMs,
            out double maxCharge, out bool simultaneous, out int options, out SPMonitorPointClass monitorPoint)
        {
            using (var frm = new frmEBSIntervalAdjDlg(blast))
            {
                bool ok = frm.ShowDialog(owner) == DialogResult.OK;
                showMaxCharge = frm.chkMaxCharge.Checked;
                waveSensor1IntervalMs = (double)frm.nudSensor1.Value;
                waveSensor2IntervalMs = (double)frm.nudSensor2.Value;
                maxCharge = (double)frm.nudMaxCharge.Value;
                simultaneous = frm.chkSimultaneous.Checked;
                options = frm.cboOptions.SelectedIndex;
                monitorPoint = frm.cboMonitor.SelectedItem as SPMonitorPointClass;
                return ok;
            }
        }
    }
}
