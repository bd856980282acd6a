/*
 * Water conditions from Dry at 0 through Wet at 2, with Unknown at -1.
 */
namespace Cosmos.Products.Contracts
{
    public enum SuitableForWaterState
    {
        Unknown = -1,
        Dry = 0,
        Dewatered = 1,
        Wet = 2
    }
}
