/*
 * Fits a curve to fragmentation data by running an external fitting executable in a temporary
 * working folder and reading back its log. RunCurveFit drives the sequence: PrepareCalculation
 * copies the executable from a folder beside the application into the working folder;
 * DeleteOldFiles removes the previous input and log; CreateFitInputFile writes the points;
 * RunExeProgram runs the executable and waits; ReadFitResults parses fixed-column values from the
 * log. All steps share the WorkingPath folder, and the input and log file names are fixed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;
using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
    public class RMSabFragCalculator
    {
        public RMSabFragCalculator()
        {
        }
        public static string SABFIT_EXE = "SWFit.exe";

        private static string WorkingPath
        {
            get
            {
                // Directory.CreateDirectory does nothing when the folder already exists, so every
                // read of this property guarantees the folder is there before a caller writes into
                // it.
                string strPath = Path.Combine(Path.GetTempPath(), FRAG_FOLDER);
                Directory.CreateDirectory(strPath);
                return strPath;
            }
        }
        private static string SourceFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), FRAG_FOLDER); }
        }

        private static string SwFitExecutable { get { return Path.Combine(WorkingPath, SABFIT_EXE); } }

        private static string FIT_INPUT_FILE = "SWFIT.SWB";
        private static string FIT_ERROR_FILE = "SWFIT.LOG";
        /// <summary>
        /// The same subfolder name is used under the temp folder and beside the application
        /// executable.
        /// </summary>
        private static string FRAG_FOLDER = "FragCalc";

        /// <summary>
        /// Delete any old files that will be used as output from the SAB fragmentation simulation run
        /// NOTE: No result files will not be deleted
        /// </summary>
        private static void DeleteOldFiles()
        {
            // input & error files
            DeleteOneFile(FIT_INPUT_FILE);
            // Removing the log matters because ReadFitResults treats a missing log as failure, so
            // a log left by an earlier run cannot be read as this run's result.
            DeleteOneFile(FIT_ERROR_FILE);
        }

        private static void DeleteOneFile(string filename)
        {
            if (File.Exists(Path.Combine(WorkingPath, filename)))
            {
                File.Delete(Path.Combine(WorkingPath, filename));
            }
        }

        /// <summary>
        /// The executable is copied only when absent, so an existing copy in the working folder is
        /// reused as is.
        /// </summary>
        private static void PrepareCalculation()
        {
            // check SwFit.exe exists in working directory
            if (!File.Exists(Path.Combine(WorkingPath, SABFIT_EXE)))
            {
                // copy SwFit.exe to working directory
                File.Copy(Path.Combine(SourceFolder, SABFIT_EXE), Path.Combine(WorkingPath, SABFIT_EXE));
            }
        }

        public static bool RunCurveFit(List<FragmentationPair> calFragmentationData, out double swB, out double swX50, out double swFitMax,
            out double sumOfSquares, out double residStdDev, out string errorMsg)
        {
            // The outputs are zeroed first so every false return leaves defined values; errorMsg
            // is assigned by RunExeProgram, ReadFitResults or the catch block.
            swB = swX50 = swFitMax = sumOfSquares = residStdDev = 0;
            try
            {
                PrepareCalculation();

                /* Call Swfit.exe to fit the fragmentation curve */
                DeleteOldFiles();
                // create the input file from the calculated points; used to calculate the best fit
                CreateFitInputFile(calFragmentationData);

                // The argument names the input file without a path, which is why the process
                // working directory is set to WorkingPath. A true result here only means the
                // process started and exited; success is judged from the log content.
                if (RunExeProgram(Path.Combine(WorkingPath, SABFIT_EXE), WorkingPath, "-cmdapp 1 " + FIT_INPUT_FILE, out errorMsg, true))
                {
                    return ReadFitResults(out swB, out swX50, out swFitMax, out sumOfSquares, out residStdDev, out errorMsg);
                }
                else return false;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Create input file for fit optimisation.
        /// </summary>
        /// <param name="calFragmentationData"></param>
        public static void CreateFitInputFile(List<FragmentationPair> calFragmentationData)
        {
            /* Data for Fit must be in the form: "Mesh Size (cm.)" and "Percent of Mass Passing (%)" */
            CultureInfo culture = CultureInfo.InvariantCulture;

            using (TextWriter writer = new StreamWriter(Path.Combine(WorkingPath, FIT_INPUT_FILE), false))
            {
                foreach (var item in calFragmentationData)
                {
                    // Each line holds MeshSize divided by 10 and the percent passing, both with
                    // four decimals and invariant culture so the decimal point is always '.', e.g.
                    // 125 and 80 give "12.5000    80.0000".
                    writer.WriteLine(string.Format("{0}    {1}", (item.MeshSize / 10f).ToString("f4", culture), item.PercentPassing.ToString("f4", culture)));
                }
            }
        }

        #region Fragmentation file reading (logs and output)
        /// <summary>
        /// Takes up to maxCount characters from start, clipped at the end of the line, e.g. a
        /// 20-character line with start 14 and maxCount 16 yields 6 characters; a start beyond the
        /// line length throws.
        /// </summary>
        private static string RightString(string s, int start, int maxCount)
        {
            return s.Substring(start, Math.Min(maxCount, s.Length - start));
        }

        /// <summary>
        /// Both a literal "NaN" and unparsable text map to NaN, so a bad field is caught by the NaN
        /// check in ReadFitResults.
        /// </summary>
        private static double GetValue(string s, int start, int maxCount)
        {
            string val_s = RightString(s, start, maxCount).Trim();
            if (val_s == "NaN")
            {
                return double.NaN;
            }
            double x;
            if (double.TryParse(val_s, NumberStyles.Float, CultureInfo.InvariantCulture, out x))
            {
                return x;
            }
            else
            {
                return double.NaN;
            }
        }

        public static bool ReadFitResults(out double swB, out double swX50, out double swFitMax,
            out double sumOfSquares, out double residStdDev, out string errorMsg)
        {
            errorMsg = "";
            swB = swX50 = swFitMax = sumOfSquares = residStdDev = 0f;

            // With no log file the result is false and errorMsg stays empty.
            if (!File.Exists(Path.Combine(WorkingPath, FIT_ERROR_FILE)))
            {
                return false;
            }

            // read the log file
            List<string> logs = LoadStringsFromFile(Path.Combine(WorkingPath, FIT_ERROR_FILE));
            for (int i = 0; i < logs.Count; i++)
            {
                string line = logs[i];
                // The failure marker is checked before any value is read; the line after it is
                // returned as the error text, or a fixed message when the marker is the last line.
                if (line.Trim().StartsWith("swFit finished - failed"))
                {
                    if ((i + 1) < logs.Count)
                    {
                        errorMsg = logs[i + 1];
                    }
                    else
                    {
                        errorMsg = "swFit failed to fit the data points";
                    }

                    return false;
                }
            }

            try
            {
                double dataMax = 0;
                // OK so we have fitted some sort of curve to the data, read result
                string line1 = logs[0];     // Title
                string line2 = logs[1];     // Contents
                string line3 = logs[2];     // Header columns
                string line4 = logs[3];     // Header values
                // Values are read from fixed columns: the first four labels from column 14 with up
                // to 16 characters, the two statistics from column 25 with up to 11. If a label
                // appears more than once, its last occurrence wins. dataMax is read only to
                // validate the fit.
                foreach (string line in logs)
                {
                    if (line.Trim().StartsWith("Data max"))
                    {
                        dataMax = GetValue(line, 14, 16);
                    }
                    else if (line.Trim().StartsWith("SW B"))
                    {
                        swB = GetValue(line, 14, 16);
                    }
                    else if (line.Trim().StartsWith("Fit max"))
                    {
                        swFitMax = GetValue(line, 14, 16);
                    }
                    else if (line.Trim().StartsWith("SW X50"))
                    {
                        swX50 = GetValue(line, 14, 16);
                    }
                    else if (line.Trim().StartsWith("Weighted sum of squares"))
                    {
                        sumOfSquares = GetValue(line, 25, 11);
                    }
                    else if (line.Trim().StartsWith("Residuals std devn"))
                    {
                        residStdDev = GetValue(line, 25, 11);
                    }
                }

                // see if any properties were invalid... 
                if (double.IsNaN(dataMax) || double.IsNaN(swB) || double.IsNaN(swFitMax) || double.IsNaN(swX50) ||
                    double.IsNaN(sumOfSquares) || double.IsNaN(residStdDev))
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

        #region General helper methods
        private static bool RunExeProgram(string appName, string workingDir, string arguments, out string errorMsg, bool runSilent)
        {
            errorMsg = "";
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(appName);
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = runSilent;
                startInfo.WorkingDirectory = workingDir;
                startInfo.Arguments = arguments;

                // Suspends the current thread until process is finished...
                Process process = Process.Start(startInfo);
                // Polls every 100 ms while pumping Windows messages so the UI keeps repainting;
                // the caller still does not continue until the process exits.
                while (!process.HasExited)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                int exitCode = process.ExitCode;
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// A missing file yields an empty list rather than an exception.
        /// </summary>
        private static List<string> LoadStringsFromFile(string aFile)
        {
            if (!File.Exists(aFile))
            {
                return new List<string>();
            }

            var output = new List<string>();
            using (TextReader tr = File.OpenText(aFile))
            {
                String input;
                while ((input = tr.ReadLine()) != null)
                {
                    output.Add(input);
                }
                tr.Close();
            }
            return output;
        }



        #endregion
    }
}
