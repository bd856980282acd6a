/*
 * Harness wire variant carrying only a decimal Length.
 */
namespace Cosmos.Products.Contracts.Get.Variants
{
    public class HarnessWireVariant : Variant
    {
        public decimal Length { get; set; }
    }
}
