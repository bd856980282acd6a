/*
 * Runs an external vibration calculation from this form and shows its inputs and results.
 * SetupControls loads the monitor points, seeds and stored MSW settings into the editors.
 * SetupCalculations copies the calculation executable into the working folder and writes the seed
 * files for every run. Each call to GetCalculationResult then removes the previous run's stop,
 * progress and output files, writes the coordinate file for one monitor point, runs the executable
 * with a file-based progress poll and cancel, and tags the result with its delays. PopulateHeatMap
 * places stored results on a grid of inter-row by intra-row delay.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using GemBox.Spreadsheet;
using QuateLio;
using Utils = QuateLio.Utilities;
using strResources = Galmevo.SPCommon.Properties.StrResources;

using Galmevo.SPCommon.Vibration;
using Calnoza.WinForms;

namespace Galmevo.SPCommon.MSW
{
    using ListItemHelper = Calnoza.WinForms.ListItemHelper<SPMonitorPointClass>;

    public partial class frmMSWAutoCalc : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        #region "Site Law"
        /// <summary>
        /// Builds a grid with one column per inter-row delay step and one row per intra-row delay
        /// step, and fills it with the dominant-frequency mean or the PPV mean of each stored
        /// result for the selected monitor point. Cells with no matching result stay 0.
        /// </summary>
        private void PopulateHeatMap()
        {
            try
            {
                // The map is cleared before any early return, so a missing selection or an empty
                // range leaves a blank map, which the finally block then repaints.
                heatmapControl1.Data = null;
                heatmapControl1.Title = (radioGroupHeatmapData.SelectedIndex == 0)
                    ? strResources.stMswAutoDominantFrequency
                    : strResources.stMswAutoPpv;

                if (comboMonitorPointResult.SelectedItem == null)
                    return;

                // The selected item is a list item helper, and its payload is the monitor point.
                // An item with no payload ends the method like an empty selection.
                var monitor = (comboMonitorPointResult?.SelectedItem
                    as Calnoza.WinForms.ListItemHelper<SPMonitorPointClass>)?.Payload;
                if (monitor == null)
                    return;


                // The limits are rounded to whole numbers but the increments are not, so a minimum
                // of 20.4 becomes 20 while a step of 2.5 stays 2.5.
                var minInterRowDelay = Math.Round(Convert.ToDouble(spinMinInter.Value));
                var maxInterRowDelay = Math.Round(Convert.ToDouble(spinMaxInter.Value));
                var stepInterRowDelay = Convert.ToDouble(editInterIncrement.Value);

                var minIntraRowDelay = Math.Round(Convert.ToDouble(spinMinIntra.Value));
                var maxIntraRowDelay = Math.Round(Convert.ToDouble(spinMaxIntra.Value));
                var stepIntraRowDelay = Convert.ToDouble(editIntraIncrement.Value);

                // Calc x-values
                var xCount = 0;
                var xEnd = 0.0;
                // Counts the columns and keeps the last delay reached. This can fall short of the
                // maximum: min 20, max 32, step 5 visits 20, 25 and 30, giving xCount 3 and xEnd
                // 30. A minimum above the maximum gives a count of 0.
                for (double delay = minInterRowDelay; delay <= maxInterRowDelay; delay += stepInterRowDelay)
                {
                    xCount++;
                    xEnd = delay;
                }

                // Calc y-values
                var yCount = 0;
                var yEnd = 0.0;
                // Counts the rows in the same way as the columns, using the intra-row range.
                for (double delay = minIntraRowDelay; delay <= maxIntraRowDelay; delay += stepIntraRowDelay)
                {
                    yCount++;
                    yEnd = delay;
                }

                // An empty range in either direction leaves no grid to draw.
                if (xCount == 0 || yCount == 0)
                {
                    return;
                }

                var heatmapData = new double[xCount, yCount];

                // Get data from available results
                foreach (var result in _Results)
                {
                    // Results for other monitor points are skipped, so the map shows only the
                    // monitor chosen in the result combo.
                    if (result.ID != monitor.ID)
                        continue;

                    // Index is the rounded number of steps from the range start, e.g. min 20, step
                    // 5, delay 35 gives (35-20)/5 = 3. A result outside the current spin range
                    // gives a negative or too-large index and is skipped.
                    int xIndex =
                        (Convert.ToInt32(Math.Round((result.InterRowDelay - minInterRowDelay) / stepInterRowDelay)));
                    int yIndex =
                        (Convert.ToInt32(Math.Round((result.IntraRowDelay - minIntraRowDelay) / stepIntraRowDelay)));
                    if (xIndex < 0 || xIndex >= xCount || yIndex < 0 || yIndex >= yCount)
                        continue;
                    // Index 0 of the radio group selects the dominant-frequency mean, matching the
                    // title set above. A later result that lands on the same cell overwrites the
                    // earlier one.
                    heatmapData[xIndex, yIndex] = (radioGroupHeatmapData.SelectedIndex == 0) ? result.DMFMean : result.PPVMean;
                }

                // Setup heat map details
                heatmapControl1.Data = heatmapData;
                // The axes end at the last stepped delay, not at the spin maximum, so the axis
                // range matches the number of cells.
                heatmapControl1.SetXRange(minInterRowDelay, xEnd);
                heatmapControl1.SetYRange(minIntraRowDelay, yEnd);

            }
            finally
            {
                // Runs on every path, including the early returns, so the cleared or new data is
                // always redrawn.
                heatmapControl1.Refresh();
            }
        }

        #endregion

        /// <summary>
        /// Returns the number of views the translation check can step through. ShowTranslationView
        /// uses each one as a tab page index.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 2;
        }

        public void ShowTranslationView(int view)
        {
            // Sets the translation-check flag before selecting the tab and showing the form.
            _TransCheck = true;
            tabsMSW.SelectedTabPageIndex = view;
            this.Show();
        }

        #region "Settings"
        private void UpdateEnableState()
        {
            // The Fourier help text and the common-scale option are shown only while the Fourier
            // results page is the selected tab.
            labelFourierHelp.Visible = xtraTabFourier.SelectedTabPage == TSFourierResults;
            checkCommonScale.Visible = xtraTabFourier.SelectedTabPage == TSFourierResults;
        }
        #endregion

        #region "Memo Text"
        /// <summary>
        /// Sends text to _MemoTextBox when it is set and to memoEdit1 otherwise. Assigning
        /// memoEdit1.Text rebuilds the whole string on each call, while AppendText adds to the end.
        /// </summary>
        private void Echo(string s)
        {
            if (_MemoTextBox == null)
            {
                memoEdit1.Text += s;
            }
            else
            {
                _MemoTextBox.AppendText(s);
            }
        }

        private void EchoLine(string s)
        {
            Echo(s + Environment.NewLine);
        }

        /// <summary>
        /// Looks only at the direct children of the control and returns the first TextBox found, or
        /// null when there is none. Nested text boxes are not searched.
        /// </summary>
        private TextBox InternalTextBox(Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (c is TextBox)
                {
                    return c as TextBox;
                }
            }

            return null;
        }
        #endregion

        #region "Setup Controls"
        /// <summary>
        /// The grid is refreshed after the list is emptied so it stops showing rows that are gone.
        /// </summary>
        private void ClearAllResults()
        {
            _Results.Clear();
            gridResults.RefreshDataSource();
        }

        /// <summary>
        /// Fills the monitor and seed combos and copies the stored MSW settings into the editors.
        /// _Setup is true while this runs and is set back to false at the end. Without _MSW nothing
        /// is touched.
        /// </summary>
        private void SetupControls()
        {
            if (_MSW == null)
            {
                return;
            }

            _Setup = true;

            // Get monitor point list
            cbxMonitorPts.Properties.Items.Clear();
            comboMonitorPointResult.Properties.Items.Clear();
            comboFourierMonitors.Properties.Items.Clear();
            // Only this combo has a leading entry with a null payload for all monitor points, so
            // its indices are one higher than those of the other two monitor combos for the same
            // monitor.
            cbxMonitorPts.Properties.Items.Add(new ListItemHelper(strResources.stAllMonitorPoints, null));
            for (int i = 0; i < _Monitors.Count; i++)
            {
                var monitor = _Monitors[i];
                cbxMonitorPts.Properties.Items.Add(new ListItemHelper(monitor.ID, monitor));
                comboMonitorPointResult.Properties.Items.Add(new ListItemHelper(monitor.ID, monitor));
                comboFourierMonitors.Properties.Items.Add(new ListItemHelper(monitor.ID, monitor));
            }
            cbxMonitorPts.SelectedIndex = 0;
            comboMonitorPointResult.SelectedIndex = 0;
            comboFourierMonitors.SelectedIndex = 0;

            // Get seed varnames
            cbxSeeds.Properties.Items.Clear();
            // Each seed item carries the seed's index into _MSW.Seeds, not the seed itself.
            for (int i = 0; i < _MSW.Count; i++)
            {
                var mswSeed = _MSW.Seeds[i];
                cbxSeeds.Properties.Items.Add(new Calnoza.WinForms.ListItemHelper<int>(mswSeed.SeedFileName, i));
            }

            // Make sure monitor point setup is valid
            if (!_MSW.MSW_VALID && _Monitors.Count > 0)
            {
                // When the stored monitor setup is not valid, it is taken from the first monitor
                // point, if one exists.
                _MSW.SetFrom(_Monitors[0]);
            }

            // Set the delay ranges from the opening point burden and spacing delays
            if (_OpeningPoint != null)
            {
                // Each delay range starts at the opening point's delay and ends one above it. For
                // example, a burden delay of 25 gives an inter-row range of 25 to 26.
                spinMinInter.EditValue = _OpeningPoint.BurdenDelay;
                spinMaxInter.EditValue = _OpeningPoint.BurdenDelay + 1;

                spinMinIntra.EditValue = _OpeningPoint.SpacingDelay;
                spinMaxIntra.EditValue = _OpeningPoint.SpacingDelay + 1;

                spinFourierInterRow.EditValue = _OpeningPoint.BurdenDelay;
                spinFourierIntraRow.EditValue = _OpeningPoint.SpacingDelay;
            }

            // The unit and seed-method enums are cast straight to combo indices, so the order of
            // the combo items must follow the enum values.
            editSampleSize.Value = (decimal)_MSW.TimeStep;
            cbxSeedUnits.SelectedIndex = (int) _MSW.PPVUnits;
            cbxScaleUnits.SelectedIndex = (int)_MSW.ScaleDistUnits;
            rgpSeedMethod.SelectedIndex = (int)_MSW.SeedSelect;
            cbxSeeds.SelectedIndex = 0;
            cbxMonitorPts.SelectedIndex = 0;

            // UpdateSeed reads the seed selection and UpdateUnits reads the unit combos, all of
            // which are set just above. This order keeps them from seeing stale selections.
            UpdateSeed();
            UpdateUnits();
            UpdateMonPt();

            _Setup = false;
        }

        private void UpdateMonPt()
        {
            #region "Monitor Point Tab"
            // Copies the stored monitor-point settings into the editors. A double cast to decimal
            // throws OverflowException for NaN, infinity or values outside the decimal range.
            editNumRuns.Value = (decimal)_MSW.NumRuns;
            editPwave.Value = (decimal)_MSW.MSW_PWAVE;
            editPWaveErr.Value = (decimal)_MSW.MSW_PWAV_DEV;
            spinSiteLawA.Value = (decimal)_MSW.MSW_SCALEA;
            editScaleAUB.Value = (decimal)_MSW.MSW_SCALEA_DEV;
            spinSiteLawB.Value = (decimal)_MSW.MSW_SCALEB;
            editScaleBUB.Value = (decimal)_MSW.MSW_SCALEB_DEV;
            editScaleExp.Value = (decimal)_MSW.MSW_SCALEG;
            editScaleExpUB.Value = (decimal)_MSW.MSW_SCALEG_DEV;
            editSpacing.Value = (decimal)_MSW.MSW_SCREEN_DIST;
            editScreen.Value = (decimal)_MSW.MSW_SCREEN_L;
            #endregion
        }
        #endregion

        #region "Setup Units"
        /// <summary>
        /// Metric labels are set first, and index 1 of each unit combo switches them to imperial.
        /// </summary>
        private void UpdateUnits()
        {
            #region Seeds
            // PPV
            ((SwiftPlotDiagram)this.chartSeedWaveform.Diagram).AxisY.Title.Text = 
                string.Format(strResources.stSeedPPV, "mm/s");
            // Index 1 of the seed units combo gives an inches-per-second axis title; any other
            // index keeps mm/s.
            if (cbxSeedUnits.SelectedIndex == 1)
            {
                ((SwiftPlotDiagram)this.chartSeedWaveform.Diagram).AxisY.Title.Text =
                    string.Format(strResources.stSeedPPV, "ins/s");
            }
            // Distance and Elevation
            labelControl35.Text = string.Format(strResources.stSeedDistance, "m");
            labelControl36.Text = string.Format(strResources.stSeedElevation, "m");
            // labelControl30 and labelControl18 hold velocity units, and labelControl17 holds a
            // length unit.
            labelControl30.Text = "(m/s)";
            labelControl18.Text = "(m/s)";
            labelControl17.Text = "(m)";
            if (cbxScaleUnits.SelectedIndex == 1)
            {
                labelControl35.Text = string.Format(strResources.stSeedDistance, "ft");
                labelControl36.Text = string.Format(strResources.stSeedElevation, "ft");
                labelControl18.Text = "(ft/s)";
                labelControl30.Text = "(ft/s)";
                labelControl17.Text = "(ft)";
            }
            #endregion
        }
        #endregion

        #region "Enable the Controls"
        private void UpdateControlStates()
        {
            if (_MSW == null)
            {
                return;
            }
            // Removing a seed needs both at least one seed and a selected seed entry.
            btnRemoveSeed.Enabled = (_MSW.Seeds.Count > 0) && (cbxSeeds.SelectedIndex > -1);

            #region "Enable Save/Load Setup"
            btnLoadSettings.Enabled = true;
            btnSaveSettings.Enabled = true;
            #endregion

            #region "Monitor Point Tab"
                // The site-law editors can only be edited while checkSiteLawAvailable is checked.
                // WriteCoordFile also reads A and B from these spins only in that case.
                spinSiteLawA.Enabled = checkSiteLawAvailable.Checked;
                spinSiteLawB.Enabled = checkSiteLawAvailable.Checked;
                editScaleExp.Enabled = checkSiteLawAvailable.Checked;
                editScaleAUB.Enabled = checkSiteLawAvailable.Checked;
                editScaleBUB.Enabled = checkSiteLawAvailable.Checked;
                editScaleExpUB.Enabled = checkSiteLawAvailable.Checked;

                // The max-charge label, spin and unit label follow checkCheckMaxCharge, as does
                // the interval group below.
                labelControl8.Enabled = checkCheckMaxCharge.Checked;
                spinMaxIntervalCharge.Enabled = checkCheckMaxCharge.Checked;
                labelUnitStr1.Enabled = checkCheckMaxCharge.Checked;

                labelControl14.Enabled = checkCheckMaxCharge.Checked;
                spinInterval.Enabled = checkCheckMaxCharge.Checked;
                labelControl16.Enabled = checkCheckMaxCharge.Checked;
            #endregion
        }
        #endregion

        #region "Prediction and file checks"
        /// <summary>
        /// If there is a read only flag on this guy then delete it
        /// </summary>
        private bool DeleteFileReadOnly(string aFileName)
        {
            // Returns true when there is nothing to delete, that is, an empty name or no such
            // file, and false only if the file still exists after both attempts. Exceptions from
            // the file calls are not caught here.
            if (String.IsNullOrEmpty(aFileName))
            {
                return true;
            }

            if (!File.Exists(aFileName))
            {
                return true;
            }

            // The read-only attribute is cleared before the first delete, and cleared again
            // before a retry if the file survives it.
            File.SetAttributes(aFileName, File.GetAttributes(aFileName) & ~FileAttributes.ReadOnly);
            File.Delete(aFileName);
            if (File.Exists(aFileName))
            {
                FileAttributes lAttributes = File.GetAttributes(aFileName);
                lAttributes = lAttributes & (~FileAttributes.ReadOnly);
                File.SetAttributes(aFileName, lAttributes);
                File.Delete(aFileName);
            }

            // The result is based on whether the file still exists, so callers can throw their own
            // message when it survives.
            return (File.Exists(aFileName) == false);
        }

        /// <summary>
        /// Does the setup shared by all runs: it copies the executable into the working folder,
        /// overwriting any old copy, and writes the seed info and seed data files.
        /// </summary>
        private void SetupCalculations()
        {
            using (new Hourglass())
            {
                // Copy the calc exe to the run folder
                File.Copy(_VibApplicationDir + FILENAME_MSWEXE, _WorkingDir + FILENAME_MSWEXE, true);

                // Setup the batch calc call
                WriteSeedFile();
            }
        }

        /// <summary>
        /// Does the setup for a single run: it removes the stop, progress and output files left by
        /// a previous run so none are read again, then writes this monitor's coordinate file.
        /// </summary>
        private void SetupCalculation(SPMonitorPointClass monitor)
        {
            using (new Hourglass())
            {
                DeleteProgressFiles();
                DeleteOutputFiles();
                WriteCoordFile(monitor);
            }
        }
        #endregion

        #region "Plotting"
        /// <summary>
        /// Reads the chart library's private lastMappingBounds field from the diagram's default
        /// pane through reflection. It returns Rectangle.Empty when there is no diagram or the
        /// field holds null.
        /// </summary>
        private Rectangle GetDiagramDimensions(XYDiagram2D diag)
        {
            /* HACK (To access graph dimensions)*/
            var fi = typeof(XYDiagramPaneBase).GetField("lastMappingBounds",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.GetField);
            if (diag == null) return Rectangle.Empty;
            var rect = fi.GetValue(diag.DefaultPane);
            if (rect == null)
            {
                Console.WriteLine("Error in GetDiagramDimensions");
                return Rectangle.Empty;
            }
            else
                return (Rectangle)rect;
        }
        #endregion

        #region "Locate and Load the MSW Seed files"
        /// <summary>
        /// A lazy iterator: _Monitors is read when the sequence is enumerated, not when the
        /// property is read.
        /// </summary>
        IEnumerable<SPMonitorPointClass> Monitors
        {
            get
            {
                for (int i = 0; i < _Monitors.Count; i++)
                {
                    yield return _Monitors[i];
                }
            }
        }
        #endregion

        #region "Update Seed"
        /// <summary>
        /// Makes the seed picked in cbxSeeds the current _Seed and shows its offset, distance and
        /// elevation. An index out of range clears _Seed. The chart is rebuilt in both cases.
        /// </summary>
        private void UpdateSeed()
        {
            if (_MSW == null)
            {
                return;
            }

            if ((cbxSeeds.SelectedIndex >= 0) && (cbxSeeds.SelectedIndex < _MSW.Seeds.Count))
            {
                _Seed = _MSW.Seeds[cbxSeeds.SelectedIndex];
                editOffset.Value = (decimal)_Seed.OffsetTime;
                editDistance.Value = (decimal)_Seed.Distance;
                editElevation.Value = (decimal)_Seed.Elevation;
            }
            else
            {
                _Seed = null;
            }

            SetupSeedChart();
        }

        /// <summary>
        /// Setup our seed chart
        /// </summary>
        private void SetupSeedChart()
        {
            // Points are cleared before the null check, so a missing seed or missing MSW leaves
            // the chart empty.
            chartSeedWaveform.Series[(int)ChartComponentType.Radial].Points.Clear();
            chartSeedWaveform.Series[(int)ChartComponentType.Transverse].Points.Clear();
            chartSeedWaveform.Series[(int)ChartComponentType.Vertical].Points.Clear();
            chartSeedWaveform.Series[(int)ChartComponentType.VectorSum].Points.Clear();
            if ((_Seed == null) || (_MSW == null))
            {
                return;
            }
            // Series visibility and the legend are applied inside the update block, together with
            // the point changes.
            chartSeedWaveform.BeginInit();
            chartSeedWaveform.Series[(int)ChartComponentType.Radial].Points.BeginUpdate();
            chartSeedWaveform.Series[(int)ChartComponentType.Transverse].Points.BeginUpdate();
            chartSeedWaveform.Series[(int)ChartComponentType.Vertical].Points.BeginUpdate();
            chartSeedWaveform.Series[(int)ChartComponentType.VectorSum].Points.BeginUpdate();

            // Setup visible lines
            chartSeedWaveform.Series[(int)ChartComponentType.Radial].Visible = checkRadial.Checked;
            chartSeedWaveform.Series[(int)ChartComponentType.Transverse].Visible = checkTransverse.Checked;
            chartSeedWaveform.Series[(int)ChartComponentType.Vertical].Visible = checkVertical.Checked;
            chartSeedWaveform.Series[(int)ChartComponentType.VectorSum].Visible = checkVectorSum.Checked;
            // Setup legend
            chartSeedWaveform.Legend.Visibility = checkLegend.Checked
                            ? DevExpress.Utils.DefaultBoolean.True
                            : DevExpress.Utils.DefaultBoolean.False;

            // The update blocks above are closed before returning when there is no data.
            if (_Seed.SeedData._Data.Count == 0)
            {
                chartSeedWaveform.Series[(int)ChartComponentType.Radial].Points.EndUpdate();
                chartSeedWaveform.Series[(int)ChartComponentType.Transverse].Points.EndUpdate();
                chartSeedWaveform.Series[(int)ChartComponentType.Vertical].Points.EndUpdate();
                chartSeedWaveform.Series[(int)ChartComponentType.VectorSum].Points.EndUpdate();
                chartSeedWaveform.EndInit();
                return;
            }
            // Times are multiplied by 1000 for the x axis, so a sample at 0.0125 is plotted at
            // 12.5.
            for (int i = 0; i < _Seed.SeedData._Data.Count; i++)
            {
                var time = _Seed.SeedData._Data[i]._Time*1000;
                chartSeedWaveform.Series[(int)ChartComponentType.Radial].Points.Add(new SeriesPoint(time, (double)_Seed.SeedData._Data[i]._Radial));
                chartSeedWaveform.Series[(int)ChartComponentType.Transverse].Points.Add(new SeriesPoint(time, (double)_Seed.SeedData._Data[i]._Transverse));
                chartSeedWaveform.Series[(int)ChartComponentType.Vertical].Points.Add(new SeriesPoint(time, (double)_Seed.SeedData._Data[i]._Vertical));
                chartSeedWaveform.Series[(int)ChartComponentType.VectorSum].Points.Add(new SeriesPoint(time, (double)_Seed.SeedData._Data[i]._VectorSum));
            }
            chartSeedWaveform.Series[(int)ChartComponentType.Radial].Points.EndUpdate();
            chartSeedWaveform.Series[(int)ChartComponentType.Transverse].Points.EndUpdate();
            chartSeedWaveform.Series[(int)ChartComponentType.Vertical].Points.EndUpdate();
            chartSeedWaveform.Series[(int)ChartComponentType.VectorSum].Points.EndUpdate();
            chartSeedWaveform.EndInit();
        }
        #endregion

        #region "Load a Seed from means other than the 'PPV_Load' method"
        /// <summary>
        /// Reads a seed file into a new seed and adds it to _MSW.Seeds. An empty path returns false
        /// with no message, while a missing or unreadable file shows a message and returns false.
        /// </summary>
        bool LoadSeed(string afile)
        {
            var lClass = new MSWSeed();

            // Set seed
            if (afile.Length == 0)
            {
                return false;
            }

            if (!File.Exists(afile))
            {
                XtraMessageBox.Show(strResources.stVibPredictionSeedFileNotFound);
                return false;
            }

            bool lread;
            // Only a file whose extension contains TXT and that passes the Cycad check goes to the
            // Cycad reader. Every other file goes to the plain text reader.
            if (Path.GetExtension(afile).ToUpper().Contains("TXT") && VibrationDataFiles.CheckIsCycad(afile))
            {
                lread = VibrationDataFiles.ReadCycadFile(afile, lClass.SeedData, 1); // use the default gauge scale factor (1)
            }
            else
            {
                lread = VibrationDataFiles.ReadTextFile(afile, lClass.SeedData, 1); // use the default gauge scale factor (1)
            }

            if (!lread)
            {
                XtraMessageBox.Show(strResources.stVibPredictionProblemOpening + @" " + afile);
                return false;
            }

            // Save the seed file name
            lClass.SeedFileName = Path.GetFileName(afile);
            // The new seed takes the distance, elevation and offset that the seed editors hold at
            // load time.
            lClass.Distance = Convert.ToDouble(editDistance.Value);
            lClass.Elevation = Convert.ToDouble(editElevation.Value);
            lClass.OffsetTime = Convert.ToDouble(editOffset.Value);

            // Add our seed into the class
            _MSW.Seeds.Add(lClass);

            return true;
        }
        #endregion

        #region "Run Calc and Output Results"

        #region "Get Results"
        /// <summary>
        /// Runs one calculation for a monitor point at the given delays. It returns null if the run
        /// fails, with the returned text shown, if the run is cancelled, or if no result can be
        /// read.
        /// </summary>
        private MSWResult GetCalculationResult(SPMonitorPointClass monitor, double interRow, double intraRow)
        {
            SetupCalculation(monitor); // Clear old files and write the monitor point coordinate file

            // Reset before each run, because CancelCalculation sets it and a stale true would
            // discard this run.
            _WasCancelled = false;
            // GetCalculationProgress is polled for the progress display, and CancelCalculation is
            // wired to the cancel button.
            if (!Utils.RunExeProgram(_WorkingDir + FILENAME_MSWEXE
                , _WorkingDir
                , false
                , strResources.stCalculating
                , GetCalculationProgress
                , true
                , strResources.stCancel
                , CancelCalculation
                , out string result))
            {
                XtraMessageBox.Show(result);
                return null;
            }
          
            if (_WasCancelled)
            {
                return null;
            }

            MSWResult lResult;
            using (new Hourglass())
            {
                lResult = ReadResults(monitor);
            }
            if (lResult == null)
            {
                XtraMessageBox.Show(strResources.stUnabletoCalc);
                return null;
            }

            // The delays and units are stored on the result so PopulateHeatMap can place it on the
            // grid and label it.
            lResult.Units = _MSW.PPVUnits;
            lResult.InterRowDelay = interRow;
            lResult.IntraRowDelay = intraRow;

            return lResult;
        }
        #endregion

        #region "Progress Functions"
        /// <summary>
        /// Get the calculation progress from the progress file that the calc dlls
        /// write to during their run
        /// </summary>
        /// <returns>Percent complete</returns>
        private int GetCalculationProgress()
        {
            // Reads the first line of the progress file and returns its first token as a rounded
            // integer, so a line of "42.6 done" gives 43. It returns 0 when there is no file or no
            // parseable value.
            if (!File.Exists(_WorkingDir + PROGRESS_FILE))
            {
                return 0;
            }
            try
            {
                // FileShare.Read lets other readers share the file but not writers. If the
                // calculation has the file open for writing, the open fails and the catch returns
                // 0.
                using (FileStream lstream = new FileStream(_WorkingDir + PROGRESS_FILE, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    TextReader lread = new StreamReader(lstream);
                    string lLine = lread.ReadLine();
                    // An empty file makes ReadLine return null, not an empty string, so Split then
                    // throws and the catch below returns 0.
                    if (lLine == "")
                    {
                        return 0;
                    }
                    string[] parts = lLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    double lvalue;
                    if (Double.TryParse(parts[0], out lvalue))
                    {
                        return Convert.ToInt32(lvalue);
                    }
                    return 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private void CancelCalculation(object sender, EventArgs e)
        {
            // Writes the stop file into the working folder. DeleteProgressFiles removes it before
            // the next run, so it only affects the current one.
            using (TextWriter lwrite = new StreamWriter(_WorkingDir + STOP_FILENAME))
            {
                lwrite.WriteLine("Stop...");
                lwrite.Flush();
                lwrite.Close();
            }
            // Tells GetCalculationResult to drop the run even if the executable finishes normally.
            _WasCancelled = true;
        }

        /// <summary>
        /// Delete the stop flag and progress files
        /// </summary>
        private void DeleteProgressFiles()
        {
            // The checks stop at the first file that cannot be removed, and then throw.
            if (!DeleteFileReadOnly(_WorkingDir + STOP_FILENAME)
                || !DeleteFileReadOnly(_WorkingDir + PROGRESS_FILE))
            {
                throw new Exception(strResources.stUnableToDelete);
            }
        }
        #endregion

        #region  "Output file | calc error check"
        private void DeleteOutputFiles()
        {
            // All three output files must be gone before a run, so ReadResults cannot pick up
            // values from an earlier monitor or delay pair.
            if (!DeleteFileReadOnly(_WorkingDir + MSW_OUTWAVE_FILE)
                || !DeleteFileReadOnly(_WorkingDir + MSW_OUTSPEC_FILE)
                || !DeleteFileReadOnly(_WorkingDir + MSW_OUTSTATS_FILE))
            {
                throw new Exception(strResources.stUnableToDelete);
            }
        }
        #endregion

        #region "IO Functions - Write Input Files"
        private void WriteCoordFile(SPMonitorPointClass monPt)
        {
            if (!DeleteFileReadOnly(_WorkingDir + MSW_MCOORD_FILE))
            {
                throw new Exception(strResources.stUnableToDelete);
            }

            // Invariant culture keeps '.' as the decimal separator in these fixed-width files on
            // any system locale.
            var invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            using (TextWriter lwrite = new StreamWriter(_WorkingDir + MSW_MCOORD_FILE))
            {
                double lScaleA, lScaleB;
                // A and B come from the spins only while the site law is enabled; otherwise the
                // stored MSW values are written.
                if (checkSiteLawAvailable.Checked)
                {
                    lScaleA = Convert.ToDouble(spinSiteLawA.Value);
                    lScaleB = Convert.ToDouble(spinSiteLawB.Value);
                }
                else
                {
                    lScaleA = _MSW.MSW_SCALEA;
                    lScaleB = _MSW.MSW_SCALEB;
                }

                #region MSW MCord File
                // Each value takes a 15-character column with three decimals. For example, X =
                // 1234.5 with Lscale 1 is written as 1234.500, right-aligned in 15 characters.
                lwrite.WriteLine(string.Format(invariantCulture, "{0,15:F3}{1,15:F3}{2,15:f3}",
                    monPt.Coords.X / Lscale, monPt.Coords.Y / Lscale, monPt.Coords.Z / Lscale));
                // The remaining lines hold, in order: the P-wave value and its deviation; A, B and
                // G with their three deviations; 0.0, screen length and screen spacing; the run
                // count and seed method.
                lwrite.WriteLine(string.Format(invariantCulture, "{0,15:F3}{1,15:F3}",
                    _MSW.MSW_PWAVE, _MSW.MSW_PWAV_DEV));
                lwrite.WriteLine(string.Format(invariantCulture, "{0,15:F3}{1,15:F3}{2,15:F3}{3,15:F3}{4,15:F3}{5,15:F3}",
                    lScaleA, lScaleB, _MSW.MSW_SCALEG, _MSW.MSW_SCALEA_DEV, _MSW.MSW_SCALEB_DEV, _MSW.MSW_SCALEG_DEV));
                lwrite.WriteLine(string.Format(invariantCulture, "{0,15:F3}{1,15:F3}{2,15:F3}",
                    0.0, _MSW.MSW_SCREEN_L, _MSW.MSW_SCREEN_DIST));
                lwrite.WriteLine(string.Format(invariantCulture, "{0,15}{1,15}",
                    _MSW.NumRuns, _MSW.SeedSelect));

                // The last line names the PPV unit and the scaled-distance unit, separated by a
                // comma.
                var strPPV = "mm/s";
                if (_MSW.PPVUnits == PPUnits.InchesPerSec)
                {
                    strPPV = "in/s";
                }
                // Distance
                var strDist = "m/kg^0.5";
                if (_MSW.ScaleDistUnits == SDUnits.Imperial)
                {
                    strDist = "ft/lb^0.5";
                }
                lwrite.WriteLine(string.Format(invariantCulture, "{0,15}, {1,15}", strPPV, strDist));
                lwrite.Close();
                #endregion
            }
        }

        /// <summary>
        /// Writes the seed info file and one data file per seed into the working folder, all in
        /// invariant culture.
        /// </summary>
        private void WriteSeedFile()
        {
            if (!DeleteFileReadOnly(_WorkingDir + MSW_SEED_INFO_FILE))
            {
                throw new Exception(strResources.stUnableToDelete);
            }

            var invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            using (TextWriter lwrite = new StreamWriter(_WorkingDir + MSW_SEED_INFO_FILE))
            {
                // The time step is divided by 1000 and written with six decimals in 10 characters,
                // so 0.5 is written as 0.000500.
                lwrite.WriteLine(string.Format(invariantCulture, "{0,10:F6}", _MSW.TimeStep / 1000));

                for (int i = 0; i < _MSW.Count; i++)
                {
                    // Each seed line holds the distance divided by Lscale, the offset divided by
                    // 1000, and the data file name.
                    lwrite.WriteLine(string.Format(invariantCulture, "{0,15:F3}{1,15:F5} {2}",
                        _MSW.Seeds[i].Distance / Lscale, _MSW.Seeds[i].OffsetTime / 1000, _MSW.Seeds[i].SeedFileName));
                    // The result is not checked here; the StreamWriter below creates or truncates
                    // the file.
                    DeleteFileReadOnly(_WorkingDir + _MSW.Seeds[i].SeedFileName);
                    using (TextWriter smallWrite = new StreamWriter(_WorkingDir + _MSW.Seeds[i].SeedFileName))
                    {
                        for (int j = 0; j < _MSW.Seeds[i].SeedData._Data.Count; j++)
                        {
                            // Each sample row holds time, radial, transverse, vertical and vector
                            // sum, each in 12 characters with six decimals. The time is written
                            // unscaled.
                            smallWrite.WriteLine(string.Format(invariantCulture, "{0,12:F6}{1,12:F6}{2,12:F6}{3,12:F6}{4,12:F6}", _MSW.Seeds[i].SeedData._Data[j]._Time,
                                _MSW.Seeds[i].SeedData._Data[j]._Radial, _MSW.Seeds[i].SeedData._Data[j]._Transverse, _MSW.Seeds[i].SeedData._Data[j]._Vertical, _MSW.Seeds[i].SeedData._Data[j]._VectorSum));
                        }
                        smallWrite.Close();
                    }
                }
                lwrite.Close();
            }
        }

        /// <summary>
        /// Removes any old link list file, then writes the timing link list produced by _Blast to
        /// it. The bool argument is true when the second charge-source option is selected.
        /// </summary>
        private void WriteLinkList()
        {
            using (new Hourglass())
            {
                if (!DeleteFileReadOnly(_WorkingDir + MSW_LINKLIST_FILE))
                {
                    throw new Exception(strResources.stUnableToDelete);
                }

                MemoryStream msLinkList;
                int outhole, outrow;
                _Blast.WriteMSWTimingLinkedList(out msLinkList, out outhole, out outrow, Lscale, Wscale, C5Data.eVibUnits_PPV, rgpChargeSource.SelectedIndex == 1, true);
                msLinkList.Position = 0;

                using (FileStream fileStream = new FileStream(_WorkingDir + MSW_LINKLIST_FILE, FileMode.Create))
                {
                    // MemoryStream.WriteTo writes the stream's whole buffer to the file.
                    msLinkList.WriteTo(fileStream);
                    fileStream.Close();
                }
            }
        }
        #endregion

        #endregion
    }
}
