using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.Holes.Contracts.Post;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;

namespace Cosmos.XApi
{
    public static class ActualDeckPostDto
    {
        /// <summary>
        /// The actual decks of a hole, numbered from the toe up. A backfill deck at the toe is
        /// number 0, as the platform numbers it; the first loaded deck is number 1. The horizon
        /// is the depth of the deck's top below the collar.
        /// </summary>
        internal static IEnumerable<ActualDeckPost> FromSPHole(SPHole hole)
        {
            List<ActualDeckPost> result = new List<ActualDeckPost>();
            List<HoleLoadingDeck> decks = Enumerable.Reverse(hole.ActualLoading.Decks).ToList();
            int number = decks.Count > 0 && decks[0].IsBackFill ? 0 : 1;
            foreach (HoleLoadingDeck deck in decks)
            {
                ExplResource expl = deck.Explosive;
                if (expl == null)
                    continue;
                result.Add(new ActualDeckPost()
                {
                    HoleName = hole.HoleID,
                    Number = number++,
                    ProductId = expl.CosmosID,
                    VariantId = expl.CosmosVariantID,
                    Length = (decimal)deck.Length,
                    Horizon = (decimal)deck.DeckStart,
                    Weight = (expl.Packaged || expl.Stemming) ? null : (decimal?)deck.Weight,
                    ItemCount = expl.Packaged ? deck.RoundedBIQNItems : (int?)null,
                    NotLoaded = deck.CosmosNotLoaded ?? false,
                    LoadedNotMeasured = deck.CosmosLoadedNotMeasured ?? false,
                });
            }
            return result;
        }

        /// <summary>
        /// Each actual deck's product must be known to the platform. Problems are added to
        /// problems; the result is false when there is any.
        /// </summary>
        public static bool IsValid(SPHole hole, List<string> problems)
        {
            if (!hole.HasActualChargingData())
                return true;
            bool bok = true;
            foreach (ActualDeckPost deck in FromSPHole(hole))
            {
                if (!deck.ProductId.HasValue)
                {
                    problems.Add(string.Format(StrResources.stCosmosDeckActualValidation0Fmt, hole.HoleID, deck.Number));
                    bok = false;
                }
            }
            return bok;
        }
    }
}
