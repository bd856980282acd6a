/*
 * A concrete metadata type that adds nothing to PlanMetadataEndOfExcavationDate.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class PlanMetadata : PlanMetadataEndOfExcavationDate
    {
    }
}
