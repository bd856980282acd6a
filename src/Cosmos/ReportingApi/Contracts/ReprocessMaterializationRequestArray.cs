/*
 * Wraps a list of reprocessing requests that starts empty.
 */
namespace Cosmos.ReportingApi.Contracts;

public class ReprocessMaterializationRequestArray
{
    public List<ReprocessMaterializationRequest> Requests { get; set; } = [];
}
