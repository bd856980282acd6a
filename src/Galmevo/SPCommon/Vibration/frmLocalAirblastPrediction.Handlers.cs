/*
 * Event handlers for the local airblast prediction form. One group switches the tab control
 * between the setup page and the calculating page around a calculator run, or closes the form. For
 * each of four charts there is a zoomed print preview, a bitmap copy to the clipboard and a reset
 * of both axes to automatic ranges. The chart option check boxes either toggle a series or the
 * legend directly, or rebuild the results chart through SetChartResults. StartCalculating,
 * StopCalculating and CalculatingError share the tab control state, so a run calls
 * StartCalculating first and then one of the other two.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalAirblastPrediction
    {
        // While the calculator runs only the calculating page (with its console output) shows.
        private void StartCalculating()
        {
            // Clears the previous run's output before the page is shown again.
            memoCalculating.Text = @"";
            TSCalculating.PageVisible = true;
            xtraTabControl1.SelectedTabPage = TSCalculating;
            // Hiding the tab headers keeps the user on the calculating page while the run goes on.
            xtraTabControl1.ShowTabHeader = DefaultBoolean.False;
            // DoEvents lets the form paint the page switch at once, before control returns to the
            // caller.
            Application.DoEvents();
        }

        private void StopCalculating()
        {
            // The calculating page is hidden and the headers restored before the setup page is
            // selected.
            TSCalculating.PageVisible = false;
            xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
            xtraTabControl1.SelectedTabPage = TSSetup;
            // MakePageVisible scrolls the header strip so the setup tab is in view.
            xtraTabControl1.MakePageVisible(TSSetup);
            Application.DoEvents();
        }

        // A failed run keeps the calculating page and its output in view; the tab headers come back
        // so the user can return to the setup.
        private void CalculatingError()
        {
            // Unlike StopCalculating, the calculating page stays visible and selected, so its
            // error output can still be read.
            xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
            xtraTabControl1.SelectedTabPage = TSCalculating;
            Application.DoEvents();
        }

        // Leaves the calculating page for the setup.
        private void btnCloseCalculating_Click(object sender, EventArgs e)
        {
            StopCalculating();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mnuPrintCumulativeMean_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Zoom size mode scales the chart to fit the printed page before the preview opens.
            // The other three print handlers do the same for their own charts.
            chartCumulativeMean.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            chartCumulativeMean.ShowPrintPreview();
        }

        private void mnuCopyCumulativeMean_ItemClick(object sender, ItemClickEventArgs e)
        {
            // copy to clipboard
            Bitmap img = new Bitmap(chartCumulativeMean.Width, chartCumulativeMean.Height);
            // The chart draws its client area into a bitmap the size of the control, and that
            // bitmap goes to the clipboard as an image. The copy handlers for the other charts
            // work the same way.
            chartCumulativeMean.DrawToBitmap(img, chartCumulativeMean.ClientRectangle);
            Clipboard.SetImage(img);
        }

        /// <summary>
        /// Setting Auto on both the whole range and the visual range of each axis drops any zoom or
        /// scroll the user made, and the chart fits its data again.
        /// </summary>
        private void mnuZoomAllCumulativeMean_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((SwiftPlotDiagram)chartCumulativeMean.Diagram).AxisX.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartCumulativeMean.Diagram).AxisY.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartCumulativeMean.Diagram).AxisX.VisualRange.Auto = true;
            ((SwiftPlotDiagram)chartCumulativeMean.Diagram).AxisY.VisualRange.Auto = true;
        }

        private void mnuPrintBlastWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartBlastWaveform.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            chartBlastWaveform.ShowPrintPreview();
        }

        private void mnuCopyBlastWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            // copy to clipboard
            Bitmap img = new Bitmap(chartBlastWaveform.Width, chartBlastWaveform.Height);
            chartBlastWaveform.DrawToBitmap(img, chartBlastWaveform.ClientRectangle);
            Clipboard.SetImage(img);
        }

        private void mnuZoomAllBlastWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((SwiftPlotDiagram)chartBlastWaveform.Diagram).AxisX.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartBlastWaveform.Diagram).AxisY.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartBlastWaveform.Diagram).AxisX.VisualRange.Auto = true;
            ((SwiftPlotDiagram)chartBlastWaveform.Diagram).AxisY.VisualRange.Auto = true;
        }

        private void mnuPrintResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartResults.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            chartResults.ShowPrintPreview();
        }

        private void mnuCopyResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            // copy to clipboard
            Bitmap img = new Bitmap(chartResults.Width, chartResults.Height);
            chartResults.DrawToBitmap(img, chartResults.ClientRectangle);
            Clipboard.SetImage(img);
        }

        /// <summary>
        /// The results chart uses an XYDiagram, not the SwiftPlotDiagram of the other three, so its
        /// cast differs. Casting to the other diagram type would throw.
        /// </summary>
        private void mnuZoomAllResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((XYDiagram)chartResults.Diagram).AxisX.WholeRange.Auto = true;
            ((XYDiagram)chartResults.Diagram).AxisY.WholeRange.Auto = true;
            ((XYDiagram)chartResults.Diagram).AxisX.VisualRange.Auto = true;
            ((XYDiagram)chartResults.Diagram).AxisY.VisualRange.Auto = true;
        }

        private void mnuPrintSpectrum_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartSpectrum.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            chartSpectrum.ShowPrintPreview();
        }

        private void mnuCopySpectrum_ItemClick(object sender, ItemClickEventArgs e)
        {
            // copy to clipboard
            Bitmap img = new Bitmap(chartSpectrum.Width, chartSpectrum.Height);
            chartSpectrum.DrawToBitmap(img, chartSpectrum.ClientRectangle);
            Clipboard.SetImage(img);
        }

        private void mnuZoomAllSpectrum_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((SwiftPlotDiagram)chartSpectrum.Diagram).AxisX.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartSpectrum.Diagram).AxisY.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartSpectrum.Diagram).AxisX.VisualRange.Auto = true;
            ((SwiftPlotDiagram)chartSpectrum.Diagram).AxisY.VisualRange.Auto = true;
        }

        // The blast waveform series: 1 the average envelope, 2 the maximum envelope (as ReadWaveResultFile fills them).
        private void checkBlastWaveformAvgEnvelope_CheckedChanged(object sender, EventArgs e)
        {
            // The series index is fixed. If ReadWaveResultFile filled the series in another order,
            // these toggles would show or hide the wrong envelope.
            chartBlastWaveform.Series[1].Visible = checkBlastWaveformAvgEnvelope.Checked;
        }

        private void checkBlastWaveformMaxEnvelope_CheckedChanged(object sender, EventArgs e)
        {
            chartBlastWaveform.Series[2].Visible = checkBlastWaveformMaxEnvelope.Checked;
        }

        private void checkBlastWaveformLegend_CheckedChanged(object sender, EventArgs e)
        {
            // Legend.Visibility is a DefaultBoolean, so the check box maps to True or False and
            // never leaves the choice to the chart's default.
            chartBlastWaveform.Legend.Visibility = checkBlastWaveformLegend.Checked ? DefaultBoolean.True : DefaultBoolean.False;
        }

        private void checkResultsLine_CheckedChanged(object sender, EventArgs e)
        {
            // Both the line and histogram check boxes go through SetChartResults, so a change to
            // either rebuilds the results chart.
            SetChartResults();
        }

        private void checkResultsHistogram_CheckedChanged(object sender, EventArgs e)
        {
            SetChartResults();
        }
    }
}
