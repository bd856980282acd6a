/*
 * Adds nothing to DeviceSaved; only the type name sets it apart.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceCreated: DeviceSaved
    {

    }
}
