/*
 * Logger attached to a lead-in, giving its type, number and blaster.
 */
namespace Cosmos.PlanLob.Contracts.Get
{
    public class LeadInLogger
    {
        public LeadInLoggerType Type { get; set; }
        public int Number { get; set; }
        public int Blaster { get; set; }
    }
}
