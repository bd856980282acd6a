using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Get.Variants;
using Newtonsoft.Json.Linq;

namespace Cosmos.Products.Contracts.Events
{
    /// <summary>
    /// Booster saved event carrying its typed variants.
    /// </summary>
    public class BoosterProductSavedV1 : ProductSavedV1
    {
        /// <remarks>
        /// Not delivered to customer, therefore no ExcludeFromApiDocument attribute.
        /// </remarks>
        public EBSType? EBSType { get; set; }

        public BoosterVariant[] Variants { get; set; }
    }
}
