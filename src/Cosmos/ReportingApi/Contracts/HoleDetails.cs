/*
 * Gathers everything known about one hole into one record: identity and redrill link, design
 * attributes, blast actuals, drill actuals, best-available values and timestamps. Many flags are
 * ints rather than bools, some nullable and some not, so a missing value is distinct from zero
 * only where the type allows null.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleDetails
    {
        /*Basic Information*/
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid PlanId { get; set; }
        public string Ring { get; set; }
        /// <summary>
        /// The original plan, name and ring are kept beside the current ones, so the two sets can
        /// differ.
        /// </summary>
        public Guid OriginalPlanId { get; set; }
        public string OriginalName { get; set; }
        public string OriginalRing { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        /// <summary>
        /// The redrill link carries the other hole's name alongside its nullable id.
        /// </summary>
        public Guid? RedrillOfHoleId { get; set; }
        public string RedrillOfHoleName { get; set; }
        /*Design Attributes*/
        public decimal? GradeZ { get; set; }
        public decimal? DesignDiameter { get; set; }
        public decimal? DesignLength { get; set; }
        public decimal? DesignAngle { get; set; }
        public decimal? DesignBearing { get; set; }
        public decimal? DesignX { get; set; }
        public decimal? DesignY { get; set; }
        public decimal? DesignZ { get; set; }
        public string DesignComment { get; set; }
        public int? DesignBreakthrough { get; set; }
        /*Blast Attributes*/
        public decimal? ActualDiameter { get; set; }
        public decimal? ActualLength { get; set; }
        public decimal? ActualFirstLength { get; set; }
        public decimal? ActualX { get; set; }
        public decimal? ActualY { get; set; }
        public decimal? ActualZ { get; set; }
        public int? ActualCollarIsApproximate { get; set; }
        public decimal? ActualTemperature { get; set; }
        public decimal? ActualDepthToWater { get; set; }
        /// <summary>
        /// ActualAmountOfWater and ActualLengthOfWetSides are non-nullable, unlike the depth fields
        /// next to them, so they read zero when not set.
        /// </summary>
        public decimal ActualAmountOfWater { get; set; }
        public decimal? ActualDepthToWetSides { get; set; }
        public decimal ActualLengthOfWetSides { get; set; }
        public decimal? ActualDepthToFirstIntercept { get; set; }
        public string ActualComment { get; set; }
        public int? ActualWet { get; set; }
        /// <summary>
        /// NotDrilled, Abandoned, PotentialMisfire and Blocked are non-nullable ints. ActualWet,
        /// ActualBreakthrough and ActualWaterAfterDeck may be null.
        /// </summary>
        public int ActualNotDrilled { get; set; }
        public int ActualAbandoned { get; set; }
        public int ActualPotentialMisfire { get; set; }
        public int? ActualBreakthrough { get; set; }
        public int? ActualWaterAfterDeck { get; set; }
        public int ActualBlocked { get; set; }

        /*Drill Attributes*/
        public decimal? AdjustedDesignLength { get; set; }
        public decimal? DrillActualDiameter { get; set; }
        public decimal? DrillActualLength { get; set; }
        public decimal? DrillActualAngle { get; set; }
        public decimal? DrillActualBearing { get; set; }
        public decimal? DrillActualX { get; set; }
        public decimal? DrillActualY { get; set; }
        public decimal? DrillActualZ { get; set; }
        /// <summary>
        /// Start and end times are both nullable, so computing a duration needs both checked first.
        /// </summary>
        public DateTime? DrillActualStartTime { get; set; }
        public DateTime? DrillActualEndTime { get; set; }
        public decimal? DrillActualAveragePenetrationRate { get; set; }
        /*Best Available*/
        public decimal? BestAvailableX { get; set; }
        public decimal? BestAvailableY { get; set; }
        public decimal? BestAvailableZ { get; set; }
        public int? BestAvailableCollarIsApproximate { get; set; }
        public decimal? BestAvailableDiameter { get; set; }
        public decimal? BestAvailableLength { get; set; }
        public decimal? BestAvailableAngle { get; set; }
        public decimal? BestAvailableBearing { get; set; }
        public int? BestAvailableBreakthrough { get; set; }
        /*Metadata*/
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public DateTime LatestEventTime { get; set; }
        }
}
