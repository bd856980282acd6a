/*
 * Builds a ProcessedHole either from a full UnprocessedHole or from a design-only input hole.
 * Scalar fields are copied and structured parts are taken through DeepCopy. A best-available view
 * is then populated, and an actual view is derived from it. The unprocessed path may also compute
 * an adjusted design length, and it builds one actual deck per measured deck.
 */
using Cosmos.HoleLogic.Calculators;
using System.Linq;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class ProcessedHoleFactory
    {
        private readonly HoleBestAvailableFactory holeBestAvailableFactory;
        private readonly HoleActualFactory holeActualFactory;
        private readonly DeckActualFactory deckActualFactory;
        private readonly HoleLengthCalculator holeLengthCalculator;

        /// <summary>
        /// Each instance creates its own helper factories and calculator; nothing is injected.
        /// </summary>
        public ProcessedHoleFactory()
        {
            holeBestAvailableFactory = new HoleBestAvailableFactory();
            holeActualFactory = new HoleActualFactory();
            deckActualFactory = new DeckActualFactory();
            holeLengthCalculator = new HoleLengthCalculator();
        }

        /// <summary>
        /// A supplied AdjustedDesignLength is kept. The calculator runs only when that value is
        /// null, the hole is not underground and calculateAdjustedDesignLength is true; otherwise a
        /// null stays null.
        /// </summary>
        public virtual ProcessedHole CreateFrom(UnprocessedHole unprocessedHole, bool isUnderground, bool calculateAdjustedDesignLength)
        {
            var adjustedDesignLength = unprocessedHole.AdjustedDesignLength;

            if (adjustedDesignLength is null && !isUnderground && calculateAdjustedDesignLength)
            {
                // Missing design or drill-actual parts pass nulls through the ?. chains instead of
                // throwing.
                adjustedDesignLength = this.holeLengthCalculator.AdjustedDesignLength(
                    unprocessedHole.Design?.Collar?.Z,
                    unprocessedHole.Design?.Angle,
                    unprocessedHole.Design?.Length,
                    unprocessedHole.DrillActual?.Collar?.Z,
                    unprocessedHole.DrillActual?.Angle);
            }
            
            // MeasuredDecks and MeasuredObservationIntervals have no null checks, so a null list
            // makes LINQ throw ArgumentNullException.
            var processedHole = new ProcessedHole
            {
                Id = unprocessedHole.Id,
                Name = unprocessedHole.Name,
                HoleType = unprocessedHole.HoleType,
                MaterialType = unprocessedHole.MaterialType,
                Design = unprocessedHole.Design?.DeepCopy(),
                DesignDecks = unprocessedHole.DesignDecks?.Select(x => x.DeepCopy()).ToList(),
                DesignInitiators = unprocessedHole.DesignInitiators?.Select(x => x.DeepCopy()).ToList(),
                AdjustedDesignLength = adjustedDesignLength,
                DrillActual = unprocessedHole.DrillActual?.DeepCopy(),
                Measured = unprocessedHole.Measured?.DeepCopy(),
                MeasuredDecks = unprocessedHole.MeasuredDecks.Select(x => x.DeepCopy()).ToList(),
                ObservationIntervals = unprocessedHole.MeasuredObservationIntervals.Select(x => x.DeepCopy()).ToList(),
                AllowTruncatedDesign = unprocessedHole.AllowTruncatedDesign,
                DisableChangeDesignRules = unprocessedHole.DisableChangeDesignRules,
                DisableChangeInitiatorDesignRules = unprocessedHole.DisableChangeInitiatorDesignRules,
                GradeZ = unprocessedHole.GradeZ,
                RedrillOfHoleId = unprocessedHole.RedrillOfHoleId
            };

            // Must run before the actual is built, because holeActualFactory reads
            // processedHole.BestAvailable.
            holeBestAvailableFactory.Populate(processedHole, unprocessedHole);

            processedHole.Actual = holeActualFactory.CreateFrom(
                processedHole.BestAvailable,
                processedHole.Measured,
                unprocessedHole.MeasuredDecks);

            // Ordering by Number makes deck numbers 3, 1, 2 produce actual decks 1, 2, 3.
            processedHole.ActualDecks = unprocessedHole.MeasuredDecks
                .OrderBy(x => x.Number)
                .Select(x => deckActualFactory.CreateFrom(x)).ToList();

            return processedHole;
        }

        /// <summary>
        /// Decks, initiators and drill and measured data stay unset, Populate gets no source hole,
        /// and Actual is an empty HoleActual.
        /// </summary>
        public virtual ProcessedHole CreateFrom(DesignInputHole inputHole)
        {
            var processedHole = new ProcessedHole
            {
                Id = inputHole.Id,
                Name = inputHole.Name,
                HoleType = inputHole.HoleType,
                MaterialType = inputHole.MaterialType,
                AllowTruncatedDesign = inputHole.AllowTruncatedDesign,
                Design = inputHole.Design?.DeepCopy()
            };

            holeBestAvailableFactory.Populate(processedHole);

            processedHole.Actual = new HoleActual();

            return processedHole;
        }
    }
}
