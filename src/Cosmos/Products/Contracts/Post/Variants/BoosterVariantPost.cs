/*
 * One booster variant, given by diameter, length and weight.
 */
namespace Cosmos.Products.Contracts.Post.Variants
{
    public class BoosterVariantPost : VariantPost
    {
        public decimal Diameter { get; set; }

        public decimal Length { get; set; }

        public decimal Weight { get; set; }
    }
}
