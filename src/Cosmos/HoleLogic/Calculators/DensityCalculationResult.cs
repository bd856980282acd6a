/*
 * Outcome codes of a density calculation; the scaled-depth-of-burial calculator uses a density
 * only when the result is Success.
 */
namespace Cosmos.HoleLogic.Calculators
{
    public enum DensityCalculationResult
    {
        DensityUnknown,
        Success,
        ExceedsCriticalDensity,
        ProductDiameterOutOfRange,
        DeckHeightOutOfDensityTable,
        HoleDiameterBelowMinDiameter,
        ExceedsMaxVerticalChargeLength
    }
}
