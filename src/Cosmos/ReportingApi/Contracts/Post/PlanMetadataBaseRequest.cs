/*
 * Shapes plan metadata update bodies. An empty abstract base is extended by the end-of-excavation
 * request, and PlanMetadataRequest inherits that field unchanged.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public abstract class PlanMetadataBaseRequest;

public class PlanMetadataEndOfExcavationDateRequest : PlanMetadataBaseRequest
{
    public DateTime? EndOfExcavationDate { get; set; }
}

public class PlanMetadataRequest : PlanMetadataEndOfExcavationDateRequest
{
}
