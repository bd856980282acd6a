/*
 * Detonating cord product with a single decimal CoreLoad beside its variants, which the
 * IVariantableProduct view returns as a new base-typed array.
 */
using System.Linq;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public class DetonatingCord : Product, IVariantableProduct
    {
        public override ProductType Type => ProductType.DetonatingCord;

        public decimal CoreLoad { get; set; }

        public DetonatingCordVariant[] Variants { get; set; }

        [JsonIgnore]
        Variant[] IVariantableProduct.Variants => Variants?.Select(x => (Variant) x).ToArray();
    }
}
