/*
 * Posted form of an Msc variant, matching MscVariant's Delay, DelayMean and DelayStdDev and their
 * tags.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post.Variants
{
    public class MscVariantPost : VariantPost
    {
        public int Delay { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal DelayMean { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal DelayStdDev { get; set; }
    }
}
