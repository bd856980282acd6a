/*
 * Turns a measured deck into an actual deck. The length calculator returns a length and a flag
 * saying whether it was inferred, and the flag decides which length property is set. Not-loaded
 * decks keep only the number, the length and the not-loaded flag; other decks also get the horizon
 * and the product, weight, variant and item-count data.
 */
using Cosmos.HoleLogic.Calculators;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class DeckActualFactory
    {
        private readonly DeckMeasuredLengthCalculator deckMeasuredLengthCalculator;

        public DeckActualFactory()
        {
            deckMeasuredLengthCalculator = new DeckMeasuredLengthCalculator();
        }

        public virtual DeckActual CreateFrom(DeckMeasured deckMeasured)
        {
            var deckLength = deckMeasuredLengthCalculator.Calculate(
                out var deckLengthInferred,
                deckMeasured.Horizon,
                deckMeasured.Length,
                deckMeasured.LoadedNotMeasuredLength,
                deckMeasured.NotLoaded);

            var deckActual = new DeckActual { Number = deckMeasured.Number };

            // Only one of the two length properties is set, so a reader can tell an inferred
            // length from a measured one.
            if (deckLengthInferred)
            {
                deckActual.InferredLength = deckLength;
            }
            else
            {
                deckActual.Length = deckLength;
            }

            // The early return means a not-loaded deck never gets a horizon or any loading data.
            if (deckMeasured.NotLoaded)
            {
                deckActual.NotLoaded = true;

                return deckActual;
            }

            deckActual.Horizon = deckMeasured.Horizon;
            // Any LoadedNotMeasuredLength value, zero included, marks the deck as loaded but not
            // measured.
            deckActual.LoadedNotMeasured = deckMeasured.LoadedNotMeasuredLength.HasValue;
            deckActual.ProductId = deckMeasured.ProductId;
            deckActual.Weight = deckMeasured.Weight;
            deckActual.VariantId = deckMeasured.VariantId;
            deckActual.ItemCount = deckMeasured.ItemCount;

            return deckActual;
        }
    }
}
