/*
 * Calls a site's AVM endpoints under the configured external API, exchanging JSON over HTTP. Each
 * call builds a fresh client carrying the signed-in user's bearer token and forms its URL from
 * SitePath. The response then goes through Read, which returns the body or throws on a failure
 * status. Json.NET turns the body into the model types.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Cosmos.Authentication;
using Cosmos.Avm.Model;
using Cosmos.Contracts.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.Avm.Api
{
    /// <summary>
    /// The AVM domains and modelling jobs of a site: list the domains, submit a blast as a job,
    /// list the site's jobs with their status.
    /// </summary>
    public class AvmJobsApi
    {
        private static HttpClient NewClient()
        {
            var client = new HttpClient();
            // ActiveLogin stays null until a sign-in succeeds, so calling any method before that
            // throws a NullReferenceException here.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return client;
        }

        private static string SitePath(Guid siteId)
        {
            // AbsoluteUri is joined straight to "v3", so the configured base must end in a slash;
            // a base path of /api/ gives /api/v3/{siteId}/avm.
            return $"{CosmosConfiguration.ExternalApiUri().AbsoluteUri}v3/{siteId}/avm";
        }

        private static async Task<string> Read(HttpResponseMessage response)
        {
            // The body is read before the status check so that a failure's exception message
            // carries the server's own text as well as the code and reason.
            string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {json}");
            return json;
        }

        public async Task<AvmDomainList> GetAvmDomainListAsync(Guid siteId)
        {
            using (var client = NewClient())
                return JsonConvert.DeserializeObject<AvmDomainList>(await Read(await client.GetAsync($"{SitePath(siteId)}/domains")));
        }

        /// <summary>
        /// Submits the blast file and its picture for modelling in the domain.
        /// </summary>
        public async Task<ObjectCreated> SubmitAvmJobAsync(Guid siteId, Guid domainId, string description, byte[] blastFile, byte[] snapshot)
        {
            // Byte arrays go as base64 strings; a null file is sent as an explicit JSON null
            // rather than left out.
            var post = new JObject
            {
                ["domainId"] = domainId,
                ["description"] = description,
                ["blastFile"] = blastFile != null ? Convert.ToBase64String(blastFile) : null,
                ["snapshot"] = snapshot != null ? Convert.ToBase64String(snapshot) : null,
            };
            using (var client = NewClient())
            {
                var content = new StringContent(post.ToString(Formatting.None), System.Text.Encoding.UTF8, "application/json");
                return JsonConvert.DeserializeObject<ObjectCreated>(await Read(await client.PostAsync($"{SitePath(siteId)}/jobs", content)));
            }
        }

        public async Task<List<AvmQueuedJobsListItem>> GetAvmJobListAsync(Guid siteId)
        {
            using (var client = NewClient())
            {
                JObject result = JObject.Parse(await Read(await client.GetAsync($"{SitePath(siteId)}/jobs")));
                // A response without a "jobs" property yields an empty list, never null.
                return result["jobs"]?.ToObject<List<AvmQueuedJobsListItem>>() ?? new List<AvmQueuedJobsListItem>();
            }
        }
    }
}
