/*
 * Checks, before a plan export, that the product IDs used by the blast's holes, ties and (when
 * rules are exported) loading rules are valid Cosmos products for the selected site. It also
 * fetches the starting plan name from the Cosmos plan service. Each checker gathers distinct
 * resource IDs with LINQ and passes them to CheckResources. CheckResources looks each ID up in the
 * shared BlastContext resources and adds a message to the caller's list for each invalid product.
 * Checkers combine results with &=, which does not short-circuit, so every check runs and all
 * problems are collected instead of stopping at the first failure.
 */
using Cosmos.Authentication;
using Cosmos.Files.Contracts.Post;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.Products.Contracts.Get;
using Cosmos.SiteConfig.Contracts.Get;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        #region Problem-Processes

        /// <summary>
        /// Returns false and adds messages to sb when an initiator, primer or cord-tracing product
        /// is not valid for Cosmos. It checks products used by hole loadings and, when _ExportRules
        /// is set, those in the initiation and loading rules. Each group is checked even after an
        /// earlier group has failed, so sb ends up with the full list.
        /// </summary>
        private bool CheckAvailableInitiatorProducts(List<string> sb)
        {
            bool valid = true;
            // The initiator product is the selector entry chosen by ISLengthInx; a negative index
            // means no length was chosen, so the point is skipped. CORDPRIMED is left out here and
            // is checked separately below against the hole's cord tracing.
            valid &= CheckResources(sb, StrResources.stHolesLoadedWith, Blast.Holes().OfType<SPHole>()
                    .Where(x => x.Loading?.InitPoints != null)
                    .SelectMany(x => x.Loading.InitPoints)
                    .Where(x => x.ISLengthInx>=0)
                    .Select(x => x.Selector[x.ISLengthInx].GetGRID())
                    .Where(x => x != ISResource.GRID_CORDPRIMED)
                    .Distinct());
            //not valid if CORDPRIMED is used in the blast without a CordTracing reference
            if (Blast.Holes().OfType<SPHole>()
                .Where(x => x.Loading?.InitPoints != null)
                .SelectMany(x => x.Loading.InitPoints)
                .Where(x => x.Selector.XRID == ISResource.GRID_CORDPRIMED && x.Loading.CordTracing == null)
                .Any())
            {
                valid = false;
                sb.Add(StrResources.stNoCordTracingInHole);
            }
            // A point with no primer gives a null GRID, and those are dropped before the lookup.
            valid &= CheckResources(sb, StrResources.stHolesLoadedWith, Blast.Holes().OfType<SPHole>()
                .Where(x => x.Loading?.InitPoints != null)
                .SelectMany(x => x.Loading.InitPoints)
                .Select(x => x.Primer?.GetGRID())
                .Where(x => x!=null)
                .Distinct());
            // Cord-tracing products on loaded holes form their own group, so a missing one is
            // reported under the same holes-loaded-with prefix.
            valid &= CheckResources(sb, StrResources.stHolesLoadedWith, Blast.Holes().OfType<SPHole>()
                .Where(x => x.Loading?.CordTracing != null)
                .Select(x => x.Loading.CordTracing.GetGRID())
                .Where(x => x != null)
                .Distinct());

            if (_ExportRules)
            {
                // Only initiation rules with no Temperature value are checked; points with a zero
                // primer count or no primer object add nothing.
                valid &= CheckResources(sb, StrResources.stLoadingRulesContain, Blast.LoadingRules.InitiationRules.InitRules
                    .Where(x => !x.Temperature.HasValue)
                    .SelectMany(x => x.Rules)
                    .SelectMany(x => x.Ranges)
                    .SelectMany(x => x.Points)
                    .Where(x => x.PrimerCount > 0 && x.Primer != null)
                    .Select(x => x.Primer.GetGRID())
                    .Distinct());
                valid &= CheckResources(sb, StrResources.stLoadingRulesContain, Blast.LoadingRules.InitiationRules.InitRules
                    .Where(x => !x.Temperature.HasValue)
                    .SelectMany(x => x.Rules)
                    .SelectMany(x => x.Ranges)
                    .SelectMany(x => x.Points)
                    .Select(x => x.InitiatorRID)
                    .Where(x => x != ISResource.GRID_CORDPRIMED)
                    .Distinct());

                // Cord-tracing GRIDs come from the scheme/alternate/range tree when UseGUIRules is
                // set, and otherwise from the flat rule list. The list is materialised because it
                // is used twice: once for the product check and once for the emptiness test below.
                var passFCTToSabs = Blast.LoadingRules.UseGUIRules
                    ? Blast.LoadingRules.LoadingRules.Rules.SelectMany(x => x.Schemes)
                        .SelectMany(x => x.Alternates)
                        .SelectMany(x => x.Ranges)
                        .Where(x => x.Loading?.CordTracing != null)
                        .Select(x => x.Loading.CordTracing.GetGRID())
                        .Distinct()
                        .ToList()
                    : Blast.LoadingRules.Rules.Where(x => x.Loading?.CordTracing != null)
                        .Select(x => x.Loading.CordTracing.GetGRID()).Distinct()
                        .ToList();

                valid &= CheckResources(sb, StrResources.stLoadingRulesContain, passFCTToSabs);
                
                // A rule that initiates with CORDPRIMED needs at least one cord-tracing product
                // somewhere in the loading rules. The test covers the whole blast, not each rule,
                // so one cord-traced rule satisfies every CORDPRIMED point.
                if (Blast.LoadingRules.InitiationRules.InitRules
                            .Where(x => !x.Temperature.HasValue)
                            .SelectMany(x => x.Rules)
                            .SelectMany(x => x.Ranges)
                            .SelectMany(x => x.Points)
                            .Select(x => x.InitiatorRID)
                            .Where(x => x == ISResource.GRID_CORDPRIMED)
                            .Distinct().Any() && !passFCTToSabs.Any())
                {
                    valid = false;
                    sb.Add(StrResources.stNoCordTracingInRule);
                }
            }

            return valid;
        }

        /// <summary>
        /// Returns the problems as an array. When no site product list is loaded, it reports a
        /// single no-products message and returns false without looking at any ties.
        /// </summary>
        private bool CheckAvailableSurfaceInitiatorProducts(out string[] problems)
        {
            var result = new List<string>();
            if (_SiteProducts == null)
            {
                result.Add(StrResources.stCosmosExportNoProductsAvailable);
                problems = result.ToArray();
                return false;
            }
            var valid=CheckAvailableSurfaceInitiatorProducts(result);
            problems = result.ToArray();
            return valid;
        }
        /// <summary>
        /// Surface products come from ties. Ordinary ties add the selector entry at ISLengthInx,
        /// and those with a negative index are skipped. Fibre-optic cable ties add the selector's
        /// XRID whatever their index. The combined list is de-duplicated again because the two
        /// groups can share an ID.
        /// </summary>
        private bool CheckAvailableSurfaceInitiatorProducts(List<string> sb)
        {
            var valid = true;
            var resources = new List<string>(
                Blast.Ties.OfType<SPTie>().Where(x => x.Selector.ItemType != SelectorType.FibreOpticCable)
                    .Where(x => x.ISLengthInx >= 0)
                    .Select(x => x.Selector[x.ISLengthInx].GetGRID())
                    .Distinct());

            resources.AddRange(Blast.Ties.OfType<SPTie>().Where(x => x.Selector.ItemType == SelectorType.FibreOpticCable)
                .Select(x => x.Selector.XRID).Distinct());
            valid &= CheckResources(sb, StrResources.stCosmosExportSurfaceProducts, resources.Distinct());
            return valid;
        }

        /// <summary>
        /// Backfill is only required when backfill tolerance is used or tolerances are exported. In
        /// that case an empty BackfillRID is a failure of its own, separate from a backfill product
        /// that is not valid for Cosmos.
        /// </summary>
        private bool CheckAvailableExplosivesProducts(List<string> sb)
        {
            var valid = true;
            if (BlastContext.Context.SPDesignData.UseBackfillTolerance || _ExportTolerances)
            {
                if (string.IsNullOrEmpty(BlastContext.Context.BaseDesignData.BackfillRID))
                {
                    valid = false;
                    sb.Add(StrResources.stCosmosExportMissingBackfill);
                }
                else
                {
                    valid &= CheckResources(sb, StrResources.stCosmosExportBackfill, new string[] { BlastContext.Context.BaseDesignData.BackfillRID});
                }
            }


            // Only holes accepted by HolePostDto.IsValidToSend are considered, so explosives in
            // holes that are not sent do not block the export.
            valid &= CheckResources(sb, StrResources.stHolesLoadedWith, Blast.Holes().OfType<SPHole>()
                .Where(HolePostDto.IsValidToSend)
                .Where(x => x.Loading?.Decks != null)
                .SelectMany(x => x.Loading.Decks)
                .Select(x => x.ExplosiveGRID)
                .Distinct());
            // Rule explosives are read from the GUI rule tree or from the flat rule list depending
            // on UseGUIRules, the same choice made for cord tracing in
            // CheckAvailableInitiatorProducts.
            if (_ExportRules)
            {
                if (Blast.LoadingRules.UseGUIRules)
                {
                    valid &= CheckResources(sb, StrResources.stLoadingRulesContain,
                        Blast.LoadingRules.LoadingRules.Rules.SelectMany(x => x.Schemes).SelectMany(x => x.Alternates)
                            .SelectMany(x => x.Ranges).Where(x => x.Loading?.Decks != null).SelectMany(x => x.Loading.Decks).Select(x => x.ExplosiveGRID)
                            .Distinct());
                }
                else
                {
                    valid &= CheckResources(sb, StrResources.stLoadingRulesContain,
                        Blast.LoadingRules.Rules.Where(x => x.Loading?.Decks != null).SelectMany(x => x.Loading.Decks).Select(x => x.ExplosiveGRID)
                            .Distinct());
                }
            }

            return valid;
        }

        /// <summary>
        /// Checks each resource ID against BlastContext.Context.Resources and adds one line per
        /// failing product. Each line holds source, the missing-product text, the site name, the
        /// pack name and the ID. The site name is _SelectedSiteName, else the blast header's Cosmos
        /// site name, else "unknown". IDs that resolve to neither an ExplResource nor an ISResource
        /// add no message and leave the result unchanged. Each ID is dereferenced, so entries must
        /// be non-null.
        /// </summary>
        private bool CheckResources(List<string> sb, string source, IEnumerable<string> allResources)
        {
            var valid = true;
            //quick-and-dirty: strip out AIR or STEMMING or FCT
            var skipResources = new string[]
            {
                ISResource.GRID_CORDPRIMED, ExplResource.GRID_AIR, ExplResource.GRID_STEMMING, ExplResource.GRID_BACKFILL
            };
            foreach (var rid in allResources)
            {
                // A compound ID joins two products with two backslash characters. For example, the
                // text A\\B splits into left A and right B, and each half must be a valid
                // ISResource. Compound IDs that contain any skipped GRID are not split here and
                // are looked up whole below.
                if (rid .IndexOf("\\\\")>-1 && !skipResources.Any(x => rid.Contains(x)))
                {
                    var slashIndex = rid.IndexOf("\\\\");
                    var leftRID = rid.Substring(0, slashIndex);
                    var rightRID = rid.Substring(slashIndex + 2);
                    //check if there is something for overriden FCT
                    var isRes = BlastContext.Context.Resources.GetResource(rightRID) as ISResource;
                    var leftIsRes = BlastContext.Context.Resources.GetResource(leftRID) as ISResource;
                    // When the lookup fails, isRes is null, so the pack-name part of the message
                    // is empty and only the ID identifies the product.
                    if (isRes == null || !isRes.IsValidCosmos)
                    {
                        valid = false;
                        sb.Add(source + " " + StrResources.stCosmosExportMissingProduct + " " + (string.IsNullOrEmpty(_SelectedSiteName)?Blast?.BlastHeader.CosmosSettings?.SiteName??"unknown":_SelectedSiteName) + " : " + isRes?.PackName + " "+rightRID);
                    }
                    if (leftIsRes == null || !leftIsRes.IsValidCosmos)
                    {
                        valid = false;
                        sb.Add(source + " " + StrResources.stCosmosExportMissingProduct + " " + (string.IsNullOrEmpty(_SelectedSiteName)?Blast?.BlastHeader.CosmosSettings?.SiteName??"unknown":_SelectedSiteName) + " : " + leftIsRes?.PackName + " "+leftRID);
                    }
                    // Skips the whole-ID lookups, so a compound ID is reported only through its
                    // two halves.
                    continue;
                }

                // Explosive resources are judged by IsValidCosmos alone; the continue keeps an
                // explosive from also being tested as an initiator.
                var exRes = BlastContext.Context.Resources.GetResource(rid) as ExplResource;
                if (exRes != null)
                {
                    if (!exRes.IsValidCosmos)
                    {
                        valid = false;
                        sb.Add(source + " " + StrResources.stCosmosExportMissingProduct + " " + (string.IsNullOrEmpty(_SelectedSiteName)?Blast?.BlastHeader.CosmosSettings?.SiteName??"unknown":_SelectedSiteName) + " : " + exRes.PackName + " "+rid);
                    }
                    else if (exRes.Primer && !exRes.IsValidCosmos)
                    {
                        valid = false;
                        sb.Add(source + " " + StrResources.stCosmosExportMissingProduct + " " + (string.IsNullOrEmpty(_SelectedSiteName)?Blast?.BlastHeader.CosmosSettings?.SiteName??"unknown":_SelectedSiteName) + " : " + exRes.PackName + " "+rid);
                    }

                    continue;
                }

                var initiatorRes = BlastContext.Context.Resources.GetResource(rid) as ISResource;
                if (initiatorRes != null)
                {
                    // When the ID has a selector, every resource in that selector must be valid.
                    // One message is added for the whole selector, naming its first resource's
                    // pack, rather than one per invalid member.
                    var sel = BlastContext.Context.Resources.GetSelector(rid, true);
                    if (sel == null)
                    {
                        if (!initiatorRes.IsValidCosmos)
                        {
                            valid = false;
                            sb.Add(source + " " + StrResources.stCosmosExportMissingProduct + " " + (string.IsNullOrEmpty(_SelectedSiteName)?Blast?.BlastHeader.CosmosSettings?.SiteName??"unknown":_SelectedSiteName) + " : " + initiatorRes.PackName + " "+rid);
                        }
                    }
                    else
                    {
                        if (sel.Resources.Any(x=>!x.IsValidCosmos))
                        {
                            valid = false;
                            sb.Add(source + " " + StrResources.stCosmosExportMissingProduct + " " + (string.IsNullOrEmpty(_SelectedSiteName)?Blast?.BlastHeader.CosmosSettings?.SiteName??"unknown":_SelectedSiteName) + " : " + sel.GetFirstResource()?.PackName + " "+rid);
                        }
                    }
                }
            }
            return valid;
        }

        #endregion

        #region Data Loading

        /// <summary>
        /// Uses planName at once when either ID is missing. Otherwise it fetches the plan with the
        /// active login's token and uses the stored name. It falls back to planName when the
        /// request faults or when the plan or its name is null.
        /// </summary>
        private async Task SetInitialPlanName(Guid? siteId, Guid? planId, string planName)
        {
            if (siteId == null || planId == null)
            {
                SetPlanName(planName);
                return;
            }
            // The token is set on the shared planApi configuration before each request, so the
            // call uses whichever login is active at that moment.
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            await planApi.GetPlanAsync(siteId.Value, planId.Value, false).ContinueWith(translateTask =>
            {
                if (translateTask == null)
                {
                    Calnoza.WinForms.AppUtils.LogError($@"SetInitialPlanName({siteId},{planId},{planName}) returns empty result");
                    SetPlanName(planName);
                    return;
                }

                // This is checked before reading Result, because reading Result on a faulted task
                // rethrows its exception wrapped in an AggregateException.
                if (translateTask.IsFaulted)
                {
                    Calnoza.WinForms.AppUtils.LogError($@"SetInitialPlanName({siteId},{planId},{planName}) fails: {translateTask.Exception}");
                    SetPlanName(planName);
                    return;
                }
                var latest = translateTask.Result;
                SetPlanName(latest?.Name ?? planName);
            });

        }


        #endregion
    }
}
