/*
 * Chooses whether an elevation filter compares against collar or grade; Collar is value 0.
 */
namespace Cosmos.ReportingApi.Contracts;
public enum ElevationFilterType
{
    Collar,
    Grade
}
