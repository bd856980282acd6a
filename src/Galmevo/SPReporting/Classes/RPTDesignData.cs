/*
 * Holds the design values used in the reports in two parallel sets, a primary set and a
 * Bulk-prefixed set. Each has nominal burden, spacing, angle, subdrill, bench height, target PF
 * and stemming, their max and min limits, side angle limits, backfill and redrill tolerances, and
 * a drill name and diameter. Two loading tolerances shared by both sets close the list. The class
 * only stores values; it does no checking or calculation.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The blast's design values (primary and bulk defaults) with their limits and tolerances.</summary>
    public class RPTDesignData
    {
        /// <summary>
        /// Nominal values of the primary set; each has a Max and a Min partner below, and nothing
        /// here checks that a nominal value lies between them.
        /// </summary>
        public double Burden { get; set; }
        public double Spacing { get; set; }
        public double Angle { get; set; }
        public double Subdrill { get; set; }
        public double BenchHeight { get; set; }
        public double TargetPF { get; set; }
        public double Stemming { get; set; }
        /// <summary>
        /// Upper limits of the primary set; side angle has limits only, with no nominal value.
        /// </summary>
        public double MaxBurden { get; set; }
        public double MaxSpacing { get; set; }
        public double MaxAngle { get; set; }
        public double MaxSubdrill { get; set; }
        public double MaxBenchHeight { get; set; }
        public double MaxTargetPF { get; set; }
        public double MaxStemming { get; set; }
        public double MaxSideAngle { get; set; }
        /// <summary>
        /// Lower limits of the primary set, in the same order as the upper limits above.
        /// </summary>
        public double MinBurden { get; set; }
        public double MinSpacing { get; set; }
        public double MinAngle { get; set; }
        public double MinSubdrill { get; set; }
        public double MinBenchHeight { get; set; }
        public double MinTargetPF { get; set; }
        public double MinStemming { get; set; }
        public double MinSideAngle { get; set; }
        /// <summary>
        /// Tolerances and drill of the primary set; DrillName is the only text value in it.
        /// </summary>
        public double BackfillTolerance { get; set; }
        public double RedrillTolerance { get; set; }
        public string DrillName { get; set; }
        public double DrillDiameter { get; set; }
        /// <summary>
        /// The Bulk-prefixed properties repeat the primary set field for field, so a new design
        /// value needs adding to both sets, to the long constructor's parameters and to its
        /// assignments.
        /// </summary>
        public double BulkBurden { get; set; }
        public double BulkSpacing { get; set; }
        public double BulkAngle { get; set; }
        public double BulkSubdrill { get; set; }
        public double BulkBenchHeight { get; set; }
        public double BulkTargetPF { get; set; }
        public double BulkStemming { get; set; }
        public double BulkMaxBurden { get; set; }
        public double BulkMaxSpacing { get; set; }
        public double BulkMaxAngle { get; set; }
        public double BulkMaxSubdrill { get; set; }
        public double BulkMaxBenchHeight { get; set; }
        public double BulkMaxTargetPF { get; set; }
        public double BulkMaxStemming { get; set; }
        public double BulkMaxSideAngle { get; set; }
        public double BulkMinBurden { get; set; }
        public double BulkMinSpacing { get; set; }
        public double BulkMinAngle { get; set; }
        public double BulkMinSubdrill { get; set; }
        public double BulkMinBenchHeight { get; set; }
        public double BulkMinTargetPF { get; set; }
        public double BulkMinStemming { get; set; }
        public double BulkMinSideAngle { get; set; }
        public double BulkBackfillTolerance { get; set; }
        public double BulkRedrillTolerance { get; set; }
        public string BulkDrillName { get; set; }
        public double BulkDrillDiameter { get; set; }
        /// <summary>
        /// These two close the list and have no Bulk counterpart.
        /// </summary>
        public double LoadingTolerancePc { get; set; }
        public double NewDeckTolerance { get; set; }

        /// <summary>
        /// Leaves every number at 0 and both drill names null.
        /// </summary>
        public RPTDesignData()
        {
        }

        /// <summary>
        /// Takes all 56 values positionally in declaration order: the primary nominal values, max
        /// limits, min limits, tolerances and drill, then the same for Bulk, then the two loading
        /// tolerances. Since nearly all are doubles, swapped arguments still compile, so callers
        /// must follow this order exactly.
        /// </summary>
        public RPTDesignData(double burden, double spacing, double angle, double subdrill, double benchHeight, double targetPF, double stemming, double maxBurden, double maxSpacing, double maxAngle, double maxSubdrill, double maxBenchHeight, double maxTargetPF, double maxStemming, double maxSideAngle, double minBurden, double minSpacing, double minAngle, double minSubdrill, double minBenchHeight, double minTargetPF, double minStemming, double minSideAngle, double backfillTolerance, double redrillTolerance, string drillName, double drillDiameter, double bulkBurden, double bulkSpacing, double bulkAngle, double bulkSubdrill, double bulkBenchHeight, double bulkTargetPF, double bulkStemming, double bulkMaxBurden, double bulkMaxSpacing, double bulkMaxAngle, double bulkMaxSubdrill, double bulkMaxBenchHeight, double bulkMaxTargetPF, double bulkMaxStemming, double bulkMaxSideAngle, double bulkMinBurden, double bulkMinSpacing, double bulkMinAngle, double bulkMinSubdrill, double bulkMinBenchHeight, double bulkMinTargetPF, double bulkMinStemming, double bulkMinSideAngle, double bulkBackfillTolerance, double bulkRedrillTolerance, string bulkDrillName, double bulkDrillDiameter, double loadingTolerancePc, double newDeckTolerance)
        {
            Burden = burden;
            Spacing = spacing;
            Angle = angle;
            Subdrill = subdrill;
            BenchHeight = benchHeight;
            TargetPF = targetPF;
            Stemming = stemming;
            MaxBurden = maxBurden;
            MaxSpacing = maxSpacing;
            MaxAngle = maxAngle;
            MaxSubdrill = maxSubdrill;
            MaxBenchHeight = maxBenchHeight;
            MaxTargetPF = maxTargetPF;
            MaxStemming = maxStemming;
            MaxSideAngle = maxSideAngle;
            MinBurden = minBurden;
            MinSpacing = minSpacing;
            MinAngle = minAngle;
            MinSubdrill = minSubdrill;
            MinBenchHeight = minBenchHeight;
            MinTargetPF = minTargetPF;
            MinStemming = minStemming;
            MinSideAngle = minSideAngle;
            BackfillTolerance = backfillTolerance;
            RedrillTolerance = redrillTolerance;
            DrillName = drillName;
            DrillDiameter = drillDiameter;
            // Bulk assignments mirror the primary ones above one for one.
            BulkBurden = bulkBurden;
            BulkSpacing = bulkSpacing;
            BulkAngle = bulkAngle;
            BulkSubdrill = bulkSubdrill;
            BulkBenchHeight = bulkBenchHeight;
            BulkTargetPF = bulkTargetPF;
            BulkStemming = bulkStemming;
            BulkMaxBurden = bulkMaxBurden;
            BulkMaxSpacing = bulkMaxSpacing;
            BulkMaxAngle = bulkMaxAngle;
            BulkMaxSubdrill = bulkMaxSubdrill;
            BulkMaxBenchHeight = bulkMaxBenchHeight;
            BulkMaxTargetPF = bulkMaxTargetPF;
            BulkMaxStemming = bulkMaxStemming;
            BulkMaxSideAngle = bulkMaxSideAngle;
            BulkMinBurden = bulkMinBurden;
            BulkMinSpacing = bulkMinSpacing;
            BulkMinAngle = bulkMinAngle;
            BulkMinSubdrill = bulkMinSubdrill;
            BulkMinBenchHeight = bulkMinBenchHeight;
            BulkMinTargetPF = bulkMinTargetPF;
            BulkMinStemming = bulkMinStemming;
            BulkMinSideAngle = bulkMinSideAngle;
            BulkBackfillTolerance = bulkBackfillTolerance;
            BulkRedrillTolerance = bulkRedrillTolerance;
            BulkDrillName = bulkDrillName;
            BulkDrillDiameter = bulkDrillDiameter;
            // Assigned last, matching their place at the end of the parameter list.
            LoadingTolerancePc = loadingTolerancePc;
            NewDeckTolerance = newDeckTolerance;
        }
    }
}
