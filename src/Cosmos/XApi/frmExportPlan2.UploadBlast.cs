/*
 * Runs the Cosmos export dialog: it checks the plan name against the server, loads the site list
 * in the background and uploads the blast as a plan. On load, the form checks design and drill
 * data and may repair holes or close itself. When a field changes, the export options are switched
 * to suit the site and the plan name is checked again asynchronously. The export button stays
 * disabled until that check succeeds. A click copies the chosen settings into fields that the
 * plans background worker passes to UploadBlast. UploadBlast reports back through the shared
 * fields _ExportSuccessful, _ExportException, _ExportNotReady and _ExportCollarsOutOfBounds.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Cosmos.Authentication;
using Cosmos.Files.Contracts.Post;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.Products.Contracts.Get;
using Cosmos.SiteConfig.Contracts.Get;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Classes;
using Galmevo.SPCosmos.Client;
using Galmevo.SPCosmos.Services;
using static Galmevo.SPCosmos.Services.SecurityService;
using Galmevo.SPReporting;
using SHOTPlus.Services;
using SPCosmos.Classes;
using Calnoza.WinForms;
using Calnoza.Utils;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// The export button is enabled only when the server lookup ends without an error. A 404
        /// also counts as success, because the name is simply unused. A 400 or any other failure
        /// comes out of the first continuation as a fault, so the button stays disabled.
        /// </summary>
        private async Task ValidatePlanName(Guid siteId, Guid? planId, string planName)
        {
            // A blank name disables export and returns without calling the server.
            if (string.IsNullOrWhiteSpace(planName))
            {
                InvokeOnUiThread(() => { btnExport.Enabled = false; });
                return;
            }
            // Guid.Empty means no site is selected, so there is nothing to check the name against.
            if (siteId == Guid.Empty)
            {
                InvokeOnUiThread(() => { btnExport.Enabled = false; });
                return;
            }

            // The token is copied from the active login before each request, so the shared planApi
            // always uses the current login's token.
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            await planApi.GetPlanIdAsync(siteId, planName).ContinueWith(t =>
            {
                // GetException unwraps the AggregateException, so the ApiException type check
                // below sees the real error.
                Exception error = GetException(t);
                if (error == null)
                    return t.Result?.Id;

                if (error is ApiException apiException)
                {
                    switch (apiException.ErrorCode)
                    {
                        case 400:
                            // The first argument is the message looked up with the invariant
                            // culture. The second is the localized message.
                            throw new LocalizedException(StrResources.ResourceManager.GetString("stCosmosExportInvalidPlanName", CultureInfo.InvariantCulture), StrResources.stCosmosExportInvalidPlanName);
                        case 404:
                            // We don't care about 404s - it's a new plan because this method is called before export
                            return null;
                    }
                }
                // Rethrowing faults this continuation, so the next continuation sees t.Exception
                // and leaves the button disabled.
                throw error;
            }).ContinueWith(t =>
            {
                // Errors end silently here, and no message is shown to the user.
                if (t.Exception != null)
                {
                    return;
                }
                // Continuations run off the UI thread, so the button change must be marshalled
                // back to the UI thread.
                InvokeOnUiThread(() => { btnExport.Enabled = true; });
            });
        }

        /// <summary>
        /// When called from a worker thread, this re-enters itself through the blocking
        /// Control.Invoke, where InvokeRequired is false, so the action runs on the UI thread while
        /// the caller waits.
        /// </summary>
        private void InvokeOnUiThread(Action action)
        {
            if (InvokeRequired)
            {
                Invoke((Action<Action>)InvokeOnUiThread, action);
                return;
            }
            action();
        }

        /// <summary>
        /// Returns the innermost exception of the first faulted task, a new TaskCanceledException
        /// if none faulted but some were cancelled, or null otherwise. A fault wins over a
        /// cancellation whatever the order. For example, [cancelled, faulted with
        /// AggregateException(ApiException)] gives the ApiException.
        /// </summary>
        private static Exception GetException(params Task[] tasks)
        {
            var taskCancelled = false;
            foreach (var task in tasks)
            {
                Exception error = task.Exception;
                if (error != null)
                {
                    // Follows only the first inner exception at each level, so any other
                    // exceptions inside an AggregateException are dropped.
                    for (; error is AggregateException && error.InnerException != null; error = error.InnerException)
                    {
                    }
                    return error;
                }
                else if (task.IsCanceled)
                    taskCancelled = true;
            }

            return taskCancelled ? new TaskCanceledException() : null;
        }

        /// <summary>
        /// Copies the current selections into fields, because the background upload reads those
        /// fields and not the controls.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            _SelectedSiteID = GetSiteID();
            _SelectedSiteName = GetSiteName();
            _SelectedPlanName = GetPlanName();

            // These three flags are forced on for every export, whatever the checkboxes show.
            _IncludeDeckActuals = true;
            _IncludeInitiators = true;
            _IncludeSurfaceInitiators = true;
            _ExportTolerances = GetExportTolerancesSetting();
            _ExportRules = GetExportLoadingRulesSetting();

            // For a quarry whose design has loading rules, the user is warned. Cancel (2) aborts.
            // Any other answer continues with loading rules turned off.
            if (_ExportRules && _IsQuarry && HasLoadingRules())
            {
                var warnUser = MessageBoxEnh.Show(StrResources.stCosmosExportQuarryLoadingRules, StrResources.stConfirmation, null, MessageBoxIcon.Warning, new[]
                {
                    new MessageBoxEnhButton(StrResources.stContinue, 1, "", true, false),
                    new MessageBoxEnhButton(StrResources.stCancel, 2, "", false, true)
                });
                if (warnUser == 2) return;
                _ExportRules = false;
            }

            GetAvailableProducts(GetSiteID());

            // If pre-export validation fails, the export stops before Export is called.
            if (!PreExportValidation()) return;

            Export();
        }

        /// <summary>
        /// For a site flagged IsNotControl, the four optional exports are disabled and cleared. For
        /// any other known site they are enabled and set from the user settings. An empty or
        /// unknown site id leaves them unchanged.
        /// </summary>
        private void field_EditValueChanged(object sender, EventArgs e)
        {
            var siteId = GetSiteID();
            if (siteId != Guid.Empty)
            {
                var site = _Sites.FirstOrDefault(s => s.Id == siteId);
                if (site != null)
                {
                    if (site.IsNotControl)
                    {
                        // Disable if not a Control site
                        chkExportLoadingRules.Enabled = false;
                        chkExportTolerances.Enabled = false;
                        checkExportDeckActuals.Enabled = false;
                        checkExportSurfaceTieUp.Enabled = false;

                        chkExportLoadingRules.Checked = false;
                        chkExportTolerances.Checked = false;
                        checkExportDeckActuals.Checked = false;
                        checkExportSurfaceTieUp.Checked = false;
                    }
                    else
                    {
                        chkExportLoadingRules.Enabled = true;
                        chkExportTolerances.Enabled = true;
                        checkExportDeckActuals.Enabled = true;
                        checkExportSurfaceTieUp.Enabled = true;

                        // Tolerances start checked only when the user setting is on and the design
                        // uses backfill tolerance.
                        chkExportTolerances.Checked = Blast.UserSettings.ExportTolerances && Blast.SPDesignData.UseBackfillTolerance;
                        chkExportLoadingRules.Checked = Blast.UserSettings.ExportLoadingRules;
                        checkExportDeckActuals.Checked = Blast.UserSettings.ExportDeckActuals;
                        checkExportSurfaceTieUp.Checked = Blast.UserSettings.ExportSurfaceTieUp;
                    }
                }
            }

            // The task is started and not awaited, so any fault it raises isn't observed here. An
            // empty site id makes it disable the export button.
            ValidatePlanName(siteId, Blast?.BlastHeader.CosmosSettings?.PlanID, GetPlanName()).ConfigureAwait(false);
        }

        /// <summary>
        /// Disabling on every edit means a name that hasn't yet passed ValidatePlanName can't be
        /// exported.
        /// </summary>
        private void txtPlanName_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            btnExport.Enabled = false;
        }

        /// <summary>
        /// Export starts disabled. The design-data prompt offers three options: 1 repairs invalid
        /// hole designs and marks the blast dirty; 2 matches no case and continues unchanged; 3
        /// cancels and closes the form.
        /// </summary>
        private void frmExportPlan_Load(object sender, EventArgs e)
        {
            btnExport.Enabled = false;

            if (!ValidateDesignData())
            {
                // Lists, comma-separated, the HoleIDs that HolePostDto.IsValidToSend rejects, so
                // the user sees which holes are affected.
                var invalidHoles = String.Join(", ", Blast.Holes().OfType<SPHole>().Where(x => !HolePostDto.IsValidToSend(x)).Select(x => x.HoleID));
                var warnUser = MessageBoxEnh.Show(this, String.Join(Environment.NewLine, new[]
                {
                    StrResources.stCosmosExportInvalidDesignData1,
                    String.Join(Environment.NewLine, new[] { invalidHoles }),
                    StrResources.stCosmosExportInvalidDesignData2
                }), StrResources.stWarning, null, MessageBoxIcon.Warning, new[]
                {
                    new MessageBoxEnhButton(StrResources.stCosmosExportDesignOption1, 1, StrResources.stCosmosExportDesignOption1Hint, true, false),
                    new MessageBoxEnhButton(StrResources.stCosmosExportDesignOption2, 2, StrResources.stCosmosExportDesignOption2Hint, false, false),
                    new MessageBoxEnhButton(StrResources.stCosmosExportDesignOption3, 3, StrResources.stCosmosExportDesignOption3Hint, false, true)
                });
                switch (warnUser)
                {
                    case 1: // Update design
                        // Only holes that HoleDesignPostDto rejects are changed. The others keep
                        // their design.
                        foreach (SPHole hole in Blast.Holes().OfType<SPHole>().Where(x => !HoleDesignPostDto.IsValidToSend(x)))
                            HoleDesignPostDto.MakeValidToSend(hole);
                        Blast.IsDirty = true;
                        break;
                    case 3: // Close dialog
                        DialogResult = DialogResult.Cancel;
                        Close();
                        return;
                        // Continue without updating design
                }
            }

            // For incomplete drill data, Continue goes on and Cancel closes the dialog. Any other
            // answer also continues.
            if (!ValidateIncompleteDrillData())
            {
                var warnUser = MessageBoxEnh.Show(this, StrResources.stCosmosExportIncompleteDrillData, StrResources.stWarning, null, MessageBoxIcon.Warning, new[]
                {
                    new MessageBoxEnhButton(StrResources.stContinue, 1, StrResources.stCosmosExportDrillOption1Hint, true, false),
                    new MessageBoxEnhButton(StrResources.stCancel, 2, StrResources.stCosmosExportDrillOption2Hint, false, false)
                });
                switch (warnUser)
                {
                    // Include drill data
                    case 1:
                        break;
                    // Close dialog
                    case 2:
                        DialogResult = DialogResult.Cancel;
                        Close();
                        return;
                }
            }

            // Reached only when neither prompt closed the form.
            InitializeForm();
            UpdateEnabled();
        }

        private void frmExportPlan_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

        /// <summary>
        /// Fetches two site lists at once and merges them. Sites from the "control" list are added
        /// with notControlLite false. Sites that appear only in the "blast_management" list are
        /// added with notControlLite true. For example, control {A} with blast_management {A, B}
        /// gives A (false) and B (true).
        /// </summary>
        private void backgroundWorkerSites_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var taskControlSites = SiteService.GetSiteList(SiteService.SiteListTypes, new[] { "blast_management" });
                var taskControlLiteSites = SiteService.GetSiteList(SiteService.SiteListTypes, new[] { "control" });
                // If either request fails, WaitAll throws an AggregateException, and the catch
                // below passes it to HandleException.
                Task.WaitAll(taskControlSites, taskControlLiteSites);

                // The set keeps a site that is in both lists from being added twice. The
                // control-list entry is the one kept.
                var sites = new HashSet<Guid>();
                // _Sites is rebuilt on every run. field_EditValueChanged reads the same list.
                _Sites.Clear();
                foreach (var site in taskControlLiteSites.Result.Sites)
                {
                    sites.Add(site.Id);
                    _Sites.Add(new SiteListItemEx(site, notControlLite: false));
                }
                foreach (var site in taskControlSites.Result.Sites)
                {
                    if (!sites.Contains(site.Id))
                    {
                        sites.Add(site.Id);
                        _Sites.Add(new SiteListItemEx(site, notControlLite: true));
                    }
                }
                // The merged list is sorted by Name, ascending.
                _Sites.Sort(new DynamicComparer<SiteListItemEx>("Name ASC"));

                // Close wait window
                if (splashScreenManager.IsSplashFormVisible)
                {
                    splashScreenManager.CloseWaitForm();
                }
                SetSites(_Sites, _SelectedSiteID);
            }
            catch (Exception ex)
            {
                IWin32Window parent = this;
                HandleException(ex, true, parent, _SelectedSiteID);
            }
        }

        /// <summary>
        /// Clears the results of any earlier run, then blocks on the upload and its continuation,
        /// so every result field is set before DoWork returns.
        /// </summary>
        private void backgroundWorkerPlans_DoWork(object sender, DoWorkEventArgs e)
        {
            _ExportSuccessful = false;
            _ExportCollarsOutOfBounds = false;
            _ExportException = null;

            // Drill data is uploaded when the drill data option is 0 or 2.
            UploadBlast(_ExportRules, _ExportTolerances, _ExportStrata, _DrillDataExportOption == 0 || _DrillDataExportOption == 2, _ExportSurfaceTieUp, _ExportDeckActuals).ContinueWith(t =>
            {
                // t.Exception is left wrapped in its AggregateException. Is402Exception unwraps
                // such chains.
                Exception exception = t.Exception;
                if (exception == null && t.IsCanceled)
                    exception = new TaskCanceledException();
                    
                // A run that UploadBlast stopped on a ready timeout still counts as successful
                // here. _ExportNotReady records that case separately.
                if (exception == null && !_DuplicatePlanName)
                    _ExportSuccessful = true;

                _ExportException = exception;

                // Close wait window
                if (splashScreenManager.IsSplashFormVisible)
                {
                    splashScreenManager.CloseWaitForm();
                }
            }).Wait();
        }

        /// <summary>
        /// Unwraps nested AggregateExceptions and returns true only for an ApiException with error
        /// code 402 whose ErrorContent is not null.
        /// </summary>
        private bool Is402Exception(Exception exception)
        {
            for (; exception is AggregateException && exception.InnerException != null; exception = exception.InnerException)
            {
            }
            var aex = exception as ApiException;
            if (aex != null && aex.ErrorContent != null)
                return aex.ErrorCode == 402;
            return false;
        }

        /// <summary>
        /// Creates a new plan or updates an existing one, then uploads drill data, surface tie-up,
        /// hole measurements and comments, and may download deck actuals. Each server step waits
        /// for the plan to be ready. On a timeout it sets _ExportNotReady and skips the remaining
        /// steps. API exceptions are passed on to the caller.
        /// </summary>
        private async Task UploadBlast(bool exportRules, bool exportTolerances, bool exportStrata, bool exportDrillData, bool exportSurfaceTieUp, bool exportDeckActuals)
        {
            // Clears the per-run state that the helper steps fill in.
            _ExportNotReady = false;
            _ExistingDrillData = null;
            _ExistingDeckActuals = null;
            _DuplicateCollars = null;
            _DuplicateShotplusCollars = null;

            var referenceDataApi = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            referenceDataApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            // Fetches the site's blast control config on every export. It is applied to the blast
            // only when the server returns one.
            _BlastControlSiteConfig = await referenceDataApi.GetBlastControlConfigAsync(_SelectedSiteID);
            if (_BlastControlSiteConfig != null)
            {
                Blast.SetBlastControlConfig(_BlastControlSiteConfig);
            }

            // Uses the Cosmos id of the design's backfill resource. It falls back to GRID_BACKFILL
            // when the RID is empty, the resource isn't an ExplResource, or it has no CosmosID.
            Guid? backfillID = null;
            if (!String.IsNullOrEmpty(BlastContext.Context.BaseDesignData.BackfillRID))
                backfillID = (BlastContext.Context.Resources.GetResource(BlastContext.Context.BaseDesignData.BackfillRID) as Galmevo.RMLibrary.ExplResource)?.CosmosID;
            if (!backfillID.HasValue)
                backfillID = new Guid(Galmevo.RMLibrary.ExplResource.GRID_BACKFILL);

            // A BlastManagement licence sends the simple payload, which ignores the rules,
            // tolerances, strata and initiator options.
            var plan = (_SiteLicenseType == SiteLicenseType.BlastManagement)
                ? PlanPostDto.FromBlastSimple(Blast)
                : PlanPostDto.FromBlast(Blast, backfillID, exportRules, exportTolerances, exportStrata, _IncludeInitiators);
            // The payload is saved as JSON only when no test configuration is active.
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.None)
                SaveJson("export_plan.json", plan.ToJson());

            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            // Create or update the plan header
            if (_IsNewPlan)
            {
                // For a new plan, the returned id becomes both the blast's PlanID and
                // _SelectedPlanID. WaitForPlanIsReady then polls with that id.
                var planCreated = await planApi.CreatePlanAsync(_SelectedSiteID, plan);

                Blast.BlastHeader.CosmosSettings.PlanID = planCreated.Id;
                Blast.BlastHeader.CosmosSettings.LastDesignUpdateId = planCreated?.DesignUpdateId;
                _SelectedPlanID = planCreated.Id;
                _ExportCollarsOutOfBounds = planCreated.HasDesignCollarsOutOfBounds || planCreated.HasBestAvailableCollarsOutOfBounds;

                // After creation, the server's hole ids are copied to local holes whose HoleID
                // equals the server hole's Name.
                var ready = await WaitForPlanIsReady();
                if (ready)
                {
                    var holeList = await planApi.GetHoleListAsync(_SelectedSiteID, planCreated.Id);
                    foreach (var hole in holeList.Holes)
                    {
                        // If several local holes share a HoleID, only the first gets the server
                        // id.
                        var shotplusHole = Blast.Holes().OfType<SPHole>().FirstOrDefault(x => x.HoleID == hole.Name);
                        if (shotplusHole != null)
                        {
                            AppUtils.LogDebug($"Hole {shotplusHole.HoleID} GUID set to {hole.Id}");
                            shotplusHole.CosmosGuid = hole.Id;
                        }
                    }
                }
                else
                {
                    _ExportNotReady = true;
                    return;
                }
            }
            else
            {
                // For an existing plan, the order is: wait, rename holes, download measurements,
                // wait, update the plan, check for duplicates, wait, and fill in missing hole ids.
                var ready = await WaitForPlanIsReady();
                if (ready)
                {
                    await RenameHolesIfRequired();
                }
                else
                {
                    _ExportNotReady = true;
                    return;
                }

                // The measurements downloaded here are those of the plan before this update is
                // sent.
                await DownloadHoleMeasurements(_SelectedPlanID);

                // UpdatePlanAsync reads PlanID back from the blast header, so it must be set
                // first.
                Blast.BlastHeader.CosmosSettings.PlanID = _SelectedPlanID;

                ready = await WaitForPlanIsReady();
                if (ready)
                {
                    var planUpdated = await planApi.UpdatePlanAsync(_SelectedSiteID, Blast.BlastHeader.CosmosSettings.PlanID, plan);
                    Blast.BlastHeader.CosmosSettings.LastDesignUpdateId = planUpdated?.DesignUpdateId;
                    _ExportCollarsOutOfBounds = planUpdated.HasDesignCollarsOutOfBounds || planUpdated.HasBestAvailableCollarsOutOfBounds;

                    //check for duplicates
                    if (planUpdated.HasDuplicateCollars)
                    {
                        // Duplicate collars are reported only if the plan becomes ready. A timeout
                        // here is not flagged, and the export goes on.
                        ready = await WaitForPlanIsReady();
                        if (ready)
                        {
                            await FindAndReportDuplicateHolesCosmos();
                        }
                    }

                    ready = await WaitForPlanIsReady();
                    if (ready)
                    {
                        var holeList = await planApi.GetHoleListAsync(_SelectedSiteID, _SelectedPlanID);
                        // Only holes that still lack a CosmosGuid are matched by name. Ids already
                        // assigned are kept.
                        foreach (var hole in Blast.Nodes.OfType<SPHole>().Where(x => !x.CosmosGuid.HasValue))
                        {
                            var newHole = holeList.Holes.FirstOrDefault(x => x.Name == hole.HoleID);
                            if (newHole != null)
                            {
                                hole.CosmosGuid = newHole.Id;
                                AppUtils.LogDebug($"Hole {hole.HoleID} GUID set to {newHole.Id}");
                            }
                        }
                    }
                    else
                    {
                        _ExportNotReady = true;
                        return;
                    }
                }
                else
                {
                    _ExportNotReady = true;
                    return;
                }
            }

            if (exportDrillData)
            {
                // For an existing plan, the server's drill data is loaded into _ExistingDrillData
                // before the upload. A new plan has none yet.
                if (!_IsNewPlan)
                {
                    await DownloadDrillData(_SelectedPlanID);
                }

                var ready = await WaitForPlanIsReady();
                if (ready)
                {
                    await UploadDrillingDataPlan();
                }
                else
                {
                    _ExportNotReady = true;
                    return;
                }
            }            

            if (exportSurfaceTieUp)
            {
                var ready = await WaitForPlanIsReady();
                if (ready)
                {
                    await UploadSurfaceTieUp();
                }
                else
                {
                    _ExportNotReady = true;
                    return;
                }
            }            

            // Always upload hole measurements.
            var readyForMeasurements = await WaitForPlanIsReady();
            if (readyForMeasurements)
            {
                // Measurements are uploaded before comments, and both are sent on every export
                // that gets this far.
                await UploadHoleMeasurements();
                await UploadHoleComments();
            }
            else
            {
                _ExportNotReady = true;
                return;
            }

            // Deck actuals are downloaded only for existing plans. As this is the last step, a
            // timeout just sets the flag.
            if (exportDeckActuals && !_IsNewPlan)
            {
                var ready = await WaitForPlanIsReady();
                if (ready)
                {
                    await DownloadDeckActuals(_SelectedPlanID);
                }
                else
                {
                    _ExportNotReady = true;
                }
            }            
        }

        /// <summary>
        /// Polls the plan's ready flag about once a second for up to 150 seconds and returns false
        /// on timeout instead of throwing. A 404 from the check is treated as not ready yet and
        /// polling continues, while any other ApiException propagates to the caller.
        /// </summary>
        private async Task<bool> WaitForPlanIsReady()
        {
            // The splash text is set once for each call, not on each poll.
            if (splashScreenManager.IsSplashFormVisible)
            {
                splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting1);
                splashScreenManager.Invalidate();
            }

            var isReady = false;
            var startTime = DateTime.Now;
            // Elapsed time is checked only before each request, so a request started near 150
            // seconds can finish after the limit.
            while (!isReady && DateTime.Now.Subtract(startTime).TotalSeconds < 150)
            {
                try
                {
                    // A null response counts as not ready.
                    isReady = (await planApi.IsReadyAsync(_SelectedSiteID, _SelectedPlanID))?.IsReady ?? false;
                    Console.WriteLine($"PlanReadyStatus: {isReady}");
                }
                catch(ApiException e)
                {
                    if (e.ErrorCode != 404)
                        throw;
                }

                if (!isReady)
                {
                    // The delay follows only a not-ready result, so a plan that is already ready
                    // returns without waiting.
                    await Task.Delay(1000);
                }
            }

            return isReady;
        }

        /// <summary>
        /// A faulted request is ignored inside the continuation, so awaiting it never throws. In
        /// that case _ExistingDrillData stays null, as UploadBlast reset it.
        /// </summary>
        private async Task DownloadDrillData(Guid planId)
        {
            var drillDataApi = new DrillDataApi(Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            drillDataApi.Configuration.AccessToken = Cosmos.Authentication.CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            await drillDataApi.GetDrillDataForPlanAsync(_SelectedSiteID, planId).ContinueWith(t =>
            {
                if (t.Exception == null)
                {
                    _ExistingDrillData = t.Result;
                    // The downloaded drill data is saved only when data came back and no test
                    // configuration is active.
                    if (_ExistingDrillData != null && AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.None)
                        SaveJson("import_drilldata.json", _ExistingDrillData.ToJson());
                }
            });            
        }
    }
}
