using System;

namespace Galmevo.EVLibrary
{
    /// <summary>Constants shared by the triangulation code.</summary>
    public static class EVDelStruct
    {
        /// <summary>Vertical angle of a horizontal vector (measured from +Z).</summary>
        public const double VECHORIZ = Math.PI / 2;

        public const double ISPOINTINSIDE_TOLERANCE = 1e-6;

        /// <summary>Next and previous corner index of a triangle, wrapping 0..2.</summary>
        public static readonly int[] Inc3 = { 1, 2, 0 };
        public static readonly int[] Dec3 = { 2, 0, 1 };
    }
}
