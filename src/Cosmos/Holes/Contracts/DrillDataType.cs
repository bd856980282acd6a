/*
 * Drill data kinds; Actual is 1, and AdjustedDesign is marked obsolete.
 */
namespace Cosmos.Holes.Contracts
{
    public enum DrillDataType
    {
        Unknown = -1,
		[System.Obsolete("Adjusted Design is deprecated and is being phased out.")]
        AdjustedDesign = 0,

        Actual = 1
    }
}
