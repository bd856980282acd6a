/*
 * Shows a modal dialog where the user picks either a country or a site for a blast, then applies
 * that choice to the blast. Execute seeds the form from the blast's saved site ID, its
 * UseCountryResources flag and the global country code. Load then signs the user in and fills both
 * lists, with _Updating muting the change handlers until filling ends. Select copies the choices
 * into fields, and FormClosing checks them, cancels the first OK close, runs FormCloseActions to
 * fetch data and import products, and then closes again as OK.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts.Get;
using Calnoza.Utils;
using Galmevo.SPCommon;
using Galmevo.RMLibrary;
using Calnoza.WinForms;
using System.Collections.Generic;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary.Forms;
using Galmevo.SPCommon.CountryResources;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Services;
using Galmevo.SPReporting;
using DevExpress.XtraEditors;
using Properties = Galmevo.SPCommon.Properties;

namespace Cosmos.XApi
{
    public partial class frmPickCountrySite : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        #region Implementation

        #region Fields

        /// <summary>
        /// Passed to every HandleException call in this form as the source of the error.
        /// </summary>
        private const string ExceptionSource = "Cosmos country/site picker";
        private string _SelectedCountryCode;
        private bool _UseCountry;
        /// <summary>
        /// Starts true so the combo and radio handlers ignore the selections made in code while the
        /// lists are filled. PopulateSites clears it as its last step.
        /// </summary>
        private bool _Updating = true;
        /// <summary>
        /// True until the first set of closing actions ends. Clearing it lets the second
        /// FormClosing pass close the form instead of running the actions again.
        /// </summary>
        private bool AsyncFormCloseHack = true;
        /// <summary>
        /// While set, every close request is cancelled, so Cancel or the title bar can't close the
        /// form during the async closing actions.
        /// </summary>
        private bool _ClosingActionsRunning;
        private SiteList _Sites;
        private Site _Site;

        #endregion

        #region Form Events and Methods

        public frmPickCountrySite()
        {
            InitializeComponent();
            // The title text is formatted with the environment name.
            Text = string.Format(Properties.StrResources.stSelectABlastIQCountrySiteOnline, CosmosHandleException.GetEnvironmentNameForMessageOrTitle());
        }

        /// <summary>
        /// The number of translation views to check.
        /// </summary>
        public int GetNumTranslationViews()
        {
            // The form has a single view, the form itself.
            return 1;
        }

        /// <summary>
        /// Switch to the given view enabling it to be translated.
        /// </summary>
        /// <param name="view">An integer identifier for which view.</param>
        public void ShowTranslationView(int view)
        {
            // The view number is ignored, because there is only one view.
            Show();
        }

        /// <summary>
        /// Returns true only when the dialog ends with OK, which happens after the closing actions
        /// have written the choice into the blast.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPBlast blast)
        {
            using (frmPickCountrySite frm = new frmPickCountrySite())
            {
                frm._Blast = blast;
                // Null when the blast has no site settings yet.
                frm._SelectedSiteID = blast.BlastHeader.CosmosSettings?.SiteID;
                // A saved site ID always selects site mode. Example: a blast with a site ID and
                // UseCountryResources true still opens on the site list. With no site ID, the
                // blast's own flag decides the mode.
                frm._UseCountry = blast.BlastHeader.CosmosSettings?.SiteID == null
                                      ? blast.Resources.UseCountryResources
                                      : false;

                // The starting country comes from the global country code, not from the blast.
                frm._SelectedCountryCode = CountrySupport.CountryCode;

                if (frm.ShowDialog(parent) != DialogResult.OK)
                    return false;

                return true;
            }
        }

        private SPBlast _Blast { get; set; }
        private Guid? _SelectedSiteID { get; set; }
        private string _SelectedSiteName { get; set; }

        private void InitializeForm()
        {
            // Without a blast the lists stay empty and _Updating stays true, so the handlers do
            // nothing.
            if (_Blast != null)
                PopulateSites();
        }

        private void frmGetAvailableResourcesFromCosmos_Load(object sender, EventArgs e)
        {
            InitializeForm();
        }

        private void frmGetAvailableResourcesFromCosmos_Shown(object sender, EventArgs e)
        {
            // Records a view of this form once it is first shown.
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        /// <summary>
        /// Started from Load and not awaited, so the form is already visible while sign-in and
        /// loading run. A failed or cancelled sign-in closes the form as Cancel.
        /// </summary>
        private async void PopulateSites()
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(Properties.StrResources.stRetrievingSiteData);
            splashScreenManager.Invalidate();

            LoginResult loginResult;
            try
            {
                loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this, true);
                // After a successful sign-in the licence activation is renewed.
                if (loginResult.Status == LoginResultStatus.Success)
                    Galmevo.SPCommon.Cosmos.CosmosLicenceMgr.SilentRenewActivation(false);
            }
            catch (Exception ex)
            {
                if (splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.CloseWaitForm();
                CosmosHandleException.HandleException(ex, true, ExceptionSource, this);
                // The error is reported and the dialog closes as Cancel, as for a failed sign-in.
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            // A cancelled sign-in closes the dialog without a message. Any other failure shows
            // loginResult.Error first.
            if (loginResult.Status != LoginResultStatus.Success)
            {
                if (loginResult.Status != LoginResultStatus.Cancelled)
                    XtraMessageBox.Show(loginResult.Error, Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                splashScreenManager.CloseWaitForm();
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            // Each country is shown by name and carries its three-letter code, which is the value
            // the code fields are matched against.
            foreach (var item in Country.List)
                cbxCountries.Properties.Items.Add(new ListItemHelper<string>(item.Name, item.ThreeLetterCode));

            // FindInList gives -1 for a code that isn't in the list, which leaves no country
            // selected.
            if (!string.IsNullOrEmpty(_SelectedCountryCode))
                cbxCountries.SelectedIndex = ListItemHelperBase<string, string>.FindInList(cbxCountries.Properties.Items, _SelectedCountryCode);

            // A failed site load is reported but the form stays open, so the country choice can
            // still be used.
            try
            {
                await FillSites();
            }
            catch (Exception ex)
            {
                if (splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.CloseWaitForm();
                CosmosHandleException.HandleException(ex, true, ExceptionSource, this);
            }

            if (splashScreenManager.IsSplashFormVisible)
                splashScreenManager.CloseWaitForm();

            // Runs before _Updating is cleared, so checking a radio button here doesn't trigger
            // rbtnCountry_CheckedChanged's logic.
            UpdateEnabled();

            _Updating = false;
        }

        /// <summary>
        /// Refills the site combo and returns the number of sites, or 0 when the service gives no
        /// list.
        /// </summary>
        private async Task<int> FillSites()
        {
            cbxSites.Properties.Items.Clear();

            _Sites = await SiteService.GetSiteList(SiteService.SiteListTypes);

            if (_Sites?.Sites == null)
                return 0;

            // Sorts by name in place before adding the items, so the combo shows sites
            // alphabetically.
            _Sites.Sites.Sort(new DynamicComparer<SiteListItem>("Name ASC"));

            // Each item shows the site name and carries the site ID.
            _Sites.Sites.ForEach(t =>
                cbxSites.Properties.Items.Add(new ListItemHelper<Guid?>(t.Name, t.Id)));

            if (_SelectedSiteID != null)
            {
                var siteIndex = ListItemHelperBase<string, Guid?>.FindInList(cbxSites.Properties.Items, _SelectedSiteID.Value);

                if (siteIndex == -1)
                {
                    // Example: a saved ID that is missing from the returned list shows the first
                    // site and clears the saved ID. In site mode, Select then takes the ID from
                    // the item shown.
                    siteIndex = 0;
                    _SelectedSiteID = null;  // won't save selection unless a site is selected
                }

                cbxSites.SelectedIndex = siteIndex;
            }
            else
                cbxSites.SelectedIndex = 0;

            return _Sites.Sites.Count;
        }

        private void UpdateEnabled()
        {
            // Only the combo for the chosen mode is enabled. Checking one radio button unchecks
            // the other, since both sit in the same container.
            if (_UseCountry)
            {
                cbxCountries.Enabled = true;
                cbxSites.Enabled = false;
                rbtnCountry.Checked = true;
            }
            else
            {
                cbxCountries.Enabled = false;
                cbxSites.Enabled = true;
                rbtnSite.Checked = true;
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The country code is captured in both modes. The site ID and name are captured only
            // in site mode. FormClosing checks these fields.
            _SelectedCountryCode = (cbxCountries.SelectedItem as ListItemHelper<string>)?.Payload;

            if (rbtnCountry.Checked)
                _UseCountry = true;
            else
            {
                _UseCountry = false;
                _SelectedSiteID = (cbxSites.SelectedItem as ListItemHelper<Guid?>)?.Payload;
                _SelectedSiteName = (cbxSites.SelectedItem as ListItemHelper<Guid?>)?.Data;
            }
        }

        private void cbxCountries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Updating)
                return;

            _SelectedCountryCode = ((ListItemHelper<string>)cbxCountries.SelectedItem).Payload;
        }

        private void cbxSites_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Updating)
                return;

            // A null ID also clears the stored name, so the two stay in step.
            _SelectedSiteID = ((ListItemHelper<Guid?>)cbxSites.SelectedItem).Payload;

            if (_SelectedSiteID == null)
            {
                _SelectedSiteName = null;
                return;
            }
            _SelectedSiteName = ((ListItemHelper<Guid?>)cbxSites.SelectedItem).Data;
        }

        /// <summary>
        /// Writes the chosen mode into the blast and loads the matching data. It returns false when
        /// any step throws, after the error has been reported.
        /// </summary>
        private async Task<bool> FormCloseActions()
        {
            var apiClient = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            // Uses the access token from the sign-in done in PopulateSites.
            apiClient.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(Properties.StrResources.stRetrievingData);
            splashScreenManager.Invalidate();

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // numUpdated is passed by ref to the product loaders, and problems collects their
                // mapping messages. Both feed the summary message.
                var numUpdated = 0;
                var problems = new List<string>();

                _Blast.Resources.UseCountryResources = _UseCountry;

                if (_UseCountry == false)
                {
                    // FormClosing has already made sure a site ID exists in site mode.
                    _Site = await apiClient.GetSiteAsync(_SelectedSiteID.Value);

                    // The name comes from the fetched site, not from the combo text.
                    _SelectedSiteName = _Site.Name;
                    
                    if (_Blast != null)
                    {
                        if (_Blast.BlastHeader.CosmosSettings == null)
                            _Blast.BlastHeader.CosmosSettings = new BlastCosmosSettings();

                        _Blast.BlastHeader.CosmosSettings.SiteID = _SelectedSiteID.Value;
                        _Blast.BlastHeader.CosmosSettings.SiteName = _SelectedSiteName;
                    }

                    // The three configs and the products are fetched one after another. Any that
                    // come back null are skipped below.
                    var _HotGroundSiteConfig = await apiClient.GetHotGroundConfigAsync(_SelectedSiteID.Value);
                    var _SpatialTransform = await apiClient.GetSpatialConfigAsync(_SelectedSiteID.Value);
                    var _BlastControlSiteConfig = await apiClient.GetBlastControlConfigAsync(_SelectedSiteID.Value);
                    
                    var productsArray = await ProductService.GetProducts(_SelectedSiteID);

                    if (_HotGroundSiteConfig != null)
                    {
                        _Blast.SetHotGroundConfig(_HotGroundSiteConfig);
                    }

                    if (_SpatialTransform != null)
                    {
                        _Blast.SetSpatialTransform(_SpatialTransform);
                    }

                    if (_BlastControlSiteConfig != null)
                    {
                        _Blast.SetBlastControlConfig(_BlastControlSiteConfig);
                    }

                    if (_Site != null)
                    {
                        _Blast.SetCosmosSite(_Site);
                    }

                    if (productsArray != null)
                    {
                        CosmosProductMgr.RefreshProducts(_Site.Id, _Site.Name, CountrySupport.CountryCode, productsArray, problems, ref numUpdated);

                        // The wait form is closed before any dialog is shown.
                        splashScreenManager.CloseWaitForm();

                        // Example: 12 products updated and 2 problems shows the list of 2
                        // problems, then a summary that includes 12, 2 and the site name.
                        if (problems.Count > 0)
                        {
                            Galmevo.RMLibrary.Forms.frmListMappingProblems.Execute(this, problems);

                            XtraMessageBox.Show(this,
                                string.Format(Properties.StrResources.stCosmosProductImported,
                                    numUpdated, problems.Count, _SelectedSiteName),
                                Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            XtraMessageBox.Show(this,
                                string.Format(Properties.StrResources.stCosmosProductImported2, 
                                    numUpdated, problems.Count, _SelectedSiteName),
                                Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Country mode changes the global country code and saves the country
                    // resources. It then loads that country's cached products into the blast
                    // resources.
                    CountrySupport.CountryCode = _SelectedCountryCode;
                    await CountrySupport.TrySaveCountryResources(this);

                    splashScreenManager.CloseWaitForm();
                    CosmosProductMgr.LoadCountryProductsFromCache(CountrySupport.CountryCode, _Blast.Resources, problems, ref numUpdated, out _);

                    if (problems.Count > 0)
                    {
                        Galmevo.RMLibrary.Forms.frmListMappingProblems.Execute(this, problems);

                        XtraMessageBox.Show(this,
                            string.Format(Properties.StrResources.stCosmosProductImported3, 
                                numUpdated, problems.Count, CountrySupport.CountryCodeToName(CountrySupport.CountryCode)),
                            Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        XtraMessageBox.Show(this,
                            string.Format(Properties.StrResources.stCosmosProductImported4, 
                                numUpdated, problems.Count, CountrySupport.CountryCodeToName(CountrySupport.CountryCode)),
                            Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported and false is returned. The finally block closes the wait
                // form on every path.
                CosmosHandleException.HandleException(ex, true, ExceptionSource, this);
                return false;
            }
            finally
            {
                if (splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.CloseWaitForm();
            }
            return true;
        }

        /// <summary>
        /// Cancel is left enabled, but the _ClosingActionsRunning check in FormClosing blocks it.
        /// </summary>
        private void LockUserUI()
        {
            cbxCountries.Enabled = false;
            cbxSites.Enabled = false;
            btnSelect.Enabled = false;
            rbtnCountry.Enabled = false;
            rbtnSite.Enabled = false;
        }

        /// <summary>
        /// Only an OK close runs the closing actions. A Cancel close passes straight through,
        /// unless closing actions are already running.
        /// </summary>
        private async void frmPickCountrySite_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_ClosingActionsRunning)
            {
                e.Cancel = true;
                return;
            }

            if (DialogResult == DialogResult.OK)
            {
                // Example: site mode with no site ID, or country mode with no country code. The
                // close is cancelled and the dialog stays open.
                if ((_UseCountry == false && _SelectedSiteID.HasValue == false) ||
                    (_UseCountry && string.IsNullOrEmpty(_SelectedCountryCode)))
                {
                    e.Cancel = true; //they've opened the drop down without selecting anything. Just de-dup the DialogResult
                    return;
                }

                if (AsyncFormCloseHack)
                {
                    // The first OK close is always cancelled, because the async actions must
                    // finish before the form goes away.
                    e.Cancel = true;

                    try
                    {
                        _ClosingActionsRunning = true;
                        LockUserUI();
                        await FormCloseActions();
                    }
                    finally
                    {
                        // Runs even if the actions throw. The flags are reset before Close so that
                        // the second FormClosing pass skips the actions and lets the form close.
                        AsyncFormCloseHack = false;
                        _ClosingActionsRunning = false;
                        // Set again because the cancelled close cleared the dialog's OK result.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// This fires when rbtnCountry is checked and when it is unchecked. That lets it track both
        /// radio buttons, since rbtnSite has no handler of its own.
        /// </summary>
        private void rbtnCountry_CheckedChanged(object sender, EventArgs e)
        {
            if (_Updating)
                return;

            _UseCountry = rbtnCountry.Checked;

            UpdateEnabled();
        }

        #endregion
    }
}
