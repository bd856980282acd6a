/*
 * Reads vibration waveforms from text files into a VibrationArray and checks seed files.
 * CheckIsCycad and CheckIsInstantel look only at the first line to tell the formats apart.
 * ReadInstantelFile, ReadCycadFile and ReadTextFile then parse rows into VibrationData samples,
 * and the scale-free overloads divide by 1. The readers report failure by returning false rather
 * than throwing. TestSeedFile checks a file's line count and early times without keeping samples,
 * and CheckSeedContents judges a loaded series by where its strong motion ends.
 */
using System;
using System.Linq;
using Calnoza.Utils;
using Calnoza.WinForms;
using System.IO;
using System.Globalization;

namespace Galmevo.SPCommon.Vibration
{
    public class VibrationDataFiles
    {
        /// <summary>
        /// Upper bound on lines, header line included, that TestSeedFile accepts; a file of exactly
        /// 32768 lines passes.
        /// </summary>
        private static int MAX_RECORDS = 32768;

        public static bool CheckIsCycad(string filename)
        {
            using (StreamReader file = new StreamReader(filename))
            {
                string test = file.ReadLine();
                file.Close();
                return (test.Trim().ToUpper().StartsWith("CREATED BY CYCAD"));
            }
        }

        public static bool CheckIsInstantel(string filename)
        {
            using (StreamReader file = new StreamReader(filename))
            {
                string test = file.ReadLine();
                file.Close();
                // The match includes the opening double quote that begins this header line; both
                // the full waveform and advanced full waveform event types qualify.
                return ((test.Trim().ToUpper().StartsWith("\"EVENT TYPE : FULL WAVEFORM")) || 
                    (test.Trim().ToUpper().StartsWith("\"EVENT TYPE : ADVANCED FULL WAVEFORM")));
            }
        }

