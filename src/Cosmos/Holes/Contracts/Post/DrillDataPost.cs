/*
 * Abstract base for one drill record: hole and ring names, record type, collar, diameter, redrill
 * links, drill and operator names and timestamps. It cannot be created directly, so the
 * JsonConverter attribute routes reading through DrillDataPostJsonConverter.
 * CollarBearingDrillDataPost and CollarToeDrillDataPost add the path.
 */
using System;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Holes.Contracts.Serialization;
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Post
{
    [JsonConverter(typeof(DrillDataPostJsonConverter))]
    public abstract class DrillDataPost
    {
        /// <summary>
        /// Newtonsoft writes lower Order first, so these -3 fields lead, then subclass fields at
        /// -2, then the unordered rest.
        /// </summary>
        [JsonProperty(Order = -3)]
        public string HoleName { get; set; }

        [JsonProperty(Order = -3)]
        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }

        [JsonProperty(Order = -3)]
        public DrillDataType Type { get; set; }

        [JsonProperty(Order = -3)]
        public PositionPost Collar { get; set; }

        public decimal Diameter { get; set; }
        public string RedrillOf { get; set; }

        [MiningMethodSpecific("underground")]
        public string RedrillOfRing { get; set; }

        public string DrillName { get; set; }

        public string DrillOperator { get; set; }

        [DrillDataTypeRequired(RequiredType = DrillDataType.Actual)]
        public decimal? AveragePenetrationRate { get; set; }

        public DateTime TimeOccurred { get; set; }

        [DrillDataTypeRequired(RequiredType = DrillDataType.Actual)]
        public DateTime? StartTime { get; set; }

        [DrillDataTypeRequired(RequiredType = DrillDataType.Actual)]
        public DateTime? EndTime { get; set; }
    }
}
