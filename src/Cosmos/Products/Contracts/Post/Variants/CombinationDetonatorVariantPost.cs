/*
 * One combination detonator variant: a length, integer in-hole and surface delays, and for each
 * delay a mean and standard deviation, plus a delay number string; all but the length and the two
 * delays are excluded from the customer API document.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post.Variants
{
    public class CombinationDetonatorVariantPost : VariantPost
    {
        public decimal Length { get; set; }

        public int InHoleDelay { get; set; }

        public int SurfaceDelay { get; set; }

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
