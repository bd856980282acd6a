/*
 * Reads site-level data with bodiless GET calls through CosmosApiBase.SendAsync: the site list,
 * which needs no id, then one site and its blast control, hot ground and spatial configurations,
 * each addressed by the site id alone.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Cosmos.ExternalApi.Contracts.Get;
using Cosmos.SiteConfig.Contracts.Get;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// Client for a site's reference data under /v3/{siteId}: the site itself and its
    /// configurations.
    /// </summary>
    public class ReferenceDataApi : CosmosApiBase
    {
        public ReferenceDataApi(string basePath) : base(basePath)
        {
        }

        public Task<SiteList> GetSiteListAsync(CancellationToken cancellationToken = default)
        {
            // The path has no placeholder, so null is passed for the path parameters.
            return SendAsync<SiteList>("GetSiteList", Method.GET, "/v3/sites", null, null, cancellationToken);
        }

        public Task<Site> GetSiteAsync(Guid siteId, CancellationToken cancellationToken = default)
        {
            // PathParams without a plan id fills only siteId, as in the three config calls below.
            return SendAsync<Site>("GetSite", Method.GET, "/v3/{siteId}", PathParams(siteId), null, cancellationToken);
        }

        /// <summary>
        /// As with every call here, an empty response body gives null rather than an empty config.
        /// </summary>
        public Task<BlastControlSiteConfig> GetBlastControlConfigAsync(Guid siteId, CancellationToken cancellationToken = default)
        {
            return SendAsync<BlastControlSiteConfig>("GetBlastControlConfig", Method.GET, "/v3/{siteId}/config/blastControl", PathParams(siteId), null, cancellationToken);
        }

        public Task<HotGroundSiteConfig> GetHotGroundConfigAsync(Guid siteId, CancellationToken cancellationToken = default)
        {
            return SendAsync<HotGroundSiteConfig>("GetHotGroundConfig", Method.GET, "/v3/{siteId}/config/hotGround", PathParams(siteId), null, cancellationToken);
        }

        public Task<SpatialSiteConfig> GetSpatialConfigAsync(Guid siteId, CancellationToken cancellationToken = default)
        {
            return SendAsync<SpatialSiteConfig>("GetSpatialConfig", Method.GET, "/v3/{siteId}/config/spatial", PathParams(siteId), null, cancellationToken);
        }
    }
}
