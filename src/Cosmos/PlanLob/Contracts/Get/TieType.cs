/*
 * Tie type read shape with a nullable optional second product and variant.
 */
namespace Cosmos.PlanLob.Contracts.Get
{
    public class TieType
    {
        public int Number { get; set; }
        public System.Guid ProductId { get; set; }
        public System.Guid VariantId { get; set; }
        public System.Guid? SecondProductId { get; set; }
        public System.Guid? SecondVariantId { get; set; }
    }
}
