/*
 * Detonator kinds; DetonatorProductSavedV1.IsEBS is true for both EBS and WirelessPlug.
 */
namespace Cosmos.Products.Contracts
{
    public enum DetonatorType
    {
        Unknown = -1,
        Electric = 0,
        NonElectric = 1,
        EBS = 2,
        WirelessPlug = 3
    }
}
