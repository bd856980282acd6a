/*
 * Holds the Swebrec curve parameters; the Newtonsoft attributes give the JSON names x, m and b.
 */
using Newtonsoft.Json;

namespace Cosmos.ReportingApi.Contracts;

public class Swebrec
{
    [JsonProperty("x")]
    public double X { get; set; }
    [JsonProperty("m")]
    public double M { get; set; }
    [JsonProperty("b")]
    public double B { get; set; }
}
