/*
 * Density modes numbered from Unknown at -1 through CalculatedUsingTable at 2.
 */
namespace Cosmos.Products.Contracts
{
    public enum DensityMode
    {
        Unknown = -1,
        Nominal = 0,
        Calculated = 1,
        CalculatedUsingTable = 2,
    }
}
