/*
 * Device-updated event that adds nothing to the fields of DeviceSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceUpdated : DeviceSaved { }
}
