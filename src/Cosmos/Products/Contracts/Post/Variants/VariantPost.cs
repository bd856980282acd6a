/*
 * Base for posted variants. Id is nullable, so a post may omit it, and unlike Variant there is no
 * DisplayName or CalculatedName.
 */
using System;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Post.Variants
{
    public abstract class VariantPost
    {
        [JsonProperty(Order = -2)]
        public Guid? Id { get; set; }

        [JsonProperty(Order = -2)]
        public string CustomName { get; set; }

        public bool IsDeleted { get; set; }

        public string DisplayColor { get; set; }
    }
}
