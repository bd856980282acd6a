/*
 * Product with Type Unknown and no further members.
 */
namespace Cosmos.Products.Contracts.Get
{
    public class UnknownProduct : Product
    {
        public override ProductType Type => ProductType.Unknown;
    }
}
