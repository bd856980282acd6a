/*
 * Logger fields supplied when posting a lead-in, mirroring the read shapes.
 */
namespace Cosmos.PlanLob.Contracts.Post
{
    public class LeadInLoggerPost
    {
        public LeadInLoggerType Type { get; set; }
        public int Number { get; set; }
        public int Blaster { get; set; }
    }
}
