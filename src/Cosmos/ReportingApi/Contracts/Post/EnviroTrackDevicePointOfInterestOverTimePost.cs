/*
 * Requests device data for one point of interest from a start date, with an optional end date.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class EnviroTrackDevicePointOfInterestOverTimePost
{
    public Guid PointOfInterestId { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
