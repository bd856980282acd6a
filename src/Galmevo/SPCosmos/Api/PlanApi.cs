/*
 * Wraps the plan endpoints of a versioned REST service for a site. Most operations come in four
 * forms: sync and async calls that return only the deserialized body, and WithHttpInfo variants
 * that also return the status code and headers. The plain forms delegate to the WithHttpInfo
 * forms. Those build path parameters from the site and plan ids, collect optional query values,
 * and pass everything to Send or SendAsync. Those helpers pick a content type, build headers,
 * serialize the body, call the ApiClient held in Configuration, and run ExceptionFactory on the
 * response before it is wrapped. Every call reads the shared Configuration afresh, so later
 * changes to its headers, token or client affect all subsequent requests.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Galmevo.SPCosmos.Client;
using Cosmos.Holes.Contracts.Post;
using Cosmos.Contracts.Api;
using Cosmos.Holes.Contracts.Get;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Keeps no per-request state in fields. The only state is the Configuration it talks through
    /// and the ExceptionFactory that decides which responses become exceptions.
    /// </summary>
    public class PlanApi : IPlanApi, IApiAccessor
    {
        /// <summary>
        /// Content types offered for operations that send a JSON body. Send and SendAsync pass this
        /// list to ApiClient.SelectHeaderContentType to choose the request's content type.
        /// </summary>
        private static readonly string[] JsonContentTypes = { "application/json-patch+json", "application/json", "text/json", "application/_*+json" };
        /// <summary>
        /// Empty content-type list used by operations that send no body, such as deletes, gets and
        /// the unfire and undelete posts.
        /// </summary>
        private static readonly string[] NoContentTypes = new string[0];
        /// <summary>
        /// Accept types offered to ApiClient.SelectHeaderAccept when CreateHeaders builds the
        /// headers for every request.
        /// </summary>
        private static readonly string[] AcceptTypes = { "text/plain", "application/json", "text/json" };

        /// <summary>
        /// The initial factory returns null for every response, which ThrowIfFailed treats as
        /// success. Each constructor replaces it with Configuration.DefaultExceptionFactory.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Builds a fresh Configuration with only BasePath set, instead of using
        /// Configuration.Default. Headers or tokens added to the default instance therefore do not
        /// apply here.
        /// </summary>
        public PlanApi(string basePath)
        {
            Configuration = new Configuration { BasePath = basePath };
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Uses the shared Configuration.Default instance. Headers added through this object are
        /// also seen by every other user of that instance.
        /// </summary>
        public PlanApi()
        {
            Configuration = Configuration.Default;
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// A null argument falls back to Configuration.Default. A call with no arguments binds to
        /// the parameterless constructor instead, under C# overload rules that prefer a candidate
        /// not needing default arguments.
        /// </summary>
        public PlanApi(Configuration configuration = null)
        {
            Configuration = configuration ?? Configuration.Default;
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Replacing this after construction does not refresh ExceptionFactory, which keeps the
        /// factory taken from the earlier configuration.
        /// </summary>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// ThrowIfFailed reads this property on every request, so the check in the getter runs once
        /// per call rather than when a value is assigned.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                // A combined delegate would return only its last handler's result, so reading a
                // multicast factory throws. Because the setter accepts one, every request then
                // fails with InvalidOperationException until a single delegate is assigned.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Reads the URL from the RestClient inside Configuration.ApiClient, not from
        /// Configuration.BasePath, so it reports where requests will actually go.
        /// </summary>
        public string GetBasePath()
        {
            return Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        [Obsolete("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
        public void SetBasePath(string basePath)
        {
        }

        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<string, string> DefaultHeader()
        {
            // ReadOnlyDictionary wraps the live dictionary rather than copying it. Callers see
            // later header changes but cannot modify the headers through the result.
            return new ReadOnlyDictionary<string, string>(Configuration.DefaultHeader);
        }

        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            // Forwards to Configuration. CreateHeaders copies its default headers, so the new
            // header goes into every later request made through this configuration.
            Configuration.AddDefaultHeader(key, value);
        }

        #region CreatePlan

        /// <summary>
        /// Returns only the deserialized body. Error responses are raised inside Send by
        /// ThrowIfFailed, so Data is read only when the factory accepted the response.
        /// </summary>
        public PlanCreated CreatePlan(Guid siteId, PlanPost planPost = null)
        {
            return CreatePlanWithHttpInfo(siteId, planPost).Data;
        }

        public ApiResponse<PlanCreated> CreatePlanWithHttpInfo(Guid siteId, PlanPost planPost = null)
        {
            // POSTs to the site's plan collection, so only {siteId} appears in the path. A null
            // planPost passes through SerializeBody unchanged and reaches CallApi as null.
            IRestResponse response = Send("CreatePlan", Method.POST, "/v3/{siteId}/plans", CreatePathParams(siteId), planPost, JsonContentTypes);
            // Wraps the status code and headers together with the body deserialized as
            // PlanCreated.
            return ToApiResponse<PlanCreated>(response);
        }

        /// <summary>
        /// Awaits the WithHttpInfo form. An exception produced by ExceptionFactory surfaces from
        /// this await, not as a faulted Data value.
        /// </summary>
        public async Task<PlanCreated> CreatePlanAsync(Guid siteId, PlanPost planPost = null, CancellationToken cancellationToken = default)
        {
            ApiResponse<PlanCreated> response = await CreatePlanWithHttpInfoAsync(siteId, planPost, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<PlanCreated>> CreatePlanWithHttpInfoAsync(Guid siteId, PlanPost planPost = null, CancellationToken cancellationToken = default)
        {
            // Sends the same request as the sync form, with the cancellation token forwarded to
            // CallApiAsync.
            IRestResponse response = await SendAsync("CreatePlan", Method.POST, "/v3/{siteId}/plans", CreatePathParams(siteId), planPost, JsonContentTypes, cancellationToken);
            return ToApiResponse<PlanCreated>(response);
        }

        #endregion

        #region CreatePlanNote

        /// <summary>
        /// Adds a note under one plan and returns the ObjectCreated body from the response.
        /// </summary>
        public ObjectCreated CreatePlanNote(Guid siteId, Guid planId, PlanNotePost planNotePost = null)
        {
            return CreatePlanNoteWithHttpInfo(siteId, planId, planNotePost).Data;
        }

        public ApiResponse<ObjectCreated> CreatePlanNoteWithHttpInfo(Guid siteId, Guid planId, PlanNotePost planNotePost = null)
        {
            // Both ids are substituted into the path, and the note body is serialized as JSON.
            IRestResponse response = Send("CreatePlanNote", Method.POST, "/v3/{siteId}/plans/{planId}/notes", CreatePathParams(siteId, planId), planNotePost, JsonContentTypes);
            return ToApiResponse<ObjectCreated>(response);
        }

        public async Task<ObjectCreated> CreatePlanNoteAsync(Guid siteId, Guid planId, PlanNotePost planNotePost = null, CancellationToken cancellationToken = default)
        {
            ApiResponse<ObjectCreated> response = await CreatePlanNoteWithHttpInfoAsync(siteId, planId, planNotePost, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<ObjectCreated>> CreatePlanNoteWithHttpInfoAsync(Guid siteId, Guid planId, PlanNotePost planNotePost = null, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("CreatePlanNote", Method.POST, "/v3/{siteId}/plans/{planId}/notes", CreatePathParams(siteId, planId), planNotePost, JsonContentTypes, cancellationToken);
            return ToApiResponse<ObjectCreated>(response);
        }

        #endregion

        #region DeleteHoles

        /// <summary>
        /// Discards the wrapped response. The only visible effects are the request itself and any
        /// exception thrown for a failed response.
        /// </summary>
        public void DeleteHoles(Guid siteId, Guid planId, DeleteHolesPost deleteHolesPost = null)
        {
            DeleteHolesWithHttpInfo(siteId, planId, deleteHolesPost);
        }

        public ApiResponse<object> DeleteHolesWithHttpInfo(Guid siteId, Guid planId, DeleteHolesPost deleteHolesPost = null)
        {
            // A DELETE that still sends a serialized DeleteHolesPost body, which is why it offers
            // JsonContentTypes where DeletePlan offers none.
            IRestResponse response = Send("DeleteHoles", Method.DELETE, "/v3/{siteId}/plans/{planId}/holes", CreatePathParams(siteId, planId), deleteHolesPost, JsonContentTypes);
            // The response body is never deserialized. The result carries only the status code and
            // headers, with Data set to null.
            return ToEmptyApiResponse(response);
        }

        /// <summary>
        /// Completes once the request finishes and the response has passed ThrowIfFailed. There is
        /// no value to return.
        /// </summary>
        public async Task DeleteHolesAsync(Guid siteId, Guid planId, DeleteHolesPost deleteHolesPost = null, CancellationToken cancellationToken = default)
        {
            await DeleteHolesWithHttpInfoAsync(siteId, planId, deleteHolesPost, cancellationToken);
        }

        public async Task<ApiResponse<object>> DeleteHolesWithHttpInfoAsync(Guid siteId, Guid planId, DeleteHolesPost deleteHolesPost = null, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("DeleteHoles", Method.DELETE, "/v3/{siteId}/plans/{planId}/holes", CreatePathParams(siteId, planId), deleteHolesPost, JsonContentTypes, cancellationToken);
            return ToEmptyApiResponse(response);
        }

        #endregion

        #region DeletePlan

        /// <summary>
        /// Deletes a whole plan. UndeletePlan further down addresses the same plan path with an
        /// /undelete suffix.
        /// </summary>
        public void DeletePlan(Guid siteId, Guid planId)
        {
            DeletePlanWithHttpInfo(siteId, planId);
        }

        public ApiResponse<object> DeletePlanWithHttpInfo(Guid siteId, Guid planId)
        {
            // Sends no body, so NoContentTypes is passed and the null body goes straight through
            // SerializeBody.
            IRestResponse response = Send("DeletePlan", Method.DELETE, "/v3/{siteId}/plans/{planId}", CreatePathParams(siteId, planId), null, NoContentTypes);
            return ToEmptyApiResponse(response);
        }

        public async Task DeletePlanAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            await DeletePlanWithHttpInfoAsync(siteId, planId, cancellationToken);
        }

        public async Task<ApiResponse<object>> DeletePlanWithHttpInfoAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("DeletePlan", Method.DELETE, "/v3/{siteId}/plans/{planId}", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken);
            return ToEmptyApiResponse(response);
        }

        #endregion

        #region FirePlan

        /// <summary>
        /// Fires a plan. UnfirePlan posts to the matching /unfire path without a body.
        /// </summary>
        public void FirePlan(Guid siteId, Guid planId, PlanFiredPost planFiredPost = null)
        {
            FirePlanWithHttpInfo(siteId, planId, planFiredPost);
        }

        public ApiResponse<object> FirePlanWithHttpInfo(Guid siteId, Guid planId, PlanFiredPost planFiredPost = null)
        {
            // POST to the plan's /fire path with an optional JSON body. Any response body is
            // ignored by ToEmptyApiResponse.
            IRestResponse response = Send("FirePlan", Method.POST, "/v3/{siteId}/plans/{planId}/fire", CreatePathParams(siteId, planId), planFiredPost, JsonContentTypes);
            return ToEmptyApiResponse(response);
        }

        public async Task FirePlanAsync(Guid siteId, Guid planId, PlanFiredPost planFiredPost = null, CancellationToken cancellationToken = default)
        {
            await FirePlanWithHttpInfoAsync(siteId, planId, planFiredPost, cancellationToken);
        }

        public async Task<ApiResponse<object>> FirePlanWithHttpInfoAsync(Guid siteId, Guid planId, PlanFiredPost planFiredPost = null, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("FirePlan", Method.POST, "/v3/{siteId}/plans/{planId}/fire", CreatePathParams(siteId, planId), planFiredPost, JsonContentTypes, cancellationToken);
            return ToEmptyApiResponse(response);
        }

        #endregion

        #region GetHoleList

        /// <summary>
        /// Returns the HoleList body. A null includeDeleted leaves the flag out of the request.
        /// </summary>
        public HoleList GetHoleList(Guid siteId, Guid planId, bool? includeDeleted = default)
        {
            return GetHoleListWithHttpInfo(siteId, planId, includeDeleted).Data;
        }

        public ApiResponse<HoleList> GetHoleListWithHttpInfo(Guid siteId, Guid planId, bool? includeDeleted = default)
        {
            // Each WithHttpInfo call starts a new list, so no query values carry over between
            // calls.
            var queryParams = new List<KeyValuePair<string, string>>();
            // AddQueryParam skips null values. False is still sent, while an unset flag is left
            // out of the query entirely.
            AddQueryParam(queryParams, "includeDeleted", includeDeleted);
            // The GET form passes queryParams as the last argument of Send.
            IRestResponse response = Send("GetHoleList", Method.GET, "/v3/{siteId}/plans/{planId}/holeList", CreatePathParams(siteId, planId), null, NoContentTypes, queryParams);
            return ToApiResponse<HoleList>(response);
        }

        public async Task<HoleList> GetHoleListAsync(Guid siteId, Guid planId, bool? includeDeleted = default, CancellationToken cancellationToken = default)
        {
            ApiResponse<HoleList> response = await GetHoleListWithHttpInfoAsync(siteId, planId, includeDeleted, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<HoleList>> GetHoleListWithHttpInfoAsync(Guid siteId, Guid planId, bool? includeDeleted = default, CancellationToken cancellationToken = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            AddQueryParam(queryParams, "includeDeleted", includeDeleted);
            // In SendAsync the cancellation token comes before the optional queryParams, so the
            // list is passed after it.
            IRestResponse response = await SendAsync("GetHoleList", Method.GET, "/v3/{siteId}/plans/{planId}/holeList", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken, queryParams);
            return ToApiResponse<HoleList>(response);
        }

        #endregion

        #region GetHolesForPlan

        /// <summary>
        /// Both filters are optional. For example, GetHolesForPlan(site, plan, null, true) sends
        /// only includeDeletedHoles=true.
        /// </summary>
        public HoleArray GetHolesForPlan(Guid siteId, Guid planId, DateTime? modifiedSince = default, bool? includeDeletedHoles = default)
        {
            return GetHolesForPlanWithHttpInfo(siteId, planId, modifiedSince, includeDeletedHoles).Data;
        }

        public ApiResponse<HoleArray> GetHolesForPlanWithHttpInfo(Guid siteId, Guid planId, DateTime? modifiedSince = default, bool? includeDeletedHoles = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            // The DateTime is turned into query text by ApiClient.ParameterToKeyValuePairs. Query
            // values keep the order in which they are added here.
            AddQueryParam(queryParams, "modifiedSince", modifiedSince);
            AddQueryParam(queryParams, "includeDeletedHoles", includeDeletedHoles);
            // Same path as DeleteHoles but with GET, so this reads the holes instead of removing
            // them.
            IRestResponse response = Send("GetHolesForPlan", Method.GET, "/v3/{siteId}/plans/{planId}/holes", CreatePathParams(siteId, planId), null, NoContentTypes, queryParams);
            return ToApiResponse<HoleArray>(response);
        }

        public async Task<HoleArray> GetHolesForPlanAsync(Guid siteId, Guid planId, DateTime? modifiedSince = default, bool? includeDeletedHoles = default, CancellationToken cancellationToken = default)
        {
            ApiResponse<HoleArray> response = await GetHolesForPlanWithHttpInfoAsync(siteId, planId, modifiedSince, includeDeletedHoles, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<HoleArray>> GetHolesForPlanWithHttpInfoAsync(Guid siteId, Guid planId, DateTime? modifiedSince = default, bool? includeDeletedHoles = default, CancellationToken cancellationToken = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            AddQueryParam(queryParams, "modifiedSince", modifiedSince);
            AddQueryParam(queryParams, "includeDeletedHoles", includeDeletedHoles);
            IRestResponse response = await SendAsync("GetHolesForPlan", Method.GET, "/v3/{siteId}/plans/{planId}/holes", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken, queryParams);
            return ToApiResponse<HoleArray>(response);
        }

        #endregion

        #region GetPlan

        /// <summary>
        /// Returns the plan body. includeHoles is sent only when it has a value.
        /// </summary>
        public Plan GetPlan(Guid siteId, Guid planId, bool? includeHoles = default)
        {
            return GetPlanWithHttpInfo(siteId, planId, includeHoles).Data;
        }

        public ApiResponse<Plan> GetPlanWithHttpInfo(Guid siteId, Guid planId, bool? includeHoles = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            // A null includeHoles produces an empty query list.
            AddQueryParam(queryParams, "includeHoles", includeHoles);
            IRestResponse response = Send("GetPlan", Method.GET, "/v3/{siteId}/plans/{planId}", CreatePathParams(siteId, planId), null, NoContentTypes, queryParams);
            return ToApiResponse<Plan>(response);
        }

        public async Task<Plan> GetPlanAsync(Guid siteId, Guid planId, bool? includeHoles = default, CancellationToken cancellationToken = default)
        {
            ApiResponse<Plan> response = await GetPlanWithHttpInfoAsync(siteId, planId, includeHoles, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<Plan>> GetPlanWithHttpInfoAsync(Guid siteId, Guid planId, bool? includeHoles = default, CancellationToken cancellationToken = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            AddQueryParam(queryParams, "includeHoles", includeHoles);
            IRestResponse response = await SendAsync("GetPlan", Method.GET, "/v3/{siteId}/plans/{planId}", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken, queryParams);
            if (System.Diagnostics.Debugger.IsAttached && System.IO.Directory.Exists("c:\\projects"))
            {
                System.IO.File.WriteAllText("c:\\projects\\import_plan.json", response.Content);
            }
            return ToApiResponse<Plan>(response);
        }

        #endregion

        #region GetPlanList

        /// <summary>
        /// All filters are optional, and each one that is null is omitted from the request.
        /// </summary>
        public PlanList GetPlanList(Guid siteId, DateTime? modifiedSince = default, string nameFilter = null, bool? includeFired = default, bool? includeDeleted = default, int? limit = default)
        {
            return GetPlanListWithHttpInfo(siteId, modifiedSince, nameFilter, includeFired, includeDeleted, limit).Data;
        }

        public ApiResponse<PlanList> GetPlanListWithHttpInfo(Guid siteId, DateTime? modifiedSince = default, string nameFilter = null, bool? includeFired = default, bool? includeDeleted = default, int? limit = default)
        {
            // Shares CreatePlanListQuery with the async form, so both send identical query strings
            // for the same arguments.
            List<KeyValuePair<string, string>> queryParams = CreatePlanListQuery(modifiedSince, nameFilter, includeFired, includeDeleted, limit);
            // The list endpoint lives directly under the site, so only siteId is substituted into
            // the path.
            IRestResponse response = Send("GetPlanList", Method.GET, "/v3/{siteId}/planList", CreatePathParams(siteId), null, NoContentTypes, queryParams);
            return ToApiResponse<PlanList>(response);
        }

        public async Task<PlanList> GetPlanListAsync(Guid siteId, DateTime? modifiedSince = default, string nameFilter = null, bool? includeFired = default, bool? includeDeleted = default, int? limit = default, CancellationToken cancellationToken = default)
        {
            ApiResponse<PlanList> response = await GetPlanListWithHttpInfoAsync(siteId, modifiedSince, nameFilter, includeFired, includeDeleted, limit, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<PlanList>> GetPlanListWithHttpInfoAsync(Guid siteId, DateTime? modifiedSince = default, string nameFilter = null, bool? includeFired = default, bool? includeDeleted = default, int? limit = default, CancellationToken cancellationToken = default)
        {
            List<KeyValuePair<string, string>> queryParams = CreatePlanListQuery(modifiedSince, nameFilter, includeFired, includeDeleted, limit);
            IRestResponse response = await SendAsync("GetPlanList", Method.GET, "/v3/{siteId}/planList", CreatePathParams(siteId), null, NoContentTypes, cancellationToken, queryParams);
            return ToApiResponse<PlanList>(response);
        }

        /// <summary>
        /// Adds the filters in a fixed order and skips nulls. For example, nameFilter "A",
        /// includeFired false, limit 20 and the others null give nameFilter, includeFired and
        /// limit, in that order.
        /// </summary>
        private List<KeyValuePair<string, string>> CreatePlanListQuery(DateTime? modifiedSince, string nameFilter, bool? includeFired, bool? includeDeleted, int? limit)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            AddQueryParam(queryParams, "modifiedSince", modifiedSince);
            AddQueryParam(queryParams, "nameFilter", nameFilter);
            AddQueryParam(queryParams, "includeFired", includeFired);
            AddQueryParam(queryParams, "includeDeleted", includeDeleted);
            AddQueryParam(queryParams, "limit", limit);
            return queryParams;
        }

        #endregion

        #region GetPlanNotes

        /// <summary>
        /// Returns the plan's notes, optionally including deleted ones or only those received after
        /// a given time.
        /// </summary>
        public PlanNoteArray GetPlanNotes(Guid siteId, Guid planId, bool? includeDeleted = default, DateTime? receivedSince = default)
        {
            return GetPlanNotesWithHttpInfo(siteId, planId, includeDeleted, receivedSince).Data;
        }

        public ApiResponse<PlanNoteArray> GetPlanNotesWithHttpInfo(Guid siteId, Guid planId, bool? includeDeleted = default, DateTime? receivedSince = default)
        {
            // Both filters are optional and, like every other filter here, left out of the query
            // when null.
            var queryParams = new List<KeyValuePair<string, string>>();
            AddQueryParam(queryParams, "includeDeleted", includeDeleted);
            AddQueryParam(queryParams, "receivedSince", receivedSince);
            IRestResponse response = Send("GetPlanNotes", Method.GET, "/v3/{siteId}/plans/{planId}/notes", CreatePathParams(siteId, planId), null, NoContentTypes, queryParams);
            return ToApiResponse<PlanNoteArray>(response);
        }

        public async Task<PlanNoteArray> GetPlanNotesAsync(Guid siteId, Guid planId, bool? includeDeleted = default, DateTime? receivedSince = default, CancellationToken cancellationToken = default)
        {
            ApiResponse<PlanNoteArray> response = await GetPlanNotesWithHttpInfoAsync(siteId, planId, includeDeleted, receivedSince, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<PlanNoteArray>> GetPlanNotesWithHttpInfoAsync(Guid siteId, Guid planId, bool? includeDeleted = default, DateTime? receivedSince = default, CancellationToken cancellationToken = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            AddQueryParam(queryParams, "includeDeleted", includeDeleted);
            AddQueryParam(queryParams, "receivedSince", receivedSince);
            IRestResponse response = await SendAsync("GetPlanNotes", Method.GET, "/v3/{siteId}/plans/{planId}/notes", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken, queryParams);
            return ToApiResponse<PlanNoteArray>(response);
        }

        #endregion

        #region IsReady

        /// <summary>
        /// Returns the PlanReadyStatus body. The request takes no query values and no body.
        /// </summary>
        public PlanReadyStatus IsReady(Guid siteId, Guid planId)
        {
            return IsReadyWithHttpInfo(siteId, planId).Data;
        }

        public ApiResponse<PlanReadyStatus> IsReadyWithHttpInfo(Guid siteId, Guid planId)
        {
            // GET on the plan's isReady path. A non-null result means the configured exception
            // factory accepted the response.
            IRestResponse response = Send("IsReady", Method.GET, "/v3/{siteId}/plans/{planId}/isReady", CreatePathParams(siteId, planId), null, NoContentTypes);
            return ToApiResponse<PlanReadyStatus>(response);
        }

        public async Task<PlanReadyStatus> IsReadyAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            ApiResponse<PlanReadyStatus> response = await IsReadyWithHttpInfoAsync(siteId, planId, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<PlanReadyStatus>> IsReadyWithHttpInfoAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("IsReady", Method.GET, "/v3/{siteId}/plans/{planId}/isReady", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken);
            return ToApiResponse<PlanReadyStatus>(response);
        }

        #endregion

        #region MoveHoles

        /// <summary>
        /// Posts a MoveHolesPost to the plan and returns nothing. Failures arrive only as
        /// exceptions from ThrowIfFailed.
        /// </summary>
        public void MoveHoles(Guid siteId, Guid planId, MoveHolesPost moveHolesPost = null)
        {
            MoveHolesWithHttpInfo(siteId, planId, moveHolesPost);
        }

        public ApiResponse<object> MoveHolesWithHttpInfo(Guid siteId, Guid planId, MoveHolesPost moveHolesPost = null)
        {
            // JSON POST whose response body is ignored.
            IRestResponse response = Send("MoveHoles", Method.POST, "/v3/{siteId}/plans/{planId}/moveHoles", CreatePathParams(siteId, planId), moveHolesPost, JsonContentTypes);
            return ToEmptyApiResponse(response);
        }

        public async Task MoveHolesAsync(Guid siteId, Guid planId, MoveHolesPost moveHolesPost = null, CancellationToken cancellationToken = default)
        {
            await MoveHolesWithHttpInfoAsync(siteId, planId, moveHolesPost, cancellationToken);
        }

        public async Task<ApiResponse<object>> MoveHolesWithHttpInfoAsync(Guid siteId, Guid planId, MoveHolesPost moveHolesPost = null, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("MoveHoles", Method.POST, "/v3/{siteId}/plans/{planId}/moveHoles", CreatePathParams(siteId, planId), moveHolesPost, JsonContentTypes, cancellationToken);
            return ToEmptyApiResponse(response);
        }

        #endregion

        #region RenameHoles

        /// <summary>
        /// Same pattern as MoveHoles, with a RenameHolesPost body sent to the renameHoles path.
        /// </summary>
        public void RenameHoles(Guid siteId, Guid planId, RenameHolesPost renameHolesPost = null)
        {
            RenameHolesWithHttpInfo(siteId, planId, renameHolesPost);
        }

        public ApiResponse<object> RenameHolesWithHttpInfo(Guid siteId, Guid planId, RenameHolesPost renameHolesPost = null)
        {
            // JSON POST whose response body is ignored.
            IRestResponse response = Send("RenameHoles", Method.POST, "/v3/{siteId}/plans/{planId}/renameHoles", CreatePathParams(siteId, planId), renameHolesPost, JsonContentTypes);
            return ToEmptyApiResponse(response);
        }

        public async Task RenameHolesAsync(Guid siteId, Guid planId, RenameHolesPost renameHolesPost = null, CancellationToken cancellationToken = default)
        {
            await RenameHolesWithHttpInfoAsync(siteId, planId, renameHolesPost, cancellationToken);
        }

        public async Task<ApiResponse<object>> RenameHolesWithHttpInfoAsync(Guid siteId, Guid planId, RenameHolesPost renameHolesPost = null, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("RenameHoles", Method.POST, "/v3/{siteId}/plans/{planId}/renameHoles", CreatePathParams(siteId, planId), renameHolesPost, JsonContentTypes, cancellationToken);
            return ToEmptyApiResponse(response);
        }

        #endregion

        #region UndeletePlan

        /// <summary>
        /// Restores a deleted plan by POSTing to the plan's /undelete path with no body.
        /// </summary>
        public void UndeletePlan(Guid siteId, Guid planId)
        {
            UndeletePlanWithHttpInfo(siteId, planId);
        }

        public ApiResponse<object> UndeletePlanWithHttpInfo(Guid siteId, Guid planId)
        {
            // POST with a null body and NoContentTypes. Only the status and headers are kept.
            IRestResponse response = Send("UndeletePlan", Method.POST, "/v3/{siteId}/plans/{planId}/undelete", CreatePathParams(siteId, planId), null, NoContentTypes);
            return ToEmptyApiResponse(response);
        }

        public async Task UndeletePlanAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            await UndeletePlanWithHttpInfoAsync(siteId, planId, cancellationToken);
        }

        public async Task<ApiResponse<object>> UndeletePlanWithHttpInfoAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("UndeletePlan", Method.POST, "/v3/{siteId}/plans/{planId}/undelete", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken);
            return ToEmptyApiResponse(response);
        }

        #endregion

        #region UnfirePlan

        /// <summary>
        /// Reverses FirePlan by POSTing to the /unfire path with no body.
        /// </summary>
        public void UnfirePlan(Guid siteId, Guid planId)
        {
            UnfirePlanWithHttpInfo(siteId, planId);
        }

        public ApiResponse<object> UnfirePlanWithHttpInfo(Guid siteId, Guid planId)
        {
            // POST with a null body and NoContentTypes. Only the status and headers are kept.
            IRestResponse response = Send("UnfirePlan", Method.POST, "/v3/{siteId}/plans/{planId}/unfire", CreatePathParams(siteId, planId), null, NoContentTypes);
            return ToEmptyApiResponse(response);
        }

        public async Task UnfirePlanAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            await UnfirePlanWithHttpInfoAsync(siteId, planId, cancellationToken);
        }

        public async Task<ApiResponse<object>> UnfirePlanWithHttpInfoAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("UnfirePlan", Method.POST, "/v3/{siteId}/plans/{planId}/unfire", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken);
            return ToEmptyApiResponse(response);
        }

        #endregion

        #region UpdatePlan

        /// <summary>
        /// Takes the same PlanPost type as CreatePlan, but targets an existing plan and returns
        /// PlanUpdated.
        /// </summary>
        public PlanUpdated UpdatePlan(Guid siteId, Guid planId, PlanPost planPost = null)
        {
            return UpdatePlanWithHttpInfo(siteId, planId, planPost).Data;
        }

        public ApiResponse<PlanUpdated> UpdatePlanWithHttpInfo(Guid siteId, Guid planId, PlanPost planPost = null)
        {
            // PUT to the plan path, the same path that GetPlan reads and DeletePlan removes.
            IRestResponse response = Send("UpdatePlan", Method.PUT, "/v3/{siteId}/plans/{planId}", CreatePathParams(siteId, planId), planPost, JsonContentTypes);
            return ToApiResponse<PlanUpdated>(response);
        }

        public async Task<PlanUpdated> UpdatePlanAsync(Guid siteId, Guid planId, PlanPost planPost = null, CancellationToken cancellationToken = default)
        {
            ApiResponse<PlanUpdated> response = await UpdatePlanWithHttpInfoAsync(siteId, planId, planPost, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<PlanUpdated>> UpdatePlanWithHttpInfoAsync(Guid siteId, Guid planId, PlanPost planPost = null, CancellationToken cancellationToken = default)
        {
            IRestResponse response = await SendAsync("UpdatePlan", Method.PUT, "/v3/{siteId}/plans/{planId}", CreatePathParams(siteId, planId), planPost, JsonContentTypes, cancellationToken);
            return ToApiResponse<PlanUpdated>(response);
        }

        #endregion

        #region GetPlanId

        /// <summary>
        /// Looks up a plan's id by its name within a site. A null or blank name fails before any
        /// request is sent.
        /// </summary>
        public PlanId GetPlanId(Guid siteId, string planName)
        {
            return GetPlanIdWithHttpInfo(siteId, planName).Data;
        }

        public ApiResponse<PlanId> GetPlanIdWithHttpInfo(Guid siteId, string planName)
        {
            // Validation and trimming happen in CreatePlanNameQuery, before Send is called.
            List<KeyValuePair<string, string>> queryParams = CreatePlanNameQuery(planName);
            // The name travels as a query value instead of a path segment, and the path holds only
            // siteId.
            IRestResponse response = Send("GetPlanId", Method.GET, "/v3/{siteId}/plans/id/byName", CreatePathParams(siteId), null, NoContentTypes, queryParams);
            return ToApiResponse<PlanId>(response);
        }

        public async Task<PlanId> GetPlanIdAsync(Guid siteId, string planName, CancellationToken cancellationToken = default)
        {
            ApiResponse<PlanId> response = await GetPlanIdWithHttpInfoAsync(siteId, planName, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<PlanId>> GetPlanIdWithHttpInfoAsync(Guid siteId, string planName, CancellationToken cancellationToken = default)
        {
            List<KeyValuePair<string, string>> queryParams = CreatePlanNameQuery(planName);
            IRestResponse response = await SendAsync("GetPlanId", Method.GET, "/v3/{siteId}/plans/id/byName", CreatePathParams(siteId), null, NoContentTypes, cancellationToken, queryParams);
            return ToApiResponse<PlanId>(response);
        }

        /// <summary>
        /// Trims the name first, so "  North Pit  " is sent as "North Pit". A name that is null,
        /// empty or only whitespace throws ApiException with code 400, with no network call.
        /// </summary>
        private List<KeyValuePair<string, string>> CreatePlanNameQuery(string planName)
        {
            planName = planName?.Trim();
            if (string.IsNullOrEmpty(planName))
            {
                throw new ApiException(400, "Missing required parameter 'planName' when calling PlanApi->GetPlanId");
            }
            var queryParams = new List<KeyValuePair<string, string>>();
            AddQueryParam(queryParams, "name", planName);
            return queryParams;
        }

        #endregion

        #region HoleComments

        /// <summary>
        /// Only async forms exist for hole comments. Returns the comments, optionally limited to
        /// those received after receivedSince.
        /// </summary>
        public async Task<HoleCommentArray> GetHoleCommentsAsync(Guid siteId, Guid planId, DateTime? receivedSince = default, CancellationToken cancellationToken = default)
        {
            ApiResponse<HoleCommentArray> response = await GetHoleCommentsWithHttpInfoAsync(siteId, planId, receivedSince, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<HoleCommentArray>> GetHoleCommentsWithHttpInfoAsync(Guid siteId, Guid planId, DateTime? receivedSince = default, CancellationToken cancellationToken = default)
        {
            var queryParams = new List<KeyValuePair<string, string>>();
            // The filter is omitted when null, so the query list may stay empty.
            AddQueryParam(queryParams, "receivedSince", receivedSince);
            IRestResponse response = await SendAsync("GetHoleComments", Method.GET, "/v3/{siteId}/plans/{planId}/HoleComments", CreatePathParams(siteId, planId), null, NoContentTypes, cancellationToken, queryParams);
            return ToApiResponse<HoleCommentArray>(response);
        }

        /// <summary>
        /// Posts a batch of hole comments and returns the HoleCommentsSaved body.
        /// </summary>
        public async Task<HoleCommentsSaved> UpsertHoleCommentsAsync(Guid siteId, Guid planId, HoleCommentArrayPost holeCommentArrayPost = null, CancellationToken cancellationToken = default)
        {
            ApiResponse<HoleCommentsSaved> response = await UpsertHoleCommentsWithHttpInfoAsync(siteId, planId, holeCommentArrayPost, cancellationToken);
            return response.Data;
        }

        public async Task<ApiResponse<HoleCommentsSaved>> UpsertHoleCommentsWithHttpInfoAsync(Guid siteId, Guid planId, HoleCommentArrayPost holeCommentArrayPost = null, CancellationToken cancellationToken = default)
        {
            // JSON POST whose response body is deserialized, unlike the move and rename posts.
            IRestResponse response = await SendAsync("UpsertHoleComments", Method.POST, "/v3/{siteId}/plans/{planId}/holeComments", CreatePathParams(siteId, planId), holeCommentArrayPost, JsonContentTypes, cancellationToken);
            return ToApiResponse<HoleCommentsSaved>(response);
        }

        #endregion

        #region Request helpers

        /// <summary>
        /// ApiClient.ParameterToString formats the Guid. The key must match the {siteId}
        /// placeholder in the path templates.
        /// </summary>
        private Dictionary<string, string> CreatePathParams(Guid siteId)
        {
            return new Dictionary<string, string> { { "siteId", Configuration.ApiClient.ParameterToString(siteId) } };
        }

        /// <summary>
        /// Builds on the single-id overload, so planId always comes with siteId. The two keys
        /// differ, so Add cannot hit a duplicate.
        /// </summary>
        private Dictionary<string, string> CreatePathParams(Guid siteId, Guid planId)
        {
            Dictionary<string, string> pathParams = CreatePathParams(siteId);
            pathParams.Add("planId", Configuration.ApiClient.ParameterToString(planId));
            return pathParams;
        }

        /// <summary>
        /// An empty bool?, int? or DateTime? boxes to null, so unset filters are skipped while
        /// false or 0 are still sent. The empty collection-format argument is passed through to
        /// ParameterToKeyValuePairs unchanged.
        /// </summary>
        private void AddQueryParam(List<KeyValuePair<string, string>> queryParams, string name, object value)
        {
            if (value != null)
            {
                queryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", name, value));
            }
        }

        /// <summary>
        /// Builds a new header set for each request from the configuration's defaults, the chosen
        /// Accept value and the bearer token.
        /// </summary>
        private Dictionary<string, string> CreateHeaders()
        {
            // Copies the defaults so that the additions below never alter
            // Configuration.DefaultHeader.
            var headers = new Dictionary<string, string>(Configuration.DefaultHeader);
            string accept = Configuration.ApiClient.SelectHeaderAccept(AcceptTypes);
            if (accept != null)
            {
                // Add throws ArgumentException if the default headers already contain an "Accept"
                // key with the same casing.
                headers.Add("Accept", accept);
            }
            // A null or empty token adds no Authorization header. A non-empty token overwrites any
            // Authorization entry copied from the defaults, because the indexer is used.
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
            {
                headers["Authorization"] = "Bearer " + Configuration.AccessToken;
            }
            return headers;
        }

        /// <summary>
        /// Byte arrays and null pass through untouched. Any other object is handed to
        /// ApiClient.Serialize.
        /// </summary>
        private object SerializeBody(object body)
        {
            if (body != null && body.GetType() != typeof(byte[]))
            {
                return Configuration.ApiClient.Serialize(body);
            }
            return body;
        }

        /// <summary>
        /// The single sync path for all operations. It chooses a content type, sends empty form and
        /// file parameter sets, and checks the response before returning it.
        /// </summary>
        private IRestResponse Send(string operation, Method method, string path, Dictionary<string, string> pathParams, object body, string[] contentTypes, List<KeyValuePair<string, string>> queryParams = null)
        {
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);
            // A null queryParams becomes an empty list. The untyped result of CallApi is cast to
            // IRestResponse.
            var response = (IRestResponse)Configuration.ApiClient.CallApi(path, method, queryParams ?? new List<KeyValuePair<string, string>>(), SerializeBody(body), CreateHeaders(), new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams, contentType);
            // Runs before the caller wraps or deserializes anything, so a rejected response never
            // reaches ToApiResponse.
            ThrowIfFailed(operation, response);
            return response;
        }

        /// <summary>
        /// The async counterpart of Send. It builds the request the same way and forwards
        /// cancellationToken to CallApiAsync.
        /// </summary>
        private async Task<IRestResponse> SendAsync(string operation, Method method, string path, Dictionary<string, string> pathParams, object body, string[] contentTypes, CancellationToken cancellationToken, List<KeyValuePair<string, string>> queryParams = null)
        {
            string contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);
            object result = await Configuration.ApiClient.CallApiAsync(path, method, queryParams ?? new List<KeyValuePair<string, string>>(), SerializeBody(body), CreateHeaders(), new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams, contentType, cancellationToken);
            var response = (IRestResponse)result;
            // Cancellation or transport exceptions from CallApiAsync propagate before this check.
            // Only completed responses reach the factory.
            ThrowIfFailed(operation, response);
            return response;
        }

        /// <summary>
        /// If the factory is null, nothing is thrown. If the factory returns null, the response is
        /// accepted whatever its status code.
        /// </summary>
        private void ThrowIfFailed(string operation, IRestResponse response)
        {
            // Reading the property applies the multicast check on every request.
            ExceptionFactory factory = ExceptionFactory;
            if (factory != null)
            {
                Exception exception = factory(operation, response);
                if (exception != null)
                {
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Joining a one-element array yields that value's string form, with null as an empty
        /// string. ToDictionary throws ArgumentException if two headers share a name.
        /// </summary>
        private static Dictionary<string, string> GetResponseHeaders(IRestResponse response)
        {
            return response.Headers.ToDictionary(x => x.Name, x => string.Join(",", new object[] { x.Value }));
        }

        /// <summary>
        /// The status code is cast to int, and the result of ApiClient.Deserialize is cast to T for
        /// the Data property.
        /// </summary>
        private ApiResponse<T> ToApiResponse<T>(IRestResponse response)
        {
            return new ApiResponse<T>((int)response.StatusCode, GetResponseHeaders(response), (T)Configuration.ApiClient.Deserialize(response, typeof(T)));
        }

        /// <summary>
        /// Used by operations whose response body is ignored. Data is always null, while the status
        /// code and headers are still kept.
        /// </summary>
        private static ApiResponse<object> ToEmptyApiResponse(IRestResponse response)
        {
            return new ApiResponse<object>((int)response.StatusCode, GetResponseHeaders(response), null);
        }

        #endregion
    }
}
