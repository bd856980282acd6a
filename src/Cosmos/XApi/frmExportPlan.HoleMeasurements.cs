using Calnoza.WinForms;
using C5;
using Cosmos.Authentication;
using Cosmos.ExternalApi;
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.Products.Contracts;
using Cosmos.Products.Contracts.Get;
using Cosmos.SiteConfig.Contracts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWizard;
using Newtonsoft.Json;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Classes;
using Galmevo.SPCosmos.Client;
using SPCosmos.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace Cosmos.XApi
{
    public partial class frmExportPlan : XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        private async Task UploadDrillData(DrillDataApi drillDataApi, IEnumerable<DrillDataPost> drillData)
        {
            // The wait-form text is only updated when the splash screen is showing, so calls
            // without a splash form skip it.
            if (splashScreenManager.IsSplashFormVisible)
            {
                splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stCosmosExporting2);
                splashScreenManager.Invalidate();
            }

            try
            {
                // The records are materialised into a list before being packed into a single
                // request.
                await drillDataApi.ImportDrillDataAsync(_SelectedSiteID, _SelectedPlanID, DrillDataPostArrayDto.FromRecords(drillData.ToList()));
            }
            catch (Exception e)
            {
                // in case the exception contains an `AggregateException` wrapper, search through the inner exceptions to find an `ApiException`
                while (e is AggregateException && e.InnerException != null)
                {
                    e = e.InnerException;
                }

                // if the exception is a 503 "Service Unavailable", assume that it's due to the plan still being in the process of importing, 
                // and prompt the user to try later
                if (e is ApiException ex && ex.ErrorCode == 503)
                {
                    // A 503 is logged as a warning and swallowed, with only this flag recording
                    // it. Any other error is rethrown below.
                    _ExportNotReady = true;

                    var msg = new StringBuilder();

                    // The error body is read as JSON with code, message and an errors array. Each
                    // entry's fields are JSON values, hence .Value.
                    dynamic content = JsonConvert.DeserializeObject(ex.ErrorContent);

                    msg.AppendLine($"Error code: {content.code}");
                    msg.AppendLine($"Error message: {content.message}");
                    foreach (var error in content.errors)
                    {
                        msg.AppendLine($"Resource name: {error.displayResourceName.Value}");
                        msg.AppendLine(error.message.Value);
                    }

                    AppUtils.LogWarning(msg.ToString());
                }
                else
                {
                    // A bare throw rethrows the original exception, which may still be the
                    // AggregateException wrapper, not the unwrapped e.
                    throw;
                }
            }
        }

        private async Task DownloadDesignUpdateId(Guid planId, PlanApi planApi)
        {
            // The continuation observes any fault instead of rethrowing it. If the request fails,
            // _LastDesignUpdateId keeps its previous value and the caller sees no exception.
            await planApi.GetPlanAsync(_SelectedSiteID, planId, false).ContinueWith(t =>
            {
                if (t.Exception == null)
                {
                    _LastDesignUpdateId = t.Result.LastDesignUpdateId;
                }
            });
        }

        private async Task DownloadHoleMeasurements(Guid planId)
        {
            var holeMeasurementApi = new HoleMeasurementApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri)
            {
                Configuration =
                {
                    AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken
                }
            };

            // if we have done a recent full update of holes directly from cosmos then no need to download all holes just the latest updates.
            DateTime lastFullUpdateUtc = Blast.BlastHeader.CosmosSettings?.LastFullUpdateUtc ?? DateTime.MinValue;

            // Rather than too small a lastUpdateDateUtc, the quickest approximation is to just use the time as the actual last full upload time
            // just see if the design has been updated externally in the last 10 minutes:
            if ((DateTime.UtcNow - lastFullUpdateUtc).TotalMinutes < 5)
            {
                // Within 5 minutes of the last full update, the query window is widened to 10
                // minutes before now. For example, a full update 3 minutes ago gives a cutoff 7
                // minutes earlier than that update.
                lastFullUpdateUtc = DateTime.UtcNow.AddMinutes(-10);
            }
            // DateTime.MinValue means no full update was recorded, so null is sent to ask for all
            // measurements of the plan.
            await holeMeasurementApi.GetHoleMeasurementsForPlanAsync(_SelectedSiteID, planId, lastFullUpdateUtc == DateTime.MinValue ? (DateTime?)null : lastFullUpdateUtc).ContinueWith(t =>
            {
                // Faults are handled here rather than thrown. The awaited continuation completes
                // normally, so a failed download leaves the blast's measurements untouched and
                // lets the export carry on.
                if (t.Exception == null)
                {
                    var measurements = t.Result;

                    if (measurements != null)
                    {
                        Blast.ImportHoleMeasurements(measurements);

                        if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Live)
                        {
                            SaveJson("import_measurement.json", measurements.ToJson());
                        }
                    }
                }
            });
        }

        private async Task UploadHoleMeasurements(PlanApi plansApi)
        {
            var holeMeasurements = HoleMeasurementPostArrayDto.GetMeasurementData(Blast);
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Live)
            {
                SaveJson("export_measurement.json", HoleMeasurementPostArrayDto.FromMeasurements(holeMeasurements).ToJson());
            }

            // The Live JSON dump above is written even when there is nothing to upload. An empty
            // set returns before any API client is created.
            if (!holeMeasurements.Any())
                return;

            var holeMeasurementApi = new HoleMeasurementApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri)
            {
                Configuration =
            {
                AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken
            }
            };

            int skip = 0;
            int batchSize = 1000;
            // The loop exits once a batch comes back empty or the plan is not ready, and readiness is checked again
            // before every batch. For example, 2500 measurements go up as 1000, 1000 and 500, and
            // the loop stops at skip 3000.
            while (true)
            {
                var ready = await WaitForPlanIsReady(plansApi);
                if (ready)
                {
                    // Skip/Take is deferred, so this batch is enumerated by Any() and again when
                    // it is uploaded.
                    var holeBatch = holeMeasurements.Skip(skip).Take(batchSize);
                    if (!holeBatch.Any())
                    {
                        break;
                    }

                    await UploadHoleMeasurements(holeMeasurementApi, holeBatch);
                    skip += batchSize;
                }
                else
                {
                    _ExportNotReady = true;
                    break;
                }
            }
        }

        private async Task UploadHoleMeasurements(HoleMeasurementApi holeMeasurementApi, IEnumerable<HoleMeasurementPost> holeMeasurements)
        {
            if (splashScreenManager.IsSplashFormVisible)
            {
                splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stCosmosExporting5);
                splashScreenManager.Invalidate();
            }

            try
            {
                await holeMeasurementApi.ImportHoleMeasurementsAsync(_SelectedSiteID, _SelectedPlanID, HoleMeasurementPostArrayDto.FromMeasurements(holeMeasurements));
            }
            catch (Exception e)
            {
                // in case the exception contains an `AggregateException` wrapper, search through the inner exceptions to find an `ApiException`
                while (e is AggregateException && e.InnerException != null)
                {
                    e = e.InnerException;
                }

                // if the exception is a 503 "Service Unavailable", assume that it's due to the plan still being in the process of importing, 
                // and prompt the user to try later
                if (e is ApiException ex && ex.ErrorCode == 503)
                {
                    _ExportNotReady = true;

                    var msg = new StringBuilder();

                    // The error body is read as JSON with code, message and an errors array. Each
                    // entry's fields are JSON values, hence .Value.
                    dynamic content = JsonConvert.DeserializeObject(ex.ErrorContent);

                    msg.AppendLine($"Error code: {content.code}");
                    msg.AppendLine($"Error message: {content.message}");
                    foreach (var error in content.errors)
                    {
                        msg.AppendLine(error.message.Value);
                    }

                    AppUtils.LogWarning(msg.ToString());
                }
                else
                {
                    // A bare throw rethrows the original exception, which may still be the
                    // AggregateException wrapper, not the unwrapped e.
                    throw;
                }
            }
        }
    }
}
