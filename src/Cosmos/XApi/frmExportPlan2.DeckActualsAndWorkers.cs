/*
 * Handles the export form's traffic with the external plan API. It uploads the surface tie-up and
 * deck actuals, downloads existing deck actuals, checks the plan licence and loads site products.
 * The BackgroundWorker DoWork handlers start async tasks and return without waiting for them.
 * Their ContinueWith callbacks store any failure in _ExportException, set
 * _HasNotBlastControlLicence on a 402 error and close the splash wait form. Both uploads treat an
 * API 503 as "plan not ready": they set _ExportNotReady, log the error details and return
 * normally. When no test configuration is active, request and response JSON is copied next to the
 * blast file through SaveJson.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.Products.Contracts.Get;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using SPCosmos.Classes;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, IFormTranslationCheck
    {
        private async Task UploadSurfaceTieUp()
        {
            var surfaceTieUpPayload = new SurfaceTieUpPostDto(Blast);
            // The post body is built from the payload object made on the line above, so both come
            // from the same Blast state.
            var surfaceTieUpPost = SurfaceTieUpPostDto.FromBlast(surfaceTieUpPayload);

            //  Save to Json
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.None)
            {
                // The JSON dump happens before the HasData check, so the file is written even when
                // there is nothing to upload.
                SaveJson("export_surfacetieup.json", surfaceTieUpPost.ToJson());
            }

            if (!surfaceTieUpPayload.HasData())
            {
                return;
            }

            // A new client is created on each call; its base address comes from the configured
            // external API URI and its token from the active login.
            var target = new SurfaceTieUpApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            target.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting3);
            splashScreenManager.Invalidate();
            try
            {
                await target.UpsertSurfaceTieUpAsync(_SelectedSiteID, Blast.BlastHeader.CosmosSettings.PlanID, surfaceTieUpPost);
            }
            catch (Exception ex)
            {
                // Unwraps nested AggregateException layers so the switch below sees the underlying
                // ApiException.
                while (ex is AggregateException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                switch (ex)
                {
                    // A 503 is not rethrown. ErrorContent is read as dynamic JSON with code,
                    // message and an errors array whose items each carry a message. Each of these
                    // becomes one line of the logged warning.
                    case Galmevo.SPCosmos.Client.ApiException apiException when apiException.ErrorCode == 503:
                        {
                            _ExportNotReady = true;

                            var sb = new StringBuilder();
                            dynamic errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject(apiException.ErrorContent);
                            sb.AppendLine(string.Format("Error code: {0}", errorObject.code));
                            sb.AppendLine(string.Format("Error message: {0}", errorObject.message));
                            foreach (var error in errorObject.errors)
                            {
                                sb.AppendLine(error.message.Value);
                            }

                            AppUtils.LogWarning(sb.ToString(), null);
                            // Returning normally lets the caller carry on; only _ExportNotReady
                            // reports that the upload did not happen.
                            return;
                        }
                    default:
                        // A bare throw rethrows the exception originally caught, so a wrapping
                        // AggregateException is rethrown as it was, not the unwrapped inner one.
                        throw;
                }
            }
        }

        private async Task DownloadDeckActuals(Guid planId)
        {
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            // Cleared first so that a failed or cancelled download leaves it null rather than
            // holding the previous plan's holes.
            _ExistingDeckActuals = null;

            // Errors are handled inside the continuation, so awaiting it completes normally unless
            // HandleException itself throws.
            await planApi.GetHolesForPlanAsync(_SelectedSiteID, planId).ContinueWith(t =>
            {
                Exception error = t.Exception;
                // A cancelled task has no Exception, so one is created to send cancellation
                // through the same error path.
                if (error == null && t.IsCanceled)
                {
                    error = new TaskCanceledException();
                }

                if (error == null)
                {
                    _ExistingDeckActuals = t.Result;
                    if (_ExistingDeckActuals != null && AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.None)
                    {
                        SaveJson("import_deckactuals.json", _ExistingDeckActuals.ToJson());
                    }
                }

                if (error != null)
                {
                    // The wait form is closed before HandleException is called with the site and
                    // plan context.
                    splashScreenManager.CloseWaitForm();

                    HandleException(error, true, this, _SelectedSiteID, _SelectedSiteName, _SelectedPlanName);
                }
            });
        }

        /// <summary>
        /// Sends deck actuals in batches of DECKS_BATCH_SIZE. Null or empty input returns before
        /// the splash text changes or any request is made.
        /// </summary>
        private async Task UploadDeckActuals(ActualDeckArrayPost deckActuals)
        {
            if (deckActuals == null || deckActuals.ActualDecks.Count == 0)
            {
                return;
            }

            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            var target = new DeckActualsApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            target.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting4);
            splashScreenManager.Invalidate();
            try
            {
                var index = 0;
                // Example with a batch size of 100 and 250 decks: indexes 0, 100 and 200 send 100,
                // 100 and 50 records. Skip(300) is then empty and the loop breaks.
                var batchSize = DECKS_BATCH_SIZE;
                // The loop ends when a batch comes back empty, or when the plan does not become
                // ready in time, which marks the export as not ready.
                while (true)
                {
                    // Readiness is checked before every batch, including the pass that only finds
                    // the list exhausted.
                    var available = await WaitForPlanIsReady();
                    if (available)
                    {
                        // The query is deferred, so Any and ToList each enumerate it, and every
                        // pass skips from the start of the list.
                        var query = deckActuals.ActualDecks.Skip(index).Take(batchSize);
                        if (!query.Any())
                        {
                            break;
                        }

                        var records = query.ToList();
                        await target.ImportActualDecksAsync(
                            _SelectedSiteID,
                            Blast.BlastHeader.CosmosSettings.PlanID,
                            ActualDeckArrayPostDto.FromRecords(records));

                        index += batchSize;
                    }
                    else
                    {
                        // If the plan never becomes ready, the remaining batches are not sent and
                        // the export is flagged as not ready.
                        _ExportNotReady = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                while (ex is AggregateException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }

                switch (ex)
                {
                    case Galmevo.SPCosmos.Client.ApiException apiException when apiException.ErrorCode == 503:
                        {
                            _ExportNotReady = true;

                            var sb = new StringBuilder();
                            dynamic errorObject = Newtonsoft.Json.JsonConvert.DeserializeObject(apiException.ErrorContent);
                            sb.AppendLine(string.Format("Error code: {0}", errorObject.code));
                            sb.AppendLine(string.Format("Error message: {0}", errorObject.message));
                            foreach (var error in errorObject.errors)
                            {
                                sb.AppendLine(error.message.Value);
                            }

                            AppUtils.LogWarning(sb.ToString(), null);
                            return;
                        }

                    default:
                        throw;
                }
            }
        }

        /// <summary>
        /// Requests the plan list filtered by the selected site and plan name. Callers catch a 402
        /// from this call to detect a missing licence.
        /// </summary>
        private async Task<PlanList> CheckLicence()
        {
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            return await planApi.GetPlanListAsync(
                _SelectedSiteID,
                null,
                _SelectedPlanName,
                true,
                true);
        }

        /// <summary>
        /// Starts the site product load and the licence check at the same time. The handler returns
        /// at once, and results arrive through the continuations.
        /// </summary>
        private void backgroundWorkerProducts_DoWork(object sender, DoWorkEventArgs e)
        {
            const bool isServerError = true;

            var taskSiteProducts = GetSiteReferenceData().ContinueWith(t =>
            {
                Exception error = t.Exception;
                if (error == null && t.IsCanceled)
                {
                    error = new TaskCanceledException();
                }

                if (error == null)
                {
                    // A failed product load leaves _SiteProducts unchanged and reports the error
                    // through HandleException instead of _ExportException.
                    _SiteProducts = t.Result;
                    if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.None)
                    {
                        SaveJson("import_products.json", _SiteProducts.ToJson());
                    }
                }

                if (error != null)
                {
                    HandleException(error, isServerError, this, _SelectedSiteID, _SelectedSiteName, _SelectedPlanName);
                }
            });

            // Reset before the check so a flag from an earlier run does not persist when the
            // licence is now valid.
            _HasNotBlastControlLicence = false;
            var taskCheckLicence = CheckLicence().ContinueWith(t =>
            {
                Exception error = t.Exception;
                if (error == null && t.IsCanceled)
                {
                    error = new TaskCanceledException();
                }

                // Overwritten with the licence-check outcome, including null on success.
                _ExportException = error;
                if (Is402Exception(error))
                {
                    _HasNotBlastControlLicence = true;
                }
            });

            // Waits on the two continuations, so the splash closes only after both handlers have
            // run. The visibility check avoids closing an already closed form.
            Task.WhenAll(taskSiteProducts, taskCheckLicence).ContinueWith(t =>
            {
                if (splashScreenManager.IsSplashFormVisible)
                {
                    splashScreenManager.CloseWaitForm();
                }
            });
        }

        /// <summary>
        /// Sets _IsQuarry as a side effect before fetching products. If the site request fails, the
        /// products are never requested.
        /// </summary>
        private async Task<SiteProductsArray> GetSiteReferenceData()
        {
            var referenceApi = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            referenceApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            var site = await referenceApi.GetSiteAsync(_SelectedSiteID);
            _IsQuarry = site.Type == SiteType.Quarry;

            return await Galmevo.SPCosmos.Services.ProductService.GetProducts(_SelectedSiteID);
        }

        private void backgroundWorkerDeckActuals_DoWork(object sender, DoWorkEventArgs e)
        {
            // A missing or wrongly typed argument becomes null, and UploadDeckActuals then returns
            // without uploading.
            var deckActuals = e.Argument as ActualDeckArrayPost;
            UploadDeckActuals(deckActuals).ContinueWith(t =>
            {
                Exception error = t.Exception;
                if (error == null && t.IsCanceled)
                {
                    error = new TaskCanceledException();
                }

                // Records the upload outcome, null on success. The wait form is then closed
                // whatever the result.
                _ExportException = error;
                splashScreenManager.CloseWaitForm();
            });
        }

        private void SaveJson(string filename, string json)
        {
            // Files go into the directory of the blast file. Nothing is written when the blast has
            // no file name or that directory does not exist.
            if (!string.IsNullOrEmpty(Blast.FileName) && System.IO.Directory.Exists(Path.GetDirectoryName(Blast.FileName)))
            {
                try
                {
                    File.WriteAllText(Path.Combine(Path.GetDirectoryName(Blast.FileName), filename), json);
                }
                catch
                {
                    //  Ignore any exceptions as we are only dumping a file.
                }
            }
        }

        private void backgroundWorkerPlanPreparation_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared before validation so only a 402 from this run sets it again.
            _HasNotBlastControlLicence = false;

            AsyncValidatePlan().ContinueWith(t =>
            {
                Exception error = t.Exception;
                if (error == null && t.IsCanceled)
                {
                    error = new TaskCanceledException();
                }

                // The error is stored first, then the splash is closed if it is still showing, and
                // a 402 finally marks the missing licence.
                _ExportException = error;

                if (splashScreenManager.IsSplashFormVisible)
                {
                    splashScreenManager.CloseWaitForm();
                }

                if (Is402Exception(error))
                {
                    _HasNotBlastControlLicence = true;
                }
            });
        }
    }
}
