/*
 * Saved-product event for Msc products, adding only their MscVariant array.
 */
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class MscProductSavedV1: ProductSavedV1
    {
        public MscVariant[] Variants { get; set; }
    }
}
