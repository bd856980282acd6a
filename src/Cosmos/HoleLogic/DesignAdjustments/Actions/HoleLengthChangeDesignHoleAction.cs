/*
 * Rebuilds a hole's adjusted deck design from length-based ranges. Apply takes the hole's length
 * without backfill and picks the first range containing it. It then scales each deck of that range
 * between its start and end lengths, works out item counts or weights from the deck's product, and
 * can rework the result for wet sides. Validate checks that the ranges are contiguous, that each
 * range's deck lengths add up to its bounds, and that loading factors and wet-side settings are in
 * range. Apply assumes Ranges and their decks have no null elements, which Validate rejects.
 * DeepCopy gives an independent action with copied ranges and wet-side settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.Calculators;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
    /// <summary>
    /// Action used to describe how a hole's design should be changed. A list of <see cref="ChangeDesignRange"/> work as
    /// a lookup into the product database to get what products each hole is to be loaded with depending on its length.
    /// </summary>
    public class HoleLengthChangeDesignHoleAction : IHoleAction
    {
        /// <summary>
        /// When a range's start and end differ by less than this, Apply treats the range as
        /// zero-width and uses an interpolation fraction of 0 rather than dividing by a near-zero
        /// span.
        /// </summary>
        private static readonly decimal FractionOfRangeLengthEqualTolerance = 0.001m;

        /// <summary>
        /// A 1 cm margin that Validate allows when comparing deck lengths against range bounds and
        /// when comparing deck length sums against those bounds.
        /// </summary>
        private static readonly decimal LengthEqualToleranceMeters = 0.01m;

        public string Name => "HoleLengthChangeDesign";

        public HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeDesign;
        /// <summary>
        /// Validate requires these to be contiguous and in ascending order: each range covers
        /// lengths above StartLength up to and including EndLength.
        /// </summary>
        public ChangeDesignRange[] Ranges { get; set; }
        /// <summary>
        /// Optional; when null, Apply never reworks decks for wet sides and Validate allows
        /// packaged products.
        /// </summary>
        public WetSides WetSides { get; set; }

        /// <summary>
        /// Forwards the interface call to the public Apply with the same arguments.
        /// </summary>
        void IHoleAction.Apply(
            DesignAdjustmentsHole hole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet,
            LogicOptions logicOptions)
        {
            Apply(hole, planSettings, logicProductSet, logicOptions);
        }

        public void Apply(DesignAdjustmentsHole hole, PlanSettings planSettings, LogicProductSet logicProductSet, LogicOptions logicOptions)
        {
            // The backfill length is left out here, so ranges are matched against the loaded
            // length only.
            decimal holeLength = hole.BestLengthMinusBackfillLength;
            // With no ranges the hole is left untouched and gets no tags, unlike the case where no
            // range matches.
            if (Ranges == null || !Ranges.Any())
            {
                return;
            }

            // Picks the first range with StartLength < length <= EndLength. For ranges (5, 10] and
            // (10, 15], a length of 10 picks the first range and 10.01 picks the second. A length
            // of exactly 5 matches neither unless an earlier range ends at 5.
            var range = Ranges.FirstOrDefault(o => WithinTolerance(holeLength, o.StartLength, o.EndLength));
            // The existing decks are kept and the hole is only tagged, so later steps can see why
            // the design was not changed.
            if (range == null)
            {
                hole.Tags.Add("invalid_design");
                hole.Tags.Add("invalid_design_no_range_found_for_hole_length");
                return;
            }

            // This is set only after a range has matched, and it stays set even if some deck
            // products turn out to be missing below.
            hole.DisableSingleDeckVariation = true;

            var decks = new List<DeckDesign>();

            // Add backfill decks
            if (hole.HasBackfillDeck && hole.OverdrillLength > 0.0m)
            {
                // When HasBackfillDeck is set, the first adjusted deck is taken to be the backfill
                // deck. That same object is reused with its length reset to the overdrill length.
                // If there is no overdrill length, or it is zero, the new design has no backfill
                // deck.
                var backfillDeck = hole.AdjustedDesignDecks[0];
                backfillDeck.Length = hole.OverdrillLength.Value;
                decks.Add(backfillDeck);
            }

            // Get linear fraction between range length
            var r1 = Math.Abs(range.StartLength - range.EndLength) < FractionOfRangeLengthEqualTolerance ? 0.0m : (holeLength - range.StartLength) / (range.EndLength - range.StartLength);

            // r1 is the hole's position within the range. For a range (10, 20] and a hole length
            // of 14, r1 = (14 - 10) / (20 - 10) = 0.4. A deck set to 2 m at the start and 7 m at
            // the end then gets 2 + 5 * 0.4 = 4 m. Deck numbers count from 1, and the reused
            // backfill deck keeps its own number.
            var deckNumber = 1;
            // Only the first deck whose start and end lengths differ by more than 1 cm is flagged
            // as variable. Any later deck that also changes length gets IsVariable = false.
            var variable = false;
            foreach (var deck in range.Decks)
            {
                // A deck whose product is not in the set is tagged and skipped, and deckNumber
                // does not advance, so the remaining decks stay numbered without gaps.
                var deckProduct = logicProductSet.GetDeckProduct(deck.ProductId, deck.VariantId);

                if (deckProduct == null)
                {
                    // Missing product, mark and continue
                    hole.Tags.Add("product_unavailable");
                    continue;
                }

                // Non-exact interpolation between deck's lengths
                var deckLength = deck.StartDeckLength + ((deck.EndDeckLength - deck.StartDeckLength) * r1);

                var deckIsVariable = false;
                // A deck with the same length at both ends of the range never counts as variable.
                if (!variable && Math.Abs(deck.StartDeckLength - deck.EndDeckLength) > 0.01m)
                {
                    deckIsVariable = true;
                    variable = true;
                }

                var deckDesign = new DeckDesign
                {
                    IsVariable = deckIsVariable,
                    Length = deckLength,
                    Number = deckNumber++,
                    ProductId = deck.ProductId,
                    VariantId = deck.VariantId,
                    LoadingFactor = deck.LoadingFactor,
                };

                // Packaged products are counted in items from the interpolated length and loading
                // factor, and their weight follows from that count. Bulk products get their weight
                // straight from the length, the loading factor and the hole.
                if (deckProduct.IsPackaged)
                {
                    deckDesign.ItemCount = PackagedProductCalculator.CalculateItemCount(deckProduct, deckDesign.Length, deckDesign.LoadingFactor);
                    deckDesign.Weight = PackagedProductCalculator.CalculateWeight(deckProduct, deckDesign.ItemCount);
                }
                else
                {
                    deckDesign.Weight = BulkProductCalculator.CalculateDeckWeight(hole, deckProduct, deckDesign.Length, deckDesign.LoadingFactor, logicOptions);
                }

                decks.Add(deckDesign);
            }

            // Wet-side rework happens only when WetSides is configured and the hole's actual wet
            // length is over its wet tolerance, with a missing tolerance treated as 0. The
            // calculator gets the whole list, backfill included, and its result replaces that
            // list.
            if (WetSides != null && hole.Actual.LengthOfWetSides > hole.WetTolerance.GetValueOrDefault())
            {
                var wetSidesCalculator = new WetSidesDecksCalculator(WetSides, logicProductSet, planSettings, logicOptions);
                decks = wetSidesCalculator.Calculate(decks, hole);
            }

            // The hole's decks are replaced only here, so each early return above leaves the
            // existing design unchanged.
            hole.AdjustedDesignDecks = decks;
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns false with a message for the first one that
        /// fails. On success errorMessage is null.
        /// </summary>
        public bool Validate(LogicProductSet logicProductSet, out string errorMessage)
        {
            if (Ranges == null || !Ranges.Any())
            {
                errorMessage = $"{nameof(Ranges)} must not be null or empty in action '{Name}'.";
                return false;
            }

            if (Ranges.Any(range => range == null))
            {
                errorMessage = $"{nameof(Ranges)} must not contain null elements in action '{Name}'.";
                return false;
            }

            // Because this starts at 0, the contiguity check is skipped for the first range. It is
            // also skipped after any range that ends at 0.
            decimal lastEndLength = 0.0m;
            int rangeIndex = 0;
            foreach (ChangeDesignRange range in Ranges)
            {
                if (range.Decks == null || range.Decks.Length == 0)
                {
                    errorMessage = $"{nameof(range.Decks)} must not be null or empty in range {rangeIndex} of action '{Name}'.";
                    return false;
                }

                if (range.Decks.Any(deck => deck == null))
                {
                    errorMessage = $"{nameof(range.Decks)} must not contain null elements in range {rangeIndex} of action '{Name}'.";
                    return false;
                }

                if (range.StartLength < 0)
                {
                    errorMessage = $"{nameof(range.StartLength)} must be greater than or equal to zero (0) in range {rangeIndex} of action '{Name}'. (Found {range.StartLength})";
                    return false;
                }

                if (range.EndLength < 0)
                {
                    errorMessage = $"{nameof(range.EndLength)} must be greater than or equal to zero (0) in range {rangeIndex} of action '{Name}'. (Found {range.EndLength})";
                    return false;
                }

                if (range.StartLength > range.EndLength)
                {
                    errorMessage = $"{nameof(range.StartLength)} must be less than or equal to {nameof(range.EndLength)} in range {rangeIndex} of action '{Name}'. (Found {range.StartLength} > {range.EndLength})";
                    return false;
                }

                if (lastEndLength > 0)
                {
                    // A gap between ranges fails here. For example, (0, 5] followed by (6, 12]
                    // leaves lengths between 5 and 6 with no range.
                    if (range.StartLength > lastEndLength)
                    {
                        errorMessage = $"Range {rangeIndex} is not contiguous with range {rangeIndex - 1} in action '{Name}'. {nameof(range.StartLength)} must be equal to {nameof(range.EndLength)} of previous range. (Found {range.StartLength} > {lastEndLength})";
                        return false;
                    }

                    // Overlapping ranges fail here. With overlap, the first-match lookup in Apply
                    // would hide part of the later range.
                    if (range.StartLength < lastEndLength)
                    {
                        errorMessage = $"Range {rangeIndex} is not contiguous with range {rangeIndex - 1} in action '{Name}'. {nameof(range.EndLength)} must be equal to {nameof(range.EndLength)} of previous range. (Found {range.StartLength} < {lastEndLength})";
                        return false;
                    }
                }

                // Deck start lengths must add up to the range start, and deck end lengths to the
                // range end, each within 1 cm. That way the interpolated decks fill the hole's
                // length. For a range 10 to 20 with decks 4→8 and 6→12, a hole of 15 gives r1 =
                // 0.5 and decks of 6 m and 9 m, which total 15 m.
                decimal sumOfDeckStartLengths = 0.0m;
                decimal sumOfDeckEndLengths = 0.0m;
                int deckIndex = 0;
                foreach (ChangeDesignRangeDeck deck in range.Decks)
                {
                    DeckProduct product = logicProductSet.GetDeckProduct(deck.ProductId, deck.VariantId);

                    if (product == null)
                    {
                        string variantIdMessageExtra = deck.VariantId.HasValue ? $", variant {deck.VariantId}" : string.Empty;
                        errorMessage = $"Product {deck.ProductId}{variantIdMessageExtra} of deck {deckIndex} in range {rangeIndex} of action '{Name}' is not available for the site.";
                        return false;
                    }

                    // Packaged decks are rejected only when WetSides is set, whatever the wet-side
                    // values are.
                    if (product.IsPackaged)
                    {
                        if (WetSides != null)
                        {
                            errorMessage = $"WetSides loading with packaged products are not supported. Use only bulk products, or WetSides must be null.";
                            return false;
                        }
                    }

                    if (deck.StartDeckLength < 0)
                    {
                        errorMessage = $"{nameof(deck.StartDeckLength)} must be greater than or equal to zero for deck {deckIndex} in range {rangeIndex} of action '{Name}'. (Found {deck.StartDeckLength})";
                        return false;
                    }

                    if (deck.EndDeckLength < 0)
                    {
                        errorMessage = $"{nameof(deck.EndDeckLength)} must be greater than or equal to zero for deck {deckIndex} in range {rangeIndex} of action '{Name}'. (Found {deck.EndDeckLength})";
                        return false;
                    }

                    // A deck's start length may exceed its range's start by up to 1 cm; the end
                    // check below has the same margin.
                    if (deck.StartDeckLength > range.StartLength && Math.Abs(deck.StartDeckLength - range.StartLength) > LengthEqualToleranceMeters)
                    {
                        errorMessage = $"{nameof(deck.StartDeckLength)} of a deck must be less than or equal to the {nameof(ChangeDesignRange.StartLength)} of its range for deck {deckIndex} in range {rangeIndex} of action '{Name}'. (Found {deck.StartDeckLength} > {range.StartLength})";
                        return false;
                    }

                    if (deck.EndDeckLength > range.EndLength && Math.Abs(deck.EndDeckLength - range.EndLength) > LengthEqualToleranceMeters)
                    {
                        errorMessage = $"{nameof(deck.EndDeckLength)} of a deck must be less than or equal to the {nameof(ChangeDesignRange.EndLength)} of its range for deck {deckIndex} in range {rangeIndex} of action '{Name}'. (Found {deck.EndDeckLength} > {range.EndLength})";
                        return false;
                    }

                    // The loading factor must be in (0, 3], so 3 itself is accepted.
                    if (deck.LoadingFactor <= 0)
                    {
                        errorMessage = $"{nameof(deck.LoadingFactor)} must be greater than 0 for deck {deckIndex} in range {rangeIndex} of action '{Name}'. (Found {deck.LoadingFactor})";
                        return false;
                    }

                    if (deck.LoadingFactor > 3.0m)
                    {
                        errorMessage = $"{nameof(deck.LoadingFactor)} must be less than or equal to 3 for deck {deckIndex} in range {rangeIndex} of action '{Name}'. (Found {deck.LoadingFactor})";
                        return false;
                    }

                    sumOfDeckStartLengths += deck.StartDeckLength;
                    sumOfDeckEndLengths += deck.EndDeckLength;
                    deckIndex++;
                }

                if (Math.Abs(sumOfDeckStartLengths - range.StartLength) > LengthEqualToleranceMeters)
                {
                    errorMessage = $"The result of summing {nameof(ChangeDesignRangeDeck.StartDeckLength)} for all decks in range {rangeIndex} must equal its {nameof(ChangeDesignRange.StartLength)}. (Found {sumOfDeckStartLengths} != {range.StartLength})";
                    return false;
                }
                // The following means 1 centimeter tolerance to proper linear decoupling
                if (Math.Abs(sumOfDeckEndLengths - range.EndLength) > LengthEqualToleranceMeters)
                {
                    errorMessage = $"The result of summing {nameof(ChangeDesignRangeDeck.EndDeckLength)} for all decks in range {rangeIndex} must equal its {nameof(ChangeDesignRange.EndLength)}. (Found {sumOfDeckEndLengths} != {range.EndLength})";
                    return false;
                }

                // This is recorded only after every check on the range has passed, so the next
                // range is compared against it.
                lastEndLength = range.EndLength;
                rangeIndex++;
            }

            // The wet-side settings are checked only after every range has passed: DryBuffer must
            // be within 0 to 100, and the product must exist in the set.
            if (WetSides != null)
            {
                if (WetSides.DryBuffer < 0)
                {
                    errorMessage = $"{nameof(WetSides.DryBuffer)} must be greater than or equal to 0 in action '{Name}'. (Found {WetSides.DryBuffer})";
                    return false;
                }

                if (WetSides.DryBuffer > 100)
                {
                    errorMessage = $"{nameof(WetSides.DryBuffer)} must be less than or equal to 100 in action '{Name}'. (Found {WetSides.DryBuffer})";
                    return false;
                }

                if (!logicProductSet.ContainsDeckProduct(WetSides.ProductId))
                {
                    errorMessage = $"Invalid or empty GUID specified in action '{Name}'. (Found {WetSides.ProductId})";
                    return false;
                }
            }

            errorMessage = null;

            return true;
        }

        IHoleAction IHoleAction.DeepCopy()
        {
            return DeepCopy();
        }

        /// <summary>
        /// Ranges are copied one element at a time. A null Ranges stays null, null elements stay
        /// null, and the copy shares no range or wet-side objects with the source.
        /// </summary>
        public HoleLengthChangeDesignHoleAction DeepCopy()
        {
            var result = new HoleLengthChangeDesignHoleAction();
            result.Ranges = this.Ranges?.Select(x => x?.DeepCopy()).ToArray();
            result.WetSides = this.WetSides?.DeepCopy();
            return result;
        }

        /// <summary>
        /// The lower bound is exclusive and the upper bound inclusive, and the comparison is exact
        /// with no margin.
        /// </summary>
        private static bool WithinTolerance(decimal value, decimal lowerLimit, decimal upperLimit) => lowerLimit < value && value <= upperLimit;
    }
}
