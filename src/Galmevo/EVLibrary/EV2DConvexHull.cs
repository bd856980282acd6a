using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>The convex hull of points in plan.</summary>
    public static class EV2DConvexHull
    {
        /// <summary>The hull of the points in plan (X, Y) as a closed polyline, anticlockwise.</summary>
        public static EVPolyline Get2DConvexHull(IEnumerable<T3DVector> points)
        {
            return new EVPolyline(true, EVGeometricAlgor.CreateConvexHull(points));
        }
    }
}
