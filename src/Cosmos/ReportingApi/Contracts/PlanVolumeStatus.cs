/*
 * Reports the outcome of a plan volume calculation. Values are pinned from 0 to 8 with Success as
 * 0, so a default value reads as success.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum PlanVolumeStatus
{
    Success = 0,
    UnknownError = 1,
    NotReady = 2,
    DuplicateCollars = 3,
    CalculationError = 4,
    MaxVolumeExceeded = 5,
    NoHoles = 6,
    VoronoiError = 7,
    InvalidHoleGeometry = 8
}
