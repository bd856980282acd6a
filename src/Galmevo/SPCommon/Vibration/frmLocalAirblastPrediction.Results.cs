/*
 * Loads the airblast simulation output text files from the working directory into the form's
 * charts, and handles monitor point selection, the calculate button and the chart menu commands.
 * btnCalculate_Click saves the screen, writes the input files, runs either the in-process
 * calculator or an external executable, and then calls ReadResults. ReadMonteDataFromFile fills
 * the shared _MonteResultArray, _MonteCumulArray and _MonteMinValue/_MonteMaxValue fields.
 * SetMinBinResolution, MakeMonteDatHistogram and ReadMonteDat read those fields, so the file has
 * to be read before any of them run. Pressures are held in pascals and converted to decibels
 * through PaToDB only when the pressure display radio group is on its first item.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using Galmevo.CommonDesign;
using QuateLio;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraCharts;
using C5;
using Newtonsoft.Json;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalAirblastPrediction : XtraForm, IFormTranslationCheck
    {
        #region "Form Events"

        /// <summary>
        /// Reads the waveform text file into three chart series: series 0 is the pressure, 1 the
        /// average envelope and 2 the maximum envelope, all plotted against the first column as the
        /// x value. All rows are collected first, and only then are the charts rebuilt inside one
        /// begin/end update block.
        /// </summary>
        private void ReadWaveResultFile()
        {
            // read the wave data
            if (!File.Exists(_WorkingDir + "WAVE.TXT"))
            {
                // no output file?!
                XtraMessageBox.Show(Properties.StrResources.stVibPredictionProblemOpening + " WAVE.TXT");
                // The series are emptied before CalculationError runs so that a waveform from an
                // earlier run is not left on screen beside the error.
                chartBlastWaveform.Series[0].Points.Clear();
                chartBlastWaveform.Series[1].Points.Clear();
                chartBlastWaveform.Series[2].Points.Clear();
                CalculationError();
                return;
            }

            // Rows are buffered here so the chart is not touched while the file is still open.
            ArrayList aryAirWave = new ArrayList();
            using (TextReader tr = new StreamReader(_WorkingDir + "WAVE.TXT"))
            {
                // Columns may be separated by any mix of spaces and tabs, because
                // RemoveEmptyEntries collapses runs of either one.
                char[] delimiterChars = { ' ', '\t' };
                string sLine = null;
                while ((sLine = tr.ReadLine()) != null)
                {
                    double time;
                    double pressure;
                    double avgEnvelope;
                    double maxEnvelope;
                    string[] fields = sLine.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    // A line is kept only if it has at least four fields and the first four all
                    // parse as invariant-culture doubles. Header lines, blank lines and short
                    // lines are dropped without a message, and fields after the fourth are
                    // ignored.
                    if (fields.Length >= 4 &&
                        double.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out time) &&
                        double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pressure) &&
                        double.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out avgEnvelope) &&
                        double.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out maxEnvelope))
                    {
                        aryAirWave.Add(new AirWaveformRecord(time, pressure, avgEnvelope, maxEnvelope));
                    }
                }
                tr.Close();
            }
            chartBlastWaveform.BeginInit();
            chartBlastWaveform.Series[0].Points.BeginUpdate();
            chartBlastWaveform.Series[1].Points.BeginUpdate();
            chartBlastWaveform.Series[2].Points.BeginUpdate();
            chartBlastWaveform.Series[0].Points.Clear();
            chartBlastWaveform.Series[1].Points.Clear();
            chartBlastWaveform.Series[2].Points.Clear();
            foreach (AirWaveformRecord aw in aryAirWave)
            {
                chartBlastWaveform.Series[0].Points.Add(new SeriesPoint(aw._time, new double[] { aw._pressure }));
                chartBlastWaveform.Series[1].Points.Add(new SeriesPoint(aw._time, new double[] { aw._avgEnvelope }));
                chartBlastWaveform.Series[2].Points.Add(new SeriesPoint(aw._time, new double[] { aw._maxEnvelope }));
            }
            chartBlastWaveform.Series[0].Points.EndUpdate();
            chartBlastWaveform.Series[1].Points.EndUpdate();
            chartBlastWaveform.Series[2].Points.EndUpdate();
            chartBlastWaveform.EndInit();

            // The visibility of each series follows its checkbox, so a reload does not override
            // what the user has chosen to show.
            chartBlastWaveform.Series[0].Visible = checkBlastWaveformFirstSimulation.Checked;
            chartBlastWaveform.Series[1].Visible = checkBlastWaveformAvgEnvelope.Checked;
            chartBlastWaveform.Series[2].Visible = checkBlastWaveformMaxEnvelope.Checked;
        }

        /// <summary>
        /// Enables the bin resolution radio items whose index is below fromIndex and disables the
        /// rest, then sets the smallest value the custom resolution spinner accepts. The loop stops
        /// before the last radio item, so that item's Enabled state is never changed here. For
        /// example, fromIndex 3 leaves items 0 to 2 enabled.
        /// </summary>
        private void DisableAllBinResolution(int fromIndex, double minCustom)
        {
            for (int i = 0; i < rgBinResolution.Properties.Items.Count - 1; i++)
            {
                RadioGroupItem rgi = rgBinResolution.Properties.Items[i];
                rgi.Enabled = i < fromIndex;
            }
            spinCustomBinResolution.Properties.MinValue = Convert.ToDecimal(minCustom);
        }

        /// <summary>
        /// Works out how wide the histogram range will be in display units and restricts the
        /// resolution choices to those that give about 50 or more bins. It uses the same padding
        /// rule as MakeMonteDatHistogram: 20% of the span, rounded, with at least 5 units added at
        /// each end.
        /// </summary>
        private void SetMinBinResolution()
        {
            // Find min and max monte values and disable inappropriate bin resolution settings
            if (_MonteResultArray.Count == 0)
            {
                // no results
                DisableAllBinResolution(1, 100);
                return;
            }

            // The min/max fields are stored in pascals, so they are converted only when dB display
            // is chosen. PaToDB is monotonic for positive values, so the order of min and max is
            // kept.
            bool showDbs = radioGroupPressureDisplay.SelectedIndex == 0;

            double minDisplay = showDbs ? PaToDB(_MonteMinValue) : _MonteMinValue;
            double maxDisplay = showDbs ? PaToDB(_MonteMaxValue) : _MonteMaxValue;

            // calculate how the number of bins
            double binDelta = Math.Round((maxDisplay - minDisplay) * 0.2);
            // Example in Pa mode with min 100 and max 120: the span of 20 gives round(4) = 4,
            // which is raised to 5, so the padded range is 95 to 125 and bins is 30.
            binDelta = Math.Max(binDelta, 5);
            minDisplay = Math.Round(minDisplay) - binDelta;
            maxDisplay = Math.Round(maxDisplay) + binDelta;
            double bins = Math.Truncate(maxDisplay - minDisplay);
            // With no results the lists are empty, and with a degenerate range the bin count is
            // not positive. Both cases fall back to enabling only the first item.
            if (bins <= 0)
            {
                // invalid range?
                DisableAllBinResolution(1, 100);
                return;
            }
            // bpr is the number of bins needed per display unit to reach 50 bins. Continuing the
            // example, 50/30 ≈ 1.67, which lands in the bpr < 10 branch: items 0 to 2 stay
            // enabled, the custom minimum becomes 1, and item 2 (one bin per unit) is selected.
            double bpr = 50 / bins; // we want a minimum of 50 bins, because we will enlarge all the bins by 2x for the histogram.
            if (bpr < 0.1)
            {
                DisableAllBinResolution(1, 100);
                rgBinResolution.SelectedIndex = 0;
            }
            else if (bpr < 1)
            {
                DisableAllBinResolution(2, 10);
                rgBinResolution.SelectedIndex = 1;
            }
            else if (bpr < 10)
            {
                DisableAllBinResolution(3, 1);
                rgBinResolution.SelectedIndex = 2;
            }
            else if (bpr < 100)
            {
                DisableAllBinResolution(4, 0.1);
                rgBinResolution.SelectedIndex = 3;
            }
            else if (bpr < 1000)
            {
                DisableAllBinResolution(5, 0.001);
                rgBinResolution.SelectedIndex = 3;
            }
            else if (bpr < 1)
            {
                DisableAllBinResolution(6, 0.0001);
                rgBinResolution.SelectedIndex = 3;
            }
        }

        /// <summary>
        /// Builds the histogram and the exceedance curve for chartResults from _MonteResultArray.
        /// Each value is scaled by the bins-per-unit factor and rounded, so every integer step is
        /// one bin. The matching values are tallied, an accumulated area is built up across the
        /// rows, and that area is turned into the percentage of simulations at or above each bin.
        /// </summary>
        private void MakeMonteDatHistogram()
        {
            //Read in the mean_dB_or_Pa file and bin the results into discrete values for the histogram
            labelReadingDataStatus.Text = Properties.StrResources.stVibrationUpdatingGraphs;
            // Lets the status label repaint before the binning work blocks the UI thread.
            Application.DoEvents();

            //Histogram Algorithmns
            if (Convert.ToInt16(spinNumSimulations.Value) < 4 || _MonteCumulArray.Count == 0)
            {
                // nonsense - don't show anything
                chartResults.Series[0].Points.Clear();
                // Fewer than 4 simulations, or no cumulative data, clears all three result series
                // and leaves them empty.
                chartResults.Series[1].Points.Clear();
                chartResults.Series[2].Points.Clear();
                return;
            }

            // bpr means bins per display unit. Index 3, for example, gives 10, so 101.23 dB
            // becomes 1012.3, is rounded into bin 1012, and is later shown at x = 101.2. The
            // custom option uses the reciprocal of the spinner, so a spinner value of 0.5 gives 2
            // bins per unit.
            double bpr = 0;
            switch (rgBinResolution.SelectedIndex)
            {
                case 0: bpr = 0.01; break;
                case 1: bpr = 0.1; break;
                case 2: bpr = 1; break;
                case 3: bpr = 10; break;
                case 4: bpr = 100; break;
                case 5: bpr = 1000; break;
                case 6: bpr = 1 / Convert.ToDouble(spinCustomBinResolution.Value); break;
                default: bpr = 1; break;
            }

            // 0 - the value
            // 1 - tally
            // 2 - number of simulations containing the same or larger values

            double min_Mean_dB_or_pa = double.MaxValue;
            double max_Mean_dB_or_pa = double.MinValue;

            List<double> binaryList = new List<double>();

            // Displaying correct Monte Mean dB or Pa reading
            bool showDbs = radioGroupPressureDisplay.SelectedIndex == 0;

            // find range and rough up the values
            for (int i = 0; i < _MonteResultArray.Count; ++i)
            {
                // The min/max are taken from the unrounded scaled values, while binaryList holds
                // the rounded bin numbers. Math.Round with no mode rounds halves to the even
                // neighbour, so 2.5 goes to 2 and 3.5 goes to 4.
                double dValue = showDbs ? PaToDB(_MonteResultArray[i]) * bpr : _MonteResultArray[i] * bpr;
                binaryList.Add(Math.Round(dValue));
                min_Mean_dB_or_pa = Math.Min(min_Mean_dB_or_pa, dValue);
                max_Mean_dB_or_pa = Math.Max(max_Mean_dB_or_pa, dValue);
            }

            // The padding is at least 5 bins at each end. Because min and max are rounded integers
            // after this step, the row count equals max - min, and every rounded value lies inside
            // the rows.
            double binDelta = Math.Round((max_Mean_dB_or_pa - min_Mean_dB_or_pa) * 0.2);
            if (binDelta < 5)
            {
                binDelta = 5;
            }
            min_Mean_dB_or_pa = Math.Round(min_Mean_dB_or_pa) - binDelta; // We extend each bar by 1 at each end to provide a gap to differentiate between values.
            max_Mean_dB_or_pa = Math.Round(max_Mean_dB_or_pa) + binDelta;

            // Array of range: range = max - min
            // array 0: binned value = min...max
            // array 1: tally

            if (Math.Truncate(max_Mean_dB_or_pa - min_Mean_dB_or_pa) <= 0)
            {
                //Problem
                return;
            }

            // Row i stands for bin min + i. Column 0 is the bin's x value, column 1 the tally and
            // column 2 the accumulated value that later becomes a percentage.
            int num_rows = Convert.ToInt32(Math.Truncate(max_Mean_dB_or_pa - min_Mean_dB_or_pa));
            double[,] aryMonte = new double[num_rows, 3];
            for (int i = 0; i < num_rows; ++i)
            {
                aryMonte[i, 0] = min_Mean_dB_or_pa + i;
            }

            // add the monte values.
            for (int i = 0; i < (binaryList).Count; ++i)
                for (int x = 0; x < num_rows; ++x)
                    if (Math.Abs(binaryList[i] - aryMonte[x, 0]) < 0.0001)
                        aryMonte[x, 1] = aryMonte[x, 1] + 1.0;

            // and move them back to their rightful place: we don't need them anymore.
            for (int i = 0; i < num_rows; ++i) aryMonte[i, 0] = aryMonte[i, 0] / bpr;

            // stratergy is to max the line and extend it.
            double a = 3.5125e-5 / 3.6e-4; //0.097569444;
            // a, b, c and d are fixed weights applied to neighbouring tallies in the running
            // integration below. Their ratios are given as the trailing decimal values.
            double b = -4.0375e-5 / 3.6e-4; //-0.112152778;
            double c = 4e-5 / 3.6e-4; //0.111111111;
            double d = -3.55e-5 / 3.6e-4; //-0.098611111;
            // With fewer than 3 rows column 2 stays at 0, so after normalising every row shows 100
            // percent.
            if (num_rows >= 3) //minimum
            {
                // This loop runs only once, for i = 0, and seeds row 1 from rows 0 to 2 without
                // adding a previous total. Row 0 of column 2 stays at 0.
                for (int i = 0; i < 1; ++i)
                {
                    // So we need essentially one lead in for the first two values, and one lead out for the last two.
                    double interval = 1 / (2 * bpr); // adjust for bin width
                    double p1 = aryMonte[i, 1] * (1.0 + a);
                    double p2 = aryMonte[i + 1, 1] * (1.0 + b);
                    double p3 = aryMonte[i + 2, 1] * d;
                    aryMonte[i + 1, 2] = interval * (p1 + p2 + p3);
                }
                // The middle rows add each step to the previous total. Each step weights rows i-1
                // to i+2, and interval is half a bin width in display units.
                for (int i = 1; i < num_rows - 2; ++i)
                {
                    double interval = 1 / (2 * bpr); // adjust for bin width
                    double p1 = (aryMonte[i, 1] * (1.0 + a) + aryMonte[i + 1, 1] * (1.0 + b));
                    double p2 = (aryMonte[i + 2, 1] * d + aryMonte[i - 1, 1] * c);
                    aryMonte[i + 1, 2] = aryMonte[i, 2] + interval * (p1 + p2);
                }
                // The final step, which fills the last row, is a plain trapezoid between the last
                // two tallies, because no row exists beyond them.
                for (int i = num_rows - 2; i < num_rows - 1; ++i)
                {
                    double interval = 1 / (2 * bpr); // adjust for bin width
                    double p1 = (aryMonte[i, 1] + aryMonte[i + 1, 1]);
                    aryMonte[i + 1, 2] = aryMonte[i, 2] + interval * p1;
                }
            }

            // normalise the undistorted integration points to probability.
            for (int i = 0; i < num_rows; ++i)
            {
                // The accumulated area times bpr, divided by the number of simulations, estimates
                // the fraction at or below the bin. One minus that fraction, times 100, is the
                // percentage at the same or a larger value. For example, an area of 25 with bpr 1
                // and 100 simulations gives 75.
                aryMonte[i, 2] = (1 - aryMonte[i, 2] * bpr / binaryList.Count) * 100;
            }

            // redraw the chart
            chartResults.BeginInit();
            // Series 0 and 1 get the same tally points and are shown as histogram or line by
            // SetChartResults. Series 2 carries the exceedance percentages.
            chartResults.Series[0].Points.BeginUpdate();
            chartResults.Series[1].Points.BeginUpdate();
            chartResults.Series[2].Points.BeginUpdate();
            chartResults.Series[0].Points.Clear();
            chartResults.Series[1].Points.Clear();
            chartResults.Series[2].Points.Clear();
            for (int i = 0; i < num_rows; ++i)
            {
                chartResults.Series[0].Points.Add(new SeriesPoint(aryMonte[i, 0], new double[] { aryMonte[i, 1] }));
                chartResults.Series[1].Points.Add(new SeriesPoint(aryMonte[i, 0], new double[] { aryMonte[i, 1] }));
                chartResults.Series[2].Points.Add(new SeriesPoint(aryMonte[i, 0], new double[] { aryMonte[i, 2] }));
            }
            chartResults.Series[0].Points.EndUpdate();
            chartResults.Series[1].Points.EndUpdate();
            chartResults.Series[2].Points.EndUpdate();
            chartResults.EndInit();
        }

        /// <summary>
        /// Reads the simulation results file into the shared result and cumulative lists and tracks
        /// the result min and max in pascals. It then updates the bin resolution choices and plots
        /// the cumulative values against the simulation number.
        /// </summary>
        private void ReadMonteDataFromFile()
        {
            AppUtils.LogDebug("ReadMonteDataFromFile");
            labelReadingDataStatus.Text = string.Format(Properties.StrResources.stVibrationReadingFile, "MONTE.TXT");
            Application.DoEvents();

            // read the MonteCarlo data
            if (!File.Exists(_WorkingDir + "MONTE.TXT"))
            {
                // no output file?
                XtraMessageBox.Show(Properties.StrResources.stVibPredictionProblemOpening + " MONTE.TXT");
                // Both lists are set to null rather than emptied when the file is missing, so any
                // later code that reads them has to handle a null list.
                _MonteCumulArray = null;
                _MonteResultArray = null;
                return;
            }
            _MonteCumulArray = new List<double>();
            _MonteResultArray = new List<double>();
            // The min/max start at the opposite extremes so the first parsed value replaces both.
            _MonteMinValue = double.MaxValue;
            _MonteMaxValue = double.MinValue;
            using (TextReader tr = new StreamReader(_WorkingDir + "MONTE.TXT"))
            {
                string sLine = null;
                char[] delimiterChars = { ' ', '\t' };
                while ((sLine = tr.ReadLine()) != null)
                {
                    string[] fields = sLine.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    double rv;
                    double cm;
                    // Only the second and third columns are used: the second is the simulation
                    // result and the third the cumulative value. The first column is never parsed,
                    // and lines with fewer than three fields or bad numbers are skipped.
                    if (fields.Length >= 3 && double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out rv) && double.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out cm))
                    {
                        // add to results list
                        _MonteResultArray.Add(rv);
                        _MonteCumulArray.Add(cm);
                        _MonteMinValue = Math.Min(_MonteMinValue, rv);
                        _MonteMaxValue = Math.Max(_MonteMaxValue, rv);
                    }
                }
                tr.Close();
            }

            // This has to run after the min/max have been gathered, because it sizes the bin
            // choices from them.
            SetMinBinResolution();

            chartCumulativeMean.BeginInit();
            chartCumulativeMean.Series[0].Points.BeginUpdate();
            chartCumulativeMean.Series[0].Points.Clear();
            double mindp2 = double.MaxValue;
            double maxdp2 = double.MinValue;
            for (int i = 0; i < _MonteCumulArray.Count; ++i)
            {
                double v = _MonteCumulArray[i];
                mindp2 = Math.Min(mindp2, v);
                maxdp2 = Math.Max(maxdp2, v);
                // The x value is i + 1, so the first simulation is plotted at 1, not 0.
                chartCumulativeMean.Series[0].Points.Add(new SeriesPoint(i + 1, new double[] { v }));
            }
            chartCumulativeMean.Series[0].Points.EndUpdate();
            chartCumulativeMean.EndInit();
        }

        /// <summary>
        /// Loads the mean spectrum file into chartSpectrum as frequency against value, using the
        /// first two columns of each parseable line. It returns false, after clearing the series
        /// and showing a message, when the file is missing, and true otherwise.
        /// </summary>
        private bool ReadPSDOut()
        {
            labelReadingDataStatus.Text = string.Format(Properties.StrResources.stVibrationReadingFile, "MeanPSD.TXT");
            Application.DoEvents();

            if (!File.Exists(_WorkingDir + "MeanPSD.TXT"))
            {
                chartSpectrum.Series[0].Points.Clear();
                XtraMessageBox.Show(Properties.StrResources.stVibPredictionProblemOpening + " MeanPSD.TXT");
                return false;
            }
            chartSpectrum.BeginInit();
            chartSpectrum.Series[0].Points.BeginUpdate();
            // Points are added straight to the series while the file is read, inside the update
            // block opened above.
            chartSpectrum.Series[0].Points.Clear();
            using (TextReader tr = new StreamReader(_WorkingDir + "MeanPSD.TXT"))
            {
                // read the freq and spec data
                string sLine = null;
                char[] delimiterChars = { ' ', '\t' };
                while ((sLine = tr.ReadLine()) != null)
                {
                    double freq;
                    double spec;
                    string[] fields = sLine.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length >= 2 && double.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out freq) && double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out spec))
                    {
                        chartSpectrum.Series[0].Points.Add(new SeriesPoint(freq, new double[] { spec }));
                    }
                }
                tr.Close();
            }
            chartSpectrum.Series[0].Points.EndUpdate();
            chartSpectrum.EndInit();
            return true;
        }

        /// <summary>
        /// Converts a pressure in pascals to a sound pressure level using the 20 micropascal
        /// reference: 20 Pa gives 20 × log10(1,000,000) = 120 dB. Zero or negative input returns 0
        /// instead of calling the logarithm.
        /// </summary>
        private double PaToDB(double p)
        {
            if (p > 0)
            {
                return 20 * Math.Log10(p / 0.00002);
            }
            return 0;
        }

        /// <summary>
        /// Computes the mean and sample standard deviation of the simulation results, both in
        /// pascals and in decibels. The dB mean is the average of each value's dB, not the dB of
        /// the mean pressure. For example, 2 Pa and 20 Pa give a mean of 11 Pa, but dB values of
        /// 100 and 120 give a mean of 110 dB with a standard deviation of √200 ≈ 14.1 dB.
        /// </summary>
        private void ReadMonteDat()
        {
            double sumpa = 0;
            double sumdb = 0;
            foreach (double v in _MonteResultArray)
            {
                sumpa += v;
                sumdb += PaToDB(v);
            }
            // For an empty list both divisions are 0/0, which gives NaN for doubles rather than
            // throwing.
            _PredictedAvePa = sumpa / _MonteResultArray.Count;
            _PredictedAveDB = sumdb / _MonteResultArray.Count;
            if (_MonteResultArray.Count > 1)
            {
                sumpa = 0;
                sumdb = 0;
                foreach (double v in _MonteResultArray)
                {
                    sumpa += Math.Pow(_PredictedAvePa - v, 2);
                    sumdb += Math.Pow(_PredictedAveDB - PaToDB(v), 2);
                }
                // The divisor is n - 1 (the sample form); a single result takes the else branch
                // and reports a deviation of 0.
                _PredictedStdDevPa = Math.Sqrt(sumpa / (_MonteResultArray.Count - 1));
                _PredictedStdDevDB = Math.Sqrt(sumdb / (_MonteResultArray.Count - 1));
            }
            else
            {
                _PredictedStdDevPa = 0;
                _PredictedStdDevDB = 0;
            }
        }

        /// <summary>
        /// Writes the summary statistics into the chart titles. The waveform title always shows
        /// pascals. The results title is rewritten only in histogram view, with the units following
        /// the pressure display choice and the monitor point ID appended when one is selected. The
        /// results X axis title is updated in either view.
        /// </summary>
        private void SetChartTitles()
        {
            // The "f1" format uses the current culture, so the decimal separator follows the
            // user's locale.
            string sMeanStr = Properties.StrResources.stMean + string.Format(" {0} Pa ({1} {2} Pa)", _PredictedAvePa.ToString("f1"), Properties.StrResources.stStdDev, _PredictedStdDevPa.ToString("f1"));
            ChartTitle ct = new ChartTitle();
            ct.Text = Properties.StrResources.stVibPredictionFirstPredicted + Environment.NewLine + sMeanStr;
            chartBlastWaveform.Titles.Clear();
            chartBlastWaveform.Titles.Add(ct);

            if (radioGraphView.SelectedIndex == 0)
            {
                string sTitle;
                if (_SelectedMonitorPoint != null)
                {
                    sTitle = radioGroupPressureDisplay.SelectedIndex == 0 ? Properties.StrResources.stAirblastResultTitleDb : Properties.StrResources.stAirblastResultTitlePressure;
                    sTitle += " - " + _SelectedMonitorPoint.ID;
                }
                else
                {
                    sTitle = radioGroupPressureDisplay.SelectedIndex == 0 ? Properties.StrResources.stAirblastResultTitleDb1 : Properties.StrResources.stAirblastResultTitlePressure1;
                }
                string sMean = radioGroupPressureDisplay.SelectedIndex == 0 ?
                    Properties.StrResources.stVibPredictionMean + string.Format("{0} dB ({1} {2} dB)", _PredictedAveDB.ToString("f1"), Properties.StrResources.stStdDev, _PredictedStdDevDB.ToString("f1"))
                    : Properties.StrResources.stVibPredictionMean + string.Format("{0} Pa ({1} {2} Pa)", _PredictedAvePa.ToString("f1"), Properties.StrResources.stStdDev, _PredictedStdDevPa.ToString("f1"));
                ((ChartTitle)chartResults.Titles[0]).Text = sTitle + Environment.NewLine + sMean;
            }
            ((DevExpress.XtraCharts.XYDiagram)chartResults.Diagram).AxisX.Title.Text = (radioGroupPressureDisplay.SelectedIndex == 0) ? Properties.StrResources.stAirPredictiondB : Properties.StrResources.stAirPredictionPressure;
        }

        /// <summary>
        /// Switches chartResults between histogram view (index 0) and exceedance view (index 1) by
        /// toggling series visibility, the Y axis title and range, and whether the histogram type
        /// group is shown. Any other index changes nothing.
        /// </summary>
        private void SetChartResults()
        {
            switch (radioGraphView.SelectedIndex)
            {
                case 0:
                    chartResults.BeginInit();
                    // The histogram and line series show the same tallies; their checkboxes decide
                    // which forms are drawn, and the exceedance series is always hidden here.
                    chartResults.Series[0].Visible = checkResultsHistogram.Checked;
                    chartResults.Series[1].Visible = checkResultsLine.Checked;
                    chartResults.Series[2].Visible = false;
                    ((DevExpress.XtraCharts.XYDiagram)chartResults.Diagram).AxisY.Title.Text = Properties.StrResources.stVibPredictionResultsYAxis;
                    ((DevExpress.XtraCharts.XYDiagram)chartResults.Diagram).AxisY.Label.TextPattern = "f0";
                    ((DevExpress.XtraCharts.XYDiagram)chartResults.Diagram).AxisY.WholeRange.Auto = true;
                    groupHistogramType.Visible = true;
                    chartResults.EndInit();
                    break;
                case 1:
                    chartResults.BeginInit();
                    chartResults.Series[0].Visible = false;
                    chartResults.Series[1].Visible = false;
                    chartResults.Series[2].Visible = true;
                    // In exceedance view the title is set here rather than by SetChartTitles,
                    // which only writes the results title in histogram view.
                    string sTitle = _SelectedMonitorPoint != null ?
                            string.Format(Properties.StrResources.stVibPredictionResultTitle2, "dBI", _SelectedMonitorPoint.ID)
                            : string.Format(Properties.StrResources.stVibPredictionResultTitle3, "dBI");

                    ((ChartTitle)chartResults.Titles[0]).Text = sTitle;
                    ((DevExpress.XtraCharts.XYDiagram)chartResults.Diagram).AxisY.Title.Text = Properties.StrResources.stVibPredictionResultsYAxis2;
                    ((DevExpress.XtraCharts.XYDiagram)chartResults.Diagram).AxisY.VisualRange.MaxValue = 105;
                    ((DevExpress.XtraCharts.XYDiagram)chartResults.Diagram).AxisY.VisualRange.MinValue = -5;
                    groupHistogramType.Visible = false;
                    chartResults.EndInit();
                    break;
            }
        }

        #endregion

        #region "General"

        /// <summary>
        /// Adds one entry per monitor point of the blast, labelled with its ID and carrying the
        /// point object as payload. Entries are appended to whatever the list already holds.
        /// </summary>
        private void FillMonitorCombo()
        {
            foreach (SPMonitorPointClass mp in _Blast.MonitorPoints)
            {
                comboMonitorPoint.Properties.Items.Add(new ListItemHelper<SPMonitorPointClass>(mp.ID, mp));
            }
        }

        /// <summary>
        /// Loads and displays the seed waveform for the selected monitor point. The file is read
        /// only when the point's seed data is empty and a file name is stored, so data already in
        /// memory is reused.
        /// </summary>
        private void SetNewSeedFile()
        {
            // Read the seed data into memory, if it has been calculated.
            // Unless we create a new blast at the moment, the seedfilename doesn't change between blast shots, so don't pull the seed data in every time, unless we have changed mp
            chartSeedWaveform.Series[0].Points.Clear();
            if (_SelectedMonitorPoint == null)
            {
                return;
            }

            // A file with the same name in the executable's folder is preferred, and the stored
            // full path is tried only when no such file exists there.
            string sCurDir = CalnozaUtils.IncludeTrailingPathDelimiter(Path.GetDirectoryName(Application.ExecutablePath));
            if (_SelectedMonitorPoint.ABSeedData._Data.Count == 0 && _SelectedMonitorPoint.ABSeedFileName.Length > 0)
            {
                if (File.Exists(sCurDir + Path.GetFileName(_SelectedMonitorPoint.ABSeedFileName)))
                {
                    ReadSeedDataFile(sCurDir + Path.GetFileName(_SelectedMonitorPoint.ABSeedFileName), _SelectedMonitorPoint.ABSeedData, 1.0);
                }
                else
                {
                    ReadSeedDataFile(_SelectedMonitorPoint.ABSeedFileName, _SelectedMonitorPoint.ABSeedData, 1.0);
                }
            }
            // Calculation is only possible once seed data has been loaded for the point.
            btnCalculate.Enabled = _SelectedMonitorPoint.ABSeedData._Data.Count > 0;

            // Check if user set the Data Step
            if (_WaveformTimeStep == 0)
            {
                // A zero time step is treated as unset, so the step-calculation handler is invoked
                // directly to derive one before the waveform is shown.
                btnCalculateStep_Click(this, new EventArgs());
            }

            // Show seed waveform
            ReadSeedData(_SelectedMonitorPoint.ABSeedData);
        }

        /// <summary>
        /// Clears the target array and then fills it from the seed text file. An empty file name
        /// leaves the array empty without a message, while a missing file or a read that returns
        /// false shows a message box.
        /// </summary>
        private void ReadSeedDataFile(string filename, AirBlastArray dataArray, double scale)
        {
            dataArray._Data.Clear();
            if (filename.Length == 0) return;
            if (!File.Exists(filename))
            {
                XtraMessageBox.Show(Properties.StrResources.stVibPredictionSeedFileNotFound);
                return;
            }
            
            bool ret = AirblastDataFiles.ReadTextFile(filename, dataArray);
            
            if (!ret)
            {
                // bad file name?
                XtraMessageBox.Show(Properties.StrResources.stVibPredictionProblemOpening + " " + filename);
            }
        }
        #endregion

        /// <summary>
        /// Switches the active monitor point. SaveScreenData runs before _SelectedMonitorPoint is
        /// replaced, while the previous point is still selected. Any change of point marks the
        /// earlier calculation as not done and resets the result label.
        /// </summary>
        private void comboMonitorPoint_EditValueChanged(object sender, EventArgs e)
        {
            SaveScreenData();
            _SelectedMonitorPoint = null;
            if (comboMonitorPoint.SelectedIndex < 0)
            {
                return;
            }
            // The selection is cleared at the start, so a negative index leaves no point selected
            // and returns before the panel and enable states are updated.
            if (comboMonitorPoint.SelectedItem == null)
            {
                _SelectedMonitorPoint = null;
            }
            else
            {
                _SelectedMonitorPoint = (comboMonitorPoint.SelectedItem as ListItemHelper<SPMonitorPointClass>).Payload;
            }
            panelMonitorPointData.Visible = _SelectedMonitorPoint != null;
            CalculateChargeWeight();
            // UpdateScreenData is called both before and after SetNewSeedFile, which can load seed
            // data and compute a time step in between.
            UpdateScreenData();
            SetNewSeedFile();
            UpdateScreenData();
            labelPPVResult.Text = Properties.StrResources.stVibPredictionNotCalculated;
            _CalculationsOK = false;
            UpdateEnableState();
        }

        private void radioGraphView_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetChartResults();
        }

        /// <summary>
        /// Replaces the selected point's design spacing with the blast's average spacing, then
        /// shows it in the spinner converted through the units manager as a length.
        /// </summary>
        private void btnSpacingFromBlast_Click(object sender, EventArgs e)
        {
            if (_SelectedMonitorPoint != null)
            {
                _SelectedMonitorPoint.VibModelData.VIB_DesignSp = _Blast.VibrationCalculateAverageSpacing();
                spinDesignSpacing.Value = Convert.ToDecimal(UnitsMgr.Convert(_SelectedMonitorPoint.VibModelData.VIB_DesignSp, UnitType.Length));
            }
        }

        #region "Calculations"

        /// <summary>
        /// Runs a full airblast calculation: it saves the screen, prepares and writes the input
        /// files, runs the model and then reads the results. Any exception is shown to the user and
        /// routed to CalculationError, and the status label is hidden in every case, including the
        /// early return when SetupCalculation fails.
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            _Blast.CheckForIgnoredHoles(this, null);

            try
            {
                labelReadingDataStatus.Visible = true;

                SaveScreenData();

                if (!SetupCalculation())
                {
                    return;
                }

                WriteDataFiles();

                labelReadingDataStatus.Text = Properties.StrResources.stVibrationRunningModel;

                // The in-process calculator writes to the console, so Console output is redirected
                // to _ConsoleOut for the run and then restored to the saved writer. Close is
                // disabled while Execute runs.
                if (VibrationUtils.NEW_CALCULATOR)
                {
                    _StdOut = Console.Out;
                    if (_ConsoleOut != null)
                    {
                        Console.SetOut(_ConsoleOut);
                    }
                    btnClose.Enabled = false;
                    StartCalculating();
                    MonteCarloLib.AirblastCalculator calc = new MonteCarloLib.AirblastCalculator(_WorkingDir, true);
                    _CalculationsOK = calc.Execute();
                    btnClose.Enabled = true;
                    Console.SetOut(_StdOut);
                    if (_CalculationsOK)
                    {
                        StopCalculating();
                    }
                    else
                    {
                        CalculatingError();
                    }
                }
                else
                {
                    //all the input files should now be available:
                    // run the calculation
                    string output;
                    // In the external-program branch the run is marked successful without checking
                    // the captured output; ReadResults runs in both branches.
                    QuateLio.Utilities.RunExeProgram(_VibApplicationDir + "AIRMONTE.EXE", _WorkingDir, out output);
                    _CalculationsOK = true;
                }
                ReadResults();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
                CalculationError();
            }
            finally
            {
                labelReadingDataStatus.Visible = false;
            }
        }

        #endregion

        #region "Chart Menu"

        private void mnuPrintChargeWeight_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Zoom size mode fits the chart to the printed page in the preview.
            chartChargeWeight.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            chartChargeWeight.ShowPrintPreview();
        }

        private void mnuCopyClipboardChargeWeight_ItemClick(object sender, ItemClickEventArgs e)
        {
            // copy to clipboard
            Bitmap img = new Bitmap(chartChargeWeight.Width, chartChargeWeight.Height);
            // The chart is drawn into a bitmap of its own size, and that image is placed on the
            // clipboard.
            chartChargeWeight.DrawToBitmap(img, chartChargeWeight.ClientRectangle);
            Clipboard.SetImage(img);
        }

        /// <summary>
        /// Setting both whole and visual ranges back to automatic undoes any zoom or scroll on both
        /// axes.
        /// </summary>
        private void mnuZoomAllChargeWeight_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((SwiftPlotDiagram)chartChargeWeight.Diagram).AxisX.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartChargeWeight.Diagram).AxisY.WholeRange.Auto = true;
            ((SwiftPlotDiagram)chartChargeWeight.Diagram).AxisX.VisualRange.Auto = true;
            ((SwiftPlotDiagram)chartChargeWeight.Diagram).AxisY.VisualRange.Auto = true;
        }

        private void repositoryItemCheckEdit1_CheckedChanged(object sender, EventArgs e)
        {
            // Point labels on the charge weight series follow the menu checkbox.
            chartChargeWeight.Series[0].LabelsVisibility = ((CheckEdit)sender).Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }
        #endregion

        #region "Seed Waveform Menu"

        private void mnuPrintSeedWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same zoom print preview as for the charge weight chart, applied to the seed
            // waveform.
            chartSeedWaveform.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            chartSeedWaveform.ShowPrintPreview();
        }

        private void mnuCopySeedWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            // copy to clipboard
            Bitmap img = new Bitmap(chartSeedWaveform.Width, chartSeedWaveform.Height);
            // Copies the seed waveform chart to the clipboard as an image the size of the control.
            chartSeedWaveform.DrawToBitmap(img, chartSeedWaveform.ClientRectangle);
            Clipboard.SetImage(img);
        }

        /// <summary>
        /// Resets both axes of the seed waveform chart to automatic ranges, undoing any zoom.
        /// </summary>
        private void mnuZoomAllSeedWaveform_ItemClick(object sender, ItemClickEventArgs e)
        {
            ((DevExpress.XtraCharts.SwiftPlotDiagram)(chartSeedWaveform.Diagram)).AxisX.WholeRange.Auto = true;
            ((DevExpress.XtraCharts.SwiftPlotDiagram)(chartSeedWaveform.Diagram)).AxisY.WholeRange.Auto = true;
            ((DevExpress.XtraCharts.SwiftPlotDiagram)(chartSeedWaveform.Diagram)).AxisX.VisualRange.Auto = true;
            ((DevExpress.XtraCharts.SwiftPlotDiagram)(chartSeedWaveform.Diagram)).AxisY.VisualRange.Auto = true;
        }
        #endregion
    }
}
