/*
 * Posted form of a packaged variant: Diameter, Length and Weight as decimals.
 */
namespace Cosmos.Products.Contracts.Post.Variants
{
    public class PackagedVariantPost : VariantPost
    {
        public decimal Diameter { get; set; }

        public decimal Length { get; set; }

        public decimal Weight { get; set; }
    }
}
