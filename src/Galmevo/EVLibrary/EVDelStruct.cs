using System;

namespace Galmevo.EVLibrary
{
    /// <summary>Constants shared by the triangulation code.</summary>
    public static class EVDelStruct
    {
        /// <summary>Vertical angle of a horizontal vector (measured from +Z).</summary>
        public const double VECHORIZ = Math.PI / 2;

        public const double ISPOINTINSIDE_TOLERANCE = 1e-6;

        /// <summary>Next and previous corner index of a triangle, wrapping 1..3 (index 0 unused).</summary>
        public static readonly int[] Inc3 = { 0, 2, 3, 1 };
        public static readonly int[] Dec3 = { 0, 3, 1, 2 };
    }
}
