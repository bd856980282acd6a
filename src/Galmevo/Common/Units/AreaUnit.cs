/*
 * Four area units, with implicit values from SquareMeters 0 to SquareInches 3.
 */
namespace Galmevo.Common.Units
{
    public enum AreaUnit
    {
        SquareMeters,
        SquareMillimeters,
        SquareFeet,
        SquareInches
    }
}
