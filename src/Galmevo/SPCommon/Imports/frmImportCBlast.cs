/*
 * Reads a comma-separated list of holes into a preview window and, once the user confirms, adds
 * each row to the blast as a new hole inside one undo transaction. Execute parses the whole file
 * first, storing every valid row in _Rows and listing its ID and collar in lstHoles, so the dialog
 * is shown only when at least one row was read. After OK, a single HoleDesignData, assigned from
 * the blast's primary hole defaults, is passed to every AddHole call, and only its grade RL
 * changes from row to row. The skip-existing box decides whether rows whose ID is already in the
 * blast are passed over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Imports
{
    /// <summary>
    /// Imports the holes of a CBlast CSV file (hole ID, collar X, Y, Z, toe X, Y, Z; rows that are
    /// not numeric, such as a header, are skipped). The window lists the holes read before they
    /// are added.
    /// </summary>
    public class frmImportCBlast : XtraForm
    {
        private readonly ListBox lstHoles = new ListBox { Left = 12, Top = 12, Width = 360, Height = 150 };
        private readonly CheckBox chkSkipExisting = new CheckBox { Text = "Skip holes whose ID already exists", Checked = true, Left = 12, Top = 168, Width = 300 };
        /// <summary>
        /// Parsed rows in file order as hole ID, collar point and toe point; Execute fills this
        /// before the dialog opens and reads it again after OK.
        /// </summary>
        private readonly List<Tuple<string, T3DVector, T3DVector>> _Rows = new List<Tuple<string, T3DVector, T3DVector>>();

        /// <summary>
        /// Private, so the form is only built by Execute, which fills the list before showing it.
        /// </summary>
        private frmImportCBlast()
        {
            Text = "Import CBlast File";
            ClientSize = new System.Drawing.Size(384, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 195, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 195, Width = 75 };
            Controls.AddRange(new Control[] { lstHoles, chkSkipExisting, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Returns true only when at least one hole was added; an empty file, Cancel, or every row
        /// being skipped returns false. Exceptions from reading the file are not caught here.
        /// </summary>
        public static bool Execute(IWin32Window owner, string filename, SPBlast blast)
        {
            using (var frm = new frmImportCBlast())
            {
                foreach (var line in File.ReadAllLines(filename))
                {
                    // Spaces and double quotes are stripped from each cell, so a quoted cell such
                    // as "12.5" still parses.
                    var cells = line.Split(',').Select(c => c.Trim().Trim('"')).ToArray();
                    // Rows with fewer than seven cells are skipped, and any cells after the
                    // seventh are ignored.
                    if (cells.Length < 7)
                        continue;
                    // Cells 1 to 6 are parsed with the invariant culture, so the decimal separator
                    // is always '.'; for example, H1,100,200,50,101,201,40 gives collar (100, 200,
                    // 50) and toe (101, 201, 40).
                    var v = cells.Skip(1).Take(6).Select(c => double.TryParse(c, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
                    // One cell that is not a number, such as a header word, drops the whole row.
                    if (v.Any(double.IsNaN))
                        continue;
                    frm._Rows.Add(Tuple.Create(cells[0], new T3DVector(v[0], v[1], v[2]), new T3DVector(v[3], v[4], v[5])));
                    // The preview shows only the ID and the collar, to two decimals; the toe is
                    // not listed.
                    frm.lstHoles.Items.Add(string.Format("{0}  ({1:0.00}, {2:0.00}, {3:0.00})", cells[0], v[0], v[1], v[2]));
                }
                if (frm._Rows.Count == 0)
                {
                    XtraMessageBox.Show(owner, "No holes found in " + Path.GetFileName(filename));
                    return false;
                }
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;

                var data = new HoleDesignData();
                data.AssignData(blast.SPDesignData.HoleDefaults.PrimaryDesignData(), AssignDataType.Clone);
                // Each hole is drilled to its toe's RL with no subdrill, so it ends at the file's toe.
                data.DrillMethod = DrillingMethodType.DrillToRL;
                data.Subdrill = 0;
                // One transaction covers every added hole, so a single undo removes the whole
                // import; it is committed even when nothing was added.
                blast.UndoManager.BeginTransaction(frm.Text);
                int added = 0;
                foreach (var row in frm._Rows)
                {
                    // With the box cleared, IDs are not checked and every row is added.
                    if (frm.chkSkipExisting.Checked && blast.FindHoleByID(row.Item1) != null)
                        continue;
                    // The toe's Z becomes the grade RL, so a toe at Z 40 gives grade RL 40 for
                    // that hole.
                    data.GradeRL = row.Item3.Z;
                    var hole = SPHole.AddHole(blast, row.Item2, row.Item3, data, Guid.NewGuid());
                    // A hole that AddHole does not create is not counted.
                    if (hole == null)
                        continue;
                    // An empty ID cell leaves the ID that AddHole gave the hole.
                    if (row.Item1 != "")
                        hole.HoleID = row.Item1;
                    added++;
                }
                blast.UndoManager.CommitTransaction();
                return added > 0;
            }
        }
    }
}
