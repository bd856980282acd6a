/*
 * Concrete Product of Type Stemming, with no further members.
 */
namespace Cosmos.Products.Contracts.Get
{
    public class Stemming : Product
    {
        public override ProductType Type => ProductType.Stemming;
    }
}
