/*
 * Converts lengths between meters and millimeters, inches or feet, in double, decimal and generic
 * overloads that each go through meters, and looks up each unit's localized symbol and name.
 * Millimeters are scaled through SiPrefix, while inches and feet use their exact definitions of
 * 0.0254 and 0.3048 meters. The conversion overloads throw NotImplementedException for an
 * unhandled unit, whereas the text lookups throw ArgumentOutOfRangeException.
 */
using System;

namespace Galmevo.Common.Units
{
    public static class Length
    {
        /// <summary>
        /// Kept as decimal so the exact definitions are held without binary rounding; Velocity
        /// casts LengthOfFoot to double when it needs it.
        /// </summary>
        public const decimal LengthOfInch = 0.0254M;
        public const decimal LengthOfFoot = 0.3048M;

        public static double ToSiUnit(LengthUnit unit, double value)
        {
            switch (unit)
            {
                case LengthUnit.Meters:
                    return value;
                case LengthUnit.Millimeters:
                    return SiPrefix.Milli.ConvertTo(SiPrefix.None, value);
                case LengthUnit.Inches:
                    // The double overloads use literals equal to the constants above; 0.0254 has
                    // no exact binary form, so 100 inches gives about 2.54 meters with possible
                    // last-digit rounding.
                    return value*0.0254;
                case LengthUnit.Feet:
                    return value*0.3048;
                default:
                    throw new NotImplementedException(string.Format("Distance unit not handled '{0}'", unit));
            }
        }

        public static double FromSiUnit(LengthUnit unit, double value)
        {
            switch (unit)
            {
                case LengthUnit.Meters:
                    return value;
                case LengthUnit.Millimeters:
                    return SiPrefix.None.ConvertTo(SiPrefix.Milli, value);
                case LengthUnit.Inches:
                    return value/0.0254;
                case LengthUnit.Feet:
                    return value/0.3048;
                default:
                    throw new NotImplementedException(string.Format("Distance unit not handled '{0}'", unit));
            }
        }

        public static decimal ToSiUnit(LengthUnit unit, decimal value)
        {
            switch (unit)
            {
                case LengthUnit.Meters:
                    return value;
                case LengthUnit.Millimeters:
                    return SiPrefix.Milli.ConvertTo(SiPrefix.None, value);
                case LengthUnit.Inches:
                    // Decimal arithmetic keeps base-ten factors exact, so 100 inches gives exactly
                    // 2.54 meters.
                    return value * 0.0254M;
                case LengthUnit.Feet:
                    return value * 0.3048M;
                default:
                    throw new NotImplementedException(string.Format("Distance unit not handled '{0}'", unit));
            }
        }

        public static decimal FromSiUnit(LengthUnit unit, decimal value)
        {
            switch (unit)
            {
                case LengthUnit.Meters:
                    return value;
                case LengthUnit.Millimeters:
                    return SiPrefix.None.ConvertTo(SiPrefix.Milli, value);
                case LengthUnit.Inches:
                    // Division can still round when the quotient does not terminate: 1 meter gives
                    // 39.37007874015748… inches, cut to decimal's 28 to 29 significant digits.
                    return value / 0.0254M;
                case LengthUnit.Feet:
                    return value / 0.3048M;
                default:
                    throw new NotImplementedException(string.Format("Distance unit not handled '{0}'", unit));
            }
        }

        public static T ToSiUnit<T>(LengthUnit unit, T value) where T : ILinearUnitConvertible<T>
        {
            // The generic overloads reduce the unit to one scale factor and pass it to the value's
            // own Multiply, so T decides how the scaling is applied.
            double multiplier;
            switch (unit)
            {
                case LengthUnit.Meters:
                    multiplier = 1;
                    break;
                case LengthUnit.Millimeters:
                    // Converting the number 1 yields the millimeters-to-meters factor, which is
                    // then applied to any T.
                    multiplier = SiPrefix.Milli.ConvertTo(SiPrefix.None, 1);
                    break;
                case LengthUnit.Inches:
                    multiplier = 0.0254;
                    break;
                case LengthUnit.Feet:
                    multiplier = 0.3048;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Distance unit not handled '{0}'", unit));
            }

            return value.Multiply(multiplier);
        }

        public static T FromSiUnit<T>(LengthUnit unit, T value) where T : ILinearUnitConvertible<T>
        {
            double multiplier;
            switch (unit)
            {
                case LengthUnit.Meters:
                    multiplier = 1;
                    break;
                case LengthUnit.Millimeters:
                    multiplier = SiPrefix.None.ConvertTo(SiPrefix.Milli, 1);
                    break;
                case LengthUnit.Inches:
                    // The reciprocal is taken in double, so converting to meters and back
                    // multiplies by 0.0254 and by 1/0.0254 and may not return exactly the starting
                    // value.
                    multiplier = 1 / 0.0254;
                    break;
                case LengthUnit.Feet:
                    multiplier = 1 / 0.3048;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Distance unit not handled '{0}'", unit));
            }

            return value.Multiply(multiplier);
        }


        public static string GetSymbolsText(LengthUnit unit)
        {
            switch (unit)
            {
                case LengthUnit.Meters:
                    // Only the four handled units have texts; any other value throws instead of
                    // returning a placeholder.
                    return Resources.UnitsText.Length_Meters_Symbol;
                case LengthUnit.Millimeters:
                    return Resources.UnitsText.Length_Millimeters_Symbol;
                case LengthUnit.Inches:
                    return Resources.UnitsText.Length_Inches_Symbol;
                case LengthUnit.Feet:
                    return Resources.UnitsText.Length_Feet_Symbol;

                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }

        public static string GetNameText(LengthUnit unit)
        {
            switch (unit)
            {
                case LengthUnit.Meters:
                    return Resources.UnitsText.Length_Meters_Name;
                case LengthUnit.Millimeters:
                    return Resources.UnitsText.Length_Millimeters_Name;
                case LengthUnit.Inches:
                    return Resources.UnitsText.Length_Inches_Name;
                case LengthUnit.Feet:
                    return Resources.UnitsText.Length_Feet_Name;

                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }
    }
}
