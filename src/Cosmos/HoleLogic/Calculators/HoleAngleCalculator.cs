/*
 * Picks a hole angle: the drill's actual angle when set, otherwise the design angle.
 */
namespace Cosmos.HoleLogic.Calculators
{
    public class HoleAngleCalculator
    {
        public virtual decimal? BestAngle(decimal? designAngle, decimal? drillActualAngle)
        {
            return drillActualAngle ?? designAngle;
        }
    }
}
