/*
 * One detonating cord variant: a roll length and its consumption mode.
 */
namespace Cosmos.Products.Contracts.Post.Variants
{
    public class DetonatingCordVariantPost : VariantPost
    {
        public decimal RollLength { get; set; }

        public ConsumptionMode ConsumptionMode { get; set; }
    }
}
