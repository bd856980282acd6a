/*
 * Builds lists of ValidationEvent warnings and errors that describe how a blast's loading rules
 * and hole data will fare on export. The gathering methods append to a list the caller supplies,
 * and the list-returning overloads create a list, fill it and hand it back. Each event carries a
 * dependency category and a fatal flag. The rule checks switch between the nested GUI rule set
 * (LoadingRules.LoadingRules.Rules) and the flat Rules list. Most hole checks only look at SPHole
 * instances that HolePostDto.IsValidToSend accepts.
 */
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

namespace Cosmos.XApi
{
    public partial class frmExportPlan : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Check for validation events and forward results to the supplied list
        /// </summary>
        /// <param name="result"></param>
        private void ValidationLoadingRulesWillNotBeApplied(List<ValidationEvent> result)
        {
            // Every check in this method adds a non-fatal warning and considers only holes that
            // HolePostDto.IsValidToSend accepts. One event is added no matter how many holes
            // match, so ten AssumeWet holes still give a single warning.
            if (Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.AssumeWet))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesNotApplied8 }); }

            // This check only applies when the design context is in GUI rules mode, the
            // export-loading-rules checkbox is ticked and the rule set contains a water condition.
            if (((IBaseDesignContext)Blast.SPDesignData).UseGUIRules && chkExportLoadingRules.Checked && (Blast.SPDesignData.LoadingRules as OldHoleLoadingRules).LoadingRules.HasWaterCondition())
            {
                // This warns when some hole type has a nonzero wet-state tolerance but the user
                // settings turn off tolerance evaluation in rules.
                if (Blast.SPDesignData.HoleDefaults.HoleTypes.Any(x => x.WetStateTolerance != 0)
                    && !Blast.UserSettings.EvaluateRulesWetStateTolerance)
                { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportBadWetState }); }
            }

            // A hole with at least one stratum triggers this warning.
            if (Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.StrataCount > 0))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesNotApplied2 }); }

            // Three causes share one message: a non-Cosmos rule was applied, the loading was
            // edited by hand, or a rule loads a packaged product. Because of short-circuiting,
            // later tests are skipped once one is true, and only one event is ever added.
            if (Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.NonCosmosRuleApplied)
                || Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.ManuallyEditted)
                || !ValidateRuleHasPackaged())
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesNotApplied3 }); }

            // This warns about sendable holes whose loading came from MWD rules.
            if (Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.MwdRulesApplied))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesNotApplied4 }); }

            // This warns about sendable holes whose loading came from SDOB rules.
            if (Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.SdobRulesApplied))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesNotApplied5 }); }

            // A deck counts when its explosive is packaged but not decoupled. The explosive's
            // Decoupled value is used, with the deck's own flag as the fallback. A deck with no
            // explosive never counts, because Packaged falls back to false.
            if (Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.Decks.Any(y => (y.Explosive?.Packaged ?? false) && !(y.Explosive?.Decoupled ?? y.Decoupled))))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesNotApplied7 }); }
        }

        /// <summary>
        /// Creates a fresh list and fills it through the overload below.
        /// </summary>
        private List<ValidationEvent> ValidationLoadingRulesCannotBeExported()
        {
            var result = new List<ValidationEvent>();
            ValidationLoadingRulesCannotBeExported(result);
            return result;
        }

        /// <summary>
        /// Check for validation events and forward results to the supplied list
        /// </summary>
        /// <param name="result"></param>
        private void ValidationLoadingRulesCannotBeExported(List<ValidationEvent> result)
        {
            // The first three rule checks are non-fatal. The initiation checks further down are
            // fatal.
            if (!ValidateRuleProperties())
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent8 }); }

            if (!ValidateRulesNoStrata())
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent4 }); }

            // The rule names or descriptions returned by the check are joined with ", " into the
            // message.
            if (!ValidateRuleHasInvlLoadingFactor(out var invalid))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = false, Message = string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent11, string.Join(", ", invalid.Select(x => x))) }); }

            if (!ValidateInitiationRules1())
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = true, Message = Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent7 }); }

            // The returned values are shifted by one for display, so values 0 and 4 show as "1,
            // 5". A single entry uses the singular message, 9a.
            if (!ValidateInitiationRules2(out var holesWithNoRule))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = true, Message = holesWithNoRule.Count() == 1 ? string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent9a, holesWithNoRule.ElementAt(0) + 1) : string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent9b, string.Join(", ", holesWithNoRule.Select(x => x + 1))) }); }

            // This uses the same one-or-many message choice and the same +1 display shift as the
            // check above.
            if (!ValidateInitiationRules3(out var holesNotInRowOrder))
            { result.Add(new ValidationEvent { Dependency = ValidationDependency.Rules, IsFatal = true, Message = holesNotInRowOrder.Count() == 1 ? string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent10a, holesNotInRowOrder.ElementAt(0) + 1) : string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent10b, string.Join(", ", holesNotInRowOrder.Select(x => x + 1))) }); }
        }

        /// <summary>
        /// Creates a fresh list and fills it with every drill, deck, tie-up and shared condition
        /// event.
        /// </summary>
        private List<ValidationEvent> ValidationOtherConditionsAll()
        {
            var result = new List<ValidationEvent>();
            ValidationOtherConditionsAll(result);
            return result;
        }

        /// <summary>
        /// Check for validation events and forward results to the supplied list
        /// </summary>
        /// <param name="events"></param>
        private void ValidationOtherConditionsAll(List<ValidationEvent> events)
        {
            // The hole ID list is built from every SPHole that fails
            // DrillDataPostDto.IsValidToSend, not only holes that are valid to send. It is put on
            // a second line under the header message.
            if (!ValidateDrillData())
            {
                var invalidHoles = string.Join(", ", Blast.Holes().OfType<SPHole>().Where(x => !DrillDataPostDto.IsValidToSend(x)).Select(x => x.HoleID));
                events.Add(new ValidationEvent { Dependency = ValidationDependency.All, IsFatal = true, Message = string.Join(Environment.NewLine, Galmevo.SPCommon.Properties.StrResources.stCosmosExportInvalidDrillData, $"Hole IDs: {invalidHoles}") });
            }

            if (!ValidateDeckActuals(out var invalidDecks))
            {
                // Only the first 20 deck messages become events and the rest are dropped. Each one
                // is fatal and tied to actual loading.
                foreach (var item in invalidDecks.Take(20))
                { events.Add(new ValidationEvent { Dependency = ValidationDependency.ActualLoading, IsFatal = true, Message = item }); }
            }

            if (!ValidateSurfaceTieUp(out var invalidSurfaceTieUpProducts))
            {
                // Every surface tie-up message is added, with no cap.
                foreach (var item in invalidSurfaceTieUpProducts)
                { events.Add(new ValidationEvent { Dependency = ValidationDependency.SurfaceTieUp, IsFatal = true, Message = item }); }
            }

            // The shared checks run last, so their events follow the drill, deck and tie-up events
            // in the list.
            ValidationOtherConditions(events);
        }

        /// <summary>
        /// A loading factor problem is a non-fatal warning. Cord and water-depth problems are fatal
        /// and put their details under a common header line.
        /// </summary>
        private void ValidationOtherConditions(List<ValidationEvent> events)
        {
            if (!ValidateLoadingFactor(out var invalid))
            { events.Add(new ValidationEvent { Dependency = ValidationDependency.All, IsFatal = false, Message = string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosExportInvlaidLoadingFactor, string.Join(", ", invalid.Select(x => x))) }); }
            if (!ValidateCordInitiationHasCord(out var errors1))
            { events.Add(new ValidationEvent { Dependency = ValidationDependency.All, IsFatal = true, Message = string.Join(Environment.NewLine, Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblems, errors1) }); }
            if (!ValidateWaterDepth(out var errors2))
            { events.Add(new ValidationEvent { Dependency = ValidationDependency.All, IsFatal = true, Message = string.Join(Environment.NewLine, Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblems, errors2) }); }
        }

        /// <summary>
        /// Returns true when the active rule set, GUI or flat, has at least one rule.
        /// </summary>
        private bool HasLoadingRules()
        {
            if (Blast.LoadingRules.UseGUIRules)
            { return Blast.LoadingRules.LoadingRules.Rules.Any(); }
            else
            { return Blast.LoadingRules.Rules.Any(); }
        }

        /// <summary>
        /// GUI rules always pass. Flat rules fail if any condition refers to a data value that
        /// IsValidHoleProperty rejects.
        /// </summary>
        private bool ValidateRuleProperties()
        {
            if (Blast.LoadingRules.UseGUIRules)
            { return true; }
            else
            { return !Blast.LoadingRules.Rules.SelectMany(x => x.Conditions).Any(x => !x.DataValueType.IsValidHoleProperty()); }
        }

        /// <summary>
        /// This fails when a GUI rule sets a minimum or maximum temperature, or when a flat rule
        /// has a temperature condition.
        /// </summary>
        private bool ValidateRuleTemperature()
        {
            if (Blast.LoadingRules.UseGUIRules)
            { return !Blast.LoadingRules.LoadingRules.Rules.Any(x => x.MaxTemperature.HasValue || x.MinTemperature.HasValue); }
            else
            { return !Blast.LoadingRules.Rules.SelectMany(x => x.Conditions).Any(x => x.DataValueType == RuleDataValue.Temperature); }
        }

        /// <summary>
        /// GUI rules always pass. Flat rules fail when any rule has an empty condition list.
        /// </summary>
        private bool ValidateRuleNoConditions()
        {
            if (Blast.LoadingRules.UseGUIRules)
            { return true; }
            else
            { return !Blast.LoadingRules.Rules.Any(x => x.Conditions.Count == 0); }
        }

        /// <summary>
        /// GUI rules always pass. Flat rules fail when any condition type is rejected by
        /// IsValidCondition.
        /// </summary>
        private bool ValidateRuleInvalidConditions()
        {
            if (Blast.LoadingRules.UseGUIRules)
            { return true; }
            else
            { return !Blast.LoadingRules.Rules.SelectMany(x => x.Conditions).Any(x => !x.ConditionType.IsValidCondition()); }
        }

        private bool ValidateRuleHasPackaged()
        {
            if (Blast.LoadingRules.UseGUIRules)
            {
                // In GUI rules mode this passes only if no rule range loads a packaged product
                // and no rule has a packaged wet product; in the other mode it passes only when no
                // rule loads a packaged product.
                return !Blast.LoadingRules.LoadingRules.Rules.SelectMany(x => x.Schemes).SelectMany(x => x.Alternates).SelectMany(x => x.Ranges).Any(x => x.Loading.Decks.Any(y => y.Explosive?.Packaged ?? false))
                    && !Blast.LoadingRules.LoadingRules.Rules.Any(x => x.WetProduct?.Packaged ?? false);
            }
            else
            { return !Blast.LoadingRules.Rules.Any(x => x.Loading.Decks.Any(y => y.Explosive?.Packaged ?? false)); }
        }

        /// <summary>
        /// Collects the names of GUI rules, or the descriptions of flat rules, that have any deck
        /// whose loading factor differs from 1 by more than 0.01. For example, 0.98 is flagged
        /// (difference 0.02) and 1.005 passes. The Contains test keeps duplicate names out.
        /// </summary>
        private bool ValidateRuleHasInvlLoadingFactor(out IEnumerable<string> invalid)
        {
            // The parameter is typed as IEnumerable but is built as a List, so the List casts
            // below succeed.
            invalid = new List<string>();
            if (Blast.LoadingRules.UseGUIRules)
            {
                foreach (var rule in Blast.LoadingRules.LoadingRules.Rules)
                {
                    if (rule.Schemes.SelectMany(x => x.Alternates).SelectMany(x => x.Ranges).SelectMany(x => x.Loading.Decks)
                        .Any(x => Math.Abs(x.LoadingFactor - 1) > 0.01)
                        && !invalid.Contains(rule.RuleName))
                    { ((List<string>)invalid).Add(rule.RuleName); }
                }
            }
            else
            {
                foreach (var rule in Blast.LoadingRules.Rules)
                {
                    if (rule.Loading.Decks.Any(x => Math.Abs(x.LoadingFactor - 1) > 0.01)
                        && !invalid.Contains(rule.Description))
                    { ((List<string>)invalid).Add(rule.Description); }
                }
            }
            // Passes only when no rule was collected.
            return !invalid.Any();
        }

        /// <summary>
        /// Check for holes with loading that would not be overwritten (conflict). The out parameter lists the affected holes
        /// </summary>
        /// <param name="affectedHoleList">out: IDs of the affected holes</param>
        /// <returns>true if no conflict</returns>
        private bool ValidateRuleLocksHoleLoading(out string affectedHoleList)
        {
            // Unlike the other hole checks, this one does not filter by HolePostDto.IsValidToSend,
            // so holes that won't be sent can still make it fail.
            var blastHolesWhereRuleWontApply = Blast.Holes().OfType<SPHole>().Where(x => x.Loading.ManuallyEditted || x.Loading.StrataCount > 0 || x.Loading.NonCosmosRuleApplied || x.Loading.MwdRulesApplied || x.Loading.SdobRulesApplied);
            if (blastHolesWhereRuleWontApply.Count() == 0)
            {
                // On success the out value is an empty string. On failure it holds the hole IDs
                // joined with ", ".
                affectedHoleList = "";
                return true;
            }

            affectedHoleList = String.Join(", ", blastHolesWhereRuleWontApply.Select(x => x.HoleID));
            return false;
        }

        /// <summary>
        /// This fails only for sendable holes that have a packaged deck and were not edited by
        /// hand.
        /// </summary>
        private bool ValidatePackagedLoading()
        { return !Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.Decks.Any(y => y.Explosive?.Packaged ?? false) && !x.Loading.ManuallyEditted); }

        /// <summary>
        /// This fails for any sendable hole that has a packaged deck, whether or not it was edited
        /// by hand.
        /// </summary>
        private bool ValidateDecoupledPackagedLoading()
        { return !Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.Decks.Any(y => y.Explosive?.Packaged ?? false)); }

        /// <summary>
        /// Applies the same 0.01 tolerance around a factor of 1 as the rule check, but per sendable
        /// hole. It collects each distinct HoleID.
        /// </summary>
        private bool ValidateLoadingFactor(out IEnumerable<string> invalid)
        {
            invalid = new List<string>();
            foreach (var blastHole in Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)))
            {
                if (blastHole.Loading.Decks.Any(x => Math.Abs(x.LoadingFactor - 1) > 0.01)
                    && !invalid.Contains(blastHole.HoleID))
                { ((List<string>)invalid).Add(blastHole.HoleID); }
            }
            return !invalid.Any();
        }
    }
}
