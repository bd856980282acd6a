/*
 * Requests comments for a set of plans between a minimum and a maximum date.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class CommentsRequest
{
    public List<Guid>? PlanIds { get; set; }
    public DateTime MinDate { get; set; }
    public DateTime MaxDate { get; set; }
}
