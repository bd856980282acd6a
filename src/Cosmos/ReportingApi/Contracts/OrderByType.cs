/*
 * Picks ascending or descending sort order; Asc is value 0.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum OrderByType
{
    Asc,
    Desc
}
