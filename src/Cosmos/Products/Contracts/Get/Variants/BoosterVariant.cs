/*
 * Booster variant with decimal Diameter, Length and Weight, the same as PackagedVariant.
 */
namespace Cosmos.Products.Contracts.Get.Variants
{
    public class BoosterVariant : Variant
    {
        public decimal Diameter { get; set; }

        public decimal Length { get; set; }

        public decimal Weight { get; set; }
    }
}
