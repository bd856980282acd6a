/*
 * Drill record that describes the hole by collar, length, bearing and angle, on top of the shared
 * DrillData fields.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using Newtonsoft.Json;

    public class CollarBearingDrillData : DrillData
    {
        /// <summary>
        /// Json.NET sorts properties by Order, treating a missing Order as -1, so these -2 fields
        /// come after the base fields at -3 and before the unordered ones.
        /// </summary>
        [JsonProperty(Order = -2)]
        public decimal Length { get; set; }

        [JsonProperty(Order = -2)]
        public decimal? Bearing { get; set; }

        [JsonProperty(Order = -2)]
        public decimal? Angle { get; set; }
    }
}
