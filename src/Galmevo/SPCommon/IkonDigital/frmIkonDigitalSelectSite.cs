/*
 * Links a blast to a Cosmos site and exports the blast to that site as a plan, in a modal dialog.
 * ExecuteAsync logs the user in and then calls Execute, which copies the blast's saved site and
 * plan IDs into the form before showing it. On Load the form starts fetching the site list and,
 * when a site ID is already known, the site details and licence type. Each fetch is a task whose
 * continuation hands its result to a setter that re-invokes itself on the UI thread. Export needs
 * a selected site with a BlastManagement licence and a plan name. It checks that the name is
 * unused, then creates a new plan (waiting for it to become ready and copying hole IDs back into
 * the blast) or updates the existing one.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts.Get;
using Cosmos.Holes.Contracts.Get;
using Cosmos.XApi;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Services;
using SHOTPlus.Services;
using SecurityService = Galmevo.SPCosmos.Services.SecurityService;
using StrResources = Galmevo.SPCommon.Properties.StrResources;
using System.Linq;
using Cosmos.Holes.Contracts.Post;
using SPCosmos.Classes;

namespace Galmevo.SPCommon.IkonDigital
{
    public partial class frmIkonDigitalSelectSite : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Passed as the source label to every CosmosHandleException call in this form.
        /// </summary>
        private const string ExceptionSource = "Cosmos ikon Digital site picker";

        /// <summary>
        /// Assigned by Execute before the dialog is shown; the rest of the form reads and writes
        /// its BlastHeader.CosmosSettings.
        /// </summary>
        private SPBlast _Blast;
        /// <summary>
        /// Null means no site is chosen. It starts as the blast's saved site, is replaced by a
        /// combo selection or by loaded site details, and is cleared by SetSites when the saved
        /// site is not in the list.
        /// </summary>
        private Guid? _SelectedSiteID;
        /// <summary>
        /// Null means the next export creates a new plan; UploadBlast sets it after creation, so
        /// later exports from the same dialog update that plan.
        /// </summary>
        private Guid? _SelectedPlanID;
        private SiteList _Sites;
        private Site _Site;
        /// <summary>
        /// Holds the enum's default until GetSiteLicenseType returns; only BlastManagement lets
        /// UpdateEnableState enable export.
        /// </summary>
        private SecurityService.SiteLicenseType _SiteLicenseType;

        private PlanApi planApi;
        /// <summary>
        /// True while InitializeForm runs; cbxSites_SelectedIndexChanged returns at once while it
        /// is set.
        /// </summary>
        private bool _Updating = false;
        /// <summary>
        /// Created in the constructor and saved in FormClosing.
        /// </summary>
        private readonly UserInterfacePrefsMgr _UIPrefs;


        /// <summary>
        /// Returns true only when the dialog closes with DialogResult.OK; the using block disposes
        /// the form on either path.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPBlast blast)
        {
            using (var frm = new frmIkonDigitalSelectSite())
            {
                frm._Blast = blast;
                // When the blast has no Cosmos settings, both IDs stay null and the user has to
                // pick a site from the combo.
                frm._SelectedSiteID = blast.BlastHeader.CosmosSettings?.SiteID;
                frm._SelectedPlanID = blast.BlastHeader.CosmosSettings?.PlanID;

                if (frm.ShowDialog(parent) != DialogResult.OK)
                    return false;

                return true;
            }
        }


        /// <summary>
        /// Login exceptions are reported and then rethrown to the caller. On success this returns
        /// true without looking at Execute's result, so true here means the login succeeded, not
        /// that the dialog was confirmed.
        /// </summary>
        public static async Task<bool> ExecuteAsync(IWin32Window parent, SPBlast blast)
        {
            LoginResult loginResult;
            try
            {
                loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, true);

                if (loginResult.Status == LoginResultStatus.Success)
                    CosmosLicenceMgr.SilentRenewActivation(false);
            }
            catch (Exception ex)
            {
                CosmosHandleException.HandleException(ex, true, ExceptionSource, null, null, null, null, null, false);
                throw;
            }


            switch (loginResult.Status)
            {
                case LoginResultStatus.Success:
                    Execute(parent, blast);
                    return true;
                case LoginResultStatus.Error:
                    XtraMessageBox.Show(loginResult.Error);
                    return false;
                default:
                    //User cancel
                    return false;
            }
        }


        public frmIkonDigitalSelectSite()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }


        private void frmIkonDigitalSelectSite_Load(object sender, EventArgs e)
        {
            // Built here, before InitializeForm, because the export and name-check methods use
            // this instance and only update its access token.
            planApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            InitializeForm();
            UpdateEnableState();
        }


        private void frmIkonDigitalSelectSite_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }


        private void frmIkonDigitalSelectSite_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }


        private void InitializeForm()
        {
            if (_Blast is null)
                return;

            // Raised before the combo is filled and lowered at the end of the method.
            _Updating = true;

            PopulateSiteList();

            // Details and licence type are fetched only for a saved site; otherwise nothing is
            // fetched until the user picks one from the combo.
            if (_SelectedSiteID.HasValue)
            {
                GetSiteLicenseType();

                PopulateSiteDetails();
            }

            // Text becomes null when the blast has no Cosmos settings, replacing the designer's
            // placeholder.
            labelPlanName.Text = _Blast.BlastHeader.CosmosSettings?.PlanName;

            UpdateEnableState();

            _Updating = false;
        }


        /// <summary>
        /// GetSiteDetails only starts the request, so the CloseWaitForm call below runs as soon as
        /// the request has started. The request's continuation also closes the wait form, but only
        /// if it is still visible.
        /// </summary>
        private void PopulateSiteDetails()
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(StrResources.stRetrievingSiteData);
            splashScreenManager.Invalidate();

            GetSiteDetails();

            splashScreenManager.CloseWaitForm();
        }


        /// <summary>
        /// Same wait-form pattern as PopulateSiteDetails, around the site list request.
        /// </summary>
        private void PopulateSiteList()
        {
            splashScreenManager.ShowWaitForm();
            splashScreenManager.SetWaitFormDescription(StrResources.stRetrievingSiteData);
            splashScreenManager.Invalidate();

            GetSiteList();

            splashScreenManager.CloseWaitForm();
        }


        /// <summary>
        /// Writes the file into the folder of the blast's file. It does nothing when the blast has
        /// no file name or that folder doesn't exist, and a failed write is ignored so the export
        /// carries on.
        /// </summary>
        private void SaveJson(string filename, string json)
        {
            if (!string.IsNullOrEmpty(_Blast.FileName) &&
                Directory.Exists(Path.GetDirectoryName(_Blast.FileName)))
            {
                try
                {
                    File.WriteAllText(Path.Combine(Path.GetDirectoryName(_Blast.FileName)!, filename), json);
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// A non-empty BlastId is used as the plan name, so the name box is editable only while
        /// BlastId is empty. Example: BlastId empty, site chosen, licence BlastManagement, box
        /// holds "  ". The text trims to empty, so export stays disabled.
        /// </summary>
        private void UpdateEnableState()
        {
            textPlanName.Enabled = string.IsNullOrEmpty(this._Blast.BlastHeader.BlastId);
            labelEnterPlanName.Enabled = string.IsNullOrEmpty(this._Blast.BlastHeader.BlastId);
            btnExportPlan.Enabled = (_SelectedSiteID.HasValue || cbxSites.SelectedIndex != -1) &&
                                   (_SiteLicenseType == SecurityService.SiteLicenseType.BlastManagement &&
                                    (!string.IsNullOrEmpty(_Blast.BlastHeader.BlastId)
                                        || !string.IsNullOrEmpty(textPlanName.Text.Trim())));
        }


        /// <summary>
        /// When called from a worker thread, this calls itself again through Invoke, so the action
        /// runs on the UI thread; Invoke blocks the caller until the action has finished.
        /// </summary>
        private void InvokeOnUiThread(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Action>(InvokeOnUiThread), action);
            }
            else
            {
                action();
            }
        }


        /// <summary>
        /// Returns the first faulted task's exception. If none faulted but any was cancelled, it
        /// returns a new TaskCanceledException; otherwise, including for no tasks, it returns null.
        /// </summary>
        private static Exception GetException(params Task[] tasks)
        {
            var isCanceled = false;

            foreach (var task in tasks)
            {
                if (task.Exception != null)
                    return task.Exception;

                if (task.IsCanceled)
                    isCanceled = true;
            }

            return isCanceled ? new TaskCanceledException() : null;
        }


        /// <summary>
        /// Creates CosmosSettings when it is missing, then writes the site's ID and name into the
        /// blast and shows the name.
        /// </summary>
        private void SetSiteDetails(Site site)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Site>(SetSiteDetails), site);
            }
            else
            {
                _Site = site;
                _SelectedSiteID = site.Id;

                _Blast.BlastHeader.CosmosSettings ??= new BlastCosmosSettings();

                _Blast.BlastHeader.CosmosSettings.SiteID = _SelectedSiteID.Value;
                _Blast.BlastHeader.CosmosSettings.SiteName = _Site?.Name;

                _Blast.SetCosmosSite(_Site);

                labelAssignedSite.Text = site.Name;
            }
        }


        /// <summary>
        /// Sorts the sites by name in ascending order and rebuilds the combo items, each holding a
        /// site's name and its ID.
        /// </summary>
        private void SetSites(SiteList sites, Guid? selectedSiteID = null)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<SiteList, Guid?>(SetSites), sites, selectedSiteID);
            }
            else
            {
                _Sites = sites;

                _Sites.Sites.Sort(new DynamicComparer<SiteListItem>("Name ASC"));

                cbxSites.Properties.Items.Clear();
                _Sites.Sites.ForEach(t => { cbxSites.Properties.Items.Add(new ListItemHelper<Guid?>(t.Name, t.Id)); });

                // Reselects the stored site. If it isn't in the new list, the stored ID is cleared
                // and the combo is left with no selection (-1).
                if (_SelectedSiteID.HasValue)
                {
                    var idx = ListItemHelperBase<string, Guid?>.FindInList(cbxSites.Properties.Items, _SelectedSiteID.Value);
                    if (idx == -1) _SelectedSiteID = null;
                    cbxSites.SelectedIndex = idx;
                }
                else
                    cbxSites.SelectedIndex = -1;
            }
        }


        /// <summary>
        /// Any value other than the three handled ones leaves the label text unchanged. The enable
        /// state is refreshed afterwards because the licence type gates export.
        /// </summary>
        private void SetSiteLicenseType(SecurityService.SiteLicenseType siteLicenseType)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<SecurityService.SiteLicenseType>(SetSiteLicenseType), siteLicenseType);
            }
            else
            {
                _SiteLicenseType = siteLicenseType;

                switch (siteLicenseType)
                {
                    case SecurityService.SiteLicenseType.Unknown:
                        labelSiteType.Text = StrResources.stUnknown;
                        break;
                    case SecurityService.SiteLicenseType.BlastControl:
                        labelSiteType.Text = StrResources.stSiteTypeBlastControl;
                        break;
                    case SecurityService.SiteLicenseType.BlastManagement:
                        labelSiteType.Text = StrResources.stSiteTypeBlastManagement;
                        break;
                }

                UpdateEnableState();
            }
        }


        private void textPlanName_EditValueChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }


        private void cbxSites_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Updating) return;

            // Payload carries the site ID and Data the display name. The ID has to be stored
            // before the two fetches below, because both read _SelectedSiteID.
            _SelectedSiteID = ((ListItemHelper<Guid?>)cbxSites.SelectedItem).Payload;

            labelAssignedSite.Text = ((ListItemHelper<Guid?>)cbxSites.SelectedItem).Data;

            PopulateSiteDetails();
            GetSiteLicenseType();

            UpdateEnableState();
        }


        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            UpdateEnableState();
        }


        private void GetSiteDetails()
        {
            // A new client is built for each call, using the current login's access token.
            var api = new Galmevo.SPCosmos.Api.ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            api.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            // ContinueWith is given no scheduler, so the continuation may run off the UI thread;
            // this is why SetSiteDetails marshals through Invoke.
            api.GetSiteAsync(_SelectedSiteID.Value)
                .ContinueWith((t) =>
                {
                    // A cancelled task carries no exception, so one is created to send
                    // cancellation down the same error path as a fault. t.Result is read only when
                    // there is no error.
                    var ex = (Exception)t.Exception ?? (t.IsCanceled ? new TaskCanceledException() : null);

                    if (splashScreenManager.IsSplashFormVisible)
                        splashScreenManager.CloseWaitForm();

                    if (ex is null)
                        SetSiteDetails(t.Result);

                    if (ex is not null)
                    {
                        IWin32Window parent = this;
                        CosmosHandleException.HandleException(ex, true, ExceptionSource, parent, _SelectedSiteID);
                    }
                });
        }


        private void GetSiteList()
        {
            // The continuation follows the same pattern as GetSiteDetails. It passes the current
            // _SelectedSiteID to SetSites so the saved site can be reselected.
            SiteService.GetSiteList(SiteService.SiteListTypes, new[] { "helix" })
                .ContinueWith((t) =>
                {
                    var ex = (Exception)t.Exception ?? (t.IsCanceled ? new TaskCanceledException() : null);

                    if (splashScreenManager.IsSplashFormVisible)
                        splashScreenManager.CloseWaitForm();

                    if (ex is null)
                        SetSites(t.Result, _SelectedSiteID);

                    if (ex is not null)
                    {
                        IWin32Window parent = this;
                        CosmosHandleException.HandleException(ex, true, ExceptionSource, parent, _SelectedSiteID);
                    }
                });
        }


        private void GetSiteLicenseType()
        {
            // Needs _SelectedSiteID to have a value. The result reaches the form only through
            // SetSiteLicenseType.
            SecurityService.GetSiteLicenseType(_SelectedSiteID.Value)
                .ContinueWith((t) =>
                {
                    var ex = (Exception)t.Exception ?? (t.IsCanceled ? new TaskCanceledException() : null);

                    if (splashScreenManager.IsSplashFormVisible)
                        splashScreenManager.CloseWaitForm();

                    if (ex is null)
                        SetSiteLicenseType(t.Result);

                    if (ex is not null)
                    {
                        IWin32Window parent = this;
                        CosmosHandleException.HandleException(ex, true, ExceptionSource, parent, _SelectedSiteID);
                    }
                });
        }


        private async Task UploadBlast(bool isNewPlan)
        {
            // Expects CosmosSettings to exist already; SetSiteDetails creates it when a site is
            // loaded.
            var plan = PlanPostDto.FromBlastSimple(_Blast);
            // The plan JSON is only saved in the alpha test configuration.
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Alpha)
            {
                this.SaveJson("export_plan_simple.json", plan.ToJson());
            }
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            if (isNewPlan)
            {
                // The new plan's ID, design update ID and name are stored in the blast before the
                // ready wait. They are therefore kept even when the plan never reports ready.
                var ret = await planApi.CreatePlanAsync(_SelectedSiteID.Value, plan);
                _SelectedPlanID = ret.Id;
                _Blast.BlastHeader.CosmosSettings.PlanID = ret.Id;
                _Blast.BlastHeader.CosmosSettings.LastDesignUpdateId = ret?.DesignUpdateId;
                _Blast.BlastHeader.CosmosSettings.PlanName = plan.Name;

                var readyStatus = await WaitForPlanIsReady();

                // Hole IDs are copied only once the plan reports ready. Each returned hole is
                // matched to a blast hole whose HoleID equals the hole's name; holes with no match
                // are skipped.
                if (readyStatus)
                {
                    var planHoles = await planApi.GetHoleListAsync(_SelectedSiteID.Value, ret.Id);

                    foreach (HoleListItem hole in planHoles.Holes)
                    {
                        var tmpBlastHole = _Blast.Holes().OfType<SPHole>().FirstOrDefault(x => x.HoleID == hole.Name);
                        if (tmpBlastHole != null)
                        {
                            AppUtils.LogDebug($"Hole {tmpBlastHole.HoleID} GUID set to {hole.Id}");
                            tmpBlastHole.CosmosGuid = hole.Id;
                        }
                    }
                }
            }
            else
            {
                // Updates the plan whose ID is stored in the blast's Cosmos settings.
                var ret = await planApi.UpdatePlanAsync(_SelectedSiteID.Value, _Blast.BlastHeader.CosmosSettings.PlanID, plan);
                _Blast.BlastHeader.CosmosSettings.PlanName = plan.Name;
                _Blast.BlastHeader.CosmosSettings.LastDesignUpdateId = ret?.DesignUpdateId;
            }
        }


        /// <summary>
        /// The returned plans are checked for an exact name match, ignoring case. For example, "Pit
        /// 3" matches "PIT 3" but not "Pit 3A". A null response or a null plan list counts as no
        /// match.
        /// </summary>
        private async Task<bool> PlanNameExists(string planName)
        {
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            var resp = await planApi.GetPlanListAsync(
                _SelectedSiteID.Value,
                null,
                planName,
                true,
                true
            );

            return resp?.Plans?.Where(x => x.Name.Equals(planName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() !=
                   null;
        }


        private async Task<bool> WaitForPlanIsReady()
        {
            // The wait text changes only if a wait form is already showing.
            if (splashScreenManager.IsSplashFormVisible)
            {
                splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting1);
                splashScreenManager.Invalidate();
            }

            var isReady = false;
            var startTime = DateTime.Now;

            // Polls about once a second for up to 150 seconds. A 404 means the new plan is not
            // visible yet and counts as not ready. Any other ApiException is rethrown and ends
            // the export.
            while (!isReady && DateTime.Now.Subtract(startTime).TotalSeconds < 150)
            {
                try
                {
                    var readyStatus = await planApi.IsReadyAsync(_SelectedSiteID.Value, _SelectedPlanID.Value);
                    // A null status counts as not ready.
                    isReady = readyStatus?.IsReady ?? false;
                    Console.WriteLine($"PlanReadyStatus: {isReady}");
                }
                catch (Galmevo.SPCosmos.Client.ApiException ex)
                {
                    if (ex.ErrorCode != 404)
                        throw;
                }
                // The delay is skipped once the plan is ready, so the loop ends at once.
                if (!isReady)
                    await Task.Delay(1000);
            }

            return isReady;
        }


        private async void btnExportPlan_Click(object sender, EventArgs e)
        {
            // BlastId takes priority over the typed name; this is why UpdateEnableState locks the
            // name box once BlastId is set.
            var planName = _Blast.BlastHeader.BlastId;
            if (string.IsNullOrEmpty(planName))
            {
                planName = textPlanName.Text.Trim();
            }
            bool planNameExists;
            try
            {
                planNameExists = await PlanNameExists(planName);
            }
            catch (Exception ex)
            {
                HandleExportException(ex);
                return;
            }
            // A name clash blocks only the creation of a new plan. Re-exporting a plan that is
            // already linked may keep its existing name.
            if (planNameExists && !_SelectedPlanID.HasValue)
            {
                XtraMessageBox.Show(StrResources.stCosmosExportPlanNameAlreadyExists, StrResources.stError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Stored before the upload, so later exports of this blast use the same name.
            _Blast.BlastHeader.BlastId = planName;


            // Errors from the upload are collected by GetException, and both outcomes are
            // marshalled back to the UI thread.
            await UploadBlast(!_SelectedPlanID.HasValue)
                .ContinueWith(t =>
                {
                    var exception = GetException(t);

                    if (exception == null)
                    {
                        InvokeOnUiThread(() => { labelPlanName.Text = planName; });
                    }
                    else
                    {
                        InvokeOnUiThread(() => { HandleExportException(exception); });
                    }
                });
        }


        /// <summary>
        /// Reports the exception with no parent window. It is internal static, so it can be called
        /// without a form instance.
        /// </summary>
        internal static void HandleExportException(Exception exception)
        {
            CosmosHandleException.HandleException(exception, true, ExceptionSource, null, null, null, null, null, false);
        }


        #region IFormTranslationCheck implementation

        /// <summary>
        /// Only one translation view exists, and ShowTranslationView shows the form whatever view
        /// number it is given.
        /// </summary>
        public int GetNumTranslationViews() => 1;
        public void ShowTranslationView(int view)
        {
            Show();
        }
        #endregion
    }
}
