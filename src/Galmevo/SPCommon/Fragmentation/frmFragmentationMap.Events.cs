/*
 * Handles the map form's menu, chart, clipboard and CSV export events. The crosshair menus flip
 * the shared _ShowTransposeGraph flag and then call PopulateResultsGraph to redraw. The clipboard
 * buttons format the rows in _ResultsData. The three exports read _ModelData.Results: they return
 * without prompting when it is null, otherwise they ask for a file through AskExportFile and stop
 * when that returns null.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Fragmentation
{
    public partial class frmFragmentationMap
    {
        // The graphing modes apply to the two curve charts only.
        private void barSubItem1_Popup(object sender, EventArgs e)
        {
            // Only the setup tab and the results graph tab turn the three graphing-mode items on;
            // on any other tab they are disabled.
            bool enable = xtraTabControl1.SelectedTabPage == TSSetup || xtraTabControl1.SelectedTabPage == TSResultsGraph;
            chkGraphingModeLinear.Enabled = chkGraphingModeLogLinear.Enabled = chkGraphingModeLogLog.Enabled = enable;
        }

        // The horizontal crosshair reads sizes at a passing percentage (the transposed graph).
        private void mnuHorizontalCrosshair_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Acts only when the item becomes checked and the graph is not already transposed, so
            // unchecking it or checking it again does not redraw.
            if (!mnuHorizontalCrosshair.Checked || _ShowTransposeGraph)
                return;
            _ShowTransposeGraph = true;
            PopulateResultsGraph();
        }

        // The vertical crosshair reads passing percentages at a size.
        private void mnuVerticalCrosshair_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Mirrors the horizontal handler: it redraws only when switching back from the
            // transposed graph.
            if (!mnuVerticalCrosshair.Checked || !_ShowTransposeGraph)
                return;
            _ShowTransposeGraph = false;
            PopulateResultsGraph();
        }

        // A curve without points has nothing to show in the legend.
        private void chartResultsGraph_CustomDrawSeries(object sender, CustomDrawSeriesEventArgs e)
        {
            // Only the legend text is cleared; the series itself stays in the chart.
            if (e.Series.Points.Count == 0)
                e.LegendText = string.Empty;
        }

        private void chartResultsGraph_MouseDown(object sender, MouseEventArgs e)
        {
            // The popup opens at the click point, converted from chart coordinates to screen
            // coordinates.
            if (e.Button == MouseButtons.Right)
                popupMenuExport.ShowPopup(chartResultsGraph.PointToScreen(e.Location));
        }

        private string ResultsHeader(string delimiter)
        {
            // The leading empty string leaves the first cell blank above the row-name column, so
            // with a tab the header is "\tP10\tP20…\tP90".
            return string.Join(delimiter, "", "P10", "P20", "P30", "P40", "P50", "P60", "P70", "P80", "P90");
        }

        /// <summary>
        /// Copies the tabulated percentile sizes, one curve a row, tab separated.
        /// </summary>
        private void btnResultsCopyToClipboard_Click(object sender, EventArgs e)
        {
            var sb = new StringBuilder();
            sb.AppendLine(ResultsHeader("\t"));
            foreach (var row in _ResultsData)
                sb.AppendLine(row.ToExcel("\t"));
            // The header line is always written, so the text is never empty even when _ResultsData
            // has no rows.
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Copies the tabulated percentile sizes transposed: one percentile a row, one curve a
        /// column.
        /// </summary>
        private void btnResultsDataTransposedToClipboard_Click(object sender, EventArgs e)
        {
            var sb = new StringBuilder();
            // Header row: a blank cell, then one column for each curve name, in _ResultsData
            // order.
            sb.AppendLine(string.Join("\t", new[] { "" }.Concat(_ResultsData.Select(r => r.Name))));
            string[] names = { "P10", "P20", "P30", "P40", "P50", "P60", "P70", "P80", "P90" };
            for (int i = 0; i < names.Length; i++)
            {
                int index = i;
                // For each row this builds its nine percentile values and takes the one at index.
                // For example, i = 4 gives the line "P50", then each curve's P50, all tab
                // separated; the values use ToString with no format.
                sb.AppendLine(string.Join("\t", new[] { names[i] }.Concat(_ResultsData.Select(r => new[] { r.P10, r.P20, r.P30, r.P40, r.P50, r.P60, r.P70, r.P80, r.P90 }[index].ToString()))));
            }
            Clipboard.SetText(sb.ToString());
        }

        private string AskExportFile()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = "csv";
                dlg.Filter = QuateLio.Utilities.BuildFilter("CSV", "*.csv");
                // Returns null when the dialog is cancelled, and every export treats that as
                // "write nothing". The dialog is disposed on both paths.
                return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
            }
        }

        /// <summary>
        /// Writes the predicted overall curve: mesh size (display units) and percentage passing.
        /// </summary>
        private void barExportOverallCurve_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With no results there is nothing to write, so no file dialog is shown.
            if (_ModelData.Results == null)
                return;
            string fileName = AskExportFile();
            if (fileName == null)
                return;
            using (CSVWriter wt = new CSVWriter(fileName, true))
            {
                // The mesh-size column title includes the current display unit string.
                wt.WriteItem(string.Format(StrResources.stFragmentationMapMeshSizeAxisTitle, UnitsMgr.UnitStr(UnitType.FragmentationMeasure)));
                wt.WriteItem(StrResources.stFragmentationMapPercentAxisTitle);
                wt.NewLine();
                foreach (FragmentationPercentItem item in _ModelData.Results.SummaryResults)
                {
                    // Mesh size is converted to display units but passing is not; both are written
                    // to two decimals.
                    wt.WriteItem(UnitsMgr.Convert(item.MeshSize, UnitType.FragmentationMeasure), @"{0:F2}");
                    wt.WriteItem(item.Passing, @"{0:F2}");
                    wt.NewLine();
                }
            }
        }

        /// <summary>
        /// Writes every hole's curve: hole ID, mesh size (display units) and percentage passing.
        /// </summary>
        private void barExportCurveByHole_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_ModelData.Results == null)
                return;
            string fileName = AskExportFile();
            if (fileName == null)
                return;
            // Holes are keyed by Guid to match the results. ToDictionary throws if two holes share
            // a Guid.
            var holes = _Blast.Holes().OfType<SPHole>().ToDictionary(h => h.Guid);
            using (CSVWriter wt = new CSVWriter(fileName, true))
            {
                wt.WriteItem("ID");
                wt.WriteItem(string.Format(StrResources.stFragmentationMapMeshSizeAxisTitle, UnitsMgr.UnitStr(UnitType.FragmentationMeasure)));
                wt.WriteItem(StrResources.stFragmentationMapPercentAxisTitle);
                wt.NewLine();
                foreach (FragmentationResultItem result in _ModelData.Results.Results)
                {
                    // Results whose hole is no longer in the blast are skipped.
                    if (!holes.TryGetValue(result.HoleGuid, out SPHole hole))
                        continue;
                    foreach (FragmentationPercentItem item in result.Results)
                    {
                        // The hole ID is repeated on every row, giving one row for each hole and
                        // mesh-size pair.
                        wt.WriteItem(hole.HoleID);
                        wt.WriteItem(UnitsMgr.Convert(item.MeshSize, UnitType.FragmentationMeasure), @"{0:F2}");
                        wt.WriteItem(item.Passing, @"{0:F2}");
                        wt.NewLine();
                    }
                }
            }
        }

        /// <summary>
        /// Writes each hole's mapped result (the size at the mapping percentage, or the percentage
        /// at the mapping size), as the export caption names it.
        /// </summary>
        private void mnuExportResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_ModelData.Results == null)
                return;
            string fileName = AskExportFile();
            if (fileName == null)
                return;
            using (CSVWriter wt = new CSVWriter(fileName, true))
            {
                wt.WriteItem("ID");
                // The column title is whatever the menu caption currently reads.
                wt.WriteItem(mnuExportResults.Caption);
                wt.NewLine();
                // Rows follow the blast's hole order, not the order of the results.
                foreach (SPHole hole in _Blast.Holes().OfType<SPHole>())
                {
                    double? value = _ModelData.Results.GetValueForHole(hole.Guid, true);
                    // Holes for which GetValueForHole returns no value are left out of the file.
                    if (value == null)
                        continue;
                    wt.WriteItem(hole.HoleID);
                    wt.WriteItem(value.Value, @"{0:F2}");
                    wt.NewLine();
                }
            }
        }
    }
}
