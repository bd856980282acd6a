/*
 * Converts speeds from meters per second into kilometers per second, millimeters per microsecond
 * or feet per second, and can first bring a distance-per-time value into meters per second. Only
 * the direction out of SI is provided. The text lookups return each unit's localized symbol and
 * name, and any unhandled unit throws ArgumentOutOfRangeException.
 */
using Galmevo.Common.Resources;
using System;

namespace Galmevo.Common.Units
{
    public static class Velocity
    {
        public static double FromSiUnit(VelocityUnit unit, double value)
        {
            switch (unit)
            {
                case VelocityUnit.MetersPerSecond:
                    return value;
                case VelocityUnit.KilometersPerSecond:
                    return SiPrefix.None.ConvertTo(SiPrefix.Kilo, value);
                case VelocityUnit.MillimetersPerMicrosecond:
                    // One millimeter per microsecond equals one kilometer per second (0.001 m over
                    // 0.000001 s is 1000 m/s), so both units share the kilo scaling.
                    return SiPrefix.None.ConvertTo(SiPrefix.Kilo, value);
                case VelocityUnit.FeetPerSecond:
                    // The decimal foot length is cast to double, so 3.048 m/s gives 10 ft/s, up to
                    // double rounding.
                    return value / (double)Length.LengthOfFoot;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static T FromSiUnit<T>(VelocityUnit unit, T value) where T : ILinearUnitConvertible<T>
        {
            switch (unit)
            {
                case VelocityUnit.MetersPerSecond:
                    return value;
                case VelocityUnit.KilometersPerSecond:
                    return SiPrefix.None.ConvertTo<T>(SiPrefix.Kilo, value);
                case VelocityUnit.MillimetersPerMicrosecond:
                    return SiPrefix.None.ConvertTo<T>(SiPrefix.Kilo, value);
                case VelocityUnit.FeetPerSecond:
                    // Division is expressed as multiplying by the reciprocal, because Multiply is
                    // the only operation used on T here.
                    return value.Multiply(1/(double)Length.LengthOfFoot);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static double FromDistanceUnitOverTimeUnit(VelocityUnit velocityUnit, TimeUnit timeUnit, LengthUnit distanceUnit, double value)
        {
            // The distance goes to meters first, so 5 mm per microsecond becomes 0.005 m per
            // microsecond.
            value = Length.ToSiUnit(distanceUnit, value);
            // Time is in the denominator, so the from-seconds conversion is used: 0.005 m per
            // microsecond times one million microseconds per second is 5000 m/s.
            value = Time.FromSiUnit(timeUnit, value);
            // Finally the meters-per-second value is expressed in the requested unit, so 5000 m/s
            // becomes 5 km/s.
            return FromSiUnit(velocityUnit, value);
        }

        public static string GetSymbolsText(VelocityUnit unit)
        {
            switch (unit)
            {
                case VelocityUnit.MetersPerSecond:
                    return UnitsText.Velocity_MetersPerSecond_Symbol;
                case VelocityUnit.KilometersPerSecond:
                    return UnitsText.Velocity_KilometersPerSecond_Symbol;
                case VelocityUnit.MillimetersPerMicrosecond:
                    return UnitsText.Velocity_MillimetersPerMicrosecond_Symbol;
                case VelocityUnit.FeetPerSecond:
                    return UnitsText.Velocity_FeetPerSecond_Symbol;

                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }

        public static string GetNameText(VelocityUnit unit)
        {
            switch (unit)
            {
                case VelocityUnit.MetersPerSecond:
                    return UnitsText.Velocity_MetersPerSecond_Name;
                case VelocityUnit.KilometersPerSecond:
                    return UnitsText.Velocity_KilometersPerSecond_Name;
                case VelocityUnit.MillimetersPerMicrosecond:
                    return UnitsText.Velocity_MillimetersPerMicrosecond_Name;
                case VelocityUnit.FeetPerSecond:
                    return UnitsText.Velocity_FeetPerSecond_Name;

                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }
    }
}
