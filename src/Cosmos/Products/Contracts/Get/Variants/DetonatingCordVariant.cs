/*
 * Detonating cord variant: a RollLength and a ConsumptionMode.
 */
namespace Cosmos.Products.Contracts.Get.Variants
{
    public class DetonatingCordVariant : Variant
    {
        public decimal RollLength { get; set; }

        public ConsumptionMode ConsumptionMode { get; set; }
    }
}
