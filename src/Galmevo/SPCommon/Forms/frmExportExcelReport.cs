/*
 * Lists the blast's holes as a load sheet, sorted by loading order and showing diameter, length
 * and explosive weight. The sheet can be saved as an Excel workbook. The grid is filled once in
 * the constructor. Export copies the grid cell by cell under a header row, so the file matches
 * what the window shows.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GemBox.Spreadsheet;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The load sheet: the holes of the blast in loading order with their design and loaded
    /// figures, saved to an Excel workbook.
    /// </summary>
    public class frmExportExcelReport : XtraForm
    {
        /// <summary>
        /// The column headers serve both the grid and the sheet's first row. The column count comes
        /// from this array, so the row values added in the constructor must follow the same order.
        /// </summary>
        private static readonly string[] Headers = { "Loading Order", "Hole ID", "Diameter", "Length", "Explosive Weight" };
        private readonly SPBlast _Blast;
        private readonly DataGridView _Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public frmExportExcelReport(SPBlast blast)
        {
            _Blast = blast;
            Text = "Load Sheet";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 420);
            foreach (string header in Headers)
                _Grid.Columns.Add(header, header);
            // Loading order is stored from 0 but shown from 1. For example, the hole with
            // LoadingOrder 0 is listed as 1.
            foreach (var hole in blast.Nodes.OfType<SPHole>().OrderBy(h => h.LoadingOrder))
                _Grid.Rows.Add(hole.LoadingOrder + 1, hole.HoleID, hole.Diameter, hole.Length, hole.Loading.ExplosiveWeight);
            var export = new Button { Text = "Export...", Dock = DockStyle.Bottom };
            export.Click += (s, e) => Export();
            Controls.Add(_Grid);
            Controls.Add(export);
        }

        private void Export()
        {
            // Cancelling the save dialog writes nothing.
            using (var sfd = new SaveFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx", DefaultExt = "xlsx" })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK)
                    return;
                var workbook = new ExcelFile();
                // The worksheet is named after the form title.
                var sheet = workbook.Worksheets.Add(Text);
                for (int col = 0; col < Headers.Length; col++)
                    sheet.Cells[0, col].Value = Headers[col];
                // AllowUserToAddRows is false, so the grid has no blank new-row entry, and
                // Rows.Count is exactly the number of holes. Each grid row goes one row lower in
                // the sheet to leave room for the header.
                for (int row = 0; row < _Grid.Rows.Count; row++)
                    for (int col = 0; col < Headers.Length; col++)
                        sheet.Cells[row + 1, col].Value = _Grid.Rows[row].Cells[col].Value;
                workbook.Save(sfd.FileName);
            }
        }
    }
}
