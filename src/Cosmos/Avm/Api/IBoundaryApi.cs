using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Cosmos.Avm.Client;
using Cosmos.Avm.Model;

namespace Cosmos.Avm.Api
{
    /// <summary>
    /// Each operation comes in four forms: plain, WithHttpInfo, Async and WithHttpInfoAsync. A new
    /// operation or parameter has to be added to all four so the forms stay interchangeable. Here
    /// siteId is a string, while IDataApi takes it as a Guid, so nothing at compile time checks its
    /// format.
    /// </summary>
    public interface IBoundaryApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>DomainBoundary</returns>
        DomainBoundary ConvertBoundaryToCoordinates (string siteId, AvmBoundaryPost avmBoundaryPost);

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of DomainBoundary</returns>
        ApiResponse<DomainBoundary> ConvertBoundaryToCoordinatesWithHttpInfo (string siteId, AvmBoundaryPost avmBoundaryPost);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of DomainBoundary</returns>
        System.Threading.Tasks.Task<DomainBoundary> ConvertBoundaryToCoordinatesAsync (string siteId, AvmBoundaryPost avmBoundaryPost, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <exception cref="Cosmos.Avm.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (DomainBoundary)</returns>
        System.Threading.Tasks.Task<ApiResponse<DomainBoundary>> ConvertBoundaryToCoordinatesWithHttpInfoAsync (string siteId, AvmBoundaryPost avmBoundaryPost, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        #endregion Asynchronous Operations
    }
}
