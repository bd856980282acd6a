/*
 * Requests plan fragmentation for a list of plan IDs.
 */
namespace Cosmos.ReportingApi.Contracts.Post;
public class PlanFragmentationRequest
{
    public List<Guid>? Plans { get; set; }
}
