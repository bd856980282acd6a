/*
 * Converts time values between seconds and milliseconds or microseconds, as plain doubles, as any
 * ILinearUnitConvertible value, or as a sequence of such values, and returns each unit's localized
 * symbol and name. All scaling is delegated to SiPrefix: ToSiUnit converts from the unit's prefix
 * to no prefix, and FromSiUnit goes the other way. Every method throws ArgumentOutOfRangeException
 * for a unit other than the three handled ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.Common.Units
{
    public static class Time
    {
        public static double ToSiUnit(TimeUnit unit, double value)
        {
            switch (unit)
            {
                case TimeUnit.Seconds:
                    return value;
                case TimeUnit.Milliseconds:
                    return SiPrefix.Milli.ConvertTo(SiPrefix.None, value);
                case TimeUnit.Microseconds:
                    return SiPrefix.Micro.ConvertTo(SiPrefix.None, value);

                default:
                    // No parameter name is given here, unlike in the text lookups further down.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static T ToSiUnit<T>(TimeUnit unit, T value) where T : ILinearUnitConvertible<T>
        {
            switch (unit)
            {
                case TimeUnit.Seconds:
                    // Seconds need no scaling, so the given value itself is returned rather than a
                    // new one.
                    return value;
                case TimeUnit.Milliseconds:
                    return SiPrefix.Milli.ConvertTo<T>(SiPrefix.None, value);
                case TimeUnit.Microseconds:
                    return SiPrefix.Micro.ConvertTo<T>(SiPrefix.None, value);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static IEnumerable<T> ToSiUnit<T>(TimeUnit unit, IEnumerable<T> values) where T : ILinearUnitConvertible<T>
        {
            if (values == null)
            {
                // A null sequence passes through as null instead of throwing.
                return null;
            }

            // ToList runs the conversion now rather than lazily, so an unhandled unit throws here
            // if the sequence has any element; an empty sequence gives an empty list whatever the
            // unit.
            return values.Select(interval => ToSiUnit(unit, interval)).ToList();
        }

        public static double FromSiUnit(TimeUnit unit, double value)
        {
            switch (unit)
            {
                case TimeUnit.Seconds:
                    return value;
                case TimeUnit.Milliseconds:
                    return SiPrefix.None.ConvertTo(SiPrefix.Milli, value);
                case TimeUnit.Microseconds:
                    // Velocity calls this on a per-time-unit value, relying on the factor that
                    // turns seconds into microseconds being the number of microseconds in one
                    // second.
                    return SiPrefix.None.ConvertTo(SiPrefix.Micro, value);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static T FromSiUnit<T>(TimeUnit unit, T value) where T : ILinearUnitConvertible<T>
        {
            switch (unit)
            {
                case TimeUnit.Seconds:
                    return value;
                case TimeUnit.Milliseconds:
                    return SiPrefix.None.ConvertTo<T>(SiPrefix.Milli, value);
                case TimeUnit.Microseconds:
                    return SiPrefix.None.ConvertTo<T>(SiPrefix.Micro, value);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static IEnumerable<T> FromSiUnit<T>(TimeUnit unit, IEnumerable<T> values) where T : ILinearUnitConvertible<T>
        {
            if (values == null)
            {
                return null;
            }

            // Same pattern as the sequence form of ToSiUnit: null stays null and the result is
            // built eagerly into a list.
            return values.Select(interval => FromSiUnit(unit, interval)).ToList();
        }

        public static string GetSymbolsText(TimeUnit unit)
        {
            switch (unit)
            {
                case TimeUnit.Seconds:
                    return Resources.UnitsText.Time_Seconds_Symbol;
                case TimeUnit.Milliseconds:
                    return Resources.UnitsText.Time_Milliseconds_Symbol;
                case TimeUnit.Microseconds:
                    return Resources.UnitsText.Time_Microseconds_Symbol;

                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }

        public static string GetNameText(TimeUnit unit)
        {
            switch (unit)
            {
                case TimeUnit.Seconds:
                    return Resources.UnitsText.Time_Seconds_Name;
                case TimeUnit.Milliseconds:
                    return Resources.UnitsText.Time_Milliseconds_Name;
                case TimeUnit.Microseconds:
                    return Resources.UnitsText.Time_Microseconds_Name;

                default:
                    throw new ArgumentOutOfRangeException("unit");
            }
        }
    }
}
