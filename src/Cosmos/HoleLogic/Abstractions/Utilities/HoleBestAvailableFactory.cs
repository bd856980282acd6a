/*
 * Works out a processed hole's best-available diameter, length, angle, collar and breakthrough
 * from its design, measured and drill-actual data. Diameter and length are checked first; a
 * missing value or a zero diameter adds tags and leaves BestAvailable unset. The two-argument
 * Populate runs this check, then copies the adjusted design decks and initiators from the
 * unprocessed hole.
 */
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Calculators;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class HoleBestAvailableFactory
    {
        private readonly HoleAngleCalculator holeAngleCalculator;
        private readonly HoleDiameterCalculator holeDiameterCalculator;
        private readonly HoleLengthCalculator holeLengthCalculator;
        private readonly HoleCollarCalculator holeCollarCalculator;

        public HoleBestAvailableFactory()
        {
            holeAngleCalculator = new HoleAngleCalculator();
            holeDiameterCalculator = new HoleDiameterCalculator();
            holeLengthCalculator = new HoleLengthCalculator();
            holeCollarCalculator = new HoleCollarCalculator();
        }

        public virtual void Populate(ProcessedHole processedHole, UnprocessedHole unprocessedHole)
        {
            // The deck and initiator lists below are set even when this call marks the hole
            // invalid.
            Populate(processedHole);
            processedHole.AdjustedDesignDecks = GetAdjustedDesignOrDesignDecks(unprocessedHole);
            processedHole.AdjustedDesignInitiators = GetAdjustedDesignOrDesignInitiators(unprocessedHole);
        }

        public virtual void Populate(ProcessedHole processedHole)
        {
            var bestDiameter = holeDiameterCalculator.BestDiameter(
                processedHole.Design?.Diameter,
                processedHole.Measured?.Diameter,
                processedHole.DrillActual?.Diameter);
            var bestLength = holeLengthCalculator.BestLength(
                processedHole.Design?.Length,
                processedHole.Measured?.Length,
                processedHole.DrillActual?.Length);

            // A zero diameter gets its own tag, separate from a missing one, and both make the
            // hole invalid below.
            if (!bestDiameter.HasValue)
            {
                processedHole.Tags.Add("invalid_hole_no_diameter");
            }
            else if (bestDiameter.GetValueOrDefault() == 0m)
            {
                processedHole.Tags.Add("zero_diameter");
            }

            if (!bestLength.HasValue)
            {
                processedHole.Tags.Add("invalid_hole_no_length");
            }

            // Tags that were on the hole before this call also count, so a hole that was tagged
            // earlier gets "invalid_hole" and no BestAvailable even when its diameter and length
            // are present.
            if (processedHole.Tags.Any())
            {
                processedHole.Tags.Add("invalid_hole");

                return;
            }

            // Diameter and length are non-null here, because a missing value would have added a
            // tag and returned. The angle uses only design and drill-actual data. Breakthrough
            // prefers the measured flag, then the design flag, and is false when both are absent.
            processedHole.BestAvailable = new HoleBestAvailable
                {
                    Angle = holeAngleCalculator.BestAngle(processedHole.Design?.Angle, processedHole.DrillActual?.Angle),
                    Breakthrough =
                        processedHole.Measured?.Breakthrough ?? processedHole.Design?.Breakthrough ?? false,
                    Diameter = bestDiameter.Value,
                    Length = bestLength.Value,
                    Collar = holeCollarCalculator.BestCollarOptionalZ(
                        processedHole.Design?.Collar,
                        processedHole.Measured?.Collar,
                        processedHole.DrillActual?.Collar)
                };
        }

        private List<DeckDesign> GetAdjustedDesignOrDesignDecks(UnprocessedHole unprocessedHole)
        {
            // Adjusted decks are used only when the list exists and is non-empty. Otherwise the
            // design decks are used, and a null design list gives a new empty list. Each deck goes
            // through DeepCopy into a new list.
            return unprocessedHole.AdjustedDesignDecks?.Any() ?? false ?
                unprocessedHole.AdjustedDesignDecks.Select(x => x.DeepCopy()).ToList() :
                unprocessedHole.DesignDecks?.Select(x => x.DeepCopy()).ToList() ?? new List<DeckDesign>();
        }

        private List<InitiatorDesign> GetAdjustedDesignOrDesignInitiators(UnprocessedHole unprocessedHole)
        {
            // Initiators follow the same rule: a null or empty adjusted list falls back to the
            // design initiators, and if those are null too, the result is an empty list.
            return unprocessedHole.AdjustedDesignInitiators?.Any() ?? false ?
                unprocessedHole.AdjustedDesignInitiators.Select(x => x.DeepCopy()).ToList() :
                unprocessedHole.DesignInitiators?.Select(x => x.DeepCopy()).ToList() ?? new List<InitiatorDesign>();
        }
    }
}
