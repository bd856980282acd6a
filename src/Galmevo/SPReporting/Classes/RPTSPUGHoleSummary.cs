/*
 * Report row keyed by HoleTypeName; SampleSize asks for ten sample rows named "Hole type " plus
 * seq, with fixed lengths, volume and PFBlasted.
 */
using Calnoza.Utils;

namespace Galmevo.SPReporting.Classes
{
    [ReportDataSetAttribute]
    public class RPTSPUGHoleSummary : BaseReportItem
    {
        public string HoleTypeName { get; set; }
        public int NoOfHoles { get; set; }
        public double BlastholeLength { get; set; }
        public double DrillingMeters { get; set; }
        public double BlastHoleVolumeBlasted { get; set; }
        public double PFBlasted { get; set; }

        public RPTSPUGHoleSummary()
        {
        }

        public override int SampleSize()
        {
            return 10;
        }

        public override void SamplePopulate(int seq)
        {
            HoleTypeName = "Hole type " + seq.ToString();
            // Doubles seq below 8 (seq 5 gives 10) and uses 0 for seq 8 and 9.
            NoOfHoles = seq < 8 ? seq * 2 : 0;

            BlastholeLength = 3.6;
            DrillingMeters = 3.6;

            BlastHoleVolumeBlasted = 2.0;

            PFBlasted = 0.8;
        }
    }
}
