/*
 * Device-deleted event that has exactly the fields of DeviceSaved, so only its type tells it
 * apart.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceDeleted : DeviceSaved { }
}
