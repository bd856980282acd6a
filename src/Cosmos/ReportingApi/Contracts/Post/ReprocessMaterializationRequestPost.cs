/*
 * Asks for one materialization type to be reprocessed, optionally from a given date onward.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class ReprocessMaterializationRequestPost
{
    public MaterializationType MaterializationType { get; set; }
    public DateTime? FromDate { get; set; }
}
