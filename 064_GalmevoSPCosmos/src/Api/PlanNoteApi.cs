/*
 * Wraps the plan-notes endpoint of the external API for one site and plan. Both methods open their
 * own HttpClient, attach the active login's access token as a bearer header, and append the notes
 * path to the configured external API base. Reading notes adds optional filters as query
 * parameters and deserializes the JSON reply into a PlanNoteArray.
 */
using Cosmos.Authentication;
using Cosmos.Contracts.Api;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Newtonsoft.Json;
using Galmevo.SPCosmos.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Galmevo.SPCosmos.Api
{
    public class PlanNoteApi
    {
        public async Task<ObjectCreated> CreatePlanNoteAsync(Guid siteId, Guid planId, PlanNotePost planNotePost = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (HttpClient httpClient = new HttpClient())
            {
                // The token is read from the active login on each call, so a renewed login applies
                // to the next request.
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                    "Bearer",
                    CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
                // No separator is inserted, so the base URI must end with a slash for the site id
                // to form its own path segment.
                string url = CosmosConfiguration.ExternalApiUri().AbsoluteUri + $"{siteId}/plans/{planId}/notes";

                // The candidate media types go to the shared service to derive the Content-Type
                // and Accept values.
                string[] consumes = new string[] { "application/json-patch+json", "application/json", "text/json", "application/_*+json" };
                string contentType = ExternalApiService.SelectHeaderContentType(consumes);
                string[] produces = new string[] { "text/plain", "application/json", "text/json" };
                string accept = ExternalApiService.SelectHeaderAccept(produces);
                string body = ExternalApiService.Serialize(planNotePost);

                // This API is Incomplete
                throw new Exception("This code is incomplete");
            }
        }

        public async Task<PlanNoteArray> GetPlanNotesAsync(Guid siteId, Guid planId, bool? includeDeleted = null, DateTime? receivedSince = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (HttpClient httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                    "Bearer",
                    CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
                string url = CosmosConfiguration.ExternalApiUri().AbsoluteUri + $"{siteId}/plans/{planId}/notes";
                List<string> queryParameters = new List<string>();
                if (includeDeleted != null)
                {
                    // A bool? interpolates as True or False, giving for example
                    // includeDeleted=True.
                    queryParameters.Add($"includeDeleted={includeDeleted}");
                }
                if (receivedSince != null)
                {
                    // The round-trip "o" format keeps fractional seconds and kind information, and
                    // escaping preserves colons and any plus sign in the query.
                    queryParameters.Add("receivedSince=" + Uri.EscapeDataString(((DateTime)receivedSince).ToString("o")));
                }
                if (queryParameters.Count > 0)
                {
                    url = url + "?" + string.Join("&", queryParameters);
                }

                HttpResponseMessage response = await httpClient.GetAsync(url);
                // A non-success status yields null rather than an exception, so callers must treat
                // null as a failed request.
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                string content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return (PlanNoteArray)ExternalApiService.Deserialize(content, typeof(PlanNoteArray));
            }
        }
    }
}
