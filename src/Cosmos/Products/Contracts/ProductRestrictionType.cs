/*
 * Restriction targets; after Unknown at -1, Country is 0 and Site is 1.
 */
namespace Cosmos.Products.Contracts
{
    public enum ProductRestrictionType
    {
        Unknown = -1,
        Country,
        Site
    }
}
