/*
 * Names what a bounding box is built around; its single member is 0, the default.
 */
namespace Cosmos.ReportingApi.Contracts;

public enum ObjectToBoundType
{
    BestAvailableCollarBoundary = 0,
}
