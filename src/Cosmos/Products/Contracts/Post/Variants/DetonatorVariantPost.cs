/*
 * One detonator variant: length and integer delay, plus a delay number, delay mean and standard
 * deviation that are excluded from the customer API document.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Products.Contracts.Post.Variants
{
    public class DetonatorVariantPost : VariantPost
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
