/*
 * Holds one row of a tunnel hole summary per hole type, and makes four sample rows for previews.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The summary of the holes of a tunnel blast: one row a hole type.</summary>
    [ReportDataSet()]
    public class RPTTunHoleSummary : BaseReportItem
    {
        public string HoleType { get; set; }
        public int NoOfHoles { get; set; }
        public double BlastholeLength { get; set; }
        public double DrillingMeters { get; set; }
        public double BlastHoleVolumeBlasted { get; set; }
        public double ExplosiveMass { get; set; }
        public double PFBlasted { get; set; }

        /// <summary>
        /// For seq 1 this gives 11 holes, 49.5 drill metres, a volume of 27.5 and a mass of 35.2,
        /// so PFBlasted is 35.2 / 27.5 = 1.28. Because both terms scale with NoOfHoles, it is about
        /// 1.28 for every seq.
        /// </summary>
        public override void SamplePopulate(int seq)
        {
            HoleType = "Hole type " + seq;
            NoOfHoles = 10 + seq;
            BlastholeLength = 4.5;
            DrillingMeters = 4.5 * NoOfHoles;
            BlastHoleVolumeBlasted = 2.5 * NoOfHoles;
            ExplosiveMass = 3.2 * NoOfHoles;
            PFBlasted = ExplosiveMass / BlastHoleVolumeBlasted;
        }

        public override int SampleSize()
        {
            return 4;
        }
    }
}
