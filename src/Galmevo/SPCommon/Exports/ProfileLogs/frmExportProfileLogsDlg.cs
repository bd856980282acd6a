/*
 * Builds its controls in code: a ticked list of log names, a selected-holes check box, and Close
 * and Export buttons. The CSV is written only when Export is pressed with at least one name ticked
 * and a file chosen.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;

namespace Galmevo.SPCommon.Exports.ProfileLogs
{
    /// <summary>
    /// Writes the profile (gamma) logs of the blast's holes to a CSV file: one line a reading with
    /// the hole ID, the log name, the depth and the value, for the logs ticked and all or the
    /// selected holes.
    /// </summary>
    public class frmExportProfileLogsDlg : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly CheckedListBox lstLogs = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly CheckBox chkSelected = new CheckBox { Text = "Selected holes only", Dock = DockStyle.Bottom };

        public frmExportProfileLogsDlg(SPBlast blast)
        {
            _Blast = blast;
            Text = "Export Profile Logs";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 340);
            // Names are gathered across every hole that has a gamma log and deduplicated, so a log
            // shared by many holes appears once; holes without a log are skipped rather than
            // dereferenced.
            foreach (var name in blast.Holes().OfType<SPHole>().Where(h => h.SPGammaLog != null)
                         .SelectMany(h => h.SPGammaLog.LogData.Select(d => d.DataName)).Distinct())
                lstLogs.Items.Add(name, true);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var close = new Button { Text = "Close" };
            var export = new Button { Text = "Export..." };
            close.Click += (s, e) => Close();
            export.Click += (s, e) => Export();
            buttons.Controls.Add(close);
            buttons.Controls.Add(export);
            // Docked controls are laid out from the last one added backwards. The buttons
            // therefore take the bottom edge first, the check box sits above them, and the list
            // fills what is left, so changing this order changes the layout.
            Controls.Add(lstLogs);
            Controls.Add(chkSelected);
            Controls.Add(buttons);
            // Pressing Escape closes the form through the Close button.
            CancelButton = close;
        }

        private void Export()
        {
            var names = lstLogs.CheckedItems.Cast<string>().ToList();
            // With nothing ticked, the export does nothing and no file dialog opens.
            if (names.Count == 0)
                return;
            using (var sfd = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", DefaultExt = "csv" })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK)
                    return;
                // Holes are picked after the save dialog closes, so the selection at that moment
                // is used; holes without a gamma log are left out.
                var holes = (chkSelected.Checked ? _Blast.Selected().OfType<SPHole>() : _Blast.Holes().OfType<SPHole>()).Where(h => h.SPGammaLog != null);
                var sb = new StringBuilder();
                sb.AppendLine("HoleID,Log,Depth,Value");
                // Rows run hole by hole, then log by log, then reading by reading, so each hole's
                // readings stay together. Depths are converted as lengths by UnitsMgr, and both
                // numbers use the invariant culture so their decimal point never clashes with the
                // comma separator. For example, a reading at depth 1.5 with value 42 in log G on
                // hole A1 gives A1,G,1.5,42 when the conversion leaves the depth unchanged.
                foreach (var hole in holes)
                    foreach (var log in hole.SPGammaLog.LogData.Where(d => names.Contains(d.DataName)))
                        foreach (var item in log.Data)
                            sb.AppendLine(string.Join(",", hole.HoleID, log.DataName,
                                UnitsMgr.Convert(item.Depth, UnitType.Length).ToString(CultureInfo.InvariantCulture),
                                item.Value.ToString(CultureInfo.InvariantCulture)));
                // WriteAllText replaces any existing file with the header and all rows at once.
                File.WriteAllText(sfd.FileName, sb.ToString());
            }
        }
    }
}
