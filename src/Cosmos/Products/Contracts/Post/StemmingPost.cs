/*
 * Stemming product request: the shared fields with Type fixed to Stemming.
 */
namespace Cosmos.Products.Contracts.Post
{
    public class StemmingPost : ProductPost
    {
        public override ProductType Type => ProductType.Stemming;
    }
}
