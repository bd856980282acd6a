/*
 * Variant entry inside ProductLink, with JSON names pinned to lower-camel id and isDeleted.
 */
using Newtonsoft.Json;
using System;

namespace Cosmos.Products.Contracts.Events
{
    public class VariantLink
    {
        [JsonProperty("id")] public Guid Id { get; set; }
        [JsonProperty("isDeleted")] public bool IsDeleted { get; set; }
    }
}
