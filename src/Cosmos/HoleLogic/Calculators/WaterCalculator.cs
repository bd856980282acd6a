/*
 * Derives water height and wet-sides length in a hole from measured depths. Each result is a
 * reference length minus the measured depth, or 0 when the depth is absent or not less than that
 * reference.
 */
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public class WaterCalculator
    {
        public virtual decimal CalculateAmountOfWater(
            HoleBestAvailable bestAvailable,
            HoleMeasured measured,
            IReadOnlyList<DeckMeasured> measuredDecks)
        {
            var noWater = measured?.DepthToWater == null;
            if (noWater)
                return 0;
            
            decimal? finalMeasuredWaterHeight = bestAvailable?.Length;
            // When WaterAfterDeck is set, that deck's horizon replaces the hole length. If no deck
            // has that number, the height becomes null, the comparison is false and the result is
            // 0.
            if (measured.WaterAfterDeck.HasValue)
                finalMeasuredWaterHeight = measuredDecks.FirstOrDefault(x => x.Number == measured.WaterAfterDeck)?.Horizon;

            return measured.DepthToWater < finalMeasuredWaterHeight ? finalMeasuredWaterHeight.Value - measured.DepthToWater.Value : 0;
        }

        public virtual decimal CalculateLengthOfWetSides(HoleBestAvailable bestAvailable, HoleMeasured measured)
        {
            // A null DepthToWetSides or length makes the comparison false, giving 0; for example,
            // length 12 and depth 9 give 3.
            return measured.DepthToWetSides < bestAvailable?.Length ? bestAvailable.Length - measured.DepthToWetSides.Value : 0;
        }
    }
}
