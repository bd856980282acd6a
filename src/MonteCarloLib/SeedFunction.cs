/*
 * Loads sampled seed waveforms from text, one sample per non-blank line with the time first. Both
 * loaders count non-blank lines to size their arrays, parse the columns, and scale the samples so
 * the largest magnitude becomes 1, keeping that magnitude. The sample step comes from the first
 * and last times only. Any exception inside FromLines, such as from a short or unparsable line,
 * makes it return null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;

namespace MonteCarloLib
{
    public class VibSeedFunction
    {
        public double[] _SL;
        public double[] _ST;
        public double[] _SV;
        /// <summary>
        /// Equal to 1000 × (last time − first time)/(samples − 1).
        /// </summary>
        public double _DT;
        public double _VECPPV; //VecMAG from FORTRAN code...

        public VibSeedFunction()
        { }

        public static VibSeedFunction FromFile(string workingDir)
        {
            return FromLines(File.ReadAllLines(Path.Combine(workingDir, "seeds.txt")));
        }

        public static VibSeedFunction FromArray(byte[] array)
        {
            // A null array throws in the MemoryStream constructor, before FromLines' catch can
            // turn failures into null.
            using (MemoryStream ms = new MemoryStream(array))
            {
                return FromStream(ms);
            }
        }

        public static VibSeedFunction FromStream(System.IO.Stream stream)
        {
            List<string> lines = new List<string>();

            // Read as ASCII, whereas AirSeedFunction.FromStream uses StreamReader's default UTF-8.
            using (TextReader fr = new StreamReader(stream, Encoding.ASCII))
            {
                string line;
                while ((line = fr.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }

            return FromLines(lines);

        }

        public static VibSeedFunction FromLines(IEnumerable<string> lines)
        {
            try
            {
                VibSeedFunction seed = new VibSeedFunction();


                CultureInfo ci = CultureInfo.InvariantCulture;
                string[] itEMPArray;
                char[] separators = { ' ', '\t', ',' };

                double t0 = 0.0;
                double t1 = 0.0;
                int i = 0;

                // The lines are enumerated twice, once to count and once to parse, so the sequence
                // must yield the same lines both times.
                foreach(string line in lines)
                    if(line.Trim() != string.Empty)
                        i++;

                seed._SL = new double[i];
                seed._ST = new double[i];
                seed._SV = new double[i];
    
                bool firstTime = true;
                i = 0;

                foreach(string line in lines)
                {
                    if(line.Trim() == string.Empty)
                        continue;

                    itEMPArray = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    t1 = double.Parse(itEMPArray[0], ci);
                    seed._SL[i] = double.Parse(itEMPArray[1], ci);
                    seed._ST[i] = double.Parse(itEMPArray[2], ci);
                    seed._SV[i] = double.Parse(itEMPArray[3], ci);

                    i++;

                    if(firstTime)
                    {
                        t0 = t1;
                        firstTime = false;
                    }
                }

                seed._VECPPV = 0.0;

                // _VECPPV is the largest vector magnitude √(L²+T²+V²) over all samples, so after
                // dividing by it the peak vector has length 1. For example, a sample (3, 4, 12)
                // has magnitude 13.
                for(i = 0; i < seed._SL.Length; i++)
                {
                    double x = seed._SL[i];
                    double y = seed._ST[i];
                    double z = seed._SV[i];

                    seed._VECPPV = Math.Max(Math.Sqrt(x * x + y * y + z * z), seed._VECPPV);
                }

                // All-zero data leaves _VECPPV at 0, so every component becomes NaN, because
                // floating-point 0/0 does not throw.
                for(i = 0; i < seed._SL.Length; i++)
                {
                    seed._SL[i] /= seed._VECPPV;
                    seed._ST[i] /= seed._VECPPV;
                    seed._SV[i] /= seed._VECPPV;
                }

                // Example: times 0 to 0.5 over 501 lines give 1000 × 0.5/500 = 1.0. A single line
                // gives 0/0, which is NaN.
                seed._DT = 1E3 * (t1 - t0) / (seed._SL.Length - 1);
                
                return seed;

            }
            catch
            {
                return null;
            }
        }
    }

    public class AirSeedFunction
    {
        public double[] _SA;
        public double _DT;
        public double _PEAK;

        public AirSeedFunction()
        { }

        /// <summary>
        /// The air seed is read from seed.txt, while the vibration seed uses seeds.txt.
        /// </summary>
        public static AirSeedFunction FromFile(string workingDir)
        {
            return FromLines(File.ReadAllLines(Path.Combine(workingDir, "seed.txt")));
        }

        public static AirSeedFunction FromArray(byte[] array)
        {
            using (MemoryStream ms = new MemoryStream(array))
            {
                return FromStream(ms);
            }
        }

        public static AirSeedFunction FromStream(Stream stream)
        {
            List<string> lines = new List<string>();

            using (TextReader fr = new StreamReader(stream))
            {
                string line;
                while ((line = fr.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }

            return FromLines(lines);
        }

        public static AirSeedFunction FromLines(IEnumerable<string> lines)
        {
            try
            {

                CultureInfo ci = CultureInfo.InvariantCulture; ;
                string[] itEMPArray;
                char[] separators = { ' ', '\t', ',' };
                double t0 = 0.0;
                double t1 = 0.0;
                int i = 0;

                foreach(string line in lines)
                    if(line.Trim() != string.Empty)
                        i++;

                AirSeedFunction seed = new AirSeedFunction();
                seed._SA = new double[i];

                bool firstTime = true;
                i = 0;

                foreach(string line in lines)
                {
                    if(line.Trim() == string.Empty)
                        continue;

                    // Only the first two columns are read, time and amplitude; any later columns
                    // are ignored.
                    itEMPArray = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    t1 = double.Parse(itEMPArray[0], ci);
                    seed._SA[i] = double.Parse(itEMPArray[1], ci);

                    i++;

                    if(firstTime)
                    {
                        t0 = t1;
                        firstTime = false;
                    }
                }

                // _PEAK is the largest absolute amplitude, so after dividing by it the samples lie
                // in [-1, 1]; for example, samples 2, -5, 3 give _PEAK 5 and become 0.4, -1, 0.6.
                seed._PEAK = 0.0;
                for(i = 0; i < seed._SA.Length; i++)
                    seed._PEAK = Math.Max(Math.Abs(seed._SA[i]), seed._PEAK);

                for(i = 0; i < seed._SA.Length; i++)
                    seed._SA[i] /= seed._PEAK;

                // Uses the same step rule as the vibration seed: only the first and last times
                // count, so uneven spacing between lines is not detected.
                seed._DT = 1E3 * (t1 - t0) / (seed._SA.Length - 1);
                return seed;
            }
            catch
            {
                return null;
            }
        }
    }
}
