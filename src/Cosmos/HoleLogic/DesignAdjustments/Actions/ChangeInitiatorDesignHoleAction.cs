/*
 * Builds the initiator designs for a hole's adjusted charges from configured ranges, and checks
 * that configuration. Apply walks the hole's charges in order and picks, for each one, the first
 * range whose charge number matches and whose length window holds the charge length. It passes
 * each of that range's initiators to InitiatorLogic, with a callback that looks up the product,
 * and appends the resulting designs to the charge. It then flattens every charge's initiators into
 * the hole's list. If a charge has no matching range or a calculation returns tags, Apply stops
 * early, empties the hole's initiator list and records tags on the hole. Validate returns the
 * first structural or value error it finds in the ranges and their initiators.
 */
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.Calculators;
using Cosmos.HoleLogic.Calculators.Models;
using Cosmos.HoleLogic.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
    /// <summary>
    /// Hole action that replaces initiator designs using charge-number and length ranges; Validate
    /// reports the first problem with those ranges through its out message.
    /// </summary>
    public class ChangeInitiatorDesignHoleAction : IHoleAction
    {
        /// <summary>
        /// Name is embedded in Validate's error messages to identify which action failed.
        /// </summary>
        public string Name => "ChangeInitiatorDesign";
        public HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeInitiatorDesign;

        /// <summary>
        /// Several entries may share a charge number, each covering a different length window.
        /// Validate requires entries to be grouped by charge number in ascending order, starting at
        /// 1.
        /// </summary>
        public ChangeDesignInitiatorRange[] Ranges { get; set; }

        /// <summary>
        /// Mutates the hole in place: it adds initiators to each charge's own list and replaces the
        /// hole's AdjustedDesignInitiators, or sets tags on failure.
        /// </summary>
        public void Apply(DesignAdjustmentsHole designAdjustmentsHole, PlanSettings planSettings, LogicProductSet logicProductSet, LogicOptions logicOptions)
        {
            if (planSettings == null)
            {
                throw new ArgumentNullException(nameof(planSettings));
            }

            var designCharges = designAdjustmentsHole.AdjustedDesignCharges;

            // With no charges the hole is left as it was; AdjustedDesignInitiators is not reset.
            if (!designCharges.Any())
            {
                return;
            }

            // Numbering runs across the whole hole rather than per charge. For example, if charge
            // 1 gets two initiators (1, 2), the first initiator of charge 2 is numbered 3.
            var initiatorNumber = 1;
            // A single InitiatorLogic is built per hole from its depth to grade and the plan
            // settings, then reused for every initiator.
            var initiatorLogic = new InitiatorLogic(designAdjustmentsHole.DepthToGrade, planSettings);

            foreach (var charge in designCharges)
            {
                // The window is open at the start and closed at the end. A range (0, 5] matches
                // lengths 5 and 4.2 but not 0. Because Validate keeps StartLength at or above 0, a
                // zero-length charge never matches. When windows overlap, the first entry in array
                // order wins.
                var currentRange = Ranges.FirstOrDefault(x => charge.Number == x.ChargeNumber &&
                                                              charge.Length > x.StartLength &&
                                                              charge.Length <= x.EndLength);

                if (currentRange == null)
                {
                    // One unmatched charge invalidates the whole hole. Initiators already added to
                    // earlier charges are cleared along with the hole's list.
                    AddInvalidTagsAndClearInitiators(designAdjustmentsHole, "invalid_initiator_design_no_range_found_for_charge");
                    return;
                }

                foreach (var initiator in currentRange.Initiators)
                {
                    // The lambda defers the product lookup to InitiatorLogic, which supplies the
                    // minimum length to search with. Product id, delays and surface delay come
                    // from the configured initiator.
                    var initiatorCalculationResult = initiatorLogic.Calculate(initiator.Position, initiator.PercentageDepth, charge,
                        minLengthForSearch => logicProductSet.GetInitiatorProduct(initiator.InitiatorProductId, initiator.InitiatorDelay,
                            initiator.InitiatorSurfaceDelay, minLengthForSearch));

                    // Any tag from the calculation aborts the rest of the hole. Only the
                    // hole-level list is reset here, while initiators already appended to charges
                    // stay on them.
                    if (initiatorCalculationResult.Tags.Any())
                    {
                        designAdjustmentsHole.AdjustedDesignInitiators = new List<InitiatorDesign>();
                        designAdjustmentsHole.Tags.AddRange(initiatorCalculationResult.Tags);

                        return;
                    }

                    // Product and variant ids and the depth come from the calculation; booster,
                    // EBS, wireless and position values are copied from the configured initiator.
                    var initiatorDesign = new InitiatorDesign
                    {
                        Number = initiatorNumber++,
                        ChargeNumber = charge.Number,

                        InitiatorProductId = initiatorCalculationResult.InitiatorProduct.ProductId,
                        InitiatorVariantId = initiatorCalculationResult.InitiatorProduct.VariantId,

                        BoosterProductId = initiator.BoosterProductId,
                        BoosterVariantId = initiator.BoosterVariantId,
                        BoosterCount = initiator.BoosterCount,

                        EbsOffset = initiator.EbsOffset,
                        WirelessAssemblyId = initiator.WirelessAssemblyId,

                        Position = initiator.Position,
                        PercentageDepth = initiator.PercentageDepth,

                        Depth = initiatorCalculationResult.InitiatorDepth
                    };

                    charge.Initiators.Add(initiatorDesign);
                }
            }

            // Initiator numbers are unique within a run, so Number settles the order. The
            // ChargeNumber fallback of 100 only matters for entries already on the charges that
            // lack a charge number.
            designAdjustmentsHole.AdjustedDesignInitiators = designCharges
                .SelectMany(x => x.Initiators)
                .OrderBy(x => x.Number)
                .ThenBy(x => x.ChargeNumber ?? 100)
                .ToList();
        }

        /// <summary>
        /// Returns true with a null message, or false with the first failing check's message. A
        /// null product set throws instead.
        /// </summary>
        public bool Validate(LogicProductSet logicProductSet, out string errorMessage)
        {
            if (logicProductSet == null)
            {
                throw new ArgumentNullException(nameof(logicProductSet));
            }

            errorMessage = null;

            if (Ranges == null || !Ranges.Any())
            {
                errorMessage = $"Ranges must not be null or empty in action '{Name}'.";

                return false;
            }

            // Null entries are rejected before any member access, so the checks below can read
            // range properties directly.
            if (Ranges.Any(x => x == null))
            {
                errorMessage = $"Ranges must not contain null in action '{Name}'.";

                return false;
            }

            // The same starting value of 1 is reused later for initiator numbers within each
            // range.
            const int startChargeNumber = 1;
            var minimumChargeNumber = Ranges.Min(x => x.ChargeNumber);

            if (minimumChargeNumber != startChargeNumber)
            {
                errorMessage = $"ChargeNumber must start from one (1) in action '{Name}'. (Found {minimumChargeNumber})";

                return false;
            }

            // The loop assumes ranges are grouped by ascending charge number. Starting at 0 forces
            // the first group to be charge 1. Order 1, 1, 2 passes; 1, 3 fails; 1, 2, 1 fails
            // because the last 1 is neither the current nor the next number.
            var chargeNumberCheck = 0;
            var chargeEndLengthCheck = 0M;

            foreach (var currentRange in Ranges)
            {
                // A new charge number starts a group and records that range's EndLength.
                if (currentRange.ChargeNumber != chargeNumberCheck)
                {
                    if (currentRange.ChargeNumber != chargeNumberCheck + 1)
                    {
                        errorMessage = $"Non-consecutive {nameof(currentRange.ChargeNumber)} specified in action '{Name}'. (Found {chargeNumberCheck} -> {currentRange.ChargeNumber}";

                        return false;
                    }

                    chargeNumberCheck = currentRange.ChargeNumber;
                    chargeEndLengthCheck = currentRange.EndLength;
                }
                else if (chargeEndLengthCheck > currentRange.StartLength)
                {
                    errorMessage = $"{nameof(ChangeDesignInitiatorRange.StartLength)} of charge {currentRange.ChargeNumber} must be greater than or equal " +
                                   $"to {nameof(ChangeDesignInitiatorRange.EndLength)} of previous range'. (Found {currentRange.StartLength} > {chargeEndLengthCheck})";

                    return false;
                }

                // Both lengths must lie in 0..100 inclusive with start not above end. A range with
                // equal start and end passes but can never match in Apply, since Apply needs
                // length > start and length <= end.
                if (!ValidateStartAndEndLength(currentRange, out errorMessage))
                {
                    return false;
                }

                // Empty arrays are also rejected here, even though the message only mentions null.
                if (currentRange.Initiators == null || !currentRange.Initiators.Any())
                {
                    errorMessage = $"{nameof(ChangeDesignInitiatorRange.Initiators)} must not be null in range {currentRange.ChargeNumber}.";

                    return false;
                }

                if (currentRange.Initiators.Any(x => x == null))
                {
                    errorMessage = $"{nameof(ChangeDesignInitiatorRange.Initiators)} must not contain null in range {currentRange.ChargeNumber}.";

                    return false;
                }

                // Initiator numbering restarts at 1 in every range, unlike the hole-wide numbering
                // Apply assigns.
                var minimumInitiatorNumber = currentRange.Initiators.Min(x => x.Number);

                if (minimumInitiatorNumber != startChargeNumber)
                {
                    errorMessage = $"Initiator number must start from one (1) in range {currentRange.ChargeNumber}. (Found {minimumInitiatorNumber})";

                    return false;
                }

                var duplicateInitiatorNumbers = currentRange.Initiators
                    .GroupBy(x => x.Number)
                    .Where(x => x.Count() > 1)
                    .ToList();

                if (duplicateInitiatorNumbers.Any())
                {
                    var numbers = duplicateInitiatorNumbers.Select(x => x.Key);

                    errorMessage = $"Initiators must not contain duplicate initiator numbers. (Found {string.Join(", ", numbers)} in range '{currentRange.ChargeNumber}')";

                    return false;
                }

                // Enum.GetValues returns only defined members, so undefined numeric positions fail
                // here as well as Unknown.
                var availablePositions = ((InitiatorPosition[])Enum.GetValues(typeof(InitiatorPosition))).Where(x => x != InitiatorPosition.Unknown).ToArray();
                var invalidPositions = currentRange.Initiators.Where(x => !availablePositions.Contains(x.Position));

                if (invalidPositions.Any())
                {
                    var positionNames = invalidPositions.Select(x => x.Position);

                    errorMessage = $"Initiators must contain available initiator positions. (Found {string.Join(", ", positionNames)})";

                    return false;
                }

                // Neighbours are compared in array order, so initiators must be listed ascending.
                // For example, 1, 2, 3 passes but 2, 1 fails, because 2 is followed by 1 rather
                // than 3. The last element has no neighbour and skips that check.
                foreach (var initiatorIndex in Enumerable.Range(0, currentRange.Initiators.Length))
                {
                    var currentInitiator = currentRange.Initiators.ElementAt(initiatorIndex);
                    var nextInitiator = currentRange.Initiators.ElementAtOrDefault(initiatorIndex + 1);

                    if (nextInitiator != null && nextInitiator.Number != currentInitiator.Number + 1)
                    {
                        errorMessage = $"Non-consecutive initiator number specified in range {currentRange.ChargeNumber}. (Found {currentInitiator.Number} -> {nextInitiator.Number}";

                        return false;
                    }

                    if (!ValidateProductsAndVariants(currentInitiator, logicProductSet, out var invalidString))
                    {
                        errorMessage = $"Invalid or empty GUID specified in initiator {currentInitiator.Number}. (Found {invalidString})";

                        return false;
                    }

                    if (!currentInitiator.Position.IsValid())
                    {
                        errorMessage = $"Invalid position specified in initiator {currentInitiator.Number}. (Found {currentInitiator.Position})";

                        return false;
                    }

                    // This sets errorMessage itself, so its message is returned unchanged.
                    if (!ValidatePropertyMinMaxValues(currentInitiator, logicProductSet, out errorMessage))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each range is cloned through its own DeepCopy; a null Ranges stays null in the copy.
        /// </summary>
        public IHoleAction DeepCopy()
        {
            return new ChangeInitiatorDesignHoleAction
            {
                Ranges = Ranges?.Select(x => x.DeepCopy()).ToArray()
            };
        }

        /// <summary>
        /// Clears both the hole-level list and every charge's list, then adds the generic invalid
        /// tag followed by the specific one.
        /// </summary>
        private static void AddInvalidTagsAndClearInitiators(DesignAdjustmentsHole designAdjustmentsHole, string invalidTagToAdd)
        {
            designAdjustmentsHole.AdjustedDesignInitiators = new List<InitiatorDesign>();

            foreach (var designAdjustmentsChargeDesign in designAdjustmentsHole.AdjustedDesignCharges)
            {
                designAdjustmentsChargeDesign.Initiators = new List<InitiatorDesign>();
            }

            designAdjustmentsHole.Tags.Add("invalid_initiator_design");
            designAdjustmentsHole.Tags.Add(invalidTagToAdd);
        }

        /// <summary>
        /// Checks run in a fixed order (start bounds, end bounds, then ordering), so only the first
        /// violation is reported. Bounds are inclusive at 0 and 100.
        /// </summary>
        private static bool ValidateStartAndEndLength(ChangeDesignInitiatorRange currentRange, out string message)
        {
            message = null;

            if (currentRange.StartLength < 0)
            {
                message = $"{nameof(currentRange.StartLength)} " +
                          $"must be greater than or equal to {0} " +
                          $"in range {currentRange.ChargeNumber}. " +
                          $"(Found {currentRange.StartLength})";

                return false;
            }

            if (currentRange.StartLength > 100)
            {
                message = $"{nameof(currentRange.StartLength)} " +
                          $"must be less than or equal to {100} " +
                          $"in range {currentRange.ChargeNumber}. " +
                          $"(Found {currentRange.StartLength})";

                return false;
            }

            if (currentRange.EndLength < 0)
            {
                message = $"{nameof(currentRange.EndLength)} " +
                          $"must be greater than or equal to {0} " +
                          $"in range {currentRange.ChargeNumber}. " +
                          $"(Found {currentRange.EndLength})";

                return false;
            }

            if (currentRange.EndLength > 100)
            {
                message = $"{nameof(currentRange.EndLength)} " +
                          $"must be less than or equal to {100} " +
                          $"in range {currentRange.ChargeNumber}. " +
                          $"(Found {currentRange.EndLength})";

                return false;
            }

            if (currentRange.StartLength > currentRange.EndLength)
            {
                message = $"{nameof(currentRange.StartLength)} " +
                          $"must be less than or equal to {nameof(currentRange.EndLength)} " +
                          $"in range {currentRange.ChargeNumber}. " +
                          $"(Found {currentRange.StartLength} > {currentRange.EndLength})";

                return false;
            }

            return true;
        }

        /// <summary>
        /// On failure the message holds only the offending item, which Validate wraps into its own
        /// text.
        /// </summary>
        private static bool ValidateProductsAndVariants(ChangeDesignInitiator initiator, LogicProductSet logicProductSet, out string message)
        {
            message = null;

            if (!logicProductSet.IsInitiatorParent(initiator.InitiatorProductId))
            {
                message = $"Initiator product {initiator.InitiatorProductId}";

                return false;
            }

            // Boosters are checked when either id is set. A missing one is passed as its type's
            // default value, so a half-filled pair is looked up as such.
            if (initiator.BoosterProductId != null || initiator.BoosterVariantId != null)
            {
                if (!logicProductSet.ContainsBoosterProduct(initiator.BoosterProductId.GetValueOrDefault(), initiator.BoosterVariantId.GetValueOrDefault()))
                {
                    message = $"Booster product {initiator.BoosterProductId?.ToString() ?? "(null)"} and variant {initiator.BoosterVariantId?.ToString() ?? "(null)"}";

                    return false;
                }
            }

            // The wireless assembly is optional and is only looked up when an id is given.
            if (initiator.WirelessAssemblyId != null && !logicProductSet.ContainsWirelessAssemblyProduct(initiator.WirelessAssemblyId.Value))
            {
                message = $"Wireless Assembly product {initiator.WirelessAssemblyId.Value}";

                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the value checks in order and stops at the first failure, leaving that check's
        /// message in the out parameter.
        /// </summary>
        private static bool ValidatePropertyMinMaxValues(ChangeDesignInitiator initiator, LogicProductSet logicProductSet, out string message)
        {
            if (!ValidateInitiatorDelay(initiator, out message))
            {
                return false;
            }

            if (!ValidateInitiatorSurfaceDelay(initiator, out message))
            {
                return false;
            }

            if (!ValidateEbsOffset(initiator, logicProductSet, out message))
            {
                return false;
            }

            if (!ValidateBoosterCount(initiator, out message))
            {
                return false;
            }

            if (!ValidatePercentagePosition(initiator, out message))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Valid delays are 0 through 20000 inclusive. For example, 20000 passes and 20001 fails.
        /// </summary>
        private static bool ValidateInitiatorDelay(ChangeDesignInitiator initiator, out string message)
        {
            message = null;

            if (initiator.InitiatorDelay < 0)
            {
                message = $"{nameof(initiator.InitiatorDelay)} " +
                          $"must be greater than or equal to {0} " +
                          $"in initiator {initiator.Number}. " +
                          $"(Found {initiator.InitiatorDelay})";

                return false;
            }

            if (initiator.InitiatorDelay > 20000)
            {
                message = $"{nameof(initiator.InitiatorDelay)} " +
                          $"must be less than or equal to {20000} " +
                          $"in initiator {initiator.Number}. " +
                          $"(Found {initiator.InitiatorDelay})";

                return false;
            }

            return true;
        }

        /// <summary>
        /// The bounds are the same as for InitiatorDelay: 0 through 20000 inclusive.
        /// </summary>
        private static bool ValidateInitiatorSurfaceDelay(ChangeDesignInitiator initiator, out string message)
        {
            message = null;

            if (initiator.InitiatorSurfaceDelay < 0)
            {
                message = $"{nameof(initiator.InitiatorSurfaceDelay)} " +
                          $"must be greater than or equal to {0} " +
                          $"in initiator {initiator.Number}. " +
                          $"(Found {initiator.InitiatorSurfaceDelay})";

                return false;
            }

            if (initiator.InitiatorSurfaceDelay > 20000)
            {
                message = $"{nameof(initiator.InitiatorSurfaceDelay)} " +
                          $"must be less than or equal to {20000} " +
                          $"in initiator {initiator.Number}. " +
                          $"(Found {initiator.InitiatorSurfaceDelay})";

                return false;
            }

            return true;
        }

        /// <summary>
        /// For an EBS initiator product the offset must lie in [0, 10000): 9999 passes and 10000
        /// fails. For any other product the offset must be exactly 0.
        /// </summary>
        private static bool ValidateEbsOffset(ChangeDesignInitiator initiator, LogicProductSet logicProductSet, out string message)
        {
            message = null;

            if (logicProductSet.IsEbsInitiatorParent(initiator.InitiatorProductId))
            {
                if (initiator.EbsOffset < 0)
                {
                    message = $"{nameof(ChangeDesignInitiator.EbsOffset)} " +
                              $"must be greater than or equal to {0} " +
                              $"in initiator {initiator.Number} when initiator product is EBS. " +
                              $"(Found {initiator.EbsOffset})";

                    return false;
                }

                if (initiator.EbsOffset >= 10000)
                {
                    message = $"{nameof(ChangeDesignInitiator.EbsOffset)} " +
                              $"must be less than {10000} " +
                              $"in initiator {initiator.Number} when initiator product is EBS. " +
                              $"(Found {initiator.EbsOffset})";

                    return false;
                }

                return true;
            }

            if (initiator.EbsOffset != 0)
            {
                message = $"{nameof(ChangeDesignInitiator.EbsOffset)} " +
                          $"must be zero (0) in initiator {initiator.Number} when initiator product is not EBS. " +
                          $"(Found {initiator.EbsOffset})";

                return false;
            }

            return true;
        }

        /// <summary>
        /// A booster is considered set when either id is present, and then the count must be
        /// positive. With no booster ids the count must be exactly 0.
        /// </summary>
        private static bool ValidateBoosterCount(ChangeDesignInitiator initiator, out string message)
        {
            message = null;

            if (initiator.BoosterProductId != null || initiator.BoosterVariantId != null)
            {
                if (initiator.BoosterCount <= 0)
                {
                    message = $"{nameof(ChangeDesignInitiator.BoosterCount)} " +
                              $"must be greater than {0} " +
                              $"when a booster is set in initiator {initiator.Number}. " +
                              $"(Found {initiator.BoosterCount})";

                    return false;
                }

                return true;
            }

            if (initiator.BoosterCount != 0)
            {
                message = $"{nameof(ChangeDesignInitiator.BoosterCount)} " +
                          $"must be zero (0) when no booster is set in initiator {initiator.Number}. " +
                          $"(Found {initiator.BoosterCount})";

                return false;
            }

            return true;
        }

        /// <summary>
        /// With PercentageDepth position the value must be a fraction from 0 to 1 inclusive, so 0.5
        /// passes and 1.2 fails. With any other position it must be 0, so 0.5 fails there.
        /// </summary>
        private static bool ValidatePercentagePosition(ChangeDesignInitiator initiator, out string message)
        {
            message = null;

            if (initiator.Position == InitiatorPosition.PercentageDepth)
            {
                if (initiator.PercentageDepth < 0 || initiator.PercentageDepth > 1)
                {
                    message = $"{nameof(initiator.PercentageDepth)} " +
                              $"must be between 0 (zero) and 1 (one) inclusive " +
                              $"in initiator {initiator.Number} " +
                              $"when {nameof(initiator.Position)} is {InitiatorPosition.PercentageDepth}. " +
                              $"(Found {initiator.PercentageDepth})";

                    return false;
                }
            }

            if (initiator.Position != InitiatorPosition.PercentageDepth && initiator.PercentageDepth != 0)
            {
                message = $"{nameof(initiator.PercentageDepth)} " +
                          $"must be 0 (zero) in initiator {initiator.Number} " +
                          $"when {nameof(initiator.Position)} is not {InitiatorPosition.PercentageDepth}. " +
                          $"(Found {initiator.PercentageDepth})";

                return false;
            }

            return true;
        }
    }
}
