/*
 * Posted surface connector variant with SurfaceConnectorVariant's five fields and tags; Id,
 * CustomName, IsDeleted and DisplayColor come from VariantPost.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post.Variants
{
    public class SurfaceConnectorVariantPost : VariantPost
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
