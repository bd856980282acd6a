/*
 * Reports the result of materializing a plan, pinned to 0 through 4, with Ok as 0.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum PlanMaterializationStatus
{
    Ok = 0,
    NoHoles = 1,
    TooSoon = 2,
    SpatialError = 3,
    UnknownError = 4
}
