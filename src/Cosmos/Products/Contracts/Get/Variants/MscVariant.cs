/*
 * Msc variant: an int Delay plus tagged decimal DelayMean and DelayStdDev; MscVariantPost mirrors
 * it.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Get.Variants
{
    public class MscVariant : Variant
    {
        public int Delay { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal DelayMean { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal DelayStdDev { get; set; }
    }
}
