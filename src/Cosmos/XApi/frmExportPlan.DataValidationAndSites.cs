/*
 * Checks the current blast plan against export rules, and loads the site list and a site's
 * products through background workers. The validators read Blast's loading rules, initiation
 * rules, holes, ties and nodes, and return true when nothing offending is found. Several also hand
 * back rule indexes or message text through out parameters. PopulateSites and GetAvailableProducts
 * show a wait form, store the site ID in _SelectedSiteID for the worker, start it and call
 * WaitForSplashFormClose before refreshing the export button through UpdateEnabled. The two
 * product checks need _SiteProducts to be loaded first, and otherwise report that no products are
 * available.
 */
using Calnoza.WinForms;
using Cosmos.ExternalApi.Contracts.Get;
using Cosmos.Products.Contracts.Get;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using System.Text;
using System.Windows.Forms;

namespace Cosmos.XApi
{
    /// <summary>
    /// Used to export the current plan using all the Cosmos Design Api
    /// </summary>
    public partial class frmExportPlan : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Fails as soon as any initiation rule sets a Temperature, and passes when there are no
        /// initiation rules at all.
        /// </summary>
        private bool ValidateInitiationRules1()
        {
            return !Blast.LoadingRules.InitiationRules.InitRules.Any(x => x.Temperature.HasValue);
        }

        /// <summary>
        /// Collects the zero-based indexes of initiation rules with any range whose MaxLength is
        /// above 100.0, so exactly 100.0 passes. For example, if rules 0 and 2 each have a 120.0
        /// range, invalid is {0, 2} and the result is false.
        /// </summary>
        private bool ValidateInitiationRules2(out IEnumerable<int> invalid)
        {
            var invalidList = new List<int>();
            for (var i = 0; i < Blast.LoadingRules.InitiationRules.InitRules.Count; i++)
            {
                var rule = Blast.LoadingRules.InitiationRules.InitRules[i];
                if (rule.Ranges.Any(x => x.MaxLength > 100.0))
                    invalidList.Add(i);
            }

            // The out list is assigned even when empty, so callers always get a non-null sequence
            // here.
            invalid = invalidList;
            return invalidList.Count() == 0;
        }

        /// <summary>
        /// Both MinDiameter and MaxDiameter must lie in 0 to 500 inclusive, and one bad bound flags
        /// the rule. For example, a minimum of 0 with a maximum of 501 adds that rule's index.
        /// </summary>
        private bool ValidateInitiationRules3(out IEnumerable<int> invalid)
        {
            var invalidList = new List<int>();
            //validate each diameter is 0 <= x <= 500
            for (var i = 0; i < Blast.LoadingRules.InitiationRules.InitRules.Count; i++)
            {
                var rule = Blast.LoadingRules.InitiationRules.InitRules[i];
                if (rule.MinDiameter < 0 || rule.MinDiameter > 500 ||
                    rule.MaxDiameter < 0 || rule.MaxDiameter > 500)
                    invalidList.Add(i);
            }

            invalid = invalidList;
            return invalidList.Count() == 0;
        }

        /// <summary>
        /// Returns true if there are no rules containing strata
        /// </summary>
        /// <returns></returns>
        private bool ValidateRulesNoStrata()
        {
            // UseGUIRules decides which collection is checked: GUI rules keep strata rules in a
            // separate StrataRules list, so a count is enough, while other rules are each asked
            // whether their Loading contains strata.
            if (Blast.LoadingRules.UseGUIRules)
            {
                return Blast.LoadingRules.LoadingRules.StrataRules.Count == 0;
            }
            return !Blast.LoadingRules.Rules.Any(x => x.Loading.ContainsStrata());
        }

        /// <summary>
        /// Returns true if there are no rules or not all the rules contain strata
        /// </summary>
        /// <returns></returns>
        private bool ValidateRulesAllStrata()
        {
            if (Blast.LoadingRules.UseGUIRules)
            {
                // In GUI mode this is false only when strata rules exist and the ordinary Rules
                // list is empty. For example, StrataRules count 2 with Rules count 0 gives false.
                return (Blast.LoadingRules.LoadingRules.StrataRules.Count <= 0 || Blast.LoadingRules.LoadingRules.Rules.Count != 0);
            }
            // The Count > 0 guard is needed because All is true on an empty list, which would
            // otherwise make an empty rule set fail.
            return !(Blast.LoadingRules.Rules.Count > 0 && Blast.LoadingRules.Rules.All(x => x.Loading.ContainsStrata()));
        }

        /// <summary>
        /// Returns true unless there are both rules with strata and rules without strata
        /// </summary>
        /// <returns></returns>
        private bool ValidateRulesMixedStrata()
        {
            if (Blast.LoadingRules.UseGUIRules)
            {
                // False only when both the strata list and the ordinary list are non-empty.
                return Blast.LoadingRules.LoadingRules.StrataRules.Count == 0 || Blast.LoadingRules.LoadingRules.Rules.Count == 0;
            }
            return !(Blast.LoadingRules.Rules.Any(x => x.Loading.ContainsStrata()) &&
                   Blast.LoadingRules.Rules.Any(x => !x.Loading.ContainsStrata()));
        }

