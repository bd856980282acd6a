/*
 * Turns Devi survey CSV files into bore track strings for a blast. Execute reads each picked path
 * with ReadFile and hands every string that read without error to the blast's
 * ImportDeviDeviceBoretrakStrings, together with the device name. ReadFile keeps a column mapping
 * that starts at columns 1, 2 and 3 and is replaced whenever a header row names all three columns,
 * so a header only affects the lines after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Imports.DeviGyro
{
    /// <summary>
    /// Imports Devi device (DeviShot / DeviGyro) survey CSV files as bore tracks: one file a hole,
    /// the hole ID being the file name; the track points are the East, North and Elevation offsets
    /// from the collar (columns found by header name, else columns 2 to 4 after the depth).
    /// </summary>
    public class frmImportDeviGyroFiles : XtraForm
    {
        private readonly ListBox lstFiles = new ListBox { Left = 12, Top = 12, Width = 360, Height = 100 };

        /// <summary>
        /// The device name only sets the caption here; Execute passes it on to the blast.
        /// </summary>
        private frmImportDeviGyroFiles(string device)
        {
            Text = "Import " + device + " Files";
            ClientSize = new System.Drawing.Size(384, 155);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var browse = new Button { Text = "Browse...", Left = 12, Top = 120 };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv|All files (*.*)|*.*", Multiselect = true })
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        lstFiles.Items.AddRange(dlg.FileNames);
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 216, Top = 120, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 297, Top = 120, Width = 75 };
            Controls.AddRange(new Control[] { lstFiles, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Execute(IWin32Window owner, SPBlast blast, string device)
        {
            using (var frm = new frmImportDeviGyroFiles(device))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return;
                var strings = new List<DeviDeviceString>();
                foreach (string file in frm.lstFiles.Items)
                {
                    try
                    {
                        // A file that fails to read is reported by name and left out; the rest are
                        // still imported.
                        strings.Add(ReadFile(file));
                    }
                    catch (Exception ex)
                    {
                        XtraMessageBox.Show(owner, Path.GetFileName(file) + ": " + ex.Message);
                    }
                }
                blast.ImportDeviDeviceBoretrakStrings(strings, device);
            }
        }

        public static DeviDeviceString ReadFile(string file)
        {
            // The hole ID is the bare file name: "H12.csv" gives "H12".
            var result = new DeviDeviceString { _HoleID = Path.GetFileNameWithoutExtension(file) };
            int e = 1, n = 2, z = 3;
            foreach (var line in File.ReadAllLines(file))
            {
                // Cells may be separated by commas, semicolons or tabs, even mixed within one
                // line.
                var cells = line.Split(new[] { ',', ';', '\t' }).Select(c => c.Trim()).ToArray();
                var values = cells.Select(c => double.TryParse(c, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
                // A line counts as a point when it reaches the highest mapped column and all three
                // mapped cells parse as numbers; anything else is tried as a header, and ignored
                // if it is not one.
                if (values.Length > Math.Max(e, Math.Max(n, z)) && !double.IsNaN(values[e]) && !double.IsNaN(values[n]) && !double.IsNaN(values[z]))
                {
                    result._Polyline.Add(new T3DVector(values[e], values[n], values[z]));
                    continue;
                }
                // A header row names the columns.
                int Find(params string[] names) => Array.FindIndex(cells, c => names.Any(x => c.StartsWith(x, StringComparison.OrdinalIgnoreCase)));
                int fe = Find("East", "X"), fn = Find("North", "Y"), fz = Find("Elev", "Z", "Up");
                if (fe >= 0 && fn >= 0 && fz >= 0)
                {
                    // The mapping changes only when all three columns are found, so a title line
                    // with one matching word leaves it alone.
                    e = fe; n = fn; z = fz;
                }
            }
            return result;
        }
    }
}
