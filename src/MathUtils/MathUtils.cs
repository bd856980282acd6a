using System;

namespace MathUtils
{
    /// <summary>Comparisons of floating point values.</summary>
    public static class MathUtils
    {
        /// <summary>Tolerance under which two doubles count as equal.</summary>
        public const double Epsilon = 1e-9;

        /// <summary>True when a and b differ by less than <see cref="Epsilon"/>.</summary>
        public static bool DoubleEquals(double a, double b)
        {
            return Math.Abs(a - b) < Epsilon;
        }
    }
}
