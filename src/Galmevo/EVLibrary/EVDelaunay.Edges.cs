using System;
using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    public partial class EVDelaunay
    {
        /// <summary>Each edge of the valid triangles once, as the pair of its stored points (tags kept).</summary>
        public List<Tuple<T3DVector, T3DVector>> UniqueEdgeList()
        {
            List<Tuple<T3DVector, T3DVector>> edges = new List<Tuple<T3DVector, T3DVector>>();
            HashSet<long> seen = new HashSet<long>();
            foreach (DelTriangle t in _Triangles)
            {
                if (!t.IsValid()) continue;
                for (int i = 1; i <= 3; i++)
                {
                    int a = t.GetV(i), b = t.GetV(i % 3 + 1);
                    long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
                    if (seen.Add(key))
                        edges.Add(Tuple.Create<T3DVector, T3DVector>(_Points[a], _Points[b]));
                }
            }
            return edges;
        }

        /// <summary>The least distance between any two of the surface's points; 0 for fewer than two.</summary>
        public double MinDistanceBetweenPoints()
        {
            double best = double.MaxValue;
            for (int i = 0; i < _Points.Count; i++)
                for (int j = i + 1; j < _Points.Count; j++)
                    best = Math.Min(best, T3DVector.Distance3D(_Points[i], _Points[j]));
            return best == double.MaxValue ? 0 : best;
        }
    }
}
