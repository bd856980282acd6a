/*
 * Rewrites a hole's deck list so that the wet-sides length plus a dry buffer, measured by summing
 * deck lengths in list order, is loaded with the wet-sides product. ApplyWetSidesDecks finds the
 * deck that crosses that boundary and converts the explosive decks wholly inside it. It then
 * splits, converts or keeps the crossing deck according to the minimum deck length. Calculate
 * merges wet-sides decks whose numbers follow one another, recomputes their weight and renumbers
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Utilities;

namespace Cosmos.HoleLogic.Calculators
{
    public class WetSidesDecksCalculator
    {
        /// <summary>
        /// Comparisons against the minimum deck length allow this slack; every weight recomputed
        /// here uses a loading factor of 1.
        /// </summary>
        private static readonly decimal LengthEqualTolerance = 0.001m;
        private static readonly decimal DefaultLoadingFactor = 1;
        private readonly WetSides wetSides;
        private readonly LogicProductSet logicProductSet;
        private readonly PlanSettings planSettings;
        private readonly LogicOptions logicOptions;

        public WetSidesDecksCalculator(WetSides wetSides, LogicProductSet logicProductSet, PlanSettings planSettings, LogicOptions logicOptions)
        {
            this.logicOptions = logicOptions;
            this.wetSides = wetSides;
            this.logicProductSet = logicProductSet;
            this.planSettings = planSettings;
        }

        /// <summary>
        /// Returns the input list itself when validation fails. Otherwise each merged deck takes
        /// the lowest number of its group, the summed length and IsVariable if any member had it.
        /// </summary>
        public List<DeckDesign> Calculate(List<DeckDesign> decks, DesignAdjustmentsHole hole)
        {
            var wetSidesDeckProduct = logicProductSet.GetDeckProduct(wetSides.ProductId);
            if (!Validate(decks, hole, wetSidesDeckProduct))
                return decks;

            var applyDecks = ApplyWetSidesDecks(decks, hole, wetSidesDeckProduct);
            var wetSidesGroups = new List<IEnumerable<DeckDesign>>();
            // Decks with the wet-sides product, whether converted here or already present, are
            // grouped with the predicate that a deck's number is one more than the previous
            // deck's.
            var consecutiveWetSidesDecks = applyDecks
                .Where(x => x.ProductId == wetSides.ProductId);
            if (consecutiveWetSidesDecks.Any())
            {
                wetSidesGroups = consecutiveWetSidesDecks
                    .GroupWhile((prev, current) => prev.Number + 1 == current.Number)
                    .ToList();
            }

            var combinedWetSidesDecks = wetSidesGroups.Select(consecutiveDecks =>
            {
                var totalLength = consecutiveDecks.Sum(x => x.Length);
                
                return new DeckDesign
                {
                    Number = consecutiveDecks.Min(x => x.Number),
                    ProductId = this.wetSides.ProductId,
                    Length = totalLength,
                    Weight = BulkProductCalculator.CalculateDeckWeight(hole, wetSidesDeckProduct, totalLength, DefaultLoadingFactor, logicOptions),
                    IsVariable = consecutiveDecks.Any(x => x.IsVariable)
                };
            });

            // Sorting by number after the merged decks are added puts each one where its group
            // started.
            applyDecks = applyDecks.Except(wetSidesGroups.SelectMany(x => x)).ToList();
            applyDecks.AddRange(combinedWetSidesDecks);
            applyDecks = applyDecks.OrderBy(x => x.Number).ToList();
            // Numbering restarts at 0 when a backfill deck is present and at 1 otherwise, which
            // also closes gaps left by merging and by the number shift from splitting.
            var index = applyDecks.Any(x => x.IsBackfill) ? 0 : 1;
            applyDecks.ForEach(x => x.Number = index++);
            return applyDecks;
        }
        
        public List<DeckDesign> ApplyWetSidesDecks(
            List<DeckDesign> decks, DesignAdjustmentsHole hole, DeckProduct wetSidesDeckProduct)
        {
            var effectiveLengthOfWetSides = hole.Actual.LengthOfWetSides + wetSides.DryBuffer;

            DeckDesign targetDeck = null;
            DeckDesign wetSidesDeck = null;
            DeckDesign deckAboveTargetDeck = null;
            decimal wetSidesDeckLength;
            var decksBelowTargetDeck = new List<DeckDesign>();
            decimal cumulativeLength = 0;
            // The first deck whose running total exceeds the wet length is the crossing deck, and
            // the decks before it lie wholly inside the wet zone. Example: lengths 2, 3 and 4 with
            // a wet length of 3 and a buffer of 1 give 4, so the second deck crosses.
            foreach (var deck in decks)
            {
                cumulativeLength += deck.Length;
                if (cumulativeLength > effectiveLengthOfWetSides)
                {
                    targetDeck = deck.DeepCopy();
                    break;
                }
                decksBelowTargetDeck.Add(deck);
            }

            // If no deck crosses, every deck is wet. A backfill crossing deck returns the list
            // unchanged, and an inert one is kept while only the decks below are converted.
            if (targetDeck == null) return UpdateDecksBelowTargetDeck();
            if (targetDeck.IsBackfill) return decks;
            var targetDeckProduct = logicProductSet.GetDeckProduct(targetDeck.ProductId);
            
            // In the example, the wet part of the crossing deck is 4 − 2 = 2 and its dry part is 3
            // − 2 = 1.
            wetSidesDeckLength = effectiveLengthOfWetSides - decksBelowTargetDeck.Sum(x => x.Length);
            var dryDeckLength = targetDeck.Length - wetSidesDeckLength;

            var minimumDeckLength = planSettings.MinimumDeckLengthWetSidesRules;

            if (targetDeckProduct.IsInert) return UpdateDecksBelowTargetDeck();

            // A minimum of about zero always splits the crossing deck at the boundary.
            if (minimumDeckLength < LengthEqualTolerance)
            {
                UpdateDecks();
                return UpdateDecksBelowTargetDeck();
            }

            // If the dry part or the whole deck is below the minimum, the whole crossing deck
            // becomes wet-sides; with a minimum of 1.5, the example's dry part of 1 qualifies. An
            // explosive deck above absorbs the dry part, so the crossing deck shrinks to 2 and
            // that deck grows by 1.
            if (dryDeckLength - minimumDeckLength < -LengthEqualTolerance ||
                targetDeck.Length - minimumDeckLength < -LengthEqualTolerance)
            {
                targetDeck.ProductId = wetSides.ProductId;
                var (deckAbove, deckAboveProduct) = GetDeckByNumber(decks, targetDeck.Number + 1);
                if (deckAboveProduct?.IsExplosive == true)
                {
                    targetDeck.Length -= dryDeckLength;
                    deckAboveTargetDeck = deckAbove.DeepCopy();
                    deckAboveTargetDeck.Length += dryDeckLength;
                    deckAboveTargetDeck.Weight = BulkProductCalculator.CalculateDeckWeight(hole, deckAboveProduct, deckAboveTargetDeck.Length, DefaultLoadingFactor, logicOptions);
                }
                targetDeck.Weight = BulkProductCalculator.CalculateDeckWeight(hole, wetSidesDeckProduct, targetDeck.Length, DefaultLoadingFactor, logicOptions);
            }
            else
            {
                // Otherwise the deck is split only when the wet part meets the minimum or the deck
                // below is explosive, which makes that deck wet-sides so that Calculate merges it
                // with the new piece. In any other case the crossing deck is kept.
                var (_, deckBelowAboveProduct) = GetDeckByNumber(decks, targetDeck.Number - 1);
                if (wetSidesDeckLength - minimumDeckLength > -LengthEqualTolerance || 
                    deckBelowAboveProduct?.IsExplosive == true)
                {
                    UpdateDecks();
                }
            }

            return UpdateDecksBelowTargetDeck();

            // Splits the crossing deck: a wet-sides deck takes its number and the wet length, and
            // the dry remainder moves up one number. Nothing happens when the wet part is zero, as
            // when the boundary falls exactly at a deck end.
            void UpdateDecks()
            {
                if (wetSidesDeckLength > 0)
                {
                    wetSidesDeck = new DeckDesign
                    {
                        Number = targetDeck.Number,
                        ProductId = this.wetSides.ProductId,
                        Length = wetSidesDeckLength,
                        Weight = BulkProductCalculator.CalculateDeckWeight(hole, wetSidesDeckProduct, wetSidesDeckLength, DefaultLoadingFactor, logicOptions),
                    };
                        
                    targetDeck.Number++;
                    targetDeck.Length = dryDeckLength;
                    targetDeck.Weight = BulkProductCalculator.CalculateDeckWeight(hole, targetDeckProduct, dryDeckLength, DefaultLoadingFactor, logicOptions);
                }
            }

            // Converts explosive decks below the crossing deck and leaves the others, including
            // decks whose product is not found. It then adds the new or changed decks and copies
            // of the original decks numbered above the highest one placed. After a split, that
            // highest number is the wet-sides deck's, so the original crossing deck is not added
            // twice.
            List<DeckDesign> UpdateDecksBelowTargetDeck()
            {
                decksBelowTargetDeck = decksBelowTargetDeck.Select(x =>
                {
                    var xDeepCopy = x.DeepCopy();
                    if (logicProductSet.GetDeckProduct(xDeepCopy.ProductId)?.IsExplosive ?? false)
                    {
                        xDeepCopy.ProductId = wetSides.ProductId;
                        xDeepCopy.Weight = BulkProductCalculator.CalculateDeckWeight(hole, wetSidesDeckProduct, xDeepCopy.Length, DefaultLoadingFactor, logicOptions);
                    }
                    return xDeepCopy;
                }).ToList();
                var availableDecks = new List<DeckDesign>(decksBelowTargetDeck) {wetSidesDeck, targetDeck, deckAboveTargetDeck}.Where(x => x != null).ToList();
                var maxDeckNumber = wetSidesDeck?.Number ?? availableDecks.Max(x => x.Number);
                availableDecks.AddRange(decks.Where(x => x.Number > maxDeckNumber)
                    .Select(x => x.DeepCopy()));
                return availableDecks;
            }
        }

        /// <summary>
        /// The existing unknown-density tag is checked before the product's density mode, so a hole
        /// already marked is not tagged again.
        /// </summary>
        private bool Validate(List<DeckDesign> decks, DesignAdjustmentsHole hole, DeckProduct wetSidesDeckProduct)
        {
            if (!decks.Any())
                return false;
            
            if (hole.Actual.LengthOfWetSides == 0)
                return false;

            if (planSettings.MinimumDeckLengthWetSidesRules < 0)
            {
                hole.Tags.Add("invalid_min_deck_length_wet_sides_rules");
                return false;
            }

            if (wetSidesDeckProduct == null)
            {
                hole.Tags.Add("product_unavailable");
                return false;
            }

            if (hole.Tags.Contains("invalid_design_density_unknown"))
                return false;
            
            if (wetSidesDeckProduct.DensityMode == DensityMode.Unknown)
            {
                hole.Tags.Add("invalid_design");
                hole.Tags.Add("invalid_design_density_unknown");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns both values as null when no deck has the number, so the callers' IsExplosive
        /// checks read as false.
        /// </summary>
        private (DeckDesign deck, DeckProduct deckProduct) GetDeckByNumber(List<DeckDesign> decks, int deckNumber)
        {
            var deck = decks.FirstOrDefault(x => x.Number == deckNumber);
            if (deck == null)
                return (null, null);
            var deckProduct = logicProductSet.GetDeckProduct(deck.ProductId);
            return (deck, deckProduct);
        }
    }
}
