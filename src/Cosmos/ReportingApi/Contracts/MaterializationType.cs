/*
 * Names the materialized reports that can be reprocessed, from plan spatial and totals data to the
 * compliance checks.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum MaterializationType
{
    PlanSpatial,
    PlanTotals,
    LoadingWeightCompliance,
    DrillingLengthCompliance,
    FinalStemmingLengthCompliance,
    XYPositionCompliance
}
