/*
 * Requests here are built the way CosmosApiBase builds them, without deriving from it:
 * CreateHeaders copies the default headers and adds Accept and the bearer token, the API client
 * sends the call, ThrowIfFailed runs the exception factory, and the status code, merged response
 * headers and any body go back in an ApiResponse. Activation is asynchronous and posts a body; the
 * validity check is synchronous, sends nothing and addresses the installation id alone, with no
 * site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cosmos.Security.Contracts.Get;
using Cosmos.Security.Contracts.Post;
using Galmevo.SPCosmos.Client;
using RestSharp;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Client of the desktop licensing endpoints: activates (or renews) this installation's
    /// licence for a site and asks whether an installation is still valid. A status of 400 or above
    /// comes back as the ApiException of Configuration.DefaultExceptionFactory (402: no licence).
    /// </summary>
    public class DesktopLicensingApi
    {
        private static readonly string[] JsonContentTypes = { "application/json-patch+json", "application/json", "text/json", "application/_*+json" };
        private static readonly string[] AcceptTypes = { "text/plain", "application/json", "text/json" };

        /// <summary>
        /// Each instance builds its own Configuration from the base path, as CosmosApiBase does.
        /// </summary>
        public DesktopLicensingApi(string basePath)
        {
            Configuration = new Configuration { BasePath = basePath };
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        /// <summary>
        /// Always sends the activation as JSON; unlike SendAsync it calls Deserialize without first
        /// checking for an empty body.
        /// </summary>
        public async Task<ApiResponse<DesktopInstallationLicenseV2>> ActivateDesktopInstallationWithHttpInfoAsync(Guid siteId, DesktopInstallationLicenseActivation activation, CancellationToken cancellationToken = default)
        {
            var pathParams = new Dictionary<string, string> { { "siteId", Configuration.ApiClient.ParameterToString(siteId) } };
            var response = (IRestResponse)await Configuration.ApiClient.CallApiAsync("/v2/{siteId}/desktopInstallations/activate", Method.POST, new List<KeyValuePair<string, string>>(),
                Configuration.ApiClient.Serialize(activation), CreateHeaders(), new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams,
                Configuration.ApiClient.SelectHeaderContentType(JsonContentTypes), cancellationToken);
            ThrowIfFailed("ActivateDesktopInstallation", response);
            return new ApiResponse<DesktopInstallationLicenseV2>((int)response.StatusCode, Headers(response),
                (DesktopInstallationLicenseV2)Configuration.ApiClient.Deserialize(response, typeof(DesktopInstallationLicenseV2)));
        }

        /// <summary>
        /// Synchronous, since CallApi blocks the caller for the round trip; success is signalled
        /// only by returning instead of throwing, because the data is always null.
        /// </summary>
        public ApiResponse<object> CheckDesktopInstallationIsValidWithHttpInfo(Guid desktopInstallationId)
        {
            var pathParams = new Dictionary<string, string> { { "desktopInstallationId", Configuration.ApiClient.ParameterToString(desktopInstallationId) } };
            var response = (IRestResponse)Configuration.ApiClient.CallApi("/v2/desktopInstallations/{desktopInstallationId}/isValid", Method.GET, new List<KeyValuePair<string, string>>(),
                null, CreateHeaders(), new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams,
                Configuration.ApiClient.SelectHeaderContentType(new string[0]));
            ThrowIfFailed("CheckDesktopInstallationIsValid", response);
            return new ApiResponse<object>((int)response.StatusCode, Headers(response), null);
        }

        private Dictionary<string, string> CreateHeaders()
        {
            var headers = new Dictionary<string, string>(Configuration.DefaultHeader);
            // Assigned whatever SelectHeaderAccept returns, without the null check SendAsync
            // makes.
            headers["Accept"] = Configuration.ApiClient.SelectHeaderAccept(AcceptTypes);
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
                headers["Authorization"] = "Bearer " + Configuration.AccessToken;
            return headers;
        }

        private void ThrowIfFailed(string operation, IRestResponse response)
        {
            // A null ExceptionFactory, or a null result from it, lets the response through.
            Exception exception = ExceptionFactory?.Invoke(operation, response);
            if (exception != null)
                throw exception;
        }

        private static Dictionary<string, string> Headers(IRestResponse response)
        {
            // Grouping by name keeps ToDictionary from throwing on repeated headers: two
            // Set-Cookie headers with values a and b become one entry "a,b".
            return response.Headers.GroupBy(h => h.Name).ToDictionary(g => g.Key, g => string.Join(",", g.Select(h => h.Value)));
        }
    }
}
