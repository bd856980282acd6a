/*
 * Product entry inside SiteProductsSavedV1 with VariantLink children; JsonProperty pins
 * lower-camel names such as id, so renaming the C# properties leaves the JSON unchanged.
 */
using Newtonsoft.Json;
using System;

namespace Cosmos.Products.Contracts.Events
{
    public class ProductLink
    {
        [JsonProperty("id")] public Guid Id { get; set; }
        [JsonProperty("isDeleted")] public bool IsDeleted { get; set; }
        [JsonProperty("dateModified")]
        public DateTime DateModified { get; set; }
        [JsonProperty("variants")]
        public VariantLink[] Variants { get; set; }
    }
}
