/*
 * Chooses a hole diameter by priority, measured first, then drill actual, then design; null only
 * when all three are null.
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
