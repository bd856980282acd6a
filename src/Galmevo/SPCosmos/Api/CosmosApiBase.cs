/*
 * Every derived client sends its calls through SendAsync, which copies the default headers, adds
 * an Accept choice and the bearer token, serializes any body as JSON, awaits the API client, lets
 * the exception factory turn a failed response into a thrown exception and then deserializes the
 * body. Derived clients supply only the operation name, verb, path template, PathParams result and
 * body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Galmevo.SPCosmos.Client;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// What the reference data, drill data, surface tie-up and deck actuals clients share: their
    /// configuration and exception factory, and one request sent as JSON with the bearer token.
    /// </summary>
    public abstract class CosmosApiBase : IApiAccessor
    {
        private static readonly string[] JsonContentTypes = { "application/json-patch+json", "application/json", "text/json", "application/_*+json" };
        private static readonly string[] AcceptTypes = { "text/plain", "application/json", "text/json" };

        protected CosmosApiBase(string basePath)
        {
            // A null ExceptionFactory makes SendAsync skip the failure check entirely, so every
            // response goes on to deserialization.
            Configuration = new Configuration { BasePath = basePath };
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public string GetBasePath()
        {
            return Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// planId is added only when given, so PathParams(site) fills one placeholder and
        /// PathParams(site, plan) fills two.
        /// </summary>
        protected Dictionary<string, string> PathParams(Guid siteId, Guid? planId = null)
        {
            var pathParams = new Dictionary<string, string> { { "siteId", Configuration.ApiClient.ParameterToString(siteId) } };
            if (planId.HasValue)
                pathParams.Add("planId", Configuration.ApiClient.ParameterToString(planId.Value));
            return pathParams;
        }

        /// <summary>
        /// Sends one request and gives its body deserialized as T (null for an empty body); a
        /// failed call throws the exception the factory makes of it.
        /// </summary>
        protected async Task<T> SendAsync<T>(string operation, Method method, string path, Dictionary<string, string> pathParams, object body, CancellationToken cancellationToken)
        {
            // A copy, so the per-call Accept and Authorization entries leave
            // Configuration.DefaultHeader unchanged.
            var headers = new Dictionary<string, string>(Configuration.DefaultHeader);
            string accept = Configuration.ApiClient.SelectHeaderAccept(AcceptTypes);
            if (accept != null)
                headers["Accept"] = accept;
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
                headers["Authorization"] = "Bearer " + Configuration.AccessToken;
            object postBody = body == null ? null : Configuration.ApiClient.Serialize(body);
            // With no body an empty list is offered, so JsonContentTypes apply only to calls that
            // send one.
            string contentType = Configuration.ApiClient.SelectHeaderContentType(body == null ? new string[0] : JsonContentTypes);
            var response = (IRestResponse)await Configuration.ApiClient.CallApiAsync(path, method, new List<KeyValuePair<string, string>>(), postBody, headers,
                new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams, contentType, cancellationToken);
            // Runs before any content is read, so a failed response is never deserialized as T.
            Exception exception = ExceptionFactory?.Invoke(operation, response);
            if (exception != null)
                throw exception;
            // Calls typed as object skip deserialization, and an empty body gives default(T),
            // which is null for the reference types used here.
            if (typeof(T) == typeof(object) || string.IsNullOrEmpty(response.Content))
                return default(T);
            return (T)Configuration.ApiClient.Deserialize(response, typeof(T));
        }
    }
}
