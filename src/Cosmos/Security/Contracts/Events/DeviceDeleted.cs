/*
 * Same payload as DeviceSaved; the event type is the only distinguishing data.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceDeleted: DeviceSaved
    {

    }
}
