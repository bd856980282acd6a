/*
 * Device-undeleted event that adds nothing to the fields of DeviceSaved.
 */
namespace Cosmos.Security.Contracts.Events
{
    public class DeviceUndeleted : DeviceSaved { }
}
