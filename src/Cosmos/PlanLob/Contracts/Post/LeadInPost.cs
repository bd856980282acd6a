/*
 * Lead-in input whose logger property may be null.
 */
namespace Cosmos.PlanLob.Contracts.Post
{
    public class LeadInPost
    {
        public int TotalDets { get; set; }
        public int Node { get; set; }
        public LeadInLoggerPost Logger { get; set; }
    }
}
