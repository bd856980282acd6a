/*
 * Saved-product event for detonators whose DetonatorType defaults to NonElectric; IsEBS is derived
 * from that type alone, true for EBS or WirelessPlug, and ignores EBSType.
 */
using Cosmos.Products.Contracts.Get.Variants;

namespace Cosmos.Products.Contracts.Events
{
    public class DetonatorProductSavedV1 : ProductSavedV1
    {
        public bool IsEBS =>
            DetonatorType == DetonatorType.EBS || DetonatorType == DetonatorType.WirelessPlug;

        public DetonatorType DetonatorType { get; set; } = DetonatorType.NonElectric;

        public EBSType? EBSType { get; set; }
        public DetonatorVariant[] Variants { get; set; }
    }
}
