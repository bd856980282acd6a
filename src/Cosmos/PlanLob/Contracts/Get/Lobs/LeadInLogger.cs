/*
 * Logger shape inside a lob, with the same fields as Get.LeadInLogger.
 */
namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class LeadInLogger
    {
        public LeadInLoggerType Type { get; set; }
        public int Number { get; set; }
        public int Blaster { get; set; }
    }
}
