/*
 * Surface connector product whose SurfaceConnectorVariant entries reach IVariantableProduct as a
 * new Variant[], or null when unset.
 */
using System.Linq;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public class SurfaceConnector : Product, IVariantableProduct
    {
        public override ProductType Type => ProductType.SurfaceConnector;

        public SurfaceConnectorVariant[] Variants { get; set; }

        [JsonIgnore]
        Variant[] IVariantableProduct.Variants => Variants?.Select(x => (Variant) x).ToArray();
    }
}
