/*
 * Uses the same selected-only and file-name prompts as the strata depths export. It then writes
 * one CSV row for each strata intercept that lies on a hole, with the 3D point where the hole
 * meets that surface. Holes with no valid intercept produce no rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Exports
{
    /// <summary>
    /// Writes the points where each hole meets each strata surface (hole, strata number, X, Y, Z)
    /// to a CSV file.
    /// </summary>
    public class frmExportStrataIntercepts : XtraForm
    {
        private readonly CheckBox chkSelectedOnly = new CheckBox { Text = "Selected holes only", Left = 12, Top = 12, Width = 260 };

        private frmExportStrataIntercepts()
        {
            Text = "Export Strata Intercepts";
            ClientSize = new System.Drawing.Size(290, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 120, Top = 45 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 205, Top = 45, Width = 75 };
            Controls.AddRange(new Control[] { chkSelectedOnly, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmExportStrataIntercepts())
            {
                // Starts ticked when any hole is selected, so the default follows the current
                // selection.
                frm.chkSelectedOnly.Checked = blast.Selected().OfType<SPHole>().Any();
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return;
                using (var dlg = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", DefaultExt = "csv" })
                {
                    if (dlg.ShowDialog(owner) != DialogResult.OK)
                        return;
                    // Holes are chosen after both dialogs close, from the selection at that
                    // moment.
                    var holes = frm.chkSelectedOnly.Checked ? blast.Selected().OfType<SPHole>() : blast.Holes().OfType<SPHole>();
                    using (var csv = new CSVWriter(dlg.FileName, false))
                    {
                        // The header cells go through the same writer as the data, so both use the
                        // same separator and line ending.
                        foreach (var title in new[] { "Hole ID", "Strata", "X", "Y", "Z" })
                            csv.WriteItem(title);
                        csv.NewLine();
                        foreach (var hole in holes)
                        {
                            // The slot number is written as the Strata value, so skipped slots
                            // leave gaps. For example, a 10.0 hole with slots 2.0, unset and 5.5
                            // gives rows for strata 1 and 3 only.
                            for (int i = 1; i <= hole.NumIntercepts; i++)
                            {
                                double depth = hole.GetIntercept(i);
                                // Unset slots hold MIN_INTERCEPT; depths past the hole's end meet no strata.
                                if (depth <= SPHole.MIN_INTERCEPT || depth > hole.Length)
                                    continue;
                                // GetInterceptPointDownHole turns the depth along the hole into a
                                // point, and X, Y and Z are then written with three decimals; the
                                // row is only started once the depth has passed the checks above.
                                var pt = hole.GetInterceptPointDownHole(depth);
                                csv.WriteItem(hole.HoleID);
                                csv.WriteItem(i);
                                csv.WriteItem(pt.X, "{0:0.000}");
                                csv.WriteItem(pt.Y, "{0:0.000}");
                                csv.WriteItem(pt.Z, "{0:0.000}");
                                csv.NewLine();
                            }
                        }
                    }
                }
            }
        }
    }
}
