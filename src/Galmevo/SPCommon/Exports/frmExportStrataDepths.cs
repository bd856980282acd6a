/*
 * Asks whether to use only the selected holes, then asks for a CSV file name. It writes one row
 * per hole, giving the hole's depth to each strata surface in the column for that surface.
 * Cancelling either dialog writes nothing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Exports
{
    /// <summary>
    /// Writes the depth down each hole of each strata surface it meets, one row a hole
    /// to a CSV file.
    /// </summary>
    public class frmExportStrataDepths : XtraForm
    {
        private readonly CheckBox chkSelectedOnly = new CheckBox { Text = "Selected holes only", Left = 12, Top = 12, Width = 260 };

        private frmExportStrataDepths()
        {
            Text = "Export Strata Depths";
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
            using (var frm = new frmExportStrataDepths())
            {
                // The check box starts ticked when the blast has at least one selected hole, so
                // the default follows the current selection.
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
                        csv.WriteItem("Hole ID");
                        // The header always has MAX_INTERCEPTS strata columns, but each row writes
                        // only NumIntercepts cells. A hole with fewer intercepts therefore leaves
                        // its trailing columns absent.
                        for (int i = 1; i <= CDDefinitions.MAX_INTERCEPTS; i++)
                            csv.WriteItem("Strata " + i);
                        csv.NewLine();
                        foreach (var hole in holes)
                        {
                            csv.WriteItem(hole.HoleID);
                            // Slots are read from 1 to NumIntercepts, matching the header
                            // numbering, so slot i always lands under Strata i and an empty cell
                            // keeps later slots in their columns.
                            for (int i = 1; i <= hole.NumIntercepts; i++)
                            {
                                // A depth beyond the hole's length is also written empty. For a
                                // 12.0 hole with slots 3.2, unset and 15.0, the row reads 3.200,
                                // then an empty cell, then another empty cell.
                                double depth = hole.GetIntercept(i);
                                // Unset slots hold MIN_INTERCEPT and are written empty.
                                if (depth <= SPHole.MIN_INTERCEPT || depth > hole.Length)
                                    csv.WriteItem("");
                                else
                                    csv.WriteItem(depth, "{0:0.000}");
                            }
                            csv.NewLine();
                        }
                    }
                }
            }
        }
    }
}
