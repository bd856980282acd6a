/*
 * Wraps a batch of device locations; the list starts empty rather than null.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class DeviceLocationArrayRequest
{
    public List<DeviceLocationPost> Locations { get; set; } = [];
}
