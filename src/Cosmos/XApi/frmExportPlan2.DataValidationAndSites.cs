/*
 * Checks a loaded blast before it is exported, and fetches the sites and products the export form
 * works with. Each Validate or Check method returns true when nothing is wrong; most also hand
 * back, through an out parameter, the offending hole ids, rule indexes or message strings to show
 * the user. Many hole checks only look at holes that HolePostDto.IsValidToSend accepts, but the
 * diameter, design data, drill data and cord checks look at every hole. The site and product
 * loaders store the chosen id in _SelectedSiteID, show a wait form and start a background worker.
 * The product checks rely on _SiteProducts, which GetAvailableProducts clears before each fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using Cosmos.Products.Contracts.Get;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Properties;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, IFormTranslationCheck
    {
        #region Validations

        private bool ValidateDecoupledPackagedLoading()
        {
            // Fails if any sendable hole has a deck with a packaged explosive; a deck with no
            // explosive counts as not packaged.
            return !Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Any(x => x.Loading.Decks.Any(y => y.Explosive?.Packaged ?? false));
        }

        private bool ValidateLoadingFactor(out IEnumerable<string> invalid)
        {
            invalid = new List<string>();
            // A deck fails when its loading factor is more than 0.01 away from 1, so 1.02 fails
            // and 1.005 passes. Each hole id is added once, however many of its decks fail.
            foreach (var h in Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)))
                if (h.Loading.Decks.Any(y => Math.Abs(y.LoadingFactor - 1) > 0.01) && !invalid.Contains(h.HoleID))
                    ((List<string>)invalid).Add(h.HoleID);
            return !invalid.Any();
        }

        private bool ValidateDrillDiameter(out IEnumerable<string> invalid)
        {
            invalid = new List<string>();
            // Runs over every hole, not only the sendable ones, and collects the ids of holes
            // below CDDefinitions.MIN_DIAMETER.
            foreach (var h in Blast.Holes().OfType<SPHole>().Where(x => x.Diameter < CDDefinitions.MIN_DIAMETER))
                if (!invalid.Contains(h.HoleID))
                    ((List<string>)invalid).Add(h.HoleID);
            return !invalid.Any();
        }

        private bool ValidateInitiationRules1()
        {
            // Fails as soon as any initiation rule has a temperature value set.
            return !Blast.LoadingRules.InitiationRules.InitRules.Any(x => x.Temperature.HasValue);
        }

        private bool ValidateInitiationRules2(out IEnumerable<int> invalid)
        {
            invalid = new List<int>();
            for (var i = 0; i < Blast.LoadingRules.InitiationRules.InitRules.Count; i++)
            {
                var rule = Blast.LoadingRules.InitiationRules.InitRules[i];

                // Collects the list index of each rule with a range longer than 100, so the caller
                // can point at the rule by position.
                if (rule.Ranges.Any(x => x.MaxLength > 100))
                    ((List<int>)invalid).Add(i);
            }
            return invalid.Count() == 0;
        }

        private bool ValidateInitiationRules3(out IEnumerable<int> invalid)
        {
            invalid = new List<int>();
            for (var i = 0; i < Blast.LoadingRules.InitiationRules.InitRules.Count; i++)
            {
                var rule = Blast.LoadingRules.InitiationRules.InitRules[i];

                // A rule fails when either diameter bound is negative or above DECKS_BATCH_SIZE;
                // the check applies to both the minimum and the maximum.
                if (rule.MinDiameter < 0 || rule.MinDiameter > DECKS_BATCH_SIZE || rule.MaxDiameter < 0 || rule.MaxDiameter > DECKS_BATCH_SIZE)
                    ((List<int>)invalid).Add(i);
            }
            return invalid.Count() == 0;
        }

        private bool ValidateRulesNoStrata()
        {
            //none of the rules are Strata - all good
            if (Blast.LoadingRules.UseGUIRules)
                return Blast.LoadingRules.LoadingRules.StrataRules.Count == 0;
            else
                return !Blast.LoadingRules.Rules.Any(x => x.Loading.ContainsStrata());
        }

        private bool ValidateRulesAllStrata()
        {
            // In GUI mode this fails only when strata rules exist and there are no ordinary rules
            // at all.
            if (Blast.LoadingRules.UseGUIRules)
                return Blast.LoadingRules.LoadingRules.StrataRules.Count <= 0 || Blast.LoadingRules.LoadingRules.Rules.Count != 0;
            else
            {
                //all rule tabs are Strata - all good
                if (Blast.LoadingRules.Rules.Count > 0)
                    return !Blast.LoadingRules.Rules.All(x => x.Loading.ContainsStrata());
            }
            // Reached in the non-GUI branch when there are no rules, which counts as valid.
            return true;
        }

        private bool ValidateRulesMixedStrata()
        {
            //at least one GUI Strata rule is enabled with unsaved rules on tabs - bad
            if (Blast.LoadingRules.UseGUIRules)
                return Blast.LoadingRules.LoadingRules.StrataRules.Count <= 0 || Blast.LoadingRules.LoadingRules.Rules.Count <= 0;
            else
            {
                //if any tabs are Strata then all the tabs must be strata
                if (Blast.LoadingRules.Rules.Any(x => x.Loading.ContainsStrata()))
                    return !Blast.LoadingRules.Rules.Any(x => !x.Loading.ContainsStrata());
            }
            // Reached when no non-GUI rule contains strata, so there is nothing mixed to reject.
            return true;
        }

        private bool ValidateLoadingTables()
        {
            //rules don't have more than one segment in a table
            if (Blast.LoadingRules.UseGUIRules)
                return true;
            // Only the first loading table of each rule is looked at. The rule fails when that
            // table has more than one segment.
            return !Blast.LoadingRules.Rules.Any(x => x.Loading.LoadingTables.Count > 0 && !x.Loading.LoadingTables[0].HasOnlySingleSegment());
        }

        private bool ValidateDesignData()
        {
            //all holes have the needed data to be exported
            //if any holes do not have the data then the export will set all of the holes in the cosmos plan that have everything available to inactive!!!
            return !Blast.Holes().OfType<SPHole>().Any(x => !HoleDesignPostDto.IsValidToSend(x));
        }

        private bool ValidateDrillData()
        {
            //if any holes do not have the data then the export will set all of the holes in the cosmos plan that have everything available to inactive!!!
            return !Blast.Holes().OfType<SPHole>().Any(x => !DrillDataPostDto.IsValidToSend(x));
        }

        private bool ValidateIncompleteDrillData()
        {
            // Unlike ValidateDrillData, this uses the stricter completeness test on every hole.
            return !Blast.Holes().OfType<SPHole>().Any(x => !DrillDataPostDto.IsCompleteDrillData(x));
        }

        private bool ValidateSurfaceTieUp(out string[] problems)
        {
            // With no ties there is no surface tie-up to check, so problems is left null rather
            // than empty and callers must allow for that.
            if (Blast.Ties.Count == 0)
            {
                problems = null;
                return true;
            }

            List<string> probs = new List<string>();

            // The mixed-system checks form one else-if chain, so at most one mixed-system message
            // is added, the first one that matches.
            if (Blast.IsMixedEbsPyroCord())
            {
                probs.Add(StrResources.stCosmosExportSurfaceError11);
            }
            else if (Blast.IsMixedEbsPyro())
            {
                probs.Add(StrResources.stCosmosExportSurfaceError8);
            }
            else if (Blast.IsMixedPyroDetCord())
            {
                probs.Add(StrResources.stCosmosExportSurfaceError9);
            }
            else if (Blast.IsMixedEBSDetCord())
            {
                probs.Add(StrResources.stCosmosExportSurfaceError10);
            }

            // For an EBS blast only node branching is checked; the product checks below run only
            // when the blast is neither EBS nor detonating cord.
            if (Blast.IsEBS())
            {
                //nodes cannot be trifurcated
                if (Blast.Nodes.Any(x => x.ForwardTies.Count > 1))
                    probs.Add(StrResources.stCosmosExportSurfaceError1);
            }
            else if (!Blast.IsDetonatingCord())
            {
                if (SurfaceTieUpPostDto.MissingSurfaceProducts(Blast, out var unusableRaisers))
                {
                    probs.Add(StrResources.stCosmosExportSurfaceError6);
                    // Only the first 20 names are listed, which keeps the message short on large
                    // blasts.
                    probs.AddRange(unusableRaisers.Take(20));
                }
                if (SurfaceTieUpPostDto.MissingSurfaceProductsLength(Blast, out var missingRaisers))
                {
                    probs.Add(StrResources.stCosmosExportSurfaceError7);
                    // Same 20-item cap as the unusable list above.
                    probs.AddRange(missingRaisers.Take(20));
                }
            }
            problems = probs.ToArray();
            return probs.Count == 0;
        }

        private bool ValidateDeckActuals(out string[] problems)
        {
            List<string> probs = new List<string>();
            bool bok = true;
            // Every sendable hole is checked even after a failure, so one result covers the whole
            // blast. The same list is passed to each call, and the return value comes from bok
            // rather than from how many messages the list holds.
            foreach (var h in Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)))
                if (!ActualDeckPostDto.IsValid(h, probs))
                    bok = false;
            problems = probs.ToArray();
            return bok;
        }
        #endregion Validations

        #region Site Stuff

        private void PopulateSites(Guid selectedSiteID)
        {
            // The wait form goes up before the worker starts so the user sees progress while site
            // data is retrieved.
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(StrResources.stRetrievingSiteData);
            splashScreenManager.Invalidate();
            // Stored before the worker starts so the worker run can use the site the caller asked
            // for.
            _SelectedSiteID = selectedSiteID;

            backgroundWorkerSites.RunWorkerAsync();
            // Blocks until the wait form is closed, so UpdateEnabled below runs after the site
            // lookup has finished.
            splashScreenManager.WaitForSplashFormClose();
            UpdateEnabled();
        }

        private void SetSites(List<SiteListItemEx> sites, Guid? selectedSiteID = null)
        {
            // The method can be called from a worker thread; Invoke reruns it with the same
            // arguments on the thread that owns the form, which is needed before any control is
            // touched.
            if (InvokeRequired)
                // mainForm is running in a separate thread so we use Invoke() or BeginInvoke() to cause the function (RunOnUiThread)
                // to execute on the thread that owns the mainForm.
                Invoke(new Action<List<SiteListItemEx>, Guid?>(SetSites), sites, selectedSiteID);
            else
            {
                cmbSite.Properties.DataSource = sites;
                var siteCount = sites?.Count ?? 0;
                if (siteCount > 0)
                {
                    // A requested site is only selected if it is in the new list; if it is
                    // missing, nothing is selected. Without a requested site, a list of exactly
                    // one site selects it, while two or more leave the choice to the user.
                    if (selectedSiteID != null)
                    {
                        if (sites.Any(x => x.Id == selectedSiteID))
                            cmbSite.EditValue = selectedSiteID.Value;
                    }
                    else if (siteCount == 1)
                        cmbSite.EditValue = sites.First().Id;
                }

                UpdateEnabled();
            }
        }

        private void UpdateEnabled()
        {
            // The export button needs a loaded blast, a selected site, a plan name that is not
            // blank and has no error text, and a BlastControl licence; all four must hold.
            var blastLoaded = Blast != null;
            var sitesSet = cmbSite.Properties.DataSource != null;
            var siteSet = GetSiteID() != Guid.Empty;
            var planNameSet = !string.IsNullOrWhiteSpace(txtPlanName.Text) && string.IsNullOrEmpty(txtPlanName.ErrorText);

            labBlastControlLicenceWarning.Visible = _HasNotBlastControlLicence;
            // Use !_HasNotBlastControlLicence to stop users from exporting if they have insufficient licence
            btnExport.Enabled = blastLoaded && siteSet && planNameSet && !_HasNotBlastControlLicence;
        }

        private void GetAvailableProducts(Guid siteID)
        {
            // Cleared first, so a blank site id or a busy worker leaves no products, and the
            // product checks then report that none are available.
            _SiteProducts = null;
            // If the worker is already busy this call does not start a second fetch and shows no
            // wait form.
            if (siteID != Guid.Empty && !backgroundWorkerProducts.IsBusy)
            {
                splashScreenManager.ShowWaitForm();
                splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExportGettingProductData);
                splashScreenManager.Invalidate();
                _SelectedSiteID = siteID;
                backgroundWorkerProducts.RunWorkerAsync();
                splashScreenManager.WaitForSplashFormClose();
            }
            UpdateEnabled();
        }
        #endregion Site Stuff

        #region CordPrimed
        private bool ValidateCordInitiationHasCord(out string problems)
        {
            int bad = 0;
            var sb = new System.Text.StringBuilder();
            // Looks at every hole. Each cord-primed initiation point needs cord tracing on the
            // hole and an upline on the deck it sits in.
            foreach (BaseHole h in Blast.Holes())
            {
                foreach (InitiationPoint p in h.Loading.InitPoints)
                    if (p.Selector.XRID == ISResource.GRID_CORDPRIMED)
                    {
                        if (h.Loading.CordTracing == null)
                        {
                            // A hole without cord tracing adds one message for each cord-primed
                            // point it has.
                            sb.AppendLine(string.Format(StrResources.stCosmosExportSurfaceError4, h.HoleID));
                            bad++;
                        }
                        else
                        {
                            var deck = h.Loading.Decks[p.DeckInx];
                            if (!deck.Upline)
                            {
                                // The deck number is counted from the other end: with 4 decks and
                                // DeckInx 0 the message shows 4, and with DeckInx 3 it shows 1.
                                sb.AppendLine(string.Format(StrResources.stCosmosExportSurfaceError5, h.HoleID, h.Loading.Decks.Count - p.DeckInx));
                                bad++;
                                // Stops at the first deck without an upline, so each hole reports
                                // that problem at most once.
                                break;
                            }
                        }
                    }
                // Checked after each hole, so scanning stops once more than 20 problems are
                // counted; the last hole can push the count past 21.
                if (bad > 20)
                    break;
            }
            problems = sb.ToString();
            // Success is judged by the text being empty, not by the bad counter.
            return sb.Length == 0;
        }

        #endregion CordPrimed

        #region Waterdepth
        private bool ValidateWaterDepth(out string problems)
        {
            int bad = 0;
            var sb = new System.Text.StringBuilder();
            foreach (var h in Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)))
            {
                // The water amount is compared with the hole length, so a sendable hole whose
                // water is deeper than the hole itself is reported.
                if (h.AmtWater > h.Length)
                {
                    sb.AppendLine(string.Format(StrResources.stCosmosExportWaterDepthError, h.HoleID));
                    bad++;
                }
                // At most 21 holes are reported, because scanning stops once the count passes 20.
                if (bad > 20)
                    break;
            }
            problems = sb.ToString();
            return sb.Length == 0;
        }
        #endregion Waterdepth

        #region Products

        /// <summary>
        /// Validate the products on this loaded Blast against what is available
        /// in Cosmos.
        /// </summary>
        private bool CheckAvailableExplosivesProducts(out string[] problems)
        {
            var issues = new List<string>();

            // Country resources are rejected straight away, before any site products are looked
            // at.
            if (BlastContext.Context.Resources.UseCountryResources)
            {
                issues.Add(StrResources.stCosmosExportUsingCountryProducts);
                problems = issues.ToArray();
                return false;
            }

            // Null means the last product fetch either did not run or returned nothing; see
            // GetAvailableProducts.
            if (_SiteProducts == null)
            {
                issues.Add(StrResources.stCosmosExportNoProductsAvailable);
                problems = issues.ToArray();
                return false;
            }

            var countryId = 0;

            // The blast header is stamped with the chosen site before the products are refreshed,
            // so the header matches the site that was checked.
            Blast.BlastHeader.CosmosSettings.SiteID = _SelectedSiteID;
            Blast.BlastHeader.CosmosSettings.SiteName = _SelectedSiteName;
            // Issues found while refreshing go into the same list as the check below, so the user
            // sees both sets together.
            CosmosProductMgr.RefreshProducts(_SelectedSiteID, _SelectedSiteName, Galmevo.SPCommon.CountryResources.CountrySupport.CountryCode, _SiteProducts, issues, ref countryId);

            // Calls the overload that takes the issues list; that overload decides whether the
            // check succeeds.
            var success = CheckAvailableExplosivesProducts(issues);
            problems = issues.ToArray();
            return success;
        }


        private bool CheckAvailableInitiatorProducts(out string[] problems)
        {
            List<string> issues = new List<string>();
            // Unlike the explosives check, this has no country-resources early exit; it only
            // requires that site products were fetched.
            if (_SiteProducts == null)
            {
                issues.Add(StrResources.stCosmosExportNoProductsAvailable);
                problems = issues.ToArray();
                return false;
            }

            // Calls the overload that takes the list; its result is returned, and any issues it
            // adds are copied out to problems.
            var success = CheckAvailableInitiatorProducts(issues);
            problems = issues.ToArray();
            return success;
        }
        #endregion Products
    }
}
