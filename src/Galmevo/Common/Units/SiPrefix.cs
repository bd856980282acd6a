using System;

namespace Galmevo.Common.Units
{
    /// <summary>
    /// SI prefixes, each valued by its power of ten.
    /// </summary>
    public enum SiPrefix
    {
        Micro = -6,
        Milli = -3,
        None = 0,
        Kilo = 3,
    }

    public static class SiPrefixExtensions
    {
        /// <summary>
        /// Converts a value given with one prefix to the other: 1500 with Milli to None gives 1.5.
        /// </summary>
        public static double ConvertTo(this SiPrefix from, SiPrefix to, double value)
        {
            return value * Factor(from, to);
        }

        public static double ConvertTo(this SiPrefix from, SiPrefix to, int value)
        {
            return value * Factor(from, to);
        }

        public static decimal ConvertTo(this SiPrefix from, SiPrefix to, decimal value)
        {
            int power = (int)from - (int)to;
            decimal factor = 1M;
            for (int i = 0; i < Math.Abs(power); i++)
                factor *= 10M;
            return power >= 0 ? value * factor : value / factor;
        }

        public static T ConvertTo<T>(this SiPrefix from, SiPrefix to, T value) where T : ILinearUnitConvertible<T>
        {
            return value.Multiply(Factor(from, to));
        }

        private static double Factor(SiPrefix from, SiPrefix to)
        {
            int power = (int)from - (int)to;
            // Whole powers of ten are exact as doubles; dividing by one keeps 1500 * 0.001 from
            // rounding to 1.5000000000000002.
            return power >= 0 ? Math.Pow(10, power) : 1.0 / Math.Pow(10, -power);
        }
    }
}
