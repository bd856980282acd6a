/*
 * Plain record types for tab-separated result lines. Each ToString writes its fields in a fixed
 * order with fixed decimal places under the invariant culture. Each FromString reverses this: it
 * splits on tabs, drops empty pieces, returns null when too few fields remain, and parses with
 * XmlConvert, which reads culture-invariant numbers and throws FormatException on bad text. A
 * round trip keeps only the decimals that were written.
 */
using System;
using System.Xml;
using System.Globalization;

namespace MonteCarloLib
{
    public class VibMonteResult
    {
        public int _RunNumber { get; set; }
        public double _PPV { get; set; }
        public double _RunMean { get; set; }

        public VibMonteResult()
        {
        }

        public override string ToString()
        {
            // Example: run 12, PPV 3.14159 and mean 2.5 give "12\t3.142\t2.500", and FromString
            // reads back 3.142.
            return string.Format(CultureInfo.InvariantCulture, "{0:d}\t{1:f3}\t{2:f3}", _RunNumber, _PPV, _RunMean);
        }

        public static VibMonteResult FromString(string s)
        {
            // Empty pieces are dropped, so an empty field shifts later values left and can trigger
            // the null return; fields beyond the third are ignored.
            string[] split = s.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (split.Length < 3)
                return null;

            return new VibMonteResult
            {
                _RunNumber = XmlConvert.ToInt32(split[0]),
                _PPV = XmlConvert.ToDouble(split[1]),
                _RunMean = XmlConvert.ToDouble(split[2])
            };
        }
    }

    public class AirMonteResult
    {
        public int _RunNumber { get; set; }
        public double _Peak { get; set; }
        public double _RunMean { get; set; }
        public double _PeakToDb { get; set; }

        public AirMonteResult()
        {
        }

        public override string ToString()
        {
            // _PeakToDb keeps four decimals, while _Peak and _RunMean keep three.
            return string.Format(CultureInfo.InvariantCulture, "{0:d}\t{1:f3}\t{2:f3}\t{3:f4}", _RunNumber, _Peak, _RunMean, _PeakToDb);
        }

        public static AirMonteResult FromString(string s)
        {
            string[] split = s.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // Fewer than four fields yields null; a three-field vibration line is one example.
            if (split.Length < 4)
                return null;

            return new AirMonteResult
            {
                _RunNumber = XmlConvert.ToInt32(split[0]),
                _Peak = XmlConvert.ToDouble(split[1]),
                _RunMean = XmlConvert.ToDouble(split[2]),
                _PeakToDb = XmlConvert.ToDouble(split[3])
            };
        }
    }

    public class TimeWeightsResult
    {
        public double _Time { get; set; }
        public double _Weight { get; set; }

        public TimeWeightsResult()
        {
        }

        public override string ToString()
        {
            // Time and weight both keep four decimals, so a time of 0.00004 is written as 0.0000.
            return string.Format(CultureInfo.InvariantCulture, "{0:f4}\t{1:f4}", _Time, _Weight);
        }

        public static TimeWeightsResult FromString(string s)
        {
            string[] split = s.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (split.Length < 2)
                return null;

            return new TimeWeightsResult
            {
                _Time = XmlConvert.ToDouble(split[0]),
                _Weight = XmlConvert.ToDouble(split[1])
            };
        }
    }

    public class MeanPsdResult
    {
        public double Freq { get; set; }
        public double Amp { get; set; }

        public MeanPsdResult()
        {
        }

        public override string ToString()
        {
            // Eight decimals, so values smaller in size than 5E-9 round to zero in the text.
            return string.Format(CultureInfo.InvariantCulture, "{0:f8}\t{1:f8}", Freq, Amp);
        }

        public static MeanPsdResult FromString(string s)
        {
            string[] split = s.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (split.Length < 2)
                return null;

            return new MeanPsdResult
            {
                Freq = XmlConvert.ToDouble(split[0]),
                Amp = XmlConvert.ToDouble(split[1])
            };
        }
    }

    public class VibWaveResults
    {
        public double _Time { get; set; }
        public double _Longitude { get; set; }
        public double _Transverse { get; set; }
        public double _Vertical { get; set; }
        public double _GenVel { get; set; }
        public double _PeakEnv { get; set; }

        public VibWaveResults()
        { }

        public override string ToString()
        {
            // Time keeps six decimals and the five velocity columns keep seven.
            return string.Format(CultureInfo.InvariantCulture, "{0:f6}\t{1:f7}\t{2:f7}\t{3:f7}\t{4:f7}\t{5:f7}", _Time, _Longitude, _Transverse, _Vertical, _GenVel, _PeakEnv);
        }

        public static VibWaveResults FromString(string s)
        {
            string[] split = s.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // All six columns are required; a shorter line gives null rather than a partial
            // record.
            if (split.Length < 6)
                return null;

            return new VibWaveResults
            {
                _Time = XmlConvert.ToDouble(split[0]),
                _Longitude = XmlConvert.ToDouble(split[1]),
                _Transverse = XmlConvert.ToDouble(split[2]),
                _Vertical = XmlConvert.ToDouble(split[3]),
                _GenVel = XmlConvert.ToDouble(split[4]),
                _PeakEnv = XmlConvert.ToDouble(split[5])
            };
        }
    }

    public class AirWaveResults
    {
        public double _Time { get; set; }
        public double _Amplitude { get; set; }
        public double _GenVel { get; set; }
        public double _PeakEnv { get; set; }

        public AirWaveResults()
        { }

        public override string ToString()
        {
            // The four columns keep different precision: time four decimals, amplitude three, the
            // last two five.
            return string.Format(CultureInfo.InvariantCulture, "{0:f4}\t{1:f3}\t{2:f5}\t{3:f5}", _Time, _Amplitude, _GenVel, _PeakEnv);
        }

        public static AirWaveResults FromString(string s)
        {
            string[] split = s.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // Fewer than four fields gives null; any extra fields are ignored.
            if (split.Length < 4)
                return null;

            return new AirWaveResults
            {
                _Time = XmlConvert.ToDouble(split[0]),
                _Amplitude = XmlConvert.ToDouble(split[1]),
                _GenVel = XmlConvert.ToDouble(split[2]),
                _PeakEnv = XmlConvert.ToDouble(split[3])
            };
        }
    }
}
