/*
 * Single report row of blast totals. NoOfHoles, BlastholeLength, DrillingMeters,
 * BlastHoleVolumeBlasted and PFBlasted each have an unnumbered property plus numbered copies 1 to
 * 10, followed by overall totals and counts. SamplePopulate ignores seq and writes fixed values,
 * and SampleSize returns 1. It sets only the unnumbered properties, copies 1 to 8 and three
 * totals; copies 9 and 10 and both counts stay at their default of 0.
 */
using Calnoza.Utils;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// Same attribute class as the [ReportDataSet] on RPTHole; C# lets the Attribute suffix be
    /// written out or left off.
    /// </summary>
    [ReportDataSetAttribute]
    public class RPTSPUGBlastSummary : BaseReportItem
    {
        /// <summary>
        /// The unnumbered value plus slots 1 to 10; this eleven-slot layout repeats for each
        /// measure below.
        /// </summary>
        public int NoOfHoles { get; set; }
        public int NoOfHoles1 { get; set; }
        public int NoOfHoles2 { get; set; }
        public int NoOfHoles3 { get; set; }
        public int NoOfHoles4 { get; set; }
        public int NoOfHoles5 { get; set; }
        public int NoOfHoles6 { get; set; }
        public int NoOfHoles7 { get; set; }
        public int NoOfHoles8 { get; set; }
        public int NoOfHoles9 { get; set; }
        public int NoOfHoles10 { get; set; }

        public double BlastholeLength { get; set; }
        public double BlastholeLength1 { get; set; }
        public double BlastholeLength2 { get; set; }
        public double BlastholeLength3 { get; set; }
        public double BlastholeLength4 { get; set; }
        public double BlastholeLength5 { get; set; }
        public double BlastholeLength6 { get; set; }
        public double BlastholeLength7 { get; set; }
        public double BlastholeLength8 { get; set; }
        public double BlastholeLength9 { get; set; }
        public double BlastholeLength10 { get; set; }

        public double DrillingMeters { get; set; }
        public double DrillingMeters1 { get; set; }
        public double DrillingMeters2 { get; set; }
        public double DrillingMeters3 { get; set; }
        public double DrillingMeters4 { get; set; }
        public double DrillingMeters5 { get; set; }
        public double DrillingMeters6 { get; set; }
        public double DrillingMeters7 { get; set; }
        public double DrillingMeters8 { get; set; }
        public double DrillingMeters9 { get; set; }
        public double DrillingMeters10 { get; set; }

        public double BlastHoleVolumeBlasted { get; set; }
        public double BlastHoleVolumeBlasted1 { get; set; }
        public double BlastHoleVolumeBlasted2 { get; set; }
        public double BlastHoleVolumeBlasted3 { get; set; }
        public double BlastHoleVolumeBlasted4 { get; set; }
        public double BlastHoleVolumeBlasted5 { get; set; }
        public double BlastHoleVolumeBlasted6 { get; set; }
        public double BlastHoleVolumeBlasted7 { get; set; }
        public double BlastHoleVolumeBlasted8 { get; set; }
        public double BlastHoleVolumeBlasted9 { get; set; }
        public double BlastHoleVolumeBlasted10 { get; set; }
        
        public double PFBlasted { get; set; }
        public double PFBlasted1 { get; set; }
        public double PFBlasted2 { get; set; }
        public double PFBlasted3 { get; set; }
        public double PFBlasted4 { get; set; }
        public double PFBlasted5 { get; set; }
        public double PFBlasted6 { get; set; }
        public double PFBlasted7 { get; set; }
        public double PFBlasted8 { get; set; }
        public double PFBlasted9 { get; set; }
        public double PFBlasted10 { get; set; }

        /// <summary>
        /// Overall totals; TotalBoosterCount and TotalDetonatorCount are not set by SamplePopulate
        /// and stay 0 in sample data.
        /// </summary>
        public double TotalExplandPrimers { get; set; }
        public double TotalExplosives { get; set; }
        public double TotalStemming { get; set; }
        public int TotalBoosterCount { get; set; }
        public int TotalDetonatorCount { get; set; }

        public RPTSPUGBlastSummary()
        {
        }

        /// <summary>
        /// Every group follows one pattern: the unnumbered property holds an all-nines value, and
        /// slot n swaps the last digit for n. For example, BlastholeLength is 99.9 and
        /// BlastholeLength3 is 99.3, so each slot can be told apart on a report.
        /// </summary>
        public override void SamplePopulate(int seq)
        {
            // Slots 9 and 10 are skipped here and in each group below, so NoOfHoles9 and
            // NoOfHoles10 stay 0.
            NoOfHoles = 999;
            NoOfHoles1 = 991;
            NoOfHoles2 = 992;
            NoOfHoles3 = 993;
            NoOfHoles4 = 994;
            NoOfHoles5 = 995;
            NoOfHoles6 = 996;
            NoOfHoles7 = 997;
            NoOfHoles8 = 998;

            BlastholeLength = 99.9;
            BlastholeLength1 = 99.1;
            BlastholeLength2 = 99.2;
            BlastholeLength3 = 99.3;
            BlastholeLength4 = 99.4;
            BlastholeLength5 = 99.5;
            BlastholeLength6 = 99.6;
            BlastholeLength7 = 99.7;
            BlastholeLength8 = 99.8;

            DrillingMeters = 9999.9;
            DrillingMeters1 = 9999.1;
            DrillingMeters2 = 9999.2;
            DrillingMeters3 = 9999.3;
            DrillingMeters4 = 9999.4;
            DrillingMeters5 = 9999.5;
            DrillingMeters6 = 9999.6;
            DrillingMeters7 = 9999.7;
            DrillingMeters8 = 9999.8;

            BlastHoleVolumeBlasted = 999.9;
            BlastHoleVolumeBlasted1 = 999.1;
            BlastHoleVolumeBlasted2 = 999.2;
            BlastHoleVolumeBlasted3 = 999.3;
            BlastHoleVolumeBlasted4 = 999.4;
            BlastHoleVolumeBlasted5 = 999.5;
            BlastHoleVolumeBlasted6 = 999.6;
            BlastHoleVolumeBlasted7 = 999.7;
            BlastHoleVolumeBlasted8 = 999.8;

            // PFBlasted keeps the pattern on the second decimal: 1.99 for the unnumbered property,
            // and 1.91 to 1.98 for slots 1 to 8.
            PFBlasted = 1.99;
            PFBlasted1 = 1.91;
            PFBlasted2 = 1.92;
            PFBlasted3 = 1.93;
            PFBlasted4 = 1.94;
            PFBlasted5 = 1.95;
            PFBlasted6 = 1.96;
            PFBlasted7 = 1.97;
            PFBlasted8 = 1.98;

            // Literal totals, not computed from the slot values above.
            TotalExplandPrimers = 193000;
            TotalExplosives = 200000;
            TotalStemming = 3000;
        }

        /// <summary>
        /// One sample row; seq has no effect on the values in any case.
        /// </summary>
        public override int SampleSize()
        {
            return 1;
        }

    }
}
