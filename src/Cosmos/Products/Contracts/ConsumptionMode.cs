/*
 * Consumption modes as integers: Unknown -1, None 0, Unit 1, and Roll implicitly 2.
 */
namespace Cosmos.Products.Contracts
{
    public enum ConsumptionMode
    {
        Unknown = -1,
        None = 0,
        Unit = 1,
        Roll
    }
}
