/*
 * Detonator variant with Length and an int Delay left untagged, while DelayNumber, DelayMean and
 * DelayStdDev carry the "customer" tag.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Get.Variants
{
    public class DetonatorVariant : Variant
    {
        public decimal Length { get; set; }

        public int Delay { get; set; }

        [ExcludeFromApiDocument("customer")]
        public string DelayNumber { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal DelayMean { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal DelayStdDev { get; set; }
    }
}
