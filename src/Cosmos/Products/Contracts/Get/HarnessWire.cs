/*
 * Harness wire product whose only extra is its HarnessWireVariant entries, upcast into a new
 * Variant[] for IVariantableProduct, or null when unset.
 */
using System.Linq;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public class HarnessWire : Product, IVariantableProduct
    {
        public override ProductType Type => ProductType.HarnessWire;

        public HarnessWireVariant[] Variants { get; set; }

        [JsonIgnore]
        Variant[] IVariantableProduct.Variants => Variants?.Select(x => (Variant) x).ToArray();
    }
}
