/*
 * Imports LAS well-log files into the logs of matching holes. ReadLas parses one file into the
 * well name, curve mnemonics, depth unit and numeric rows; Import, run from the OK button, maps
 * each file to a hole, replaces that hole's logs of the same curve names and reports files
 * imported and IDs without a hole. All holes change inside one undo transaction named after the
 * dialog caption.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Imports.LAS
{
    /// <summary>
    /// Imports well-log LAS (Log ASCII Standard 2.0) files into hole logs: the first curve is the
    /// depth down the hole, every other curve becomes one log of the hole whose ID is the well
    /// name (or the file name).
    /// </summary>
    public class frmImportLasFiles : XtraForm
    {
        private readonly ListBox lstFiles = new ListBox { Left = 12, Top = 12, Width = 360, Height = 120 };
        private readonly CheckBox chkFileNameIsHoleId = new CheckBox { Text = "Hole ID from file name (else WELL)", Left = 12, Top = 140, Width = 300 };
        private SPBlast _Blast;

        private frmImportLasFiles()
        {
            Text = "Import LAS Files";
            ClientSize = new System.Drawing.Size(384, 205);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var browse = new Button { Text = "Browse...", Left = 12, Top = 170 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "LAS (*.las)|*.las|All files (*.*)|*.*", Multiselect = true })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        lstFiles.Items.AddRange(dlg.FileNames);
            };
            var ok = new Button { Text = "OK", Left = 216, Top = 170, Width = 75 };
            // OK carries no DialogResult of its own: the dialog closes only when Import returns
            // true, which it always does after importing. Enter runs the same handler through
            // AcceptButton.
            ok.Click += (s, e) => { if (Import()) DialogResult = DialogResult.OK; };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 170, Width = 75 };
            Controls.AddRange(new Control[] { lstFiles, chkFileNameIsHoleId, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmImportLasFiles { _Blast = blast })
                frm.ShowDialog(owner);
        }

        private bool Import()
        {
            int imported = 0;
            var missing = new List<string>();
            _Blast.UndoManager.BeginTransaction(Text);
            foreach (string file in lstFiles.Items)
            {
                ReadLas(file, out string well, out List<string> curves, out bool feet, out List<double[]> rows);
                // The file name is used when the box is ticked or the file has no WELL value:
                // "H12.las" gives "H12".
                string id = chkFileNameIsHoleId.Checked || well == "" ? Path.GetFileNameWithoutExtension(file) : well;
                var hole = _Blast.FindHoleByID(id) as SPHole;
                // The first curve is the depth, so a file needs at least one more curve to give a
                // log; otherwise its ID is reported as missing.
                if (hole == null || curves.Count < 2)
                {
                    missing.Add(id);
                    continue;
                }
                _Blast.UndoManager.MarkForEditUndo(hole);
                if (hole.SPGammaLog == null)
                    hole.SPGammaLog = new SPGammaLog();
                for (int c = 1; c < curves.Count; c++)
                {
                    // Removing logs of the same name first makes a re-import replace a curve
                    // rather than duplicate it.
                    hole.SPGammaLog.LogData.RemoveAll(x => x.DataName == curves[c]);
                    var log = new HoleLogData(curves[c], SPGammaLog.GammaLogDataSource.LAS);
                    // Rows with a null or unreadable depth or value are skipped for this curve
                    // only.
                    foreach (var r in rows.Where(r => !double.IsNaN(r[0]) && !double.IsNaN(r[c])))
                        log.Data.Add(new HoleLogDataItem(feet ? r[0] * 0.3048 : r[0], r[c]));
                    log.Data.Sort();
                    log.SetRanges();
                    hole.SPGammaLog.LogData.Add(log);
                }
                imported++;
            }
            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews();
            XtraMessageBox.Show(this, string.Format("{0} files imported.", imported) +
                (missing.Count > 0 ? Environment.NewLine + "No hole for: " + string.Join(", ", missing) : ""));
            return true;
        }

        /// <summary>Reads the well name, curve mnemonics, depth unit and data rows (NULL values as NaN).</summary>
        public static void ReadLas(string file, out string well, out List<string> curves, out bool feet, out List<double[]> rows)
        {
            well = "";
            curves = new List<string>();
            feet = false;
            rows = new List<double[]>();
            // Used until a NULL line in the ~W section replaces it; values equal to it read as
            // NaN, so NULL only affects rows read after that line.
            double nullValue = -999.25;
            // Letter of the current section, taken from the character after '~': "~Curve
            // Information" gives 'C', "~A DEPT GR" gives 'A'.
            char section = ' ';
            foreach (var raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("~"))
                {
                    section = char.ToUpperInvariant(line.Length > 1 ? line[1] : ' ');
                    continue;
                }
                if (section == 'A')
                {
                    // Data values may be split by spaces, tabs or commas; unreadable tokens become
                    // NaN but keep their position.
                    var values = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) && d != nullValue ? d : double.NaN).ToArray();
                    // A row needs at least one value per curve, so rows before the ~C section, and
                    // rows wrapped over several lines, are dropped.
                    if (values.Length >= curves.Count && curves.Count > 0)
                        rows.Add(values);
                    continue;
                }
                // Header lines read MNEM.UNIT  VALUE : DESCRIPTION
                int dot = line.IndexOf('.');
                int colon = line.LastIndexOf(':');
                if (dot < 0)
                    continue;
                string mnem = line.Substring(0, dot).Trim();
                // The text between the first dot and the last colon holds the unit, then the
                // value. "DEPT.M   : Depth" gives mnem DEPT, unit M and an empty value; "WELL.
                // H-12 : Well" starts with a space, so the unit is empty and the value is H-12.
                string rest = colon > dot ? line.Substring(dot + 1, colon - dot - 1) : line.Substring(dot + 1);
                int space = rest.IndexOfAny(new[] { ' ', '\t' });
                string unit = space < 0 ? rest.Trim() : rest.Substring(0, space).Trim();
                string value = space < 0 ? "" : rest.Substring(space).Trim();
                if (section == 'W' && mnem.Equals("WELL", StringComparison.OrdinalIgnoreCase))
                    well = value;
                else if (section == 'W' && mnem.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                    double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out nullValue);
                else if (section == 'C')
                {
                    // Only the first curve's unit decides feet, by its leading letter: "F" or "FT"
                    // count, "M" does not.
                    if (curves.Count == 0)
                        feet = unit.StartsWith("F", StringComparison.OrdinalIgnoreCase);
                    curves.Add(mnem);
                }
            }
        }
    }
}
