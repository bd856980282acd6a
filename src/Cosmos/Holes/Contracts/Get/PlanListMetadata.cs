/*
 * Holds a NextPageLink string, which is null until assigned.
 */
namespace Cosmos.Holes.Contracts.Get
{
    public class PlanListMetadata
    {
        public string NextPageLink { get; set; }
    }
}
