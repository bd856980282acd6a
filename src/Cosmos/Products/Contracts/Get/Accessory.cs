/*
 * Concrete Product whose only addition is a fixed Type of ProductType.Accessory.
 */
namespace Cosmos.Products.Contracts.Get
{
    public class Accessory : Product
    {
        public override ProductType Type => ProductType.Accessory;
    }
}
