/*
 * Saved-product event for detonating cord, adding a decimal CoreLoad, zero unless set, and the
 * cord variants.
 */
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class DetonatingCordProductSavedV1 : ProductSavedV1
    {
        public decimal CoreLoad { get; set; }
        public DetonatingCordVariant[] Variants { get; set; }
    }
}
