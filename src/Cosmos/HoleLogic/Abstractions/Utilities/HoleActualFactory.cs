/*
 * Builds the actual-hole record from the measured hole. It copies the measured fields directly and
 * asks the water calculator for two values: the amount of water, which draws on the best-available
 * hole, the measurement and the measured decks, and the length of wet sides, which draws on the
 * best-available hole and the measurement.
 */
using System.Collections.Generic;
using Cosmos.HoleLogic.Calculators;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class HoleActualFactory
    {
        private readonly WaterCalculator waterCalculator;

        public HoleActualFactory()
        {
            waterCalculator = new WaterCalculator();
        }

        public virtual HoleActual CreateFrom(HoleBestAvailable bestAvailable, HoleMeasured measured, IReadOnlyList<DeckMeasured> measuredDecks)
        {
            // With no measurement, a blank HoleActual is returned and the water calculator is
            // never called.
            if (measured == null)
            {
                return new HoleActual();
            }

            return new HoleActual
                {
                    AmountOfWater = waterCalculator.CalculateAmountOfWater(bestAvailable, measured, measuredDecks),
                    DepthToWater = measured.DepthToWater,
                    Diameter = measured.Diameter,
                    Length = measured.Length,
                    NotDrilled = measured.NotDrilled,
                    Abandoned = measured.Abandoned,

                    DepthToWetSides = measured.DepthToWetSides,
                    LengthOfWetSides = waterCalculator.CalculateLengthOfWetSides(bestAvailable, measured),

                    Collar = measured.Collar,
                    DepthToFirstIntercept = measured.DepthToFirstIntercept,
                    Wet = measured.Wet,
                    Blocked = measured.Blocked,
                    Breakthrough = measured.Breakthrough,
                    WaterAfterDeck = measured.WaterAfterDeck
                };
        }
    }
}
