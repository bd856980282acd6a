/*
 * Requests a bounding box for plans; unset enums give the best available collar boundary in global
 * coordinates, both being 0.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class PlansBoundingBoxRequest
{
    public ObjectToBoundType ObjectToBound { get; set; }
    public CoordinateSystemType CoordinateSystem { get; set; }
    public List<Guid>? PlanIds { get; set; }
}
