/*
 * Holds three numbers that Newtonsoft.Json reads and writes under the short keys "s", "p" and "a".
 */
using Newtonsoft.Json;

namespace Cosmos.ReportingApi.Contracts
{
    public class Bin
    {
        [JsonProperty("s")]
        public double S { get; set; }
        [JsonProperty("p")]
        public double P { get; set; }
        [JsonProperty("a")]
        public double A { get; set; }
    }
}
