using Cosmos.Holes.Contracts.Post;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using System;

namespace Cosmos.XApi
{
    public static class DeckDesignPostDto
    {
        /// <summary>
        /// One designed deck. Packaged products are sent by item count, stemming by length only,
        /// bulk products by weight as well. A product without a catalogue id goes as an empty id.
        /// numDecks (the deck count of the loading) does not change a single deck's values.
        /// </summary>
        public static DeckDesignPost FromLoadingDeck(HoleLoadingDeck deck, int numDecks)
        {
            ExplResource expl = deck.Explosive;
            return new DeckDesignPost
            {
                ProductId = expl?.CosmosID ?? Guid.Empty,
                VariantId = expl?.CosmosVariantID,
                Length = (decimal)deck.Length,
                Weight = expl == null || expl.Packaged || expl.Stemming ? null : (decimal?)deck.Weight,
                ItemCount = expl != null && expl.Packaged ? deck.RoundedBIQNItems : 0,
                IsVariable = deck.Variable,
                IsBackfill = deck.IsBackFill
            };
        }
    }
}
