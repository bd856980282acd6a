using System;
using System.Collections.Generic;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Surfaces combined point by point: the result is triangulated from the vertices of both
    /// surfaces, each taking the lower (Min) or higher (Max) of the two levels where both surfaces
    /// cover it, and its own level where only one does.
    /// </summary>
    public static class DelaunayMaths
    {
        public static EVDelaunay Min(EVDelaunay first, EVDelaunay second)
        {
            return Combine(first, second, Math.Min);
        }

        public static EVDelaunay Max(EVDelaunay first, EVDelaunay second)
        {
            return Combine(first, second, Math.Max);
        }

        private static EVDelaunay Combine(EVDelaunay first, EVDelaunay second, Func<double, double, double> pick)
        {
            var points = new List<T3DVector>();
            AddLevels(points, first, second, pick);
            AddLevels(points, second, first, pick);
            return new EVDelaunay(points, true);
        }

        private static void AddLevels(List<T3DVector> points, EVDelaunay from, EVDelaunay other, Func<double, double, double> pick)
        {
            for (int i = 0; i < from.NumPoints; i++)
            {
                T3DVector p = from.GetWorldPoint(i);
                if (other.CalcElevation(p.X, p.Y, out double z))
                    p.Z = pick(p.Z, z);
                points.Add(p);
            }
        }
    }
}
