/*
 * Lead-in shape inside a lob, with the same fields as Get.LeadIn.
 */
namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class LeadIn
    {
        public int TotalDets { get; set; }
        public int Node { get; set; }
        public LeadInLogger Logger { get; set; }
    }
}
