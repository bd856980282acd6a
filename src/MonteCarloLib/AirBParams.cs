/*
 * Reads and writes the airblast parameter set as a three-line text file named bparams.txt in a
 * given directory, with seven, four and ten fields per line. InternalFromFile assigns the
 * inherited fields by position, and ToFile writes the same positions back joined by commas, so a
 * change to one method's order must be made in the other too. Both directions use the invariant
 * culture for numbers. FromFile does nothing beyond passing the directory to the constructor.
 */
using System;
using System.IO;
using System.Globalization;

namespace MonteCarloLib
{
    /// <summary>
    /// Airblast parameters; same layout as the vibration file without the three extra first-line
    /// fields.
    /// </summary>
    public class AirBParams : BaseBParams
    {
        public AirBParams() { }
        public AirBParams(string workingDir) : base(workingDir) { }

        /// <summary>
        /// Adds no work beyond calling the constructor that hands the directory to the base class.
        /// </summary>
        public static AirBParams FromFile(string workingDir)
        {
            return new AirBParams(workingDir);
        }

        /// <summary>
        /// Mirrors InternalFromFile field order so a written file can be read back.
        /// </summary>
        public override void ToFile(string workingDir)
        {
            // The writer reports the invariant culture as its format provider, so Write(double)
            // gives 0.25 rather than 0,25, which the invariant parse in InternalFromFile accepts.
            // StreamWriter with only a path overwrites any existing file.
            using (TextWriter output = new InvariantStreamWriter(Path.Combine(workingDir, "bparams.txt")))
            {
                output.Write(_NHOLE);
                output.Write(",");
                output.Write(_NDECK);
                output.Write(",");
                output.Write(_AW);
                output.Write(",");
                output.Write(_BW);
                output.Write(",");
                output.Write(_JSCREEN);
                output.Write(",");
                output.Write(_VP);
                output.Write(",");
                output.Write(_SP);
                output.WriteLine();
                output.Write(_SIDE);
                output.Write(",");
                output.Write(_XCEN);
                output.Write(",");
                output.Write(_YCEN);
                output.Write(",");
                output.Write(_JFILT);
                output.WriteLine();
                output.Write(_XM);
                output.Write(",");
                output.Write(_YM);
                output.Write(",");
                output.Write(_ZM);
                output.Write(",");
                // _FU and _DFREQ are still written so the third line keeps ten fields and _JSCAT
                // through _DT stay at indices five to nine for the reader.
                output.Write(_FU);
                output.Write(",");
                output.Write(_DFREQ);
                output.Write(",");
                output.Write(_JSCAT);
                output.Write(",");
                output.Write(_NSIM);
                output.Write(",");
                output.Write(_JR);
                output.Write(",");
                output.Write(_COV);
                output.Write(",");
                output.Write(_DT);
                output.WriteLine();
            }
        }

        protected override void InternalFromFile(string workingDir)
        {
            using (TextReader input = File.OpenText(Path.Combine(workingDir, "bparams.txt")))
            {
                // Values go straight into the fields as they parse, so a FormatException or
                // IndexOutOfRangeException partway through leaves the earlier fields already
                // changed.
                var s = input.ReadLine().Split(bParamsSeparator, StringSplitOptions.RemoveEmptyEntries);
                var inv = CultureInfo.InvariantCulture;
                _NHOLE = int.Parse(s[0], inv);
                _NDECK = int.Parse(s[1], inv);
                _AW = double.Parse(s[2], inv);
                _BW = double.Parse(s[3], inv);
                _JSCREEN = int.Parse(s[4], inv);
                _VP = double.Parse(s[5], inv);
                _SP = double.Parse(s[6], inv);

                s = input.ReadLine().Split(bParamsSeparator, StringSplitOptions.RemoveEmptyEntries);
                _SIDE = double.Parse(s[0], inv);
                _XCEN = double.Parse(s[1], inv);
                _YCEN = double.Parse(s[2], inv);
                _JFILT = int.Parse(s[3], inv);

                s = input.ReadLine().Split(bParamsSeparator, StringSplitOptions.RemoveEmptyEntries);
                _XM = double.Parse(s[0], inv);
                _YM = double.Parse(s[1], inv);
                _ZM = double.Parse(s[2], inv);
                // Fields four and five on the third line are parsed only to validate them; their
                // values are not kept for airblast runs.
                double.Parse(s[3], inv);
                double.Parse(s[4], inv);
                _JSCAT = int.Parse(s[5], inv);
                _NSIM = int.Parse(s[6], inv);
                _JR = int.Parse(s[7], inv);
                _COV = double.Parse(s[8], inv);
                _DT = double.Parse(s[9], inv);
            }
        }

        /// <summary>
        /// With RemoveEmptyEntries, a line such as "4, 2" splits into "4" and "2" instead of
        /// leaving an empty entry between the comma and the space.
        /// </summary>
        private static char[] bParamsSeparator = new[] { ' ', '\t', ',' };

        /// <summary>
        /// Overriding FormatProvider changes how the numeric Write overloads of TextWriter format
        /// their values, so ToFile can pass doubles directly without a ToString call on each.
        /// </summary>
        private sealed class InvariantStreamWriter : StreamWriter
        {
            public InvariantStreamWriter(string path) : base(path) { }

            public override IFormatProvider FormatProvider
            {
                get { return CultureInfo.InvariantCulture; }
            }
        }
    }
}
