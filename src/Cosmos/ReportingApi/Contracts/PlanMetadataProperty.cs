/*
 * Names plan metadata properties that can be set; EndOfExcavationDate is 0.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum PlanMetadataProperty
{
    EndOfExcavationDate = 0
}
