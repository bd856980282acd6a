/*
 * Holds the vibration parameter set, which adds _DAMPAR, _CS and _PHI to the shared fields, and
 * moves it to and from bparams.txt in a working directory. The file has three lines of ten, four
 * and ten fields. InternalFromFile assigns them by position, and ToFile emits the same positions
 * joined by commas, so the two must change together. Doubles go through the invariant culture in
 * both directions. The airblast variant uses the same file name, and its first line holds seven
 * fields rather than ten.
 */
using System;
using System.IO;
using System.Globalization;

namespace MonteCarloLib
{
    /// <summary>
    /// Vibration variant: the first line carries three extra fields, damping, CS and PHI, after the
    /// common seven.
    /// </summary>
    public class VibBParams : BaseBParams
    {
        /// <summary>
        /// These three fields exist only in this variant and sit at positions seven to nine of the
        /// first line.
        /// </summary>
        public double _DAMPAR;
        public double _CS;
        public double _PHI;

        public VibBParams() { }
        public VibBParams(string workingDir) : base(workingDir) { }

        /// <summary>
        /// Adds no work beyond calling the constructor that hands the directory to the base class.
        /// </summary>
        public static VibBParams FromFile(string workingDir)
        {
            return new VibBParams(workingDir);
        }

        /// <summary>
        /// Field order must match ToFile; a missing line or too few fields makes ReadLine return
        /// null or indexing fail with an exception.
        /// </summary>
        protected override void InternalFromFile(string workingDir)
        {
            using (TextReader input = File.OpenText(Path.Combine(workingDir, "bparams.txt")))
            {
                // An empty first line splits into an empty array, so s[0] throws
                // IndexOutOfRangeException. A value such as 1.5 in an integer position makes
                // int.Parse throw FormatException.
                var s = input.ReadLine().Split(bParamsSeparator, StringSplitOptions.RemoveEmptyEntries);
                // Invariant culture so decimal points parse the same on any machine locale.
                var inv = CultureInfo.InvariantCulture;
                _NHOLE = int.Parse(s[0], inv);
                _NDECK = int.Parse(s[1], inv);
                _AW = double.Parse(s[2], inv);
                _BW = double.Parse(s[3], inv);
                _JSCREEN = int.Parse(s[4], inv);
                _VP = double.Parse(s[5], inv);
                _SP = double.Parse(s[6], inv);
                _DAMPAR = double.Parse(s[7], inv);
                _CS = double.Parse(s[8], inv);
                _PHI = double.Parse(s[9], inv);

                s = input.ReadLine().Split(bParamsSeparator, StringSplitOptions.RemoveEmptyEntries);
                _SIDE = double.Parse(s[0], inv);
                _XCEN = double.Parse(s[1], inv);
                _YCEN = double.Parse(s[2], inv);
                _JFILT = int.Parse(s[3], inv);

                // Indices three and four are kept as _FU and _DFREQ here, whereas the airblast
                // reader parses them and discards the values.
                s = input.ReadLine().Split(bParamsSeparator, StringSplitOptions.RemoveEmptyEntries);
                _XM = double.Parse(s[0], inv);
                _YM = double.Parse(s[1], inv);
                _ZM = double.Parse(s[2], inv);
                _FU = double.Parse(s[3], inv);
                _DFREQ = double.Parse(s[4], inv);
                _JSCAT = int.Parse(s[5], inv);
                _NSIM = int.Parse(s[6], inv);
                _JR = int.Parse(s[7], inv);
                _COV = double.Parse(s[8], inv);
                _DT = double.Parse(s[9], inv);
            }
        }

        /// <summary>
        /// Writes with the invariant culture, so the output splits back into the same fields when
        /// read on any machine locale.
        /// </summary>
        public override void ToFile(string workingDir)
        {
            // File.CreateText truncates an existing bparams.txt, so its previous contents are gone
            // as soon as the file opens.
            using (TextWriter output = File.CreateText(Path.Combine(workingDir, "bparams.txt")))
            {
                var inv = CultureInfo.InvariantCulture;
                // Integers go through Write(int) with no culture argument, while each double below
                // is first converted with ToString(inv), so 2.5 is always written as 2.5.
                output.Write(_NHOLE);
                output.Write(",");
                output.Write(_NDECK);
                output.Write(",");
                output.Write(_AW.ToString(inv));
                output.Write(",");
                output.Write(_BW.ToString(inv));
                output.Write(",");
                output.Write(_JSCREEN);
                output.Write(",");
                output.Write(_VP.ToString(inv));
                output.Write(",");
                output.Write(_SP.ToString(inv));
                output.Write(",");
                output.Write(_DAMPAR.ToString(inv));
                output.Write(",");
                output.Write(_CS.ToString(inv));
                output.Write(",");
                output.Write(_PHI.ToString(inv));
                // Each line break ends one group of fields, and the reader depends on this because
                // each ReadLine call takes exactly one group.
                output.WriteLine();
                output.Write(_SIDE.ToString(inv));
                output.Write(",");
                output.Write(_XCEN.ToString(inv));
                output.Write(",");
                output.Write(_YCEN.ToString(inv));
                output.Write(",");
                output.Write(_JFILT);
                output.WriteLine();
                output.Write(_XM.ToString(inv));
                output.Write(",");
                output.Write(_YM.ToString(inv));
                output.Write(",");
                output.Write(_ZM.ToString(inv));
                output.Write(",");
                output.Write(_FU.ToString(inv));
                output.Write(",");
                output.Write(_DFREQ.ToString(inv));
                output.Write(",");
                output.Write(_JSCAT);
                output.Write(",");
                output.Write(_NSIM);
                output.Write(",");
                output.Write(_JR);
                output.Write(",");
                output.Write(_COV.ToString(inv));
                output.Write(",");
                output.Write(_DT.ToString(inv));
                // The trailing newline does not affect the reader, which stops after its third
                // ReadLine.
                output.WriteLine();
            }
        }

        /// <summary>
        /// Space, tab and comma all separate fields and repeated separators are collapsed.
        /// </summary>
        private static char[] bParamsSeparator = new[] { ' ', '\t', ',' };
    }
}
