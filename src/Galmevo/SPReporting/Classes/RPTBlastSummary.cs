/*
 * Holds the blast-level totals, averages, volumes and PF values for the reports as plain settable
 * properties; the class computes none of them.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The totals and averages of the blast.</summary>
    public class RPTBlastSummary
    {
        public double AverageBenchHeight { get; set; }
        public double AverageBurden { get; set; }
        public double AverageHoleDepth { get; set; }
        public double AverageSpacing { get; set; }
        public double BlastholeLength { get; set; }
        public double BlastHoleVolumeBlasted { get; set; }
        public double BlastHoleVolumeExc { get; set; }
        public double BlastHoleDesignVolume { get; set; }
        public double BlastHoleDrilledVolume { get; set; }
        public double BlastSurfVolumeBlasted { get; set; }
        public double BlastSurfVolumeExc { get; set; }
        public double DrillingMeters { get; set; }
        /// <summary>
        /// NoOfHoles and NumPotentialMisfires are the only whole-number counts; every other value
        /// is a double.
        /// </summary>
        public int NoOfHoles { get; set; }
        /// <summary>
        /// PF values are stored, not derived from the volumes and explosive totals here, so they
        /// must be updated along with them.
        /// </summary>
        public double PFBlasted { get; set; }
        public double PFExc { get; set; }
        public double PFDesign { get; set; }
        public double PFActual { get; set; }
        public double TotalExplandPrimers { get; set; }
        public double TotalExplosives { get; set; }
        public double TotalStemming { get; set; }
        public double TotalStemmingAlt { get; set; }
        public int NumPotentialMisfires { get; set; }
    }
}
