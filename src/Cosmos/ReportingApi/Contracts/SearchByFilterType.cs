/*
 * Chooses whether a plan search matches plan names or plan groups; PlanName is 0.
 */
namespace Cosmos.ReportingApi.Contracts;
public enum SearchByFilterType
{
    PlanName,
    PlanGroup
}
