/*
 * Builds the ValidationEvent warnings and errors for frmExportPlan2 from the blast's holes and
 * loading rules. Each Validation* method appends events to a list the caller passes in, and the
 * list-returning overloads create a fresh list and delegate to it. Most hole checks look only at
 * SPHole entries that pass HolePostDto.IsValidToSend. Rule checks pick their rule set through
 * Blast.LoadingRules.UseGUIRules: LoadingRules.LoadingRules.Rules when it is true,
 * LoadingRules.Rules when it is false. IsFatal separates blocking problems from warnings, and
 * Dependency tags the area each problem concerns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;

namespace Cosmos.XApi
{
    partial class frmExportPlan2
    {
        /// <summary>
        /// Appends only non-fatal Rules events. Each check adds at most one event no matter how
        /// many holes match, because Any stops at the first hit. Each scan looks only at holes
        /// accepted by HolePostDto.IsValidToSend.
        /// </summary>
        private void ValidationLoadingRulesWillNotBeApplied(List<ValidationEvent> result)
        {
            // One sendable hole with AssumeWet set is enough to raise the warning.
            if (Blast.Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.AssumeWet))
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied8
                });
            }

            // All five conditions must hold. Because && short-circuits, the cast to
            // OldHoleLoadingRules is evaluated only when GUI rules are in use and the export-rules
            // checkbox is ticked. The warning fires when the rules test water, some hole type has
            // a non-zero WetStateTolerance, and the user setting to evaluate that tolerance is
            // off.
            if (((IBaseDesignContext)Blast.SPDesignData).UseGUIRules &&
                chkExportLoadingRules.Checked &&
                (Blast.SPDesignData.LoadingRules as OldHoleLoadingRules).LoadingRules.HasWaterCondition() &&
                Blast.SPDesignData.HoleDefaults.HoleTypes.Any(x => x.WetStateTolerance != 0) &&
                !Blast.UserSettings.EvaluateRulesWetStateTolerance)
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportBadWetState
                });
            }

            // True when any sendable hole carries strata, that is, StrataCount above zero.
            var missingRuleMatch = Blast.Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.Loading.StrataCount > 0);

            if (missingRuleMatch)
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied2
                });
            }

            // Computed here, but its event is added only after the packaged-rule check. The
            // resulting message order is manual edit, packaged rule, then non-Cosmos rule.
            var nonCosmosRuleApplied = Blast.Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.Loading.NonCosmosRuleApplied);

            var manuallyEditted = Blast.Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.Loading.ManuallyEditted);

            if (manuallyEditted)
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied3a
                });
            }

            // ValidateRuleHasPackaged returns false when any rule in the active set loads a
            // packaged explosive.
            if (!ValidateRuleHasPackaged())
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied3b
                });
            }

            if (nonCosmosRuleApplied)
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied3c
                });
            }

            var matchMwdRuleApplied = Blast.Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.Loading.MwdRulesApplied);

            if (matchMwdRuleApplied)
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied4
                });
            }

            var matchSdobRuleApplied = Blast.Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.Loading.SdobRulesApplied);

            if (matchSdobRuleApplied)
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied5
                });
            }

            // A deck counts only when its explosive is packaged. Decks with no explosive give
            // false through "?? false". For the decoupled test, the explosive's Decoupled value is
            // used, falling back to the deck's own flag when the first is null.
            var notDecoupled = Blast.Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.Loading.Decks.Any(y =>
                    (y.Explosive?.Packaged ?? false) && !(y.Explosive?.Decoupled ?? y.Decoupled)));

            if (notDecoupled)
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesNotApplied7
                });
            }
        }

        /// <summary>
        /// Convenience overload that returns a new list holding only this group's events.
        /// </summary>
        private List<ValidationEvent> ValidationLoadingRulesCannotBeExported()
        {
            var result = new List<ValidationEvent>();
            ValidationLoadingRulesCannotBeExported(result);

            return result;
        }

        /// <summary>
        /// The first three checks give warnings (IsFatal false), while the three initiation-rule
        /// checks give fatal events.
        /// </summary>
        private void ValidationLoadingRulesCannotBeExported(List<ValidationEvent> result)
        {
            // 'Can't send' because of unsupported properties
            if (!ValidateRuleProperties())
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesCannotBeSent8
                });
            }

            if (!ValidateRulesNoStrata())
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = StrResources.stCosmosExportLoadingRulesCannotBeSent4
                });
            }

            // invalidRuleList holds the distinct names of the offending rules, joined with ", "
            // into the message.
            if (!ValidateRuleHasInvlLoadingFactor(out var invalidRuleList))
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = false,
                    Message = string.Format(StrResources.stCosmosExportLoadingRulesCannotBeSent11, string.Join(", ", invalidRuleList.Select(x => x)))
                });
            }

            if (!ValidateInitiationRules1())
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = true,
                    Message = StrResources.stCosmosExportLoadingRulesCannotBeSent7
                });
            }

            // The returned indices are zero-based and are shown one-based. For example, {0, 3}
            // becomes "1, 4" in the 9b message, while a single index 2 uses the 9a message with 3.
            if (!ValidateInitiationRules2(out var init2Invalid))
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = true,
                    Message = init2Invalid.Count() == 1
                        ? string.Format(StrResources.stCosmosExportLoadingRulesCannotBeSent9a, init2Invalid.ElementAt(0) + 1)
                        : string.Format(StrResources.stCosmosExportLoadingRulesCannotBeSent9b, string.Join(", ", init2Invalid.Select(x => x + 1)))
                });
            }

            // Same one-versus-many formatting and one-based numbering as the check above, using
            // the 10a and 10b messages.
            if (!ValidateInitiationRules3(out var init3Invalid))
            {
                result.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.Rules,
                    IsFatal = true,
                    Message = init3Invalid.Count() == 1
                        ? string.Format(StrResources.stCosmosExportLoadingRulesCannotBeSent10a, init3Invalid.ElementAt(0) + 1)
                        : string.Format(StrResources.stCosmosExportLoadingRulesCannotBeSent10b, string.Join(", ", init3Invalid.Select(x => x + 1)))
                });
            }
        }

        /// <summary>
        /// Convenience overload that collects both the "all" checks and the
        /// ValidationOtherConditions checks into a new list.
        /// </summary>
        private List<ValidationEvent> ValidationOtherConditionsAll()
        {
            var result = new List<ValidationEvent>();
            ValidationOtherConditionsAll(result);

            return result;
        }

        /// <summary>
        /// Runs the drill-data, deck-actuals and surface tie-up checks, then
        /// ValidationOtherConditions. That order decides the order of the events in the list.
        /// </summary>
        private void ValidationOtherConditionsAll(List<ValidationEvent> events)
        {
            if (!ValidateDrillData())
            {
                // Recomputes the offending holes here with DrillDataPostDto.IsValidToSend and
                // lists them by HoleID after the main message on a new line.
                var invalidHoleList = string.Join(", ",
                    Blast.Holes()
                        .OfType<SPHole>()
                        .Where(x => !DrillDataPostDto.IsValidToSend(x))
                        .Select(x => x.HoleID));

                events.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.All,
                    IsFatal = true,
                    Message = string.Join(Environment.NewLine,
                        StrResources.stCosmosExportInvalidDrillData,
                        "Hole IDs: " + invalidHoleList),
                });
            }

            if (!ValidateDeckActuals(out var notDecoupled))
            {
                // One fatal ActualLoading event per message, capped at the first 20 so a large
                // blast cannot flood the list.
                foreach (var message in notDecoupled.Take(20))
                {
                    events.Add(new ValidationEvent
                    {
                        Dependency = ValidationDependency.ActualLoading,
                        IsFatal = true,
                        Message = message
                    });
                }
            }

            if (!ValidateSurfaceTieUp(out var tieUpRules))
            {
                // Unlike the deck actuals, every tie-up message becomes its own event, with no
                // cap.
                foreach (var message in tieUpRules)
                {
                    events.Add(new ValidationEvent
                    {
                        Dependency = ValidationDependency.SurfaceTieUp,
                        IsFatal = true,
                        Message = message
                    });
                }
            }

            ValidationOtherConditions(events);
        }

        private void ValidationOtherConditions(List<ValidationEvent> events)
        {
            if (!ValidateDrillDiameter(out var invalidHoleDiameter))
            {
                // More than ten bad diameters switches to the second message with only the first
                // ten listed. For example, 12 holes gives 10 in the list, while exactly 10 still
                // uses the first message listing all of them.
                if (invalidHoleDiameter.Count() > 10)
                {
                    events.Add(new ValidationEvent
                    {
                        Dependency = ValidationDependency.All,
                        IsFatal = true,
                        Message = string.Format(StrResources.stCosmosExportInvlaidDrillDiameter2, string.Join(", ",
                            invalidHoleDiameter
                                .Select(x => x)
                                .Take(10)))
                    });
                }
                else
                {
                    events.Add(new ValidationEvent
                    {
                        Dependency = ValidationDependency.All,
                        IsFatal = true,
                        Message = string.Format(StrResources.stCosmosExportInvlaidDrillDiameter, string.Join(", ",
                            invalidHoleDiameter
                                .Select(x => x)))
                    });
                }
            }

            // Loading-factor problems only warn (IsFatal false), unlike the other checks in this
            // method.
            if (!ValidateLoadingFactor(out var loadingFactorRules))
            {
                events.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.All,
                    IsFatal = false,
                    Message = string.Format(StrResources.stCosmosExportInvlaidLoadingFactor, string.Join(", ",
                        loadingFactorRules
                            .Select(x => x)))
                });
            }

            // The message is the shared problems header followed by the returned detail on a new
            // line.
            if (!ValidateCordInitiationHasCord(out var invalidCordCount))
            {
                events.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.All,
                    IsFatal = true,
                    Message = string.Join(Environment.NewLine,
                        StrResources.stCosmosExportProblems,
                        invalidCordCount)
                });
            }

            // Same header-plus-detail layout as the cord check, using the water-depth problem
            // text.
            if (!ValidateWaterDepth(out var problem))
            {
                events.Add(new ValidationEvent
                {
                    Dependency = ValidationDependency.All,
                    IsFatal = true,
                    Message = string.Join(Environment.NewLine,
                        StrResources.stCosmosExportProblems,
                        problem)
                });
            }
        }

        /// <summary>
        /// True when the active rule set, chosen by UseGUIRules, contains at least one rule.
        /// </summary>
        private bool HasLoadingRules()
        {
            return Blast.LoadingRules.UseGUIRules
                ? Blast.LoadingRules.LoadingRules.Rules.Any()
                : Blast.LoadingRules.Rules.Any();
        }

        /// <summary>
        /// With GUI rules, the check fails if any rule sets a minimum or maximum temperature. With
        /// the older rules, it fails if any condition's DataValueType is not accepted by
        /// IsValidHoleProperty.
        /// </summary>
        private bool ValidateRuleProperties()
        {
            if (Blast.LoadingRules.UseGUIRules)
            {
                return !Blast.LoadingRules.LoadingRules.Rules.Any(x => x.MinTemperature != null || x.MaxTemperature != null);
            }

            return !Blast.LoadingRules.Rules.SelectMany(x => x.Conditions).Any(x => !(x.DataValueType).IsValidHoleProperty());
        }

        /// <summary>
        /// Same GUI test as ValidateRuleProperties. For the older rules, only conditions on
        /// RuleDataValue.Temperature fail.
        /// </summary>
        private bool ValidateRuleTemperature()
        {
            if (Blast.LoadingRules.UseGUIRules)
            {
                return !Blast.LoadingRules.LoadingRules.Rules.Any(x => x.MaxTemperature != null || x.MinTemperature != null);
            }

            return !Blast.LoadingRules.Rules.SelectMany(x => x.Conditions).Any(x => x.DataValueType == RuleDataValue.Temperature);
        }

        /// <summary>
        /// GUI rules always pass. The older rules fail when any rule has an empty Conditions
        /// collection.
        /// </summary>
        private bool ValidateRuleNoConditions()
        {
            return Blast.LoadingRules.UseGUIRules || !Blast.LoadingRules.Rules.Any(x => x.Conditions.Count == 0);
        }

        /// <summary>
        /// GUI rules always pass. The older rules fail when any condition's ConditionType is
        /// rejected by IsValidCondition.
        /// </summary>
        private bool ValidateRuleInvalidConditions()
        {
            return Blast.LoadingRules.UseGUIRules || !Blast.LoadingRules.Rules.SelectMany(x => x.Conditions).Any(x => !x.ConditionType.IsValidCondition());
        }

        /// <summary>
        /// GUI rules are walked rule → schemes → alternates → ranges → loading decks. They fail on
        /// any packaged deck explosive, or on any rule whose WetProduct is packaged. The older
        /// rules test only their own loading decks.
        /// </summary>
        private bool ValidateRuleHasPackaged()
        {
            return Blast.LoadingRules.UseGUIRules
                ? !(Blast.LoadingRules.LoadingRules.Rules.SelectMany(x => x.Schemes).SelectMany(x => x.Alternates).SelectMany(x => x.Ranges).Any(x => x.Loading.Decks.Any(y => y.Explosive?.Packaged ?? false)) ||
                   Blast.LoadingRules.LoadingRules.Rules.Any(x => x.WetProduct?.Packaged ?? false))
                : !Blast.LoadingRules.Rules.Any(x => x.Loading.Decks.Any(y => y.Explosive?.Packaged ?? false)); // WetProduct is only available in new rules
        }

        /// <summary>
        /// Collects the name of each rule with a deck whose LoadingFactor differs from 1 by more
        /// than 0.01. For example, 0.98 gives 0.02 and is flagged, while 1.005 is not. GUI rules
        /// are named by RuleName and the older rules by Description. Repeated names are skipped,
        /// and the result is true only when nothing was collected.
        /// </summary>
        private bool ValidateRuleHasInvlLoadingFactor(out IEnumerable<string> invalid)
        {
            // It is assigned as a List so that the later casts to List<string> for Add succeed.
            invalid = new List<string>();
            if (Blast.LoadingRules.UseGUIRules)
            {
                foreach (var rule in Blast.LoadingRules.LoadingRules.Rules)
                {
                    if (rule.Schemes.SelectMany(x => x.Alternates).SelectMany(x => x.Ranges).SelectMany(x => x.Loading.Decks).Any(x => Math.Abs(x.LoadingFactor - 1) > 0.01)
                        && !invalid.Contains(rule.RuleName))
                    {
                        ((List<string>)invalid).Add(rule.RuleName);
                    }
                }
            }
            else
            {
                foreach (var rule in Blast.LoadingRules.Rules)
                {
                    if (rule.Loading.Decks.Any(x => Math.Abs(x.LoadingFactor - 1) > 0.01)
                        && !invalid.Contains(rule.Description))
                    {
                        ((List<string>)invalid).Add(rule.Description);
                    }
                }
            }

            return !invalid.Any();
        }

        /// <summary>
        /// Unlike the other hole checks, this one looks at every SPHole, not only sendable ones. A
        /// hole is affected if any one of the five flags is set.
        /// </summary>
        private bool ValidateRuleLocksHoleLoading(out string affectedHoleList)
        {
            var invalidHoles = Blast.Holes()
                .OfType<SPHole>()
                .Where(x =>
                    x.Loading.ManuallyEditted ||
                    x.Loading.StrataCount > 0 ||
                    x.Loading.NonCosmosRuleApplied ||
                    x.Loading.MwdRulesApplied ||
                    x.Loading.SdobRulesApplied);

            // invalidHoles is a deferred query, so it is enumerated here and again when the IDs
            // are joined. An empty result returns an empty string and true.
            if (invalidHoles.Count() == 0)
            {
                affectedHoleList = "";
                return true;
            }
            else
            {
                affectedHoleList = string.Join(", ", invalidHoles.Select(x => x.HoleID));
                return false;
            }
        }

        /// <summary>
        /// Was packaged loading locked? Acquiring a lock 'could' have removed the loading rule
        /// </summary>
        private bool ValidatePackagedLoading()
        {
            // Fails when a sendable hole has a packaged deck explosive while its loading is not
            // marked ManuallyEditted.
            return !Blast.Holes().OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Any(x => x.Loading.Decks.Any(_ => _.Explosive?.Packaged ?? false) && !x.Loading.ManuallyEditted);
        }
    }
}