        /// <summary>
        /// Returns true if GUI rules are used or no rule's first loading table has more than one segment
        /// </summary>
        /// <returns></returns>
        private bool ValidateLoadingTables()
        {
            if (Blast.LoadingRules.UseGUIRules)
            {
                return true;
            }
            // Only each rule's first loading table is inspected, and rules with no loading tables
            // pass.
            return !Blast.LoadingRules.Rules.Any(x => (x.Loading.LoadingTables.Count > 0 && !x.Loading.LoadingTables[0].HasOnlySingleSegment()));
        }

        private bool ValidateDesignData()
        {
            // OfType skips holes that are not SPHole, so only SPHole instances must satisfy
            // HoleDesignPostDto.IsValidToSend.
            return !Blast.Holes().OfType<SPHole>().Any(x => !HoleDesignPostDto.IsValidToSend(x));
        }

        private bool ValidateDrillData()
        {
            return !Blast.Holes().OfType<SPHole>().Any(x => !DrillDataPostDto.IsValidToSend(x));
        }

        private bool ValidateIncompleteDrillData()
        {
            // Unlike ValidateDrillData, this asks whether each SPHole's drill data is complete
            // rather than whether it is valid to send.
            return !Blast.Holes().OfType<SPHole>().Any(x => !DrillDataPostDto.IsCompleteDrillData(x));
        }

        private bool ValidateSurfaceTieUp(out string[] problems)
        {
            // With no ties the out array stays null rather than empty, so callers must not assume
            // a non-null array.
            if (Blast.Ties.Count == 0)
            {
                problems = null;
                return true;
            }

            var problemsList = new List<string>();

            // The mixed-system checks form an else-if chain, so at most one mixed message is
            // added, and the three-way EBS, pyro and cord mix is tested first.
            if (Blast.IsMixedEbsPyroCord())
            {
                problemsList.Add(StrResources.stCosmosExportSurfaceError11);
            }
            else if (Blast.IsMixedEbsPyro())
            {
                problemsList.Add(StrResources.stCosmosExportSurfaceError8);
            }
            else if (Blast.IsMixedPyroDetCord())
            {
                problemsList.Add(StrResources.stCosmosExportSurfaceError9);
            }
            else if (Blast.IsMixedEBSDetCord())
            {
                problemsList.Add(StrResources.stCosmosExportSurfaceError10);
            }

            if (Blast.IsEBS())
            {
                //check for an extra branch in an EBS
                if (Blast.Nodes.Any(x => x.ForwardTies.Count > 1))
                {
                    problemsList.Add(StrResources.stCosmosExportSurfaceError1);
                }
            }
            else if (!Blast.IsDetonatingCord())
            {
                // Non-EBS, non-cord tie-ups get a heading message followed by at most 20 detail
                // lines for missing products, and the same again for missing lengths.
                if (SurfaceTieUpPostDto.MissingSurfaceProducts(Blast, out var problems2))
                {
                    problemsList.Add(StrResources.stCosmosExportSurfaceError6);
                    problemsList.AddRange(problems2.Take(20));
                }

                if (SurfaceTieUpPostDto.MissingSurfaceProductsLength(Blast, out var problems3))
                {
                    problemsList.Add(StrResources.stCosmosExportSurfaceError7);
                    problemsList.AddRange(problems3.Take(20));
                }
            }

            problems = problemsList.ToArray();
            return problemsList.Count == 0;
        }

