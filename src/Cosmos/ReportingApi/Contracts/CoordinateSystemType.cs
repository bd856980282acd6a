/*
 * Lists the coordinate systems a request can name, pinned to 0 and 1 so reordering members keeps
 * their values.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum CoordinateSystemType
{
    Global = 0,
    Local = 1
}
