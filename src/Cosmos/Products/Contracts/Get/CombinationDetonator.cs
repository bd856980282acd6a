/*
 * Combination detonator product. The interface view upcasts its CombinationDetonatorVariant items
 * into a fresh Variant[], or gives null when Variants is null.
 */
using System.Linq;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public class CombinationDetonator : Product, IVariantableProduct
    {
        public override ProductType Type => ProductType.CombinationDetonator;

        public CombinationDetonatorVariant[] Variants { get; set; }

        [JsonIgnore]
        Variant[] IVariantableProduct.Variants => Variants?.Select(x => (Variant) x).ToArray();
    }
}
