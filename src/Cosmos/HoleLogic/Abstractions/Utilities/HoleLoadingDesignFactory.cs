/*
 * Collects a processed hole's id, tags and its adjusted design decks, initiators and charges into
 * a new loading design.
 */
namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class HoleLoadingDesignFactory
    {
        public virtual HoleLoadingDesign CreateFrom(ProcessedHole processedHole)
        {
            return new HoleLoadingDesign
            {
                Id = processedHole.Id,
                DesignDecks = processedHole.AdjustedDesignDecks,
                DesignInitiators = processedHole.AdjustedDesignInitiators,
                DesignCharges = processedHole.AdjustedDesignCharges,
                Tags = processedHole.Tags
            };
        }
    }
}
