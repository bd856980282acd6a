/*
 * Checks that every product used by the blast design has a Cosmos product mapping before export.
 * The products covered are in-hole initiators, boosters, cord tracing, surface tie initiators,
 * deck explosives and backfill, plus those in loading and initiation rules. Each collector gathers
 * distinct resource IDs from holes, ties or rules and passes them to CheckResources.
 * CheckResources resolves each ID against the blast context's resources and adds a message to the
 * shared list for each product lacking Cosmos IDs. Results are combined with &=, so one failure
 * makes the whole check false while later checks still add their messages.
 */
using System;
using Calnoza.WinForms;
using Cosmos.Products.Contracts.Get;
using Galmevo.RMLibrary;
using System.Linq;
using System.Collections;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Windows.Forms;
using System.Xml.Serialization;
using Ionic.Zip;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Cosmos.XApi
{
    public partial class frmExportPlan : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Returns false if any in-hole or rule-based initiator or booster check fails. Every
        /// problem found is appended to sb, so callers get the full list rather than only the first
        /// failure.
        /// </summary>
        private bool CheckAvailableInitiatorProducts(List<string> sb)
        {
            bool res = true;
            // Init points with a negative ISLengthInx are skipped so Resources is never indexed
            // with it. The cord-primed initiator is left out here because it is checked below
            // through the hole's cord tracing.
            res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportInholeInitiators,
                Blast.Holes()
                    .OfType<Galmevo.SPCommon.SPHole>()
                    .Where(x => x.Loading?.InitPoints != null)
                    .SelectMany(x => x.Loading.InitPoints)
                    .Where(x => x.ISLengthInx >= 0)
                    .Select(x => x.Selector.Resources[x.ISLengthInx].GetRID())
                    .Where(x => x != "IS," + ISResource.RID_CORDPRIMED)
                    .Distinct()
                    );

            // A cord-primed init point depends on its hole having cord tracing. If any such
            // point's loading has none, the check fails with a dedicated message, whatever the
            // product mappings are.
            if (Blast.Holes()
                    .OfType<Galmevo.SPCommon.SPHole>()
                    .Where(x => x.Loading?.InitPoints != null)
                    .SelectMany(x => x.Loading.InitPoints)
                    .Where(x => x.Selector.XRID == "IS," + ISResource.RID_CORDPRIMED && x.Loading.CordTracing == null).Any())
            {
                res = false;
                sb.Add(Galmevo.SPCommon.Properties.StrResources.stNoCordTracingInHole);
            }
            // Init points without a primer give a null RID, which is filtered out before the
            // check.
            res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportInholeBoosters,
                Blast.Holes()
                    .OfType<Galmevo.SPCommon.SPHole>()
                    .Where(x => x.Loading?.InitPoints != null)
                    .SelectMany(x => x.Loading.InitPoints)
                    .Select(x => x.Primer?.GetRID())
                    .Where(x => x != null)
                    .Distinct()
                    );

            // Cord tracing products are reported under the same in-hole initiator label as the
            // initiators at the top.
            res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportInholeInitiators,
                Blast.Holes()
                    .OfType<Galmevo.SPCommon.SPHole>()
                    .Where(x => x.Loading?.CordTracing != null)
                    .Select(x => x.Loading.CordTracing.GetRID())
                    .Where(x => x != null)
                    .Distinct()
                    );

            // _ExportRules is set in btnExport_Click, so the rule checks only run when loading
            // rules are being exported.
            if (_ExportRules)
            {
                // Only initiation rules with no Temperature value are checked. Points contribute a
                // booster only when PrimerCount is above zero and a primer is set.
                res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportRulesBoosters,
                    Blast.LoadingRules.InitiationRules.InitRules
                        .Where(x => !x.Temperature.HasValue)
                        .SelectMany(x => x.Rules)
                        .SelectMany(x => x.Ranges)
                        .SelectMany(x => x.Points)
                        .Where(x => x.PrimerCount > 0 && x.Primer != null)
                        .Select(x => x.Primer.GetRID())
                        .Distinct()
                    );

                // Initiator RIDs are taken from every point, whatever its primer count.
                // Cord-primed is again excluded and handled through cord tracing further down.
                res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportRulesInitiators,
                    Blast.LoadingRules.InitiationRules.InitRules
                        .Where(x => !x.Temperature.HasValue)
                        .SelectMany(x => x.Rules)
                        .SelectMany(x => x.Ranges)
                        .SelectMany(x => x.Points)
                        .Select(x => x.InitiatorRID)
                        .Where(x => x != "IS," + ISResource.RID_CORDPRIMED)
                        .Distinct()
                    );

                // Cord tracing comes from the GUI rules' scheme alternates and ranges when
                // UseGUIRules is true, otherwise from the plain rule list. The result is made into
                // a list because it is used twice: in the check below and in the emptiness test
                // after it.
                List<string> initiators = (Blast.LoadingRules.UseGUIRules) ?
                    (from alt in Blast.LoadingRules.LoadingRules.Rules.SelectMany(x => x.Schemes)
                     .SelectMany(x => x.Alternates)
                     from ranges in alt.Ranges
                     where ranges.Loading?.CordTracing != null
                     select ranges.Loading.CordTracing.GetRID()).Distinct().ToList() : Blast.LoadingRules.Rules
                        .Where(x => x.Loading?.CordTracing != null)
                        .Select(x => x.Loading.CordTracing.GetRID())
                        .Distinct()
                        .ToList();

                res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportRulesInitiators,
                    initiators
                    );

                // If any rule point uses the cord-primed initiator but no loading rule defines
                // cord tracing, the rules cannot be exported consistently. The check then fails
                // with its own message.
                if (Blast.LoadingRules.InitiationRules.InitRules
                        .Where(x => !x.Temperature.HasValue)
                        .SelectMany(x => x.Rules)
                        .SelectMany(x => x.Ranges)
                        .SelectMany(x => x.Points)
                        .Where(x => x.InitiatorRID == "IS," + ISResource.RID_CORDPRIMED)
                        .Any() &&
                    !initiators.Any())
                {
                    res = false;
                    sb.Add(Galmevo.SPCommon.Properties.StrResources.stNoCordTracingInRule);
                }


            }

            return res;
        }

        /// <summary>
        /// Returns false with a single "no products" message when _SiteProducts is null. Otherwise
        /// it calls CosmosProductLookup.SetCosmosId with the site products before running the tie
        /// check, which reads the resources' Cosmos IDs.
        /// </summary>
        private bool CheckAvailableSurfaceInitiatorProducts(out string[] problems)
        {
            List<string> sb = new List<string>();
            if (_SiteProducts == null)
            {
                sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportNoProductsAvailable);
                problems = sb.ToArray();
                return false;
            }
            CosmosProductLookup.SetCosmosId(_SiteProducts);
            bool result = CheckAvailableSurfaceInitiatorProducts(sb);
            problems = sb.ToArray();
            return result;
        }

        /// <summary>
        /// Ties with a selector contribute the resource at their selected length index, skipping
        /// negative indexes. Ties whose selector type is None contribute the selector's XRID
        /// directly.
        /// </summary>
        private bool CheckAvailableSurfaceInitiatorProducts(List<string> sb)
        {
            bool res = true;

            List<string> allResources = new List<string>(Blast.Ties
                .OfType<Galmevo.SPCommon.SPTie>()
                .Where(x => x.Selector.ItemType != SelectorType.None)
                .Where(x => x.ISLengthInx >= 0)
                .Select(x => x.Selector.Resources[x.ISLengthInx].GetRID())
                .Distinct());
            allResources.AddRange(Blast.Ties
                .OfType<Galmevo.SPCommon.SPTie>()
                .Where(x => x.Selector.ItemType == SelectorType.None)
                .Select(x => x.Selector.XRID)
                .Distinct());
            // Each half is distinct on its own, but the two can overlap, so the combined list is
            // made distinct again.
            res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportSurfaceProducts,
                allResources.Distinct());

            return res;
        }

        /// <summary>
        /// Backfill is required when the design uses backfill tolerance or tolerances are being
        /// exported. An empty backfill RID fails with a "missing backfill" message instead of being
        /// looked up.
        /// </summary>
        private bool CheckAvailableExplosivesProducts(List<string> sb)
        {
            bool res = true;

            if (Galmevo.CommonDesign.BlastContext.Context.SPDesignData.UseBackfillTolerance || _ExportTolerances)
            {
                if (string.IsNullOrEmpty(Galmevo.CommonDesign.BlastContext.Context.BaseDesignData.BackfillRID))
                {
                    res = false;
                    sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportMissingBackfill);
                }
                else
                {
                    res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportBackfill,
                    new[] { Galmevo.CommonDesign.BlastContext.Context.BaseDesignData.BackfillRID });
                }
            }

            // Only holes accepted by HolePostDto.IsValidToSend are checked, so decks in holes that
            // will not be sent cannot block the export.
            res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoading,
                Blast.Holes()
                    .OfType<Galmevo.SPCommon.SPHole>()
                    .Where(x => HolePostDto.IsValidToSend(x))
                    .Where(x => x.Loading?.Decks != null)
                    .SelectMany(x => x.Loading.Decks)
                    .Select(x => x.ExplosiveRID)
                    .Distinct()
                    );

            // Rule deck explosives come from the GUI scheme alternates when UseGUIRules is set,
            // otherwise from the plain rule list, matching the cord tracing source above.
            if (_ExportRules)
            {
                if (Blast.LoadingRules.UseGUIRules)
                {
                    res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportRules,
                    Blast.LoadingRules.LoadingRules.Rules
                    .SelectMany(x => x.Schemes)
                    .SelectMany(x => x.Alternates)
                    .SelectMany(x => x.Ranges)
                    .SelectMany(x => x.Loading.Decks)
                        .Select(x => x.ExplosiveRID)
                        .Distinct()
                    );
                }
                else
                {
                    res &= CheckResources(sb, Galmevo.SPCommon.Properties.StrResources.stCosmosExportRules,
                    Blast.LoadingRules.Rules
                    .SelectMany(x => x.Loading.Decks)
                        .Select(x => x.ExplosiveRID)
                        .Distinct()
                    );
                }
            }

            return res;
        }

        /// <summary>
        /// Checks each RID and returns false if any lacks its Cosmos IDs. Each failure adds one
        /// line of the form "missing product" text, then the source label, then the offending ID.
        /// RIDs that resolve to neither an explosive nor an IS resource add nothing and do not
        /// fail.
        /// </summary>
        private bool CheckResources(List<string> sb, string source, IEnumerable<string> allResources)
        {
            bool res = true;

            // A RID containing any of these IDs skips the compound split below and goes through
            // the ordinary lookups instead.
            var exceptions = new[] { ISResource.RID_PROGRAMMABLE, ISResource.RID_INSTANTANEOUS, ISResource.RID_CORDPRIMED, ExplResource.RID_AIR };

            foreach (string rid in allResources)
            {


                // @"\\" is verbatim, so the separator is two backslash characters. For a RID
                // written T\\P, strType is T and strID is P (iSep + 2 skips both characters). Both
                // halves must carry a CosmosID and a CosmosVariantID, and each missing half is
                // reported separately.
                if (rid.IndexOf(@"\\") > -1)
                {
                    if (!exceptions.Any(x => rid.Contains(x)))
                    {

                        int iSep = rid.IndexOf(@"\\");
                        string strType = rid.Substring(0, iSep);
                        string strID = rid.Substring(iSep + 2);
                        ISResource IS = (ISResource)Galmevo.CommonDesign.BlastContext.Context.Resources.GetResource(strID);
                        ISResource ISType = (ISResource)Galmevo.CommonDesign.BlastContext.Context.Resources.GetResource(strType);
                        if (!(IS.CosmosID.HasValue && IS.CosmosVariantID.HasValue))
                        {
                            res = false;
                            sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportMissingProduct + " " + source + ": " + strID);
                        }
                        if (!(ISType.CosmosID.HasValue && ISType.CosmosVariantID.HasValue))
                        {
                            res = false;
                            sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportMissingProduct + " " + source + ": " + strType);
                        }
                        // A compound RID is fully handled by the split, so it never reaches the
                        // single-resource lookups.
                        continue;
                    }
                }

                // Every explosive needs a CosmosID. Primer explosives additionally need a
                // CosmosVariantID, while other explosives pass with the CosmosID alone.
                if (Galmevo.CommonDesign.BlastContext.Context.Resources.GetResource(rid) is ExplResource explres && explres != null)
                {
                    if (!explres.CosmosID.HasValue)
                    {
                        res = false;
                        sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportMissingProduct + " " + source + ": " + rid);
                        continue;
                    }
                    else if (explres.Primer)
                    {
                        if (!(explres.CosmosID.HasValue && explres.CosmosVariantID.HasValue))
                        {
                            res = false;
                            sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportMissingProduct + " " + source + ": " + rid);
                            continue;
                        }
                    }
                }
                else if (Galmevo.CommonDesign.BlastContext.Context.Resources.GetResource(rid) is ISResource isres && isres != null)
                {
                    RMISSelector selector;
                    selector = Galmevo.CommonDesign.BlastContext.Context.Resources.GetSelector(rid);
                    if (selector == null)
                    {
                        if (!(isres.CosmosID.HasValue && isres.CosmosVariantID.HasValue))
                        {
                            res = false;
                            sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportMissingProduct + " " + source + ": " + rid);
                            continue;
                        }
                    }
                    else if (!selector.Resources.Any(x => x.CosmosID.HasValue))
                    {
                        res = false;
                        sb.Add(Galmevo.SPCommon.Properties.StrResources.stCosmosExportMissingProduct + " " + source + ": " + rid);
                        continue;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Every export turns on deck actuals, initiators and surface initiators, then reads the
        /// tolerance and loading rule settings. PreExportValidation must return true before Export
        /// is called.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            _IncludeDeckActuals = true;
            _IncludeInitiators = true;
            _IncludeSurfaceInitiators = true;

            _ExportTolerances = GetExportTolerancesSetting();

            _ExportRules = GetExportLoadingRulesSetting();
            // A quarry blast that has loading rules triggers a warning. Choosing Cancel aborts the
            // whole export.
            if (_ExportRules && _IsQuarry && HasLoadingRules())
            {
                var mbRes = MessageBoxEnh.Show(Galmevo.SPCommon.Properties.StrResources.stCosmosExportQuarryLoadingRules, Galmevo.SPCommon.Properties.StrResources.stConfirmation,
                    buttons: null, icon: MessageBoxIcon.Warning,
                    mbeButtons: new MessageBoxEnhButton[] { new MessageBoxEnhButton(Galmevo.SPCommon.Properties.StrResources.stContinue, (int)DialogResult.OK),
                        new MessageBoxEnhButton(Galmevo.SPCommon.Properties.StrResources.stCancel, (int)DialogResult.Cancel, "", false, true)
                    });

                if (mbRes == (int)DialogResult.Cancel)
                {
                    return;
                }
                // Choosing Continue goes ahead with the export but drops the loading rules, so the
                // rule checks in the product validation above are skipped.
                _ExportRules = false;
            }

            if (!PreExportValidation())
            {
                return;
            }


            Export();
        }

        /// <summary>
        /// Reloads the available products for the newly selected site, then refreshes which
        /// controls are enabled.
        /// </summary>
        private void cmbSite_EditValueChanged(object sender, EventArgs e)
        {
            GetAvailableProducts(GetSiteID());
           
            UpdateEnabled();
        }
    }
}
