/*
 * Requests hole fragmentation for a list of plan IDs.
 */
namespace Cosmos.ReportingApi.Contracts.Post;
public class HoleFragmentationRequest
{
    public List<Guid>? Plans { get; set; }
}
