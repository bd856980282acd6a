
namespace Cosmos.Holes.Contracts.Get
{
    public class PlanRefreshStatus
    {
        public bool CanRefresh { get; set; }
        /// <summary>
        /// Reason is a nullable enum and stays null unless assigned, independently of CanRefresh.
        /// </summary>
        public PlanRefreshFailureReason? Reason { get; set; }
    }
}
