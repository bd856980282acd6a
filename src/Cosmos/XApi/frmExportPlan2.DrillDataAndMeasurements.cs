/*
 * Uploads a blast's drill data and hole measurements to the remote plan service, and downloads the
 * plan's last design update id and hole measurements changed since the blast's last full update.
 * Both uploads send records in batches of 1000 and call WaitForPlanIsReady before each batch.
 * UploadDrillingDataPlan builds the records from Blast and _ExistingDrillData and hands them to
 * UploadDrillDataBatches, which sends each batch through UploadDrillData. A 503 from the service,
 * or a plan that never becomes ready, sets the shared _ExportNotReady flag and is logged instead
 * of shown to the user. The two download methods swallow failed requests, so a failed request
 * leaves the previous state in place.
 */
using System;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;
using System.Linq;
using System.Collections.Generic;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using SPCosmos.Classes;
using HoleMeasurementApi = Galmevo.SPCosmos.Api.HoleMeasurementApi;
using PlanApi = Galmevo.SPCosmos.Api.PlanApi;
using System.Threading.Tasks;
using System.Text;
using System.Windows.Forms;
using Cosmos.Contracts.Api;
using System.Diagnostics.CodeAnalysis;
using ApiException = Galmevo.SPCosmos.Client.ApiException;
using HttpWebResponse = System.Net.HttpWebResponse;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, IFormTranslationCheck
    {
        #region Uplaod drilling data

        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private async Task UploadDrillingDataPlan()
        {
            var drillPlan = DrillDataPostArrayDto.FromBlast(Blast, _ExistingDrillData);
            // The test dump is written before the empty check, so an empty export still produces a
            // file.
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Cosmos)
                SaveJson("export_drilldata.json", drillPlan.ToJson());
            // Returning here means the wait form text is not changed and no request is sent when
            // there is nothing to upload.
            if (drillPlan.DrillData.Count == 0)
                    return;

            splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting2);
            splashScreenManager.Invalidate();

            try
            {
                // The continuation sees both faults and cancellation, so the await itself does not
                // throw for them; only a 503, which the continuation rethrows, reaches the catch below.
                await UploadDrillDataBatches(drillPlan.DrillData)
                .ContinueWith(t =>
                {
                    var ex = t.Exception;

                    // A cancelled task has no Exception, so cancellation is wrapped in an
                    // AggregateException and then reported like any other failure.
                    if (ex == null && t.IsCanceled)
                        ex = new AggregateException(new TaskCanceledException());

                    if (ex == null)
                    {

                        foreach (var drillDataRecord in drillPlan.DrillData)
                        {
                            SPHole hole = null;
                            string holeId = drillDataRecord.HoleName;
                            if (drillDataRecord.RedrillOf == null)
                            {
                                hole = Blast.FindHoleByID(holeId) as SPHole;
                            }
                            else
                            {
                                int rPos = holeId.LastIndexOf('R');
                                if (rPos == -1)
                                    hole = Blast.FindHoleByID(holeId) as SPHole;
                                else
                                {
                                    var redrillNumStr = holeId.Substring(rPos+1);
                                    int redrillNum;
                                    if (int.TryParse(redrillNumStr, out redrillNum))
                                    {
                                        holeId = holeId.Substring(0, rPos);
                                        hole = Blast.Holes()
                                            .OfType<SPHole>()
                                            .Where(x => x.HoleID == holeId && x.RedrillNum == redrillNum)
                                            .FirstOrDefault();
                                    }
                                }
                            }
                        }
                    }
                    
                    // Faults can arrive as AggregateExceptions nested inside one another, so the
                    // chain is followed down to the first exception that is not an aggregate
                    // before its status code is checked.
                    Exception inner = ex;
                    while (inner is AggregateException && inner.InnerException != null) inner = inner.InnerException;
                    // Rethrowing a 503 from the continuation faults the awaited task, which sends
                    // it to the catch block instead of the error dialog.
                    if (inner is ApiException unavailable && unavailable.ErrorCode == 503) throw unavailable;

                    if (ex != null)
                    {
                        // The wait form is closed before the error is shown, so it cannot stay on
                        // top of the error dialog. The continuation runs on a pool thread, so both
                        // are done on the UI thread.
                        InvokeOnUiThread(() =>
                        {
                            splashScreenManager.CloseWaitForm();
                            var owner = (IWin32Window)this;
                            HandleException(ex, true, owner, _SelectedSiteID, _SelectedSiteName, _SelectedPlanName);
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                // This unwraps the aggregate chain the same way the continuation does, so the 503
                // check sees the ApiException itself.
                while (ex is AggregateException && ex.InnerException != null)
                    ex = ex.InnerException;
                var apiException = ex as Galmevo.SPCosmos.Client.ApiException;
                if (apiException != null && apiException.ErrorCode == 503)
                {
                    _ExportNotReady = true;
                    var sb = new StringBuilder();
                    // The error body is read as JSON with a code, a message and an errors array
                    // whose items each carry a message, and all of these go into one warning.
                    dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(apiException.ErrorContent);
                    sb.AppendLine(string.Format("Error code: {0}", json.code));
                    sb.AppendLine(string.Format("Error message: {0}", json.message));
                    foreach (dynamic error in (System.Collections.IEnumerable) json.errors)
                    {
                        sb.AppendLine(error.message.Value);
                    }
                    AppUtils.LogWarning(sb.ToString());
                    // The 503 is logged and not shown, and the method returns normally with
                    // _ExportNotReady set.
                    return;
                }
                else
                {
                    // Any other exception is rethrown with its original stack trace.
                    throw;
                }
            }
        }

        private async Task UploadDrillDataBatches(IEnumerable<DrillDataPost> drillData)
        {
            // The shared planApi client is given the current access token, just as the new drill
            // data client is.
            planApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            var drillDataApi = new DrillDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            drillDataApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            int skip = 0;
            const int batchSize = 1000;
            // The loop ends when a batch comes back empty, or when the plan does not become ready
            // in time, which marks the export as not ready.
            while (true)
            {
                var ready = await WaitForPlanIsReady();
                if (ready)
                {
                    // Skip and Take read the source again on each pass. With 2500 records the
                    // batches start at 0, 1000 and 2000, the last holding 500 records. The batch
                    // at 3000 is empty and ends the loop, but a readiness check still runs before
                    // that empty batch.
                    var batch = drillData.Skip(skip).Take(batchSize);
                    if (!batch.Any()) break;
                    await UploadDrillData(drillDataApi, batch);
                    skip += batchSize;
                }
                else
                {
                    _ExportNotReady = true;
                    return;
                }
            }
        }

        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private async Task UploadDrillData(DrillDataApi drillDataApi, IEnumerable<DrillDataPost> drillData)
        {
            // The description is refreshed only while the wait form is shown, so a batch upload
            // never opens the form.
            if (splashScreenManager.IsSplashFormVisible)
            {
                splashScreenManager.SetWaitFormDescription(StrResources.stCosmosExporting2);
                splashScreenManager.Invalidate();
            }
            try
            {
                // The batch is turned into a list so the lazy Skip and Take query is read only
                // once for the request body.
                await drillDataApi.ImportDrillDataAsync(_SelectedSiteID, _SelectedPlanID,
                    DrillDataPostArrayDto.FromRecords(drillData.ToList()));
            }
            catch (Exception ex)
            {
                while (ex is AggregateException && ex.InnerException != null)
                    ex = ex.InnerException;
                var apiException = ex as Galmevo.SPCosmos.Client.ApiException;
                // A 503 on one batch is logged and then passed on, so the upload stops instead of
                // going on to the next batch.
                if (apiException != null && apiException.ErrorCode == 503)
                {
                    _ExportNotReady = true;
                    var sb = new StringBuilder();
                    dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(apiException.ErrorContent);
                    sb.AppendLine(string.Format("Error code: {0}", json.code));
                    sb.AppendLine(string.Format("Error message: {0}", json.message));
                    foreach (dynamic error in (System.Collections.IEnumerable)json.errors)
                    {
                        // Unlike the log in UploadDrillingDataPlan, this log also records each
                        // error's displayResourceName.
                        sb.AppendLine(string.Format("Resource name: {0}", error.displayResourceName.Value));
                        sb.AppendLine(error.message.Value);
                    }
                    AppUtils.LogWarning(sb.ToString());
                    throw;
                }
                else
                {
                    throw;
                }
            }
        }

        private async Task DownloadDesignUpdateId(Guid planId)
        {
            // If the request fails, the continuation skips the assignment, so _LastDesignUpdateId
            // keeps its earlier value and the caller sees no exception.
            await planApi.GetPlanAsync(_SelectedSiteID, planId)
                .ContinueWith(t =>
                {
                    if (t.Exception == null)
                    {
                        _LastDesignUpdateId = t.Result.LastDesignUpdateId;
                    }
                });
        }

        private async Task DownloadHoleMeasurements(Guid planId)
        {
            // query download api and update blast holes if any
            var holeMeasurementApi = new HoleMeasurementApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            holeMeasurementApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;

            // read last updated timestamp
            DateTime lastUpdateUtc = Blast.BlastHeader.CosmosSettings?.LastFullUpdateUtc ?? DateTime.MinValue;
            // A full update less than 5 minutes old moves the query start back to 10 minutes
            // before now. For example, a last update 2 minutes ago gives a query from 10 minutes
            // ago instead. A missing timestamp stays at DateTime.MinValue and is not changed here.
            if ((DateTime.UtcNow - lastUpdateUtc).TotalMinutes < 5)
            {
                // note: use 10 mins for ensuring hole measurements are not missed on sync
                lastUpdateUtc = DateTime.UtcNow.AddMinutes(-10);
            }

            // DateTime.MinValue marks "no earlier update", and in that case null is sent in place
            // of a timestamp.
            await holeMeasurementApi.GetHoleMeasurementsForPlanAsync(_SelectedSiteID, planId, lastUpdateUtc == DateTime.MinValue ? (DateTime?)null : lastUpdateUtc)
                .ContinueWith(t =>
                {
                    // A failed download is dropped without a message, and the blast keeps its
                    // current measurements.
                    if (t.Exception != null)
                        return;
                    var imp = t.Result;
                    if (imp != null)
                    {
                        // The import runs inside the continuation, after the request has finished.
                        Blast.ImportHoleMeasurements(imp);
                    
                        if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Cosmos)
                            SaveJson("import_measurement.json", imp.ToJson());
                    }
                });
        }

        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        private async Task UploadHoleMeasurements()
        {
            // The test dump is written before the empty check, so it is produced even when there
            // is nothing to send.
            var holeMeasurements = HoleMeasurementPostArrayDto.GetMeasurementData(Blast);
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Cosmos)
                SaveJson("export_measurement.json", HoleMeasurementPostArrayDto.FromMeasurements(holeMeasurements).ToJson());
            if (!holeMeasurements.Any())
                return;

            var holeMeasurementApi = new HoleMeasurementApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            holeMeasurementApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;
            int skip = 0;
            const int batchSize = 1000;
            // This uses the same batching as UploadDrillDataBatches: a readiness wait before each
            // batch of 1000, and an empty batch ends the loop.
            while (true)
            {
                var ready = await WaitForPlanIsReady();
                if (ready)
                {
                    var batch = holeMeasurements.Skip(skip).Take(batchSize);
                    if (!batch.Any()) break;
                    // This calls the overload that takes the client and a single batch, so each
                    // batch is its own request.
                    await UploadHoleMeasurements(holeMeasurementApi, batch);
                    skip += batchSize;
                }
                else
                {
                    // Break has the same effect here as the return in the drill data loop, because
                    // no code follows the loop.
                    _ExportNotReady = true;
                    break;
                }
            }
        }

        #endregion
    }
}
