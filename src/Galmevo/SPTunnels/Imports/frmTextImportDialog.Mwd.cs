/*
 * Asks for a text file, then shows a small dialog for the data name, delimiter and header line
 * count. It parses the file with SPTextImporter in a fixed three-column MWD layout and hands the
 * rows to ImportMwd under the trimmed name. Cancelling either dialog, giving a blank name or a
 * failed import returns false with no views refreshed. Otherwise the blast views are refreshed and
 * the number of holes is shown.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using MwdImporter = Galmevo.SPCommon.Imports.SPTextImporter;
using MwdFormat = Galmevo.SPCommon.Imports.Text.SPTextImporterFormat;
using MwdField = Galmevo.SPCommon.Imports.Text.SPTextImporterFieldType;

namespace Galmevo.SPTunnels.Imports
{
    public partial class frmTextImportDialog
    {
        /// <summary>
        /// Imports one measure-while-drilling text file (columns: hole ID, depth down hole, value)
        /// as a named log of each listed hole. Returns true when holes took the data.
        /// </summary>
        public static bool ExecuteMeasureWhileDrilling(IWin32Window owner, SPBaseBlast blast)
        {
            string filename;
            // The file dialog is disposed as soon as the path is read; only the file name is kept.
            using (var dlg = new OpenFileDialog { Filter = "Text (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*" })
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
                filename = dlg.FileName;
            }

            var txtName = new TextBox { Text = Path.GetFileNameWithoutExtension(filename), Left = 110, Top = 12, Width = 180 };
            var txtDelimiter = new TextBox { Text = ",", Left = 110, Top = 40, Width = 40 };
            // Header lines default to 1 and range from 0 to 100. The value is passed to the format
            // as an int.
            var numHeader = new NumericUpDown { Value = 1, Minimum = 0, Maximum = 100, Left = 110, Top = 68, Width = 60 };
            using (var frm = new Form { Text = "Import MWD Data", ClientSize = new System.Drawing.Size(300, 135), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 134, Top = 100, Width = 75 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 215, Top = 100, Width = 75 };
                frm.Controls.AddRange(new Control[] {
                    new Label { Text = "Data name", Left = 12, Top = 15 }, txtName,
                    new Label { Text = "Delimiter", Left = 12, Top = 43 }, txtDelimiter,
                    new Label { Text = "Header lines", Left = 12, Top = 71 }, numHeader, ok, cancel });
                frm.AcceptButton = ok;
                frm.CancelButton = cancel;
                // A name made only of spaces counts as blank and ends the import before the file
                // is opened.
                if (frm.ShowDialog(owner) != DialogResult.OK || txtName.Text.Trim() == "")
                    return false;
            }

            // The file is opened only after both dialogs succeed, and it stays open through the
            // parse and the import.
            using (var stream = File.OpenRead(filename))
            {
                var importer = new MwdImporter(blast, stream, null);
                // Each line's fields are taken in this order: hole ID, depth down hole, then the
                // MWD value.
                importer.Parse(new MwdFormat(MwdImporter.ImportType.measureWhileDrilling, txtDelimiter.Text, ".", "", (int)numHeader.Value, 0, true,
                    new[] { MwdField.ID, MwdField.DepthDownHole, MwdField.MwdValue }));
                // affected lists the holes that took the log. Its count drives both the message
                // and the return value, so a file that matches no hole shows "0 holes imported."
                // and returns false.
                if (!importer.ImportMwd(txtName.Text.Trim(), out List<BaseHole> affected))
                    return false;
                blast.RefreshViews();
                XtraMessageBox.Show(owner, string.Format("{0} holes imported.", affected.Count));
                return affected.Count > 0;
            }
        }
    }
}
