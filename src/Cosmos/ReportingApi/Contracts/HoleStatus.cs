/*
 * Lists the lifecycle and fault states a hole can report. The values are implicit, so Designed is
 * 0 and is what an unset status holds. Inserting or reordering members shifts every later number.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum HoleStatus
{
    Designed,
    Drilled,
    NotDrilled,
    Measured,
    BackfillRequired,
    RedrillRequired,
    PartiallyLoaded,
    LoadingCompleted,
    Stemmed,
    Abandoned,
    ConflictingMeasurements,
    InvalidHole,
}
