/*
 * Uploads a blast's hole comments and a set of hole measurements to the plan service during
 * export. UploadHoleComments builds a payload from Blast, sends it, copies the holes the server
 * reports as having excessive comments into _HolesWithExcessiveComments, and marks each sent
 * comment as synced on its hole. Both methods treat a 503 ApiException as "service not ready":
 * they set _ExportNotReady, log the server's error body as a warning and swallow the exception.
 * Any other error is rethrown. Both read _SelectedSiteID and update the form's splash screen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using Calnoza.WinForms;
using DevExpress.XtraSplashScreen;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCosmos.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        private async Task UploadHoleComments()
        {
            // Cleared first so the list reflects only this upload.
            _HolesWithExcessiveComments.Clear();

            // Materialized once so the same comments are both posted and later marked as synced.
            var commentsToSend = HoleCommentPostArrayDto.GetCommentDataToSend(Blast).ToList();
            var payload = new HoleCommentArrayPost
            {
                Comments = commentsToSend.Select(x => HoleCommentPostDto.FromSPComment(x)).ToList()
            };

            // The file is written before the empty check, so an empty payload is still saved.
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Off)
            {
                SaveJson("export_hole_comments.json", SPCosmos.Classes.ApiHelperClasses.ToJson(payload));
            }


            // With no comments, nothing is sent and the splash text is left unchanged.
            if (!payload.Comments.Any())
            {
                return;
            }


            var commentApi = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            commentApi.Configuration.AccessToken = CosmosAuthenticator.Instance.ActiveLogin.AccessToken;


            splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stCosmosExporting3);
            splashScreenManager.Invalidate();


            try
            {
                // Reading t.Result on a faulted task throws an AggregateException, so comments are
                // marked synced only after a successful upload.
                await commentApi.UpsertHoleCommentsAsync(_SelectedSiteID, Blast.BlastHeader.CosmosSettings.PlanID, payload)
                    .ContinueWith(t =>
                    {
                        if (t.Result.HolesWithExcessiveComments.Count > 0)
                        {
                            _HolesWithExcessiveComments.AddRange(t.Result.HolesWithExcessiveComments);
                        }

                        foreach (var comment in commentsToSend)
                        {
                            // A comment is matched to the first hole whose CosmosGuid equals its
                            // HoleId; comments with no matching hole are skipped.
                            var hole = Blast.Holes().OfType<SPHole>().Where(x => x.CosmosGuid == comment.HoleId)
                                .FirstOrDefault();
                            if (hole != null)
                            {
                                hole.HoleComments.SetCommentSynced(comment.Id);
                                // Marks the blast as changed so the new synced state gets saved.
                                Blast.IsDirty = true;
                            }
                        }
                    });
            }
            catch (Exception e)
            {
                // Unwraps nested aggregates, e.g.
                // AggregateException(AggregateException(ApiException 503)) becomes the
                // ApiException.
                while (e is AggregateException && e.InnerException != null)
                    e = e.InnerException;

                var ex = e as ApiException;
                if (ex != null && ex.ErrorCode == 503)
                {
                    //Service is not yet ready, popup the warning once.
                    _ExportNotReady = true;

                    var errorMessages = new StringBuilder();
                    // The error body is read dynamically as an object with code, message and an
                    // errors array whose items have a message.
                    dynamic errorJson = Newtonsoft.Json.JsonConvert.DeserializeObject(ex.ErrorContent);
                    errorMessages.AppendLine(string.Format("Error code: {0}", errorJson.code));
                    errorMessages.AppendLine(string.Format("Error message: {0}", errorJson.message));
                    foreach (var error in errorJson.errors)
                    {
                        errorMessages.AppendLine(error.message.Value);
                    }

                    AppUtils.LogWarning(errorMessages.ToString());
                }
                else
                {
                    // Rethrows the caught exception, not the unwrapped one held in e.
                    throw;
                }
            }
        }

        private async Task UploadHoleMeasurements(HoleMeasurementApi holeMeasurementApi, IEnumerable<HoleMeasurementPost> holeMeasurements)
        {
            // The description is only changed while the splash form is visible.
            if (splashScreenManager.IsSplashFormVisible)
            {
                splashScreenManager.SetWaitFormDescription(Galmevo.SPCommon.Properties.StrResources.stCosmosExporting5);
                splashScreenManager.Invalidate();
            }

            try
            {
                // All measurements go in one request, addressed by the selected site and plan IDs.
                await holeMeasurementApi.ImportHoleMeasurementsAsync(_SelectedSiteID, _SelectedPlanID, HoleMeasurementPostArrayDto.FromMeasurements(holeMeasurements));
            }
            catch (Exception e)
            {
                // Same 503 handling as the comment upload: unwrap aggregates, then log and swallow
                // only a 503.
                while (e is AggregateException && e.InnerException != null)
                    e = e.InnerException;

                var ex = e as ApiException;
                if (ex != null && ex.ErrorCode == 503)
                {
                    //Service is not yet ready, popup the warning once.
                    _ExportNotReady = true;

                    var errorMessages = new StringBuilder();
                    dynamic errorJson = Newtonsoft.Json.JsonConvert.DeserializeObject(ex.ErrorContent);
                    errorMessages.AppendLine(string.Format("Error code: {0}", errorJson.code));
                    errorMessages.AppendLine(string.Format("Error message: {0}", errorJson.message));
                    foreach (var error in errorJson.errors)
                    {
                        errorMessages.AppendLine(error.message.Value);
                    }

                    AppUtils.LogWarning(errorMessages.ToString());

                }
                else
                {
                    throw;
                }
            }
        }

    }
}
