using System;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get.Variants
{
    /// <summary>
    /// Base for variants as read. Its Id is required, whereas in VariantPost it may be null; Order
    /// -2 fields are written first.
    /// </summary>
    public abstract class Variant
    {
        [JsonProperty(Order = -2)]
        public Guid Id { get; set; }

        /// <summary>
        /// Variant name (custom or calculated) or (default) product name if there's no custom/calculated variant name.
        /// </summary>
        [JsonProperty(Order = -2)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Kept apart from CustomName, and DisplayName is chosen from the two.
        /// </summary>
        [JsonProperty(Order = -2)]
        public string CalculatedName { get; set; }

        [JsonProperty(Order = -2)]
        public string CustomName { get; set; }

        public bool IsDeleted { get; set; }

        public string DisplayColor { get; set; }
    }
}
