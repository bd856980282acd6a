/*
 * Creates and lists notes attached to a plan within a site by calling an external HTTP API. Each
 * method builds its own HttpClient, sets a bearer token taken from the authenticator's active
 * login, and appends the plan-notes path to the configured base URI. ExternalApiService picks
 * header values and converts bodies to and from JSON. The two methods report failure differently:
 * creating throws, while listing returns null.
 */
using Cosmos.Authentication;
using Cosmos.Contracts.Api;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCosmos.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API.
    /// </summary>
    public class PlanNoteApi
    {
        /// <summary>
        /// Posts the serialized note and returns the API's created-object response; a non-success
        /// status throws HttpRequestException carrying the code, reason and body, for example "404
        /// Not Found: {...}".
        /// </summary>
        public async Task<ObjectCreated> CreatePlanNoteAsync(Guid siteId, Guid planId, PlanNotePost planNotePost = default(PlanNotePost), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);

                //URL
                var path = string.Concat(CosmosConfiguration.ExternalApiUri().AbsoluteUri, $"v3/{siteId}/plans/{planId}/notes");

                // to determine what Content-Type header to use
                var httpContentTypes = new String[] {
                    "application/json-patch+json",
                    "application/json",
                    "text/json",
                    "application/_*+json"
                };
                var httpContentType = ExternalApiService.SelectHeaderContentType(httpContentTypes);

                // to determine what Accept headers to use
                var httpHeaderAccepts = new[] {
                    "text/plain",
                    "application/json",
                    "text/json"
                };
                var httpHeaderAccept = ExternalApiService.SelectHeaderAccept(httpHeaderAccepts);

                // serialize the request body
                var httpContent = ExternalApiService.Serialize(planNotePost);

                // The Accept header is only set when a value was selected, so a null choice sends
                // no Accept header.
                if (httpHeaderAccept != null)
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(httpHeaderAccept));

                // If serialization yields null, an empty UTF-8 body is sent with the chosen
                // content type.
                var response = await client.PostAsync(path, new StringContent(httpContent ?? string.Empty, System.Text.Encoding.UTF8, httpContentType), cancellationToken);
                string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {json}");

                return (ObjectCreated)ExternalApiService.Deserialize(json, typeof(ObjectCreated));
            }
        }
        /// <summary>
        /// Fetches the plan's notes, optionally filtered. On any non-success status it returns null
        /// rather than throwing, so callers must check for null.
        /// </summary>
        public async Task<PlanNoteArray> GetPlanNotesAsync(Guid siteId, Guid planId, bool? includeDeleted = default(bool?), DateTime? receivedSince = default(DateTime?), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
                var path = $"{CosmosConfiguration.ExternalApiUri().AbsoluteUri}v3/{siteId}/plans/{planId}/notes";
                List<string> queryParams = new List<string>();

                if (includeDeleted != null)
                {
                    // Interpolating a bool gives "True" or "False" with a capital letter, so the
                    // query reads includeDeleted=True.
                    queryParams.Add("includeDeleted=" + $"{includeDeleted}");
                }

                if (receivedSince != null)
                {
                    // The "o" round-trip format contains colons and may contain a plus sign, so it
                    // is escaped; a colon becomes %3A.
                    queryParams.Add("receivedSince=" + Uri.EscapeDataString(receivedSince.Value.ToString("o")));
                }

                if (queryParams.Count > 0)
                {
                    // The query string is only added when at least one filter was given, joined
                    // with "&" as in "?includeDeleted=True&receivedSince=...".
                    path = path + "?" + string.Join("&", queryParams);
                }

                var response = await httpClient.GetAsync(path);

                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false); ;
                return (PlanNoteArray)ExternalApiService.Deserialize(json, typeof(PlanNoteArray));
            }
        }
    }
}
