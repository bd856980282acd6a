/*
 * Gives request-side precision choices with the same member names and order as PrecisionType.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public enum PrecisionTypeRequest
{
    Georeferenced,
    NonGeoreferenced,
    All
}
