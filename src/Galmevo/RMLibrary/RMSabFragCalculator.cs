/*
 * Fits a Swebrec size distribution to calibration pairs of mesh size and percent passing, and
 * reads and writes the text files of an external fitting program kept in a FragCalc folder under
 * the user's temp directory. RunCurveFit does the fit in process through
 * FragmentationGalmevoOLS.Solve, rescales the fitted sizes by one tenth and sums squared size
 * errors over the interior points. On the file route, CreateFitInputFile writes one line per pair
 * to SWFIT.SWB and ReadFitResults scans SWFIT.LOG for labelled values at fixed columns. All the
 * work is done by static members, which share only the folder paths; these are rebuilt on each
 * access, and the folder is created then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Has no instance state; the empty constructor only lets callers create an instance.
    /// </summary>
    public class RMSabFragCalculator
    {
        /// <summary>
        /// Public and writable, so changing it alters both the name of the copied program and the
        /// SwFitExecutable path.
        /// </summary>
        public static string SABFIT_EXE = "SWFit.exe";
        private static string FIT_INPUT_FILE = "SWFIT.SWB";
        private static string FIT_ERROR_FILE = "SWFIT.LOG";
        /// <summary>
        /// The same subfolder name is used under the temp directory for WorkingPath and beside the
        /// application executable for SourceFolder.
        /// </summary>
        private static string FRAG_FOLDER = "FragCalc";


        #region constructor

        public RMSabFragCalculator()
        {
        }
        #endregion

        #region  properties


        //calculation files are written to temp folder
        private static string WorkingPath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), FRAG_FOLDER);
                // CreateDirectory does nothing when the folder already exists, so every read of
                // WorkingPath makes sure the folder is there before a file is written into it.
                Directory.CreateDirectory(path);
                return path;
            }
        }

        private static string SourceFolder
        {
            get
            {
                // Application.ExecutablePath is the running WinForms executable, so the source
                // copy of the fit program is looked for in FragCalc beside it.
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                return Path.Combine(path, FRAG_FOLDER);
            }
        }

        private static string SwFitExecutable
        {
            get { return Path.Combine(WorkingPath, SABFIT_EXE); }
        }
        #endregion


        #region public methods

        /// <summary>
        /// ReadFitResults returns false when no log exists, so removing the previous input and log
        /// keeps it from reading a log left by an earlier run.
        /// </summary>
        private static void DeleteOldFiles()
        {
            DeleteOneFile(FIT_INPUT_FILE);
            DeleteOneFile(FIT_ERROR_FILE);
        }

        private static void DeleteOneFile(string filename)
        {
            string oldFile = Path.Combine(WorkingPath, filename);
            if (File.Exists(oldFile))
                File.Delete(oldFile);
        }


        private static void PrepareCalculation()
        {
            // The program is copied only when the working folder has no copy yet; File.Copy
            // without overwrite would throw on an existing target, and an existing copy is never
            // refreshed.
            if (!File.Exists(Path.Combine(WorkingPath, SABFIT_EXE)))
            {
                File.Copy(Path.Combine(SourceFolder, SABFIT_EXE), Path.Combine(WorkingPath, SABFIT_EXE));
            }

        }

        /// <summary>
        /// run the swebrec curve fit of the calibration data
        /// </summary>
        public static bool RunCurveFit(List<FragmentationPair> calFragmentationData, out double swB, out double swX50, out double swFitMax, out double sumOfSquares, out double residStdDev,
            out string errorMsg)
        {
            // Out parameters must be assigned on every path, the exception path included, so all
            // five start at zero.
            swB = swX50= swFitMax= sumOfSquares = residStdDev = 0;

            try
            {
                // The curve fit that the SWFit program made is done by the project's own Swebrec
                // fit; its sizes come back in mesh units, and SWFit's in mesh size / 10 (as in
                // CreateFitInputFile).
                if (!Classes.FragmentationGalmevoOLS.Solve(calFragmentationData, out swX50, out swB, out swFitMax))
                {
                    errorMsg = Properties.StrResources.stSwFitInvalidFitDetected;
                    return false;
                }
                // For example, a fitted X50 of 250 from Solve is kept as 25.
                swX50 /= 10;
                swFitMax /= 10;

                // Residuals are the size errors of the fitted curve at each measured percentage.
                var prms = new global::SabFrag.SwebrecParameters { Beta = swB, X50 = swX50, XMax = swFitMax };
                int count = 0;
                foreach (var pair in calFragmentationData)
                {
                    // Points at 0 or 100 percent passing, or outside that range, are skipped and
                    // add nothing to the sum or to count.
                    if (pair.PercentPassing <= 0 || pair.PercentPassing >= 100)
                        continue;
                    // Percent becomes a fraction and mesh size goes to the same tenth scale as the
                    // fitted parameters, so the error is computed in like units.
                    var point = new global::SabFrag.SwebrecFunction { Percentage = pair.PercentPassing / 100, TargetPassingSize = pair.MeshSize / 10 };
                    double error = point.GetError(prms);
                    sumOfSquares += error * error;
                    // For example, five usable points leave 5 - 3 = 2 degrees of freedom for the
                    // standard deviation below; with three or fewer it stays 0.
                    count++;
                }
                // Three parameters are fitted, so the residuals have count - 3 degrees of freedom.
                residStdDev = count > 3 ? Math.Sqrt(sumOfSquares / (count - 3)) : 0;

                // NaN in any fitted value or error total fails the fit with the resource message,
                // even though Solve returned true.
                if (Double.IsNaN(swB) || Double.IsNaN(swFitMax) || Double.IsNaN(swX50) ||
                    Double.IsNaN(sumOfSquares) || Double.IsNaN(residStdDev))
                {
                    errorMsg = Properties.StrResources.stSwFitInvalidFitDetected;
                    return false;
                }
                errorMsg = "";
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the fit or the error sums becomes a false return carrying its
                // message instead of propagating.
                errorMsg = ex.Message;
                return false;
            }
        }

        // During input file creation, mesh size is divided by 10

        public static void CreateFitInputFile(List<FragmentationPair> calFragmentationData)
        {
            // Invariant culture keeps the decimal separator a period whatever the user's regional
            // settings are.
            CultureInfo ci = CultureInfo.InvariantCulture;

            // Passing false for append replaces any earlier SWFIT.SWB in the working folder.
            using (TextWriter tw = new StreamWriter(Path.Combine(WorkingPath, FIT_INPUT_FILE), false))
            {
                foreach (var pair in calFragmentationData)
                {
                    // Each line holds the scaled mesh size and the percent passing, both to four
                    // decimals and separated by four spaces; 40 percent is written as 40.0000.
                    tw.WriteLine(string.Format("{0}    {1}", (pair.MeshSize / 10).ToString("f4", ci),pair.PercentPassing.ToString("f4", ci)));
                }
            }
        }

        private static string RightString(string s, int start, int maxCount)
        {
            // Takes up to maxCount characters from start and stops early where the string ends; a
            // start past the end throws, which ReadFitResults catches.
            return s.Substring(start, Math.Min(maxCount, s.Length - start));
        }

        private static double GetValue(string s, int start, int maxCount)
        {
            // A field that is blank or does not parse becomes NaN, so the caller reports an
            // invalid fit rather than using a default.
            string sWork = RightString(s, start, maxCount).Trim();
            if (sWork == "NaN")
                return Double.NaN;
            double result;
            if (double.TryParse(sWork, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            else
                return Double.NaN;
        }
        public static bool ReadFitResults(out double swB, out double swX50, out double swFitMax, out double sumOfSquares,
            out double residStdDev, out string errorMsg)
        {
            // A false return with an empty errorMsg means no log file was found.
            errorMsg = ""; swB = swX50 = swFitMax = sumOfSquares = residStdDev = 0;

            if (!File.Exists(Path.Combine(WorkingPath, FIT_ERROR_FILE)))
                return false;

            var errorLines = LoadStringsFromFile(Path.Combine(WorkingPath, FIT_ERROR_FILE));

            // look for failure messages
            for (int i = 0; i < errorLines.Count; i++)
            {
                string s = errorLines[i];
                // The first failure line ends the scan; the line after it, if there is one, is
                // passed back as the reason.
                if (s.Trim().StartsWith("swFit finished - failed"))
                {
                    if (i + 1 < errorLines.Count)
                        errorMsg = errorLines[i + 1];
                    else
                        errorMsg = "swFit failed to fit the data points";
                    return false;
                }
            }

            try
            {
                double dataMax=0;
                // Indexing the first four lines throws when the log has fewer than four, and the
                // catch turns that into a false return with the exception's message.
                string s0 = errorLines[0];
                string s1 = errorLines[1];
                string s2 = errorLines[2];
                string s3 = errorLines[3];

                foreach (var s in errorLines)
                {
                    // Values are read from column 14 for up to 16 characters, and the two
                    // statistics below from column 25 for up to 11; a label that appears twice
                    // leaves the last value read.
                    if (s.Trim().StartsWith("Data max"))
                        dataMax = GetValue(s,14,16); //Data max

                    if (s.Trim().StartsWith("SW B"))
                        swB = GetValue(s,14,16);

                    if (s.Trim().StartsWith("Fit max"))
                        swFitMax = GetValue(s,14,16);

                    if (s.Trim().StartsWith("SW X50")) 
                        swX50 = GetValue(s, 14, 16);

                    if (s.Trim().StartsWith("Weighted sum of squares"))
                        sumOfSquares = GetValue(s, 25, 11);

                    if (s.Trim().StartsWith("Residuals std devn"))
                        residStdDev = GetValue(s, 25, 11);
                }

                // A label absent from the log leaves its value at 0, which passes this check; only
                // a value that is present but does not parse fails it.
                if (Double.IsNaN(dataMax) || Double.IsNaN(swB) || Double.IsNaN(swFitMax) || Double.IsNaN(swX50) ||
                    Double.IsNaN(sumOfSquares) || Double.IsNaN(residStdDev))
                {
                    errorMsg = Properties.StrResources.stSwFitInvalidFitDetected;
                    return false;
                }
                else
                {
                    errorMsg = "";
                    return true;
                }
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }


        #endregion
        #region private methods

        /// <summary>
        /// Runs an exe and waits until it has exited
        /// </summary>
        private static bool RunExeProgram(string appName, string workingDir, string arguments, 
                                         out string errorMsg, bool runSilent)
        {
            errorMsg = "";

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(appName);
                // With UseShellExecute false, WorkingDirectory sets the child's current directory
                // and CreateNoWindow takes effect.
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = runSilent;
                startInfo.WorkingDirectory = workingDir;
                startInfo.Arguments = arguments;

                Process p = Process.Start(startInfo);
                // Polls every 100 ms while pumping Windows messages so the UI keeps responding;
                // events handled here can re-enter the calling code before the program ends.
                while (!p.HasExited)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }

                int result = p.ExitCode;
                // True means the process started and exited, whatever its exit code.
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }

        private static List<string> LoadStringsFromFile(string aFile)
        {
            // A missing file gives an empty list, not an exception.
            if (!File.Exists(aFile))
                return new List<string>();

            var result = new List<String>();

            using (TextReader tr = File.OpenText(aFile))
            {
                string line;
                while ((line = tr.ReadLine()) != null)
                {
                    result.Add(line);
                }
                tr.Close();
            }
            return result;
        }

        #endregion
    }
}
