/*
 * Builds the PlanPost payload for a blast. FromBlast takes the blast header id as the name,
 * converts the holes that pass HolePostDto.IsValidToSend, and adds strata definitions, hole rules
 * and per-hole-type tolerances when their flags ask for them. It always adds the design settings.
 * Before converting, it calls DeleteZeroDecks on every hole's loading, so it changes the blast it
 * is given. FromBlastSimple skips that step and the rules and tolerances, and sends an empty
 * strata list. Loading rules come from either the GUI rule set or the plain rule list, depending
 * on UseGUIRules, and initiation rules are appended after them.
 */
using Cosmos.Contracts.Api;
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Post;
using Cosmos.HoleLogic.Abstractions.Rules;
using HoleTypeTolerances = Cosmos.HoleLogic.Abstractions.Rules.HoleTypeTolerances;
using Cosmos.HoleLogic.DesignAdjustments;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi
{
    public static class PlanPostDto
    {
        /// <summary>
        /// Tolerance passed to DeleteZeroDecks on each hole and to HoleRuleDto.FromGuiRule as its
        /// water tolerance.
        /// </summary>
        private const double DEFAULT_WATER_TOL = 0.01;

        /// <summary>
        /// Rules and Tolerances stay unset here, and holes are converted with FromSPHoleSimple
        /// instead of FromSPHole.
        /// </summary>
        public static PlanPost FromBlastSimple(SPBlast blast)
        {
            var plan = new PlanPost();
            plan.Name = blast.BlastHeader.BlastId;
            plan.Holes = GetHolesSimple(blast);
            plan.StrataIntervalDefinitions = new List<StrataIntervalDefinition>();
            plan.Settings = GetSettings(blast);
            return plan;
        }

        /// <summary>
        /// backfillId is used only when includeTolerances is true, while includeInitiators affects
        /// both the hole conversion and whether initiation rules are added.
        /// </summary>
        public static PlanPost FromBlast(SPBlast blast, Guid? backfillId, bool includeRules, bool includeTolerances, bool includeStrata, bool includeInitiators)
        {
            var plan = new PlanPost();
            plan.Name = blast.BlastHeader.BlastId;
            plan.Holes = GetHoles(blast, includeInitiators);
            plan.StrataIntervalDefinitions = includeStrata ? GetStrataIntervalDefinitions(blast) : new List<StrataIntervalDefinition>();

            if (includeRules)
            {
                plan.Rules = GetCosmosRules(blast, includeInitiators);
            }

            if (includeTolerances)
            {
                plan.Tolerances = GetTolerances(blast, backfillId);
            }

            plan.Settings = GetSettings(blast);
            return plan;
        }

        /// <summary>
        /// Percent values are divided by 100 into fractions, so an InholeWastePC of 5 becomes 0.05.
        /// Each double-to-decimal cast throws OverflowException for NaN, infinity or values outside
        /// the decimal range.
        /// </summary>
        public static PlanSettingsPost GetSettings(SPBlast blast)
        {
            return new PlanSettingsPost()
            {
                InholeTubeWastage = (decimal)(((IBaseDesignContext)blast.SPDesignData).InholeWastePC / 100.0),
                SurfaceTubeWastage = (decimal)(((IBaseDesignContext)blast.SPDesignData).SurfaceWastePC / 100.0),
                SurfaceTailLength = (decimal)((IBaseDesignContext)blast.SPDesignData).SurfaceTail,
                PrimerStandoff = (decimal)((IBaseDesignContext)blast.SPDesignData).MaxPrimerOffset,
                MinimumDeckLengthWetSidesRules = (decimal)((IBaseDesignContext)blast.SPDesignData).MinWetSidesDeckLength
            };
        }

        private static List<HolePost> GetHoles(SPBlast blast, bool includeInitiators)
        {
            // ToList fixes the hole list before the loop runs. The call covers every hole,
            // including those that are not SPHole or not valid to send, and it changes the blast's
            // own loadings.
            blast.Holes().ToList().ForEach(x => x.Loading.DeleteZeroDecks(DEFAULT_WATER_TOL));
            // Holes() is read again after that change, so each conversion sees the updated
            // loading.
            return blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Select(x => HolePostDto.FromSPHole(x, includeInitiators)).ToList();
        }

        private static List<HolePost> GetHolesSimple(SPBlast blast)
        {
            return blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Select(x => HolePostDto.FromSPHoleSimple(x)).ToList();
        }

        private static List<StrataIntervalDefinition> GetStrataIntervalDefinitions(SPBlast blast)
        {
            // The later flag wins, so 24 intercepts apply when both feature flags are set.
            var maxIntercepts = 8;
            if (SPFeatures.Allow12Intercepts) maxIntercepts = 12;
            if (SPFeatures.Allow24Intercepts) maxIntercepts = 24;
            var result = new List<StrataIntervalDefinition>();
            // N intercepts bound at most N+1 horizons. With 8 intercepts and 12 horizon names, 9
            // definitions are built; with 5 names, only 5.
            for (var n = 0; n < Math.Min(maxIntercepts + 1, blast.SPDefaultValues.HorizonNames.Count); n++)
            {
                // Horizon n starts at intercept n. The first has no start intercept name, and each
                // later one takes InterceptNames[n-1], so InterceptNames must hold at least one
                // entry fewer than the horizons used.
                result.Add(new StrataIntervalDefinition()
                {
                    Name = blast.SPDefaultValues.HorizonNames[n],
                    StartIntercept = n,
                    StartInterceptName = (n == 0) ? null : blast.SPDefaultValues.InterceptNames[n - 1]
                });
            }
            return result;
        }

        public static List<HoleTypeTolerances> GetTolerances(SPBlast blast, Guid? backfillId)
        {
            // Builds one tolerance entry per hole type, in hole type order, each with the same
            // backfillId.
            return blast.SPDesignData.HoleDefaults.HoleTypes.Select(x => HoleTypeTolerancesDto.FromSPBlast(x, backfillId)).ToList();
        }

        public static List<HoleRule> GetCosmosRules(SPBlast blast, bool includeInitRules)
        {
            var holeTypes = blast.SPDesignData.HoleDefaults.HoleTypes.Select(y => y.Name).ToList();
            List<string> materialTypes = blast.SPDefaultValues.MaterialTypes;
            // Loading rules are always listed before initiation rules.
            if (!includeInitRules) return GetCosmosLoadingRules(blast, holeTypes, materialTypes).ToList();
            return GetCosmosLoadingRules(blast, holeTypes, materialTypes).Concat(GetCosmosInitiationRules(blast)).ToList();
        }

        /// <summary>
        /// The first cord tracing resource found is handed to every exported initiation rule. If no
        /// loading defines one, null is passed.
        /// </summary>
        private static IEnumerable<HoleRule> GetCosmosInitiationRules(SPBlast blast)
        {
            ISResource cordRes = null;
            if (blast.LoadingRules.UseGUIRules)
            {
                foreach (var rule in blast.LoadingRules.LoadingRules.Rules)
                {
                    // Walks schemes, then alternates, then ranges, and takes the first range whose
                    // loading has cord tracing. The outer loop stops at the first rule that yields
                    // one.
                    ISResource res = (from scheme in rule.Schemes
                                      from alt in scheme.Alternates
                                      from rng in alt.Ranges
                                      where rng.Loading.CordTracing != null
                                      select rng.Loading.CordTracing).FirstOrDefault();
                    if (res != null)
                    {
                        cordRes = res;
                        break;
                    }
                }
            }
            else
            {
                cordRes = blast.LoadingRules.Rules.Where(x => x.Loading.CordTracing != null).FirstOrDefault()?.Loading.CordTracing ?? null;
            }

            // Rules with a Temperature are skipped before numbering, so index counts only the kept
            // rules. If the second of three rules has a Temperature, the third gets index 1.
            return blast.LoadingRules.InitiationRules.InitRules.Where(x => x.Temperature == null)
                .Select((x, index) => InitiationRuleDto.FromSPRule(x, index, cordRes, blast.SPDesignData.HoleDefaults.HoleTypes.Select(y => y.Name).ToList()));
        }

        private static IEnumerable<HoleRule> GetCosmosLoadingRules(SPBlast blast, List<string> holeTypes, List<string> materialTypes)
        {
            // MWD use is read only from the first profile alternative; a null or empty list means
            // false.
            var UsesMWD = blast.LoadingRules.ProfileAlternatives != null && blast.LoadingRules.ProfileAlternatives.Any() && blast.LoadingRules.ProfileAlternatives[0] != null && blast.LoadingRules.ProfileAlternatives[0].InUse;
            // UsesMWD only affects this GUI branch. There it is passed to IsValidToExport, and the
            // GUI conversion also receives the wet-state tolerance and the wet-sides flag.
            if (blast.LoadingRules.UseGUIRules)
            {
                return blast.LoadingRules.LoadingRules.Rules.Where(x => (HoleRuleDto.IsValidToExport(x, UsesMWD)))
                    .Select(x => HoleRuleDto.FromGuiRule(x, holeTypes, materialTypes, DEFAULT_WATER_TOL, blast.UserSettings.EvaluateRulesWetStateTolerance, blast.SPDefaultValues.EnableWetSidesLoading));
            }
            // A plain rule is dropped if its loading contains strata or packaged product, or if
            // any of its conditions uses a value type that is not a valid hole property.
            return blast.LoadingRules.Rules.Where(x => !x.Loading.ContainsStrata() && !x.Loading.ContainsPackaged()
                    && !x.Conditions.Any(y => !y.DataValueType.IsValidHoleProperty()))
                .Select(x => HoleRuleDto.FromSPRule(x, holeTypes, materialTypes));
        }
    }
}