        public static bool ReadInstantelFile(string filename, VibrationArray data)
        {
            // Unlike the other readers, this one clears the target first, so a failed read leaves
            // only the samples added before the bad line.
            data._Data.Clear();
            var culInvariant = CultureInfo.InvariantCulture;
            var numInvariant = NumberStyles.Float;

            try
            {
                using (StreamReader file = new StreamReader(filename))
                {
                    char[] delims = { '\t', ' ' };

                    int lineCount = 0;
                    string line;
                    string[] strs;
                    double sampleRate = 0.0;
                    double preTriggerLength = 0.0;
                    var units = "";

                    // Scans header lines up to the first empty one and takes the sample rate and
                    // pre-trigger length from the fourth field of their lines and the units from
                    // the third; reaching the end of the file first aborts the read with the line
                    // count as the message.
                    do
                    {
                        lineCount++;


                        line = file.ReadLine();
                        if (line != null)
                        {
                            string stLine = line.Trim().Replace("\"", "");
                            strs = stLine.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                            // ReSharper disable PossibleNullReferenceException
                            if (stLine.StartsWith("Sample Rate :") && strs.Length > 3)
                            {
                                // A value that is present but not a number aborts the read; the
                                // message carries only the line count, which the catch block
                                // appends to its log text.
                                if (!(double.TryParse(strs[3], numInvariant, culInvariant, out sampleRate)))
                                    throw new Exception(lineCount.ToString());
                            }
                            // ReSharper restore PossibleNullReferenceException
                            // ReSharper disable PossibleNullReferenceException
                            if (stLine.StartsWith("Units :")) units = strs[2];
                            // ReSharper restore PossibleNullReferenceException
                            // ReSharper disable PossibleNullReferenceException
                            if (stLine.StartsWith("Pre-trigger Length :") && strs.Length > 3)
                            {
                                if (!(double.TryParse(strs[3], numInvariant, culInvariant, out preTriggerLength)))
                                    throw new Exception(lineCount.ToString());
                            }
                            // ReSharper restore PossibleNullReferenceException
                        }
                        else throw new Exception(lineCount.ToString());

                    } while (line != "");

                    lineCount++;

                    // Skips the one line after the blank separator, before the sample rows begin.
                    file.ReadLine();
                    var dataCount = 0;
                    while (!file.EndOfStream)
                    {
                        lineCount++;

                        line = file.ReadLine();
                        // A line holding only an equals sign is passed over; any other row needs
                        // at least three numeric fields, and a blank row aborts the read.
                        if ((line != null) && line != "=")
                        {
                            line = line.Trim().Replace("\"", "");
                            strs = line.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                            if (strs.Length >= 3)
                            {
                                double vert, trans, rad;

                                // Columns arrive as transverse, vertical, radial and are reordered
                                // into the radial, transverse, vertical order VibrationData takes.
                                if ((double.TryParse(strs[0], numInvariant, culInvariant, out trans)) &&
                                    (double.TryParse(strs[1], numInvariant, culInvariant, out vert)) &&
                                    (double.TryParse(strs[2], numInvariant, culInvariant, out rad)))
                                {
                                    double vSum = Math.Sqrt(rad*rad + trans*trans + vert*vert);
                                    // Time comes from the row index and the sample rate, so at
                                    // 1024 samples per second the row at index 512 gets 0.5 s.
                                    data._Data.Add(new VibrationData((dataCount/sampleRate), rad, trans, vert,
                                                                     vSum, 0.0));
                                    dataCount++;
                                }
                                else throw new Exception(lineCount.ToString());
                            }
                            else throw new Exception(lineCount.ToString());
                        }
                    }
                    file.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                // The log text ends with the line count put in the message at the throw site.
                AppUtils.LogError("Instantel read error line " + ex.Message);
                return false;
            }
        }

        public static bool ReadCycadFile(string filename, VibrationArray data)
        {
            return ReadCycadFile(filename, data, 1.0);
        }

        /// <summary>
        /// Appends to the target without clearing it, and divides the three components and the
        /// vector sum by scale while leaving the sixth column unscaled.
        /// </summary>
        public static bool ReadCycadFile(string filename, VibrationArray data, double scale)
        {
            var culInvariant = CultureInfo.InvariantCulture;
            var numInvariant = NumberStyles.Float;

            try
            {
                using (StreamReader file = new StreamReader(filename))
                {
                    char[] delims = { '\t', ' ' };

                    string test = file.ReadLine();
                    // Unlike CheckIsCycad, this does not trim, so the signature must start the
                    // line; the messages 1 and 2 name the header line that failed.
                    if (!test.ToUpper().StartsWith("CREATED BY CYCAD"))
                        throw new Exception("1");

                    test = file.ReadLine();
                    if (!test.ToUpper().StartsWith("NUMBER OF HEADER LINES = "))
                        throw new Exception("2");

                    int headerLines;

                    // The prefix is 25 characters long, so the count is whatever follows it; the
                    // two lines already read count toward it, hence the loop skips headerLines
                    // minus 2, for example three more lines for a count of 5.
                    if (!(int.TryParse(test.Substring(25, test.Length - 25), out headerLines)))
                        throw new Exception("2");

                    for (var i=0; i<headerLines -2; i++)
                        file.ReadLine();

                    var lineCount = headerLines;
                    while (!file.EndOfStream)
                    {
                        test = file.ReadLine();
                        string[] strs = test.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                        if (strs.Length >= 4)
                        {
                            double time, vert, trans, rad;

                            // Columns are time, radial, transverse, vertical, then an optional
                            // vector sum (computed from the components when missing) and an
                            // optional sixth value stored as airblast.
                            if ((double.TryParse(strs[0], numInvariant, culInvariant, out time)) &&
                                (double.TryParse(strs[1], numInvariant, culInvariant, out rad)) &&
                                (double.TryParse(strs[2], numInvariant, culInvariant, out trans)) &&
                                (double.TryParse(strs[3], numInvariant, culInvariant, out vert)))
                            {
                                double vSum, lte;

                                if (strs.Length >= 5)
                                {
                                    if (!(double.TryParse(strs[4], numInvariant, culInvariant, out vSum)))
                                        throw new Exception(lineCount.ToString());
                                }
                                else
                                {
                                    vSum = Math.Sqrt(trans*trans + vert*vert + rad*rad);
                                }

                                if (strs.Length >= 6)
                                {
                                    if (!(double.TryParse(strs[5], numInvariant, culInvariant, out lte)))
                                        throw new Exception(lineCount.ToString());
                                }
                                else
                                {
                                    lte = 0.0;
                                }

                                data._Data.Add(new VibrationData(time, rad / scale, trans / scale, vert / scale, vSum / scale, lte));
                            }
                            else throw new Exception(lineCount.ToString());
                        }
                        else throw new Exception(lineCount.ToString());
                        lineCount++;
                    }
                    file.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                AppUtils.LogError("CYCAD read error line " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks a seed file without loading it and returns a message from the string resources on
        /// failure; one pass counts lines and keeps the first field of lines two to eleven that
        /// have more than one field.
        /// </summary>
        public static bool TestSeedFile(string filename, out string error)
        {
            if (!File.Exists(filename))
            {
                error = Properties.StrResources.stSeedFileDoesNoteExist;
                return false;
            }
            var lineCount = 0;
            var firstTimes = new string[10];

            var delims = new[] {'\t', ',', ' '};
            using (StreamReader file = new StreamReader(filename))
            {
                while (!file.EndOfStream)
                {
                    var test = file.ReadLine();
                    var strs = test.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                    // ReSharper disable PossibleNullReferenceException
                    if (lineCount > 0 && lineCount <= firstTimes.Length && strs.Length > 1)
                    {
                        // The slot is lineCount minus 1, so line two lands in slot 0 and the first
                        // line is left out of the time check.
                        firstTimes[lineCount - 1] = strs[0];
                    }
                    // ReSharper restore PossibleNullReferenceException
                    lineCount++;
                }
                file.Close();
            }
            if (lineCount > MAX_RECORDS)
            {
                error = String.Format(Properties.StrResources.stSeedFileMoreThan, MAX_RECORDS);
                return false;
            }

            // Compares each kept time as text with the one before it, so a repeat such as 0.001
            // followed by 0.001 fails; a null slot from a short or one-field line never matches
            // and resets the comparison.
            var curTime = firstTimes[0];
            for (var i = 1; i < firstTimes.Length; i++)
            {
                if (firstTimes[i] != null && firstTimes[i] == curTime)
                {
                    error = Properties.StrResources.stSeedDuplicateTime;
                    return false;
                }
                curTime = firstTimes[i];
            }

            error = "";

            return true;
        }

        public static bool ReadTextFile(string filename, VibrationArray data)
        {
            return ReadTextFile(filename, data, 1.0);
        }

        /// <summary>
        /// Appends rows without clearing the target. Rows hold time, then x, y and z, taken as
        /// radial, transverse and vertical; the vector sum is always computed, and an optional
        /// fifth column goes to airblast.
        /// </summary>
        public static bool ReadTextFile(string filename, VibrationArray data, double scale)
        {
            var culInvariant = CultureInfo.InvariantCulture;
            var numInvariant = NumberStyles.Float;

            try
            {
                char[] delims = { '\t', ' ', ','};
                var inHeader = false;
                var firstLine = true;
                using (StreamReader file = new StreamReader(filename))
                {
                    while (!file.EndOfStream && !inHeader)
                    {
                        var test = file.ReadLine();
                        // ReSharper disable PossibleNullReferenceException
                        var strs = test.Split(delims, StringSplitOptions.RemoveEmptyEntries);
                        // ReSharper restore PossibleNullReferenceException
                        if (strs.Length >= 4)
                        {
                            double time, x, y, z;
                            if ((double.TryParse(strs[0], numInvariant, culInvariant, out time)) &&
                                (double.TryParse(strs[1], numInvariant, culInvariant, out x)) &&
                                (double.TryParse(strs[2], numInvariant, culInvariant, out y)) &&
                                (double.TryParse(strs[3], numInvariant, culInvariant, out z)))
                            {
                                var vs = Math.Sqrt(x*x + y*y + z*z);
                                var lte = 0.0;
                                // A fifth field that is not a number still keeps the row but marks
                                // the read as failed and stops it.
                                if (strs.Length >= 5 && !double.TryParse(strs[4], numInvariant, culInvariant, out lte))
                                {
                                    inHeader = true;
                                }
                                data._Data.Add(new VibrationData(time, x/scale, y/scale, z/scale, vs/scale, lte));
                            }
                            else
                            {
                                inHeader = true;
                            }
                        }
                        else if (strs.Length > 1)
                        {
                            inHeader = true;
                        }
                        else if (strs.Length == 1 && strs[0] != "=")
                        {
                            inHeader = true;
                        }

                        // The first line is always forgiven, so one line of column titles is
                        // skipped, while a numeric first line is still kept as data.
                        if (firstLine)
                        {
                            inHeader = false;
                            firstLine = false;
                        }
                    }

                    file.Close();
                }

                // True only when every line after the first was a data row, a blank line or an
                // equals sign; any exception is swallowed without logging and also gives false.
                return !inHeader;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Scans back from the last sample past those whose vector sum is below 10% of the peak;
        /// with 100 samples and the last strong one at index 60 the series passes, at index 40 it
        /// fails.
        /// </summary>
        public static bool CheckSeedContents(VibrationArray data)
        {
            var scatterLimit = 0.1;
            var indicesBorder = 0.5; // needs to be greater than this portion to pass

            var maxAmp = 0.0;
            foreach (var v in data._Data)
                maxAmp = Math.Max(maxAmp, v._VectorSum);

            var idx = data._Data.Count - 1;

            while (idx > 0 && data._Data[idx]._VectorSum < scatterLimit*maxAmp)
                idx--;
            // Reaching index 0 passes, as with a single sample or when only the first sample is
            // strong; an empty series starts at minus 1, skips both checks and returns false.
            if (idx == 0)
                return true;
            return (idx > (indicesBorder * data._Data.Count));
        }
    }
}
