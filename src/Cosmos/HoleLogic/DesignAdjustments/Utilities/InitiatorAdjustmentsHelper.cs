/*
 * Builds the charges and inert decks of a hole's adjusted deck design, attaches initiators to
 * them, and moves them when deck lengths change. CalculateCharges groups runs of explosive decks
 * into numbered charges, and CalculateInertDecks makes one section per inert deck; both measure
 * horizons back from the summed deck length. The Link methods then give each initiator stored on
 * the hole to every section whose span holds its depth. The Adjust methods fit each section to its
 * current deck length, shift sections flagged as having the variable deck above them, and drop
 * empty ones; they then recompute initiator depth and product through InitiatorLogic. Results and
 * failures are written back onto the DesignAdjustmentsHole as lists and tags, so each stage reads
 * what the previous one stored there.
 */
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Calculators;
using Cosmos.HoleLogic.Calculators.Models;
using Cosmos.HoleLogic.Utilities;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.DesignAdjustments.Utilities
{
    /// <summary>
    /// Its only fields are the logger and the depth calculator; all per-hole data lives on the
    /// DesignAdjustmentsHole passed to each method.
    /// </summary>
    public class InitiatorAdjustmentsHelper
    {
        /// <summary>
        /// Largest gap, in meters, allowed between a section's stored length and its deck length
        /// before its horizons are moved. A gap of 0.00005 is treated as rounding and leaves the
        /// section as it is. Charges and inert decks share this value.
        /// </summary>
        private const decimal ChargeLengthDifferenceToleranceMeters = 0.0001m;

        private readonly ILogger logger;
        private readonly InitiatorPositionDepthCalculator depthCalculator;

        public InitiatorAdjustmentsHelper(ILogger logger)
        {
            this.logger = logger;
            // One calculator per helper instance, used for every section's top, middle and bottom
            // position depths.
            depthCalculator = new InitiatorPositionDepthCalculator();
        }

        /// <summary>
        /// Stores the charges as AdjustedDesignCharges, which LinkInitiatorsToCharges and
        /// AdjustChargesAndInitiators read later, so it must run before them. With no decks, or
        /// with a deck whose product cannot be found, it stores empty charge and initiator lists
        /// instead; the second case also tags the hole.
        /// </summary>
        public void CalculateCharges(DesignAdjustmentsHole designAdjustmentsHole, PlanSettings planSettings, LogicProductSet logicProductSet)
        {
            if (planSettings is null)
            {
                throw new ArgumentNullException(nameof(planSettings));
            }

            List<DeckDesign> decks = designAdjustmentsHole.AdjustedDesignDecks;
            if (!decks.Any())
            {
                designAdjustmentsHole.AdjustedDesignCharges = new List<DesignAdjustmentsChargeDesign>();
                designAdjustmentsHole.AdjustedDesignInitiators = new List<InitiatorDesign>();
                return;
            }

            // Total deck length from top to bottom of hole
            decimal holeTopHorizon = decks.Sum(x => x.Length);

            // topHorizon and bottomHorizon track the open charge's span, and decksLength is the
            // length already walked from the first deck. Horizon values fall as the walk goes on:
            // the first deck spans from holeTopHorizon down to holeTopHorizon minus its length.
            decimal topHorizon = 0;
            decimal bottomHorizon = holeTopHorizon;
            decimal decksLength = 0;
            int chargeNumber = 1;
            List<DesignAdjustmentsChargeDesign> charges = new List<DesignAdjustmentsChargeDesign>();
            List<DeckDesign> chargeDecks = new List<DeckDesign>();

            // The first deck flagged as variable, zero-length decks included. When no deck is
            // flagged it is null, and the lifted comparison below then gives false for every
            // charge.
            DeckDesign variableDeck = decks.FirstOrDefault(x => x.IsVariable);

            foreach (DeckDesign deck in decks)
            {
                // Skip decks with zero length
                if (deck.Length == 0)
                {
                    // A zero-length deck adds no length and does not close the open charge, so
                    // explosive decks on either side of it merge into one charge.
                    continue;
                }

                DeckProduct deckProduct = logicProductSet.GetDeckProduct(deck.ProductId, deck.VariantId);
                if (deckProduct is null)
                {
                    // A missing product stops work on the whole hole: both tags are added and any
                    // charges found so far are discarded.
                    designAdjustmentsHole.Tags.Add("invalid_initiator_design");
                    designAdjustmentsHole.Tags.Add("product_unavailable");
                    designAdjustmentsHole.AdjustedDesignCharges = new List<DesignAdjustmentsChargeDesign>();
                    designAdjustmentsHole.AdjustedDesignInitiators = new List<InitiatorDesign>();
                    return;
                }

                // Explosive deck
                if (deckProduct.IsExplosive)
                {
                    // If this is the first explosive deck for charge, cache its
                    // top and bottom horizon
                    if (!chargeDecks.Any())
                    {
                        // Example with decks of 2 (inert), 3 and 1 (explosive) and 4 (inert):
                        // holeTopHorizon is 10. The 3 m deck opens the charge at 10 - 2 = 8 and
                        // leaves bottomHorizon at 5, then the 1 m deck lowers it to 4.
                        topHorizon = holeTopHorizon - decksLength;
                        bottomHorizon = topHorizon;
                    }
                    bottomHorizon -= deck.Length;
                    chargeDecks.Add(deck);
                }
                else
                {
                    // Non-explosive deck
                    if (chargeDecks.Any())
                    {
                        // Create charge from preceding deck list
                        int maxChargeDeckNumber = chargeDecks.Max(x => x.Number);
                        // The running topHorizon, the larger value, becomes the charge's
                        // BottomHorizon, and bottomHorizon becomes its TopHorizon, so
                        // BottomHorizon >= TopHorizon; the depth test in LinkInitiatorsToCharges
                        // relies on this. In the example the charge spans 8 to 4.
                        // IsVariableDeckAboveCharge is true only when the variable deck's Number
                        // is higher than every deck number in this charge.
                        charges.Add(new DesignAdjustmentsChargeDesign
                        {
                            Number = chargeNumber++,
                            BottomHorizon = topHorizon,
                            TopHorizon = bottomHorizon,
                            Decks = chargeDecks,
                            IsVariableDeckAboveCharge = (variableDeck?.Number > maxChargeDeckNumber)
                        });
                    }
                    // Reset charge decks
                    topHorizon = 0;
                    bottomHorizon = 0;
                    // A new list rather than Clear, because the charge just added keeps a
                    // reference to the old list as its Decks.
                    chargeDecks = new List<DeckDesign>();
                }
                // Runs for every non-zero deck of any kind, so a later charge's opening horizon
                // also counts the non-explosive decks before it.
                decksLength += deck.Length;
            }

            // Add last charge if any explosive decks preceded
            if (chargeDecks.Any())
            {
                // Closes a run that reaches the last deck. chargeNumber needs no increment because
                // no charge follows.
                int maxChargeDeckNumber = chargeDecks.Max(x => x.Number);
                charges.Add(new DesignAdjustmentsChargeDesign
                {
                    Number = chargeNumber,
                    BottomHorizon = topHorizon,
                    TopHorizon = bottomHorizon,
                    Decks = chargeDecks,
                    IsVariableDeckAboveCharge = (variableDeck?.Number > maxChargeDeckNumber)
                });
            }

            // Calculate depths based on positions
            List<IInitiatorHoleSection> chargeSections = charges.Cast<IInitiatorHoleSection>().ToList();
            // Position depths are computed even for charges that the tag check below may clear.
            CalculateHoleSectionPositionsDepth(chargeSections, planSettings.PrimerStandoff, designAdjustmentsHole);

            // Reset proposed charges if invalid initiator tag is found
            if (HasInvalidInitiatorTag(designAdjustmentsHole))
            {
                // Clear empties the same list object that is stored next, so the hole gets no
                // charges, while AdjustedDesignInitiators is left as it was.
                charges.Clear();
            }

            designAdjustmentsHole.AdjustedDesignCharges = charges;
        }

        /// <summary>
        /// Builds one section for each non-zero inert deck, separate from its neighbours, and
        /// stores them as AdjustedDesignInertDecks for LinkInitiatorsToInertDecks and
        /// AdjustInertDecksAndInitiators. The empty-deck and missing-product cases work as in
        /// CalculateCharges, and here the unavailable product is also logged.
        /// </summary>
        public void CalculateInertDecks(DesignAdjustmentsHole designAdjustmentsHole, PlanSettings planSettings, LogicProductSet logicProductSet)
        {
            if (planSettings is null)
            {
                throw new ArgumentNullException(nameof(planSettings));
            }

            List<DeckDesign> decks = designAdjustmentsHole.AdjustedDesignDecks;
            if (!decks.Any())
            {
                designAdjustmentsHole.AdjustedDesignInertDecks = new List<DesignAdjustmentsInertDeck>();
                designAdjustmentsHole.AdjustedDesignInertDeckInitiators = new List<InitiatorDesign>();
                return;
            }

            // Total deck length from top to bottom of hole
            decimal holeTopHorizon = decks.Sum(x => x.Length);

            decimal decksLength = 0;
            List<DesignAdjustmentsInertDeck> inertDecks = new List<DesignAdjustmentsInertDeck>();

            DeckDesign variableDeck = decks.FirstOrDefault(x => x.IsVariable);

            foreach (DeckDesign deck in decks)
            {
                // Skip decks with zero length
                if (deck.Length == 0)
                {
                    continue;
                }

                DeckProduct deckProduct = logicProductSet.GetDeckProduct(deck.ProductId, deck.VariantId);
                if (deckProduct is null)
                {
                    designAdjustmentsHole.Tags.Add("invalid_initiator_design");
                    designAdjustmentsHole.Tags.Add("product_unavailable");
                    designAdjustmentsHole.AdjustedDesignInertDecks = new List<DesignAdjustmentsInertDeck>();
                    designAdjustmentsHole.AdjustedDesignInertDeckInitiators = new List<InitiatorDesign>();
                    logger.LogDebug($"Product {deck.ProductId}, {deck.VariantId} in deck {deck.Number} for inert deck initiator is unavailable.");
                    return;
                }

                // Only inert deck products are relevant
                if (deckProduct.IsInert)
                {
                    // Same axis as charges: a 3 m inert deck with 2 m of decks before it in a 10 m
                    // hole gets BottomHorizon 8 and TopHorizon 5. Adjacent inert decks therefore
                    // share a boundary value.
                    decimal bottomHorizon = holeTopHorizon - decksLength;
                    inertDecks.Add(new DesignAdjustmentsInertDeck(deck)
                    {
                        BottomHorizon = bottomHorizon,
                        TopHorizon = (bottomHorizon - deck.Length),
                        IsVariableDeckAbove = (variableDeck?.Number > deck.Number)
                    });
                }

                // Explosive and other non-inert decks only move the offset forward.
                decksLength += deck.Length;
            }

            // Calculate depths based on positions
            List<IInitiatorHoleSection> inertDeckSections = inertDecks.Cast<IInitiatorHoleSection>().ToList();
            CalculateHoleSectionPositionsDepth(inertDeckSections, planSettings.PrimerStandoff, designAdjustmentsHole);

            // Reset proposed charges if invalid initiator tag is found
            if (HasInvalidInitiatorTag(designAdjustmentsHole))
            {
                inertDecks.Clear();
            }

            designAdjustmentsHole.AdjustedDesignInertDecks = inertDecks;
        }

        /// <summary>
        /// Gives each stored initiator to every charge whose closed range from TopHorizon to
        /// BottomHorizon holds its depth, setting ChargeNumber and appending it to that charge's
        /// Initiators. Initiators outside all charges stay unassigned. AdjustChargesAndInitiators
        /// rebuilds the hole's initiator list from the charges, so it leaves them out. Returns
        /// without change when either list is empty.
        /// </summary>
        public void LinkInitiatorsToCharges(DesignAdjustmentsHole designAdjustmentsHole)
        {
            List<DesignAdjustmentsChargeDesign> charges = designAdjustmentsHole.AdjustedDesignCharges;

            if (!charges.Any())
            {
                return;
            }

            List<InitiatorDesign> initiators = designAdjustmentsHole.AdjustedDesignInitiators;

            if (!initiators.Any())
            {
                return;
            }

            foreach (DesignAdjustmentsChargeDesign charge in charges)
            {
                List<InitiatorDesign> chargeInitiators = initiators
                    .Where(initiator =>
                        initiator.Depth <= charge.BottomHorizon
                            && initiator.Depth >= charge.TopHorizon)
                    .ToList();

                // As built by CalculateCharges, charges are separated by a non-explosive deck of
                // non-zero length, so their ranges never touch and an initiator gets at most one
                // ChargeNumber.
                chargeInitiators.ForEach(x => x.ChargeNumber = charge.Number);
                charge.Initiators.AddRange(chargeInitiators);
            }
        }

        /// <summary>
        /// Same matching for inert decks, writing DeckNumber instead of ChargeNumber.
        /// </summary>
        public void LinkInitiatorsToInertDecks(DesignAdjustmentsHole designAdjustmentsHole)
        {
            List<DesignAdjustmentsInertDeck> inertDecks = designAdjustmentsHole.AdjustedDesignInertDecks;

            if (!inertDecks.Any())
            {
                return;
            }

            List<InitiatorDesign> initiators = designAdjustmentsHole.AdjustedDesignInertDeckInitiators;

            if (!initiators.Any())
            {
                return;
            }

            foreach (DesignAdjustmentsInertDeck deck in inertDecks)
            {
                List<InitiatorDesign> deckInitiators = initiators
                    .Where(initiator =>
                        initiator.Depth <= deck.BottomHorizon
                            && initiator.Depth >= deck.TopHorizon)
                    .ToList();

                // Adjacent inert decks share a boundary, so an initiator exactly on it matches
                // both: it is added to both decks' lists and keeps the Number of the later deck.
                deckInitiators.ForEach(x => x.DeckNumber = deck.Number);
                deck.Initiators.AddRange(deckInitiators);
            }
        }

        /// <summary>
        /// Fits each stored charge to the current length of its decks, applies
        /// variableDeckLengthChange, renumbers the remaining charges from 1 and recomputes their
        /// initiators. It expects LinkInitiatorsToCharges to have filled each charge's Initiators
        /// already. The charges and the rebuilt initiator list are stored back on the hole.
        /// </summary>
        public void AdjustChargesAndInitiators(
            DesignAdjustmentsHole designAdjustmentsHole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet, 
            decimal variableDeckLengthChange)
        {
            if (planSettings is null)
            {
                throw new ArgumentNullException(nameof(planSettings));
            }

            List<DesignAdjustmentsChargeDesign> charges = designAdjustmentsHole.AdjustedDesignCharges;

            // Only process proposed charges with charge decks where deck length is greater than zero
            if (!charges.Any())
            {
                designAdjustmentsHole.AdjustedDesignInitiators = new List<InitiatorDesign>();
                return;
            }

            // Ensure charge positions match introspected decks
            foreach (DesignAdjustmentsChargeDesign charge in charges)
            {
                // Only positive deck lengths count, so a charge whose decks have all shrunk to
                // zero is truncated.
                decimal decksLength = charge.Decks.Where(x => x.Length > 0).Sum(x => x.Length);

                // Cannot find any valid deck lengths
                if (decksLength == 0)
                {
                    // Set bottom horizon to match top horizon to ensure initiators are not offset
                    charge.BottomHorizon = charge.TopHorizon;
                    logger.LogDebug(
                        $"Charge {charge.Number} in hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}) truncated.");
                    // Truncated charges skip both the length fit and the variable-deck shift.
                    continue;
                }

                decimal chargeLengthDifference = charge.Length - decksLength;

                // Example: BottomHorizon 8, TopHorizon 4, charge.Length 4 and decks now summing to
                // 3 give a difference of 1. BottomHorizon becomes 7 and TopHorizon is set 3 below
                // it, at 4.
                if (Math.Abs(chargeLengthDifference) > ChargeLengthDifferenceToleranceMeters)
                {
                    // Difference is greater than tolerance, explicitly change bottom
                    // horizon then update top horizon
                    charge.BottomHorizon -= chargeLengthDifference;
                    charge.TopHorizon = charge.BottomHorizon - decksLength;
                    logger.LogDebug(
                        $"Charge {charge.Number} in hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}) length changed {chargeLengthDifference}.");
                }

                // Applied after the length fit, and only to charges flagged when they were built.
                // With a change of 0.5, the example's 7 and 4 become 6.5 and 3.5; charges without
                // the flag keep their horizons.
                if (variableDeckLengthChange != 0 && charge.IsVariableDeckAboveCharge)
                {
                    // Effected by variable deck length change
                    charge.BottomHorizon -= variableDeckLengthChange;
                    charge.TopHorizon -= variableDeckLengthChange;
                    logger.LogDebug(
                        $"Charge {charge.Number} in hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}) moved {variableDeckLengthChange}.");
                }
            }

            // Re-number charges
            int chargeNumber = 1;
            // Builds a new list, so the hole keeps the old one until the assignment after
            // AdjustInitiators. The remaining charges are then numbered 1, 2, ... in order,
            // closing the gaps left by dropped charges.
            charges = charges
                .Where(x => x.Length > 0)
                .ToList();
            charges.ForEach(x => x.Number = chargeNumber++);

            // Update depths in case bottom and/or top horizon have changed
            List<IInitiatorHoleSection> chargeSections = charges.Cast<IInitiatorHoleSection>().ToList();
            // Must come after the horizon changes so that position depths match the moved and
            // resized charges.
            CalculateHoleSectionPositionsDepth(chargeSections, planSettings.PrimerStandoff, designAdjustmentsHole);

            // Reset proposed charges if invalid initiator tag is found
            if (HasInvalidInitiatorTag(designAdjustmentsHole))
            {
                charges.Clear();
            }

            // Adjust initiators
            AdjustInitiators(designAdjustmentsHole, planSettings, logicProductSet, charges);

            // Stored before the tag check, so on an invalid initiator design the charges stay and
            // only lose their initiators.
            designAdjustmentsHole.AdjustedDesignCharges = charges;

            // The tag may already be on the hole, for example from a missing product in
            // CalculateCharges, or may be among the result tags that AdjustInitiators copied onto
            // it. In either case every initiator is removed.
            if (designAdjustmentsHole.Tags.Contains("invalid_initiator_design"))
            {
                foreach (DesignAdjustmentsChargeDesign charge in designAdjustmentsHole.AdjustedDesignCharges)
                {
                    charge.Initiators = new List<InitiatorDesign>();
                }

                designAdjustmentsHole.AdjustedDesignInitiators = new List<InitiatorDesign>();
                return;
            }

            logger.LogDebug(
                $"Charges and initiators adjustment applied to hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}).");

            // Designs supplied by client are updated in each charge
            // Store valid initiators in hole for initiators summary
            designAdjustmentsHole.AdjustedDesignInitiators = charges.SelectMany(x => x.Initiators).ToList();
        }

        /// <summary>
        /// Inert-deck version of AdjustChargesAndInitiators. The target length is each deck's
        /// SourceDeckLength instead of a sum of deck lengths, and the remaining decks keep their
        /// numbers rather than being renumbered.
        /// </summary>
        public void AdjustInertDecksAndInitiators(
            DesignAdjustmentsHole designAdjustmentsHole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet,
            decimal variableDeckLengthChange)
        {
            if (planSettings is null)
            {
                throw new ArgumentNullException(nameof(planSettings));
            }

            List<DesignAdjustmentsInertDeck> inertDecks = designAdjustmentsHole.AdjustedDesignInertDecks;

            // Only process proposed inert decks with deck length is greater than zero
            if (!inertDecks.Any())
            {
                designAdjustmentsHole.AdjustedDesignInertDeckInitiators = new List<InitiatorDesign>();
                return;
            }

            // Ensure charge positions match introspected decks
            foreach (DesignAdjustmentsInertDeck inertDeck in inertDecks)
            {
                // A zero SourceDeckLength collapses the deck onto its TopHorizon and skips both
                // corrections.
                if (inertDeck.SourceDeckLength == 0)
                {
                    // Set bottom horizon to match top horizon to ensure initiators are not offset
                    inertDeck.BottomHorizon = inertDeck.TopHorizon;
                    logger.LogDebug(
                        $"Inert initiator deck {inertDeck.Number} in hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}) truncated.");
                    continue;
                }

                decimal inertDeckLengthDifference = inertDeck.Length - inertDeck.SourceDeckLength;

                // Same fit as for charges: Length 3 against SourceDeckLength 2.5 gives a
                // difference of 0.5, which lowers BottomHorizon by 0.5 and sets TopHorizon 2.5
                // below it.
                if (Math.Abs(inertDeckLengthDifference) > ChargeLengthDifferenceToleranceMeters)
                {
                    // Difference is greater than tolerance, explicitly change bottom
                    // horizon then update top horizon
                    inertDeck.BottomHorizon -= inertDeckLengthDifference;
                    inertDeck.TopHorizon = inertDeck.BottomHorizon - inertDeck.SourceDeckLength;
                    logger.LogDebug(
                        $"Inert initiator deck {inertDeck.Number} in hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}) length changed {inertDeckLengthDifference}.");
                }

                // A change of 0.5 lowers both horizons of a flagged deck by 0.5; decks without the
                // flag keep their horizons.
                if (variableDeckLengthChange != 0 && inertDeck.IsVariableDeckAbove)
                {
                    // Effected by variable deck length change
                    inertDeck.BottomHorizon -= variableDeckLengthChange;
                    inertDeck.TopHorizon -= variableDeckLengthChange;
                    logger.LogDebug(
                        $"Inert initiator deck {inertDeck.Number} in hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}) moved {variableDeckLengthChange}.");
                }
            }

            // Trim invalid deck lengths
            inertDecks = inertDecks
                .Where(x => x.Length > 0)
                .ToList();

            // Update depths in case bottom and/or top horizon have changed
            List<IInitiatorHoleSection> inertDeckSections = inertDecks.Cast<IInitiatorHoleSection>().ToList();
            CalculateHoleSectionPositionsDepth(inertDeckSections, planSettings.PrimerStandoff, designAdjustmentsHole);

            // Reset proposed inert decks if invalid initiator tag is found
            if (HasInvalidInitiatorTag(designAdjustmentsHole))
            {
                inertDecks.Clear();
            }

            // Adjust initiators
            AdjustInertDeckInitiators(designAdjustmentsHole, planSettings, logicProductSet, inertDecks);

            // Stored before the tag check, so on an invalid initiator design the decks stay and
            // only lose their initiators.
            designAdjustmentsHole.AdjustedDesignInertDecks = inertDecks;

            if (designAdjustmentsHole.Tags.Contains("invalid_initiator_design"))
            {
                foreach (DesignAdjustmentsInertDeck inertDeck in designAdjustmentsHole.AdjustedDesignInertDecks)
                {
                    inertDeck.Initiators = new List<InitiatorDesign>();
                }

                designAdjustmentsHole.AdjustedDesignInertDeckInitiators = new List<InitiatorDesign>();
                return;
            }

            logger.LogDebug(
                $"Inert initiator decks and initiators adjustment applied to hole '{designAdjustmentsHole.Name}' ({designAdjustmentsHole.Id}).");

            // Designs supplied by client are updated in each deck
            // Store valid initiators in hole for initiators summary
            designAdjustmentsHole.AdjustedDesignInertDeckInitiators = inertDecks.SelectMany(x => x.Initiators).ToList();
        }

        /// <summary>
        /// Recomputes the depth, product and number of each initiator, charge by charge, using one
        /// InitiatorLogic built from the hole's DepthToGrade and the plan settings. Numbers carry
        /// on across charges: two initiators in charge 1 and one in charge 2 are numbered 1, 2 and
        /// 3.
        /// </summary>
        private static void AdjustInitiators(
            DesignAdjustmentsHole designAdjustmentsHole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet,
            List<DesignAdjustmentsChargeDesign> charges)
        {
            // Sequential initiator list
            int initiatorNumber = 1;

            InitiatorLogic logic = new InitiatorLogic(designAdjustmentsHole.DepthToGrade, planSettings);

            foreach (DesignAdjustmentsChargeDesign charge in charges)
            {
                foreach (InitiatorDesign initiator in charge.Initiators)
                {
                    InitiatorCalculationResult result = logic.Calculate(
                        initiator.Position,
                        initiator.PercentageDepth,
                        charge,
                        (decimal minLengthForSearch) =>
                        {
                            // Product callback: it looks up the initiator's current product, then
                            // asks for one with the same product id, delay and surface delay for
                            // the minimum length that InitiatorLogic passes in. It returns null
                            // when the current product is not found.
                            InitiatorProduct designInitiatorProduct = logicProductSet
                                .GetInitiatorProduct(initiator.InitiatorProductId, initiator.InitiatorVariantId);
                            if (designInitiatorProduct is not null)
                            {
                                designInitiatorProduct = logicProductSet.GetInitiatorProduct(
                                    designInitiatorProduct.ProductId,
                                    designInitiatorProduct.Delay,
                                    designInitiatorProduct.SurfaceDelay,
                                    minLengthForSearch);
                            }
                            return designInitiatorProduct;
                        });

                    // Any errors on initiator/charge mismatch
                    if (result.Tags.Any())
                    {
                        // The first initiator whose result has tags stops the whole pass: its tags
                        // go onto the hole, and it and all later initiators keep their earlier
                        // values and numbers.
                        designAdjustmentsHole.Tags.AddRange(result.Tags);
                        return;
                    }

                    initiator.Number = initiatorNumber++;
                    initiator.ChargeNumber = charge.Number;
                    // Depth and product come from the calculation result, and the charge number is
                    // rewritten to match the renumbered charge.
                    initiator.Depth = result.InitiatorDepth;
                    initiator.InitiatorProductId = result.InitiatorProduct.ProductId;
                    initiator.InitiatorVariantId = result.InitiatorProduct.VariantId;
                }
            }
        }

        /// <summary>
        /// Same pass for inert decks, writing DeckNumber instead of ChargeNumber; numbering also
        /// carries on across decks.
        /// </summary>
        private static void AdjustInertDeckInitiators(
            DesignAdjustmentsHole designAdjustmentsHole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet,
            List<DesignAdjustmentsInertDeck> inertDecks)
        {
            // Sequential initiator list
            int initiatorNumber = 1;

            InitiatorLogic logic = new InitiatorLogic(designAdjustmentsHole.DepthToGrade, planSettings);

            foreach (DesignAdjustmentsInertDeck inertDeck in inertDecks)
            {
                foreach (InitiatorDesign initiator in inertDeck.Initiators)
                {
                    InitiatorCalculationResult result = logic.Calculate(
                        initiator.Position,
                        initiator.PercentageDepth,
                        inertDeck,
                        (decimal minLengthForSearch) =>
                        {
                            // Same product lookup as for charges: same product id, delay and
                            // surface delay, for the minimum length supplied.
                            InitiatorProduct designInitiatorProduct = logicProductSet
                                .GetInitiatorProduct(initiator.InitiatorProductId, initiator.InitiatorVariantId);
                            if (designInitiatorProduct is not null)
                            {
                                designInitiatorProduct = logicProductSet.GetInitiatorProduct(
                                    designInitiatorProduct.ProductId,
                                    designInitiatorProduct.Delay,
                                    designInitiatorProduct.SurfaceDelay,
                                    minLengthForSearch);
                            }
                            return designInitiatorProduct;
                        });

                    // Any errors on initiator/inert deck mismatch
                    if (result.Tags.Any())
                    {
                        // Stops at the first tagged result, as in AdjustInitiators.
                        designAdjustmentsHole.Tags.AddRange(result.Tags);
                        return;
                    }

                    initiator.Number = initiatorNumber++;
                    initiator.DeckNumber = inertDeck.Number;
                    initiator.Depth = result.InitiatorDepth;
                    initiator.InitiatorProductId = result.InitiatorProduct.ProductId;
                    initiator.InitiatorVariantId = result.InitiatorProduct.VariantId;
                }
            }
        }

        // Recalculate bottom, middle and top positions for each hole
        // section (deck/inert deck charge)
        private void CalculateHoleSectionPositionsDepth(
          List<IInitiatorHoleSection> holeSections,
          decimal primerStandoff,
          DesignAdjustmentsHole hole)
        {
            // Called by both Calculate and both Adjust methods after horizons are set or moved.
            // The three depths are written onto the section objects themselves, the same objects
            // held in the charge or inert deck lists.
            foreach (IInitiatorHoleSection section in holeSections)
            {
                section.PositionTopDepth = depthCalculator.CalculatePositionTop(section, primerStandoff);
                section.PositionMiddleDepth = depthCalculator.CalculatePositionMiddle(section, primerStandoff);
                section.PositionBottomDepth = depthCalculator.CalculatePositionBottom(section, primerStandoff);
            }
        }

        /// <summary>
        /// Checks for one specific tag, which differs from invalid_initiator_design. Callers clear
        /// their sections when it is present, whichever earlier step added it.
        /// </summary>
        private bool HasInvalidInitiatorTag(DesignAdjustmentsHole hole)
        {
            return hole.Tags.Contains("invalid_initiator_design_unknown_position");
        }
    }
}
