/*
 * Device-created event that adds nothing to the fields it inherits from DeviceSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceCreated : DeviceSaved { }
}