        private bool ValidateDeckActuals(out string[] problems)
        {
            var problemsList = new List<string>();
            bool valid = true;
            // Only holes that pass HolePostDto.IsValidToSend are checked, and
            // ActualDeckPostDto.IsValid appends its messages to the shared list.
            foreach(var hole in Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)))
            {
                if(!ActualDeckPostDto.IsValid(hole, problemsList))
                {
                    // The flag is kept separately so the loop carries on through every hole and
                    // collects all messages instead of stopping at the first failure.
                    valid = false;
                }
            }
            problems = problemsList.ToArray();
            return valid;
        }

        private void PopulateSites(Guid selectedSiteID)
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(StrResources.stRetrievingSiteData);
            splashScreenManager.Invalidate();

            // The ID is stored before RunWorkerAsync so the worker can read it.
            _SelectedSiteID = selectedSiteID;
            backgroundWorkerSites.RunWorkerAsync();
            splashScreenManager.WaitForSplashFormClose();

            UpdateEnabled();
        }

        private void SetSites(SiteList sites, Guid? selectedSiteID = null)
        {
            // The call may come from a worker thread, so it re-enters itself on the UI thread
            // through Invoke.
            if (InvokeRequired)
            {
                Invoke(new Action<SiteList, Guid?>(SetSites), sites, selectedSiteID);
                return;
            }

            // A null list clears the data source.
            cmbSite.Properties.DataSource = sites?.Sites;
            if (sites?.Sites?.Count > 0)
            {
                // A requested site is selected only if it is in the list. With no request, a lone
                // site is picked automatically, and otherwise EditValue is left unchanged.
                if (selectedSiteID.HasValue)
                {
                    if (sites.Sites.Any(x => x.Id == selectedSiteID))
                        cmbSite.EditValue = selectedSiteID.Value;
                }
                else
                {
                    if (sites.Sites.Count == 1)
                        cmbSite.EditValue = sites.Sites.First().Id;
                }
            }

            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            bool blastAvailable = Blast != null;
            bool hasSites = cmbSite.Properties.DataSource != null;
            bool siteSpecified = GetSiteID() != Guid.Empty;
            bool planNameSpecified = !String.IsNullOrWhiteSpace(txtPlanName.Text);

            labBlastControlLicenceWarning.Visible = _HasNotBlastControlLicence;

            // Export needs a blast, a chosen site, a non-blank plan name, loaded site products and
            // the licence all at once.
            btnExport.Enabled = blastAvailable && siteSpecified && planNameSpecified && _SiteProducts != null && !_HasNotBlastControlLicence;
        }

        private void GetAvailableProducts(Guid siteID)
        {
            // Products are cleared first so export stays disabled until the worker supplies them.
            // If the worker is already busy, no new request starts and the products stay null.
            _SiteProducts = null;
            if (siteID != Guid.Empty)
            {
                if (!backgroundWorkerProducts.IsBusy)
                {
                    splashScreenManager.ShowWaitForm();
                    splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExportGettingProductData);
                    splashScreenManager.Invalidate();

                    _SelectedSiteID = siteID;
                    backgroundWorkerProducts.RunWorkerAsync();
                    splashScreenManager.WaitForSplashFormClose();
                }
            }
            UpdateEnabled();
        }

        private bool ValidateCordInitiationHasCord(out string problems)
        {
            int problemCount = 0;
            var cordDetail = new StringBuilder();
            foreach (BaseHole hole in Blast.Holes())
            {
                foreach (InitiationPoint point in hole.Loading.InitPoints)
                {
                    // Only initiation points whose selector XRID equals "IS," plus the cord-primed
                    // resource ID are checked.
                    if (point.Selector.XRID == $"IS,{ISResource.RID_CORDPRIMED}")
                    {
                        if (hole.Loading.CordTracing == null)
                        {
                            cordDetail.AppendLine(StrResources.stCosmosExportSurfaceError4.Fmt(hole.HoleID));
                            problemCount++;
                        }
                        else
                        {
                            // The deck number shown counts from the other end of the deck list:
                            // with 4 decks and DeckInx 1, the message shows 3.
                            int deckIndex = hole.Loading.Decks.Count - point.DeckInx;
                            HoleLoadingDeck hld = hole.Loading.Decks[point.DeckInx];
                            if (!hld.Upline)
                            {
                                cordDetail.AppendLine(StrResources.stCosmosExportSurfaceError5.Fmt(hole.HoleID, deckIndex));
                                problemCount++;
                                // A hole gets at most one message of this kind, whereas a missing
                                // CordTracing is reported once for each cord-primed point.
                                break;
                            }
                        }
                    }
                }
                // The count is checked after each whole hole, so the last hole scanned can push
                // the total past 21.
                if (problemCount > 20)
                    break;
            }

            problems = cordDetail.ToString();

            // The result depends on the collected text, not on problemCount.
            return cordDetail.Length == 0;
        }

        private bool ValidateWaterDepth(out string problems)
        {
            int problemCount = 0;
            var cordDetail = new StringBuilder();
            foreach (BaseHole hole in Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)))
            {
                // Water deeper than the hole is flagged, and water exactly equal to the length
                // passes.
                if(hole.AmtWater > hole.Length)
                {
                    cordDetail.AppendLine(String.Format(StrResources.stCosmosExportWaterDepthError, hole.HoleID));
                    problemCount++;
                }
                if (problemCount > 20)
                    break;
            }

            problems = cordDetail.ToString();

            return cordDetail.Length == 0;
        }

        private bool CheckAvailableExplosivesProducts(out string[] problems)
        {
            var problemsList = new List<string>();
            // Without loaded site products, a single message is returned and the check fails.
            if (_SiteProducts == null)
            {
                problemsList.Add(StrResources.stCosmosExportNoProductsAvailable);
                problems = problemsList.ToArray();
                return false;
            }

            // Cosmos IDs are set from the loaded site products before the list overload runs its
            // checks and fills the problem list.
            CosmosProductLookup.SetCosmosId(_SiteProducts, null);

            var valid = CheckAvailableExplosivesProducts(problemsList);

            problems = problemsList.ToArray();
            return valid;
        }

        private bool CheckAvailableInitiatorProducts(out string[] problems)
        {
            var problemsList = new List<string>();
            if (_SiteProducts == null)
            {
                problemsList.Add(StrResources.stCosmosExportNoProductsAvailable);
                problems = problemsList.ToArray();
                return false;
            }

            // The same preparation as the explosives check, followed by the initiator overload.
            CosmosProductLookup.SetCosmosId(_SiteProducts, null);

            var valid = CheckAvailableInitiatorProducts(problemsList);

            problems = problemsList.ToArray();
            return valid;
        }
    }
}
