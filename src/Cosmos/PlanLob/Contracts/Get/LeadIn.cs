/*
 * Lead-in read shape: detonator total, node number, and an optional nested logger.
 */
namespace Cosmos.PlanLob.Contracts.Get
{
    public class LeadIn
    {
        public int TotalDets { get; set; }
        public int Node { get; set; }
        public LeadInLogger Logger { get; set; }
    }
}
