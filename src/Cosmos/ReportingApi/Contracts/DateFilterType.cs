/*
 * Chooses which plan date a date filter applies to; Created is value 0.
 */
namespace Cosmos.ReportingApi.Contracts;
public enum DateFilterType
{
    Created,
    Fired
}
