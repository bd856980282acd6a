/*
 * Holds the Rosin-Rammler curve parameters; the Newtonsoft attributes give the JSON names n and c.
 */
using Newtonsoft.Json;

namespace Cosmos.ReportingApi.Contracts;

public class RosinRammler
{
    [JsonProperty("n")]
    public double N { get; set; }
    [JsonProperty("c")]
    public double C { get; set; }
}
