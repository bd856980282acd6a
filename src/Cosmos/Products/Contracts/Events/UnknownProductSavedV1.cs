/*
 * Its new Type always reads Unknown, but it hides rather than overrides, so base-typed references
 * see the stored value.
 */
namespace Cosmos.Products.Contracts.Events
{
    public class UnknownProductSavedV1 : ProductSavedV1
    {
        public new ProductType Type => ProductType.Unknown;
    }
}
