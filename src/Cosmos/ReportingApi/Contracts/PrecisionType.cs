/*
 * Chooses whether samples must be georeferenced, non-georeferenced, or either.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum PrecisionType
{
    Georeferenced,
    NonGeoreferenced,
    All
}
