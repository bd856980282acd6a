/*
 * An abstract root for the plan metadata types with no members, so it cannot be created directly.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public abstract class PlanMetadataBase
    {
    }
}
