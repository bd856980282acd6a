/*
 * Request contract for an accessory product: the shared ProductPost fields with Type fixed to
 * Accessory.
 */
namespace Cosmos.Products.Contracts.Post
{
    public class AccessoryPost : ProductPost
    {
        public override ProductType Type => ProductType.Accessory;
    }
}
