/*
 * Saved-product event for wireless assemblies; EBSType is not nullable here, so it defaults to
 * Other (0).
 */
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class WirelessAssemblyProductSavedV1 : ProductSavedV1
    {
        public EBSType EBSType { get; set; }
    }
}
