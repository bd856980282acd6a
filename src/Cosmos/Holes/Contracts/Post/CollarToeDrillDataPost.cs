/*
 * DrillDataPost variant giving the path as a toe position, written after base fields.
 */
using Newtonsoft.Json;

namespace Cosmos.Holes.Contracts.Post
{
    public class CollarToeDrillDataPost : DrillDataPost
    {
        [JsonProperty(Order = -2)]
        public PositionPost Toe { get; set; }
    }
}
