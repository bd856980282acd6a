/*
 * Carries a single IsReady flag, which is false unless set.
 */
namespace Cosmos.Holes.Contracts.Get
{
    public class PlanReadyStatus
    {
        public bool IsReady { get; set; }
    }
}
