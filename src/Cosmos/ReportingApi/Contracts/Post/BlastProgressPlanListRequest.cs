/*
 * Requests recent plans for blast progress: a day window, tags, a result limit and an optional
 * fired filter.
 */
namespace Cosmos.ReportingApi.Contracts.Post;
public class BlastProgressPlanListRequest
{
    public int Days { get; set; }
    public List<string>? Tags { get; set; }
    public int Limit { get; set; }
    public bool? Fired { get; set; }
}
