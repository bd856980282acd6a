/*
 * One measured property of a hole, named by hole and ring, with a string value, time, user and
 * device. The JsonConverter attribute sends reading through HoleMeasurementPostJsonConverter,
 * which compacts and rounds bracketed Collar values.
 */
using System;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Holes.Contracts.Serialization;
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Post
{
    [JsonConverter(typeof(HoleMeasurementPostJsonConverter))]
    public class HoleMeasurementPost
    {
        public string HoleName { get; set; }

        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }
        public HoleMeasurementProperty Property { get; set; }
        public string Value { get; set; }
        public DateTime TimeOccurred { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
    }
}
