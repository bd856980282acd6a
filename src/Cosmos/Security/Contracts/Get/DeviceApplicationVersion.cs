/*
 * Wraps a single application version string.
 */
namespace Cosmos.Security.Contracts.Get
{
    public class DeviceApplicationVersion
    {
        public string ApplicationVersion { get; set; }
    }
}
