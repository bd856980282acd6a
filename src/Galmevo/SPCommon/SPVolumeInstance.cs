/*
 * Computes blast and per-hole volumes in three modes (design, adjusted, actual) and builds the 3D
 * faces that show each hole's share of rock. Hole polygons come from a shared
 * SPVolumeAreaInstance, which supplies collar, toe and down-hole regions and the area values. A
 * hole volume is a plan area (burden times spacing, collar area or mean area) multiplied by a
 * height that depends on the mode and on whether sub-drill counts. DoCalculation must run before
 * BlastVolume or HorizonVolumes are read. It stores both sub-drill totals and splits the active
 * holes into layers between successive intercepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon
{
    public class SPVolumeInstance
    {
        public enum VolumeMode { Design, Adjusted, Actual };
        public enum VolumeCalculationDepthType { DesignBurdenAndSpacing, SimpleVolumes, FullVolumes }
        private readonly VolumeMode _DesignMode;
        private readonly SPBlast _Blast;
        private readonly SPVolumeAreaInstance _AreaInstance;
        private double _BlastVolumeInclSubdrill;
        /// <summary>
        /// Both totals are kept so that BlastVolume can follow the sub-drill setting without a
        /// fresh calculation. Both stay 0 until DoCalculation runs.
        /// </summary>
        private double _BlastVolumeExclSubdrill;
        private readonly List<HorizonVolume> _HorizonVolumes = new List<HorizonVolume>();

        public SPVolumeInstance(SPBlast blast, VolumeMode designMode, SPVolumeAreaInstance areaInstance)
        {
            _Blast = blast;
            _DesignMode = designMode;
            _AreaInstance = areaInstance;
        }

        public SPVolumeAreaInstance AreaInstance { get { return _AreaInstance; } }

        public IEnumerable<EVPolyline> CollarBoundary
        {
            get { return _AreaInstance.CollarArea != null ? _AreaInstance.CollarArea.Boundary : null; }
        }

        public IEnumerable<EVPolyline> ToeBoundary
        {
            get { return _AreaInstance.ToeArea != null ? _AreaInstance.ToeArea.Boundary : null; }
        }

        public IEnumerable<EVPolyline> DownHoleBoundary
        {
            get { return _AreaInstance.DownHoleArea != null ? _AreaInstance.DownHoleArea.Boundary : null; }
        }

        public EVDelaunay CollarDelaunay
        {
            get { return _AreaInstance.CollarArea != null ? _AreaInstance.CollarArea.Delaunay : null; }
        }

        public double BlastVolume
        {
            get
            {
                if (_Blast != null)
                {
                    if (!_Blast.UserSettings.UseSubDrillInVolumes)
                    {
                        return _BlastVolumeExclSubdrill;
                    }
                    return _BlastVolumeInclSubdrill;
                }
                return 0;
            }
        }

        public List<HorizonVolume> HorizonVolumes { get { return _HorizonVolumes; } }

        public IEnumerable<T3DVector> GetCollarPolygon(SPHole hole)
        {
            return _AreaInstance.CollarArea != null ? (_AreaInstance.CollarArea.GetRegion(hole)) : null;
        }

        /// <summary>
        /// Stab holes, keyed by Guid in the area instance, skip the toe region and use the collar
        /// polygon moved down to the toe.
        /// </summary>
        public IEnumerable<T3DVector> GetToePolygon(SPHole hole)
        {
            if (!_AreaInstance.StabHoles.ContainsKey(hole.Guid))
            {
                return _AreaInstance.ToeArea != null ? (_AreaInstance.ToeArea.GetRegion(hole)) : null;
            }

            return GetQuickPolygonAtToe(hole);
        }

        public IEnumerable<T3DVector> GetDownHolePolygon(SPHole hole)
        {
            return _AreaInstance.DownHoleArea != null ? (_AreaInstance.DownHoleArea.GetRegion(hole)) : null;
        }

        public IEnumerable<T3DVector> GetQuickPolygonAtGrade(SPHole hole)
        {
            var area = _AreaInstance.CollarArea;
            if (area == null)
            {
                return null;
            }

            var collar = area.GetRegion(hole);
            if (collar == null)
            {
                return null;
            }

            // Moves the collar polygon by the vector from the collar to the grade point, so the
            // shape is kept and only its position changes. With collar (0,0,100) and grade
            // (1,0,90), each vertex moves by (1,0,-10).
            return collar.Select(x => x - hole.Coords + hole.GradePt);
        }

        public IEnumerable<T3DVector> GetQuickPolygonAtToe(SPHole hole)
        {
            var area = _AreaInstance.CollarArea;
            if (area == null)
            {
                return null;
            }

            var collar = area.GetRegion(hole);
            if (collar == null)
            {
                return null;
            }

            return collar.Select(x => x - hole.Coords + hole.ToePt);
        }

        /// <summary>
        /// Vertical height used as the volume multiplier. In Design and Actual modes the sub-drill
        /// flag picks toe or grade; Adjusted mode ignores the flag. When there is no grade point,
        /// the height falls back to the design toe.
        /// </summary>
        private double GetHoleHeight(SPHole hole, bool inclSubdrill)
        {
            switch (_DesignMode)
            {
                case VolumeMode.Design:
                    if (inclSubdrill)
                    {
                        return hole.DesignCoords.Z - hole.DesignToe.Z;
                    }

                    return hole.GradePt != null ? (hole.DesignCoords.Z - hole.GradePt.Z) : (hole.Coords.Z - hole.DesignToe.Z);
                case VolumeMode.Adjusted:
                    return hole.GradePt != null ? (hole.Coords.Z - hole.GradePt.Z) : (hole.Coords.Z - hole.DesignToe.Z);
                case VolumeMode.Actual:
                    if (inclSubdrill)
                    {
                        return hole.Coords.Z - hole.ToePt.Z;
                    }

                    if (hole.GradePt != null)
                    {
                        if (hole.DesignSubDrill.HasValue)
                        {
                            // Takes away the vertical part of the design sub-drill using
                            // cos(Angle) in radians. With collar Z 100, toe Z 88, sub-drill 1 and
                            // Angle 0, the height is 100 − 89 = 11.
                            return hole.Coords.Z - (hole.ToePt.Z + hole.DesignSubDrill.Value * Math.Cos(hole.Angle));
                        }
                    }
                    return hole.Coords.Z - hole.ToePt.Z;
            }

            return 0.0;
        }

        public double HoleVolume(SPHole hole, VolumeCalculationDepthType calcDepth)
        {
            return HoleVolume(hole, _Blast.UserSettings.UseSubDrillInVolumes, calcDepth);
        }

        public double HoleVolume(SPHole hole, bool inclSubdrill, VolumeCalculationDepthType calcDepth)
        {
            // Actual volumes need a drilled or measured length, and design volumes need design
            // collar and toe. Without them the hole adds nothing.
            if (_DesignMode == VolumeMode.Actual)
            {
                if (hole.DrilledLength == null && hole.MeasuredLength == null)
                {
                    return 0;
                }
            }
            else if (_DesignMode == VolumeMode.Design)
            {
                if (hole.DesignCoords == null || hole.DesignToe == null)
                {
                    return 0;
                }
            }

            switch (calcDepth)
            {
                case VolumeCalculationDepthType.DesignBurdenAndSpacing:
                // Any unlisted depth type falls through to burden × spacing. For example, burden
                // 3, spacing 4 and height 10 give 120.
                default:
                    hole.GetDesignBurdenAndSpacingForVolumes(out double burden, out double spacing);
                    return burden * spacing * GetHoleHeight(hole, inclSubdrill);
                case VolumeCalculationDepthType.SimpleVolumes:
                    return _AreaInstance.GetCollarArea(hole) * GetHoleHeight(hole, inclSubdrill);
                case VolumeCalculationDepthType.FullVolumes:
                    return _AreaInstance.GetMeanArea(hole) * GetHoleHeight(hole, inclSubdrill);
            }
        }

        public double GetHoleVolumes(IEnumerable<SPHole> holes, VolumeCalculationDepthType calcDepth)
        {
            if (holes == null)
            {
                return 0;
            }

            // A null list gives 0. The sub-drill choice comes from the blast's user settings for
            // each hole.
            return holes.Sum(x => HoleVolume(x, calcDepth));
        }

        public SPHole GetNearestHole(T3DVector p)
        {
            return _AreaInstance.CollarArea?.GetNearestHole(p);
        }

        private IEnumerable<SimpleTriangle> GetVolumeFaces(SPHole hole)
        {
            IEnumerable<T3DVector> sideFace;
            // A null DesignSubDrill makes this comparison false, so such holes go straight to the
            // elevation search. Inside this branch the grade polygon is the one taken.
            if (!_Blast.UserSettings.UseSubDrillInVolumes && hole.DesignSubDrill >= 0.5)
            {
                sideFace = _Blast.UserSettings.UseSubDrillInVolumes
                    ? (GetQuickPolygonAtToe(hole))
                    : (GetQuickPolygonAtGrade(hole));
                if ((sideFace != null)
                    && sideFace.Any()
                    && (EVGeometricAlgor.Get2DArea(sideFace.ToList()) < 1.5 * _AreaInstance.GetCollarArea(hole)))
                {
                    return new EV3DConvexHull(GetCollarPolygon(hole).Concat(sideFace)).GetHullFaces();
                }
            }

            var z = _Blast.UserSettings.UseSubDrillInVolumes ? hole.ToePt.Z : hole.GradePt.Z;

            // Steps upward 0.1 at a time from the toe or grade elevation until a polygon passes
            // the area test or the collar height is reached. For a grade at Z 90 and a collar at Z
            // 100, that is at most about 100 tries. If none passes, the last polygon tried is
            // used.
            do
            {
                sideFace = _AreaInstance.GetQuickPolygonAtElevation(hole, z);
                if ((sideFace != null)
                    && sideFace.Any()
                    && (EVGeometricAlgor.Get2DArea(sideFace.ToList()) < 1.5 * _AreaInstance.GetCollarArea(hole)))
                {
                    break;
                }
                z += 0.1;
            } while (z < hole.Coords.Z);

            return new EV3DConvexHull(GetCollarPolygon(hole).Concat(sideFace)).GetHullFaces();
        }

        public IEnumerable<SimpleTriangle> GetVolumeFaces2Offset(SPHole hole, VolumeCalculationDepthType calcDepth, T3DVector zOffset)
        {
            var collar = GetCollarPolygon(hole);

            if (collar == null || !collar.Any())
            {
                return null;
            }

            // Only the collar is shifted by zOffset; the toe-side polygons built inside are not.
            return GetVolumeFaces2Internal(hole, calcDepth, collar.Select(x => x + zOffset));
        }

        public IEnumerable<SimpleTriangle> GetVolumeFaces2(SPHole hole, VolumeCalculationDepthType calcDepth)
        {
            var collar = GetCollarPolygon(hole);

            if (collar == null || !collar.Any())
            {
                return null;
            }

            return GetVolumeFaces2Internal(hole, calcDepth, collar);
        }

        private IEnumerable<SimpleTriangle> GetVolumeFaces2Internal(SPHole hole, VolumeCalculationDepthType calcDepth, IEnumerable<T3DVector> collar)
        {
            IEnumerable<T3DVector> sideFace;

            switch (calcDepth)
            {
                // No faces are built for the burden-and-spacing type, and the method returns null.
                case VolumeCalculationDepthType.DesignBurdenAndSpacing:
                    break;
                case VolumeCalculationDepthType.SimpleVolumes:
                    {
                        var z = _Blast.UserSettings.UseSubDrillInVolumes ? hole.ToePt : hole.GradePt;
                        // Simple volumes use a prism: the collar polygon copied down to the toe or
                        // grade point.
                        sideFace = collar.Select(x => x - hole.Coords + z);
                        return new EV3DConvexHull(collar.Concat(sideFace)).GetHullFaces();
                    }
                case VolumeCalculationDepthType.FullVolumes:
                    {
                        sideFace = GetToePolygon(hole);
                        if (sideFace != null && sideFace.Any())
                        {
                            if (_DesignMode == VolumeMode.Actual)
                            {
                                if (hole.DrilledLength == null && hole.MeasuredLength == null)
                                {
                                    // An actual hole with no drilled or measured length becomes a
                                    // thin slab, with the toe polygon flattened to 0.1 below the
                                    // collar.
                                    sideFace = sideFace.Select(x => new T3DVector(x.X, x.Y, hole.Coords.Z - 0.1));
                                    return new EV3DConvexHull(collar.Concat(sideFace)).GetHullFaces();
                                }
                            }

                            // A hole drilled short of 90% of its design length has its toe polygon
                            // flattened to the actual toe elevation. For example, a design length
                            // of 20 with a length of 17 is below 18.
                            if (_DesignMode == VolumeMode.Actual && (hole.Length < (hole.DesignLength * 0.9)))
                            {
                                sideFace = sideFace.Select(x => new T3DVector(x.X, x.Y, hole.ToePt.Z));
                            }

                            if (_Blast.UserSettings.UseSubDrillInVolumes && (hole.DesignSubDrill > 0))
                            {
                                return new EV3DConvexHull(collar.Concat(sideFace)).GetHullFaces();
                            }

                            // When sub-drill is left out, the toe polygon is raised by the design
                            // sub-drill, or by 0 if none is set, before the hull is built.
                            return new EV3DConvexHull(collar.Concat(sideFace.Select(x => (x + new T3DVector(0, 0, hole.DesignSubDrill.GetValueOrDefault()))))).GetHullFaces();
                        }

                        // When no toe polygon is found, this falls back to the elevation search in
                        // GetVolumeFaces.
                        return GetVolumeFaces(hole);
                    }
            }

            return null;
        }

        /// <summary>
        /// Gives the share of the hole volume between intercept topIntercept and the next one,
        /// measured as lengths along the hole. An index of -1 means the layer starts at the collar.
        /// Indexes past the last pair give 0, which keeps topIntercept + 1 inside the array.
        /// </summary>
        public double GetHoleVolume(SPHole hole, int topIntercept, VolumeCalculationDepthType calcDepth)
        {
            if (topIntercept > (hole.Intercepts.Length - 2))
            {
                return 0.0;
            }

            var holeLength = _Blast.UserSettings.UseSubDrillInVolumes ? hole.Length : hole.Length - (hole.DesignSubDrill ?? 0);
            var startLength = topIntercept == -1 ? 0 : hole.Intercepts[topIntercept];
            // Negative intercept lengths are clamped to the collar.
            startLength = Math.Max(0, startLength);

            if (startLength > holeLength)
            {
                return 0;
            }

            var endLength = hole.Intercepts[topIntercept + 1];
            if (endLength < 0.0)
            {
                return 0.0;
            }
            // Clamping to holeLength keeps sub-drill out of the layer when it is excluded. The
            // start was checked against holeLength above, so a layer lying wholly in the sub-drill
            // gives no share.
            endLength = Math.Min(endLength, holeLength);

            if (holeLength != 0.0)
            {
                // Volume is split in proportion to length. With length 20, sub-drill 2 left out
                // and intercepts [5, 12], index 0 gets 7/18 of the hole volume.
                return HoleVolume(hole, calcDepth) * (endLength - startLength) / holeLength;
            }

            return 0.0;
        }

        public void DoCalculation(VolumeCalculationDepthType calcDepth)
        {
            var holes = _Blast.GetActiveHoleList(false);

            _BlastVolumeInclSubdrill = holes.Sum(x => HoleVolume(x, true, calcDepth));
            _BlastVolumeExclSubdrill = holes.Sum(x => HoleVolume(x, false, calcDepth));

            // Layer letters follow the intercept index: the layer below intercept k ends at letter
            // 'A'+k+1. Layers with zero volume are skipped without moving currentTitle, so a
            // skipped layer merges its letters. For example, Top - A followed by A - C.
            _HorizonVolumes.Clear();
            var currentTitle = "Top";
            var lastH = default(string);

            for (var topIntercept = -1; topIntercept < CDDefinitions.MAX_STRATA; topIntercept++)
            {
                var vol = GetBlastVolume(topIntercept, calcDepth);
                if (vol != 0)
                {
                    lastH = currentTitle;
                    var nextH = ((char)('A' + topIntercept + 1)).ToString();
                    _HorizonVolumes.Add(new HorizonVolume
                    {
                        Title = currentTitle + " - " + nextH,
                        Volume = UnitsMgr.DisplayStr(vol, UnitType.Volume, "N0"),
                        IsCoal = (topIntercept % 2) == 0
                    });
                    currentTitle = nextH;
                }
            }

            if (_HorizonVolumes.Count > 0)
            {
                // Renames the deepest listed layer to end at Bottom. For example, layers at -1, 0
                // and 1 read Top - A, A - B and B - Bottom.
                _HorizonVolumes[_HorizonVolumes.Count - 1].Title = lastH + " - Bottom";
            }

            var vol0 = GetBlastVolumeNoIntercepts(calcDepth);
            // Holes without valid intercepts are reported as one separate Collar - Toe total.
            if (vol0 > 0.0)
            {
                _HorizonVolumes.Add(new HorizonVolume { Title = "Collar - Toe", Volume = UnitsMgr.DisplayStr(vol0, UnitType.Volume, "N0"), IsCoal = false });
            }
        }

        private double GetBlastVolume(int topIntercept, VolumeCalculationDepthType calcDepth)
        {
            // This uses the active hole list, as the totals do.
            return _Blast.GetActiveHoleList(false).Select(x => GetHoleVolume(x, topIntercept, calcDepth)).Sum();
        }

        private double GetBlastVolumeNoIntercepts(VolumeCalculationDepthType calcDepth)
        {
            // Uses the sub-drill setting from the user settings, not the include and exclude pair
            // used for the totals.
            return _Blast.GetActiveHoleList(false).Where(x => !x.HasValidIntercepts()).Select(x => HoleVolume(x, calcDepth)).Sum();
        }
    }

    public class HorizonVolume
    {
        public string Title { get; set; }
        public string Volume { get; set; }
        public bool IsCoal { get; set; }
    }

    public class CacheRecord
    {
        public double CollarArea { get; set; }
        public double ToeArea { get; set; }
        /// <summary>
        /// Simple average of the two areas. For example, a collar area of 10 and a toe area of 6
        /// give 8.
        /// </summary>
        public double MeanArea { get { return (CollarArea + ToeArea) / 2.0; } }
    }
}
