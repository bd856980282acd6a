/*
 * Reads a plan's deck measurements with one bodiless GET through CosmosApiBase.SendAsync.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Cosmos.Holes.Contracts.Get;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Client for a plan's deck measurements under /v3/{siteId}/plans/{planId}/deckMeasurements.
    /// </summary>
    public class DeckMeasurementApi : CosmosApiBase
    {
        public DeckMeasurementApi(string basePath) : base(basePath)
        {
        }

        /// <summary>
        /// The site and plan ids fill the path; an empty response body gives null rather than an
        /// empty DeckMeasurementArray.
        /// </summary>
        public Task<DeckMeasurementArray> GetDeckMeasurementsForPlanAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default)
        {
            return SendAsync<DeckMeasurementArray>("GetDeckMeasurementsForPlan", Method.GET, "/v3/{siteId}/plans/{planId}/deckMeasurements", PathParams(siteId, planId), null, cancellationToken);
        }
    }
}
