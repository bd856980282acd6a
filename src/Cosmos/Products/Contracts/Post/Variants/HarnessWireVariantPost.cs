/*
 * One harness wire variant, adding a length to VariantPost.
 */
namespace Cosmos.Products.Contracts.Post.Variants
{
    public class HarnessWireVariantPost : VariantPost
    {
        public decimal Length { get; set; }
    }
}
