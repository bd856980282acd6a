/*
 * Loads a monitor point's vibration model settings into the editors, and after a prediction run
 * reads the model's text outputs from _WorkingDir and draws them. ReadResults waits for MONTE.TXT
 * and then reads the files in a fixed order. The per-simulation results and cumulative means come
 * first; they set the bin-resolution options and the mean and standard deviation. Next come the
 * spectrum, the exceedance histogram and the blast waveform. PrepareCharts then fills the
 * cumulative-mean, spectrum and blast-waveform charts, the last through backgroundWorker1, whose
 * completion handler sets series visibility and clears _Refreshing. The readers and charts share
 * the result lists and the display scale and unit fields _PPScale, _UnitPPStr and _QuantityName.
 */
using DevExpress.XtraCharts;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalVibrationPrediction : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        /// <summary>
        /// Copies the selected monitor point's model settings into the input controls and rebuilds
        /// the result label; with no point selected nothing changes. Only the P-wave velocity and
        /// design spacing pass through UnitsMgr, so only those two are shown in display units; the
        /// other values appear exactly as stored.
        /// </summary>
        private void UpdateScreenData()
        {
            if (_SelectedMonitorPoint == null)
                return;

            spinNumSimulations.EditValue = _SelectedMonitorPoint.VibModelData.VIB_Simulations;
            spinChargeScalingA.EditValue = _SelectedMonitorPoint.VibModelData.VIB_ScaleA;
            spinChargeScalingB.EditValue = _SelectedMonitorPoint.VibModelData.VIB_ScaleB;
            spinPWaveVelocity.EditValue = QuateLio.UnitsMgr.Convert(_SelectedMonitorPoint.VibModelData.VIB_PWave, QuateLio.UnitType.PWaveVelocity);
            spinCoefVariation.EditValue = _SelectedMonitorPoint.VibModelData.VIB_COV;
            spinDamageParameter.EditValue = _SelectedMonitorPoint.VibModelData.VIB_DampAr;
            spinScreeningParameter.EditValue = _SelectedMonitorPoint.VibModelData.VIB_CS;
            spinScreeningAngle.EditValue = _SelectedMonitorPoint.VibModelData.VIB_ES;
            checkDelayScatter.Checked = _SelectedMonitorPoint.VibModelData.VIB_Scatter;
            checkBlastholeScreening.Checked = _SelectedMonitorPoint.VibModelData.VIB_Screening;
            checkRandomFluctuation.Checked = _SelectedMonitorPoint.VibModelData.VIB_Fluctuations;
            spinDesignSpacing.EditValue = QuateLio.UnitsMgr.Convert(_SelectedMonitorPoint.VibModelData.VIB_DesignSp, QuateLio.UnitType.Length);

            // ReadSeedData multiplies each sample index by this step to get the time axis of the
            // seed chart.
            _WaveformTimeStep = _SelectedMonitorPoint.VibModelData.VIB_SeedStep;
            labelWaveformTimeStep.Text = _SelectedMonitorPoint.VibModelData.VIB_SeedStep.ToString("f3");
            chartSeedWaveform.Series[0].Visible = checkRadial.Checked;
            chartSeedWaveform.Series[1].Visible = checkTransverse.Checked;
            chartSeedWaveform.Series[2].Visible = checkVertical.Checked;
            chartSeedWaveform.Series[3].Visible = checkVectorSum.Checked;
            // The fifth seed series is always hidden here, whatever the checkboxes say.
            chartSeedWaveform.Series[4].Visible = false;

            // A seed waveform with no samples shows the "no waveform" text instead of the file
            // name.
            if (_SelectedMonitorPoint.VibSeedData._Data.Count == 0)
                labelSeedWaveFormFileName.Text = Properties.StrResources.stVibPredictionNoWaveform;
            else
                labelSeedWaveFormFileName.Text = _SelectedMonitorPoint.VibSeedFileName;
            UpdateSeedWaveformAxis();
            
            // A result is shown only after a successful calculation with a nonzero mean; otherwise
            // the label reads "not calculated".
            if (_CalculationsOK && _PredictedAvePPV != 0d)
            {
                string m1, m2;
                double pv = QuateLio.UnitsMgr.Convert(_PredictedAvePPV, QuateLio.UnitType.PPV);
                double sd = QuateLio.UnitsMgr.Convert(_PredictedStdDev, QuateLio.UnitType.PPV);
                // The decimals follow the size of the converted mean, and the standard deviation
                // uses the same count so both match: 12.345 gives "12.3", 4.5678 gives "4.57" and
                // 0.4567 gives "0.457". A mean of exactly 10 falls in the two-decimal branch and
                // exactly 1 in the three-decimal branch.
                if (pv > 10d)
                {
                    m1 = pv.ToString("f1");
                    m2 = sd.ToString("f1");
                }
                else if (pv > 1d)
                {
                    m1 = pv.ToString("f2");
                    m2 = sd.ToString("f2");
                }
                else
                {
                    m1 = pv.ToString("f3");
                    m2 = sd.ToString("f3");
                }
                labelPPVResult.Text = m1 + " " + _UnitPPStr + " (" + Properties.StrResources.stStdDev + " " + m2 + " " + _UnitPPStr + ")";
            }
            else
                labelPPVResult.Text = Properties.StrResources.stVibPredictionNotCalculated;
        }

        /// <summary>
        /// Redraws the four seed series (radial, transverse, vertical, vector sum) from dataArray.
        /// It returns false for an empty array, in which case the series are left cleared, and true
        /// once points are added.
        /// </summary>
        private bool ReadSeedData(VibrationArray dataArray)
        {
            // Scrolling and zooming are turned off while the points are rebuilt and turned back on
            // in the finally block, so they return even after the early empty return or an
            // exception.
            SwiftPlotDiagram diagram = chartSeedWaveform.Diagram as SwiftPlotDiagram;
            diagram.EnableAxisXScrolling = false;
            diagram.EnableAxisXZooming = false;
            diagram.EnableAxisYScrolling = false;
            diagram.EnableAxisYZooming = false;
            chartSeedWaveform.Series[0].Points.BeginUpdate();
            chartSeedWaveform.Series[1].Points.BeginUpdate();
            chartSeedWaveform.Series[2].Points.BeginUpdate();
            chartSeedWaveform.Series[3].Points.BeginUpdate();
            try
            {
                chartSeedWaveform.Series[0].Points.Clear();
                chartSeedWaveform.Series[1].Points.Clear();
                chartSeedWaveform.Series[2].Points.Clear();
                chartSeedWaveform.Series[3].Points.Clear();
                if (dataArray._Data.Count == 0)
                    return false;
                for (int i = 0; i < dataArray._Data.Count; i++)
                {
                    // For example, with a step of 0.001 the sample at index 250 is plotted at time
                    // 0.25; amplitudes are multiplied by _PPScale into display units.
                    double dTime = i * _WaveformTimeStep;
                    chartSeedWaveform.Series[0].Points.Add(new SeriesPoint(dTime, dataArray._Data[i]._Radial * _PPScale));
                    chartSeedWaveform.Series[1].Points.Add(new SeriesPoint(dTime, dataArray._Data[i]._Transverse * _PPScale));
                    chartSeedWaveform.Series[2].Points.Add(new SeriesPoint(dTime, dataArray._Data[i]._Vertical * _PPScale));
                    chartSeedWaveform.Series[3].Points.Add(new SeriesPoint(dTime, dataArray._Data[i]._VectorSum * _PPScale));
                }
                return true;
            }
            finally
            {
                chartSeedWaveform.Series[0].Points.EndUpdate();
                chartSeedWaveform.Series[1].Points.EndUpdate();
                chartSeedWaveform.Series[2].Points.EndUpdate();
                chartSeedWaveform.Series[3].Points.EndUpdate();
                diagram.EnableAxisXScrolling = true;
                diagram.EnableAxisXZooming = true;
                diagram.EnableAxisYScrolling = true;
                diagram.EnableAxisYZooming = true;
            }
        }

        /// <summary>
        /// Sets the seed chart's Y-axis title. If any single component (radial, transverse or
        /// vertical) is shown, the generic particle velocity, displacement or acceleration label is
        /// used; if none of them is checked, the peak quantity name is used. Any quantity other
        /// than velocity or displacement is treated as acceleration.
        /// </summary>
        private void UpdateSeedWaveformAxis()
        {
            string sQuantity;
            if (_QuantityName == Properties.StrResources.stVppv)
            {
                if (checkRadial.Checked || checkTransverse.Checked || checkVertical.Checked)
                    sQuantity = Properties.StrResources.stParticleVelocity;
                else
                    sQuantity = Properties.StrResources.stVppv;
            }
            else if (_QuantityName == Properties.StrResources.stVppd)
            {
                if (checkRadial.Checked || checkTransverse.Checked || checkVertical.Checked)
                    sQuantity = Properties.StrResources.stParticleDisplacement;
                else
                    sQuantity = Properties.StrResources.stVppd;
            }
            else
            {
                if (checkRadial.Checked || checkTransverse.Checked || checkVertical.Checked)
                    sQuantity = Properties.StrResources.stParticleAcceleration;
                else
                    sQuantity = Properties.StrResources.stVppa;
            }
            // The title is set only when the chart has a diagram, and the unit string is appended
            // in brackets.
            if (chartSeedWaveform.Diagram != null)
                (((chartSeedWaveform.Diagram as SwiftPlotDiagram).AxisY).Title).Text = sQuantity + " (" + _UnitPPStr + ")";
        }

        /// <summary>
        /// Signature through which DoUpdateStatus re-posts itself to the window's thread.
        /// </summary>
        public delegate void UpdateStatus(string s);

        /// <summary>
        /// Shows a progress message in the status label and can be called from any thread. Off the
        /// UI thread the call is queued with BeginInvoke and returns at once, without waiting for
        /// the label to change.
        /// </summary>
        public void DoUpdateStatus(string s)
        {
            if (labelReadingDataStatus.InvokeRequired)
            {
                this.BeginInvoke(new UpdateStatus(DoUpdateStatus), new object[] { s });
            }
            else
            {
                labelReadingDataStatus.Text = s;
                // DoEvents lets the label repaint while the long synchronous reads below keep the
                // message loop busy.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Waits up to about ten seconds for MONTE.TXT, checking once a second and pumping messages
        /// so the window stays responsive. It then needs MONTE.TXT, WAVE.TXT and MeanPSD.TXT all
        /// present, or it throws with the localized "unable to find output" message. The file names
        /// are appended directly to _WorkingDir, so it must end with a path separator.
        /// </summary>
        private void ReadResults()
        {
            int loop = 10;
            while (loop > 0 && !System.IO.File.Exists(_WorkingDir + "MONTE.TXT"))
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
                loop -= 1;
            }
            if (!System.IO.File.Exists(_WorkingDir + "MONTE.TXT") || !System.IO.File.Exists(_WorkingDir + "WAVE.TXT") || !System.IO.File.Exists(_WorkingDir + "MeanPSD.TXT"))
            {
                throw new System.Exception(Properties.StrResources.stVibPredictionUnableToFindOutput);
            }
            // The order matters: ReadMonteDataFromFile fills the result lists and selects a bin
            // resolution. ReadMonteDat and MakeMonteDatHistogram then use those lists, and the
            // histogram uses that selection.
            ReadMonteDataFromFile();
            ReadMonteDat();
            ReadPSDOut();
            MakeMonteDatHistogram();
            ReadWaveResultFile();
            UpdateWaveformAxis();
        }

        /// <summary>
        /// Rebuilds _BlastWaveform from WAVE.TXT. Each line with at least six tokens that all parse
        /// as numbers becomes one record of time, radial, transverse, vertical, average envelope
        /// and maximum envelope. Lines that do not parse, such as headers, are skipped, and extra
        /// columns are ignored. Parsing uses the invariant culture, so the decimal point is '.'
        /// whatever the user's locale.
        /// </summary>
        private void ReadWaveResultFile()
        {
            char[] sep = [' ', '\t'];
            string line;
            double val1, val2, val3, val4, val5, val6;
            var ns = System.Globalization.NumberStyles.Float;
            var ci = System.Globalization.CultureInfo.InvariantCulture;

            DoUpdateStatus(string.Format(Properties.StrResources.stVibrationReadingFile, "WAVE.TXT"));
            // Without the file the user is told, CalculationError is called and all six
            // blast-waveform series are emptied.
            if (!System.IO.File.Exists(_WorkingDir + "WAVE.TXT"))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stVibPredictionProblemOpening + " WAVE.TXT");
                CalculationError();
                chartBlastWaveform.Series[0].Points.Clear();
                chartBlastWaveform.Series[1].Points.Clear();
                chartBlastWaveform.Series[2].Points.Clear();
                chartBlastWaveform.Series[3].Points.Clear();
                chartBlastWaveform.Series[4].Points.Clear();
                chartBlastWaveform.Series[5].Points.Clear();
                return;
            }
            _BlastWaveform = [];
            using (System.IO.TextReader tr = new System.IO.StreamReader(_WorkingDir + "WAVE.TXT"))
            {
                while ((line = tr.ReadLine()) != null)
                {
                    string[] sLine = line.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                    if (sLine.Length >= 6)
                    {
                        if (double.TryParse(sLine[0], ns, ci, out val1) && double.TryParse(sLine[1], ns, ci, out val2) &&
                           double.TryParse(sLine[2], ns, ci, out val3) && double.TryParse(sLine[3], ns, ci, out val4) &&
                           double.TryParse(sLine[4], ns, ci, out val5) && double.TryParse(sLine[5], ns, ci, out val6))
                        {
                            _BlastWaveform.Add(new WaveformRecord(val1, val2, val3, val4, val5, val6));
                        }
                    }
                }
                tr.Close();
            }
            // With zero or one record there is no span to spread, so times stay as read.
            if (_BlastWaveform.Count <= 1)
            {
                return;
            }
            // spread the times evenly over the recorded span
            val1 = (_BlastWaveform[_BlastWaveform.Count - 1]._time - _BlastWaveform[0]._time) / (_BlastWaveform.Count - 1);
            // Example: 5 records from time 0.0 to 1.0 give a step of 0.25, so the times become 0,
            // 0.25, 0.5, 0.75 and 1.0.
            val2 = _BlastWaveform[0]._time;
            for (int i = 0; i < _BlastWaveform.Count; i++)
            {
                WaveformRecord record = _BlastWaveform[i];
                record._time = i * val1 + val2;
            }
        }

        /// <summary>
        /// Enables the radio items whose index is below fromIndex and disables the rest, except the
        /// last item, which the loop stops short of and leaves unchanged. It also sets the lowest
        /// value the custom resolution spin accepts.
        /// </summary>
        private void DisableAllBinResolution(int fromIndex, double minCustom)
        {
            for (int i = 0; i < rgBinResolution.Properties.Items.Count - 1; i++)
            {
                DevExpress.XtraEditors.Controls.RadioGroupItem item = rgBinResolution.Properties.Items[i];
                item.Enabled = i < fromIndex;
            }
#pragma warning disable CA1305
            spinCustomBinResolution.Properties.MinValue = (decimal)System.Convert.ToDecimal(minCustom);
#pragma warning restore CA1305
        }

        /// <summary>
        /// Limits the bin resolutions to those that give no more than about 50 histogram bins over
        /// the padded result range. It also picks a default, working in display units (raw min and
        /// max times _PPScale). The ratio 50 / range is the largest bin multiplier that
        /// MakeMonteDatHistogram could use. With no data, or when all results are equal so the
        /// range is 0, only the first option is enabled with a custom minimum of 100, and the
        /// selection is not changed.
        /// </summary>
        private void SetMinBinResolution()
        {
            if (_MonteCumulArray.Count == 0)
            {
                DisableAllBinResolution(1, 100d);
                return;
            }

            // use data min and max, pad it out to get a bit of room at the ends
            double dMin = _MonteMinValue * _PPScale;
            double dMax = _MonteMaxValue * _PPScale;
            double dDelta = (dMax - dMin) * 0.2;
            dMin = dMin - dDelta;
            dMax = dMax + dDelta;
            if (dMax - dMin == 0d)
            {
                DisableAllBinResolution(1, 100d);
                return;
            }
            // Example: results from 2 to 12 are padded by 20% of 10 on each side to 0..14, so 50 /
            // 14 is about 3.57. That enables options 0 to 2 (multipliers 0.01, 0.1 and 1), selects
            // option 2, and sets the custom spin minimum to 1, which keeps a custom multiplier at
            // 1 or less.
            double dBinWidth = 50d / (dMax - dMin);
            if (dBinWidth < 0.1)
            {
                DisableAllBinResolution(1, 100d);
                rgBinResolution.SelectedIndex = 0;
                return;
            }
            if (dBinWidth < 1d)
            {
                DisableAllBinResolution(2, 10d);
                rgBinResolution.SelectedIndex = 1;
                return;
            }
            if (dBinWidth < 10d)
            {
                DisableAllBinResolution(3, 1d);
                rgBinResolution.SelectedIndex = 2;
                return;
            }
            if (dBinWidth < 100d)
            {
                DisableAllBinResolution(4, 0.1d);
                rgBinResolution.SelectedIndex = 3;
                return;
            }
            // From here up the selection stays at option 3 while more options are enabled; a ratio
            // of 10000 or more leaves the radio group and spin as they were.
            if (dBinWidth < 1000d)
            {
                DisableAllBinResolution(5, 0.001d);
                rgBinResolution.SelectedIndex = 3;
                return;
            }
            if (dBinWidth < 10000d)
            {
                DisableAllBinResolution(6, 0.0001d);
                rgBinResolution.SelectedIndex = 3;
                return;
            }
        }

        /// <summary>
        /// Builds the exceedance histogram on chartResults from _MonteResultArray. Each result is
        /// scaled and rounded to an integer bin, counts are taken per bin, and a running weighted
        /// integral of the counts becomes the percentage chance of reaching each value. Fewer than
        /// 4 simulations or no data clears the three series instead.
        /// </summary>
        private void MakeMonteDatHistogram()
        {
            DoUpdateStatus(Properties.StrResources.stVibrationUpdatingGraphs);

            if (System.Convert.ToInt16(spinNumSimulations.Value) < 4 || _MonteCumulArray.Count == 0)
            {
                chartResults.Series[0].Points.Clear();
                chartResults.Series[1].Points.Clear();
                chartResults.Series[2].Points.Clear();
                return;
            }

            double dBinWidth;
            int iResolutionIndex = rgBinResolution.SelectedIndex;
            // The chosen value is a multiplier, not a width: results times the multiplier are
            // rounded to whole bins, so one bin spans 1 / multiplier display units. For example,
            // option 3 (10) gives bins 0.1 units wide. In the custom case the spin value is the
            // width itself, so 0.5 gives a multiplier of 2.
            switch (iResolutionIndex)
            {
                case 0: // 0.01
                    dBinWidth = 0.01d;
                    break;
                case 1: // 0.1
                    dBinWidth = 0.1d;
                    break;
                case 2: // 1
                    dBinWidth = 1d;
                    break;
                case 3: // 10
                    dBinWidth = 10d;
                    break;
                case 4: // 100
                    dBinWidth = 100d;
                    break;
                case 5: // 1000
                    dBinWidth = 1000d;
                    break;
                case 6: // custom
                    dBinWidth = 1d / System.Convert.ToDouble(spinCustomBinResolution.Value);
                    break;
                default:
                    dBinWidth = 1d;
                    break;
            }
            double dMax = double.MinValue;
            double dMin = double.MaxValue;
            System.Collections.Generic.List<double> values = [];
            for (int i = 0; i < _MonteResultArray.Count; i++)
            {
                // Example: a result of 3.47 with scale 1 and multiplier 10 becomes 34.7 and rounds
                // to bin 35. Math.Round rounds midpoints to even, so 2.5 goes to 2.
                var scaledVal = System.Math.Round(_MonteResultArray[i] * dBinWidth * _PPScale);
                values.Add(scaledVal);
                dMin = System.Math.Min(dMin, scaledVal);
                dMax = System.Math.Max(dMax, scaledVal);
            }
            // Padding is 20% of the bin span but at least 5 bins each side. For example, bins
            // 30..40 give padding 5, a range of 25..45 and 20 bins, so there are always at least
            // 10 bins.
            double padding = System.Math.Round((dMax - dMin) * 0.2);
            if (padding < 5d)
            {
                padding = 5d;
            }
            dMin = System.Math.Round(dMin);
            dMax = System.Math.Round(dMax);
            dMin = dMin - padding;
            dMax = dMax + padding;
            if (System.Math.Truncate(dMax - dMin) <= 0d)
            {
                return;
            }
            int binCount = System.Convert.ToInt32(System.Math.Truncate(dMax - dMin));
            double[,] monteDatHist = new double[binCount, 3];
            for (int i = 0; i < binCount; i++)
            {
                monteDatHist[i, 0] = dMin + i;
            }
            // Bin labels and values are both whole numbers, so the small tolerance only absorbs
            // rounding noise; each value is compared against every bin.
            for (int i = 0; i < values.Count; i++)
            {
                for (int j = 0; j < binCount; j++)
                {
                    if (System.Math.Abs(values[i] - monteDatHist[j, 0]) < 0.0001)
                    {
                        monteDatHist[j, 1] = monteDatHist[j, 1] + 1;
                    }
                }
            }
            // For example, label 35 with multiplier 10 becomes 3.5 display units for the X axis.
            for (int i = 0; i < binCount; i++)
            {
                // Scale to mm or scaled
                monteDatHist[i, 0] = monteDatHist[i, 0] / dBinWidth;
            }
            // Fixed weights used in the running integration below; column 2 of bin 0 stays 0.
            double c0 = 0.09756944444444444;
            double c1 = -0.11215277777777778;
            double c2 = 0.1111111111111111;
            double c3 = -0.09861111111111111;
            if (binCount >= 3)
            {
                // a is 1 / (2 × multiplier), so after the later multiply by the multiplier each
                // step contributes about half of its neighbouring counts, as in a trapezoid sum.
                // Bin 1 starts from the first three counts.
                double a = 1.0d / (2.0d * dBinWidth);
                double q1 = monteDatHist[0, 1] * (1.0d + c0);
                double q2 = monteDatHist[1, 1] * (1.0d + c1);
                double q3 = monteDatHist[2, 1] * c3;
                monteDatHist[1, 2] = a * (q1 + q2 + q3);
                // Each later bin adds a weighted mix of four neighbouring counts (bins bin-1 to
                // bin+2) to the previous total, filling bins 2 to binCount-2.
                for (int bin = 1; bin < binCount - 2; bin++)
                {
                    q1 = monteDatHist[bin, 1] * (1.0d + c0);
                    q2 = monteDatHist[bin + 1, 1] * (1.0d + c1);
                    q3 = monteDatHist[bin - 1, 1] * c2;
                    double q4 = monteDatHist[bin + 2, 1] * c3;
                    monteDatHist[bin + 1, 2] = monteDatHist[bin, 2] + a * ((q1 + q2) + q3 + q4);
                }

                // The last bin adds a plain trapezoid of the final two counts.
                monteDatHist[binCount - 1, 2] = monteDatHist[binCount - 2, 2] + a * (monteDatHist[binCount - 2, 1] + monteDatHist[binCount - 1, 1]);
            }
            // % probability of being at or above that value. Divide by (dBinWidth*Count) to get percentage
            for (int i = 0; i < binCount; i++)
            {
                // Multiplying by the multiplier and dividing by the number of values turns the
                // running integral into a fraction of all results. One minus that, times 100, is
                // the percentage at or above the bin, so bin 0 is 100% and a total equal to all
                // results gives 0%.
                monteDatHist[i, 2] = (1.0d - (monteDatHist[i, 2] * dBinWidth / (double)values.Count)) * 100.0d;
            }
            // Init and update batches stop the chart from redrawing after every added point.
            chartResults.BeginInit();
            chartResults.Series[0].Points.BeginUpdate();
            chartResults.Series[1].Points.BeginUpdate();
            chartResults.Series[2].Points.BeginUpdate();
            chartResults.Series[0].Points.Clear();
            chartResults.Series[1].Points.Clear();
            chartResults.Series[2].Points.Clear();
            for (int i = 0; i < binCount; i++)
            {
                // Series 0 and 1 receive the same bin counts; series 2 carries the exceedance
                // percentage, capped at 100 on the chart.
                chartResults.Series[0].Points.Add(new SeriesPoint(monteDatHist[i, 0], monteDatHist[i, 1]));
                chartResults.Series[1].Points.Add(new SeriesPoint(monteDatHist[i, 0], monteDatHist[i, 1]));
                chartResults.Series[2].Points.Add(new SeriesPoint(monteDatHist[i, 0], System.Math.Min(monteDatHist[i, 2], 100d)));
            }
            chartResults.Series[0].Points.EndUpdate();
            chartResults.Series[1].Points.EndUpdate();
            chartResults.Series[2].Points.EndUpdate();
            chartResults.EndInit();
            (((chartResults.Diagram as DevExpress.XtraCharts.XYDiagram).AxisX).Title).Text = _QuantityName + " (" + _UnitPPStr + ")";
        }

        /// <summary>
        /// Sets the blast-waveform Y-axis title by the same rule as UpdateSeedWaveformAxis. Here
        /// any of radial, transverse, vertical or the two envelopes selects the generic particle
        /// label, and only the vector sum alone (or nothing) gives the peak quantity name.
        /// </summary>
        private void UpdateWaveformAxis()
        {
            DoUpdateStatus(Properties.StrResources.stVibrationUpdatingGraphs);

            string sQuantity;
            if (_QuantityName == Properties.StrResources.stVppv)
            {
                if (checkBlastWaveformRadial.Checked || checkBlastWaveformTransverse.Checked || checkBlastWaveformVertical.Checked || checkBlastWaveformAvgEnvelope.Checked || checkBlastWaveformMaxEnvelope.Checked)
                    sQuantity = Properties.StrResources.stParticleVelocity;
                else
                    sQuantity = Properties.StrResources.stVppv;
            }
            else if (_QuantityName == Properties.StrResources.stVppd)
            {
                if (checkBlastWaveformRadial.Checked || checkBlastWaveformTransverse.Checked || checkBlastWaveformVertical.Checked || checkBlastWaveformAvgEnvelope.Checked || checkBlastWaveformMaxEnvelope.Checked)
                    sQuantity = Properties.StrResources.stParticleDisplacement;
                else
                    sQuantity = Properties.StrResources.stVppd;
            }
            else
            {
                if (checkBlastWaveformRadial.Checked || checkBlastWaveformTransverse.Checked || checkBlastWaveformVertical.Checked || checkBlastWaveformAvgEnvelope.Checked || checkBlastWaveformMaxEnvelope.Checked)
                    sQuantity = Properties.StrResources.stParticleAcceleration;
                else
                    sQuantity = Properties.StrResources.stVppa;
            }
            if (chartBlastWaveform.Diagram != null)
                (((chartBlastWaveform.Diagram as SwiftPlotDiagram).AxisY).Title).Text = sQuantity + " (" + _UnitPPStr + ")";
        }

        /// <summary>
        /// The blast waveform is prepared last; its points are added later by the background
        /// worker, so this method returns before that chart is full.
        /// </summary>
        private void PrepareCharts()
        {
            DoUpdateStatus(Properties.StrResources.stPreparingCharts);
            PrepareCumulativeMeanChart();
            PrepareSpectrumChart();
            PrepareBlastWaveformChart();
        }

        /// <summary>
        /// Replaces the spectrum chart's points with frequency against amplitude from
        /// _SpectrumResults, as read from MeanPSD.TXT.
        /// </summary>
        private void PrepareSpectrumChart()
        {
            DoUpdateStatus(Properties.StrResources.stPreparingCharts + " Spectrum");
            chartSpectrum.BeginInit();
            chartSpectrum.Series[0].Points.BeginUpdate();
            chartSpectrum.Series[0].Points.Clear();
            foreach (SpectrumRecord record in _SpectrumResults)
            {
                chartSpectrum.Series[0].Points.Add(new SeriesPoint(record._frequency, record._amplitude));
            }
            chartSpectrum.Series[0].Points.EndUpdate();
            chartSpectrum.EndInit();
        }

        /// <summary>
        /// Empties the six blast-waveform series before the worker refills them. RunWorkerAsync
        /// throws if the worker is still busy, so this must not be called while a previous fill is
        /// running.
        /// </summary>
        private void PrepareBlastWaveformChart()
        {
            DoUpdateStatus(Properties.StrResources.stPreparingCharts + " Blast waveform");
            chartBlastWaveform.BeginInit();
            for (int i = 0; i < 6; i++)
                chartBlastWaveform.Series[i].Points.Clear();
            chartBlastWaveform.EndInit();
            // The worker fills the points on the window's thread. The completed handler sets series
            // visibility and clears _Refreshing.
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// The whole body runs through Invoke on the window's thread, because chart points must be
        /// added there; the worker thread only waits for it. The series order is vector sum,
        /// radial, transverse, vertical, average envelope and maximum envelope, matching the
        /// checkboxes in the completion handler.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.Invoke((System.Action)(() =>
            {
            chartBlastWaveform.BeginInit();
            for (int i = 0; i < 6; i++)
                chartBlastWaveform.Series[i].Points.BeginUpdate();

            foreach (WaveformRecord record in _BlastWaveform)
            {
                // The vector sum is the length of the three components; for example 3, 4 and 0
                // give 5.
                double r = System.Math.Sqrt(record._radial * record._radial + record._transverse * record._transverse + record._vertical * record._vertical);
                chartBlastWaveform.Series[0].Points.Add(new SeriesPoint(record._time, r * _PPScale));
                chartBlastWaveform.Series[1].Points.Add(new SeriesPoint(record._time, record._radial * _PPScale));
                chartBlastWaveform.Series[2].Points.Add(new SeriesPoint(record._time, record._transverse * _PPScale));
                chartBlastWaveform.Series[3].Points.Add(new SeriesPoint(record._time, record._vertical * _PPScale));
                chartBlastWaveform.Series[4].Points.Add(new SeriesPoint(record._time, record._avgEnvelope * _PPScale));
                chartBlastWaveform.Series[5].Points.Add(new SeriesPoint(record._time, record._maxEnvelope * _PPScale));
                // A pending cancellation, checked after each record, stops adding points.
                if (backgroundWorker1.CancellationPending)
                {
                    return;
                }
            }
            for (int i = 0; i < 6; i++)
                chartBlastWaveform.Series[i].Points.EndUpdate();
            chartBlastWaveform.EndInit();
            }));
        }

        /// <summary>
        /// Runs after the worker finishes; it does nothing if the chart has no series. Otherwise it
        /// hides the status label, shows each blast series only when its checkbox is ticked, clears
        /// _Refreshing and refreshes the enabled state of the controls.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (chartBlastWaveform.Series.Count == 0)
                return;
            labelReadingDataStatus.Visible = false;
            chartBlastWaveform.Series[0].Visible = checkBlastWaveformVectorSum.Checked;
            chartBlastWaveform.Series[1].Visible = checkBlastWaveformRadial.Checked;
            chartBlastWaveform.Series[2].Visible = checkBlastWaveformTransverse.Checked;
            chartBlastWaveform.Series[3].Visible = checkBlastWaveformVertical.Checked;
            chartBlastWaveform.Series[4].Visible = checkBlastWaveformAvgEnvelope.Checked;
            chartBlastWaveform.Series[5].Visible = checkBlastWaveformMaxEnvelope.Checked;
            _Refreshing = false;
            UpdateEnableState();
        }

        /// <summary>
        /// Plots the running mean after each simulation, with the simulation number (starting at 1)
        /// on X and the cumulative value times _PPScale on Y.
        /// </summary>
        private void PrepareCumulativeMeanChart()
        {
            DoUpdateStatus(Properties.StrResources.stPreparingCharts + " Cumulative mean");
            chartCumulativeMean.BeginInit();
            chartCumulativeMean.Series[0].Points.BeginUpdate();
            chartCumulativeMean.Series[0].Points.Clear();
            double dMin = double.MaxValue;
            double dMax = double.MinValue;

            for (int i = 0; i < _MonteCumulArray.Count; i++)
            {
                double dVal = _MonteCumulArray[i] * _PPScale;
                dMin = System.Math.Min(dMin, dVal);
                dMax = System.Math.Max(dMax, dVal);
                chartCumulativeMean.Series[0].Points.Add(new SeriesPoint(i + 1, dVal));
            }
            chartCumulativeMean.Series[0].Points.EndUpdate();
            chartCumulativeMean.EndInit();
            ((chartCumulativeMean.Diagram as SwiftPlotDiagram).AxisY.Title).Text = _QuantityName + " (" + _UnitPPStr + ")";
        }

        /// <summary>
        /// Reads MONTE.TXT into _MonteResultArray (second column) and _MonteCumulArray (third
        /// column); the first column is ignored. Lines with fewer than three tokens or unparseable
        /// values are skipped. If the file is missing, both lists are set to null after the user is
        /// told.
        /// </summary>
        private void ReadMonteDataFromFile()
        {
            string line;
            char[] sep = [' ', '\t'];
            var ns = System.Globalization.NumberStyles.Float;
            var ci = System.Globalization.CultureInfo.InvariantCulture;

            DoUpdateStatus(string.Format(Properties.StrResources.stVibrationReadingFile, "MONTE.TXT"));

            if (!System.IO.File.Exists(_WorkingDir + "MONTE.TXT"))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stVibPredictionProblemOpening + " MONTE.TXT");
                _MonteCumulArray = null;
                _MonteResultArray = null;
                return;
            }

            _MonteCumulArray = [];
            _MonteResultArray = [];
            // Sentinels let the first parsed result set both bounds; the min and max are kept
            // unscaled, and SetMinBinResolution applies _PPScale.
            _MonteMinValue = double.MaxValue;
            _MonteMaxValue = double.MinValue;
            using (System.IO.TextReader tr = new System.IO.StreamReader(_WorkingDir + "MONTE.TXT"))
            {
                while ((line = tr.ReadLine()) != null)
                {
                    string[] sLine = line.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                    if (sLine.Length >= 3)
                    {
                        if (double.TryParse(sLine[1], ns, ci, out double dResult) && double.TryParse(sLine[2], ns, ci, out double dCumul))
                        {
                            _MonteResultArray.Add(dResult);
                            _MonteCumulArray.Add(dCumul);
                            _MonteMinValue = System.Math.Min(_MonteMinValue, dResult);
                            _MonteMaxValue = System.Math.Max(_MonteMaxValue, dResult);
                        }
                    }
                }
                tr.Close();
            }
            // Setting the bin resolution here means the radio selection is ready before
            // MakeMonteDatHistogram reads it.
            SetMinBinResolution();
        }

        /// <summary>
        /// Replaces _SpectrumResults with the frequency and amplitude pairs from MeanPSD.TXT, using
        /// lines with at least two numeric tokens. If the file is missing it empties the spectrum
        /// series, tells the user and returns false.
        /// </summary>
        private bool ReadPSDOut()
        {
            string line;
            char[] cSeps = [' ', '\t'];
            var ns = System.Globalization.NumberStyles.Float;
            var ci = System.Globalization.CultureInfo.InvariantCulture;

            DoUpdateStatus(string.Format(Properties.StrResources.stVibrationReadingFile, "MeanPSD.TXT"));

            if (!System.IO.File.Exists(_WorkingDir + "MeanPSD.TXT"))
            {
                chartSpectrum.Series[0].Points.Clear();
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stVibPredictionProblemOpening + " MeanPSD.TXT");
                return false;
            }
            _SpectrumResults = [];
            using (System.IO.TextReader tr = new System.IO.StreamReader(_WorkingDir + "MeanPSD.TXT"))
            {
                while ((line = tr.ReadLine()) != null)
                {
                    string[] sLine = line.Split(cSeps, System.StringSplitOptions.RemoveEmptyEntries);
                    if (sLine.Length >= 2)
                    {
                        if (double.TryParse(sLine[0], ns, ci, out double dFreq) && double.TryParse(sLine[1], ns, ci, out double dAmpl))
                        {
                            _SpectrumResults.Add(new SpectrumRecord(dFreq, dAmpl));
                        }
                    }
                }
                tr.Close();
            }
            return true;
        }

        /// <summary>
        /// Sets _PredictedAvePPV to the mean of the results and _PredictedStdDev to the sample
        /// standard deviation, dividing by n - 1. Example: 2, 4 and 6 give a mean of 4, squared
        /// deviations summing to 8, and sqrt(8 / 2) = 2. A single result gives a standard deviation
        /// of 0, and an empty list makes the mean NaN through 0 / 0.
        /// </summary>
        private void ReadMonteDat()
        {
            // Calculate mean and standard deviation
            double m = 0;
            foreach (double v in _MonteResultArray)
            {
                m += v;
            }
            _PredictedAvePPV = m / (double)_MonteResultArray.Count;
            if (_MonteResultArray.Count > 1)
            {
                m = 0;
                foreach (double v in _MonteResultArray)
                {
                    m += System.Math.Pow(_PredictedAvePPV - v, 2);
                }
                _PredictedStdDev = System.Math.Sqrt(m / (double)(_MonteResultArray.Count - 1));
            }
            else
                _PredictedStdDev = 0d;
        }

        /// <summary>
        /// Appends one combo item per monitor point of _Blast, showing its ID and holding the point
        /// itself. Existing items are not cleared first, and without a blast nothing is added.
        /// </summary>
        private void FillMonitorCombo()
        {
            if (_Blast == null)
                return;
            foreach (SPMonitorPointClass point in _Blast.MonitorPoints)
            {
                comboMonitorPoint.Properties.Items.Add(new Calnoza.WinForms.ListItemHelper<SPMonitorPointClass>(point.ID, point));
            }
        }

    }
}
