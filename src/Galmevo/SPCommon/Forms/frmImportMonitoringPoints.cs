/*
 * A small dialog collects the file name and the header flag; Execute shows it, then reads the file
 * only after the dialog is disposed. Each line is split, parsed in the invariant culture and
 * converted from display units into a point. All points go into one undo transaction, which is
 * committed when at least one point was added and aborted otherwise. A message then reports how
 * many points were added and how many lines were skipped.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Imports monitoring points from a text file, one point a line: ID, X, Y, Z in display units,
    /// separated by commas, tabs or semicolons. A point without an ID takes the blast's next one.
    /// All points are added as one undo step on the monitoring point layer.
    /// </summary>
    public class frmImportMonitoringPoints : SimpleEditDlg
    {
        private readonly TextBox txtFile;
        private readonly CheckBox chkHeader;

        private frmImportMonitoringPoints() : base("Import Monitoring Points")
        {
            txtFile = AddRow("File", new TextBox());
            var browse = AddRow("", new Button { Text = "Browse..." });
            browse.Click += (s, e) =>
            {
                using (var ofd = new OpenFileDialog { Filter = "Text files (*.csv;*.txt)|*.csv;*.txt|All files (*.*)|*.*" })
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = ofd.FileName;
            };
            chkHeader = AddCheck("First line is a header", true);
            AddOkCancel();
        }

        /// <summary>Asks for the file and imports its points; true when any point was added.</summary>
        public static bool Execute(IWin32Window owner, SPBlast blast)
        {
            string fileName;
            bool header;
            using (var frm = new frmImportMonitoringPoints())
            {
                // Cancelling, or a path that names no existing file, returns false without any
                // message.
                if (frm.ShowDialog(owner) != DialogResult.OK || !File.Exists(frm.txtFile.Text))
                    return false;
                fileName = frm.txtFile.Text;
                header = frm.chkHeader.Checked;
            }

            int added = 0, skipped = 0;
            blast.UndoManager.BeginTransaction(StrResources.stAddMonitorPoint);
            // With the header box checked, the first line is dropped unread, whatever it holds.
            foreach (string line in File.ReadAllLines(fileName).Skip(header ? 1 : 0))
            {
                // A comma always separates, so a number with a decimal comma splits into two
                // fields. Fields after the fourth are ignored, so "P1,10.5,20,3,extra" still
                // imports as P1 at (10.5, 20, 3).
                string[] fields = line.Split(new[] { ',', '\t', ';' });
                if (fields.Length < 4
                    || !double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                    || !double.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double y)
                    || !double.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double z))
                {
                    // Blank or whitespace-only lines are passed over without being counted; any
                    // other line that fails to parse counts as skipped.
                    if (line.Trim().Length > 0)
                        skipped++;
                    continue;
                }
                var coords = new T3DVector(UnitsMgr.ConvertExternal(x, UnitType.Length), UnitsMgr.ConvertExternal(y, UnitType.Length), UnitsMgr.ConvertExternal(z, UnitType.Length));
                var point = new SPMonitorPointClass(coords, blast.LayerManager.LayerByID(29));
                string id = fields[0].Trim();
                // An empty or all-blank ID field takes the blast's next monitoring point ID
                // instead.
                point.ID = id.Length > 0 ? id : blast.GetNextMonitorPtID();
                blast.AddEntity(point, false);
                blast.UndoManager.MarkForAddUndo(point);
                added++;
            }
            // When no point was added, the abort leaves no empty undo step behind.
            if (added > 0)
                blast.UndoManager.CommitTransaction();
            else
                blast.UndoManager.AbortTransaction();
            XtraMessageBox.Show(owner, $"{added} monitoring point(s) imported, {skipped} line(s) skipped.");
            return added > 0;
        }
    }
}
