/*
 * Saved-product event for combination detonators, adding their CombinationDetonatorVariant array
 * to the shared fields.
 */
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class CombinationDetonatorProductSavedV1 : ProductSavedV1
    {
        public CombinationDetonatorVariant[] Variants { get; set; }
    }
}
