/*
 * Saved-product event for harness wire, adding only its variant array.
 */
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class HarnessWireProductSavedV1 : ProductSavedV1
    {
        public HarnessWireVariant[] Variants { get; set; }
    }
}
