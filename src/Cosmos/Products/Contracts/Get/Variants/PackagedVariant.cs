/*
 * Packaged variant with decimal Diameter, Length and Weight; PackagedVariantPost mirrors it.
 */
namespace Cosmos.Products.Contracts.Get.Variants
{
    public class PackagedVariant : Variant
    {
        public decimal Diameter { get; set; }

        public decimal Length { get; set; }

        public decimal Weight { get; set; }
    }
}
