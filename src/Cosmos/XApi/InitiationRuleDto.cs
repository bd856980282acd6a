/*
 * Converts a HoleInitiationRule into a HoleRule. Its triggers say which holes the rule applies to,
 * and its action replaces the initiator design. FromSPRule names the rule, GetTriggers builds
 * property tests from the diameter limits, hole type and charge count, and the action path turns
 * each initiation range into a ChangeDesignInitiatorRange with one ChangeDesignInitiator per
 * point. The cord resource passed in is carried down to supply the product id for cord-primed
 * selectors.
 */
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.DesignAdjustments;
using Cosmos.HoleLogic.DesignAdjustments.Actions;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cosmos.XApi
{
    public static class InitiationRuleDto
    {
        public static HoleRule FromSPRule(HoleInitiationRule rule, int uniqueRuleNumber, ISResource cordRes, List<String> spHoleTypes)
        {
            // The name joins the stRule resource string and uniqueRuleNumber with a space, so
            // callers must pass distinct numbers to get distinct names.
            var retVal = new HoleRule()
            {
                Name = string.Format("{0} {1}", StrResources.stRule, uniqueRuleNumber),
                Trigger = GetTriggers(rule, spHoleTypes),
                Action = GetHoleAction(rule, cordRes)
            };

            return retVal;
        }

        private static ChangeInitiatorDesignHoleAction GetHoleAction(HoleInitiationRule rule, ISResource cordRes)
        {
            return GetHoleAction(rule.Ranges, rule.NumberCharges, cordRes);
        }

        private static ChangeInitiatorDesignHoleAction GetHoleAction(List<DesignInitiationRange> ranges, int numCharges, ISResource cordRes)
        {
            // Ranges are sorted by charge number and then by start length, so the output order
            // does not depend on the order of rule.Ranges.
            var retVal = new ChangeInitiatorDesignHoleAction()
            {
                Ranges = ranges.Select(x => ToRange(x, numCharges, cordRes))
                                         .OrderBy(x => x.ChargeNumber)
                                         .ThenBy(x => x.StartLength)
                                         .ToArray(),
            };
            return retVal;
        }

        private static ChangeDesignInitiatorRange ToRange(DesignInitiationRange range, int numCharges, ISResource cordRes)
        {
            // ChargeNumber counts from the other end: with 3 charges, ChargeInx 0 becomes charge 3
            // and ChargeInx 2 becomes charge 1.
            return new ChangeDesignInitiatorRange()
            {
                ChargeNumber = numCharges - range.ChargeInx,
                StartLength = (decimal)range.MinLength,
                EndLength = (decimal)range.MaxLength,
                Initiators = range.Points.Select(x => ToChangeDesignInitiator(x, range, cordRes)).ToArray()
            };
        }

        private static ChangeDesignInitiator ToChangeDesignInitiator(DesignInitiationPt pt, DesignInitiationRange range, ISResource cordRes)
        {
            // A cord-primed selector takes the CosmosID of cordRes, and any other selector takes
            // the first of its resources that has a CosmosID. When no id is found, Guid.Empty is
            // returned instead of null.
            Guid GetInitProdId(RMISSelector sel)
            {
                Guid? cosmosProdId;
                if (pt.Selector.XRID == ISResource.GRID_CORDPRIMED)
                {
                    cosmosProdId = cordRes.CosmosID;
                    if (!cosmosProdId.HasValue)
                        return Guid.Empty;

                    return cosmosProdId.Value;
                }

                cosmosProdId = sel.Resources.FirstOrDefault(x => x.CosmosID.HasValue)?.CosmosID;
                if (!cosmosProdId.HasValue)
                    return Guid.Empty;

                return cosmosProdId.Value;
            }

            // For non-electric selectors, Nom1 gives the in-hole delay and Nom2 the surface delay;
            // the electric branch swaps them. EBS selectors send 0 for both delays, and
            // Resources[0] is read only for non-EBS selectors.
            if (pt.Selector.ItemType != SelectorType.ISPAL_ELECTRIC)
            {
                // Number is the point's 1-based position in range.Points. PercentageDepth is the
                // custom percentage divided by 100, and 0 for every other position. BoosterCount
                // is 0 when no primer is set.
                return new ChangeDesignInitiator()
                {
                    BoosterCount = pt.Primer == null ? 0 : pt.PrimerCount,
                    BoosterProductId = pt.Primer?.CosmosID,
                    BoosterVariantId = pt.Primer?.CosmosVariantID,
                    EbsOffset = Convert.ToInt32(pt.DesignOffset),
                    InitiatorDelay = Convert.ToInt32((pt.Selector.IsEBS() ? 0 : pt.Selector.Resources[0].Nom1)),
                    InitiatorProductId = GetInitProdId(pt.Selector),
                    InitiatorSurfaceDelay = Convert.ToInt32((pt.Selector.IsEBS() ? 0 : pt.Selector.Resources[0].Nom2)),
                    Number = range.Points.IndexOf(pt) + 1,
                    PercentageDepth = pt.Position == InitPointPosition.Custom ? (decimal)(pt.PercentageDepth / 100) : 0,
                    WirelessAssemblyId = pt.Drx?.CosmosID,
                    Position = ToInitiatorPosition(pt.Position),
                };
            }
            else
            {
                // Same fields as above except the delay sources: here Nom2 is the in-hole delay
                // and Nom1 the surface delay.
                return new ChangeDesignInitiator()
                {
                    BoosterCount = pt.Primer == null ? 0 : pt.PrimerCount,
                    BoosterProductId = pt.Primer?.CosmosID,
                    BoosterVariantId = pt.Primer?.CosmosVariantID,
                    EbsOffset = Convert.ToInt32(pt.DesignOffset),
                    InitiatorDelay = Convert.ToInt32((pt.Selector.IsEBS() ? 0 : pt.Selector.Resources[0].Nom2)),
                    InitiatorProductId = GetInitProdId(pt.Selector),
                    InitiatorSurfaceDelay = Convert.ToInt32((pt.Selector.IsEBS() ? 0 : pt.Selector.Resources[0].Nom1)),
                    Number = range.Points.IndexOf(pt) + 1,
                    PercentageDepth = pt.Position == InitPointPosition.Custom ? (decimal)(pt.PercentageDepth / 100) : 0,
                    WirelessAssemblyId = pt.Drx?.CosmosID,
                    Position = ToInitiatorPosition(pt.Position),
                };
            }
        }

        private static InitiatorPosition ToInitiatorPosition(InitPointPosition pos)
        {
            // Surface becomes Top. Custom and any unlisted position become PercentageDepth, which
            // pairs with the PercentageDepth value set in ToChangeDesignInitiator.
            switch (pos)
            {
                case InitPointPosition.Bottom: return InitiatorPosition.Bottom;
                case InitPointPosition.Middle: return InitiatorPosition.Middle;
                case InitPointPosition.Top: return InitiatorPosition.Top;
                case InitPointPosition.Surface: return InitiatorPosition.Top;
                case InitPointPosition.Custom:
                default:
                    return InitiatorPosition.PercentageDepth;
            }
        }

        private static HolePropertyValueTrigger[] GetTriggers(HoleInitiationRule rule, List<String> spHoleTypes)
        {
            var triggers = new List<HolePropertyValueTrigger>();

            // Diameter limits are divided by 1000 and written with three decimals in invariant
            // culture, so 102 becomes "0.102" on any machine locale.
            if (rule.MinDiameter.HasValue)
            {
                triggers.Add(new HolePropertyValueTrigger() { Property = HoleProperty.Diameter.ToString(), Test = RelationalOperator.LessThanOrEqualTo.ToString(), Value = (rule.MinDiameter.Value / 1000.0).ToString("F3", CultureInfo.InvariantCulture) });
            }
            if (rule.MaxDiameter.HasValue)
            {
                triggers.Add(new HolePropertyValueTrigger() { Property = HoleProperty.Diameter.ToString(), Test = RelationalOperator.GreaterThanOrEqualTo.ToString(), Value = (rule.MaxDiameter.Value / 1000.0).ToString("F3", CultureInfo.InvariantCulture) });
            }

            // With 999 no hole type test is added. Any other value indexes spHoleTypes and throws
            // ArgumentOutOfRangeException when it is outside the list.
            if (rule.HoleType != 999)
            {
                triggers.Add(new HolePropertyValueTrigger() { Property = HoleProperty.HoleType.ToString(), Test = RelationalOperator.EqualTo.ToString(), Value = spHoleTypes[rule.HoleType] });
            }
            // The charge count test is always added, so a rule matches only holes with exactly
            // rule.NumberCharges charges.
            triggers.Add(new HolePropertyValueTrigger() { Property = HoleProperty.NumberOfCharges.ToString(), Test = RelationalOperator.EqualTo.ToString(), Value = rule.NumberCharges.ToString() });

            return triggers.ToArray();
        }
    }
}
