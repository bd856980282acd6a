/*
 * An unset zero means metric; unknown must be set explicitly.
 */
namespace Cosmos.Security.Contracts
{
    public enum SystemOfMeasurement
    {
        unknown = -1,
        metric = 0,
        imperial = 1
    }
}
