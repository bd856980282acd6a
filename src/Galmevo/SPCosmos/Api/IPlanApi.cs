/*
 * Declares the plan calls as an interface extending IApiAccessor, so a caller can be handed any
 * implementation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCosmos.Client;

namespace Galmevo.SPCosmos.Api
{
    /// <summary>
    /// The plan calls the export forms make through the interface.
    /// </summary>
    public interface IPlanApi : IApiAccessor
    {
        /// <summary>
        /// Every call takes the site id first and the cancellation token last; optional filters and
        /// bodies default to null.
        /// </summary>
        Task<PlanCreated> CreatePlanAsync(Guid siteId, PlanPost planPost = null, CancellationToken cancellationToken = default);

        Task<HoleList> GetHoleListAsync(Guid siteId, Guid planId, bool? includeDeleted = default, CancellationToken cancellationToken = default);

        Task<HoleArray> GetHolesForPlanAsync(Guid siteId, Guid planId, DateTime? modifiedSince = default, bool? includeDeletedHoles = default, CancellationToken cancellationToken = default);

        Task<Plan> GetPlanAsync(Guid siteId, Guid planId, bool? includeHoles = default, CancellationToken cancellationToken = default);

        /// <summary>
        /// All filters are nullable, so any mix of them can be left out.
        /// </summary>
        Task<PlanList> GetPlanListAsync(Guid siteId, DateTime? modifiedSince = default, string nameFilter = null, bool? includeFired = default, bool? includeDeleted = default, int? limit = default, CancellationToken cancellationToken = default);

        Task<PlanReadyStatus> IsReadyAsync(Guid siteId, Guid planId, CancellationToken cancellationToken = default);

        Task<PlanUpdated> UpdatePlanAsync(Guid siteId, Guid planId, PlanPost planPost = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Takes a plan name where the other plan calls take a plan id.
        /// </summary>
        Task<PlanId> GetPlanIdAsync(Guid siteId, string planName, CancellationToken cancellationToken = default);
    }
}
