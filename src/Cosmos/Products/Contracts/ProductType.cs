/*
 * Product kinds; Unknown is -1 and the rest count up implicitly from Bulk at 0, so Packaged is 1
 * and HarnessWire is 12, and inserting a member mid-list shifts every later number.
 */
namespace Cosmos.Products.Contracts
{
    public enum ProductType
    {
        Unknown = -1,
        Bulk,
        Packaged,
        Booster,
        Detonator,
        SurfaceConnector,
        Accessory,
        Air,
        Stemming,
        CombinationDetonator,
        DetonatingCord,
        WirelessAssembly,
        Msc,
        HarnessWire,
        IgnitionSystem,
        Simulant,
        CordAccessory,
        NonDetonatingCord,
        MagneticSignalCord,
        UnknownProductDoNotUse
    }
}
