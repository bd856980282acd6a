/*
 * Base class for request bodies. The attribute routes deserialization through
 * SiteConfigPostJsonConverter, and Order -2 serializes Type first.
 */
using Newtonsoft.Json;

namespace Cosmos.SiteConfig.Contracts.Post
{
    [JsonConverter(typeof(SiteConfigPostJsonConverter))]
    public abstract class SiteConfigPost
    {
        [JsonProperty(Order = -2)]
        public abstract SiteConfigType Type { get; }
    }
}
