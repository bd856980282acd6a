/*
 * Saved-product event for packaged products; Density, Cpex and Idex are marked
 * ExcludeFromApiDocument for the Customer audience, while RelativeWeightStrength, defaulting to
 * 100, and the variants are not.
 */
using Cosmos.Contracts.Api.Swagger;
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class PackagedProductSavedV1 : ProductSavedV1
    {
        [ExcludeFromApiDocument(Audience.Customer)]
        public decimal Density { get; set; }

        public int RelativeWeightStrength { get; set; } = 100;

        [ExcludeFromApiDocument(Audience.Customer)]
        public Cpex Cpex { get; set; }

        [ExcludeFromApiDocument(Audience.Customer)]
        public Idex Idex { get; set; }

        public PackagedVariant[] Variants { get; set; }
    }
}
