/*
 * DeviceSaved payload with no additions; only the type differs.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceUpdated: DeviceSaved
    {
    }
}
