/*
 * A restriction on a product: a restriction type and its string value.
 */
namespace Cosmos.Products.Contracts
{
    public class ProductRestriction
    {
        public ProductRestrictionType Type { get; set; }

        public string Value { get; set; }
    }
}
