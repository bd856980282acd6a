/*
 * Shared base for drill records of a hole: identity, naming, collar position, redrill links,
 * drill, operator and timing. DrillDataArray holds a list typed as this abstract base, so its
 * items are subclasses such as CollarBearingDrillData and CollarToeDrillData. The JsonConverter
 * attribute sends Json.NET reading and writing of DrillData values through DrillDataJsonConverter.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;
    using System.Collections.Generic;
    using Cosmos.Contracts.Api.Swagger;
    using Cosmos.Holes.Contracts.Serialization;
    using Newtonsoft.Json;

    /// <summary>
    /// Json.NET cannot construct an abstract type by itself, so DrillData values go through the
    /// converter named here.
    /// </summary>
    [JsonConverter(typeof(DrillDataJsonConverter))]
    public abstract class DrillData
    {
        /// <summary>
        /// -3 is the lowest Order in these records, so the identifying fields come first. Subclass
        /// fields at -2 follow, then properties with no Order.
        /// </summary>
        [JsonProperty(Order = -3)]
        public Guid Id { get; set; }

        [JsonProperty(Order = -3)]
        public Guid SiteId { get; set; }

        [JsonProperty(Order = -3)]
        public Guid PlanId { get; set; }

        [JsonProperty(Order = -3)]
        public Guid HoleId { get; set; }

        [JsonProperty(Order = -3)]
        public string HoleName { get; set; }

        [JsonProperty(Order = -3)]
        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }

        [JsonProperty(Order = -3)]
        public DrillDataType Type { get; set; }

        [JsonProperty(Order = -3)]
        public Position Collar { get; set; }

        public decimal? Diameter { get; set; }

        /// <summary>
        /// Obsolete does not stop Json.NET from serializing it, so it is still written. HoleActual
        /// has its own NotDrilled.
        /// </summary>
        [Obsolete]
        public bool NotDrilled { get; set; }

        public Guid? RedrillOfHoleId { get; set; }

        public string RedrillOfHoleName { get; set; }

        [MiningMethodSpecific("underground")]
        public string RedrillOfRingName { get; set; }

        public string DrillName { get; set; }

        public string DrillOperator { get; set; }

        public DateTime TimeOccurred { get; set; }

        public DateTime TimeReceived { get; set; }

        public decimal? AveragePenetrationRate { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }
    }

    public class DrillDataArray
    {
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<DrillData> DrillData { get; set; } = new List<DrillData>();
    }
}
