/*
 * A zero initiator depth needs only the surface tail. Otherwise the depth is increased by the
 * in-hole tube wastage fraction and the surface tail is added.
 */
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public class InitiatorProductMinimumLengthCalculator
    {
        public decimal Calculate(decimal initiatorDepth, PlanSettings planSetting)
        {
            if (initiatorDepth == decimal.Zero)
            {
                return planSetting.SurfaceTailLength;
            }
            return (decimal.One + planSetting.InholeTubeWastage) * initiatorDepth + planSetting.SurfaceTailLength;
        }
    }
}
