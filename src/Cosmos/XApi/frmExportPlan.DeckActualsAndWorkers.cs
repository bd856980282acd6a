/*
 * Exchanges export data for the selected site and plan with the external API. It uploads surface
 * tie-ups and deck actuals, downloads the deck actuals already on the plan, checks the licence
 * through a plan-list request, and loads site reference data and products. Each call builds a
 * fresh API client from the external API base URI and the active login's access token. The
 * background-worker handlers only start these tasks and return. Their ContinueWith callbacks later
 * record the outcome in _ExportException, _HasNotBlastControlLicence, _ExportNotReady or
 * _SiteProducts, and close the splash wait form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.PlanLob.Contracts.Post;
using Cosmos.Products.Contracts.Get;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Galmevo.SPCosmos.Services;
using SPCosmos.Classes;

namespace Cosmos.XApi
{
    public partial class frmExportPlan : XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        private async Task UploadSurfaceTieUp()
        {
            var dto = new SurfaceTieUpPostDto(Blast);
            // The payload is built before the HasData check, so in Debug the JSON file is written
            // even when there is nothing to send.
            var newTieUp = SurfaceTieUpPostDto.FromBlast(dto);
            if (Calnoza.WinForms.AppUtils.AppTestConfiguration == Calnoza.WinForms.AppUtils.TestConfiguration.Debug)
            {
                SaveJson("export_surfacetieup.json", newTieUp.ToJson());
            }

            // With no tie-ups, no client is created, the wait form text is not changed, and
            // _ExportNotReady keeps its current value.
            if (!dto.HasData())
            {
                // no surface tie ups, no need to call API
                return;
            }

            var surfaceTieUpApi = new SurfaceTieUpApi(
                basePath: Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            surfaceTieUpApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting3);
            splashScreenManager.Invalidate();

            try
            {
                await surfaceTieUpApi.UpsertSurfaceTieUpAsync(_SelectedSiteID, Blast.BlastHeader.CosmosSettings.PlanID, newTieUp);
            }
            catch (Exception ex)
            {
                // Unwraps nested AggregateExceptions down to the innermost exception, so an
                // ApiException raised inside a task is still recognised by the 503 check.
                while (ex is AggregateException && ex.InnerException != null)
                    ex = ex.InnerException;

                // A 503 is treated as "plan not ready yet" rather than a failure. The flag is set,
                // and the error body's code, message and the message of each property under errors
                // are logged as a warning. Any other exception is rethrown with its stack intact.
                if (ex is ApiException error1 && error1.ErrorCode == 503)
                {
                    // it's already wait forms, let's continue like we got a 200
                    _ExportNotReady = true;

                    var sb = new StringBuilder();
                    dynamic err = Newtonsoft.Json.JsonConvert.DeserializeObject(error1.ErrorContent);
                    sb.AppendLine($"Error code: {err.code}");
                    sb.AppendLine($"Error message: {err.message}");
                    foreach (var item in err.errors)
                    {
                        sb.AppendLine(item.Value.message);
                    }

                    Calnoza.WinForms.AppUtils.LogWarning(sb.ToString());
                }
                else
                {
                    throw;
                }
            }
        }

        private async Task DownloadDeckActuals(Guid planId)
        {
            var plansApi = new PlanApi(
                basePath: Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            plansApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            // Cleared first, so a failed or cancelled download leaves null instead of data from an
            // earlier plan.
            _ExistingDeckActuals = null;

            // The continuation runs on success, fault and cancellation alike, and it observes any
            // fault itself. API errors therefore reach HandleException instead of propagating to
            // the caller of this method.
            await plansApi.GetHolesForPlanAsync(_SelectedSiteID, planId)
                .ContinueWith(t =>
                {
                    var exception = t.Exception;
                    // A cancelled task has a null Exception, so a TaskCanceledException is
                    // substituted to make cancellation go through the same error path.
                    if (exception == null && t.IsCanceled)
                        exception = new TaskCanceledException();
                    if (exception == null)
                    {
                        _ExistingDeckActuals = t.Result;
                        if (_ExistingDeckActuals != null && Calnoza.WinForms.AppUtils.AppTestConfiguration == Calnoza.WinForms.AppUtils.TestConfiguration.Debug)
                        {
                            SaveJson("import_deckactuals.json", _ExistingDeckActuals.ToJson());
                        }
                    }

                    if (exception != null)
                    {
                        // The wait form is closed before the alert so the alert is not hidden
                        // behind it.
                        splashScreenManager.CloseWaitForm();
                        var w32 = (IWin32Window)this;
                        // Retry not allowed because the alert will be popup twice on the screen if user click "Retry" button
                        HandleException(
                            exception,
                            isServerError: true,
                            owner: w32,
                            _SelectedSiteID,
                            _SelectedSiteName,
                            _SelectedPlanName,
                            retryAllowed: false);
                    }
                });
        }

        private async Task UploadDeckActuals(ActualDeckArrayPost deckActuals)
        {
            // Both a null argument and an empty deck list return before any client is built or the
            // wait form text changes.
            if (deckActuals is null)
            {
                // no decks holes to upload
                return;
            }

            if (deckActuals.ActualDecks.Count == 0)
            {
                return;
            }

            var plansApi = new PlanApi(
                basePath: Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            plansApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            var deckActualsApi = new DeckActualsApi(
                basePath: Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            deckActualsApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting4);
            splashScreenManager.Invalidate();

            try
            {
                // user can't perform two crew plan exports at the same time
                // and with fast internet it might happen that a site crew was changed right before this export
                // in such case, we have to wait until the proccess finished.
                var skip = 0;
                var batchSize = DECKS_BATCH_SIZE;

                // Each pass sends one slice of the decks. For example, with 250 decks and a batch
                // size of 100, the passes send 100, 100 and 50 (skip 0, 100, 200), and at skip 300
                // the slice is empty and the loop ends.
                while (true)
                {
                    // Readiness is checked again before every batch, because a site crew change
                    // can start between batches. When the plan does not become ready in time, the
                    // export is marked as not ready and the loop ends.
                    var planIsReady = await WaitForPlanIsReady(plansApi);

                    if (planIsReady)
                    {

                        // Skip/Take is lazy, so the slice is enumerated once by Any and again by
                        // ToList.
                        var batch = deckActuals.ActualDecks
                            .Skip(skip)
                            .Take(batchSize);

                        // An empty batch means every deck has been sent.
                        if (!batch.Any())
                        {
                            break;
                        }

                        await deckActualsApi.ImportActualDecksAsync(
                            _SelectedSiteID,
                            this.Blast.BlastHeader.CosmosSettings.PlanID,
                            ActualDeckArrayPostDto.FromRecords(batch.ToList()));

                        // Advances by the full batch size, not by the number sent, so a short
                        // final batch is followed by one empty pass that ends the loop.
                        skip += batchSize;
                    }
                    else
                    {
                        // Batches already sent stay on the server; only the remaining decks are
                        // skipped.
                        _ExportNotReady = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                while (ex is AggregateException && ex.InnerException != null)
                    ex = ex.InnerException;

                // Same 503 handling as the surface tie-up upload: the export is marked not ready
                // and the error details are logged, not thrown.
                if (ex is ApiException error1 && error1.ErrorCode == 503)
                {
                    // it's already wait forms, let's continue like we got a 200
                    _ExportNotReady = true;

                    var sb = new StringBuilder();
                    dynamic err = Newtonsoft.Json.JsonConvert.DeserializeObject(error1.ErrorContent);
                    sb.AppendLine($"Error code: {err.code}");
                    sb.AppendLine($"Error message: {err.message}");
                    foreach (var item in err.errors)
                    {
                        sb.AppendLine(item.Value.message);
                    }

                    Calnoza.WinForms.AppUtils.LogWarning(sb.ToString());
                }
                else
                {
                    throw;
                }
            }
        }

        private async Task<PlanList> CheckLicence()
        {
            var plansApi = new PlanApi(Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            plansApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            // The caller looks for a 402 from this request to detect a missing blast control
            // licence. Only the plan list is returned.
            var plansList = await plansApi.GetPlanListAsync(_SelectedSiteID, null, _SelectedPlanName, true, true);
            return plansList;
        }

        private void backgroundWorkerProducts_DoWork(object sender, DoWorkEventArgs e)
        {
            // Always true here, so any failure from the reference-data task is reported to
            // HandleException as a server error.
            var isServerError = true;
            // The reference-data task and the licence check are started together and run
            // concurrently.
            var getSiteReferenceDataTask = GetSiteReferenceData().ContinueWith(t =>
            {
                var exception = t.Exception;
                if (exception == null && t.IsCanceled)
                    exception = new TaskCanceledException();
                if (exception == null)
                {
                    // _SiteProducts is assigned only on success; on failure it keeps its previous
                    // value.
                    _SiteProducts = t.Result;
                    if (Calnoza.WinForms.AppUtils.AppTestConfiguration == Calnoza.WinForms.AppUtils.TestConfiguration.Debug)
                    {
                        SaveJson("import_products.json", _SiteProducts.ToJson());
                    }
                }

                if (exception != null)
                {
                    var w32 = (IWin32Window)this;
                    // Retry not allowed because the alert will be popup twice on the screen if user click "Retry" button
                    HandleException(
                        exception,
                        isServerError,
                        w32,
                        _SelectedSiteID,
                        _SelectedSiteName,
                        _SelectedPlanName,
                        retryAllowed: false);
                }
            });

            // Reset before the check so a result from an earlier run does not carry over.
            _HasNotBlastControlLicence = false;
            var checkLicenceTask = CheckLicence().ContinueWith(t =>
                {
                    var exception = t.Exception;
                    if (exception == null && t.IsCanceled)
                        exception = new TaskCanceledException();

                    // Overwritten with the licence-check outcome, null on success. Failures from
                    // the reference-data task go to HandleException instead and are not stored
                    // here.
                    _ExportException = exception;

                    if (Is402Exception(exception))
                    {
                        // Without blast control licence, it can't call the endpoint /blasts/site/{siteId}/plans?isCompleted=true&isDeleted=true
                        // It will return 402
                        _HasNotBlastControlLicence = true;
                    }
                });

            // Waits for both continuations before closing the wait form. The visibility check
            // skips the close when no wait form is showing.
            Task.WhenAll(getSiteReferenceDataTask, checkLicenceTask).ContinueWith(t =>
            {
                if (splashScreenManager.IsSplashFormVisible)
                    splashScreenManager.CloseWaitForm();
            });
        }

        private async Task<SiteProductsArray> GetSiteReferenceData()
        {
            var referenceDataApi = new ReferenceDataApi(basePath: Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            referenceDataApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            var site = await referenceDataApi.GetSiteAsync(_SelectedSiteID);
            // _IsQuarry is set as a side effect before the products are fetched. If GetSiteAsync
            // throws, no products are requested.
            _IsQuarry = site.Type == SiteType.Quarry;

            return await ProductService.GetProducts(_SelectedSiteID);
        }

        private void backgroundWorkerDeckActuals_DoWork(object sender, DoWorkEventArgs e)
        {
            // The `as` cast turns an argument of any other type into null, which makes
            // UploadDeckActuals return without doing anything.
            UploadDeckActuals(e.Argument as ActualDeckArrayPost)
                .ContinueWith(t =>
                {
                    var exception = t.Exception;
                    if (exception == null && t.IsCanceled)
                        exception = new TaskCanceledException();

                    // Stays null when the plan was not ready, because the 503 and timeout paths do
                    // not throw. Callers also need _ExportNotReady to tell a complete upload from
                    // a partial one.
                    _ExportException = exception;

                    // Closed without a visibility check, unlike the other workers.
                    splashScreenManager.CloseWaitForm();
                });
        }

        private void SaveJson(string filename, string json)
        {
            // Writes only when the blast has a file name whose directory exists; the JSON file
            // goes next to the blast file. Write errors are swallowed so a debug dump never
            // interrupts the export.
            if (!string.IsNullOrEmpty(this.Blast.FileName) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(this.Blast.FileName)))
            {
                try
                {
                    System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.Blast.FileName), filename), json);
                }
                catch { }
            }

        }
        private void backgroundWorkerPlanPreparation_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reset before preparation starts; the continuation sets it again only when
            // PrepareBlast fails with a 402.
            _HasNotBlastControlLicence = false;
            PrepareBlast().ContinueWith(t =>
                {
                    var exception = t.Exception;
                    if (exception == null && t.IsCanceled)
                        exception = new TaskCanceledException();

                    // Holds the preparation failure, or null on success. The wait form is closed
                    // before the 402 check.
                    _ExportException = exception;

                    if (splashScreenManager.IsSplashFormVisible)
                        splashScreenManager.CloseWaitForm();

                    if (Is402Exception(exception))
                    {
                       _HasNotBlastControlLicence = true;
                    }
                });
        }
    }
}
