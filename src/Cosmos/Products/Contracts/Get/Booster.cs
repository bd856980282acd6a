/*
 * Booster product whose typed variants also feed the IVariantableProduct view.
 */
using System.Linq;
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public class Booster : Product, IVariantableProduct
    {
        public override ProductType Type => ProductType.Booster;

        [ExcludeFromApiDocument("customer")]
        public EBSType? EBSType { get; set; }

        public BoosterVariant[] Variants { get; set; }

        /// <summary>
        /// Builds a new Variant[] holding the same variant objects, or returns null when Variants
        /// is null; JsonIgnore keeps it out of the JSON.
        /// </summary>
        [JsonIgnore]
        Variant[] IVariantableProduct.Variants => Variants?.Select(x => (Variant) x).ToArray();
    }
}
