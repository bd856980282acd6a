/*
 * Maps a hole onto a HolePost for sending, with either a full design, which may include
 * initiators, or a simple design. Both builders fill the same hole-level fields. They look up the
 * hole type name and material type on the shared Context by the hole's indices and filter the
 * strata intercepts into a 1-based sorted list. IsValidToSend lets a hole through only when it has
 * a non-empty ID and its design passes the design validity check.
 */
using System.Collections.Generic;
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Post;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.SPCommon;
using QuateLio;

namespace Cosmos.XApi
{
    public static class HolePostDto
    {
        /// <summary>
        /// AllowTruncatedDesign is true when the loading was edited by hand, a temperature is
        /// present, strata exist, or any of the rule flags is set. HasProfileTrace needs both a
        /// GammaLog and at least one SPGammaLog entry.
        /// </summary>
        internal static HolePost FromSPHole(SPHole hole, bool includeInitiators)
        {
            var holeTypeData = Context.SPDesignData.HoleDefaults.HoleTypes[hole.HoleType];
            var post = new HolePost
            {
                Design = HoleDesignPostDto.FromSPHole(hole, includeInitiators),
                DisableChangeDesignRules = hole.CosmosDisableChangeDesignRules,
                HoleType = holeTypeData.Name,
                MaterialType = Context.SPDefaultValues.MaterialTypes[hole.MaterialType],
                StrataIntercepts = GetStrataIntercepts(hole),
                Name = hole.HoleID,
                GradeZ = (decimal?)hole.DesignGradeRL,
                AllowTruncatedDesign = hole.Loading.ManuallyEditted
                                       || hole.Temperature != null || hole.Loading.StrataCount > 0 
                                       || hole.Loading.NonCosmosRuleApplied ||  hole.Loading.MwdRulesApplied ||  hole.Loading.SdobRulesApplied,

                DisableChangeInitiatorDesignRules = hole.Loading.ManuallyEditted || hole.Loading.NonCosmosInitiatorRuleApplied || hole.AssumeWet,
                HasProfileTrace = hole.GammaLog != null && hole.SPGammaLog.Count > 0
            };

            return post;
        }

        /// <summary>
        /// Identical to FromSPHole except for the design mapping, so any change to the shared
        /// fields has to be made in both methods.
        /// </summary>
        internal static HolePost FromSPHoleSimple(SPHole hole)
        {
            var holeTypeData = Context.SPDesignData.HoleDefaults.HoleTypes[hole.HoleType];
            var post = new HolePost
            {
                Design = HoleDesignPostDto.FromSPHoleSimple(hole),
                DisableChangeDesignRules = hole.CosmosDisableChangeDesignRules,
                HoleType = holeTypeData.Name,
                MaterialType = Context.SPDefaultValues.MaterialTypes[hole.MaterialType],
                StrataIntercepts = GetStrataIntercepts(hole),
                Name = hole.HoleID,
                GradeZ = (decimal?)hole.DesignGradeRL,
                AllowTruncatedDesign = hole.Loading.ManuallyEditted
                                       || hole.Temperature != null || hole.Loading.StrataCount > 0
                                       || hole.Loading.NonCosmosRuleApplied || hole.Loading.MwdRulesApplied || hole.Loading.SdobRulesApplied,

                DisableChangeInitiatorDesignRules = hole.Loading.ManuallyEditted || hole.Loading.NonCosmosInitiatorRuleApplied || hole.AssumeWet,
                HasProfileTrace = hole.GammaLog != null && hole.SPGammaLog.Count > 0
            };

            return post;
        }

        public static bool IsValidToSend(SPHole x)
        {
            // Because of the short-circuit, the design check is skipped when HoleID is null or
            // empty.
            return !string.IsNullOrEmpty(x.HoleID) && HoleDesignPostDto.IsValidToSend(x);
        }

        /// <summary>
        /// Returns intercepts keyed from 1, keeping only values from 0 up to but not including 100.
        /// </summary>
        private static SortedList<int, decimal> GetStrataIntercepts(SPHole hole)
        {
            // The limit is 8 by default, 12 with the 12-intercept feature, and 24 with the
            // 24-intercept feature. The 24 check comes last, so it wins when both features are on.
            int realIntercepts = 8;
            if (SPFeatures.Allow12Intercepts)
            {
                realIntercepts = 12;
            }
            if (SPFeatures.Allow24Intercepts)
            {
                realIntercepts = 24;
            }

            var strataIntercepts = new SortedList<int, decimal>();

            // The loop is also bounded by the number of intercept names on the owning blast. For
            // example, with a limit of 12 and 5 names, only indices 0 to 4 are read.
            for (int i = 0; i < System.Math.Min(realIntercepts, (hole.Owner as SPBlast).SPDefaultValues.InterceptNames.Count); i++)
            {
                // For example, intercepts {5, -1, 40} give {1: 5, 3: 40}. The negative entry is
                // dropped, and the gap in the keys is kept.
                if (hole.Intercepts[i] >= 0 && hole.Intercepts[i] < 100)
                    strataIntercepts.Add(i + 1, (decimal)hole.Intercepts[i]);
            }

            return strataIntercepts;
        }
    }
}
