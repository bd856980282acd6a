/*
 * Builds Voronoi partitions of a blast's active holes at the collar, at the toe and at one chosen
 * down-hole level, and answers per-hole region and area queries against them. DoCalculation
 * rebuilds the collar area and, for full volumes, the toe area, after clearing the level and area
 * caches, so queries should follow it. In Design mode it also decides which holes are stab holes;
 * these are left out of the toe partition and report their collar area as their toe area. Setting
 * CalculateAtDepth or DownHoleValue rebuilds the down-hole area, either at a depth along each hole
 * or at a fixed elevation cached under a rounded key. SPVoronoiArea extends EVVoronoiArea with an
 * optional fixed boundary and a hole-to-index lookup filled while the triangulation is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon.Classes
{
    public class SPVolumeAreaInstance
    {
        /// <summary>
        /// Design uses each hole's design collar and toe where present, falling back to the actual
        /// ones; BestAvailable uses the actual coordinates only.
        /// </summary>
        public enum VolumeAreaMode
        {
            Design,
            BestAvailable,
        }

        #region Member Fields

        private readonly SPBlast _Blast;

        private readonly VolumeAreaMode _VolumeAreaMode;

        /// <summary>
        /// Down-hole partitions keyed by GetElevationKey, filled by GetPolygonAtElevation and by
        /// the elevation branch of CalculateDownHoleArea, and emptied by DoCalculation.
        /// </summary>
        private readonly Dictionary<int, SPVoronoiArea> _AllLevels = new Dictionary<int, SPVoronoiArea>();

        /// <summary>
        /// Per-hole collar and toe areas memoised by GetMeanArea; emptied by each DoCalculation so
        /// areas from earlier hole positions are not reused.
        /// </summary>
        private readonly Dictionary<Guid, CacheRecord> _AreaCache = new Dictionary<Guid, CacheRecord>();

        private SPVoronoiArea _CollarArea;

        private SPVoronoiArea _ToeArea;

        private SPVoronoiArea _DownHoleArea;

        /// <summary>
        /// The caller's own dictionary, cleared and refilled in place, so the caller's reference
        /// sees the stab holes found here.
        /// </summary>
        private readonly Dictionary<Guid, SPHole> _StabHoles;

        /// <summary>
        /// When set, its slice at the points' average Z becomes the fixed Voronoi boundary instead
        /// of the default one.
        /// </summary>
        private PolygonSliceInterpolate _SliceInterpolate;

        private bool _CalculateAtDepth = true;

        private double _DownHoleValue;

        #endregion

        #region Properties

        public SPVoronoiArea CollarArea { get { return _CollarArea; } }

        public SPVoronoiArea ToeArea { get { return _ToeArea; } }

        public SPVoronoiArea DownHoleArea { get { return _DownHoleArea; } }

        public Dictionary<Guid, SPHole> StabHoles { get { return _StabHoles; } }

        /// <summary>
        /// Assigning a different value rebuilds DownHoleArea at once; assigning the current value
        /// does nothing.
        /// </summary>
        public bool CalculateAtDepth { get { return _CalculateAtDepth; } set { SetCalculateAtDepth(value); } }

        /// <summary>
        /// Read as a depth or as an elevation according to CalculateAtDepth; a changed value
        /// rebuilds DownHoleArea.
        /// </summary>
        public double DownHoleValue { get { return _DownHoleValue; } set { SetDownHoleValue(value); } }

        #endregion

        #region Constructors

        public SPVolumeAreaInstance(SPBlast blast, VolumeAreaMode designMode, Dictionary<Guid, SPHole> stabHoles)
        {
            _Blast = blast;
            _VolumeAreaMode = designMode;
            _StabHoles = stabHoles;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only areas built after this call use the new slicer, so set it before DoCalculation or
        /// before changing the down-hole settings.
        /// </summary>
        public void SetSliceInterpolate(PolygonSliceInterpolate sliceInterpolate)
        {
            _SliceInterpolate = sliceInterpolate;
        }

        public void DoCalculation(SPVolumeInstance.VolumeCalculationDepthType calcDepth)
        {
            // Both caches are cleared first so no partition or area from the previous hole layout
            // survives the recalculation.
            _AllLevels.Clear();
            _AreaCache.Clear();

            var holes = _Blast.GetActiveHoleList();

            // With no active holes every area becomes null and the stab set is emptied; area
            // queries then return 0 and GetQuickPolygonAtElevation returns null.
            if (holes.Any() == false)
            {
                _CollarArea = null;
                _StabHoles.Clear();
                _ToeArea = null;
                _DownHoleArea = null;
                return;
            }

            // pts is a deferred query, enumerated once by Average and again when the area is
            // built.
            var pts = GetCollarPoints(holes);
            if (_SliceInterpolate != null)
            {
                var polyline = _SliceInterpolate.GetInterpolatedSlice(pts.Average(x => x.Z));
                _CollarArea = new SPVoronoiArea(pts, new List<EVPolyline> { polyline });
            }
            else
            {
                _CollarArea = new SPVoronoiArea(pts);
            }

            // In BestAvailable mode the stab dictionary is left untouched, so any holes it already
            // holds are still excluded from the toe partition below.
            if (_VolumeAreaMode == VolumeAreaMode.Design)
            {
                if (calcDepth == SPVolumeInstance.VolumeCalculationDepthType.FullVolumes)
                {
                    // FindStabHoles walks _CollarArea's triangulation, so it must run after the
                    // collar area above has been built.
                    FindStabHoles();
                }
                else
                {
                    _StabHoles.Clear();
                }
            }

            if (calcDepth == SPVolumeInstance.VolumeCalculationDepthType.FullVolumes)
            {
                // Stab holes are left out of the toe partition; GetToeArea gives them their collar
                // cell instead.
                pts = GetToePoints(holes.Where(x => _StabHoles.ContainsKey(x.Guid) == false));
                if (_SliceInterpolate != null)
                {
                    var polyline = _SliceInterpolate.GetInterpolatedSlice(pts.Average(x => x.Z));
                    _ToeArea = new SPVoronoiArea(pts, new List<EVPolyline> { polyline });
                    return;
                }

                _ToeArea = new SPVoronoiArea(pts);
            }
            else
            {
                // Collar-only calculation: toe queries return 0 for every hole except stab holes,
                // which still read the collar area.
                _ToeArea = null;
            }
        }

        /// <summary>
        /// Does not recompute the partition: the hole's collar cell is translated so its collar
        /// lands on the hole's point at that elevation. Example: collar (10,20,100) and point
        /// (11,20,90) shift every vertex by (1,0,-10). Returns null when there is no collar area or
        /// the hole is not in it.
        /// </summary>
        public IEnumerable<T3DVector> GetQuickPolygonAtElevation(SPHole hole, double elevation)
        {
            var downHole = hole.CalculatePointAtElevation(elevation, true);

            var region = _CollarArea?.GetRegion(hole);
            if (region == null)
            {
                return null;
            }

            return region.Select(x => x - hole.Coords + downHole);
        }

        // method is not thread-safe, but it isn't needed right now
        public IEnumerable<T3DVector> GetPolygonAtElevation(SPHole hole, double elevation)
        {
            // Nearby elevations share one key and so one cached partition; see GetElevationKey.
            var key = GetElevationKey(elevation);
            if (_AllLevels.ContainsKey(key))
            {
                return _AllLevels[key].GetRegion(hole);
            }

            // Built from the current active hole list, which may differ from the list used by the
            // last DoCalculation.
            var pts = GetElevationPoints(_Blast.GetActiveHoleList(), elevation);

            // No slice boundary is applied here, but a level already cached by
            // CalculateDownHoleArea may carry one, and that cached area is what later calls
            // return.
            var downhole = new SPVoronoiArea(pts); // downhole don't get slices
            if (downhole != null)
            {
                _AllLevels.Add(key, downhole);
            }

            return downhole?.GetRegion(hole);
        }

        /// <summary>
        /// Computed once per hole Guid between calls to DoCalculation; later changes to the areas
        /// are not seen until DoCalculation clears the cache.
        /// </summary>
        public double GetMeanArea(SPHole hole)
        {
            if (_AreaCache.ContainsKey(hole.Guid))
            {
                return _AreaCache[hole.Guid].MeanArea;
            }

            var records = new CacheRecord
            {
                CollarArea = GetCollarArea(hole),
                ToeArea = GetToeArea(hole)
            };

            _AreaCache.Add(hole.Guid, records);

            return records.MeanArea;
        }

        /// <summary>
        /// Returns 0 when no collar area exists or the hole has no cell in it.
        /// </summary>
        public double GetCollarArea(SPHole hole)
        {
            return _CollarArea?.GetArea(hole) ?? 0;
        }

        public double GetToeArea(SPHole hole)
        {
            // Stab holes were excluded from the toe partition, so their collar cell stands in for
            // the toe.
            if (_StabHoles.ContainsKey(hole.Guid))
            {
                return _CollarArea?.GetArea(hole) ?? 0;
            }

            return _ToeArea?.GetArea(hole) ?? 0;
        }

        private void SetCalculateAtDepth(bool value)
        {
            if (_CalculateAtDepth == value)
                return;

            _CalculateAtDepth = value;
            CalculateDownHoleArea();
        }

        private void SetDownHoleValue(double value)
        {
            if (_DownHoleValue == value)
                return;

            _DownHoleValue = value;
            CalculateDownHoleArea();
        }

        private void CalculateDownHoleArea()
        {
            var holes = _Blast.GetActiveHoleList();

            // Depth mode builds a fresh area each time; elevation mode reuses or fills the shared
            // level cache.
            if (_CalculateAtDepth)
            {
                var pts = GetDepthPoints(holes, _DownHoleValue);

                // The Any check keeps Average from throwing on an empty sequence when no hole
                // reaches the requested depth.
                if (_SliceInterpolate != null && pts.Any())
                {
                    var polyline = _SliceInterpolate.GetInterpolatedSlice(pts.Average(x => x.Z));
                    _DownHoleArea = new SPVoronoiArea(pts, new List<EVPolyline> { polyline });
                }
                else
                {
                    _DownHoleArea = new SPVoronoiArea(pts);
                }
            }
            else
            {
                var key = GetElevationKey(_DownHoleValue);
                if (_AllLevels.ContainsKey(key))
                {
                    _DownHoleArea = _AllLevels[key];
                }
                else
                {
                    var pts = GetElevationPoints(holes, _DownHoleValue);

                    // The slice is taken at the requested elevation itself rather than an average,
                    // so an empty point set needs no guard here.
                    if (_SliceInterpolate != null)
                    {
                        var polyline = _SliceInterpolate.GetInterpolatedSlice(_DownHoleValue);
                        _DownHoleArea = new SPVoronoiArea(pts, new List<EVPolyline> { polyline });
                    }
                    else
                    {
                        _DownHoleArea = new SPVoronoiArea(pts);
                    }

                    if (_DownHoleArea != null)
                    {
                        _AllLevels.Add(key, _DownHoleArea);
                    }
                }
            }
        }

        /// <summary>
        /// Halving then rounding (to even on ties) makes buckets two units wide: 99 gives 49.5 and
        /// 101 gives 50.5, both rounding to 50, while 102 gives 51.
        /// </summary>
        private int GetElevationKey(double elevation)
        {
            return (int)Math.Round(elevation * 0.5);
        }

        /// <summary>
        /// Always clears first, so a stab mode other than the two handled leaves no stab holes.
        /// </summary>
        private void FindStabHoles()
        {
            _StabHoles.Clear();

            if (_Blast.UserSettings.VolumesStabHolesMode == SPVolumeCalcTypes.StabType.AverageLength)
            {
                FindStabHolesByAverageLength();
            }
            else if (_Blast.UserSettings.VolumesStabHolesMode == SPVolumeCalcTypes.StabType.LocalSlope)
            {
                FindStabHolesByLocalSlope();
            }
        }

        /// <summary>
        /// A hole is marked when its length, design length preferred, is under 60% of the mean
        /// length of its Delaunay neighbours. Example: neighbours of 10, 12 and 14 average 12,
        /// giving a limit of 7.2, so a 7-long hole is marked.
        /// </summary>
        private void FindStabHolesByAverageLength()
        {
            for (var i = 0; i < _CollarArea.Delaunay.NumPoints; i++)
            {
                var collar = _CollarArea.Delaunay.GetPt(i) as Tagged3DVectorPayload;
                var hole = collar?._Payload as SPHole;
                if (hole == null)
                {
                    continue;
                }

                var depth = hole.DesignLength ?? hole.Length;
                var avgHoleLength = 0.0;
                var count = 0;

                // Negative indices are skipped, as are points whose payload is not a hole.
                foreach (var j in _CollarArea.Delaunay.GetTriangleListExtd(i).Where(x => x >= 0))
                {
                    var idx = _CollarArea.Delaunay.GetPt(j) as Tagged3DVectorPayload;
                    var h = idx?._Payload as SPHole;
                    if (h == null)
                    {
                        continue;
                    }

                    avgHoleLength += h.DesignLength ?? h.Length;
                    count++;
                }

                // A hole with no usable neighbours is never marked.
                if (count == 0)
                {
                    continue;
                }

                avgHoleLength /= count;

                if (depth < 0.6 * avgHoleLength)
                {
                    _StabHoles.Add(hole.Guid, hole);
                }
            }
        }

        /// <summary>
        /// For each hole, the toe offsets of its Delaunay neighbours from its collar are fitted
        /// with a least-squares plane; the hole's own toe offset gives p = z1 − b·x1 − d·y1, and
        /// the hole is marked when a / p exceeds 1.66. Example: a = −10, b = d = 0 and a toe 5
        /// below the collar give p = −5 and m = 2, so it is marked.
        /// </summary>
        private void FindStabHolesByLocalSlope()
        {
            var pts = new List<T3DVector>();
            for (var i = 0; i < _CollarArea.Delaunay.NumPoints; i++)
            {
                var collar = _CollarArea.Delaunay.GetPt(i) as Tagged3DVectorPayload;
                var hole = collar?._Payload as SPHole;

                if (hole == null)
                {
                    continue;
                }

                pts.Clear();
                foreach (var j in _CollarArea.Delaunay.GetTriangleListExtd(i).Where(x => x >= 0))
                {
                    var idx = _CollarArea.Delaunay.GetPt(j) as Tagged3DVectorPayload;
                    var h = idx?._Payload as SPHole;
                    if (h == null)
                    {
                        continue;
                    }

                    pts.Add(h.ToePt - hole.Coords);
                }

                double a, b, d;
                // Fewer than three neighbour offsets, or a failed fit, skips the hole, leaving it
                // unmarked.
                if (pts.Count <= 2 || EVGeometricAlgor.CalcLeastSquaresPlane(pts, out a, out b, out d) == false)
                {
                    continue;
                }

                var x1 = hole.ToePt.X - hole.Coords.X;
                var y1 = hole.ToePt.Y - hole.Coords.Y;
                var z1 = hole.ToePt.Z - hole.Coords.Z;
                var p = z1 - b * x1 - d * y1;
                if (Math.Abs(p) <= 0.001)
                {
                    continue; // avoid divide by zero
                }

                var m = a / p;
                if (m > 1.66)
                {
                    _StabHoles.Add(hole.Guid, hole);
                }
            }
        }

        /// <summary>
        /// Design also serves as the fallback for any mode value not listed.
        /// </summary>
        private IEnumerable<Tagged3DVectorPayload> GetCollarPoints(IEnumerable<ICoordinate> points)
        {
            switch (_VolumeAreaMode)
            {
                case VolumeAreaMode.Design:
                default:
                    return GetDesignCollarPoints(points);
                case VolumeAreaMode.BestAvailable:
                    return GetActualCollarPoints(points);
            }
        }

        private IEnumerable<Tagged3DVectorPayload> GetDepthPoints(IEnumerable<ICoordinate> points, double depth)
        {
            switch (_VolumeAreaMode)
            {
                case VolumeAreaMode.Design:
                default:
                    return GetDesignDepthPoints(points, depth);
                case VolumeAreaMode.BestAvailable:
                    return GetActualDepthPoints(points, depth);
            }
        }

        private IEnumerable<Tagged3DVectorPayload> GetElevationPoints(IEnumerable<ICoordinate> points, double elevation)
        {
            switch (_VolumeAreaMode)
            {
                case VolumeAreaMode.Design:
                default:
                    return GetDesignElevationPoints(points, elevation);
                case VolumeAreaMode.BestAvailable:
                    return GetActualElevationPoints(points, elevation);
            }
        }

        private IEnumerable<Tagged3DVectorPayload> GetToePoints(IEnumerable<ICoordinate> points)
        {
            switch (_VolumeAreaMode)
            {
                case VolumeAreaMode.Design:
                default:
                    return GetDesignToePoints(points);
                case VolumeAreaMode.BestAvailable:
                    return GetActualToePoints(points);
            }
        }

        /// <summary>
        /// Each point carries its hole as payload so cells can be mapped back to holes through
        /// SetLookup and GetNearestHole.
        /// </summary>
        private IEnumerable<Tagged3DVectorPayload> GetDesignCollarPoints(IEnumerable<ICoordinate> points)
        {
            return points.OfType<SPHole>()
                .Select(x => new Tagged3DVectorPayload(new T3DVector(x.DesignCoords ?? x.Coords), x));
        }

        private IEnumerable<Tagged3DVectorPayload> GetDesignToePoints(IEnumerable<ICoordinate> points)
        {
            return points.OfType<SPHole>().Select(x => new Tagged3DVectorPayload(new T3DVector(x.DesignToe ?? x.ToePt), x));
        }

        private IEnumerable<Tagged3DVectorPayload> GetActualCollarPoints(IEnumerable<ICoordinate> points)
        {
            return points.OfType<SPHole>().Select(x => new Tagged3DVectorPayload(new T3DVector(x.Coords), x));
        }

        private IEnumerable<Tagged3DVectorPayload> GetActualToePoints(IEnumerable<ICoordinate> points)
        {
            return points.OfType<SPHole>().Select(x => new Tagged3DVectorPayload(new T3DVector(x.ToePt), x));
        }

        /// <summary>
        /// Holes that yield no point at the given depth are dropped, so a down-hole partition can
        /// hold fewer holes than the collar one.
        /// </summary>
        private IEnumerable<Tagged3DVectorPayload> GetDesignDepthPoints(IEnumerable<ICoordinate> points, double depth)
        {
            return points.OfType<SPHole>().Select(x => x.Tagged3DVectorAtDepth(depth, false)).Where(x => x != null);
        }

        private IEnumerable<Tagged3DVectorPayload> GetActualDepthPoints(IEnumerable<ICoordinate> points, double depth)
        {
            return points.OfType<SPHole>().Select(x => x.Tagged3DVectorAtDepth(depth, true)).Where(x => x != null);
        }

        private IEnumerable<Tagged3DVectorPayload> GetDesignElevationPoints(IEnumerable<ICoordinate> points, double elevation)
        {
            return points.OfType<SPHole>().Select(x => x.Tagged3DVectorAtElevation(elevation, false)).Where(x => x != null);
        }

        private IEnumerable<Tagged3DVectorPayload> GetActualElevationPoints(IEnumerable<ICoordinate> points, double elevation)
        {
            return points.OfType<SPHole>().Select(x => x.Tagged3DVectorAtElevation(elevation, true)).Where(x => x != null);
        }

        #endregion
    }

    /// <summary>
    /// Voronoi area over hole points that can answer by hole rather than by point index, with an
    /// optional caller-supplied boundary.
    /// </summary>
    public class SPVoronoiArea : EVVoronoiArea
    {
        private readonly List<EVPolyline> _DefinedBoundary;
        /// <summary>
        /// Hole Guid to Delaunay point index, filled by the SetLookup callback as the triangulation
        /// is built.
        /// </summary>
        private readonly Dictionary<Guid, int> _DelaunayLookup = new Dictionary<Guid, int>();

        public SPVoronoiArea()
        {
        }

        /// <summary>
        /// The boundary is stored before Build runs, so the GetBoundary override already sees it
        /// during the build.
        /// </summary>
        public SPVoronoiArea(IEnumerable<Tagged3DVectorPayload> pts, List<EVPolyline> definedBoundary = null)
        {
            _DefinedBoundary = definedBoundary;
            Build(pts);
        }

        public EVDelaunay Delaunay => _Delaunay;

        public IEnumerable<T3DVector> GetRegion(SPHole hole)
        {
            // Holes absent from the lookup give a null region here and an area of 0 in GetArea.
            return _DelaunayLookup.ContainsKey(hole.Guid) == false ? null : GetRegion(_DelaunayLookup[hole.Guid]);
        }

        public double GetArea(SPHole hole)
        {
            return _DelaunayLookup.ContainsKey(hole.Guid) == false ? 0 : GetArea(_DelaunayLookup[hole.Guid]);
        }

        public SPHole GetNearestHole(T3DVector p)
        {
            var idx = _Delaunay.FindNearest(p) as Tagged3DVectorPayload;

            return idx?._Payload as SPHole;
        }

        protected override EVDelaunay GetDelaunay(IEnumerable<Tagged3DVectorPayload> points)
        {
            // Only the first point's payload sets the minimum extent: an IVoronoiHole of diameter
            // 115 gives 115 × 30 / 1000 = 3.45; any other payload, or no points, gives
            // DEF_MIN_EXTENT.
            return new EVDelaunay(points, SetLookup, points.FirstOrDefault()?._Payload is IVoronoiHole holeAdapter ? (holeAdapter.Diameter * 30 / 1000) : DEF_MIN_EXTENT);
        }

        protected override List<EVPolyline> GetBoundary(double medianDistance)
        {
            // A supplied boundary replaces the default one, and the median distance is then
            // unused.
            return _DefinedBoundary ?? base.GetBoundary(medianDistance);
        }

        private void SetLookup(object data, int index)
        {
            // The first index recorded for a Guid is kept; repeats are ignored rather than
            // throwing.
            if (data is SPHole hole && _DelaunayLookup.ContainsKey(hole.Guid) == false)
            {
                _DelaunayLookup.Add(hole.Guid, index);
            }
        }
    }
}
