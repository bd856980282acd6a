/*
 * Lets the user pick a site for a blast and copies that site's products from a local cache into
 * the blast. It also has a plan-export step that looks up the blast's plan by name on the server.
 * frmExportPlan2.AsyncValidatePlan queries the plan API and records, in the form's fields, whether
 * the plan is new, deleted or a name clash with another plan. frmGetAvailableResourcesFromCache is
 * a modal dialog opened through Execute. Its Load handler fills the site list, the site picker
 * enables Select, and btnSelect_Click loads products into Blast.Resources and stores the site
 * details on the blast header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Galmevo.SPCommon.Cosmos.XApi;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Cosmos.Authentication;


namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        public enum ValidationDependency
        {
            All,
            Rules,
            ActualLoading,
            SurfaceTieUp,
        };

              
        /// <summary>
        /// Finds the plan by name (deleted plans included) and sets one outcome. _IsNewPlan is set
        /// when no plan has that name. _DeletedPlan is set when the match is deleted.
        /// _DuplicatePlanName is set when the match is not the plan this blast is linked to.
        /// Otherwise the plan's LastDesignUpdateId is stored and duplicate holes are checked.
        /// </summary>
        private async Task AsyncValidatePlan()
        {
            // Set the plan name (in case it was changed).
            Blast.BlastHeader.BlastId = _SelectedPlanName;

            // Create CosmosSettings if null.
            if (Blast.BlastHeader.CosmosSettings == null)
            {
                Blast.BlastHeader.CosmosSettings = new Galmevo.CommonDesign.BlastCosmosSettings();
            }

            // The token is copied from the active login on every call, so the request uses
            // whichever login is current.
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            var planList = await planApi.GetPlanListAsync(
                siteId: _SelectedSiteID,
                modifiedSince: default,
                nameFilter: _SelectedPlanName,
                includeDeleted: true,
                limit: default,
                cancellationToken: default);

            // Keeps only names equal to the selected name, ignoring case; for example "north"
            // matches "North" but not "North 2". If the response or its Plans list is null,
            // foundPlan is null and the plan counts as new.
            var plans = planList?.Plans?.Where(x => x.Name.Equals(_SelectedPlanName, StringComparison.OrdinalIgnoreCase));
            var foundPlan = plans?.FirstOrDefault();

            _IsNewPlan = foundPlan == default;
            // Cleared here so it stays null unless the match is a live plan owned by this blast.
            _LastDesignUpdateId = null;

            // Get the blast guid for the plan with the same name.
            if (!_IsNewPlan)
            {
                // An empty stored PlanID means the blast is not linked to any plan yet, so a
                // same-named plan is adopted. A different non-empty ID means the name belongs to
                // another plan.
                _SelectedPlanID = foundPlan.Id;
                if (foundPlan.IsDeleted)
                {
                    _DeletedPlan = true;
                }
                else
                {
                    // Check for duplicate.
                    if (Blast.BlastHeader.CosmosSettings.PlanID != Guid.Empty &&
                        _SelectedPlanID != Blast.BlastHeader.CosmosSettings.PlanID)
                    {
                        _DuplicatePlanName = true;
                    }
                    else
                    {
                        // Get lastDesignUpdateId.
                        _LastDesignUpdateId = foundPlan.LastDesignUpdateId;

                        // Check for duplicate holes.
                        await FindAndReportDuplicateHolesCosmosAndShotplus();
                    }
                }
            }
        }

    }

    public partial class frmGetAvailableResourcesFromCache : XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        /// <summary>
        /// Set by Execute before the dialog is shown. UpdateEnabled, Load and btnSelect_Click read
        /// it.
        /// </summary>
        private SPBlast Blast { get; set; }
        public List<string> Results
        {
            get;
            private set;
        }

        public frmGetAvailableResourcesFromCache()
        {
            InitializeComponent();

            // Replace the default text with a custom text
            var title = string.Format(
            Galmevo.SPCommon.Properties.StrResources.stSelectABlastIQSite,
            CosmosHandleException.GetEnvironmentNameForMessageOrTitle());
            Text = title;
        }

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }


        /// <summary>
        /// Returns true only when the dialog closes with OK, which the handlers set after products
        /// were loaded or the online path ran. Cancel or closing the window gives false.
        /// </summary>
        public static bool Execute(System.Windows.Forms.IWin32Window parent, SPBlast blast)
        {
            using (frmGetAvailableResourcesFromCache frm = new frmGetAvailableResourcesFromCache())
            {
                frm.Blast = blast;
                if (frm.ShowDialog(parent) != System.Windows.Forms.DialogResult.OK)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Counts sites known to CosmosProductMgr, so callers can check that the dialog has
        /// something to offer before opening it.
        /// </summary>
        public static bool AreSitesAvailable()
        {
            return CosmosProductMgr.GetSiteCount() > 0;
        }

        Guid? _SelectedSiteID;
        string _SelectedSiteName;
        int _NumUpdated;
        /// <summary>
        /// When called off the UI thread, this re-invokes itself on the UI thread through Invoke.
        /// The lookup's ValueMember is SiteId, so EditValue holds the Guid of the chosen row, or
        /// null when none is chosen.
        /// </summary>
        Guid? GetSiteID()
        {
            if (InvokeRequired)
                return (Guid?)Invoke(new Func<Guid?>(() => { return GetSiteID(); }));

            return cmbSite.EditValue != null ? (Guid?)cmbSite.EditValue : null;
        }

        string GetSiteName()
        {
            if (InvokeRequired)
                return (string)Invoke(new Func<string>(() => { return GetSiteName(); }));

            return cmbSite.Text;
        }

        /// <summary>
        /// The requested site is kept only if it appears in the list. For example, a SiteID stored
        /// on the blast that is absent from the cache leaves _SelectedSiteID null. Returns false
        /// when the list is empty.
        /// </summary>
        bool PopulateSites(Guid? selectedSiteID = null)
        {

            var sites = CosmosProductMgr.GetSiteList();
            if (sites.Any(x => x.SiteId == selectedSiteID))
                _SelectedSiteID = selectedSiteID;
            else
                _SelectedSiteID = null;
            // NOTE: We set the data source repeatedly because some Compile/Execution contexts need this to display the text in the edit box.
            this.cmbSite.Properties.DataSource = sites;

            return sites.Length > 0;
        }

        /// <summary>
        /// Select is enabled only when a blast was passed in and a site is chosen. This runs on
        /// every change of the site picker.
        /// </summary>
        void UpdateEnabled()
        {
            bool hasBlast = Blast != null;
            bool hasCategory = GetSiteID() != null;
            btnSelect.Enabled = hasBlast && hasCategory;
        }

        /// <summary>
        /// The cache load fills Results with problem messages and counts updated products in
        /// NumUpdated. The site name, environment and country code it returns are written onto the
        /// blast header. If there are problems, the problem list is shown before the summary. For
        /// example, 12 updated and 3 problems gives the list, then a message showing 12, 3 and the
        /// site name.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            var siteID = GetSiteID();
            if (siteID != null)
            {
                // Starts at zero because it is passed by ref to the loader.
                int NumUpdated = 0;
                List<string> Results = new List<string>();
                CosmosProductMgr.LoadSiteProductsFromCache(
                    this.Blast.Resources,
                    siteID.Value,
                    Results,
                    ref NumUpdated,
                    out string SiteName,
                    out string Environment,
                    out string CountryCode
                );
                _NumUpdated = NumUpdated;
                _SelectedSiteName = SiteName;

                // Settings are created if missing so the site fields below have somewhere to go.
                if (Blast.BlastHeader.CosmosSettings == null)
                {
                    Blast.BlastHeader.CosmosSettings = new Galmevo.CommonDesign.BlastCosmosSettings();

                }
                Blast.BlastHeader.CosmosSettings.SiteID = siteID.Value;
                Blast.BlastHeader.CosmosSettings.SiteName = SiteName;
                Blast.BlastHeader.CosmosSettings.Environment = Environment;
                Blast.BlastHeader.CosmosSettings.CountryCode = CountryCode;

                if (Results.Count > 0)
                {
                    Galmevo.RMLibrary.Forms.frmListMappingProblems.Execute(this, Results);
                    XtraMessageBox.Show(this, string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosProductImported, NumUpdated, Results.Count, SiteName), Galmevo.SPCommon.Properties.StrResources.stCosmosProducts, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show(this, string.Format(Galmevo.SPCommon.Properties.StrResources.stCosmosProductImported2, NumUpdated, Results.Count, SiteName), Galmevo.SPCommon.Properties.StrResources.stCosmosProducts, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }

                // Setting OK is what makes Execute return true.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        private void cmbSite_EditValueChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void frmGetAvailableResourcesFromCache_Load(object sender, EventArgs e)
        {
            if (this.Blast != null)
            {
                // A missing header or settings gives null, so no site is preselected.
                Guid? siteID = this.Blast.BlastHeader?.CosmosSettings?.SiteID;

                PopulateSites(siteID);
            }

            btnCosmos.Visible = false;
        }

        private void frmGetAvailableResourcesFromCache_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        /// <summary>
        /// A wait form stays up while reachability is checked, and it is closed before either
        /// branch runs. When the server is reachable, the online site picker runs and this dialog
        /// closes with OK. Otherwise an error message is shown and the dialog stays open.
        /// </summary>
        private async void btnCosmos_Click(object sender, EventArgs e)
        {

            // We need to wait for Cosmos Authenticator
            SplashScreenManager.ShowForm(this, typeof(frmWaitDialog), false, false, false, SplashFormStartPosition.Default, Location, 0, ParentFormState.Locked);
            SplashScreenManager.Default.SetWaitFormCaption(StrResources.stIsCosmosReachable);

            bool isCosmosReachable = await CosmosAuthenticator.Instance.CosmosReachable();

            SplashScreenManager.CloseForm();
            if (isCosmosReachable)
            {
                frmPickCountrySite.Execute(Parent, Blast);

                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
            {
                XtraMessageBox.Show(this, StrResources.stCosmosUnreachable, StrResources.stError);
            }
        }

        private void frmGetAvailableResourcesFromCache_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {

        }

        private void frmGetAvailableResourcesFromCache_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }
    }
}
