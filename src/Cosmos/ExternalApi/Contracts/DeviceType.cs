/*
 * Unknown is -1, so a default DeviceType value is tadpole (0), not unknown.
 */
namespace Cosmos.ExternalApi.Contracts
{
    public enum DeviceType
    {
        unknown = -1,
        tadpole = 0,
        sunflower = 1,
        helix = 2,
        grasshopper = 3
    }
}
