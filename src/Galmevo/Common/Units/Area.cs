/*
 * Converts area values between square meters and square millimeters, inches or feet, and looks up
 * the localized symbol and name of each unit. Every conversion passes through square meters:
 * ToSiUnit multiplies by the unit's size in square meters and FromSiUnit divides by it. Any unit
 * outside the four handled ones throws ArgumentOutOfRangeException in all four methods.
 */
using Galmevo.Common.Resources;

namespace Galmevo.Common.Units
{
    public static class Area
    {
        /// <summary>
        /// Each factor is the square of the unit's length in meters: 0.001 squared, 0.0254 squared
        /// and 0.3048 squared.
        /// </summary>
        public const double AreaOfSquareMillimeter = 0.000001;
        public const double AreaOfSquareInch = 0.00064516;
        public const double AreaOfSquareFoot = 0.09290304;

        public static double ToSiUnit(AreaUnit unit, double value)
        {
            switch (unit)
            { 
                case AreaUnit.SquareMeters:
                    return value;
                case AreaUnit.SquareMillimeters:
                    return value * AreaOfSquareMillimeter;
                case AreaUnit.SquareFeet:
                    // For example, 10 square feet gives 10 × 0.09290304 = 0.9290304 square meters.
                    return value * AreaOfSquareFoot;
                case AreaUnit.SquareInches:
                    return value * AreaOfSquareInch;

                default:
                    throw new System.ArgumentOutOfRangeException("unit");
            }
        }

        public static double FromSiUnit(AreaUnit unit, double value)
        {
            switch (unit)
            { 
                case AreaUnit.SquareMeters:
                    return value;
                case AreaUnit.SquareMillimeters:
                    // Dividing by the same factor undoes ToSiUnit, so 1 square meter gives
                    // 1,000,000 square millimeters, up to double rounding.
                    return value / AreaOfSquareMillimeter;
                case AreaUnit.SquareFeet:
                    return value / AreaOfSquareFoot;
                case AreaUnit.SquareInches:
                    return value / AreaOfSquareInch;

                default:
                    throw new System.ArgumentOutOfRangeException("unit");
            }
        }

        public static string GetSymbolsText(AreaUnit unit)
        {
            switch (unit)
            {
                case AreaUnit.SquareMeters:
                    // Only the four handled units have texts; any other value throws instead of
                    // returning a placeholder.
                    return UnitsText.Area_SquareMeters_Symbol;
                case AreaUnit.SquareMillimeters:
                    return UnitsText.Area_SquareMillimeters_Symbol;
                case AreaUnit.SquareFeet:
                    return UnitsText.Area_SquareFeet_Symbol;
                case AreaUnit.SquareInches:
                    return UnitsText.Area_SquareInches_Symbol;

                default:
                    throw new System.ArgumentOutOfRangeException("unit");
            }
        }

        public static string GetNameText(AreaUnit unit)
        {
            switch (unit)
            {
                case AreaUnit.SquareMeters:
                    return UnitsText.Area_SquareMeters_Name;
                case AreaUnit.SquareMillimeters:
                    return UnitsText.Area_SquareMillimeters_Name;
                case AreaUnit.SquareFeet:
                    return UnitsText.Area_SquareFeet_Name;
                case AreaUnit.SquareInches:
                    return UnitsText.Area_SquareInches_Name;

                default:
                    throw new System.ArgumentOutOfRangeException("unit");
            }
        }
    }
}
