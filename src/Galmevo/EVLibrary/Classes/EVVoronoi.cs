/*
 * Builds clipped Voronoi regions around a set of tagged 3D points, drapes them on a terrain, and
 * builds the outline those regions are clipped to. It also supplies the vertex, cell and edge
 * types used with MIConvexHull. Build runs from the point constructor or from a derived class. It
 * makes the hole triangulation through the abstract GetDelaunay and works out a spacing from
 * neighbour and Voronoi-vertex distances. It then grows and shrinks the points into boundary
 * outlines, drapes those outlines on a wider elevation triangulation, and records the triangles
 * whose circumcentre lies outside every outline. GetRegion and GetArea read that state lazily and
 * cache each region by point index, while the static GetBlastBoundary methods apply the same
 * grow-and-shrink outline to raw points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary.Clipper;
using MIConvexHull;


namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// Derived classes decide how the triangulation is made. The parameterless constructor does not
    /// call Build, so a derived class that uses it must call Build before Boundary, GetRegion or
    /// GetArea are read.
    /// </summary>
    public abstract class EVVoronoiArea
    {
        /// <summary>
        /// Fallback minimum extent for the elevation triangulation when the first point carries no
        /// IVoronoiHole payload.
        /// </summary>
        public static double DEF_MIN_EXTENT = 5.0;
        /// <summary>
        /// Diameter used when no payload is an IVoronoiHole. It only affects the spacing when there
        /// is a single point, where it gives 20 × 100 / 1000 = 2.
        /// </summary>
        public static double DEF_MISSING_DIAMETER = 100.0;
        
        protected EVDelaunay _Delaunay;
        /// <summary>
        /// Wider triangulation made by ExpandDelaunay; region and boundary vertices take their
        /// elevation from it rather than from _Delaunay.
        /// </summary>
        protected EVDelaunay _ElevationDelaunay;
        /// <summary>
        /// Cache of draped regions keyed by point index; an entry is added only when a region is
        /// built successfully.
        /// </summary>
        private readonly Dictionary<int, EVPolyline> _Regions = new Dictionary<int, EVPolyline>();
        private List<EVPolyline> _Boundary;
        /// <summary>
        /// Indices of triangles whose circumcentre falls outside every boundary polygon, filled at
        /// the end of Build.
        /// </summary>
        private readonly List<int> _TriWithCircumCentreOutsideBoundary = new List<int>();
        /// <summary>
        /// Mean Z of the triangulation's world points, used wherever an elevation lookup fails; 0
        /// when there are no points.
        /// </summary>
        protected double _MeanElevation;

        protected abstract EVDelaunay GetDelaunay(IEnumerable<Tagged3DVectorPayload> points);

        public EVVoronoiArea()
        {
        }

        public EVVoronoiArea(IEnumerable<Tagged3DVectorPayload> points)
        {
            Build(points);
        }

        public IEnumerable<EVPolyline> Boundary => _Boundary;
        
        /// <summary>
        /// Returns the cached region for point i, or builds it from the Voronoi polygon, clips it
        /// when needed and drapes it. Null comes back for UNSETINDEX, when no polygon is produced,
        /// or when clipping leaves nothing. Those null results are not cached, so they are worked
        /// out again on the next call.
        /// </summary>
        public IEnumerable<T3DVector> GetRegion(int i)
        {
            if (i == EVDelaunay.UNSETINDEX) return null;
            if (_Regions.ContainsKey(i)) return _Regions[i].CoordsList;

            if (_Delaunay.GetVoronoiPolygon(i, out List<int> tris) is List<T3DVector> rawregion)
            {
                // There is a small chance that the Voronoi region includes a tri's circumcentre outside of the pattern.
                // Always using the clip-to-boundary method seems to cause regions to wrongly clip to the boundary, often outside the parent tri.
                // A point on the outline (its triangle list ends with UNSETINDEX) has a region
                // reaching outside, so it is clipped to the boundary too.
                bool tritest = tris.Contains(EVDelaunay.UNSETINDEX);
                foreach (int test in tris)
                {
                    if (_TriWithCircumCentreOutsideBoundary.Contains(test))
                    {
                        tritest = true;
                        break;
                    }
                }

                if (tritest)
                {
                    // Boundaries are tried in order and the first non-empty clipped piece is kept;
                    // any further pieces of the same region are dropped.
                    foreach (var bound in _Boundary)
                    {
                        var clips = ClipperInterface.Intersection(rawregion, bound.CoordsList);
                        foreach (var clip in clips)
                        {
                            if (clip.Count > 0)
                            {
                                // DrapeElevation gives each vertex an elevation from the wider
                                // triangulation, or the mean elevation where the lookup fails.
                                var region = new EVPolyline(true, DrapeElevation(clip, _Delaunay.GetPt(i)));
                                _Regions.Add(i, region);
                                return region.CoordsList;
                            }
                        }
                    }
                    return null;
                }
                else
                {
					var region = new EVPolyline(true, DrapeElevation(rawregion, _Delaunay.GetPt(i)));
					_Regions.Add(i, region);
					return region.CoordsList;
                }
            }
            return null;
        }

        /// <summary>
        /// Plan area of the region from Get2DArea, or 0 for UNSETINDEX or a null region. Calling it
        /// also builds and caches the region.
        /// </summary>
        public double GetArea(int i)
        {
            if (i == EVDelaunay.UNSETINDEX) return 0;
            IEnumerable<T3DVector> region = GetRegion(i);
            if (region != null)
            {
                return EVGeometricAlgor.Get2DArea(region.ToList());
            }
            return 0;
        }

        /// <summary>
        /// Makes a boundary straight from raw points and returns null when the triangulation has no
        /// points. Here 200 stands as the diameter, which only matters for a single point: 20 × 200
        /// / 1000 = 4.
        /// </summary>
        public static List<List<T3DVector>> GetBlastBoundary(IEnumerable<T3DVector> points, double minExtent)
        {
            EVDelaunay testdel = EVDelaunay.MakeDelaunayMinExtents(points, minExtent);
            if (testdel.NumPoints == 0) return null;

            double meddist = FindMedianDistance(testdel, 200);
            double meanelev = points.Average(x => x.Z);

            // Grows by 2 × spacing, then shrinks by 1.136 × spacing, a net outward offset of 0.864
            // × spacing. Points merged by the growth can stay merged. For spacing 5 this grows by
            // 10 and shrinks by 5.68, a net 4.32.
            var backup = Erode(Dilate(testdel.DataPoints(), 2 * meddist), 1.136 * meddist);
            // The expanded triangulation gives elevations to outline vertices that lie beyond the
            // original points. Vertices it cannot place take the mean Z of the input.
            testdel = ExpandDelaunay(testdel, 2 * meddist, minExtent);
            
            int start = EVDelaunay.UNSETINDEX;
            foreach (var region in backup)
            {
	            foreach (T3DVector coord in region)
	            {
		            // start is passed by ref, so the value left by one lookup is carried into the
		            // next.
		            if (!testdel.CalcElevationNearest(coord, ref start, null))
		            {
			            coord.Z = meanelev;
		            }
	            }
            }
            
            return backup;
        }

        /// <summary>
        /// Divides by the 0.864 net-offset factor so the net growth equals offset: offset 4.32
        /// gives dilate 5, a grow of 10 and a shrink of 5.68. The returned vertices get no
        /// elevation here.
        /// </summary>
        public static List<List<T3DVector>> GetBlastBoundaryByOffset(IEnumerable<T3DVector> points, double offset)
        {
            const double convert = 0.8640000000000001;

            double dilate = offset / convert;
            var backup = Erode(Dilate(points, 2 * dilate), 1.136 * dilate);
            return backup;
        }

        /// <summary>
        /// Grows by dilate and shrinks by dilate − offset, for a net growth of offset; dilate 10
        /// with offset 3 shrinks by 7. An offset above dilate makes the shrink negative, so the
        /// second step grows further.
        /// </summary>
        public static List<List<T3DVector>> GetBlastBoundaryByOffset(IEnumerable<T3DVector> points, double offset, double dilate)
        {
            double erode = dilate - offset;

            var backup = Erode(Dilate(points, dilate), erode);
            return backup;
        }

        /// <summary>
        /// Virtual so a derived class can supply another outline. The default applies the same 2 ×
        /// / 1.136 × spacing rule to the triangulation's data points.
        /// </summary>
        protected virtual List<EVPolyline> GetBoundary(double medianDistance)
        {
            var boundaries = Erode(Dilate(_Delaunay.DataPoints(), 2 * medianDistance), 1.136 * medianDistance).Select(x => new EVPolyline(true, x));
            return boundaries.ToList();
        }
        
        /// <summary>
        /// Each step relies on the one before: the spacing needs _Delaunay, the boundary needs the
        /// spacing, the draping needs _ElevationDelaunay, and the circumcentre test needs
        /// _Boundary.
        /// </summary>
        protected void Build(IEnumerable<Tagged3DVectorPayload> points)
        {
            _Delaunay = GetDelaunay(points);
            // With no points, the boundary is empty, the mean is 0 and every later step is
            // skipped.
            if (_Delaunay.NumPoints == 0){
                _Boundary = new List<EVPolyline>();
                _MeanElevation = 0;
                return;
            }
            // Average diameter over the IVoronoiHole payloads; points without one are ignored, and
            // DEF_MISSING_DIAMETER is used when none has one.
            var diameters = points.Select(x => x._Payload).OfType<IVoronoiHole>();
            double diameter = diameters.Any() 
                ? diameters.Average(x => x.Diameter)
                : DEF_MISSING_DIAMETER;
            double medianDistance = FindMedianDistance(diameter);
            _MeanElevation = _Delaunay.WorldPoints().Average(x => x.Z);

            _Boundary = GetBoundary(medianDistance);

            // The minimum extent comes from the first point's payload only: a diameter of 150
            // gives 150 × 30 / 1000 = 4.5. Without an IVoronoiHole payload, DEF_MIN_EXTENT is
            // used.
            _ElevationDelaunay = ExpandDelaunay(_Delaunay, 
                2 * medianDistance, 
                (points.FirstOrDefault()?._Payload as IVoronoiHole)?.Diameter * 30 / 1000 ?? DEF_MIN_EXTENT);

            int start = EVDelaunay.UNSETINDEX;
            foreach (var boundary in _Boundary)
            {
                foreach (var coord in boundary.CoordsList)
                {
                    // Boundary vertices are updated in place; a failed lookup sets them to the
                    // mean elevation.
                    if (!_ElevationDelaunay.CalcElevationNearest(coord, ref start, null))
                    {
                        coord.Z = _MeanElevation;
                    }
                }
            }

            _TriWithCircumCentreOutsideBoundary.Clear();
            for (int i = 0; i < _Delaunay.NumTri; i++)
            {
                // Each triangle is read as a DelTriangle to get its circumcentre.
                T3DVector circumCentre = (_Delaunay.GetTri(i) as DelTriangle).CircumCentre;
                if (IsPointOutsideAnyBoundary(circumCentre))
                {
                    _TriWithCircumCentreOutsideBoundary.Add(i);
                }
            }
        }

        private bool IsPointOutsideAnyBoundary(T3DVector p)
        {
            foreach (var boundary in _Boundary)
            {
                // A point counts as outside only if it lies outside every boundary polygon, so
                // several disjoint boundaries are treated as one combined area.
                if (EVGeometricAlgor.Is2DPtInside(boundary.CoordsList, p, EVDelStruct.ISPOINTINSIDE_TOLERANCE)) return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a larger triangulation from points grown outwards from the original by the given
        /// distance, with the original world points added back, using the given minimum extent.
        /// </summary>
        private static EVDelaunay ExpandDelaunay(EVDelaunay delaunay, double distance, double minExtent)
        {
            var outer = delaunay.GrowOutwards(distance, 3 * distance, 1, false, true, true);

            foreach (Tagged3DVector worldPt in delaunay.WorldPoints())
            {
                outer.Add((T3DVector)worldPt);
            }
            return EVDelaunay.MakeDelaunayMinExtents(outer, minExtent);
        }

        /// <summary>
        /// Lazy iterator, so no lookup happens until the sequence is enumerated. A successful
        /// lookup yields the input vector itself; a failure yields a new vector at the mean
        /// elevation.
        /// </summary>
        private IEnumerable<T3DVector> DrapeElevation(IEnumerable<T3DVector> clip, T3DVector target)
        {
            int starttri = EVDelaunay.UNSETINDEX;
            foreach (T3DVector coord in clip)
            {
                if (_ElevationDelaunay.CalcElevationNearest(coord, ref starttri, target))
                {
                    yield return coord;
                }
                else
                {
                    yield return new T3DVector(coord.X, coord.Y, _MeanElevation);
                }
            }
        }

        private void SetElevation(List<List<T3DVector>> points, double meanElevation)
        {
            int start = EVDelaunay.UNSETINDEX;
            foreach (var point in points)
            {
                foreach (var coord in point)
                {
                    if (!_Delaunay.CalcElevationNearest(coord, ref start, null))
                    {
                        coord.Z = meanElevation;
                    }
                }
            }
        }

        private double FindMedianDistance(double diameter)
        {
            return FindMedianDistance(_Delaunay, diameter);
        }

        /// <summary>
        /// minExtent is 20 × diameter / 1000 for one point, otherwise 0.54 × the median
        /// nearest-neighbour distance. The median distance from each point to its own Voronoi
        /// vertices is then used, unless it is above 3 × or below 0.33 × minExtent. Example: a
        /// neighbour median of 10 gives minExtent 5.4, so a Voronoi median of 8 is kept, while one
        /// of 20 falls back to 5.4.
        /// </summary>
        private static double FindMedianDistance(EVDelaunay delaunay, double diameter)
        {
            double minExtent;
            if (delaunay.NumPoints == 1)
            {
                minExtent = 20 * diameter / 1000;
            }
            else
            {
                var distances = new List<double>();
                for (int i = 0; i < delaunay.NumPoints; i++)
                {
                    distances.Add(delaunay.FindDistanceToNearestNeighbour(i));
                }
                distances.Sort();
                // Index Count / 2 takes the upper middle for an even count; of four sorted
                // distances the third is used.
                minExtent = distances[distances.Count / 2] * 0.54;
            }

            var voronoiDistances = new List<double>();
            for (int i = 0; i < delaunay.NumPoints; i++)
            {
                var poly = delaunay.GetVoronoiPolygon(i);

                var p = delaunay.GetPt(i);
                foreach (var point in poly)
                {
                    voronoiDistances.Add(T3DVector.Distance2D(p, point));
                }
            }
            voronoiDistances.Sort();
            // One hole or holes on a line give no Voronoi vertices: the extent from the neighbours stands.
            double median = voronoiDistances.Count > 0 ? voronoiDistances[voronoiDistances.Count / 2] : minExtent;

            double meddist = median > minExtent * 3 || median < 0.33 * minExtent ? minExtent : median;

            return meddist;
        }

        /// <summary>
        /// Each point becomes a diamond with corners 0.1 from it, which gives
        /// ClipperInterface.Offset a polygon to grow.
        /// </summary>
        protected static List<List<T3DVector>> Dilate(IEnumerable<T3DVector> points, double offset)
        {
            var square = new List<List<T3DVector>>(
                points.Select(x => new List<T3DVector>(
                    new[]
                    {
                        x.Add(0.1, 0, 0),
                        x.Add(0, 0.1, 0),
                        x.Add(-0.1, 0, 0),
                        x.Add(0, -0.1, 0)
                    }
                )));
            var dilate = ClipperInterface.Offset(square, true, offset, true);

            return dilate;
        }

        /// <summary>
        /// A negative offset shrinks the polygons, so parts narrower than twice the offset vanish.
        /// </summary>
        protected static List<List<T3DVector>> Erode(List<List<T3DVector>> poly, double offset)
        {
            var erode = ClipperInterface.Offset(poly, true, -offset, true);

            return erode;
        }
    }

    /// <summary>
    /// 2D vertex for MIConvexHull. Position holds only X and Y, so ToT3DVector returns Z 0.
    /// </summary>
    public class VoronoiVertex : IVertex
    {
        public double[] Position { get; set; }
        public double X => Position[0];
        public double Y => Position[1];

        public VoronoiVertex(double x, double y)
        {
            Position = new double[2] { x, y };
        }

        public VoronoiVertex(T3DVector p) : this(p.X, p.Y)
        {
        }

        public static VoronoiVertex FromT3DVector(T3DVector p)
        {
            return new VoronoiVertex(p.X, p.Y);
        }

        public T3DVector ToT3DVector()
        {
            return new T3DVector(Position[0], Position[1], 0);
        }

        /// <summary>
        /// The operators act component-wise and return new vertices.
        /// </summary>
        public static VoronoiVertex operator +(VoronoiVertex a, VoronoiVertex b)
        {
            return new VoronoiVertex(a.Position[0] + b.Position[0], a.Position[1] + b.Position[1]);
        }

        public static VoronoiVertex operator -(VoronoiVertex a, VoronoiVertex b)
        {
            return new VoronoiVertex(a.Position[0] - b.Position[0], a.Position[1] - b.Position[1]);
        }

        public static VoronoiVertex operator *(double a, VoronoiVertex b)
        {
            return new VoronoiVertex(a * b.Position[0], a * b.Position[1]);
        }

        public static VoronoiVertex operator /(VoronoiVertex b, double a)
        {
            return new VoronoiVertex(b.Position[0] / a, b.Position[1] / a);
        }

        public override string ToString()
        {
            return string.Format("{0:f1}, {1:f1}", Position[0], Position[1]);
        }
    }

    /// <summary>
    /// Triangulation cell whose circumcentre and centroid are computed on first use and then
    /// cached.
    /// </summary>
    public class VoronoiCell : TriangulationCell<VoronoiVertex, VoronoiCell>
    {
        VoronoiVertex circumCenter;
        VoronoiVertex centroid;

        /// <summary>
        /// Builds the triangle of the cell passed in, not of this one, at Z 0.
        /// </summary>
        protected List<T3DVector> GetPolygon(VoronoiCell f)
        {
            var triPolygon = new List<T3DVector>();
            for (int i = 0; i < 3; ++i)
            {
                triPolygon.Add(new T3DVector(f.Vertices[i].X, f.Vertices[i].Y, 0));
            }
            return triPolygon;
        }

        /// <summary>
        /// 3 × 3 determinant by cofactor expansion along the first row.
        /// </summary>
        double Det(double[,] m)
        {
            return m[0, 0] * (m[1, 1] * m[2, 2] - m[2, 1] * m[1, 2]) -
                m[0, 1] * (m[1, 0] * m[2, 2] - m[2, 0] * m[1, 2]) +
                m[0, 2] * (m[1, 0] * m[2, 1] - m[2, 0] * m[1, 1]);
        }

        double LengthSquared(double[] v)
        {
            double result = 0;
            for (int i = 0; i < v.Length; ++i)
            {
                var component = v[i];
                result += component * component;
            }
            return result;
        }

        /// <summary>
        /// Circumcentre from determinants of rows (x, y, 1), with columns replaced in turn by |v|²,
        /// x and y. For (0,0), (2,0), (0,2): sa = 4, sdx = −8, sdy = −8 and a = −1/8, which gives
        /// (1, 1). Collinear vertices make sa 0, so the result is infinite or NaN rather than an
        /// exception.
        /// </summary>
        VoronoiVertex GetCircumcenter()
        {
            var vertices = Vertices;

            // calculate the matrix components.
            var M = new double[3, 3];

            for (int i = 0; i < 3; ++i)
            {
                M[i, 0] = vertices[i].Position[0];
                M[i, 1] = vertices[i].Position[1];
                M[i, 2] = 1;
            }

            var sa = Det(M);

            for (int i = 0; i < 3; ++i)
                M[i, 0] = LengthSquared(vertices[i].Position);
            var sdx = -Det(M);

            for (int i = 0; i < 3; ++i)
                M[i, 1] = vertices[i].Position[0];
            var sdy = Det(M);

            for (int i = 0; i < 3; ++i)
                M[i, 2] = vertices[i].Position[1];
            var sc = -Det(M);

            var a = -1 / (2 * sa);
            return new VoronoiVertex(a * sdx, a * sdy);
        }

        /// <summary>
        /// Centroid as the mean of the vertex positions.
        /// </summary>
        VoronoiVertex GetCentroid()
        {
            var vertices = Vertices;
            var x = vertices.Select(v => v.Position[0]).Average();
            var y = vertices.Select(v => v.Position[1]).Average();
            return new VoronoiVertex(x, y);
        }

        public VoronoiVertex Circumcenter => circumCenter ?? (circumCenter = GetCircumcenter());

        public VoronoiVertex Centroid => centroid ?? (centroid = GetCentroid());

    }

    public class VoronoiEdge : VoronoiEdge<VoronoiVertex, VoronoiCell>
    {
    }
}
