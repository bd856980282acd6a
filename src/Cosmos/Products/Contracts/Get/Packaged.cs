/*
 * Packaged product with strength, density, Cpex and Idex data, plus PackagedVariant entries.
 */
using System.Linq;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public class Packaged : Product, IVariantableProduct
    {
        public override ProductType Type => ProductType.Packaged;

        /// <summary>
        /// Unlike the members below, this one has no "customer" tag.
        /// </summary>
        public int RelativeWeightStrength { get; set; }
        
        [ExcludeFromApiDocument("customer")]
        public decimal Density { get; set; }

        [ExcludeFromApiDocument("customer")]
        public Cpex Cpex { get; set; }
        
        [ExcludeFromApiDocument("customer")]
        public Idex Idex { get; set; }

        public PackagedVariant[] Variants { get; set; }

        /// <summary>
        /// Because the array is new, replacing an element of the returned Variant[] leaves Variants
        /// unchanged, though both arrays share the same objects.
        /// </summary>
        [JsonIgnore]
        Variant[] IVariantableProduct.Variants => Variants?.Select(x => (Variant) x).ToArray();
    }
}
