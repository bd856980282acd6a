/*
 * Variant with two int delays, InHoleDelay and SurfaceDelay, each paired with Mean and StdDev
 * decimals; those four statistics and DelayNumber carry the "customer" tag.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Get.Variants
{
    public class CombinationDetonatorVariant : Variant
    {
        public decimal Length { get; set; }

        public int InHoleDelay { get; set; }

        public int SurfaceDelay { get; set; }

        /// <summary>
        /// A string, not a number type, so its values need not be numeric.
        /// </summary>
        [ExcludeFromApiDocument("customer")]
        public string DelayNumber { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal InHoleDelayMean { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal InHoleDelayStdDev { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal SurfaceDelayMean { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal SurfaceDelayStdDev { get; set; }
    }
}
