using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    public static partial class EVGeometricAlgor
    {
        /// <summary>
        /// Smooths a closed polygon by Chaikin corner cutting: each pass replaces every edge P(i)P(i+1)
        /// by the points at 1/4 and 3/4 along it. Returns a new list; the input is not changed.
        /// </summary>
        public static List<T3DVector> SmoothPolygonWithChaikin(List<T3DVector> polygon, int passes)
        {
            var result = new List<T3DVector>(polygon);
            if (result.Count < 3) return result;
            for (int pass = 0; pass < passes; pass++)
            {
                var next = new List<T3DVector>(result.Count * 2);
                for (int i = 0; i < result.Count; i++)
                {
                    T3DVector a = result[i];
                    T3DVector b = result[(i + 1) % result.Count];
                    next.Add(new T3DVector(0.75 * a.X + 0.25 * b.X, 0.75 * a.Y + 0.25 * b.Y, 0.75 * a.Z + 0.25 * b.Z));
                    next.Add(new T3DVector(0.25 * a.X + 0.75 * b.X, 0.25 * a.Y + 0.75 * b.Y, 0.25 * a.Z + 0.75 * b.Z));
                }
                result = next;
            }
            return result;
        }
    }
}
