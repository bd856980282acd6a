/*
 * Saved-product event for stemming, adding nothing to the shared base fields.
 */
namespace Cosmos.Products.Contracts.Events
{
    public class StemmingProductSavedV1 : ProductSavedV1
    {
    }
}
