using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Cosmos.Avm.Client;
using Cosmos.Avm.Model;
using Cosmos.Contracts.Api;

namespace Cosmos.Avm.Api
{
    public interface IDataApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        void DeleteAvmDomain (Guid siteId, Guid domainId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> DeleteAvmDomainWithHttpInfo (Guid siteId, Guid domainId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        void DeleteAvmModellingLocation (Guid siteId, Guid domainId, Guid poiId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> DeleteAvmModellingLocationWithHttpInfo (Guid siteId, Guid domainId, Guid poiId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        void DeleteAvmSeedFile (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> DeleteAvmSeedFileWithHttpInfo (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;AvmCoordinate&gt;</returns>
        List<AvmCoordinate> GetAvmBoundary (Guid siteId, Guid domainId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;AvmCoordinate&gt;</returns>
        ApiResponse<List<AvmCoordinate>> GetAvmBoundaryWithHttpInfo (Guid siteId, Guid domainId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AvmDomainDetail</returns>
        AvmDomainDetail GetAvmDomainDetail (Guid siteId, Guid domainId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AvmDomainDetail</returns>
        ApiResponse<AvmDomainDetail> GetAvmDomainDetailWithHttpInfo (Guid siteId, Guid domainId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="includeDeleted"> (optional)</param>
        /// <returns>AvmDomainList</returns>
        AvmDomainList GetAvmDomainList (Guid siteId, bool? includeDeleted = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="includeDeleted"> (optional)</param>
        /// <returns>ApiResponse of AvmDomainList</returns>
        ApiResponse<AvmDomainList> GetAvmDomainListWithHttpInfo (Guid siteId, bool? includeDeleted = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AvmModellingLocationDetail</returns>
        AvmModellingLocationDetail GetAvmModellingLocationDetail (Guid siteId, Guid domainId, Guid poiId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AvmModellingLocationDetail</returns>
        ApiResponse<AvmModellingLocationDetail> GetAvmModellingLocationDetailWithHttpInfo (Guid siteId, Guid domainId, Guid poiId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AvmModellingLocationList</returns>
        AvmModellingLocationList GetAvmModellingLocationList (Guid siteId, Guid domainId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AvmModellingLocationList</returns>
        ApiResponse<AvmModellingLocationList> GetAvmModellingLocationListWithHttpInfo (Guid siteId, Guid domainId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>AvmPoiPropertiesList</returns>
        AvmPoiPropertiesList GetAvmPoiPropertiesList (Guid siteId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of AvmPoiPropertiesList</returns>
        ApiResponse<AvmPoiPropertiesList> GetAvmPoiPropertiesListWithHttpInfo (Guid siteId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <returns>byte[]</returns>
        byte[] GetAvmSeedFile (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <returns>ApiResponse of byte[]</returns>
        ApiResponse<byte[]> GetAvmSeedFileWithHttpInfo (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <returns>AvmSeedGraph</returns>
        AvmSeedGraph GetAvmSeedFileGraph (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <returns>ApiResponse of AvmSeedGraph</returns>
        ApiResponse<AvmSeedGraph> GetAvmSeedFileGraphWithHttpInfo (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null);
        /// <summary>
        /// **DEPRECATED**
        /// </summary>
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>bool</returns>
        [Obsolete]
        bool GetAvmSiteAccess (Guid siteId);

        /// <summary>
        /// **DEPRECATED**
        /// </summary>
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of bool</returns>
        [Obsolete]
        ApiResponse<bool> GetAvmSiteAccessWithHttpInfo (Guid siteId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPoiPropertiesPost"> (optional)</param>
        /// <returns>ObjectCreated</returns>
        ObjectCreated PostAvmPoiProperties (Guid siteId, Guid poiId, AvmPoiPropertiesPost avmPoiPropertiesPost = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPoiPropertiesPost"> (optional)</param>
        /// <returns>ApiResponse of ObjectCreated</returns>
        ApiResponse<ObjectCreated> PostAvmPoiPropertiesWithHttpInfo (Guid siteId, Guid poiId, AvmPoiPropertiesPost avmPoiPropertiesPost = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="avmSeedFilePost"> (optional)</param>
        void PostAvmSeedFile (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, AvmSeedFilePost avmSeedFilePost = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="avmSeedFilePost"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> PostAvmSeedFileWithHttpInfo (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, AvmSeedFilePost avmSeedFilePost = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        /// <returns>ObjectCreated</returns>
        ObjectCreated PostCreateAvmDomain (Guid siteId, AvmDomainPost avmDomainPost = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        /// <returns>ApiResponse of ObjectCreated</returns>
        ApiResponse<ObjectCreated> PostCreateAvmDomainWithHttpInfo (Guid siteId, AvmDomainPost avmDomainPost = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        /// <returns>ObjectCreated</returns>
        ObjectCreated PostCreateAvmModellingLocation (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        /// <returns>ApiResponse of ObjectCreated</returns>
        ApiResponse<ObjectCreated> PostCreateAvmModellingLocationWithHttpInfo (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPutModellingLocationMultiplePost"> (optional)</param>
        void PostCreateAvmModellingLocationMultiple (Guid siteId, Guid domainId, AvmPutModellingLocationMultiplePost avmPutModellingLocationMultiplePost = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPutModellingLocationMultiplePost"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> PostCreateAvmModellingLocationMultipleWithHttpInfo (Guid siteId, Guid domainId, AvmPutModellingLocationMultiplePost avmPutModellingLocationMultiplePost = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        void PutUndeleteAvmDomain (Guid siteId, Guid domainId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> PutUndeleteAvmDomainWithHttpInfo (Guid siteId, Guid domainId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        void PutUndeleteAvmModellingLocation (Guid siteId, Guid domainId, Guid poiId);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> PutUndeleteAvmModellingLocationWithHttpInfo (Guid siteId, Guid domainId, Guid poiId);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        void PutUpdateAvmDomain (Guid siteId, Guid domainId, AvmDomainPost avmDomainPost = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> PutUpdateAvmDomainWithHttpInfo (Guid siteId, Guid domainId, AvmDomainPost avmDomainPost = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        void PutUpdateAvmModellingLocation (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> PutUpdateAvmModellingLocationWithHttpInfo (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null);
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainBoundary"> (optional)</param>
        /// <returns>IsValidObject</returns>
        IsValidObject PutValidateAvmDomainBoundary (Guid siteId, AvmDomainBoundary avmDomainBoundary = null);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainBoundary"> (optional)</param>
        /// <returns>ApiResponse of IsValidObject</returns>
        ApiResponse<IsValidObject> PutValidateAvmDomainBoundaryWithHttpInfo (Guid siteId, AvmDomainBoundary avmDomainBoundary = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task DeleteAvmDomainAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteAvmDomainWithHttpInfoAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task DeleteAvmModellingLocationAsync (Guid siteId, Guid domainId, Guid poiId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteAvmModellingLocationWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task DeleteAvmSeedFileAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteAvmSeedFileWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;AvmCoordinate&gt;</returns>
        System.Threading.Tasks.Task<List<AvmCoordinate>> GetAvmBoundaryAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;AvmCoordinate&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<AvmCoordinate>>> GetAvmBoundaryWithHttpInfoAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AvmDomainDetail</returns>
        System.Threading.Tasks.Task<AvmDomainDetail> GetAvmDomainDetailAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AvmDomainDetail)</returns>
        System.Threading.Tasks.Task<ApiResponse<AvmDomainDetail>> GetAvmDomainDetailWithHttpInfoAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="includeDeleted"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AvmDomainList</returns>
        System.Threading.Tasks.Task<AvmDomainList> GetAvmDomainListAsync (Guid siteId, bool? includeDeleted = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="includeDeleted"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AvmDomainList)</returns>
        System.Threading.Tasks.Task<ApiResponse<AvmDomainList>> GetAvmDomainListWithHttpInfoAsync (Guid siteId, bool? includeDeleted = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AvmModellingLocationDetail</returns>
        System.Threading.Tasks.Task<AvmModellingLocationDetail> GetAvmModellingLocationDetailAsync (Guid siteId, Guid domainId, Guid poiId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AvmModellingLocationDetail)</returns>
        System.Threading.Tasks.Task<ApiResponse<AvmModellingLocationDetail>> GetAvmModellingLocationDetailWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AvmModellingLocationList</returns>
        System.Threading.Tasks.Task<AvmModellingLocationList> GetAvmModellingLocationListAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AvmModellingLocationList)</returns>
        System.Threading.Tasks.Task<ApiResponse<AvmModellingLocationList>> GetAvmModellingLocationListWithHttpInfoAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AvmPoiPropertiesList</returns>
        System.Threading.Tasks.Task<AvmPoiPropertiesList> GetAvmPoiPropertiesListAsync (Guid siteId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AvmPoiPropertiesList)</returns>
        System.Threading.Tasks.Task<ApiResponse<AvmPoiPropertiesList>> GetAvmPoiPropertiesListWithHttpInfoAsync (Guid siteId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of byte[]</returns>
        System.Threading.Tasks.Task<byte[]> GetAvmSeedFileAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (byte[])</returns>
        System.Threading.Tasks.Task<ApiResponse<byte[]>> GetAvmSeedFileWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AvmSeedGraph</returns>
        System.Threading.Tasks.Task<AvmSeedGraph> GetAvmSeedFileGraphAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AvmSeedGraph)</returns>
        System.Threading.Tasks.Task<ApiResponse<AvmSeedGraph>> GetAvmSeedFileGraphWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <summary>
        /// **DEPRECATED**
        /// </summary>
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of bool</returns>
        [Obsolete]
        System.Threading.Tasks.Task<bool> GetAvmSiteAccessAsync (Guid siteId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// **DEPRECATED**
        /// </summary>
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (bool)</returns>
        [Obsolete]
        System.Threading.Tasks.Task<ApiResponse<bool>> GetAvmSiteAccessWithHttpInfoAsync (Guid siteId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPoiPropertiesPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ObjectCreated</returns>
        System.Threading.Tasks.Task<ObjectCreated> PostAvmPoiPropertiesAsync (Guid siteId, Guid poiId, AvmPoiPropertiesPost avmPoiPropertiesPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPoiPropertiesPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ObjectCreated)</returns>
        System.Threading.Tasks.Task<ApiResponse<ObjectCreated>> PostAvmPoiPropertiesWithHttpInfoAsync (Guid siteId, Guid poiId, AvmPoiPropertiesPost avmPoiPropertiesPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="avmSeedFilePost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task PostAvmSeedFileAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, AvmSeedFilePost avmSeedFilePost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="isVibration"> (optional)</param>
        /// <param name="avmSeedFilePost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PostAvmSeedFileWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, bool? isVibration = null, AvmSeedFilePost avmSeedFilePost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ObjectCreated</returns>
        System.Threading.Tasks.Task<ObjectCreated> PostCreateAvmDomainAsync (Guid siteId, AvmDomainPost avmDomainPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ObjectCreated)</returns>
        System.Threading.Tasks.Task<ApiResponse<ObjectCreated>> PostCreateAvmDomainWithHttpInfoAsync (Guid siteId, AvmDomainPost avmDomainPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ObjectCreated</returns>
        System.Threading.Tasks.Task<ObjectCreated> PostCreateAvmModellingLocationAsync (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ObjectCreated)</returns>
        System.Threading.Tasks.Task<ApiResponse<ObjectCreated>> PostCreateAvmModellingLocationWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPutModellingLocationMultiplePost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task PostCreateAvmModellingLocationMultipleAsync (Guid siteId, Guid domainId, AvmPutModellingLocationMultiplePost avmPutModellingLocationMultiplePost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmPutModellingLocationMultiplePost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PostCreateAvmModellingLocationMultipleWithHttpInfoAsync (Guid siteId, Guid domainId, AvmPutModellingLocationMultiplePost avmPutModellingLocationMultiplePost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task PutUndeleteAvmDomainAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PutUndeleteAvmDomainWithHttpInfoAsync (Guid siteId, Guid domainId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task PutUndeleteAvmModellingLocationAsync (Guid siteId, Guid domainId, Guid poiId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PutUndeleteAvmModellingLocationWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task PutUpdateAvmDomainAsync (Guid siteId, Guid domainId, AvmDomainPost avmDomainPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PutUpdateAvmDomainWithHttpInfoAsync (Guid siteId, Guid domainId, AvmDomainPost avmDomainPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task</returns>
        System.Threading.Tasks.Task PutUpdateAvmModellingLocationAsync (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmModellingLocationPost"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> PutUpdateAvmModellingLocationWithHttpInfoAsync (Guid siteId, Guid domainId, Guid poiId, AvmModellingLocationPost avmModellingLocationPost = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainBoundary"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of IsValidObject</returns>
        System.Threading.Tasks.Task<IsValidObject> PutValidateAvmDomainBoundaryAsync (Guid siteId, AvmDomainBoundary avmDomainBoundary = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="avmDomainBoundary"> (optional)</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (IsValidObject)</returns>
        System.Threading.Tasks.Task<ApiResponse<IsValidObject>> PutValidateAvmDomainBoundaryWithHttpInfoAsync (Guid siteId, AvmDomainBoundary avmDomainBoundary = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        #endregion Asynchronous Operations
    }
}
