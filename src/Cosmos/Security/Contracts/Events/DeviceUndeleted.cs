/*
 * Inherits every DeviceSaved field; the type name alone distinguishes this event.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceUndeleted: DeviceSaved
    {
    }
}
