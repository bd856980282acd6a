/*
 * Builds a modal, read-only list of a hole's recorded values. The constructor sets up three
 * columns and calls Add once for each measurement kind, and Execute shows the dialog and disposes
 * it. Each kind's items are sorted by timestamp before they are listed, so rows run oldest first
 * within each kind.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Shows the measurement history of a hole: temperature, depth to water and length, oldest first.</summary>
    public class frmHoleHistoryDlg : XtraForm
    {
        private readonly ListView listHistory = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };

        private frmHoleHistoryDlg(SPHole hole)
        {
            Text = "Hole History - " + hole.HoleID;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 320);
            listHistory.Columns.Add("Measurement", 140);
            listHistory.Columns.Add("Time", 150);
            listHistory.Columns.Add("Value", 100);
            var measurements = hole.CosmosMeasurements;
            // A hole without measurements gets an empty list rather than an error.
            if (measurements != null)
            {
                Add("Temperature", measurements.GetTemperatureHistory());
                Add("Depth to water", measurements.GetDepthToWaterHistory());
                Add("Length", measurements.GetLengthHistory());
            }
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(listHistory);
            Controls.Add(btnClose);
            // Escape closes the dialog through the Close button's Cancel result.
            CancelButton = btnClose;
        }

        private void Add(string measurement, List<SPHole.ExceptionHistoryItem> items)
        {
            // A null history adds no rows for that kind.
            if (items == null) return;
            // Sorts the list passed in, in place. Times are shown in local time, and values show
            // at most three decimals: 2.5 stays 2.5 and 1.23456 shows as 1.235.
            items.Sort((a, b) => a._Timestamp.CompareTo(b._Timestamp));
            foreach (var item in items)
                listHistory.Items.Add(new ListViewItem(new[] { measurement, item._Timestamp.ToLocalTime().ToString("g"), item._Value.ToString("0.###") }));
        }

        public static void Execute(IWin32Window owner, SPHole hole)
        {
            using (var dlg = new frmHoleHistoryDlg(hole))
                dlg.ShowDialog(owner);
        }
    }
}
