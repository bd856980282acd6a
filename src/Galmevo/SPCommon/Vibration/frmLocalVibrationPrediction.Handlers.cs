/*
 * Part of a DevExpress WinForms form that predicts vibration at a selected monitor point from a
 * seed waveform and shows the results on several charts. Picking a monitor point sets the result
 * units, labels and the `_PPScale` read scale for its seed type. That scale must be set before
 * `SetNewSeedFile` loads the seed file into the point's `VibSeedData` and derives the waveform
 * time step. Calculate saves the screen and can rewrite the input files in `_WorkingDir`. It then
 * runs either `MonteCarloLib.VibrationCalculator` in-process or the external `VIBMONTE.EXE`, and
 * reads the results back when the run succeeds. The remaining handlers print, copy or re-zoom each
 * chart, or toggle series visibility, with form fields such as `_SelectedMonitorPoint`,
 * `_WaveformTimeStep`, `_CalculationsOK` and `_WarnedLongSeed` shared between them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Printing;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting;
using QuateLio;
using Calnoza.WinForms;
using System.Text;
using Galmevo.CommonDesign.Interfaces;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalVibrationPrediction : XtraForm, IFormTranslationCheck
    {
        #region Utility Routines

        /// <summary>
        /// Loads and displays the seed waveform for the current monitor point. The file is read
        /// only when the point's seed list is empty or missing, so a point that already holds
        /// samples keeps them when it is reselected. Afterwards the Calculate button follows the
        /// sample count, a zero time step is re-derived, and the loaded data is handed to
        /// `ReadSeedData`.
        /// </summary>
        private void SetNewSeedFile()
        {
            // Series 0 to 3 are radial, transverse, vertical and vector sum, matching the checkbox
            // handlers further down. Clearing happens before the null check, so the chart is left
            // empty when no point is selected.
            chartSeedWaveform.Series[0].Points.Clear();
            chartSeedWaveform.Series[1].Points.Clear();
            chartSeedWaveform.Series[2].Points.Clear();
            chartSeedWaveform.Series[3].Points.Clear();

            if (_SelectedMonitorPoint == null)
            {
                return;
            }

            // The trailing delimiter lets a bare file name be appended by plain string
            // concatenation in the checks below.
            string dir = Calnoza.Utils.CalnozaUtils.IncludeTrailingPathDelimiter(Path.GetDirectoryName(Application.ExecutablePath));

            // Load it now. 
            if (_SelectedMonitorPoint?.VibSeedData?._Data?.Count == 0 || _SelectedMonitorPoint?.VibSeedData?._Data?.Count == null)
            {
                // A point with no seed file name keeps an empty seed list, which leaves Calculate
                // disabled below.
                if (!String.IsNullOrEmpty(_SelectedMonitorPoint.VibSeedFileName))
                {
                    // A copy with the same file name in the executable's folder takes precedence
                    // over the stored full path. That copy is scaled the same way as the stored
                    // path read.
                    if (File.Exists(dir + Path.GetFileName(_SelectedMonitorPoint.VibSeedFileName)))
                    {
                        // Displacement seeds are read at scale 1.0; every other seed type uses
                        // `_PPScale`, which the monitor point handler sets before this runs (for
                        // example `MMToFT` for velocity in non-metric units).
                        ReadSeedDataFile(dir + Path.GetFileName(_SelectedMonitorPoint.VibSeedFileName), _SelectedMonitorPoint.VibSeedData, _SelectedMonitorPoint.SeedType == MonitorSeedType.SeedInDisplacement ? 1.0 : _PPScale);
                    }
                    else
                    {
                        // Read with no scaling - we need the values in either in microns or ft/2, so the values will be consistent in either case
                        if (_SelectedMonitorPoint.SeedType == MonitorSeedType.SeedInDisplacement)
                        {    // Seed is displacement - leave it in original units for now 
                            ReadSeedDataFile(_SelectedMonitorPoint.VibSeedFileName, _SelectedMonitorPoint.VibSeedData, 1.0);
                        }
                        else
                        {
                            ReadSeedDataFile(_SelectedMonitorPoint.VibSeedFileName, _SelectedMonitorPoint.VibSeedData, _PPScale);
                        }
                    }
                }
            }

            // Calculate is only possible once at least one seed sample is loaded.
            btnCalculate.Enabled = _SelectedMonitorPoint.VibSeedData._Data.Count > 0;

            // A zero step means none has been derived for the current data yet.
            // `btnCalculateStep_Click` computes it from the samples and also writes it into
            // `VIB_SeedStep`.
            if (_WaveformTimeStep == 0)
            {
                btnCalculateStep_Click(this, new EventArgs());
            }

            // Runs last, after loading and step derivation, so it sees the final sample list.
            ReadSeedData(_SelectedMonitorPoint.VibSeedData);
        }

        /// <summary>
        /// Fills `dataArray` from a waveform file, multiplying values by `scale`. The array is
        /// cleared first, so an empty name, a missing file or a failed read never leaves samples
        /// from an earlier file. An empty name returns silently, while a missing file or an invalid
        /// read shows a message.
        /// </summary>
        private void ReadSeedDataFile(string filename, VibrationArray dataArray, double scale)
        {
            dataArray._Data.Clear();
            if (filename.Length == 0)
            {
                return;
            }

            if (!File.Exists(filename))
            {
                XtraMessageBox.Show(StrResources.stVibPredictionSeedFileNotFound);
                return;
            }

            bool bValid;
            // The extension is upper-cased, so `.txt` and `.TXT` both qualify. A text file is
            // parsed with the Cycad reader only when `CheckIsCycad` recognises its content; all
            // other files go through the generic text reader.
            if (Path.GetExtension(filename).ToUpper().Contains(@"TXT") && VibrationDataFiles.CheckIsCycad(filename))
                bValid = VibrationDataFiles.ReadCycadFile(filename, dataArray, scale);
            else
                bValid = VibrationDataFiles.ReadTextFile(filename, dataArray, scale);

            // Whatever the reader put into the array before failing stays there; only a message is
            // shown.
            if (!bValid)
            {
                XtraMessageBox.Show(StrResources.stVibPredictionProblemOpening + @" " + filename);
            }
        }

        /// <summary>
        /// Switches the form to the monitor point chosen in the combo. `SaveScreenData` runs while
        /// `_SelectedMonitorPoint` still refers to the previous point, so edits are stored against
        /// the point being left. The handler then sets units and scale for the new point's seed
        /// type, loads its seed, and resets any earlier results.
        /// </summary>
        private void comboMonitorPoint_EditValueChanged(object sender, EventArgs e)
        {
            SaveScreenData();

            // Find the expected monitor point.

            _SelectedMonitorPoint = null;

            // With no selection the field stays null and the handler stops before touching the
            // panel or any results.
            if (comboMonitorPoint.SelectedIndex < 0)
            {
                return;
            }

            if (comboMonitorPoint.SelectedItem == null)
            {
                _SelectedMonitorPoint = null;
            }
            else
            {
                // Combo items wrap the point in `ListItemHelper`, and `Payload` is the point
                // itself.
                _SelectedMonitorPoint = (comboMonitorPoint.SelectedItem as ListItemHelper<SPMonitorPointClass>).Payload;
            }

            panelMonitorPointData.Visible = _SelectedMonitorPoint != null;

            // Picks the unit text, quantity name, result caption and read scale per seed type.
            // Only velocity depends on the unit system. A seed type outside these three cases
            // leaves the previous values in place.
            switch (_SelectedMonitorPoint.SeedType)
            {
                case MonitorSeedType.SeedInG:
                    _UnitPPStr = UnitsMgr.UnitStr(UnitType.AccelerationInG);
                    _QuantityName = StrResources.stVppa;
                    labelResult.Text = StrResources.stVibPredictionPPAResult;
                    _PPScale = 1.0;
                    break;
                case MonitorSeedType.SeedInVelocity:
                    if (!UnitsMgr.IsMetric)
                    {
                        // Non-metric velocity seeds are scaled by `MMToFT` when read and labelled
                        // ft/s; metric ones are read unscaled as mm/s.
                        _PPScale = MMToFT;
                        _UnitPPStr = @"ft/s";
                    }
                    else
                    {
                        _PPScale = 1.0;
                        _UnitPPStr = @"mm/s";
                    }
                    _QuantityName = StrResources.stVppv;
                    labelResult.Text = StrResources.stVibPredictionPPVResult;
                    break;
                case MonitorSeedType.SeedInDisplacement:
                    _UnitPPStr = UnitsMgr.UnitStr(UnitType.Displacement);
                    _QuantityName = StrResources.stVppd;
                    labelResult.Text = StrResources.stVibPredictionPPDResult;
                    _PPScale = 1.0;
                    break;
            }

            // The charge weight is recalculated and the screen refreshed before the seed is
            // loaded. The second `UpdateScreenData` after `SetNewSeedFile` shows values that
            // depend on the loaded seed, such as the derived time step.
            CalculateChargeWeight();

            UpdateScreenData();

            SetNewSeedFile();

            // Updated the screen expecting the monitor point to change
            UpdateScreenData();

            // Any earlier result belongs to the previous point, so the result is marked not
            // calculated. The long-seed prompt is re-armed so it can appear again for this point.
            labelPPVResult.Text = StrResources.stVibPredictionNotCalculated;
            _CalculationsOK = false;
            _WarnedLongSeed = false;
            UpdateEnableState();
        }

        #endregion Utility Routines

        #region Event Handlers

        #region Transition Testing

        /// <summary>
        /// Reports nine translation views, which `ShowTranslationView` maps one-to-one onto tab
        /// page indexes.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 9;
        }

        /// <summary>
        /// Sets `_TransCheck`, selects tab page `view` (0 to 8) and shows the form.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            _TransCheck = true;

            xtraTabControl1.SelectedTabPageIndex = view;
            Show();
        }

        #endregion Transition Testing

        #region Results Graph

        /// <summary>
        /// Index 0 shows the histogram (series 0 as bars, series 1 as a line, each following its
        /// checkbox). Index 1 shows only the cumulative probability series 2. `BeginInit` and
        /// `EndInit` wrap each batch of chart changes.
        /// </summary>
        private void radioGraphView_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (radioGraphView.SelectedIndex)
            {
                case 0: // Histogram
                    chartResults.BeginInit();

                    chartResults.Series[0].Visible = checkResultsHistogram.Checked;
                    chartResults.Series[1].Visible = checkResultsLine.Checked;
                    chartResults.Series[2].Visible = false;

                    string titlepph;

                    if (_SelectedMonitorPoint != null)
                    {
                        // The title names the monitor point when one is selected and otherwise
                        // uses a generic histogram title.
                        titlepph = _QuantityName.ToUpper() + @" " + StrResources.stVibPredictionResultTitle1 + @" - " + _SelectedMonitorPoint.ID;
                    }
                    else
                    {
                        titlepph = _QuantityName.ToUpper() + @" " + StrResources.stHistogram;
                    }

                    // The mean shown is copied from `labelPPVResult`, so it reads "not calculated"
                    // until a run has succeeded.
                    titlepph = titlepph + Environment.NewLine + StrResources.stVibPredictionMean + labelPPVResult.Text;

                    ((chartResults.Titles[0]) as ChartTitle).Text = titlepph;
                    (((chartResults.Diagram as XYDiagram).AxisY as Axis2D).Title as Title).Text = StrResources.stVibPredictionResultsYAxis;
                    ((chartResults.Diagram as XYDiagram).AxisY as Axis2D).Label.TextPattern = @"{V:f0}";

                    ((chartResults.Diagram as XYDiagram).AxisY as Axis2D).VisualRange.Auto = true;

                    // The histogram type choices only apply to the histogram view and are hidden
                    // in the cumulative view.
                    groupHistogramType.Visible = true;

                    chartResults.EndInit();

                    break;

                case 1:  // Cumulative Probability
                    chartResults.BeginInit();

                    chartResults.Series[0].Visible = false;
                    chartResults.Series[1].Visible = false;
                    chartResults.Series[2].Visible = true;

                    string total;

                    if (_SelectedMonitorPoint != null)
                    {
                        // Format arguments are the upper-cased quantity name and the monitor point
                        // ID; the fallback format gets only the quantity name.
                        total = string.Format(StrResources.stVibPredictionResultTitle2, _QuantityName.ToUpper(), _SelectedMonitorPoint.ID);
                    }
                    else
                    {
                        total = string.Format(StrResources.stVibPredictionResultTitle3, _QuantityName);
                    }

                    ((chartResults.Titles[0]) as ChartTitle).Text = total;
                    (((chartResults.Diagram as XYDiagram).AxisY as Axis2D).Title as Title).Text = StrResources.stVibPredictionResultsYAxis2;

                    ((chartResults.Diagram as XYDiagram).AxisY as Axis2D).VisualRange.MaxValue = 105;
                    ((chartResults.Diagram as XYDiagram).AxisY as Axis2D).VisualRange.MinValue = -5;

                    // The Y range is fixed to -5..105 for percentages, so the group that controls
                    // histogram bins is hidden here.
                    groupHistogramType.Visible = false;

                    chartResults.EndInit();
                    break;
            }
        }

        #endregion Results Graph

        #region Calculation Screen

        /// <summary>
        /// Takes the average spacing from the blast and stores it on the point's model data. It
        /// then shows the value through `UnitsMgr.Convert` for `UnitType.Length`, so the spin edit
        /// displays user units while the model keeps the stored value.
        /// </summary>
        private void btnSpacingFromBlast_Click(object sender, EventArgs e)
        {
            if (_SelectedMonitorPoint != null)
            {
                _SelectedMonitorPoint.VibModelData.VIB_DesignSp = _Blast.VibrationCalculateAverageSpacing();
                spinDesignSpacing.Value = Convert.ToDecimal(UnitsMgr.Convert(_SelectedMonitorPoint.VibModelData.VIB_DesignSp, UnitType.Length));
            }
        }

        /// <summary>
        /// Runs the prediction for the selected point. A seed that fails `CheckSeedContents`
        /// prompts once; the flag is set before asking, so even after a No the next click proceeds
        /// without asking. In file generation mode 0 the calculation is set up and input files are
        /// rewritten; any other mode runs on the files already in `_WorkingDir`.
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            if (!VibrationDataFiles.CheckSeedContents(_SelectedMonitorPoint.VibSeedData) && !_WarnedLongSeed)
            {
                _WarnedLongSeed = true;
                if (XtraMessageBox.Show(StrResources.stVibrationLocalLongSeed, StrResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }
            // Called before the try block, so an exception from it is not caught by this handler.
            _Blast.CheckForIgnoredHoles(this, null);
            try
            {
                _Refreshing = true;
                labelReadingDataStatus.Visible = true;
                SaveScreenData();

                if (radioFileGenerationMode.SelectedIndex == 0)
                {
                    // A failed setup returns before any calculator runs and leaves
                    // `_CalculationsOK` unchanged.
                    if (!SetupCalculation()) return;
                    WriteDataFiles();
                }

                DoUpdateStatus(StrResources.stVibrationRunningModel);

                // The in-process calculator writes to the console. Console output is redirected to
                // `_ConsoleOut` when one exists, Close is disabled for the run, and afterwards
                // both are restored before the success or error display is chosen.
                if (VibrationUtils.NEW_CALCULATOR)
                {
                    _StdOut = Console.Out;
                    if (_ConsoleOut != null)
                        Console.SetOut(_ConsoleOut);
                    btnClose.Enabled = false;
                    StartCalculating();

                    // Runs against `_WorkingDir`, where the input files are expected to be;
                    // `_WriteAllWaveforms` is passed through to the calculator.
                    MonteCarloLib.VibrationCalculator calc = new MonteCarloLib.VibrationCalculator(_WorkingDir, true, _WriteAllWaveforms);
                    _CalculationsOK = calc.Execute();
                    btnClose.Enabled = true;
                    Console.SetOut(_StdOut);
                    if (_CalculationsOK)
                        StopCalculating();
                    else
                        CalculatingError();
                }
                else
                {
                    // The external program runs in `_WorkingDir`. Its output is collected but not
                    // inspected, and the run is treated as successful.
                    Utilities.RunExeProgram(_VibApplicationDir + @"VIBMONTE.EXE", _WorkingDir, out var strOutput);
                    _CalculationsOK = true;
                }

                // Results are read only after a successful run. Charts are prepared right away so
                // switching tabs later does not have to build them.
                if (_CalculationsOK)
                {
                    ReadResults();

                    // Prepare charts in the background in case user changes tabs
                    PrepareCharts();
                }

                // Enable Global Prediction Results. 
                UpdateScreenData();
                // Refreshes which controls are enabled now that `_CalculationsOK` reflects this
                // run.
                UpdateEnableState();

                Focus();
            }
            catch (Exception ex)
            {
                // Any exception in the run shows its message and moves the form into its
                // calculation error state.
                XtraMessageBox.Show(ex.Message);
                CalculationError();
            }
        }
        #endregion Calculation Screen

        #region ChargeWeight Graph

        /// <summary>
        /// Each chart below has the same three menu actions: print preview scaled with Zoom, copy
        /// to the clipboard as a bitmap, and zoom all by setting both axes' visual and whole ranges
        /// back to automatic.
        /// </summary>
        private void mnuPrintChargeWeight_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartChargeWeight.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartChargeWeight.ShowPrintPreview();
        }

        private void mnuCopyClipboardChargeWeight_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The bitmap matches the chart control's size and is drawn from its client rectangle,
            // then placed on the clipboard as an image.
            Bitmap test = new Bitmap(chartChargeWeight.Width, chartChargeWeight.Height);
            chartChargeWeight.DrawToBitmap(test, chartChargeWeight.ClientRectangle);
            Clipboard.SetImage(test);
        }

        /// <summary>
        /// The charge weight, scale distance and results charts use an `XYDiagram`, so their axes
        /// are cast to `Axis2D`.
        /// </summary>
        private void mnuZoomAllChargeWeight_ItemClick(object sender, ItemClickEventArgs e)
        {
            (((chartChargeWeight.Diagram) as XYDiagram).AxisX as Axis2D).VisualRange.Auto = true;
            (((chartChargeWeight.Diagram) as XYDiagram).AxisY as Axis2D).VisualRange.Auto = true;
            (((chartChargeWeight.Diagram) as XYDiagram).AxisX as Axis2D).WholeRange.Auto = true;
            (((chartChargeWeight.Diagram) as XYDiagram).AxisY as Axis2D).WholeRange.Auto = true;
        }

        private void repositoryItemCheckEdit1_CheckedChanged(object sender, EventArgs e)
        {
            // Shows or hides the point labels of series 0 to match the repository check edit that
            // raised the event.
            chartChargeWeight.Series[0].LabelsVisibility = (sender as CheckEdit).Checked ? DefaultBoolean.True : DefaultBoolean.False;
        }

        #endregion ChargeWeight Graph

        #region ScaleDistance Graph

        private void repositoryItemCheckEdit2_CheckedChanged(object sender, EventArgs e)
        {
            // Same label toggle as the charge weight chart, applied to the scale distance chart's
            // series 0.
            chartScaleDistance.Series[0].LabelsVisibility = (sender as CheckEdit).Checked ? DefaultBoolean.True : DefaultBoolean.False;
        }

        private void mnuPrintScaleDistance_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartScaleDistance.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartScaleDistance.ShowPrintPreview();
        }

        private void mnuCopyScaleDistance_ItemClick(object sender, ItemClickEventArgs e)
        {
            Bitmap test = new Bitmap(chartScaleDistance.Width, chartScaleDistance.Height);
            chartScaleDistance.DrawToBitmap(test, chartScaleDistance.ClientRectangle);
            Clipboard.SetImage(test);
        }

        private void mnuZoomAllScaleDistance_ItemClick(object sender, ItemClickEventArgs e)
        {
            (((chartScaleDistance.Diagram) as XYDiagram).AxisX as Axis2D).VisualRange.Auto = true;
            (((chartScaleDistance.Diagram) as XYDiagram).AxisY as Axis2D).VisualRange.Auto = true;
            (((chartScaleDistance.Diagram) as XYDiagram).AxisX as Axis2D).WholeRange.Auto = true;
            (((chartScaleDistance.Diagram) as XYDiagram).AxisY as Axis2D).WholeRange.Auto = true;
        }

        #endregion ScaleDistance Graph

        #region Seed Waveform Graph

        private void mnuPrintSeedWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartSeedWaveform.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartSeedWaveform.ShowPrintPreview();
        }

        private void mnuCopySeedWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            Bitmap test = new Bitmap(chartSeedWaveform.Width, chartSeedWaveform.Height);
            chartSeedWaveform.DrawToBitmap(test, chartSeedWaveform.ClientRectangle);
            Clipboard.SetImage(test);
        }

        /// <summary>
        /// The seed waveform, cumulative mean, blast waveform and spectrum charts use a
        /// `SwiftPlotDiagram`, so their axes need the swift plot axis casts instead of `Axis2D`.
        /// </summary>
        private void mnuZoomAllSeedWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            (((chartSeedWaveform.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).VisualRange.Auto = true;
            (((chartSeedWaveform.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).VisualRange.Auto = true;
            (((chartSeedWaveform.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).WholeRange.Auto = true;
            (((chartSeedWaveform.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).WholeRange.Auto = true;
        }

        #endregion Seed Waveform Graph

        #region Cumulative Mean Graph

        private void mnuPrintCumulativeMean_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartCumulativeMean.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartCumulativeMean.ShowPrintPreview();
        }

        private void mnuCopyCumulativeMean_ItemClick(object sender, ItemClickEventArgs e)
        {
            Bitmap test = new Bitmap(chartCumulativeMean.Width, chartCumulativeMean.Height);
            chartCumulativeMean.DrawToBitmap(test, chartCumulativeMean.ClientRectangle);
            Clipboard.SetImage(test);
        }

        private void mnuZoomAllCumulativeMean_ItemClick(object sender, ItemClickEventArgs e)
        {
            (((chartCumulativeMean.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).VisualRange.Auto = true;
            (((chartCumulativeMean.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).VisualRange.Auto = true;
            (((chartCumulativeMean.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).WholeRange.Auto = true;
            (((chartCumulativeMean.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).WholeRange.Auto = true;
        }

        #endregion Cumulative Mean Graph

        #region Blast Waveform Graph

        private void mnuPrintBlastWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartBlastWaveform.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartBlastWaveform.ShowPrintPreview();
        }

        private void mnuCopyBlastWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            Bitmap test = new Bitmap(chartBlastWaveform.Width, chartBlastWaveform.Height);
            chartBlastWaveform.DrawToBitmap(test, chartBlastWaveform.ClientRectangle);
            Clipboard.SetImage(test);
        }

        private void mnuZoomAllBlastWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            (((chartBlastWaveform.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).VisualRange.Auto = true;
            (((chartBlastWaveform.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).VisualRange.Auto = true;
            (((chartBlastWaveform.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).WholeRange.Auto = true;
            (((chartBlastWaveform.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).WholeRange.Auto = true;
        }

        #endregion Blast Waveform Graph

        #region Results Graph

        private void mnuPrintResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartResults.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartResults.ShowPrintPreview();
        }

        private void mnuCopyResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            Bitmap test = new Bitmap(chartResults.Width, chartResults.Height);
            chartResults.DrawToBitmap(test, chartResults.ClientRectangle);
            Clipboard.SetImage(test);
        }

        private void mnuZoomAllResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            (((chartResults.Diagram) as XYDiagram).AxisX as Axis2D).VisualRange.Auto = true;
            (((chartResults.Diagram) as XYDiagram).AxisY as Axis2D).VisualRange.Auto = true;
            (((chartResults.Diagram) as XYDiagram).AxisX as Axis2D).WholeRange.Auto = true;
            (((chartResults.Diagram) as XYDiagram).AxisY as Axis2D).WholeRange.Auto = true;
        }

        #endregion Results Graph

        #region Spectrum Graph

        private void mnuPrintSpectrum_ItemClick(object sender, ItemClickEventArgs e)
        {
            chartSpectrum.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartSpectrum.ShowPrintPreview();
        }

        private void mnuCopySpectrum_ItemClick(object sender, ItemClickEventArgs e)
        {
            Bitmap test = new Bitmap(chartSpectrum.Width, chartSpectrum.Height);
            chartSpectrum.DrawToBitmap(test, chartSpectrum.ClientRectangle);
            Clipboard.SetImage(test);
        }

        private void mnuZoomAllSpectrum_ItemClick(object sender, ItemClickEventArgs e)
        {
            (((chartSpectrum.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).VisualRange.Auto = true;
            (((chartSpectrum.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).VisualRange.Auto = true;
            (((chartSpectrum.Diagram) as SwiftPlotDiagram).AxisX as SwiftPlotDiagramAxisX).WholeRange.Auto = true;
            (((chartSpectrum.Diagram) as SwiftPlotDiagram).AxisY as SwiftPlotDiagramAxisY).WholeRange.Auto = true;
        }

        #endregion Spectrum Graph

        #region Input Screen

        /// <summary>
        /// Derives the seed sample interval and stores it in both `VIB_SeedStep` and
        /// `_WaveformTimeStep`. The step is reset to zero first, so with no point or no samples it
        /// stays zero and `SetNewSeedFile` tries again next time. For example, five samples from
        /// 0.000 to 0.004 give (0.004 - 0.000) / 4 * 1000 = 1.000.
        /// </summary>
        private void btnCalculateStep_Click(object sender, EventArgs e)
        {
            _WaveformTimeStep = 0;

            if (_SelectedMonitorPoint == null || _SelectedMonitorPoint.VibSeedData._Data.Count == 0)
            {
                return;
            }

            // Find the largest 
            double MaxT = 0.0, Step;
            foreach (VibrationData vibData in _SelectedMonitorPoint.VibSeedData._Data)
            {
                // The maximum time is taken over every sample, while the minimum is simply the
                // first sample's time.
                MaxT = Math.Max(MaxT, vibData._Time);
            }

            double MinT = _SelectedMonitorPoint.VibSeedData._Data[0]._Time;
            int NumSteps = _SelectedMonitorPoint.VibSeedData._Data.Count;
            // Its a step function, step functions cannot ever be larger than, are equal to or are one less from the Max Time Period/NumSteps
            //This fixes STINT builder 5094
            if (NumSteps == 1)
            {
                // A single sample has no interval, so its step is zero rather than a division by
                // zero.
                Step = 0.0;//As there is only one step, there is no step change
            }
            else
            {
                //The initial step is only an approximation, as we can only get the delta T by subtracting the MaxT - jintT/NumSteps - 1
                Step = ((MaxT - MinT)
                        / (double)(NumSteps - 1)) * 1000.0;
            }

            _SelectedMonitorPoint.VibModelData.VIB_SeedStep = Step;
            _WaveformTimeStep = Step;

            // Shown with three decimals, so the 1.0 in the worked example reads "1.000".
            labelWaveformTimeStep.Text = Step.ToString(@"f3");

            chartSeedWaveform.Refresh();
        }

        /// <summary>
        /// Lets the user pick a new seed file for the current point. The file is checked with
        /// `TestSeedFile` before anything changes, so a rejected file leaves the point's old seed
        /// in place. On success the old samples and step are cleared so `SetNewSeedFile` rereads
        /// and re-derives them. The seed type dialog then runs, and the monitor point handler is
        /// re-run to reapply units and labels.
        /// </summary>
        private void btnSelectWaveformFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog theOpenFileDialog = new OpenFileDialog())
            {
                theOpenFileDialog.DefaultExt = "DAT";
                string[] exts = { StrResources.stWaveformFiles, StrResources.stCycadFiles, StrResources.stDefaultWaveformFiles };
                // Patterns pair by index with the three descriptions above: DAT, TXT (Cycad) and
                // CFG.
                string[] exts2 = { @"*.DAT", @"*.TXT", @"*.CFG" };
                theOpenFileDialog.Filter = Utilities.BuildFilterAllFiles(exts, exts2);
                theOpenFileDialog.CheckFileExists = true;
                if (theOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Null check, cannot happen. 
                    if (_SelectedMonitorPoint == null)
                    {
                        labelSeedWaveFormFileName.Text = StrResources.stVibPredictionNoMonitor;
                        return;
                    }
                    if (!VibrationDataFiles.TestSeedFile(theOpenFileDialog.FileName, out string errorMessage))
                    {
                        XtraMessageBox.Show(errorMessage);
                        return;
                    }
                    _SelectedMonitorPoint.VibSeedFileName = theOpenFileDialog.FileName;
                    // Clearing makes the seed list empty, which is the condition under which
                    // `SetNewSeedFile` reads the file.
                    _SelectedMonitorPoint.VibSeedData._Data.Clear();
                    _WaveformTimeStep = 0;

                    SetNewSeedFile();
                    // Runs after loading, with the time step unit text. The step is then read back
                    // from `VIB_SeedStep`, since the dialog receives the point and may change its
                    // step.
                    frmSeedTypeDlg.Execute(this, _SelectedMonitorPoint, UnitsMgr.UnitStr(UnitType.TimeStep));

                    _WaveformTimeStep = _SelectedMonitorPoint.VibModelData.VIB_SeedStep;
                    _CalculationsOK = false;

                    //We still need to work out what units to change all the GUI off 
                    comboMonitorPoint_EditValueChanged(this, new EventArgs());
                    _WarnedLongSeed = false;
                }
            }
            UpdateEnableState();
        }

        #endregion Input Screen

        #region Seed Waveform

        private void checkVectorSum_CheckedChanged(object sender, EventArgs e)
        {
            // Each seed waveform checkbox shows or hides its series (0 radial, 1 transverse, 2
            // vertical, 3 vector sum). `UpdateSeedWaveformAxis` is then called so the axis follows
            // the new set of visible series.
            chartSeedWaveform.Series[3].Visible = checkVectorSum.Checked;

            UpdateSeedWaveformAxis();
        }
        private void checkRadial_CheckedChanged(object sender, EventArgs e)
        {
            chartSeedWaveform.Series[0].Visible = checkRadial.Checked;

            UpdateSeedWaveformAxis();
        }

        private void checkTransverse_CheckedChanged(object sender, EventArgs e)
        {
            chartSeedWaveform.Series[1].Visible = checkTransverse.Checked;

            UpdateSeedWaveformAxis();
        }

        private void checkVertical_CheckedChanged(object sender, EventArgs e)
        {
            chartSeedWaveform.Series[2].Visible = checkVertical.Checked;

            UpdateSeedWaveformAxis();
        }

        private void checkLegend_CheckedChanged(object sender, EventArgs e)
        {
            // Only the legend's visibility changes, so no axis update is needed here.
            chartSeedWaveform.Legend.Visibility = checkLegend.Checked ? DefaultBoolean.True : DefaultBoolean.False;
        }

        #endregion Seed Waveform

        #region Blast Waveforms

        private void checkBlastWaveformAvgEnvelope_CheckedChanged(object sender, EventArgs e)
        {
            // Series 4 is the average envelope and series 5 the maximum envelope. After each
            // toggle `UpdateWaveformAxis` is called so the blast waveform axis follows the visible
            // series.
            chartBlastWaveform.Series[4].Visible = checkBlastWaveformAvgEnvelope.Checked;

            UpdateWaveformAxis();
        }

        private void checkBlastWaveformMaxEnvelope_CheckedChanged(object sender, EventArgs e)
        {
            chartBlastWaveform.Series[5].Visible = checkBlastWaveformMaxEnvelope.Checked;

            UpdateWaveformAxis();
        }

        #endregion Blast Waveforms

        #endregion Event Handlers
    }
}
