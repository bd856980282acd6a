/*
 * Saved-product event for surface connectors, adding only their SurfaceConnectorVariant array.
 */
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class SurfaceConnectorProductSavedV1 : ProductSavedV1
    {
        public SurfaceConnectorVariant[] Variants { get; set; }
    }
}
