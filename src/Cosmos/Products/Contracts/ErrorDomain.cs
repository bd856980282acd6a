/*
 * A single domain name, Products, set by nameof to its own identifier.
 */
namespace Cosmos.Products.Contracts
{
    public static class ErrorDomain
    {
        public const string Products = nameof(Products);
    }
}
