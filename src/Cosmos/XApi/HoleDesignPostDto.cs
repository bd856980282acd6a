/*
 * Builds the design payload posted for a hole. Both builders pick each geometric value from the
 * first available source in a fallback chain. They send either the design loading or the last
 * active loading, as ShouldSendAdjustedDesign decides. Only FromSPHole adds decks and, when asked,
 * initiators. GetDecks leaves at most one deck flagged variable, and GetInitiators maps initiation
 * points through ToPosition and the initiator resource lookups. IsValidToSend and MakeValidToSend
 * check or fill the five design fields.
 */
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Post;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon;
using Galmevo.RMLibrary;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi
{
    public static class HoleDesignPostDto
    {
        internal static HoleDesignPost FromSPHole(SPHole hole, bool includeInitiators)
        {
            // Each value takes the first non-null source in the order design, measured, drilled,
            // then the hole's current value; location skips the measured and drilled steps.
            var angle = hole.DesignAngle ?? (hole.MeasuredAngle ?? (hole.DrilledAngle ?? hole.Angle));
            var bearing = hole.DesignBearing ?? (hole.MeasuredBearing ?? (hole.DrilledBearing ?? hole.Bearing));
            var location = hole.DesignCoords ?? hole.Coords;
            var diameter = hole.DesignDiameter ?? (hole.MeasuredDiameter ?? (hole.DrilledDiameter ?? hole.Diameter));
            var length = hole.DesignLength ?? (hole.MeasuredLength ?? (hole.DrilledLength ?? hole.Length));
            // The loading chosen here is the source of the diameter, the decks and the initiators.
            var loading = ShouldSendAdjustedDesign(hole) ? hole.LastActiveLoading() : hole.DesignLoading;

            return new HoleDesignPost
            {
                Angle = (decimal)UnitsMgr.Convert(angle, UnitType.Angle),
                Bearing = (decimal)UnitsMgr.Convert(bearing, UnitType.Bearing),
                Collar = PositionPostDto.FromT3DVector(location),
                Decks = loading.Length > 0.099 ? GetDecks(loading) : null,
                Diameter = ((decimal)loading.Diameter) / 1000,
                Length = (decimal)length,
                Comment = hole.Comment,
                Initiators = includeInitiators ? GetInitiators(loading): null,
            };
        }
        /// <summary>
        /// Uses the same sources as FromSPHole, but decks and initiators are always left null.
        /// </summary>
        internal static HoleDesignPost FromSPHoleSimple(SPHole hole)
        {
            var angle = hole.DesignAngle ?? (hole.MeasuredAngle ?? (hole.DrilledAngle ?? hole.Angle));
            var bearing = hole.DesignBearing ?? (hole.MeasuredBearing ?? (hole.DrilledBearing ?? hole.Bearing));
            var location = hole.DesignCoords ?? hole.Coords;
            var diameter = hole.DesignDiameter ?? (hole.MeasuredDiameter ?? (hole.DrilledDiameter ?? hole.Diameter));
            var length = hole.DesignLength ?? (hole.MeasuredLength ?? (hole.DrilledLength ?? hole.Length));
            var loading = ShouldSendAdjustedDesign(hole) ? hole.LastActiveLoading() : hole.DesignLoading;

            return new HoleDesignPost
            {
                Angle = (decimal)UnitsMgr.Convert(angle, UnitType.Angle),
                Bearing = (decimal)UnitsMgr.Convert(bearing, UnitType.Bearing),
                Collar = PositionPostDto.FromT3DVector(location),
                Decks = null,
                Diameter = ((decimal)loading.Diameter) / 1000,
                Length = (decimal)length,
                Comment = hole.Comment,
                Initiators = null
            };
        }

        /// <summary>
        /// Orders decks by DeckInx, highest first, and leaves at most one deck flagged variable;
        /// decksPost[0] is read, so the loading is expected to have at least one deck.
        /// </summary>
        private static List<DeckDesignPost> GetDecks(HoleLoading loading)
        {
            var decksPost = loading.Decks.OrderByDescending(x => x.DeckInx)
                .Select(x => DeckDesignPostDto.FromLoadingDeck(x, loading.NumDecks)).ToList();

            // Only the first variable deck in that order keeps its flag: with DeckInx 0, 1, 2
            // ordered as 2, 1, 0 and decks 2 and 0 variable, deck 0 is cleared.
            var anyIsVariable = false;
            foreach (var deckPost in decksPost)
            {
                if (deckPost.IsVariable == true)
                {
                    if (anyIsVariable)
                    {
                        deckPost.IsVariable = false;
                    }
                    else
                    {
                        anyIsVariable = true;
                    }
                }
            }

            // A variable backfill deck at the head of the list hands its flag to the next deck,
            // which needs a second deck to exist.
            if (decksPost[0].IsVariable == true && decksPost[0].IsBackfill == true && decksPost.Count > 1)
            {
                decksPost[0].IsVariable = false;
                decksPost[1].IsVariable = true;
            }

            return decksPost;
        }
        public static bool IsValidToSend(SPHole x)
        {
            // A DESIGN HOLE MUST HAVE THESE 5 PROPERTIES, BUT MAY HAVE MORE!!
            return
                x.DesignAngle != null &&
                x.DesignBearing != null &&
                x.DesignCoords != null &&
                x.DesignLength != null &&
                x.DesignDiameter != null;
        }

        /// <summary>
        /// Fills each missing design field in place from the same fallback chain FromSPHole uses;
        /// fields that are already set are kept.
        /// </summary>
        public static void MakeValidToSend(SPHole x)
        {
            // A DESIGN HOLE MUST HAVE THESE 5 PROPERTIES, BUT MAY HAVE MORE!!
            if (x.DesignAngle == null) x.DesignAngle = x.MeasuredAngle ?? (x.DrilledAngle ?? x.Angle);
            if (x.DesignBearing == null) x.DesignBearing = x.MeasuredBearing ?? (x.DrilledBearing ?? x.Bearing);
            if (x.DesignCoords == null) x.DesignCoords = x.Coords;
            if (x.DesignDiameter == null) x.DesignDiameter = x.MeasuredDiameter ?? (x.DrilledDiameter ?? x.Diameter);
            if (x.DesignLength == null) x.DesignLength = x.MeasuredLength ?? (x.DrilledLength ?? x.Length);
        }

        private static List<InitiatorDesignPost> GetInitiators(HoleLoading loading)
        {
            return loading.InitPoints.Select(x => new InitiatorDesignPost
            {
                BoosterCount = x.Primer == null ? 0 : x.PrimerCount,
                Depth = (decimal)x.Depth,
                EbsOffset = (int)x.DesignOffset,
                PercentageDepth = x.Position == InitPointPosition.PERCENTAGE_AUTO ? (decimal)x.PercentageDepth / 100 : 0,
                Position = ToPosition(x.Position),
                BoosterProductId = x.Primer?.CosmosID,
                BoosterVariantId = x.Primer?.CosmosVariantID,
                InitiatorProductId = GetInitiatorProductId(loading, x),
                InitiatorVariantId = GetInitiatorVariantId(loading, x),
                WirelessAssemblyId = x.Drx?.CosmosID
            }).ToList();
        }

        private static InitiatorPosition ToPosition(InitPointPosition pos)
        {
            switch (pos)
            {
                case InitPointPosition.Top: return InitiatorPosition.Top;
                case InitPointPosition.ABSOLUTE_DEPTH: return InitiatorPosition.Depth;
                case InitPointPosition.Bottom: return InitiatorPosition.Bottom;
                case InitPointPosition.PERCENTAGE_AUTO: return InitiatorPosition.PercentAuto;
                case InitPointPosition.Custom: return InitiatorPosition.PercentageDepth;
            }
            // Any position not listed above is sent as Bottom.
            return InitiatorPosition.Bottom;
        }

        /// <summary>
        /// Checks run in order: a manually edited loading, then disabled design-change rules, then
        /// the blast's loading rules, and the first that applies decides. Owner is cast to SPBlast,
        /// so the hole is expected to belong to a blast.
        /// </summary>
        private static bool ShouldSendAdjustedDesign(SPHole hole)
        {
            if (hole.Loading.ManuallyEditted)
            {
                return true; // Send the last loading as it was created manually
            }
            if (hole.CosmosDisableChangeDesignRules)
            {
                return true;
            }
            var blast = hole.Owner as SPBlast;
            // True only when a first profile alternative exists and is in use.
            var hasProfileAlternatives = blast.LoadingRules.ProfileAlternatives != null && blast.LoadingRules.ProfileAlternatives.Any() && blast.LoadingRules.ProfileAlternatives[0] != null && blast.LoadingRules.ProfileAlternatives[0].InUse;
            if (blast.LoadingRules.UseGUIRules)
            {
                // GUI rules are matched by RuleGuid, and the adjusted loading is sent when the
                // matched rule is not valid to export.
                var rule = blast.LoadingRules.LoadingRules.Rules.FirstOrDefault(x => x.RuleID == hole.Loading.RuleGuid);
                return rule != null && !HoleRuleDto.IsValidToExport(rule, hasProfileAlternatives);
            }
            else
            {
                // Other rules are matched by Description against LoadingRuleName; with no match
                // the method falls through to false and the design loading is sent.
                var rule = blast.LoadingRules.Rules.FirstOrDefault(x => x.Description == hole.LoadingRuleName);
                if (rule != null)
                {
                    return
                        // If the rule has a ground conditions strata or packaged in it, we must send the last loading
                        rule.Loading.ContainsStrata() || rule.Loading.ContainsPackaged()
                        // If the rule contains a hole property we must send the last loading
                        || rule.Conditions.Any(y => !y.DataValueType.IsValidHoleProperty());
                }
            }
            return false;
        }

        internal static Guid GetInitiatorProductId(HoleLoading aloading, InitiationPoint pt)
        {
            // Cord-primed selectors take their ids from the loading's cord tracing; Guid.Empty is
            // returned when no source is found.
            if (pt.Selector.XRID == ISResource.GRID_CORDPRIMED) return aloading.CordTracing?.CosmosID ?? Guid.Empty;
            return GetInitiatorResource(pt)?.CosmosID ?? Guid.Empty;
        }

        internal static Guid GetInitiatorVariantId(HoleLoading aloading, InitiationPoint pt)
        {
            if (pt.Selector.XRID == ISResource.GRID_CORDPRIMED) return aloading.CordTracing?.CosmosVariantID ?? Guid.Empty;
            return GetInitiatorResource(pt)?.CosmosVariantID ?? Guid.Empty;
        }

        /// <summary>
        /// Prefers the resource used at ISLengthInx when it carries both ids. Otherwise it takes,
        /// among resources with both ids, the shortest unit length above the depth, or the longest
        /// when none is long enough: lengths 6, 9 and 12 give 12 at depth 10 and also at depth 15.
        /// Returns null when no resource has both ids.
        /// </summary>
        internal static ISResource GetInitiatorResource(InitiationPoint pt)
        { 
            if (pt.Selector?.GetResourceUsed(pt.ISLengthInx)?.CosmosID != null && pt.Selector?.GetResourceUsed(pt.ISLengthInx)?.CosmosVariantID != null)
            {
                return pt.Selector.GetResourceUsed(pt.ISLengthInx);
            }

            return
                pt.Selector.Resources.Where(x => x.CosmosID != null && x.CosmosVariantID != null)
                    .OrderBy(x => x.UnitLength).FirstOrDefault(x => x.UnitLength > pt.Depth) ??
                pt.Selector.Resources.Where(x => x.CosmosID != null && x.CosmosVariantID != null)
                    .OrderBy(x => x.UnitLength).LastOrDefault();
        }
    }
}
