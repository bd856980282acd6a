using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Galmevo.SPCommon.Vibration;

namespace Galmevo.SPCommon.MSW
{
    public partial class frmMSWAutoCalc
    {
        private static readonly char[] ResultSeparators = { ' ', '\t', ',', ';', '=' };

        /// <summary>
        /// Runs the model for every monitor point at every pair of inter-row and intra-row delays
        /// of the spin ranges: each pair is programmed into the opening point, the timing link
        /// list rewritten, and one result per monitor point kept. Execute puts the opening point
        /// back afterwards.
        /// </summary>
        private void DoCalculateAll()
        {
            ClearAllResults();
            SetupCalculations();

            var minInter = Math.Round(Convert.ToDouble(spinMinInter.Value));
            var maxInter = Math.Round(Convert.ToDouble(spinMaxInter.Value));
            var stepInter = Convert.ToDouble(editInterIncrement.Value);
            var minIntra = Math.Round(Convert.ToDouble(spinMinIntra.Value));
            var maxIntra = Math.Round(Convert.ToDouble(spinMaxIntra.Value));
            var stepIntra = Convert.ToDouble(editIntraIncrement.Value);
            // A zero or negative step would never end the loops below.
            if (stepInter <= 0 || stepIntra <= 0)
                return;

            try
            {
                for (double inter = minInter; inter <= maxInter; inter += stepInter)
                {
                    for (double intra = minIntra; intra <= maxIntra; intra += stepIntra)
                    {
                        _OpeningPoint.BurdenDelay = inter;
                        _OpeningPoint.SpacingDelay = intra;
                        var problems = new List<string>();
                        _OpeningPoint.ProgramBlast(problems);
                        if (problems.Count > 0)
                        {
                            foreach (string problem in problems)
                                EchoLine(problem);
                            return;
                        }
                        WriteLinkList();

                        foreach (SPMonitorPointClass monitor in _Monitors)
                        {
                            MSWResult result = GetCalculationResult(monitor, inter, intra);
                            if (result == null)
                                return;
                            _Results.Add(result);
                        }
                    }
                }
            }
            finally
            {
                gridResults.RefreshDataSource();
                PopulateHeatMap();
                UpdateEnableState();
            }
        }

        /// <summary>
        /// Reads one run's output for the monitor point: the statistics file holds, in order, the
        /// mean scaled distance, PPV mean, PPV error, PPV upper bound, dominant frequency mean and
        /// its error (the columns the results grid and export show); the wave and spectrum files
        /// hold a time (or frequency) and the trace values a line. Returns null when the
        /// statistics are missing or short.
        /// </summary>
        private MSWResult ReadResults(SPMonitorPointClass monitor)
        {
            string statsFile = _WorkingDir + MSW_OUTSTATS_FILE;
            if (!File.Exists(statsFile))
                return null;

            string text = File.ReadAllText(statsFile);
            var values = new List<double>();
            foreach (string token in text.Split(ResultSeparators, StringSplitOptions.RemoveEmptyEntries))
            {
                if (double.TryParse(token.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    values.Add(value);
            }
            if (values.Count < 6)
                return null;

            return new MSWResult
            {
                ID = monitor.ID,
                LogText = text,
                MSD = values[0],
                PPVMean = values[1],
                PPVerror = values[2],
                PPVUpper = values[3],
                DMFMean = values[4],
                DMFerror = values[5],
                VibTrace = ReadTraceFile(_WorkingDir + MSW_OUTWAVE_FILE),
                Spectrum = ReadTraceFile(_WorkingDir + MSW_OUTSPEC_FILE)
            };
        }

        /// <summary>
        /// A line of three components and their vector sum fills all four; a line of one value
        /// fills the vector sum only. Lines that are not numbers (headers) are skipped.
        /// </summary>
        private static VibrationArray ReadTraceFile(string fileName)
        {
            var array = new VibrationArray();
            if (!File.Exists(fileName))
                return array;
            foreach (string line in File.ReadAllLines(fileName))
            {
                var values = new List<double>();
                foreach (string token in line.Split(ResultSeparators, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    {
                        values.Clear();
                        break;
                    }
                    values.Add(value);
                }
                if (values.Count >= 5)
                    array._Data.Add(new VibrationData(values[0], values[1], values[2], values[3], values[4], 0.0));
                else if (values.Count >= 2)
                    array._Data.Add(new VibrationData(values[0], 0.0, 0.0, 0.0, values[1], 0.0));
            }
            return array;
        }
    }
}
