/*
 * Asks for a folder, reads the MWD files in it through SPMwdData, matches the records to the
 * blast's holes and writes the measurements into each matched hole's logs. The public Execute uses
 * a fixed caption and plain hole IDs, while the internal overload lets callers preset both. Order
 * matters: ImportFolder fills the records, LinkHoles sets each record's Hole, and only then can
 * StoreLogs pick the linked ones, all inside one undo transaction. Exceptions from any of these
 * steps are shown as a message instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Imports.MWD;

namespace Galmevo.SPCommon.Imports
{
    /// <summary>
    /// Imports a folder of IREDES measure-while-drilling (DRMWD) XML files: each file is linked to
    /// its hole by hole ID and every measured parameter becomes one log of that hole (depth, value).
    /// </summary>
    public class frmImportMWDData : XtraForm
    {
        private readonly TextBox txtFolder = new TextBox { Left = 12, Top = 12, Width = 280 };
        /// <summary>
        /// Its initial state comes from the constructor argument, and its state when OK is pressed
        /// goes to LinkHoles.
        /// </summary>
        private readonly CheckBox chkInterpretHoleId = new CheckBox { Text = "Read hole IDs like 10:2 as B10", Left = 12, Top = 42, Width = 300 };

        private frmImportMWDData(string caption, bool interpretHoleId)
        {
            Text = caption;
            chkInterpretHoleId.Checked = interpretHoleId;
            ClientSize = new System.Drawing.Size(384, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var browse = new Button { Text = "...", Left = 300, Top = 11, Width = 72 };
            // Browse writes the chosen path to the text box, and cancelling the folder dialog
            // leaves it unchanged; the path can also be typed in directly.
            browse.Click += (s, e) =>
            {
                using (var dlg = new FolderBrowserDialog())
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        txtFolder.Text = dlg.SelectedPath;
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 75, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 75, Width = 75 };
            Controls.AddRange(new Control[] { txtFolder, browse, chkInterpretHoleId, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            Execute(owner, blast, "Import IREDES MWD Data", false);
        }

        internal static void Execute(IWin32Window owner, SPBlast blast, string caption, bool interpretHoleId)
        {
            using (var frm = new frmImportMWDData(caption, interpretHoleId))
            {
                // An empty folder box is treated like Cancel: nothing is imported and no message
                // is shown.
                if (frm.ShowDialog(owner) != DialogResult.OK || frm.txtFolder.Text == "")
                    return;
                // Only the exception's message text is shown; no partial result count is reported.
                try
                {
                    var data = new SPMwdData();
                    data.ImportFolder(frm.txtFolder.Text);
                    data.LinkHoles(blast, frm.chkInterpretHoleId.Checked);
                    int holes = StoreLogs(blast, data._Data);
                    // For example, 12 records read, of which 10 matched holes that had data, gives
                    // "10 of 12".
                    XtraMessageBox.Show(owner, string.Format("{0} of {1} MWD records linked to holes.", holes, data._Data.Count));
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(owner, ex.Message);
                }
            }
        }

        /// <summary>Writes each linked record's parameters into the hole's logs, replacing logs of the same name.</summary>
        private static int StoreLogs(SPBlast blast, List<SPMwdRecord> records)
        {
            // Counts records written, not distinct holes; two records for the same hole count
            // twice, and the later record's logs replace the earlier ones with the same name.
            int count = 0;
            blast.UndoManager.BeginTransaction("Import MWD");
            // Records whose Hole is null or not an SPHole are skipped by the type test.
            foreach (var rec in records.Where(r => r.Hole is SPHole))
            {
                var hole = (SPHole)rec.Hole;
                var mwd = rec.Data.Root;
                // Logs are built fresh for each record and keyed by parameter name.
                var logs = new Dictionary<string, HoleLogData>();
                // Creates a log, tagged with the IREDES source, the first time a name is seen,
                // then appends one depth and value point to it.
                void Add(string name, double depth, double value)
                {
                    if (!logs.TryGetValue(name, out var log))
                        logs[name] = log = new HoleLogData(name, SPGammaLog.GammaLogDataSource.IREDES);
                    log.Data.Add(new HoleLogDataItem(depth, value));
                }
                foreach (var d in mwd._DetailedMWDdata)
                {
                    // A missing depth tag is taken as depth 0 and a missing penetration rate as 0,
                    // so each detailed sample adds one point to each of the nine named logs.
                    double depth = d._DepthTag?.Value ?? 0;
                    Add("PenetrRate", depth, d._PenetrRate?.Value ?? 0);
                    Add("PercPressure", depth, d._PercPressure);
                    Add("FeedPressure", depth, d._FeedPressure);
                    Add("DampPressure", depth, d._DampPressure);
                    Add("RotSpeed", depth, d._RotSpeed);
                    Add("RotFlow", depth, d._RotFlow);
                    Add("RotPressure", depth, d._RotPressure);
                    Add("FlushFlow", depth, d._FlushFlow);
                    Add("FlushPressure", depth, d._FlushPressure);
                }
                if (mwd._CompactMWDdata != null)
                {
                    // Compact samples are positional: value i belongs to the i-th parameter name.
                    // With names A, B, C and a sample holding two values, only A and B get a
                    // point; extra values and samples with null data add nothing.
                    var names = mwd._CompactMWDdata._Parameters.Select(p => p._Parameter.Value).ToList();
                    foreach (var s in mwd._CompactMWDdata._Samples)
                        for (int i = 0; i < Math.Min(names.Count, s._Data?.Length ?? 0); i++)
                            Add(names[i], s._Depth, s._Data[i]);
                }
                // A record with no samples leaves the hole untouched, sets no undo mark and is not
                // counted.
                if (logs.Count == 0)
                    continue;
                // The hole is marked before its first change, so undo restores its logs from
                // before the import.
                blast.UndoManager.MarkForEditUndo(hole);
                if (hole.SPGammaLog == null)
                    hole.SPGammaLog = new SPGammaLog();
                foreach (var log in logs.Values)
                {
                    // Points are sorted before SetRanges, so the order in which samples appear in
                    // the file does not matter.
                    log.Data.Sort();
                    log.SetRanges();
                    // Any existing log with the same name is replaced, whatever its source; logs
                    // with other names are kept.
                    hole.SPGammaLog.LogData.RemoveAll(x => x.DataName == log.DataName);
                    hole.SPGammaLog.LogData.Add(log);
                }
                count++;
            }
            blast.UndoManager.CommitTransaction();
            // Views are refreshed once, after the commit, rather than once per hole.
            blast.RefreshViews();
            return count;
        }
    }
}
