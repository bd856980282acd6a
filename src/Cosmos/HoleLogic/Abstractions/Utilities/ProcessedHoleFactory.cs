/*
 * Builds ProcessedHole objects, either from an unprocessed hole with drill and measurement data or
 * from a design-only input hole. Input parts are deep-copied, so changes to the processed hole do
 * not reach the input. BestAvailable is populated before Actual is built, because Actual is
 * derived from it.
 */
using System.Linq;
using Cosmos.HoleLogic.Calculators;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class ProcessedHoleFactory
    {
        private readonly HoleBestAvailableFactory holeBestAvailableFactory;
        private readonly HoleActualFactory holeActualFactory;
        private readonly DeckActualFactory deckActualFactory;
        private readonly HoleLengthCalculator holeLengthCalculator;

        public ProcessedHoleFactory()
        {
            holeBestAvailableFactory = new HoleBestAvailableFactory();
            holeActualFactory = new HoleActualFactory();
            deckActualFactory = new DeckActualFactory();
            holeLengthCalculator = new HoleLengthCalculator();
        }

        /// <summary>
        /// AdjustedDesignLength is computed only when the input has none, the hole is not
        /// underground, and the caller asks for it. Otherwise the input value, possibly null, is
        /// kept. MeasuredDecks is used without a null check, so it must not be null.
        /// </summary>
        public virtual ProcessedHole CreateFrom(UnprocessedHole unprocessedHole, bool isUnderground, bool calculateAdjustedDesignLength)
        {
            // Lazy initialisation of AdjustedDesignLength
            var adjustedDesignLength = unprocessedHole.AdjustedDesignLength;
            if (adjustedDesignLength == null && !isUnderground && calculateAdjustedDesignLength)
            {
                adjustedDesignLength = holeLengthCalculator.AdjustedDesignLength(
                    designCollarZ: unprocessedHole.Design?.Collar?.Z,
                    designAngle: unprocessedHole.Design?.Angle,
                    designLength: unprocessedHole.Design?.Length,
                    actualCollarZ: unprocessedHole.DrillActual?.Collar?.Z,
                    actualAngle: unprocessedHole.DrillActual?.Angle);
            }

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
                AllowTruncatedDesign = unprocessedHole.AllowTruncatedDesign,
                DisableChangeDesignRules = unprocessedHole.DisableChangeDesignRules,
                DisableChangeInitiatorDesignRules = unprocessedHole.DisableChangeInitiatorDesignRules,
                GradeZ = unprocessedHole.GradeZ,
                RedrillOfHoleId = unprocessedHole.RedrillOfHoleId
            };

            // Initialise BestAvailable
            holeBestAvailableFactory.Populate(processedHole, unprocessedHole);

            // Initialise Actual
            processedHole.Actual = holeActualFactory.CreateFrom(processedHole.BestAvailable, processedHole.Measured, unprocessedHole.MeasuredDecks);

            // Initialise ActualDecks
            processedHole.ActualDecks = unprocessedHole.MeasuredDecks.OrderBy(x => x.Number).Select(x => deckActualFactory.CreateFrom(x)).ToList();

            return processedHole;
        }

        /// <summary>
        /// Design-only path: no drill, measured or deck data is copied. Actual is an empty
        /// HoleActual, and ActualDecks is left unset.
        /// </summary>
        public virtual ProcessedHole CreateFrom(DesignInputHole inputHole)
        {
            var ph = new ProcessedHole
            {
                Id = inputHole.Id,
                Name = inputHole.Name,
                HoleType = inputHole.HoleType,
                MaterialType = inputHole.MaterialType,
                AllowTruncatedDesign = inputHole.AllowTruncatedDesign,
                Design = inputHole.Design?.DeepCopy(),
            };

            // This overload of Populate receives only the new hole, because there is no
            // unprocessed hole to read from.
            holeBestAvailableFactory.Populate(ph);
            ph.Actual = new HoleActual();

            return ph;
        }
    }
}
