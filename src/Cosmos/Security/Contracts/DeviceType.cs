/*
 * Device kinds; unknown is -1, so an unset zero reads as tadpole.
 */
namespace Cosmos.Security.Contracts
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
