/*
 * Wraps three REST operations on hole measurements: reading them by hole or by plan, and posting
 * new ones to a plan. Each public operation has a plain form, a WithHttpInfo form that returns
 * status and headers too, and async versions of both. Each WithHttpInfo method builds path
 * parameters, query and headers through the shared private helpers and sends them through
 * Configuration.ApiClient. It then passes the raw response to ThrowIfFailed and converts it with
 * ToMeasurementResponse or a bare ApiResponse. Configuration and ExceptionFactory are read on
 * every call, so replacing either one affects all later requests from the same instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCosmos.Client;
using RestSharp;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Generated-style API accessor; the plain and async members mirror each other line for line,
    /// so a change to one request shape has to be repeated in all four methods that share that
    /// path.
    /// </summary>
    public class HoleMeasurementApi : IHoleMeasurementApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor replaces it, this default returns null for every response, which
        /// ThrowIfFailed treats as success.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Builds a private Configuration pointing at the given base path instead of sharing
        /// Configuration.Default.
        /// </summary>
        public HoleMeasurementApi(string basePath)
        {
            Configuration = new Configuration { BasePath = basePath };
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Because of C# overload resolution, `new HoleMeasurementApi()` binds here rather than to
        /// the optional-argument constructor below; both end up with the shared default
        /// configuration.
        /// </summary>
        public HoleMeasurementApi()
        {
            Configuration = Configuration.Default;
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// A null argument falls back to the shared Configuration.Default, so settings changed
        /// through it are seen by every instance built that way.
        /// </summary>
        public HoleMeasurementApi(Configuration configuration = null)
        {
            if (configuration == null)
                Configuration = Configuration.Default;
            else
                Configuration = configuration;

            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Reads the URL from the RestSharp client inside the current ApiClient, so it reflects any
        /// client swapped in after construction.
        /// </summary>
        public string GetBasePath()
        {
            return Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        [Obsolete("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
        public void SetBasePath(string basePath)
        {
        }

        public Configuration Configuration { get; set; }

        /// <summary>
        /// The getter rejects combined (multicast) delegates because only one exception could be
        /// returned per failed response; a null value is allowed and disables error checking
        /// entirely.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<string, string> DefaultHeader()
        {
            // Wraps the live header dictionary without copying it, so later AddDefaultHeader calls
            // show through the returned view.
            return new ReadOnlyDictionary<string, string>(Configuration.DefaultHeader);
        }

        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            Configuration.AddDefaultHeader(key, value);
        }

        /// <summary>
        /// Candidate Accept values offered to SelectHeaderAccept; the client picks from this list
        /// for every request in this class.
        /// </summary>
        private static readonly string[] ResponseAccepts = { "text/plain", "application/json", "text/json" };

        /// <summary>
        /// Candidate Content-Type values used only by the import (POST) methods; the GET methods
        /// pass an empty list instead.
        /// </summary>
        private static readonly string[] ImportContentTypes = { "application/json-patch+json", "application/json", "text/json", "application/_*+json" };

        /// <summary>
        /// Flattens RestSharp headers into name/value strings; each value is joined from a
        /// one-element array, so it is just its string form, and LINQ ToDictionary throws if the
        /// response repeats a header name.
        /// </summary>
        private static Dictionary<string, string> ToHeaderDictionary(IRestResponse response)
        {
            return response.Headers.ToDictionary(header => header.Name, header => string.Join(",", new object[] { header.Value }));
        }

        /// <summary>
        /// Copies the configured default headers into a new dictionary so per-request additions
        /// such as Authorization never change Configuration.DefaultHeader.
        /// </summary>
        private Dictionary<string, string> CreateHeaders()
        {
            var headers = new Dictionary<string, string>(Configuration.DefaultHeader);
            string accept = Configuration.ApiClient.SelectHeaderAccept(ResponseAccepts);
            // Dictionary.Add throws if the default headers already hold an "Accept" key with the
            // exact same spelling; a null selection leaves Accept unset.
            if (accept != null)
                headers.Add("Accept", accept);
            return headers;
        }

        /// <summary>
        /// The indexer overwrites rather than adds, so a configured token replaces any
        /// Authorization entry copied from the default headers; a null or empty token leaves the
        /// headers as they were.
        /// </summary>
        private void AddAuthorization(Dictionary<string, string> headers)
        {
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
                headers["Authorization"] = "Bearer " + Configuration.AccessToken;
        }

        /// <summary>
        /// Only supplied filters are sent: a null date or a null filter adds no pair, while an
        /// empty string filter is still sent as propertyFilter with an empty value.
        /// </summary>
        private List<KeyValuePair<string, string>> CreateMeasurementQuery(DateTime? receivedSince, string propertyFilter)
        {
            var query = new List<KeyValuePair<string, string>>();
            if (receivedSince.HasValue)
                query.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "receivedSince", (object)receivedSince));
            if (propertyFilter != null)
                query.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "propertyFilter", propertyFilter));
            return query;
        }

        /// <summary>
        /// A non-null batch is serialized to a string before sending; null is passed through
        /// unchanged, so the POST goes out with no body.
        /// </summary>
        private object CreateImportBody(HoleMeasurementPostArray holeMeasurementPostArray)
        {
            if (holeMeasurementPostArray != null && holeMeasurementPostArray.GetType() != typeof(byte[]))
                return Configuration.ApiClient.Serialize(holeMeasurementPostArray);
            return holeMeasurementPostArray;
        }

        /// <summary>
        /// Lets the configured factory decide what counts as failure: it gets the operation name
        /// and raw response, and a null result means the response is returned to the caller.
        /// </summary>
        private void ThrowIfFailed(string operation, IRestResponse response)
        {
            if (ExceptionFactory != null)
            {
                Exception error = ExceptionFactory.Invoke(operation, response);
                if (error != null)
                    throw error;
            }
        }

        /// <summary>
        /// Combines the numeric HTTP status, the flattened headers and the body deserialized as
        /// HoleMeasurementArray.
        /// </summary>
        private ApiResponse<HoleMeasurementArray> ToMeasurementResponse(IRestResponse response)
        {
            return new ApiResponse<HoleMeasurementArray>((int)response.StatusCode, ToHeaderDictionary(response),
                (HoleMeasurementArray)Configuration.ApiClient.Deserialize(response, typeof(HoleMeasurementArray)));
        }

        /// <summary>
        /// Returns only the deserialized body; use the WithHttpInfo form to see status and headers.
        /// </summary>
        public HoleMeasurementArray GetHoleMeasurementsForHole(Guid siteId, Guid holeId, DateTime? receivedSince = null, string propertyFilter = null)
        {
            ApiResponse<HoleMeasurementArray> result = GetHoleMeasurementsForHoleWithHttpInfo(siteId, holeId, receivedSince, propertyFilter);
            return result.Data;
        }

        /// <summary>
        /// Synchronous GET of all measurements for one hole within a site, optionally limited by
        /// receivedSince and propertyFilter.
        /// </summary>
        public ApiResponse<HoleMeasurementArray> GetHoleMeasurementsForHoleWithHttpInfo(Guid siteId, Guid holeId, DateTime? receivedSince = null, string propertyFilter = null)
        {
            const string path = "/v3/{siteId}/holes/{holeId}/holeMeasurements";
            var pathParams = new Dictionary<string, string>();
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            // GET sends no body, so an empty list of content types is offered.
            string contentType = Configuration.ApiClient.SelectHeaderContentType(new string[0]);
            Dictionary<string, string> headers = CreateHeaders();

            // Guids are formatted by ApiClient and substituted into the matching {siteId} and
            // {holeId} placeholders of the path template.
            pathParams.Add("siteId", Configuration.ApiClient.ParameterToString(siteId));
            pathParams.Add("holeId", Configuration.ApiClient.ParameterToString(holeId));
            List<KeyValuePair<string, string>> query = CreateMeasurementQuery(receivedSince, propertyFilter);
            // Authorization is added after CreateHeaders so a configured token always wins over a
            // default header of the same name.
            AddAuthorization(headers);

            var response = (IRestResponse)Configuration.ApiClient.CallApi(path, Method.GET, query, null, headers, formParams, fileParams, pathParams, contentType);
            // Runs before deserialization so an error response never reaches the typed conversion
            // unless the factory lets it through.
            ThrowIfFailed("GetHoleMeasurementsForHole", response);
            return ToMeasurementResponse(response);
        }

        /// <summary>
        /// Awaits the WithHttpInfo variant and unwraps its Data, passing the cancellation token
        /// along.
        /// </summary>
        public async Task<HoleMeasurementArray> GetHoleMeasurementsForHoleAsync(Guid siteId, Guid holeId, DateTime? receivedSince = null, string propertyFilter = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            ApiResponse<HoleMeasurementArray> result = await GetHoleMeasurementsForHoleWithHttpInfoAsync(siteId, holeId, receivedSince, propertyFilter, cancellationToken);
            return result.Data;
        }

        /// <summary>
        /// Async twin of GetHoleMeasurementsForHoleWithHttpInfo; the request it builds is identical
        /// apart from the cancellation token.
        /// </summary>
        public async Task<ApiResponse<HoleMeasurementArray>> GetHoleMeasurementsForHoleWithHttpInfoAsync(Guid siteId, Guid holeId, DateTime? receivedSince = null, string propertyFilter = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            const string path = "/v3/{siteId}/holes/{holeId}/holeMeasurements";
            var pathParams = new Dictionary<string, string>();
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            string contentType = Configuration.ApiClient.SelectHeaderContentType(new string[0]);
            Dictionary<string, string> headers = CreateHeaders();

            pathParams.Add("siteId", Configuration.ApiClient.ParameterToString(siteId));
            pathParams.Add("holeId", Configuration.ApiClient.ParameterToString(holeId));
            List<KeyValuePair<string, string>> query = CreateMeasurementQuery(receivedSince, propertyFilter);
            AddAuthorization(headers);

            // CallApiAsync returns object, so the result is cast back to IRestResponse before
            // checking it.
            object raw = await Configuration.ApiClient.CallApiAsync(path, Method.GET, query, null, headers, formParams, fileParams, pathParams, contentType, cancellationToken);
            var response = (IRestResponse)raw;
            ThrowIfFailed("GetHoleMeasurementsForHole", response);
            return ToMeasurementResponse(response);
        }

        /// <summary>
        /// Returns only the deserialized body of the plan-level query.
        /// </summary>
        public HoleMeasurementArray GetHoleMeasurementsForPlan(Guid siteId, Guid planId, DateTime? receivedSince = null, string propertyFilter = null)
        {
            ApiResponse<HoleMeasurementArray> result = GetHoleMeasurementsForPlanWithHttpInfo(siteId, planId, receivedSince, propertyFilter);
            return result.Data;
        }

        /// <summary>
        /// Same as the hole query but scoped to a plan: the {planId} segment replaces {holeId}, and
        /// the same optional filters apply.
        /// </summary>
        public ApiResponse<HoleMeasurementArray> GetHoleMeasurementsForPlanWithHttpInfo(Guid siteId, Guid planId, DateTime? receivedSince = null, string propertyFilter = null)
        {
            const string path = "/v3/{siteId}/plans/{planId}/holeMeasurements";
            var pathParams = new Dictionary<string, string>();
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            string contentType = Configuration.ApiClient.SelectHeaderContentType(new string[0]);
            Dictionary<string, string> headers = CreateHeaders();

            pathParams.Add("siteId", Configuration.ApiClient.ParameterToString(siteId));
            pathParams.Add("planId", Configuration.ApiClient.ParameterToString(planId));
            List<KeyValuePair<string, string>> query = CreateMeasurementQuery(receivedSince, propertyFilter);
            AddAuthorization(headers);

            var response = (IRestResponse)Configuration.ApiClient.CallApi(path, Method.GET, query, null, headers, formParams, fileParams, pathParams, contentType);
            ThrowIfFailed("GetHoleMeasurementsForPlan", response);
            return ToMeasurementResponse(response);
        }

        /// <summary>
        /// Awaits the plan WithHttpInfo variant and returns just its Data.
        /// </summary>
        public async Task<HoleMeasurementArray> GetHoleMeasurementsForPlanAsync(Guid siteId, Guid planId, DateTime? receivedSince = null, string propertyFilter = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            ApiResponse<HoleMeasurementArray> result = await GetHoleMeasurementsForPlanWithHttpInfoAsync(siteId, planId, receivedSince, propertyFilter, cancellationToken);
            return result.Data;
        }

        /// <summary>
        /// Async plan query; error checking happens before the body is deserialized.
        /// </summary>
        public async Task<ApiResponse<HoleMeasurementArray>> GetHoleMeasurementsForPlanWithHttpInfoAsync(Guid siteId, Guid planId, DateTime? receivedSince = null, string propertyFilter = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            const string path = "/v3/{siteId}/plans/{planId}/holeMeasurements";
            var pathParams = new Dictionary<string, string>();
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            string contentType = Configuration.ApiClient.SelectHeaderContentType(new string[0]);
            Dictionary<string, string> headers = CreateHeaders();

            pathParams.Add("siteId", Configuration.ApiClient.ParameterToString(siteId));
            pathParams.Add("planId", Configuration.ApiClient.ParameterToString(planId));
            List<KeyValuePair<string, string>> query = CreateMeasurementQuery(receivedSince, propertyFilter);
            AddAuthorization(headers);

            object raw = await Configuration.ApiClient.CallApiAsync(path, Method.GET, query, null, headers, formParams, fileParams, pathParams, contentType, cancellationToken);
            var response = (IRestResponse)raw;
            ThrowIfFailed("GetHoleMeasurementsForPlan", response);

            if (Debugger.IsAttached && Directory.Exists("c:\\projects"))
            {
                File.WriteAllText("c:\\projects\\import_measurement.json", response.Content);
            }

            return ToMeasurementResponse(response);
        }

        /// <summary>
        /// Discards the ApiResponse, so a caller only learns of failure through an exception raised
        /// by ExceptionFactory.
        /// </summary>
        public void ImportHoleMeasurements(Guid siteId, Guid planId, HoleMeasurementPostArray holeMeasurementPostArray = null)
        {
            ImportHoleMeasurementsWithHttpInfo(siteId, planId, holeMeasurementPostArray);
        }

        /// <summary>
        /// POSTs a batch of measurements to the same plan URL the plan GET reads from; there are no
        /// query parameters, and the body is produced by CreateImportBody.
        /// </summary>
        public ApiResponse<object> ImportHoleMeasurementsWithHttpInfo(Guid siteId, Guid planId, HoleMeasurementPostArray holeMeasurementPostArray = null)
        {
            const string path = "/v3/{siteId}/plans/{planId}/holeMeasurements";
            var pathParams = new Dictionary<string, string>();
            var query = new List<KeyValuePair<string, string>>();
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            // Unlike the GET methods, a JSON content type is chosen from ImportContentTypes
            // because this request carries a body.
            string contentType = Configuration.ApiClient.SelectHeaderContentType(ImportContentTypes);
            Dictionary<string, string> headers = CreateHeaders();

            pathParams.Add("siteId", Configuration.ApiClient.ParameterToString(siteId));
            pathParams.Add("planId", Configuration.ApiClient.ParameterToString(planId));
            object body = CreateImportBody(holeMeasurementPostArray);
            AddAuthorization(headers);

            var response = (IRestResponse)Configuration.ApiClient.CallApi(path, Method.POST, query, body, headers, formParams, fileParams, pathParams, contentType);
            ThrowIfFailed("ImportHoleMeasurements", response);
            // The response body is never deserialized; Data is always null and only status and
            // headers are returned.
            return new ApiResponse<object>((int)response.StatusCode, ToHeaderDictionary(response), null);
        }

        /// <summary>
        /// Awaits the async import and drops its ApiResponse.
        /// </summary>
        public async Task ImportHoleMeasurementsAsync(Guid siteId, Guid planId, HoleMeasurementPostArray holeMeasurementPostArray = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            await ImportHoleMeasurementsWithHttpInfoAsync(siteId, planId, holeMeasurementPostArray, cancellationToken);
        }

        /// <summary>
        /// Async twin of ImportHoleMeasurementsWithHttpInfo, building the same headers, path and
        /// body before passing the cancellation token to CallApiAsync.
        /// </summary>
        public async Task<ApiResponse<object>> ImportHoleMeasurementsWithHttpInfoAsync(Guid siteId, Guid planId, HoleMeasurementPostArray holeMeasurementPostArray = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            const string path = "/v3/{siteId}/plans/{planId}/holeMeasurements";
            var pathParams = new Dictionary<string, string>();
            var query = new List<KeyValuePair<string, string>>();
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            string contentType = Configuration.ApiClient.SelectHeaderContentType(ImportContentTypes);
            Dictionary<string, string> headers = CreateHeaders();

            pathParams.Add("siteId", Configuration.ApiClient.ParameterToString(siteId));
            pathParams.Add("planId", Configuration.ApiClient.ParameterToString(planId));
            object body = CreateImportBody(holeMeasurementPostArray);
            AddAuthorization(headers);

            object raw = await Configuration.ApiClient.CallApiAsync(path, Method.POST, query, body, headers, formParams, fileParams, pathParams, contentType, cancellationToken);
            var response = (IRestResponse)raw;
            ThrowIfFailed("ImportHoleMeasurements", response);
            // As in the synchronous version, only status and headers are returned, with null Data.
            return new ApiResponse<object>((int)response.StatusCode, ToHeaderDictionary(response), null);
        }
    }
}
