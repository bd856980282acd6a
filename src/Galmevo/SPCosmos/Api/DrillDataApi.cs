/*
 * Reads and imports a plan's drill data on one path, GET to read and POST to import, both through
 * CosmosApiBase.SendAsync.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Client for a plan's drill data under /v3/{siteId}/plans/{planId}/drillData.
    /// </summary>
    public class DrillDataApi : CosmosApiBase
    {
        public DrillDataApi(string basePath) : base(basePath)
        {
        }

        /// <summary>
        /// An empty response body gives null rather than an empty DrillDataArray.
        /// </summary>
        public Task<DrillDataArray> GetDrillDataForPlanAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            return SendAsync<DrillDataArray>("GetDrillDataForPlan", Method.GET, "/v3/{siteId}/plans/{planId}/drillData", PathParams(siteId, planId), null, cancellationToken);
        }

        /// <summary>
        /// The reply body is not read; a rejected response faults the returned task.
        /// </summary>
        public Task ImportDrillDataAsync(Guid siteId, Guid planId, DrillDataPostArray drillDataPostArray, CancellationToken cancellationToken = default)
        {
            return SendAsync<object>("ImportDrillData", Method.POST, "/v3/{siteId}/plans/{planId}/drillData", PathParams(siteId, planId), drillDataPostArray, cancellationToken);
        }
    }
}
