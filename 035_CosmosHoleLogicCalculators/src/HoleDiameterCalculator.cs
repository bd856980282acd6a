/*
 * Picks a hole diameter in the order measured, drill actual, design. BestActualDiameter covers
 * only the first two and gives null when both are missing.
 */
namespace Cosmos.HoleLogic.Calculators
{
    public class HoleDiameterCalculator
    {
        public virtual decimal? BestDiameter(decimal? designDiameter, decimal? measuredDiameter, decimal? drillActualDiameter)
        {
            return BestActualDiameter(measuredDiameter, drillActualDiameter) ?? designDiameter;
        }

        public virtual decimal? BestActualDiameter(decimal? measuredDiameter, decimal? drillActualDiameter)
        {
            return measuredDiameter ?? drillActualDiameter;
        }
    }
}
