using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>Building options, volumes, neighbours, clipping, intersections and simplification of a Delaunay surface.</summary>
    public partial class EVDelaunay
    {
        /// <summary>What a surface does with points that share a place in plan.</summary>
        public enum HandleDuplicates
        {
            /// <summary>All points are kept.</summary>
            KeepAll,
            /// <summary>The first point at a place is kept.</summary>
            KeepFirst,
            /// <summary>One point is kept at the mean elevation of those at the place.</summary>
            UseAverageZ
        }

        /// <summary>How SimplifyDelaunay thins a surface.</summary>
        [Flags]
        public enum SimplifyOptions
        {
            None = 0,
            /// <summary>Points on the outline are always kept.</summary>
            KeepBoundary = 1
        }

        /// <summary>Triangulates the points, handling points at one place in plan (within 1 mm) as asked.</summary>
        public EVDelaunay(IEnumerable<T3DVector> points, HandleDuplicates duplicates)
        {
            AddPoints(points.Where(p => p != null), duplicates == HandleDuplicates.KeepAll ? 0 : DuplicateTolerance, duplicates == HandleDuplicates.UseAverageZ);
            Triangulate();
        }

        /// <summary>The caller's payload of a place inside a triangle (e.g. a value interpolated from the corners' payloads).</summary>
        public Func<T3DVector, DelTriangle, object> PayloadFunction { get; }

        /// <summary>Triangulates the points (tagged with payloads) and keeps the caller's payload interpolation.</summary>
        public EVDelaunay(IEnumerable<T3DVector> points, Func<T3DVector, DelTriangle, object> payloadFunction)
            : this(points, false)
        {
            PayloadFunction = payloadFunction;
        }

        /// <summary>
        /// Triangulates tagged points (a point within minExtent in plan of one kept before is left
        /// out), then tells setLookup each kept point's payload and its index in the surface.
        /// </summary>
        public EVDelaunay(IEnumerable<Tagged3DVectorPayload> points, Action<object, int> setLookup, double minExtent)
        {
            AddPoints(points.Where(p => p != null), minExtent, false);
            Triangulate();
            for (int i = 0; i < _Points.Count; i++)
                setLookup?.Invoke((_Points[i] as Tagged3DVectorPayload)?._Payload, i);
        }

        /// <summary>
        /// Triangulates the points of the entities (each tagged with its entity) and the points of
        /// the constraint lines; points within tolerance in plan of one kept before are left out.
        /// Triangles outside the first constraint, when it is closed, are hidden.
        /// </summary>
        public EVDelaunay(IEnumerable<ICoordinate> entities, List<EVPolyline> constraints, double tolerance)
        {
            var pts = entities.Select(e => (T3DVector)new Tagged3DVectorPayload(e.Coords, e)).ToList();
            if (constraints != null)
                foreach (EVPolyline c in constraints) pts.AddRange(c.CoordsList.Select(p => new Tagged3DVector(p, DelPointID.Original)));
            AddPoints(pts, tolerance, false);
            Triangulate();
            EVPolyline outline = constraints?.FirstOrDefault();
            if (outline != null && outline.Closed) HideTriangles(outline.CoordsList);
        }

        /// <summary>
        /// Triangulates the points with the points of the break lines and of the boundary, each line
        /// filled in so that its points are at most spacing apart; points within tolerance in plan of
        /// one kept before are left out. Triangles outside the boundary are hidden.
        /// </summary>
        public EVDelaunay(IEnumerable<T3DVector> points, List<PolylineClass> breakLines, PolylineClass boundary, double tolerance, double spacing)
        {
            var pts = new List<T3DVector>(points.Where(p => p != null));
            var lines = new List<PolylineClass>();
            if (breakLines != null) lines.AddRange(breakLines);
            if (boundary != null) lines.Add(boundary);
            foreach (PolylineClass line in lines)
            {
                var filled = line.CoordsList.Select(p => new T3DVector(p)).ToList();
                if (!line.Closed && filled.Count > 1)
                {
                    // an open line is filled segment by segment, without a closing segment
                    var open = new List<T3DVector> { filled[0] };
                    for (int i = 1; i < filled.Count; i++)
                    {
                        int parts = Math.Max(1, (int)Math.Ceiling(T3DVector.Distance3D(filled[i - 1], filled[i]) / spacing));
                        for (int k = 1; k <= parts; k++) open.Add(T3DVector.FindIntermediate(filled[i - 1], filled[i], (double)k / parts));
                    }
                    filled = open;
                }
                else
                    EVGeometricAlgor.SetPolygonMinSpacing(filled, spacing);
                pts.AddRange(filled);
            }
            AddPoints(pts, tolerance, false);
            Triangulate();
            if (boundary != null && boundary.CoordsList.Count > 2) HideTriangles(boundary.CoordsList);
        }

        /// <summary>Triangulates the places of the objects, each point tagged with its object (points within 1 mm in plan count once).</summary>
        public EVDelaunay(IEnumerable<ICoordinate> entities)
            : this(entities, null, DuplicateTolerance)
        {
        }

        /// <summary>Triangulates the points with the boundary's points; triangles outside the boundary are hidden.</summary>
        public EVDelaunay(IEnumerable<T3DVector> points, PolylineClass boundary)
            : this(points, null, boundary, DuplicateTolerance, double.MaxValue)
        {
        }

        // Adds the points; one within tolerance in plan of a point kept before is left out, or,
        // with averageZ, merged into it at the mean elevation.
        private void AddPoints(IEnumerable<T3DVector> points, double tolerance, bool averageZ)
        {
            var counts = new List<int>();
            foreach (T3DVector p in points)
            {
                int same = tolerance > 0 ? _Points.FindIndex(q => Math.Abs(q.X - p.X) <= tolerance && Math.Abs(q.Y - p.Y) <= tolerance) : -1;
                if (same >= 0)
                {
                    if (averageZ)
                    {
                        _Points[same].Z = (_Points[same].Z * counts[same] + p.Z) / (counts[same] + 1);
                        counts[same]++;
                    }
                    continue;
                }
                _Points.Add(p as Tagged3DVector ?? new Tagged3DVector(p, DelPointID.Original));
                counts.Add(1);
            }
        }

        #region Copy and state

        /// <summary>Makes this surface a copy of the other's points and triangles.</summary>
        public void AssignData(EVDelaunay other, QuateLio.UndoManager.AssignDataType assignType)
        {
            _Points.Clear();
            _Triangles.Clear();
            other.CopyTo(this);
            for (int i = 0; i < other._Triangles.Count; i++)
                if (!other._Triangles[i].IsVisible()) _Triangles[i].Hide();
        }

        /// <summary>Shows every triangle again, so calculations take the whole surface.</summary>
        public void InvalidateCalcs()
        {
            foreach (DelTriangle t in _Triangles) t.Show();
        }

        #endregion

        #region Hiding

        private T3DVector TriCentre(DelTriangle t)
        {
            T3DVector a = _Points[t.GetV(1)], b = _Points[t.GetV(2)], c = _Points[t.GetV(3)];
            return new T3DVector((a.X + b.X + c.X) / 3, (a.Y + b.Y + c.Y) / 3, (a.Z + b.Z + c.Z) / 3);
        }

        /// <summary>Hides the triangles whose centre lies outside the polygon in plan; a null polygon hides none.</summary>
        public void HideTriangles(List<T3DVector> polygon)
        {
            if (polygon == null || polygon.Count < 3) return;
            foreach (DelTriangle t in _Triangles)
                if (!EVGeometricAlgor.Is2DPtInside(polygon, TriCentre(t), 0)) t.Hide();
        }

        /// <summary>Hides the triangles outside the outline (its points in plan).</summary>
        public void HideExternalTriangles(List<T3DVector> outline)
        {
            HideTriangles(outline);
        }

        /// <summary>True where (x, y) lies on a shown triangle.</summary>
        public bool PointWithinValid(T3DVector p)
        {
            return _Triangles.Any(t => t.IsVisible() && ElevationInTriangle(t, p.X, p.Y, out _));
        }

        #endregion

        #region Elevation

        /// <summary>Sets v.Z to the surface's level above it; pos is the triangle tried first and then the one found. False off the surface.</summary>
        public bool CalcElevation(T3DVector v, ref int pos)
        {
            return CalcElevationSpecial(v, ref pos);
        }

        /// <summary>Sets p.Z to the surface's level by the triangle under it; superIndex is that triangle, -1 off the surface.</summary>
        public bool CalcElevationSuper(T3DVector p, out int superIndex)
        {
            superIndex = -1;
            return CalcElevationSpecial(p, ref superIndex);
        }

        /// <summary>
        /// Sets p.Z from the points within radius in plan: their mean with order 0, the plane fitted
        /// through them by least squares with order 1 (the mean where they are too few). Returns 0
        /// when set, -1 with no point in reach. The flags (weighted, onlyInside): weighted weighs each
        /// point by the inverse of its distance; onlyInside sets nothing off the surface.
        /// </summary>
        public int FitLocalElevation(T3DVector p, double radius, int order, bool weighted, bool onlyInside)
        {
            if (onlyInside && !CalcElevation(p.X, p.Y, out _)) return -1;
            var near = _Points.Where(q => EVGeometricAlgor.Distance2D(p, q) <= radius).ToList();
            if (near.Count == 0) return -1;
            double W(T3DVector q) => weighted ? 1.0 / Math.Max(1e-6, EVGeometricAlgor.Distance2D(p, q)) : 1.0;
            if (order >= 1 && near.Count >= 3)
            {
                // least squares plane z = a x + b y + c about p, solved by Cramer's rule
                double sxx = 0, sxy = 0, syy = 0, sx = 0, sy = 0, sw = 0, sxz = 0, syz = 0, sz = 0;
                foreach (T3DVector q in near)
                {
                    double w = W(q), x = q.X - p.X, y = q.Y - p.Y;
                    sxx += w * x * x; sxy += w * x * y; syy += w * y * y; sx += w * x; sy += w * y; sw += w;
                    sxz += w * x * q.Z; syz += w * y * q.Z; sz += w * q.Z;
                }
                double det = EVGeometricAlgor.Det3x3(sxx, sxy, sx, sxy, syy, sy, sx, sy, sw);
                if (Math.Abs(det) > 1e-12)
                {
                    p.Z = EVGeometricAlgor.Det3x3(sxx, sxy, sxz, sxy, syy, syz, sx, sy, sz) / det;
                    return 0;
                }
            }
            p.Z = near.Sum(q => W(q) * q.Z) / near.Sum(q => W(q));
            return 0;
        }

        /// <summary>FitLocalElevation for a point in world coordinates.</summary>
        public int FitLocalElevationWorld(T3DVector p, double radius, int order, bool weighted, bool onlyInside)
        {
            return FitLocalElevation(p, radius, order, weighted, onlyInside);
        }

        /// <summary>Drapes the segment P1-P2 over the surface; 0 when any of it lies on the surface.</summary>
        public int CreateSegment(T3DVector P1, T3DVector P2, out List<T3DVector> resultCol)
        {
            CreatePolySegment(new List<T3DVector> { P1, P2 }, out resultCol, false);
            return resultCol.Count > 0 ? 0 : -1;
        }

        #endregion

        #region Volumes

        // The volume between the plane z = baseZ and the triangle a, b, c clipped to y >= minY
        // (positive where the surface is above the plane).
        private static double PrismVolume(T3DVector a, T3DVector b, T3DVector c, double baseZ, double minY)
        {
            var poly = new List<T3DVector> { a, b, c };
            if (!double.IsNegativeInfinity(minY))
            {
                var clipped = new List<T3DVector>();
                for (int i = 0; i < 3; i++)
                {
                    T3DVector p = poly[i], q = poly[(i + 1) % 3];
                    bool pin = p.Y >= minY, qin = q.Y >= minY;
                    if (pin) clipped.Add(p);
                    if (pin != qin) clipped.Add(T3DVector.FindIntermediate(p, q, (minY - p.Y) / (q.Y - p.Y)));
                }
                poly = clipped;
            }
            double v = 0;
            for (int i = 1; i + 1 < poly.Count; i++)
            {
                T3DVector p = poly[0], q = poly[i], r = poly[i + 1];
                double area = ((q.X - p.X) * (r.Y - p.Y) - (r.X - p.X) * (q.Y - p.Y)) / 2;
                v += Math.Abs(area) * ((p.Z + q.Z + r.Z) / 3 - baseZ);
            }
            return v;
        }

        /// <summary>The volume between the shown triangles and the level baseZ, counting only where Y is at least minY; negative below the level.</summary>
        public double CalcRawVolumeAboveY(double baseZ, double minY)
        {
            return _Triangles.Where(t => t.IsVisible())
                .Sum(t => PrismVolume(_Points[t.GetV(1)], _Points[t.GetV(2)], _Points[t.GetV(3)], baseZ, minY));
        }

        /// <summary>The volume between the shown triangles and the level baseZ; negative below the level.</summary>
        public double CalcRawVolume(double baseZ)
        {
            return CalcRawVolumeAboveY(baseZ, double.NegativeInfinity);
        }

        /// <summary>The size of the volume between the shown triangles and the level baseZ.</summary>
        public double CalcVolume(double baseZ)
        {
            return Math.Abs(CalcRawVolume(baseZ));
        }

        #endregion

        #region Neighbours and search

        /// <summary>The points joined to point i by a triangle edge.</summary>
        private List<int> Neighbours(int i)
        {
            var result = new List<int>();
            foreach (DelTriangle t in _Triangles)
            {
                if (!t.IsVert(i)) continue;
                for (int k = 1; k <= 3; k++)
                    if (t.GetV(k) != i && !result.Contains(t.GetV(k))) result.Add(t.GetV(k));
            }
            return result;
        }

        /// <summary>The indices of the points joined to point i by a triangle edge.</summary>
        public IEnumerable<int> GetTriangleListExtd(int i)
        {
            return Neighbours(i);
        }

        /// <summary>The points joined to point i by a triangle edge; false when it has none.</summary>
        public bool GetTriangleListX(int i, out List<T3DVector> points)
        {
            points = Neighbours(i).Select(j => (T3DVector)_Points[j]).ToList();
            return points.Count > 0;
        }

        /// <summary>The index of the point nearest p in plan; UNSETINDEX without points.</summary>
        public int FindIndexOfNearest(T3DVector p)
        {
            int best = UNSETINDEX;
            double bestD = double.MaxValue;
            for (int i = 0; i < _Points.Count; i++)
            {
                double d = EVGeometricAlgor.Distance2D(p, _Points[i]);
                if (d < bestD) { bestD = d; best = i; }
            }
            return best;
        }

        /// <summary>The point nearest p in plan (as stored, with its tag); null without points.</summary>
        public Tagged3DVector FindNearest(T3DVector p)
        {
            int i = FindIndexOfNearest(p);
            return i == UNSETINDEX ? null : _Points[i];
        }

        /// <summary>The triangle under p (its corners as stored), null off the surface.</summary>
        public void GetSurroundingVertices(T3DVector p, out DelTriangle tri)
        {
            tri = _Triangles.FirstOrDefault(t => ElevationInTriangle(t, p.X, p.Y, out _));
        }

        /// <summary>The area of point i's Voronoi region; promiscuous (and area 0) for a point on the outline, whose region reaches outside.</summary>
        public double VoronoiArea(int i, out bool promiscuous)
        {
            List<T3DVector> region = GetVoronoiPolygon(i, out List<int> tris);
            promiscuous = tris.Contains(UNSETINDEX) || tris.Any(t => _Triangles[t].IsExternal()) || region.Count < 3;
            return promiscuous ? 0 : Math.Abs(EVGeometricAlgor.Get2DArea(region));
        }

        /// <summary>The edges of the shown triangles, each once.</summary>
        public IEnumerable<Classes.SimpleLineSegment> TriangleEdges()
        {
            var seen = new HashSet<long>();
            foreach (DelTriangle t in _Triangles.Where(x => x.IsVisible()))
                for (int k = 1; k <= 3; k++)
                {
                    int a = t.GetV(k), b = t.GetV(k % 3 + 1);
                    if (seen.Add(Math.Min(a, b) * 1000000007L + Math.Max(a, b)))
                        yield return new Classes.SimpleLineSegment(_Points[a], _Points[b]);
                }
        }

        /// <summary>Points per square metre of the surface's plan area.</summary>
        public double PointDensity()
        {
            double area = _Triangles.Where(t => t.IsVisible()).Sum(t => Math.Abs(PrismVolume(
                new T3DVector(_Points[t.GetV(1)].X, _Points[t.GetV(1)].Y, 1), new T3DVector(_Points[t.GetV(2)].X, _Points[t.GetV(2)].Y, 1),
                new T3DVector(_Points[t.GetV(3)].X, _Points[t.GetV(3)].Y, 1), 0, double.NegativeInfinity)));
            return area > 0 ? _Points.Count / area : 0;
        }

        /// <summary>The longest distance from a point to its nearest neighbour (the largest gap in the data), with that point.</summary>
        public double MaxDistanceBetweenPoints(out T3DVector fromPnt)
        {
            fromPnt = null;
            double worst = 0;
            for (int i = 0; i < _Points.Count; i++)
            {
                List<int> n = Neighbours(i);
                if (n.Count == 0) continue;
                double d = n.Min(j => T3DVector.Distance3D(_Points[i], _Points[j]));
                if (d > worst) { worst = d; fromPnt = new T3DVector(_Points[i]); }
            }
            return worst;
        }

        /// <summary>
        /// The pairs of points (first given, later given) lying within tolerance of each other in
        /// plan, in the order met.
        /// </summary>
        public static List<Tuple<T, T>> FindDuplicates<T>(IEnumerable<T> points, double tolerance) where T : T3DVector
        {
            var list = points.ToList();
            var result = new List<Tuple<T, T>>();
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                    if (EVGeometricAlgor.Distance2D(list[i], list[j]) <= tolerance) result.Add(Tuple.Create(list[i], list[j]));
            return result;
        }

        /// <summary>The objects lying within tolerance in plan of another: of each such pair, the first given with selectFirst, else the later one.</summary>
        public static List<ICoordinate> FindDuplicates(IEnumerable<ICoordinate> items, double tolerance, bool selectFirst)
        {
            var list = items.ToList();
            var result = new List<ICoordinate>();
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                {
                    if (EVGeometricAlgor.Distance2D(list[i].Coords, list[j].Coords) > tolerance) continue;
                    ICoordinate pick = selectFirst ? list[i] : list[j];
                    if (!result.Contains(pick)) result.Add(pick);
                }
            return result;
        }

        /// <summary>The points left after dropping those whose level differs from the mean of their neighbours by more than maxDeviation.</summary>
        public List<T3DVector> RemoveOutliers(double maxDeviation)
        {
            var result = new List<T3DVector>();
            for (int i = 0; i < _Points.Count; i++)
            {
                List<int> n = Neighbours(i);
                if (n.Count > 0 && Math.Abs(_Points[i].Z - n.Average(j => _Points[j].Z)) > maxDeviation) continue;
                result.Add(new T3DVector(_Points[i]));
            }
            return result;
        }

        #endregion

        #region Profiles, clipping and intersections

        /// <summary>
        /// Fills profile with points of the surface along the line from centre in plan at the
        /// bearing (radians from +Y towards +X), step apart, from the centre until the line leaves
        /// the surface.
        /// </summary>
        public void CreateProfileNew(T3DVector centre, double bearing, double step, List<T3DVector> profile)
        {
            profile.Clear();
            if (step <= 0) return;
            double dx = Math.Sin(bearing), dy = Math.Cos(bearing);
            double reach = 0;
            foreach (Tagged3DVector p in _Points) reach = Math.Max(reach, EVGeometricAlgor.Distance2D(centre, p));
            for (double d = 0; d <= reach; d += step)
            {
                double x = centre.X + d * dx, y = centre.Y + d * dy;
                if (!CalcElevation(x, y, out double z))
                {
                    if (profile.Count > 0) break;
                    continue;
                }
                profile.Add(new T3DVector(x, y, z));
            }
        }

        /// <summary>The points of the surface inside the polygon in plan (only its own points, none made up beyond them).</summary>
        public List<T3DVector> ClipToPolygon_NoExtrapolate(List<T3DVector> polygon)
        {
            return _Points.Where(p => EVGeometricAlgor.Is2DPtInside(polygon, p, 0)).Select(p => new T3DVector(p)).ToList();
        }

        /// <summary>
        /// A surface of this one's points with the polygon's points added around it, each at the
        /// level of the nearest point of this surface, so the surface reaches out to the polygon.
        /// </summary>
        public EVDelaunay ExpandSurfaceToPolygon(EVPolyline polygon)
        {
            var pts = _Points.Select(p => (T3DVector)p.Clone()).ToList();
            foreach (T3DVector q in polygon.CoordsList)
            {
                T3DVector v = new T3DVector(q);
                if (!CalcElevation(v.X, v.Y, out double z))
                {
                    Tagged3DVector near = FindNearest(v);
                    z = near != null ? near.Z : v.Z;
                }
                v.Z = z;
                pts.Add(v);
            }
            return new EVDelaunay(pts, true);
        }

        /// <summary>A surface of some of the points, none closer than spacing to another kept in plan; null with too few left.</summary>
        public EVDelaunay Decimate(double spacing)
        {
            var kept = new List<T3DVector>();
            foreach (Tagged3DVector p in _Points)
                if (!kept.Any(k => EVGeometricAlgor.Distance2D(k, p) < spacing)) kept.Add((T3DVector)p.Clone());
            return kept.Count < 3 ? null : new EVDelaunay(kept, false);
        }

        /// <summary>The surface thinned to points at least radius apart in plan (the outline kept with KeepBoundary).</summary>
        public static EVDelaunay SimplifyDelaunay(EVDelaunay surface, SimplifyOptions options, double radius)
        {
            var kept = new List<T3DVector>();
            if ((options & SimplifyOptions.KeepBoundary) != 0) kept.AddRange(surface.GetBoundaryPoints());
            foreach (Tagged3DVector p in surface._Points)
                if (!kept.Any(k => EVGeometricAlgor.Distance2D(k, p) < radius)) kept.Add((T3DVector)p.Clone());
            return new EVDelaunay(kept, false);
        }

        // The points where the edges of the shown triangles cross the zero level of value(),
        // chained from one end to the nearest next point.
        private List<T3DVector> ZeroCrossings(Func<T3DVector, double?> value)
        {
            var found = new List<T3DVector>();
            foreach (Classes.SimpleLineSegment e in TriangleEdges())
            {
                double? va = value(e.Start), vb = value(e.End);
                if (va == null || vb == null || (va.Value > 0) == (vb.Value > 0) || va.Value == vb.Value) continue;
                T3DVector p = T3DVector.FindIntermediate(e.Start, e.End, va.Value / (va.Value - vb.Value));
                if (!found.Any(q => T3DVector.Distance3D(p, q) < 1e-6)) found.Add(p);
            }
            var chain = new List<T3DVector>();
            if (found.Count == 0) return chain;
            // start at the point farthest from the mean, an end of the line
            T3DVector mean = new T3DVector(found.Average(p => p.X), found.Average(p => p.Y), found.Average(p => p.Z));
            T3DVector cur = found.OrderByDescending(p => T3DVector.Distance3D(p, mean)).First();
            while (cur != null)
            {
                chain.Add(cur);
                found.Remove(cur);
                cur = found.OrderBy(p => T3DVector.Distance3D(p, chain[chain.Count - 1])).FirstOrDefault();
            }
            return chain;
        }

        /// <summary>
        /// Where the plane through plane.StartPt containing its direction and the horizontal at
        /// right angles to it (a dipping plane) cuts the surface; 0 when it does.
        /// </summary>
        public int FindPlaneIntercept(PolarVector plane, out List<T3DVector> points)
        {
            T3DVector o = plane.StartPt, d = new T3DVector(plane.a, plane.b, plane.c);
            T3DVector s = new T3DVector(plane.b, -plane.a, 0);
            if (s.Magnitude() < 1e-12) s = new T3DVector(1, 0, 0);
            T3DVector n = new T3DVector(d.Y * s.Z - d.Z * s.Y, d.Z * s.X - d.X * s.Z, d.X * s.Y - d.Y * s.X);
            points = ZeroCrossings(p => T3DVector.DotProduct(p - o, n));
            return points.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// The line where the other surface cuts this one: points on this surface's edges where the
        /// other's level crosses its own. 0 when there is one. (Both ways of finding it are the same here.)
        /// </summary>
        public int CreateIntersection(EVDelaunay other, out List<T3DVector> coords, bool newAlgorithm)
        {
            coords = ZeroCrossings(p => other.CalcElevation(p.X, p.Y, out double z) ? p.Z - z : (double?)null);
            return coords.Count > 0 ? 0 : -1;
        }

        /// <summary>The shortest distance from p to the surface's shown triangles within maxDist, with the nearest point; double.MaxValue with none in reach.</summary>
        public double ClosestDistancePointToSurface(T3DVector p, double maxDist, out T3DVector nearest)
        {
            nearest = null;
            double best = double.MaxValue;
            foreach (DelTriangle t in _Triangles.Where(x => x.IsVisible()))
            {
                T3DVector q = ClosestPointOnTriangle(p, _Points[t.GetV(1)], _Points[t.GetV(2)], _Points[t.GetV(3)]);
                double d = T3DVector.Distance3D(p, q);
                if (d <= maxDist && d < best) { best = d; nearest = q; }
            }
            return best;
        }

        // The point of triangle a, b, c nearest p (by its plane, else by its edges).
        private static T3DVector ClosestPointOnTriangle(T3DVector p, T3DVector a, T3DVector b, T3DVector c)
        {
            T3DVector ab = b - a, ac = c - a;
            T3DVector n = new T3DVector(ab.Y * ac.Z - ab.Z * ac.Y, ab.Z * ac.X - ab.X * ac.Z, ab.X * ac.Y - ab.Y * ac.X);
            double nn = T3DVector.DotProduct(n, n);
            if (nn > 1e-24)
            {
                T3DVector q = p - (T3DVector.DotProduct(p - a, n) / nn) * n;
                double d00 = T3DVector.DotProduct(ab, ab), d01 = T3DVector.DotProduct(ab, ac), d11 = T3DVector.DotProduct(ac, ac);
                double d20 = T3DVector.DotProduct(q - a, ab), d21 = T3DVector.DotProduct(q - a, ac);
                double den = d00 * d11 - d01 * d01;
                double v = (d11 * d20 - d01 * d21) / den, w = (d00 * d21 - d01 * d20) / den;
                if (v >= 0 && w >= 0 && v + w <= 1) return q;
            }
            T3DVector best = null;
            foreach (var e in new[] { Tuple.Create(a, b), Tuple.Create(b, c), Tuple.Create(c, a) })
            {
                T3DVector foot = new T3DVector();
                EVGeometricAlgor.FindClosestApproachSegment(p, e.Item1, e.Item2, foot, out _);
                if (best == null || T3DVector.Distance3D(p, foot) < T3DVector.Distance3D(p, best)) best = foot;
            }
            return best;
        }

        /// <summary>The surface points within searchDist of the polyline, each with its distance from the nearest segment (DistanceFromLineToVertex per segment, distances along measured from the line's start).</summary>
        public void DistanceFromPolylineToVertex(List<T3DVector> polyline, double searchDist, ref List<DistanceLineToVertexResultVal> results)
        {
            results = new List<DistanceLineToVertexResultVal>();
            double along = 0;
            for (int i = 0; i + 1 < polyline.Count; i++)
            {
                DistanceFromLineToVertex(polyline[i], polyline[i + 1], searchDist, out List<DistanceLineToVertexResultVal> seg);
                foreach (DistanceLineToVertexResultVal r in seg)
                {
                    r.DistAlongLine += along;
                    int have = results.FindIndex(x => x.VertexIndex == r.VertexIndex);
                    if (have < 0) results.Add(r);
                    else if (r.InsideSeg && (!results[have].InsideSeg || r.PerpDist < results[have].PerpDist)) results[have] = r;
                }
                along += T3DVector.Distance3D(polyline[i], polyline[i + 1]);
            }
        }

        #endregion
    }
}
