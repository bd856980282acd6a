/*
 * Exposes a product's variants as the base Variant array, kept out of JSON by JsonIgnore.
 */
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json;

namespace Cosmos.Products.Contracts.Get
{
    public interface IVariantableProduct
    {
        [JsonIgnore]
        Variant[] Variants { get; }
    }
}
