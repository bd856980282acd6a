/*
 * Holds the single constant "PlanMetadata" that names the error domain.
 */
namespace Cosmos.PlanMetadata.Contracts
{
    public class ErrorDomain
    {
        public const string Name = "PlanMetadata";
    }
}
