/*
 * Writes a plan's surface tie-up with PUT through CosmosApiBase.SendAsync.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Cosmos.PlanLob.Contracts.Post;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Client for a plan's surface tie-up under /v3/{siteId}/plans/{planId}/surfaceTieUp.
    /// </summary>
    public class SurfaceTieUpApi : CosmosApiBase
    {
        public SurfaceTieUpApi(string basePath) : base(basePath)
        {
        }

        /// <summary>
        /// Uses PUT where the drill data and actual deck imports use POST; typed as object, so the
        /// reply body is not read.
        /// </summary>
        public Task UpsertSurfaceTieUpAsync(Guid siteId, Guid planId, SurfaceTieUpPost surfaceTieUpPost, CancellationToken cancellationToken = default)
        {
            return SendAsync<object>("UpsertSurfaceTieUp", Method.PUT, "/v3/{siteId}/plans/{planId}/surfaceTieUp", PathParams(siteId, planId), surfaceTieUpPost, cancellationToken);
        }
    }
}
