/*
 * DrillDataPost variant that gives the hole path as length, bearing and angle; Order -2 writes
 * these after the -3 base fields.
 */
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Post
{
    public class CollarBearingDrillDataPost : DrillDataPost
    {
        [JsonProperty(Order = -2)]
        public decimal Length { get; set; }

        [JsonProperty(Order = -2)]
        public decimal Bearing { get; set; }

        [JsonProperty(Order = -2)]
        public decimal Angle { get; set; }
    }
}
