/*
 * Drill record that gives the hole by collar and toe positions; its second constructor turns a
 * collar-bearing record plus a toe point into this form.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using Newtonsoft.Json;

    public class CollarToeDrillData : DrillData
    {
        [JsonProperty(Order = -2)]
        public Position Toe { get; set; }

        public CollarToeDrillData()
        {
        }

        /// <summary>
        /// Copies identity, naming, timing and redrill fields from x and takes the toe from p.
        /// Length, Bearing and Angle are dropped, and fields not assigned here, such as SiteId,
        /// StartTime, EndTime and AveragePenetrationRate, keep their defaults. Both x.Collar and p
        /// must be non-null.
        /// </summary>
        public CollarToeDrillData(CollarBearingDrillData x, IPosition p)
        {
            // A new Position is built rather than sharing x.Collar, so later edits to either
            // record don't reach the other.
            Collar = new Position { X = x.Collar.X, Y = x.Collar.Y, Z = x.Collar.Z };
            Diameter = x.Diameter;

            DrillName = x.DrillName;
            HoleName = x.HoleName;
            RingName = x.RingName;
            DrillOperator = x.DrillOperator;
            HoleId = x.HoleId;
            Id = x.Id;
            PlanId = x.PlanId;
            RedrillOfHoleId = x.RedrillOfHoleId;
            RedrillOfHoleName = x.RedrillOfHoleName;
            RedrillOfRingName = x.RedrillOfRingName;
            TimeOccurred = x.TimeOccurred;
            TimeReceived = x.TimeReceived;
            Type = x.Type;

            Toe = new Position { X = p.X, Y = p.Y, Z = p.Z };
        }
    }
}
