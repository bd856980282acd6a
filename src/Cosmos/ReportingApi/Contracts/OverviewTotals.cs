/*
 * Collects plan-wide overview totals in one flat record. It holds hole counts by status, wetness,
 * temperature band and breakthrough compliance; drilled, measured and designed lengths; bulk and
 * packaged weights; a penetration rate; redrill figures; and backfill lengths and weights. Every
 * field is a non-nullable number, so any total left unset reads as 0.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class OverviewTotals
    {
        /// <summary>
        /// Holes, HolesDesigned and HolesViable are separate counts, and nothing here keeps them
        /// consistent with each other.
        /// </summary>
        public int Holes { get; set; }
        public int HolesDesigned { get; set; }
        public int HolesViable { get; set; }

        public decimal LengthDrilled { get; set; }
        public decimal LengthMeasured { get; set; }
        public decimal LengthFirstMeasured { get; set; }

        public int HolesDrillActual { get; set; }

        public decimal LengthAdjustedDesign { get; set; }
        public decimal LengthDesigned { get; set; }

        public decimal LengthDesignDrilled { get; set; }
        public decimal LengthAdjustedDesignDrilled { get; set; }

        /// <summary>
        /// This int count sits apart from DrillActualAveragePenetrationRate below, which holds the
        /// rate itself as a decimal.
        /// </summary>
        public int HolesDrillActualAveragePenetrationRate { get; set; }
        public int HolesMeasured { get; set; }
        public int HolesPartiallyLoaded { get; set; }
        public int HolesFullyLoaded { get; set; }
        public int HolesStemmed { get; set; }
        public int HolesBackfillTriggered { get; set; }
        public int HolesBackfillLoaded { get; set; }
        public int HolesNotDrilled { get; set; }
        public int HolesAbandoned { get; set; }
        public int HolesConflictingMeasurements { get; set; }
        public int HolesPotentialMisfire { get; set; }
        public int HolesBlocked { get; set; }
        public int HolesWet { get; set; }
        public int HolesWetSides { get; set; }
        public int HolesDry { get; set; }

        /// <summary>
        /// The five temperature bands are separate ints, and their sum is not tied to Holes here.
        /// </summary>
        public int HolesTemperatureCold { get; set; }
        public int HolesTemperatureWarm { get; set; }
        public int HolesTemperatureHot { get; set; }
        public int HolesTemperatureVeryHot { get; set; }
        public int HolesTemperatureExtreme { get; set; }

        /// <summary>
        /// Breakthrough counts split twice: first into design breakthrough and non-breakthrough,
        /// then each of those into compliant and non-compliant. For example, 10 breakthrough holes
        /// might show as 7 compliant and 3 non-compliant, but the type does not enforce that the
        /// parts add up.
        /// </summary>
        public int HolesDesignBreakthrough { get; set; }
        public int HolesDesignNonBreakthrough { get; set; }
        public int HolesDesignBreakthroughCompliant { get; set; }
        public int HolesDesignBreakthroughNonCompliant { get; set; }
        public int HolesDesignNonBreakthroughCompliant { get; set; }
        public int HolesDesignNonBreakthroughNonCompliant { get; set; }

        /// <summary>
        /// These are the same six weight totals as in LoadingQuantityTotals, in the same order.
        /// </summary>
        public decimal DesignBulkWeight { get; set; }
        public decimal AdjustedDesignBulkWeight { get; set; }
        public decimal ActualBulkWeight { get; set; }
        public decimal DesignPackagedWeight { get; set; }
        public decimal AdjustedDesignPackagedWeight { get; set; }
        public decimal ActualPackagedWeight { get; set; }

        public decimal DrillActualAveragePenetrationRate { get; set; }

        /// <summary>
        /// The three redrill fields are declared decimal, while the other hole counts in this type
        /// are int.
        /// </summary>
        public decimal HolesRedrilled { get; set; }
        public decimal HolesRedrillOf { get; set; }
        public decimal HolesNotRedrilled { get; set; }

        /// <summary>
        /// Backfill is reported as a length and as a potential weight, each for the triggered and
        /// the loaded state.
        /// </summary>
        public decimal LengthBackfillTriggered { get; set; }
        public decimal LengthBackfillLoaded { get; set; }
        public decimal BackfillTriggeredPotentialExplosiveWeight { get; set; }
        public decimal BackfillLoadedPotentialExplosiveWeight { get; set; }
    }
}
