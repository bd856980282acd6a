/*
 * Lets the user pick a Cosmos site and downloads that site's product list into the blast's
 * project. Execute, or ExecuteAsync after a Cosmos login, shows the form modally. Load fetches the
 * site list on backgroundWorkerSites, preselecting the site saved in the project's CosmosSettings.
 * Select runs backgroundWorkerProducts, whose task continuation downloads and refreshes products
 * and then closes the wait form. The UI thread is held in WaitForSplashFormClose until that
 * happens, so the shared fields (_Success, _Products, _Problems, _NumUpdated) are only read after
 * the worker has finished with them.
 */
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCosmos;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Services;
using Galmevo.SPTunnels.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts;
using Cosmos.ExternalApi.Contracts.Get;
using Cosmos.Products.Contracts.Get;
using Cosmos.XApi;
using SHOTPlus;
using SHOTPlus.Services;
using Cosmos.SiteConfig.Contracts.Get;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmGetAvailableResourcesFromCosmos : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Chooses what the caller wants back: only Resources and Both produce a product-name list
        /// in Execute; HotSiteConfig returns success with null results.
        /// </summary>
        public enum DownloadOptions
        {
            Resources,
            HotSiteConfig,
            Both
        }

        /// <summary>
        /// Passed as the source tag on every CosmosHandleException call in this form.
        /// </summary>
        const string ExceptionSource = "Cosmos available resource configurator";

        SPTProject _Project { get; set; }
        SPTBlast _Blast { get; set; }
        /// <summary>
        /// Written on the UI thread before each background worker starts and read by the worker
        /// continuations, so it must be set before RunWorkerAsync.
        /// </summary>
        Guid? _SelectedSiteID;
        string _SelectedSiteName;
        /// <summary>
        /// Incremented through the ref argument of CosmosProductMgr.RefreshProducts and shown in
        /// the import summary message.
        /// </summary>
        int _NumUpdated;
        SiteProductsArray _Products;
        HotGroundSiteConfig _HotGroundSiteConfig;
        SpatialSiteConfig _SpatialTransform;
        BlastControlSiteConfig _BlastControlSiteConfig;
        DownloadOptions _DownloadOptions = DownloadOptions.Both;

        /// <summary>
        /// Becomes true only when the product download and the product refresh both finish without
        /// throwing; DownloadAvailableResources checks it after the wait form closes.
        /// </summary>
        bool _Success;

        /// <summary>
        /// Cleared before each refresh and filled by RefreshProducts; a non-empty list makes
        /// Execute show the mapping-problem list before the summary.
        /// </summary>
        List<string> _Problems = new List<string>();

        public frmGetAvailableResourcesFromCosmos()
        {
            InitializeComponent();

            Text = string.Format(strResources.stSelectABlastIQSiteOnline, CosmosHandleException.GetEnvironmentNameForMessageOrTitle());
        }
        
        /// <summary>
        /// Product names of the downloaded site; it stays null when the site has no products or the
        /// download failed.
        /// </summary>
        public List<string> Results { get; private set; }

        #region IFormTranslationCheck Members

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        #endregion IFormTranslationCheck Members

        /// <summary>
        /// Returns false when the dialog is cancelled, or when Resources/Both gave no product
        /// names; in that case it shows an error and results is null. For example, a site with zero
        /// products still sets DialogResult OK, but Results stays null, so the error branch runs.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPTBlast blast, RMResourceMgr mgr, DownloadOptions downloadOptions, out List<string> results)
        {
            using (frmGetAvailableResourcesFromCosmos dlg = new frmGetAvailableResourcesFromCosmos())
            {
                dlg._Project = blast.Project;
                dlg._Blast = blast;
                dlg._DownloadOptions = downloadOptions;

                if (dlg.ShowDialog(parent) != DialogResult.OK)
                {
                    results = null;
                    return false;
                }

                // Summary messages use dlg as owner because the dialog is still inside its using
                // block and not yet disposed.
                switch (dlg._DownloadOptions)
                {
                    case DownloadOptions.Resources:
                    case DownloadOptions.Both:
                        {
                            if ((dlg.Results == null) || (!dlg.Results.Any()))
                            {
                                results = null;
                                string text = string.Format(strResources.stTheSelectedSiteDoesNotHaveAnyResourcesConfigured, CosmosHandleException.GetEnvironmentNameForMessageOrTitle());
                                XtraMessageBox.Show(parent as Form, text, strResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            results = dlg.Results;

                            if (dlg._Problems.Count > 0)
                            {
                                frmListMappingProblems.Execute(dlg, dlg._Problems);
                                XtraMessageBox.Show(dlg, string.Format(strResources.stCosmosProductImported, dlg._NumUpdated, dlg._Problems.Count, dlg._SelectedSiteName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                XtraMessageBox.Show(dlg, string.Format(strResources.stCosmosProductImported2, dlg._NumUpdated, dlg._Problems.Count, dlg._SelectedSiteName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        return true;

                    // HotSiteConfig and any unknown option count as success without a result list.
                    case DownloadOptions.HotSiteConfig:
                    default:
                        results = null;
                        return true;
                }
            }
        }

        /// <summary>
        /// Logs in first; a Success status runs Execute, any other non-cancel status shows the
        /// login error, and Cancelled returns quietly. Both non-success paths return (false, null).
        /// </summary>
        public static async Task<Tuple<bool, List<string>>> ExecuteAsync(IWin32Window parent, SPTBlast blast, RMResourceMgr mgr, DownloadOptions downloadOptions, bool checkConnected = true)
        {
            LoginResult result;
            try
            {
                result = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, checkConnected);
            }
            catch (Exception ex)
            {
                CosmosHandleException.HandleException(ex, true, ExceptionSource, parent);
                // The exception is reported to the user and then rethrown, so callers still see
                // the failure.
                throw;
            }

            if (result.Status == LoginResultStatus.Success)
            {
                var ok = Execute(parent, blast, mgr, downloadOptions, out var results);
                return Tuple.Create(ok, results);
            }
            else if (result.Status != LoginResultStatus.Cancelled)
            {
                XtraMessageBox.Show(result.Error, Galmevo.SPTunnels.Properties.strResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Tuple.Create(false, (List<string>)null);
        }

        /// <summary>
        /// Blocks the UI thread behind the wait form until the products worker closes it. Only then
        /// does it write the site and environment into the project's CosmosSettings, creating them
        /// if absent, build Results and close the dialog with OK.
        /// </summary>
        void DownloadAvailableResources(System.Guid siteID, string siteName)
        {            
            _Products = null;
            _HotGroundSiteConfig = null;

            _Success = false;

            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(Galmevo.SPTunnels.Properties.strResources.stImporting);
            splashScreenManager.Invalidate();

            _SelectedSiteID = (siteID);
            _SelectedSiteName = siteName;

            backgroundWorkerProducts.RunWorkerAsync();                             

            // Returns once the worker's continuation calls CloseWaitForm, which happens on both
            // success and failure.
            splashScreenManager.WaitForSplashFormClose();

            // On failure the form stays open so the user can pick another site or cancel.
            if (_Success)
            {
                if (_Project.CosmosSettings == null)
                {
                    _Project.CosmosSettings = new BlastCosmosSettings();
                }

                _Project.CosmosSettings.SiteID = siteID;
                _Project.CosmosSettings.SiteName = siteName;
                _Project.CosmosSettings.Environment = CosmosConfiguration.Environment.ToString();

                switch (_DownloadOptions)
                {
                    case DownloadOptions.Resources:
                    case DownloadOptions.Both:
                        {
                            // A null product array or null/empty Products list leaves Results
                            // null, which Execute reports as "no resources".
                            if (_Products?.Products?.Any() ?? false)
                            {
                                Results = (_Products.Products.Select(x => x.Name).ToList());
                            }
                        }
                        break;
                }

                NotificationMgr.PostNotification(new NotifyPreferencesUpdated());

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Marshals to the UI thread when called from a worker, because cmbSite may only be read
        /// there; an unset EditValue yields null.
        /// </summary>
        Nullable<Guid> GetSiteID()
        {
            if (InvokeRequired)
            {
                return (Nullable<Guid>)Invoke(new Func<Guid?>(GetSiteID));
            }

            Nullable<Guid> result = cmbSite.EditValue != null ? (Nullable<Guid>)cmbSite.EditValue : null;
            return result;
        }

        /// <summary>
        /// Returns the combo's display text, which is the site's Name column since DisplayMember is
        /// "Name".
        /// </summary>
        string GetSiteName()
        {
            if (InvokeRequired)
            {
                return (string)Invoke(new Func<string>(GetSiteName));
            }

            string result = cmbSite.Text;
            return result;
        }

        void InitializeForm()
        {
            if (_Project != null)
            {
                var selectedSiteID = _Project.CosmosSettings?.SiteID;
                PopulateSites(selectedSiteID);
            }                
        }

        /// <summary>
        /// Blocks on the wait form like DownloadAvailableResources; the sites worker continuation
        /// closes it.
        /// </summary>
        void PopulateSites(Guid? selectedSiteID = null)
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(Galmevo.SPTunnels.Properties.strResources.stRetrievingSiteData);
            splashScreenManager.Invalidate();

            _SelectedSiteID = selectedSiteID;

            backgroundWorkerSites.RunWorkerAsync();

            splashScreenManager.WaitForSplashFormClose();
        }

        /// <summary>
        /// Binds the site list to the combo on the UI thread. A saved ID is selected only if it is
        /// still in the list; with no saved ID, a single-site list is auto-selected. A saved ID
        /// missing from a one-site list selects nothing.
        /// </summary>
        void SetSites(SiteList sites, Guid? selectedSiteID = null)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<SiteList, Guid?>(SetSites), sites, selectedSiteID);
                return;
            }

            cmbSite.Properties.DataSource = sites.Sites;

            if (sites?.Sites?.Count > 0)
            {
                if (selectedSiteID.HasValue)
                {
                    if (sites.Sites.Any(x => x.Id == selectedSiteID))
                    {
                        cmbSite.EditValue = selectedSiteID.Value;
                    }
                }
                else if (sites.Sites.Count == 1)
                {
                    cmbSite.EditValue = sites.Sites.First().Id;
                }
            }

            UpdateEnabled();
        }

        /// <summary>
        /// Select is enabled only when a project is attached and a site is chosen.
        /// </summary>
        void UpdateEnabled()
        {
            bool enabled = (_Project != null);

            bool selected = GetSiteID().HasValue;

            btnSelect.Enabled = enabled && selected;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            Guid? siteID = GetSiteID();
            if (siteID.HasValue)
            {
                DownloadAvailableResources(siteID.Value, GetSiteName());
            }
        }

        private void cmbSite_EditValueChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void frmGetAvailableResourcesFromCosmos_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        private void frmGetAvailableResourcesFromCosmos_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

        /// <summary>
        /// The worker returns as soon as the continuation is attached; the real work runs when
        /// DownloadData's task completes.
        /// </summary>
        private void backgroundWorkerProducts_DoWork(object sender, DoWorkEventArgs e)
        {
            _Products = null;
            _HotGroundSiteConfig = null;
            _BlastControlSiteConfig = null;

            _Success = false;

            DownloadData()
            .ContinueWith(t =>
            {
                // A download exception is reported as continuable; an exception thrown by
                // RefreshProducts is reported as not continuable.
                bool continuable = true;
                Exception ex = t.Exception;
                if (ex == null)
                {
                    continuable = false;
                    try
                    {                       
                        if (_Products != null)
                        {
                            _Problems.Clear();
                            _NumUpdated = 0;
                            // _SelectedSiteID.Value is safe to read here because
                            // DownloadAvailableResources is only called with a site ID and sets
                            // the field before starting the worker.
                            CosmosProductMgr.RefreshProducts(
                                _Blast,
                                _SelectedSiteID.Value,
                                _SelectedSiteName,
                                _Project.CountryCode,
                                _Products,
                                _Problems,
                                ref _NumUpdated);
                        }

                        // Also reached when no products were returned, so success can still leave
                        // Results null.
                        _Success = true;
                    }
                    catch(Exception exc)
                    {
                        ex = exc;
                    }
                }

                // Closing the wait form releases the UI thread from WaitForSplashFormClose, so it
                // must run on every path, before the error is reported.
                splashScreenManager.CloseWaitForm();

                if (ex != null)
                {
                    CosmosHandleException.HandleException(ex, continuable, ExceptionSource, this, _SelectedSiteID, _SelectedSiteName);
                }
            });
        }

        /// <summary>
        /// Fills _Products for the selected site; an exception here surfaces through the task's
        /// Exception in the continuation.
        /// </summary>
        private async Task DownloadData()
        {
            _Products = await ProductService.GetProducts(_SelectedSiteID);

            ReferenceDataApi api = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            api.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
        }

        /// <summary>
        /// Requests the site list with the active login's access token and hands the result to
        /// SetSites from the continuation.
        /// </summary>
        private void backgroundWorkerSites_DoWork(object sender, DoWorkEventArgs e)
        {
            ReferenceDataApi api = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            api.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            var pSiteApi = api.GetSiteListAsync();

            pSiteApi.ContinueWith(t =>
            {
                // Closed before SetSites because the UI thread is waiting in
                // WaitForSplashFormClose, and SetSites needs that thread free to serve its Invoke.
                splashScreenManager.CloseWaitForm();

                var exception = t.Exception;
                if (exception == null)
                {
                    SetSites(t.Result, _SelectedSiteID);
                }
                else
                {
                    IWin32Window parent = this;
                    CosmosHandleException.HandleException(exception, true, ExceptionSource, parent, _SelectedSiteID, null, null, null, true);
                }
            });
        }
    }
}
