/*
 * Chooses a hole's collar position from design, measured and drill-actual positions. When the
 * measured collar is approximate, the drill-actual collar wins, then the design collar, then a
 * DeepCopy of the measured collar. Otherwise a DeepCopy of the measured collar wins, then drill
 * actual, then design. Positions are converted with ToPositionOptionalZ(false), and the result is
 * null when all three are null.
 */
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public class HoleCollarCalculator
    {

        public virtual PositionOptionalZ BestCollarOptionalZ(Position designCollar, PositionOptionalZ measuredCollar, Position drillActualCollar)
        {

            if (measuredCollar?.IsApproximate ?? false)
            {
                var collarOptionalZ = BestCollar(designCollar, measuredCollar);
                return drillActualCollar?.ToPositionOptionalZ(false) ?? collarOptionalZ;
            }
            var actualCollarOptionalZ = BestActualCollar(measuredCollar, drillActualCollar) ??
                                        designCollar?.ToPositionOptionalZ(false);
            
            return actualCollarOptionalZ;
        }

        private static PositionOptionalZ BestActualCollar(PositionOptionalZ measuredCollar, Position drillActualCollar)
        {
            return
                measuredCollar?.DeepCopy()
                ?? drillActualCollar?.ToPositionOptionalZ(false);
        }

        private static PositionOptionalZ BestCollar(Position designCollar, PositionOptionalZ measuredCollar)
        {
            return 
                designCollar?.ToPositionOptionalZ(false)
                ?? measuredCollar?.DeepCopy();
        }
    }
}
