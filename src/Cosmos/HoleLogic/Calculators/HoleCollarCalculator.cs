using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public class HoleCollarCalculator
    {
        public virtual PositionOptionalZ BestCollarOptionalZ(Position designCollar, PositionOptionalZ measuredCollar, Position drillActualCollar)
        {
            // rule: due to bad initial hole mapping we want to make measured weaker than designed but also more strict overall (use ordinary approach)
            if (measuredCollar?.IsApproximate == true)
            {
                // EXP-3386: design should overtake measured if stronger
                var bestCollar = BestCollar(designCollar, measuredCollar);

                return drillActualCollar?.ToPositionOptionalZ(false) ?? bestCollar;
            }

            // Otherwise the order is measured, then drill actual, then design.
            var bestActualCollar = BestActualCollar(measuredCollar, drillActualCollar);
            return bestActualCollar ?? designCollar?.ToPositionOptionalZ(false);
        }

        // Expanded to include drill actual with zeroed z if measured do not exist
        // We don't want to reset actual since we lose audit as drills tries to set
        private static PositionOptionalZ BestActualCollar(PositionOptionalZ measuredCollar, Position drillActualCollar)
        {
            // Drill actual positions are converted with false, so z may be unset.
            return measuredCollar?.DeepCopy() ?? drillActualCollar?.ToPositionOptionalZ(false);
        }

        private static PositionOptionalZ BestCollar(Position designCollar, PositionOptionalZ measuredCollar)
        {
            return designCollar?.ToPositionOptionalZ(false) ?? measuredCollar?.DeepCopy();
        }
    }
}
