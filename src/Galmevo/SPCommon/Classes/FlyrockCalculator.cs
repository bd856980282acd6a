/*
 * Computes flyrock exclusion zones around blast holes. For each hole it derives a launch speed
 * squared from K factor, charge mass per metre and stemming or burden, then turns that into flat
 * ranges, apex heights, 2D outlines or sampled 3D trajectories. The hole-based entry points read
 * charge, burden, stemming, angle and direction from each SPHole. The coordinate-based entry
 * points use the calculator's own nullable fields for every point. Outlines from all holes are
 * merged with UnionMany, and trajectory points are triangulated into a simplified EVDelaunay. When
 * draping is requested, ballistic rays are cut where they meet a terrain surface instead of the
 * collar plane.
 */
using Calnoza.Utils.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;


namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// Every field is a value type or a nullable value, except the metrics list, which the
    /// hole-based GetExclusionZone clears and refills on each call. Two calls on one instance
    /// therefore share that list. Clone and AssignData copy the settings but leave the list behind.
    /// </summary>
    [XSerializable]
    public class FlyrockCalculator : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Low resolution uses a coarser time step and sweep angle for trajectory surfaces; the
        /// polygon outlines always use the fine sweep.
        /// </summary>
        public const double LORES_TRAJECTORY_TIME_STEP = 0.2;
        /// <summary>
        /// π/10 gives 20 angular steps over a full 2π sweep, so a low-resolution surface casts
        /// about 20 rays per hole. High resolution casts about 80.
        /// </summary>
        public const double LORES_SWEEP_ANGLE_DELTA = Math.PI / 10;
        /// <summary>
        /// Sampling interval in seconds along each trajectory. FindIntercept also uses this value
        /// as its fixed step when searching for the first above-ground time, whatever the
        /// resolution setting.
        /// </summary>
        public const double HIRES_TRAJECTORY_TIME_STEP = 0.1;
        /// <summary>
        /// π/40 is 4.5 degrees, so a quarter-turn face arc of π/2 spans 20 steps and has up to 21
        /// points.
        /// </summary>
        public const double HIRES_SWEEP_ANGLE_DELTA = Math.PI / 40;

        /// <summary>
        /// Any change here alters every range, height and trajectory.
        /// </summary>
        public static double GRAVITATIONAL_CONSTANT = 9.8;
        /// <summary>
        /// Radius passed to the Delaunay simplification of the exclusion surfaces.
        /// </summary>
        public static double SIMPLIFY_RADIUS = 20;

        /// <summary>
        /// This and SweepAngleDelta are read only by the GetExclusionSurface overloads.
        /// HiResolution therefore changes surfaces but never outlines.
        /// </summary>
        private double TrajectoryTimeStep
        {
            get { return _HiResolution ? HIRES_TRAJECTORY_TIME_STEP : LORES_TRAJECTORY_TIME_STEP; }
        }

        private double SweepAngleDelta => _HiResolution ? HIRES_SWEEP_ANGLE_DELTA : LORES_SWEEP_ANGLE_DELTA;
        public class ResultClass
        {
            public double SafetyFactor;
            public double MaxBurdenControlled;
            public double MaxStemmingControlled;
            public double MaxCrateringControlled;
            public double MaxBurdenControlledVertical;
            public double MaxStemmingControlledVertical;
            public double MaxCrateringControlledVertical;
            public double MaxPolygonHorizontalRange;
            public double MaxPolygonVerticalHeight;
        }

        /// <summary>
        /// A hole counts as front-row only when its HoleType equals this value. With -1, only holes
        /// of type -1 get burden ranges, burden lookups and face outlines.
        /// </summary>
        private const int DEF_FrontRowHoleType = -1;

        /// <summary>
        /// Default for all three K factors. K enters every formula squared, so 27 contributes 729,
        /// and doubling K quadruples each range and height.
        /// </summary>
        private const double DEF_KFactor = 27;
        /// <summary>
        /// π/18 radians is 10 degrees. Cratering tilts the launch away from vertical by this much,
        /// and the vertical formulas tilt it back toward vertical by the same amount.
        /// </summary>
        private const double DEF_DispersionAngle = Math.PI / 18;
        /// <summary>
        /// The polygon factor multiplies flat radii and the reported maxima. The surface factor
        /// multiplies speed squared before trajectories are sampled.
        /// </summary>
        private const double DEF_SafetyFactorPolygon = 4;
        private const double DEF_SafetyFactorSurface = 4;
        /// <summary>
        /// Bearing in radians. The outline and trajectory code converts it to a math angle as π/2 −
        /// (bearing + π/4).
        /// </summary>
        private const double DEF_BlastDirection = 0;
        private const HoleDirectionType DEF_HoleDirectionSource = HoleDirectionType.None;
        private const bool DEF_UseVerticalDistance = false;
        /// <summary>
        /// Horizontal range and apex height for the constant-radius surface. If either is zero,
        /// that GetExclusionSurface overload returns null.
        /// </summary>
        private const double DEF_ConstantRadiusRange = 100.0;
        private const double DEF_ConstantRadiusHeight = 50.0;

        /// <summary>
        /// These stay null until set. While any of them is null the formulas return 0 and the
        /// outline core returns null, so on defaults the coordinate-based entry points return null.
        /// </summary>
        private static readonly double? DEF_StemmingHeight = null;
        private static readonly double? DEF_LaunchAngle = null;
        private static readonly double? DEF_Burden = null;
        private static readonly double? DEF_ChargeMassPerMetre = null;

        /// <summary>
        /// Both options are read through GetValueOrDefault, which treats null as false.
        /// </summary>
        private static readonly bool? DEF_UseActualChargeWeight = null;
        private static readonly bool? DEF_UseActualHoleTrack = null;

        private int _FrontRowHoleType = DEF_FrontRowHoleType;
        private double _KFactor_Burden = DEF_KFactor;
        private double _KFactor_Ejection = DEF_KFactor;
        private double _KFactor_Cratering = DEF_KFactor;
        private double? _StemmingHeight = DEF_StemmingHeight;
        private double? _LaunchAngle = DEF_LaunchAngle;
        private double _DispersionAngle = DEF_DispersionAngle;
        private double? _Burden = DEF_Burden;
        private double? _ChargeMassPerMetre = DEF_ChargeMassPerMetre;
        private double _SafetyFactorPolygon = DEF_SafetyFactorPolygon;
        private double _SafetyFactorSurface = DEF_SafetyFactorSurface;
        private double _BlastDirection = DEF_BlastDirection;
        /// <summary>
        /// Has no DEF constant and starts false. ResetToDefaults keeps the current value, because
        /// AssignData does not copy it.
        /// </summary>
        private bool _HiResolution;
        private HoleDirectionType _HoleDirectionSource = DEF_HoleDirectionSource;
        private bool? _UseActualChargeWeight = DEF_UseActualChargeWeight;
        private bool _UseVerticalDistance = DEF_UseVerticalDistance;
        private double _ConstantRadiusRange = DEF_ConstantRadiusRange;
        private double _ConstantRadiusHeight = DEF_ConstantRadiusHeight;
        private bool? _UseActualHoleTrack = DEF_UseActualHoleTrack;
        /// <summary>
        /// The list object is created once and never replaced. The Metrics property hands out this
        /// same list, so callers see it cleared and refilled by later calls.
        /// </summary>
        private List<FlyrockCalcDetails> _Metrics = new List<FlyrockCalcDetails>();

        /// <summary>
        /// Leaves every field at its DEF value. ResetToDefaults copies from such an instance to
        /// restore defaults.
        /// </summary>
        public FlyrockCalculator()
        {
        }

        /// <summary>
        /// settings and its ExclusionZoneSettings are dereferenced directly, so both must be
        /// non-null.
        /// </summary>
        public FlyrockCalculator(SPUserSettings settings)
        {
            SetFromSettings(settings);
        }
        /// <summary>
        /// Compared with each SPHole.HoleType to mark front-row holes. That flag drives the burden
        /// lookup, the burden range and whether FaceBurst draws anything.
        /// </summary>
        public int FrontRowHoleType
        {
            get { return _FrontRowHoleType; }
            set { _FrontRowHoleType = value; }
        }

        public double KFactor_Burden
        {
            get { return _KFactor_Burden; }
            set { _KFactor_Burden = value; }
        }

        public double KFactor_Ejection
        {
            get { return _KFactor_Ejection; }
            set { _KFactor_Ejection = value; }
        }

        public double KFactor_Cratering
        {
            get { return _KFactor_Cratering; }
            set { _KFactor_Cratering = value; }
        }

        /// <summary>
        /// Used only where the calculator itself stands for one charge configuration: the instance
        /// formula methods and the coordinate-based outline and surface overloads. The hole-based
        /// overloads take stemming from each hole instead.
        /// </summary>
        public double? StemmingHeight
        {
            get { return _StemmingHeight; }
            set { _StemmingHeight = value; }
        }

        /// <summary>
        /// Passed on as the hole angle, measured from vertical in radians. Larger values lean the
        /// hole further from vertical.
        /// </summary>
        public double? LaunchAngle
        {
            get { return _LaunchAngle; }
            set { _LaunchAngle = value; }
        }

        /// <summary>
        /// In radians. It is added to the hole angle for the cratering range and subtracted from it
        /// for both apex heights.
        /// </summary>
        public double DispersionAngle
        {
            get { return _DispersionAngle; }
            set { _DispersionAngle = value; }
        }

        /// <summary>
        /// Stands in for stemming height in the burden formulas. The outline core treats 0 like
        /// null and draws nothing.
        /// </summary>
        public double? Burden
        {
            get { return _Burden; }
            set { _Burden = value; }
        }

        public double? ChargeMassPerMetre
        {
            get { return _ChargeMassPerMetre; }
            set { _ChargeMassPerMetre = value; }
        }

        /// <summary>
        /// Multiplies flat arc radii and, at the end of GetExclusionZone, maxHorizontal and
        /// maxVertical. It is also the factor given to draped intercept arcs, where it scales speed
        /// squared.
        /// </summary>
        public double SafetyFactorPolygon
        {
            get { return _SafetyFactorPolygon; }
            set { _SafetyFactorPolygon = value; }
        }

        /// <summary>
        /// Read only by the GetExclusionSurface overloads, where it multiplies speed squared before
        /// sampling.
        /// </summary>
        public double SafetyFactorSurface
        {
            get { return _SafetyFactorSurface; }
            set { _SafetyFactorSurface = value; }
        }

        /// <summary>
        /// Read by the coordinate-based overloads and the centre overload. The hole-based overloads
        /// read it only when HoleDirectionSource is Manual.
        /// </summary>
        public double BlastDirection
        {
            get { return _BlastDirection; }
            set { _BlastDirection = value; }
        }


        /// <summary>
        /// Selects the time step and sweep step for trajectory surfaces only.
        /// </summary>
        public bool HiResolution
        {
            get { return _HiResolution; }
            set { _HiResolution = value; }
        }

        /// <summary>
        /// Chooses where each hole's blast direction comes from. None, and any value without its
        /// own case, fall back to the hole's slice direction.
        /// </summary>
        public HoleDirectionType HoleDirectionSource
        {
            get { return _HoleDirectionSource; }
            set { _HoleDirectionSource = value; }
        }

        public bool? UseActualChargeWeight
        {
            // The hole-track option has no public property. Besides this setter, only ReadXml and
            // AssignData change it, and both set it independently of the charge-weight option.
            get { return _UseActualChargeWeight; }
            set
            {
                _UseActualChargeWeight = value;
                // Setting the charge-weight option also sets the hole-track option, so the two
                // always agree after this setter.
                _UseActualHoleTrack = value;
            }
        }

        public bool UseVerticalDistance
        {
            get { return _UseVerticalDistance; }
            set { _UseVerticalDistance = value; }
        }

        public double ConstantRadiusRange
        {
            get { return _ConstantRadiusRange; }
            set { _ConstantRadiusRange = value; }
        }

        public double ConstantRadiusHeight
        {
            get { return _ConstantRadiusHeight; }
            set { _ConstantRadiusHeight = value; }
        }

        /// <summary>
        /// Each entry records what one charged hole used and produced. The list stays empty until
        /// the hole-based GetExclusionZone runs.
        /// </summary>
        public List<FlyrockCalcDetails> Metrics => _Metrics;

        /// <summary>
        /// Instance form using the ejection K factor and the calculator's own nullable fields. It
        /// returns 0 while any of those fields is null.
        /// </summary>
        public double StemmingControlledRange()
        {
            return StemmingControlledRange(_KFactor_Ejection, _ChargeMassPerMetre,
                _StemmingHeight, _LaunchAngle, _DispersionAngle);
        }

        /// <summary>
        /// Returns 0 when charge mass, stemming or hole angle is missing. Otherwise the range is
        /// speed squared times sin(2θ) over g, with θ the elevation above horizontal.
        /// </summary>
        public static double StemmingControlledRange(double k, double? chargeMassPerMetre, double? stemmingHeight,
            double? holeAngle, double dispersionAngle)
        {
            if (chargeMassPerMetre == null || stemmingHeight == null || holeAngle == null)
            {
                return 0;
            }

            // The hole angle is taken as measured from vertical, so the launch elevation is π/2
            // minus it; a vertical hole gives sin(π) = 0 horizontal range.
            var angle = Math.PI / 2 - holeAngle.Value;
            // Shared term k²(√m/L)^2.6, where L is stemming here. Example: k = 27, m = 16 kg/m, L
            // = 2 m gives 729·2^2.6 ≈ 4420 m²/s². This is treated as launch speed squared, so the
            // range is 4420·sin2θ/9.8.
            var range = k * k * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
            // Continuing the example with a hole angle of 0.2 rad: the elevation is 1.3708 and
            // sin(2.7416) ≈ 0.389, so the range ≈ 4420·0.389/9.8 ≈ 176 m.
            return range * Math.Sin(2 * angle) / GRAVITATIONAL_CONSTANT;
        }
        /// <summary>
        /// Same inputs as the stemming range, but with the cratering K factor and a launch tilted
        /// further by the dispersion angle.
        /// </summary>
        public double CrateringControlledRange()
        {
            return CrateringControlledRange(_KFactor_Cratering, _ChargeMassPerMetre,
                _StemmingHeight, _LaunchAngle, _DispersionAngle);
        }

        public static double CrateringControlledRange(double k, double? chargeMassPerMetre, double? stemmingHeight,
            double? holeAngle, double dispersionAngle)
        {
            if (chargeMassPerMetre == null || stemmingHeight == null || holeAngle == null)
            {
                return 0;
            }

            // The launch tilt is capped at π/4 from vertical, so the elevation never drops below
            // 45 degrees and the range never exceeds the 45-degree maximum.
            var angle = Math.PI / 2 - Math.Min(Math.PI / 4, holeAngle.Value + dispersionAngle);
            var range = k * k * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
            // Example with the same 4420 term: a hole angle of 0.2 plus dispersion π/18 gives
            // 0.3745, below the π/4 cap. The elevation is 1.196 and sin(2.393) ≈ 0.681, so the
            // range ≈ 307 m. A vertical hole gives 0.1745, sin ≈ 0.342 and ≈ 154 m.
            return range * Math.Sin(2 * angle) / GRAVITATIONAL_CONSTANT;
        }
        public double StemmingControlledVertical()
        {
            return StemmingControlledVertical(_KFactor_Ejection, _ChargeMassPerMetre,
                _StemmingHeight, _LaunchAngle, _DispersionAngle);
        }

        /// <summary>
        /// Returns the apex height rather than a range. It is v²/2g when the hole lies within the
        /// dispersion cone of vertical, and v²·sin²θ/2g otherwise.
        /// </summary>
        public static double StemmingControlledVertical(double k, double? chargeMassPerMetre, double? stemmingHeight,
            double? holeAngle, double dispersionAngle)
        {
            if (chargeMassPerMetre == null || stemmingHeight == null || holeAngle == null)
            {
                return 0;
            }

            var velocitySquared = k * k * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
            // When the hole leans no more than the dispersion angle, the path can be vertical, so
            // the height reaches its full v²/2g.
            if (holeAngle <= dispersionAngle)
                return velocitySquared / (2.0 * GRAVITATIONAL_CONSTANT);

            // Example with v² = 4420: a hole angle of 0.2 minus dispersion 0.1745 leaves 0.0255.
            // The elevation is 1.545 and sin² ≈ 0.9994, so the height ≈ 225.4 m, against 225.5 m
            // straight up.
            var angle = Math.PI / 2 - (holeAngle.Value - dispersionAngle);
            // Apex height v²sin²θ/2g, with the launch tilted back toward vertical by the
            // dispersion angle.
            return velocitySquared * Math.Pow(Math.Sin(angle), 2) / (2.0 * GRAVITATIONAL_CONSTANT);
        }
        /// <summary>
        /// Uses the cratering K factor but is otherwise identical to StemmingControlledVertical, so
        /// with equal K factors the two heights match.
        /// </summary>
        public double CrateringControlledVertical()
        {
            return CrateringControlledVertical(_KFactor_Cratering, _ChargeMassPerMetre,
                _StemmingHeight, _LaunchAngle, _DispersionAngle);
        }

        public static double CrateringControlledVertical(double k, double? chargeMassPerMetre, double? stemmingHeight,
            double? holeAngle, double dispersionAngle)
        {
            if (chargeMassPerMetre == null || stemmingHeight == null || holeAngle == null)
            {
                return 0;
            }

            var velocitySquared = k * k * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
            // An angle exactly equal to the dispersion angle takes this branch. The formula below
            // would give the same value there, since sin(π/2) is 1.
            if (holeAngle <= dispersionAngle)
                return velocitySquared / (2.0 * GRAVITATIONAL_CONSTANT);

            var angle = Math.PI / 2 - (holeAngle.Value - dispersionAngle);
            return velocitySquared * Math.Pow(Math.Sin(angle), 2) / (2.0 * GRAVITATIONAL_CONSTANT);
        }

        /// <summary>
        /// Uses the burden K factor, with Burden in the denominator where the stemming formulas use
        /// stemming height.
        /// </summary>
        public double BurdenControlledRange()
        {
            return BurdenControlledRange(_KFactor_Burden, _ChargeMassPerMetre, _Burden);
        }

        public static double BurdenControlledRange(double k, double burden, SPHole hole)
        {
            // This overload always throws.
            throw new Exception("should be weight divided by length, subject to deck selected");
        }

        /// <summary>
        /// Returns 0 when charge mass or burden is missing. No hole angle enters, so the face range
        /// does not depend on how the hole leans.
        /// </summary>
        public static double BurdenControlledRange(double k, double? chargeMassPerMetre, double? burden)
        {
            if (chargeMassPerMetre == null || burden == null)
            {
                return 0;
            }

            // Example: k = 27, m = 16 kg/m and burden 4 m give √16/4 = 1, so speed squared is 729
            // and the range ≈ 729/9.8 ≈ 74.4 m.
            var velocitySquared = k * k * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / burden.Value, 2.6);
            var range = velocitySquared;
            // Face burst is treated as a 45-degree launch, where sin2θ = 1, giving range v²/g.
            return range / GRAVITATIONAL_CONSTANT;
        }

        /// <summary>
        /// Instance form using the burden K factor, ChargeMassPerMetre and Burden fields.
        /// </summary>
        public double BurdenControlledVertical()
        {
            return BurdenControlledVertical(_KFactor_Burden, _ChargeMassPerMetre, _Burden);
        }

        /// <summary>
        /// Gets the charge mass from the hole, passing useActuals and a track type of -1, then
        /// applies the mass-and-burden formula below.
        /// </summary>
        public static double BurdenControlledVertical(double k, double? burden, SPHole hole, bool useActuals)
        {
            return BurdenControlledVertical(k, hole.ChargeMassPerMetre(useActuals, -1), burden);
        }

        public static double BurdenControlledVertical(double k, double? chargeMassPerMetre, double? burden)
        {
            if (chargeMassPerMetre == null || burden == null)
            {
                return 0;
            }

            // Example: with speed squared 729 as above, the height is 729/19.6 ≈ 37.2 m.
            var velocitySquared = k * k * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / burden.Value, 2.6);
            // With a 45-degree launch the apex would be v²/4g; here v²/2g is used, which is the
            // straight-up height.
            return velocitySquared / (2.0 * GRAVITATIONAL_CONSTANT);
        }

        /// <summary>
        /// For each charged SPHole, reads its own burden, charge mass, stemming, angle and
        /// direction and builds one outline through the private core. The outlines are unioned, or
        /// null is returned if no hole produced one. The first six out values are running maxima
        /// over holes that gave an outline. maxHorizontal and maxVertical are chosen by basis and
        /// scaled by the polygon safety factor at the end.
        /// </summary>
        public List<EVPolyline> GetExclusionZone(
            IEnumerable<BaseHole> holes,
            CalculationBasis calculationBasis,
            out double maxBurdenRange,
            out double maxStemmingRange,
            out double maxCrateringRange,
            out double maxBurdenVertical,
            out double maxStemmingVertical,
            out double maxCrateringVertical,
            out double maxHorizontal,
            out double maxVertical,
            bool drapeOnSurface = false,
            ISurface surface = null)
        {
            // Runs once per hole. The Manual case ignores the hole and uses the calculator's
            // BlastDirection.
            double GetHoleDirection(SPHole hole)
            {
                switch (_HoleDirectionSource)
                {
                    case HoleDirectionType.Slice: return hole.SliceDir;
                    case HoleDirectionType.Bearing: return hole.Bearing;
                    case HoleDirectionType.Manual: return _BlastDirection;
                    default: return hole.SliceDir;
                }
            }

            // Metrics describe only the latest call.
            _Metrics.Clear();

            // Outputs start at zero, so an empty input, or one where no hole yields an outline,
            // returns null with all maxima at zero.
            maxBurdenRange = 0;
            maxStemmingRange = 0;
            maxCrateringRange = 0;
            maxBurdenVertical = 0;
            maxStemmingVertical = 0;
            maxCrateringVertical = 0;
            maxHorizontal = 0;
            maxVertical = 0;
            var list = new List<EVPolyline>();

            // Holes with no charge are skipped completely; they add no metrics and take no part in
            // the average elevation only because holes is used unfiltered below.
            foreach (var hole in holes.OfType<SPHole>().Where(x => !x.Loading.IsEmpty))
            {
                // The trackType returned here is passed on to ChargeMassPerMetre, so this call
                // must come before the charge-mass lookup.
                double burden = hole.GetFlyrockBurden(hole.HoleType == _FrontRowHoleType,
                    _UseActualHoleTrack.GetValueOrDefault(),
                    out int trackType);

                // A null UseActualChargeWeight reads as false here and for stemming, consistent
                // with the setter that keeps hole-track in step.
                var massPerMetre = hole.ChargeMassPerMetre(_UseActualChargeWeight.GetValueOrDefault(), trackType);

                var stemming = hole.FlyrockStemmingDepth(_UseActualChargeWeight.GetValueOrDefault());

                // Passes the fine sweep regardless of HiResolution, and the polygon safety factor
                // for draped arcs.
                var polyline = GetExclusionZone(hole.Coords, _SafetyFactorPolygon,
                    GetHoleDirection(hole), _KFactor_Burden, _KFactor_Ejection, _KFactor_Cratering,
                    massPerMetre, burden, stemming, hole.Angle, _DispersionAngle,
                    hole.HoleType == _FrontRowHoleType,
                    HIRES_SWEEP_ANGLE_DELTA, calculationBasis,
                    out var burdenRange,
                    out var stemmingRange,
                    out var crateringRange,
                    out var burdenVertical,
                    out var stemmingVertical,
                    out var crateringVertical,
                    drapeOnSurface, surface);

                // A metric is added for every charged hole, even when the core returned null, in
                // which case its ranges are 0. Vertical heights are not recorded here. IsMeasured
                // is true only when actual charge weights are chosen and the hole is in actual
                // design mode.
                _Metrics.Add(new FlyrockCalcDetails
                {
                    HoleID = hole.HoleID,
                    IsMeasured = _UseActualChargeWeight.GetValueOrDefault() && hole.DesignMode == DesignModeType.Actual,
                    Burden = burden,
                    Stemming = stemming,
                    CrateringRange = crateringRange,
                    EjectionRange = stemmingRange,
                    BurdenRange = burdenRange,
                });


                // A null outline means missing or zero inputs, or a FaceBurst basis on a
                // non-front-row hole. Such a hole adds nothing to the union or the maxima.
                if (polyline != null)
                {
                    list.Add(polyline);

                    // Each out maximum is updated with this hole's value before the horizontal and
                    // vertical choices below read them.
                    maxBurdenRange = Math.Max(maxBurdenRange, burdenRange);
                    maxStemmingRange = Math.Max(maxStemmingRange, stemmingRange);
                    maxCrateringRange = Math.Max(maxCrateringRange, crateringRange);

                    maxBurdenVertical = Math.Max(maxBurdenVertical, burdenVertical);
                    maxStemmingVertical = Math.Max(maxStemmingVertical, stemmingVertical);
                    maxCrateringVertical = Math.Max(maxCrateringVertical, crateringVertical);

                    // When draped, the horizontal maximum is measured from the actual outline
                    // points, which already include the safety factor, so it is not scaled again
                    // below.
                    if (drapeOnSurface && surface != null && polyline.CoordsList.Count > 0)
                    {
                        foreach (var point in polyline.CoordsList)
                        {
                            // Distance is measured in plan only, so a draped point high above or
                            // below the collar counts by its horizontal offset.
                            double dist = Galmevo.EVLibrary.T3DVector.Distance2D(hole.Coords, point);
                            maxHorizontal = Math.Max(maxHorizontal, dist);
                        }
                    }
                    else
                    {
                        // Because the running maxima only grow, each case effectively tracks the
                        // largest basis-specific range seen so far, before the safety factor.
                        switch (calculationBasis)
                        {
                            case CalculationBasis.FaceBurst:
                                maxHorizontal = Math.Max(maxHorizontal, maxBurdenRange);
                                break;
                            case CalculationBasis.Cratering:
                                maxHorizontal = Math.Max(maxHorizontal, maxCrateringRange);
                                break;
                            case CalculationBasis.StemmingEjection:
                                maxHorizontal = Math.Max(maxHorizontal, maxStemmingRange);
                                break;
                            case CalculationBasis.All:
                                // Here the front-row test uses the current hole, but the maxima it
                                // compares are running values across all holes so far.
                                if (hole.HoleType == _FrontRowHoleType)
                                    maxHorizontal = Math.Max(maxHorizontal, Math.Max(Math.Max(maxBurdenRange, maxStemmingRange), maxCrateringRange));
                                else
                                    maxHorizontal = Math.Max(maxHorizontal, Math.Max(maxStemmingRange, maxCrateringRange));
                                break;
                        }
                    }

                    // The vertical choice runs in both the draped and flat cases. Draped outlines
                    // carry no heights, so this value always comes from the formulas.
                    switch (calculationBasis)
                    {
                        case CalculationBasis.FaceBurst:
                            maxVertical = Math.Max(maxVertical, maxBurdenVertical);
                            break;
                        case CalculationBasis.Cratering:
                            maxVertical = Math.Max(maxVertical, maxCrateringVertical);
                            break;
                        case CalculationBasis.StemmingEjection:
                            maxVertical = Math.Max(maxVertical, maxStemmingVertical);
                            break;
                        case CalculationBasis.All:
                            maxVertical = Math.Max(
                                maxVertical,
                                Math.Max(Math.Max(maxBurdenVertical, maxStemmingVertical), maxCrateringVertical));
                            break;
                    }
                }
            }

            // Example: a largest stemming range of 176 m with safety factor 4 reports 704 m when
            // not draped.
            if (!drapeOnSurface || surface == null)
                maxHorizontal = maxHorizontal * _SafetyFactorPolygon;

            // Scaled even when draped, because the heights come from the formulas, not from
            // outline points.
            maxVertical = maxVertical * _SafetyFactorPolygon;

            // Returning before the average also keeps Average off an empty sequence, which would
            // throw.
            if (list.Count == 0)
                return null;

            // The unioned outlines take the mean collar elevation of all holes passed in,
            // including uncharged ones.
            double aveZ = holes.Average(x => x.Coords.Z);

            // Overlapping outlines are merged by UnionMany, and each merged polygon goes through
            // UseAverageZ with aveZ. Unlike the coordinate overload, this path does not drape the
            // merged points even when a surface was given.
            return EVLibrary.Clipper.ClipperInterface
                .UnionMany(list)
                .Select(x => EVPolyline.UseAverageZ(true, x, aveZ))
                .ToList();
        }

        /// <summary>
        /// Treats every coordinate as a front-row hole charged as described by the calculator's own
        /// fields, pointing in BlastDirection. Aside from that, it follows the hole-based
        /// overload's maxima rules and returns its own draped union when a surface is given. No
        /// metrics are recorded.
        /// </summary>
        public List<EVPolyline> GetExclusionZone(IEnumerable<T3DVector> coords,
            CalculationBasis calculationBasis,
            out double maxBurdenRange,
            out double maxStemmingRange,
            out double maxCrateringRange,
            out double maxBurdenVertical,
            out double maxStemmingVertical,
            out double maxCrateringVertical,
            out double maxHorizontal,
            out double maxVertical,
            bool drapeOnSurface = false,
            ISurface surface = null)
        {
            maxBurdenRange = 0;
            maxStemmingRange = 0;
            maxCrateringRange = 0;
            maxBurdenVertical = 0;
            maxStemmingVertical = 0;
            maxCrateringVertical = 0;
            maxHorizontal = 0;
            maxVertical = 0;
            var list = new List<EVPolyline>();

            foreach (var point in coords)
            {
                // Front-row is forced to true, so burden ranges and face outlines are always
                // considered for these points.
                var polyline = GetExclusionZone(point, _SafetyFactorPolygon,
                    _BlastDirection, _KFactor_Burden, _KFactor_Ejection, _KFactor_Cratering,
                    _ChargeMassPerMetre, _Burden, _StemmingHeight, _LaunchAngle,
                    _DispersionAngle, true,
                    HIRES_SWEEP_ANGLE_DELTA, calculationBasis,
                    out var burdenRange,
                    out var stemmingRange,
                    out var crateringRange,
                    out var burdenVertical,
                    out var stemmingVertical,
                    out var crateringVertical,
                    drapeOnSurface, surface);

                if (polyline != null)
                {
                    list.Add(polyline);

                    maxBurdenRange = Math.Max(maxBurdenRange, burdenRange);
                    maxStemmingRange = Math.Max(maxStemmingRange, stemmingRange);
                    maxCrateringRange = Math.Max(maxCrateringRange, crateringRange);

                    maxBurdenVertical = Math.Max(maxBurdenVertical, burdenVertical);
                    maxStemmingVertical = Math.Max(maxStemmingVertical, stemmingVertical);
                    maxCrateringVertical = Math.Max(maxCrateringVertical, crateringVertical);

                    if (drapeOnSurface && surface != null && polyline.CoordsList.Count > 0)
                    {
                        foreach (var point2 in polyline.CoordsList)
                        {
                            double dist = Galmevo.EVLibrary.T3DVector.Distance2D(point, point2);
                            maxHorizontal = Math.Max(maxHorizontal, dist);
                        }
                    }
                    else
                    {
                        switch (calculationBasis)
                        {
                            case CalculationBasis.FaceBurst:
                                maxHorizontal = Math.Max(maxHorizontal, maxBurdenRange);
                                break;
                            case CalculationBasis.Cratering:
                                maxHorizontal = Math.Max(maxHorizontal, maxCrateringRange);
                                break;
                            case CalculationBasis.StemmingEjection:
                                maxHorizontal = Math.Max(maxHorizontal, maxStemmingRange);
                                break;
                            case CalculationBasis.All:
                                // Without hole types, a non-zero burden range stands for the
                                // front-row test.
                                if (maxBurdenRange > 0)
                                    maxHorizontal = Math.Max(maxHorizontal, Math.Max(Math.Max(maxBurdenRange, maxStemmingRange), maxCrateringRange));
                                else
                                    maxHorizontal = Math.Max(maxHorizontal, Math.Max(maxStemmingRange, maxCrateringRange));
                                break;
                        }
                    }

                    switch (calculationBasis)
                    {
                        case CalculationBasis.FaceBurst:
                            maxVertical = Math.Max(maxVertical, maxBurdenVertical);
                            break;
                        case CalculationBasis.Cratering:
                            maxVertical = Math.Max(maxVertical, maxCrateringVertical);
                            break;
                        case CalculationBasis.StemmingEjection:
                            maxVertical = Math.Max(maxVertical, maxStemmingVertical);
                            break;
                        case CalculationBasis.All:
                            maxVertical = Math.Max(
                                maxVertical,
                                Math.Max(Math.Max(maxBurdenVertical, maxStemmingVertical), maxCrateringVertical));
                            break;
                    }
                }
            }

            if (!drapeOnSurface || surface == null)
                maxHorizontal = maxHorizontal * _SafetyFactorPolygon;

            maxVertical = maxVertical * _SafetyFactorPolygon;

            if (list.Count == 0)
                return null;

            // Enumerates coords a second time, so the sequence must give the same points on each
            // pass.
            double aveZ = coords.Average(x => x.Z);
            // Without draping, the union is flattened to the mean elevation just as in the
            // hole-based overload.
            if (!drapeOnSurface || surface == null)
                return EVLibrary.Clipper.ClipperInterface
                    .UnionMany(list)
                    .Select(x => EVPolyline.UseAverageZ(true, x, aveZ))
                    .ToList();

            // Draped case: each merged polygon's points are set onto the surface in place, so
            // heights follow the terrain instead of one mean level.
            List<EVPolyline> returnList = new List<EVPolyline>();
            foreach (var polyline in EVLibrary.Clipper.ClipperInterface.UnionMany(list))
            {
                foreach (var point in polyline)
                {
                    // Points off the surface keep the average collar elevation.
                    if (!surface.DrapePointOnSurface(point))
                        point.Z = aveZ;
                }
                // Rebuilt as a closed EVPolyline from the draped, edited points.
                returnList.Add(new EVPolyline(true, polyline));
            }
            return returnList;
        }

        /// <summary>
        /// Works from the calculator's own fields for a single centre, with no basis or front-row
        /// test. The burden range is computed unconditionally. When any needed field is null, all
        /// ranges are 0 and the circle branch runs with a zero radius, so every point sits on the
        /// centre.
        /// </summary>
        public EVPolyline GetExclusionZone(T3DVector centre, out double burdenRange,
            out double stemmingRange, out double crateringRange, out double burdenVertical,
            out double stemmingVertical, out double crateringVertical)
        {
            burdenRange = this.BurdenControlledRange();
            stemmingRange = this.StemmingControlledRange();
            crateringRange = this.CrateringControlledRange();
            // In this overload the stemming radius already includes cratering, so the comparison
            // below picks between the face and the combined radius.
            stemmingRange = Math.Max(stemmingRange, crateringRange);

            burdenVertical = this.BurdenControlledVertical();
            stemmingVertical = this.StemmingControlledVertical();
            crateringVertical = this.CrateringControlledVertical();

            // Converts the blast bearing to a math angle and turns it back by 45 degrees, so the
            // quarter sweep of π/2 is centred on the blast direction.
            var rotatedBearing = _BlastDirection + Math.PI / 4;
            // Example: bearing 0 gives a direction of π/4, so a π/2 sweep runs from π/4 to 3π/4
            // and is centred on π/2, the +Y axis.
            var direction = Math.PI / 2.0 - rotatedBearing;

            // A tie also draws the full circle, since the face reaches no further than the ring.
            if (stemmingRange >= burdenRange)
            {
                const double turn = 2 * Math.PI;
                var coords = GetSweepArc(centre,
                    _SafetyFactorPolygon * stemmingRange,
                    direction, turn, HIRES_SWEEP_ANGLE_DELTA);

                return new EVPolyline(true, coords);
            }
            else
            {
                // The forward quarter arc of the face burst, scaled by the polygon safety factor.
                var coords0 = GetSweepArc(centre,
                   _SafetyFactorPolygon * burdenRange,
                   direction, 0.5 * Math.PI, HIRES_SWEEP_ANGLE_DELTA);
                // The full ring starts opposite the face arc, at direction + π, so its points
                // continue on from where the quarter arc ends.
                var coords1 = GetSweepArc(centre,
                    _SafetyFactorPolygon * stemmingRange,
                    direction + Math.PI, 2 * Math.PI, HIRES_SWEEP_ANGLE_DELTA);
                // The hull merges the forward lobe and the ring into one convex outline.
                var coords = EVGeometricAlgor.CreateConvexHull(coords0.Concat(coords1));

                return new EVPolyline(true, coords);
            }
        }

        /// <summary>
        /// Core outline builder shared by both GetExclusionZone overloads. It computes all six
        /// ranges and heights, then draws the shape for the requested basis. When draping, it casts
        /// intercept rays from speed-squared terms. Otherwise it uses flat circles or arcs scaled
        /// by the safety factor. Only the exact basis values FaceBurst, Cratering, StemmingEjection
        /// and All draw anything.
        /// </summary>
        private static EVPolyline GetExclusionZone(
          T3DVector centre,
          double safetyFactor,
          double blastDirection,
          double k_burden, double k_ejection, double k_cratering,
          double? chargeMassPerMetre, double? burden,
          double? stemmingHeight, double? holeAngle, double dispersionAngle,
          bool isFrontRow, double sweepAngleDelta,
          CalculationBasis calculationBasis,
          out double burdenRange,
          out double stemmingRange,
          out double crateringRange,
          out double burdenVertical,
          out double stemmingVertical,
          out double crateringVertical,
          bool drapeOnSurface = false, ISurface surface = null)
        {
            // Zero charge or burden would give a zero radius or a division by zero, so those holes
            // produce no outline and all six ranges are zero.
            if (chargeMassPerMetre == null || stemmingHeight == null || holeAngle == null || burden == null
                || chargeMassPerMetre == 0.0 || burden == 0.0)
            {
                burdenRange = 0;
                stemmingRange = 0;
                crateringRange = 0;

                burdenVertical = 0;
                stemmingVertical = 0;
                crateringVertical = 0;

                return null;
            }

            // Burden ranges exist only for front-row holes; other holes report zero and never use
            // the face outline.
            burdenRange = isFrontRow ? BurdenControlledRange(k_burden, chargeMassPerMetre, burden) : 0;
            stemmingRange = StemmingControlledRange(k_ejection, chargeMassPerMetre, stemmingHeight, holeAngle, dispersionAngle);
            crateringRange = CrateringControlledRange(k_cratering, chargeMassPerMetre, stemmingHeight, holeAngle, dispersionAngle);

            burdenVertical = isFrontRow ? BurdenControlledVertical(k_burden, chargeMassPerMetre, burden) : 0;
            stemmingVertical = StemmingControlledVertical(k_ejection, chargeMassPerMetre, stemmingHeight, holeAngle, dispersionAngle);
            crateringVertical = CrateringControlledVertical(k_cratering, chargeMassPerMetre, stemmingHeight, holeAngle, dispersionAngle);

            // Same bearing-to-math-angle conversion as the centre overload, so face arcs are
            // centred on the blast direction.
            var rotatedBearing = blastDirection + Math.PI / 4;
            var direction = Math.PI / 2.0 - rotatedBearing;

            // The cases match exact enum values. None, or any other combination of flags, falls
            // through to the null at the end.
            switch (calculationBasis)
            {
                case CalculationBasis.FaceBurst:
                    {
                        // Non-front-row holes have no face outline under this basis and drop out
                        // of the union.
                        if (!isFrontRow)
                            return null;

                        if (drapeOnSurface && surface != null)
                        {
                            // Speed squared before the safety factor. GetSweepArc scales it and
                            // searches each 45-degree ray for its ground intercept.
                            double square = k_burden * k_burden * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / burden.Value, 2.6);
                            double launch = Math.PI / 4;
                            double sweep = 0.5 * Math.PI;
                            var coords0 = GetSweepArc(centre, square, safetyFactor, launch, surface, direction, sweep, sweepAngleDelta);
                            // The hole centre closes the quarter arc into a wedge.
                            var coords1 = new[] { centre };
                            var coords = coords0.Concat(coords1);
                            return new EVPolyline(true, coords);
                        }
                        {
                            // Example: a 74.4 m burden range with factor 4 gives a 297.6 m quarter
                            // arc, closed into a wedge by the centre point.
                            var coords0 = GetSweepArc(centre, safetyFactor * burdenRange, direction, 0.5 * Math.PI, sweepAngleDelta);
                            var coords1 = new[] { centre };
                            var coords = coords0.Concat(coords1);
                            return new EVPolyline(true, coords);
                        }
                    }
                case CalculationBasis.Cratering:
                    {
                        if (drapeOnSurface && surface != null)
                        {
                            double square = k_cratering * k_cratering * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
                            // Same elevation as CrateringControlledRange, so a draped ray on flat
                            // ground lands where the flat radius puts it.
                            double launch = (Math.PI / 2 - Math.Min(Math.PI / 4, holeAngle.Value + dispersionAngle));
                            double sweep = 2.0 * Math.PI;
                            var coords = GetSweepArc(centre, square, safetyFactor, launch, surface, direction, sweep, sweepAngleDelta);
                            return new EVPolyline(true, coords);
                        }
                        {
                            const double turn = 2 * Math.PI;
                            var coords = GetSweepArc(centre,
                                safetyFactor * crateringRange,
                                direction, turn, sweepAngleDelta);
                            return new EVPolyline(true, coords);
                        }
                    }
                case CalculationBasis.StemmingEjection:
                    {
                        if (drapeOnSurface && surface != null)
                        {
                            double square = k_ejection * k_ejection * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
                            // The stemming launch uses the hole angle alone, with no dispersion,
                            // matching StemmingControlledRange.
                            double launch = (Math.PI / 2) - holeAngle.Value;
                            double sweep = 2.0 * Math.PI;
                            var coords = GetSweepArc(centre, square, safetyFactor, launch, surface, direction, sweep, sweepAngleDelta);
                            return new EVPolyline(true, coords);
                        }
                        {
                            const double turn = 2 * Math.PI;
                            var coords = GetSweepArc(centre,
                                safetyFactor * stemmingRange,
                                direction, turn, sweepAngleDelta);
                            return new EVPolyline(true, coords);
                        }
                    }
                case CalculationBasis.All:
                    // The larger of the two ejection radii. The face lobe is added only if the
                    // burden range beats it.
                    var maxStemCrate = Math.Max(stemmingRange, crateringRange);
                    if (drapeOnSurface && surface != null)
                    {
                        // Square values are the speed-squared terms before the safety factor;
                        // GetSweepArc applies the factor itself.
                        double burdenSquare = k_burden * k_burden * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / burden.Value, 2.6);
                        double burdenLaunch = Math.PI / 4;

                        // The ejection ray uses whichever of stemming or cratering gave the larger
                        // flat range, with the matching launch elevation.
                        double ejectionSquare = stemmingRange > crateringRange
                            ? k_ejection * k_ejection * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6)
                            : k_cratering * k_cratering * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
                        double ejectionLaunch = stemmingRange > crateringRange
                            ? (Math.PI / 2) - holeAngle.Value
                            : (Math.PI / 2 - Math.Min(Math.PI / 4, holeAngle.Value + dispersionAngle));

                        IEnumerable<T3DVector> coords;
                        // The face lobe is drawn only when it reaches further than the ejection
                        // ring; otherwise the ring alone covers it.
                        if (isFrontRow && maxStemCrate < burdenRange)
                        {
                            // The forward lobe comes first, then the ejection ring from the
                            // opposite side. Rays with no intercept are missing from either set.
                            var coords0 = GetSweepArc(centre,
                                burdenSquare, safetyFactor, burdenLaunch, surface,
                                direction, 0.5 * Math.PI, sweepAngleDelta);
                            var coords1 = GetSweepArc(centre,
                                ejectionSquare, safetyFactor, ejectionLaunch, surface,
                                direction + Math.PI, 2 * Math.PI, sweepAngleDelta);
                            coords = coords0.Concat(coords1);
                        }
                        else
                        {
                            coords = GetSweepArc(centre,
                            ejectionSquare, safetyFactor, ejectionLaunch, surface,
                            direction, 2 * Math.PI, sweepAngleDelta);
                        }

                        if (isFrontRow && maxStemCrate < burdenRange)
                        {
                            // The hull joins the forward lobe and the full ring into one convex
                            // outline without self-crossings.
                            coords = EVGeometricAlgor.CreateConvexHull(coords);
                        }

                        return new EVPolyline(true, coords);
                    }
                    else
                    {
                        IEnumerable<T3DVector> coords;
                        // Same lobe-and-ring rule as the draped case, but using flat radii scaled
                        // by the safety factor.
                        if (isFrontRow && maxStemCrate < burdenRange)
                        {
                            // Example: a burden range of 74.4 against an ejection range of 60 on a
                            // front-row hole gives a 297.6 m forward arc and a 240 m ring, joined
                            // by the hull below.
                            var coords0 = GetSweepArc(centre,
                                safetyFactor * burdenRange,
                                direction, 0.5 * Math.PI, sweepAngleDelta);
                            var coords1 = GetSweepArc(centre,
                                safetyFactor * maxStemCrate,
                                direction + Math.PI, 2 * Math.PI, sweepAngleDelta);
                            coords = coords0.Concat(coords1);
                        }
                        else
                        {
                            const double turn = 2 * Math.PI;
                            coords = GetSweepArc(centre,
                                safetyFactor * maxStemCrate,
                                direction, turn, sweepAngleDelta);
                        }
                        if (isFrontRow && maxStemCrate < burdenRange)
                        {
                            coords = EVGeometricAlgor.CreateConvexHull(coords);
                        }


                        return new EVPolyline(true, coords);
                    }
            }

            // Reached only for basis values that have no case above.
            return null;
        }

        /// <summary>
        /// Returns sampled 3D trajectory points, not an outline. Each ray is traced from the collar
        /// until it drops below the collar plane, or below the surface when draped. The basis
        /// chooses the speed, launch angle and sweep as in the outline core, with the speed squared
        /// scaled by the safety factor. Missing inputs give an empty sequence.
        /// </summary>
        public static IEnumerable<T3DVector> GetExclusionTrajectory(
            T3DVector centre,
            double safetyFactor,
            double blastDirection,
            double k_burden, double k_ejection, double k_cratering,
            double? chargeMassPerMetre, double? burden,
            double? stemmingHeight, double? holeAngle, double dispersionAngle,
            bool isFrontRow, double sweepAngleDelta, double trajectoryTimeStep,
            CalculationBasis calculationBasis,
            bool drapeOnSurface = false, ISurface surface = null)
        {
            if (chargeMassPerMetre == null || stemmingHeight == null || holeAngle == null || burden == null)
            {
                return Enumerable.Empty<T3DVector>();
            }

            // Same direction conversion as the outlines, so face trajectories spread around the
            // blast direction.
            var rotatedBearing = blastDirection + Math.PI / 4;
            var direction = Math.PI / 2.0 - rotatedBearing;

            switch (calculationBasis)
            {
                case CalculationBasis.FaceBurst:
                    {
                        if (!isFrontRow)
                            return Enumerable.Empty<T3DVector>();

                        // A 45-degree launch over a quarter sweep, matching the flat face-burst
                        // range.
                        double launch = Math.PI / 4;
                        double sweep = 0.5 * Math.PI;
                        double square = k_burden * k_burden * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / burden.Value, 2.6);
                        // A zero speed gives points only at the collar, so this ejection sweep
                        // adds just the centre to the hull.
                        double squareOffFace = 0;

                        double ejectionLaunch = Math.PI / 2 - Math.Min(Math.PI / 4, holeAngle.Value + dispersionAngle);

                        if (drapeOnSurface && surface != null)
                        {
                            IEnumerable<T3DVector> coordsFace = GetSweepArcTrajectory(centre, square, safetyFactor, launch, direction, sweep, sweepAngleDelta, trajectoryTimeStep, surface);
                            IEnumerable<T3DVector> coordsEjection = GetSweepArcTrajectory(centre, squareOffFace, safetyFactor, ejectionLaunch, direction + Math.PI, 2 * Math.PI, sweepAngleDelta, trajectoryTimeStep, surface);

                            // The convex hull of the face points and the collar is returned
                            // instead of the raw samples, so this basis gives an outline-like
                            // point set.
                            return EVGeometricAlgor.CreateConvexHull(coordsFace.Concat(coordsEjection));
                        }
                        else
                        {
                            IEnumerable<T3DVector> coordsFace = GetSweepArcTrajectory(centre, square, safetyFactor, launch, direction, sweep, sweepAngleDelta, trajectoryTimeStep);
                            IEnumerable<T3DVector> coordsEjection = GetSweepArcTrajectory(centre, squareOffFace, safetyFactor, ejectionLaunch, direction + Math.PI, 2 * Math.PI, sweepAngleDelta, trajectoryTimeStep);

                            return EVGeometricAlgor.CreateConvexHull(coordsFace.Concat(coordsEjection));
                        }
                    }
                case CalculationBasis.Cratering:
                    {
                        // Speed squared and launch elevation are the same as in
                        // CrateringControlledRange.
                        double square = k_cratering * k_cratering * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
                        double launch = Math.PI / 2 - Math.Min(Math.PI / 4, holeAngle.Value + dispersionAngle);
                        const double turn = 2 * Math.PI;

                        if (drapeOnSurface && surface != null)
                            return GetSweepArcTrajectory(centre, square, safetyFactor, launch, direction, turn, sweepAngleDelta, trajectoryTimeStep, surface);
                        else
                            return GetSweepArcTrajectory(centre, square, safetyFactor, launch, direction, turn, sweepAngleDelta, trajectoryTimeStep);
                    }
                case CalculationBasis.StemmingEjection:
                    {
                        // Speed squared and launch elevation are the same as in
                        // StemmingControlledRange, with no dispersion term.
                        double square = k_ejection * k_ejection * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
                        double launch = Math.PI / 2 - holeAngle.Value;
                        const double turn = 2 * Math.PI;

                        if (drapeOnSurface && surface != null)
                            return GetSweepArcTrajectory(centre, square, safetyFactor, launch, direction, turn, sweepAngleDelta, trajectoryTimeStep, surface);
                        else
                            return GetSweepArcTrajectory(centre, square, safetyFactor, launch, direction, turn, sweepAngleDelta, trajectoryTimeStep);
                    }
                case CalculationBasis.All:
                    {
                    // The flat ranges serve only to pick the ejection terms and to decide whether
                    // the face lobe is needed. The trajectories themselves use the speed-squared
                    // values.
                    var burdenRange = isFrontRow ? BurdenControlledRange(k_burden, chargeMassPerMetre, burden) : 0;
                    var stemmingRange = StemmingControlledRange(k_ejection, chargeMassPerMetre, stemmingHeight, holeAngle, dispersionAngle);
                    var crateringRange = CrateringControlledRange(k_cratering, chargeMassPerMetre, stemmingHeight, holeAngle, dispersionAngle);
                    var burdenSquare = k_burden * k_burden * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / burden.Value, 2.6);
                    var launch1 = Math.PI / 4;

                    // Ties go to the cratering terms, as in the outline core.
                    var square = stemmingRange > crateringRange
                        ? k_ejection * k_ejection * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6)
                        : k_cratering * k_cratering * Math.Pow(Math.Sqrt(chargeMassPerMetre.Value) / stemmingHeight.Value, 2.6);
                    var launch = stemmingRange > crateringRange
                        ? Math.PI / 2 - holeAngle.Value
                        : Math.PI / 2 - Math.Min(Math.PI / 4, holeAngle.Value + dispersionAngle);

                    var maxStemCrate = Math.Max(stemmingRange, crateringRange);

                    if (drapeOnSurface && surface != null)
                    {
                        if (isFrontRow && maxStemCrate < burdenRange)
                        {
                            IEnumerable<T3DVector> coordsFace = GetSweepArcTrajectory(centre,
                                burdenSquare, safetyFactor, launch1,
                                direction, 0.5 * Math.PI, sweepAngleDelta, trajectoryTimeStep, surface);
                            IEnumerable<T3DVector> coordsEjection = GetSweepArcTrajectory(centre,
                                square, safetyFactor, launch,
                                direction + Math.PI, 2 * Math.PI, sweepAngleDelta, trajectoryTimeStep, surface);

                            // Here the face and ejection samples are concatenated with no hull,
                            // unlike the FaceBurst case above.
                            return coordsFace.Concat(coordsEjection);
                        }

                        // With no face lobe, a single full ring of trajectories starts at the
                        // blast direction.
                        return GetSweepArcTrajectory(centre, square, safetyFactor, launch, direction, 2 * Math.PI, sweepAngleDelta, trajectoryTimeStep, surface);
                    }
                    else
                    {
                        if (isFrontRow  && maxStemCrate < burdenRange)
                        {
                            IEnumerable<T3DVector> coordsFace = GetSweepArcTrajectory(centre,
                                burdenSquare, safetyFactor, launch1,
                                direction, 0.5 * Math.PI, sweepAngleDelta, trajectoryTimeStep);
                            IEnumerable<T3DVector> coordsEjection = GetSweepArcTrajectory(centre,
                                square, safetyFactor, launch,
                                direction + Math.PI, 2 * Math.PI, sweepAngleDelta, trajectoryTimeStep);

                            return coordsFace.Concat(coordsEjection);
                        }

                        return GetSweepArcTrajectory(centre,
                            square, safetyFactor, launch,
                            direction, 2 * Math.PI, sweepAngleDelta, trajectoryTimeStep);
                    }
                    }
            }

            return Enumerable.Empty<T3DVector>();
        }

        /// <summary>
        /// Traces trajectories for a fixed range and apex height instead of charge formulas, over a
        /// full turn starting at angle 0. When draped, each ray's launch is recomputed so that it
        /// reaches the terrain height under its ring point.
        /// </summary>
        public static IEnumerable<T3DVector> GetExclusionTrajectory(
            T3DVector centre,
            double safetyFactor,
            double constantRange,
            double constantApex,
            double sweepAngleDelta, double trajectoryTimeStep,
            bool drapeOnSurface = false, ISurface surface = null)

        {
            // The draped version needs the surface to find a landing height for each ray.
            if (drapeOnSurface && surface != null)
                return GetSweepArcTrajectorySurface(centre, safetyFactor, constantRange, constantApex, 0, 2 * Math.PI, sweepAngleDelta, trajectoryTimeStep, surface);

            // Same apex-and-range parabola as the surface version, but for flat ground with the
            // launch height equal to the landing height.
            var launchAngle = Math.Atan(4 * constantApex / constantRange);
            // With the default range of 100 and apex of 50, speed squared is 1225. Factor 4 then
            // gives √4900 = 70 m/s, which quadruples the range and apex.
            var initialSpeedSquared = GRAVITATIONAL_CONSTANT * Math.Pow(constantRange, 2) /
                                      (8 * constantApex * Math.Pow(Math.Cos(launchAngle), 2));
            return GetSweepArcTrajectory(centre, initialSpeedSquared, safetyFactor, launchAngle, 0, 2 * Math.PI,
                sweepAngleDelta, trajectoryTimeStep);
        }

        /// <summary>
        /// Finds where a ballistic ray with speed vel and elevation launchAngle crosses the ground,
        /// along the math bearing mathBearing. It brackets the crossing in time, then bisects. It
        /// returns null when the ray never rises above ground in time, never comes down before
        /// MAX_TIME, or does not converge.
        /// </summary>
        private static T3DVector FindIntercept(T3DVector start, double mathBearing, double vel, double launchAngle, ISurface surface)
        {

            const double MAX_TIME = 60;
            double sinBearing = Math.Sin(mathBearing);
            double cosBearing = Math.Cos(mathBearing);
            double sinLaunch = Math.Sin(launchAngle);
            double cosLaunch = Math.Cos(launchAngle);

            // Position at time t: horizontal distance along the bearing plus height under gravity,
            // relative to start.
            T3DVector loc(double t)
            {
                var h = vel * sinLaunch * t - 0.5 * GRAVITATIONAL_CONSTANT * t * t;
                var x = vel * cosLaunch * t;

                return start + new T3DVector(x * cosBearing, x * sinBearing, h);
            }

            // Moves the left bound forward until the path is above ground; if that takes more than
            // one second the ray gives no landing point.
            double left = 0;
            // At t = 0 the point is the collar itself, which counts as not above ground when it
            // sits on or below the surface. The search then steps forward 0.1 s at a time, about
            // ten steps before giving up.
            while (!IsAbove(loc(left), surface, start.Z))
            {
                left += HIRES_TRAJECTORY_TIME_STEP;
                if (left > 1.0)
                    return null;
            }

            // Grows the right bound by 1.5 times until it is below ground; if it passes MAX_TIME
            // (60 s) the ray gives no landing point.
            double right = 5;      // initial guess
            while (IsAbove(loc(right), surface, start.Z))
            {
                // The right bounds tried are 5, 7.5, 11.25, 16.9, 25.3, 38.0 and 57.0 s. The next,
                // 85.4, exceeds 60 and ends the search.
                right *= 1.5;
                if (right > MAX_TIME)
                    return null;
            }
            int c = 0;

            // Each pass halves the window. Example: a 5 s window falls below 0.01 s after 9
            // halvings (5/512 ≈ 0.0098), far inside the 100-step limit.
            do
            {
                // A 0.01 s window is treated as converged; if 100 steps do not reach it, the
                // result is null.
                if (right - left < 0.01)
                    return loc((left + right) / 2.0);

                var mid = (left + right) / 2.0;
                // left always stays above ground and right below it, so the crossing stays inside
                // the window.
                if (IsAbove(loc(mid), surface, start.Z))
                    left = mid;
                else
                    right = mid;
            } while (++c != 100);

            return null;
        }

        /// <summary>
        /// Restores defaults, then reapplies the user settings. HiResolution and the metrics list
        /// keep their current state, since AssignData does not touch them.
        /// </summary>
        public void ResetToDefaults(SPUserSettings settings)
        {
            // Copying from a fresh instance first resets every field to its default; the user
            // settings then override the factors, angles and constant radii.
            AssignData(new FlyrockCalculator());
            SetFromSettings(settings);
        }

        /// <summary>
        /// Sets only K factors, dispersion, blast direction, both safety factors and the constant
        /// radii. Front-row type, direction source, nullable charge inputs and the actual-value
        /// options keep whatever they held.
        /// </summary>
        private void SetFromSettings(SPUserSettings settings)
        {
            _KFactor_Burden = settings.ExclusionZoneSettings.ExclusionKFactorBurden;
            _KFactor_Ejection = settings.ExclusionZoneSettings.ExclusionKFactorEjection;
            _KFactor_Cratering = settings.ExclusionZoneSettings.ExclusionKFactorCratering;
            _DispersionAngle = settings.ExclusionZoneSettings.ExclusionCrateringDispersionAngle;
            _BlastDirection = settings.ExclusionZoneSettings.ExclusionDirectionOfThrow;
            _SafetyFactorPolygon = settings.ExclusionZoneSettings.ExclusionSafetyFactor;
            // One user safety factor drives both polygon and surface.
            _SafetyFactorSurface = settings.ExclusionZoneSettings.ExclusionSafetyFactor;

            _ConstantRadiusRange = settings.ExclusionZoneSettings.ExclusionMaxHorizontalDistance;
            _ConstantRadiusHeight = settings.ExclusionZoneSettings.ExclusionMaxVerticalDistance;
        }

        /// <summary>
        /// Works on a copy, so draping never moves p. The comparison is strict, so a point exactly
        /// on the ground counts as not above.
        /// </summary>
        private static bool IsAbove(T3DVector p, ISurface surface, double defaultElevation)
        {
            // Where the surface has no answer, the point is compared against the collar elevation,
            // as if the ground were flat there.
            var surfacePt = new T3DVector(p);
            if (!surface.DrapePointOnSurface(surfacePt))
                return p.Z > defaultElevation;

            return p.Z > surfacePt.Z;
        }

        /// <summary>
        /// Flat arc of points at the centre's elevation. Example: a π/2 sweep at π/40 gives up to
        /// 21 points, and a full 2π sweep up to 81.
        /// </summary>
        private static List<T3DVector> GetSweepArc
            (T3DVector centre,
                double radius,
                double startAngle, double sweep, double sweepAngleDelta)
        {
            var list = new List<T3DVector>();
            // The end angle is included only when floating-point accumulation lands on it exactly,
            // so a full 2π sweep may lack its closing point. EVPolyline is built closed.
            for (double alpha = startAngle; alpha <= startAngle + sweep; alpha += sweepAngleDelta)
            {
                list.Add(new T3DVector(
                    centre.X + radius * Math.Cos(alpha),
                    centre.Y + radius * Math.Sin(alpha),
                    centre.Z));
            }

            return list;
        }

        /// <summary>
        /// Traces one trajectory per sweep angle and concatenates all samples into one list. A null
        /// surface gives flat-ground tracing down to the collar plane.
        /// </summary>
        private static IEnumerable<T3DVector> GetSweepArcTrajectory(
            T3DVector centre,
            double velocitySquared,
            double safetyFactor,
            double launchAngle,
            double startAngle, double sweep, double sweepAngleDelta, double trajectoryTimeStep, ISurface surface = null)
        {
            var sinLaunchAngle = Math.Sin(launchAngle);
            var cosLaunchAngle = Math.Cos(launchAngle);
            // The velocitySquared arguments are the k²(√m/L)^2.6 terms, so the range v²·sin(2θ)/g
            // scales linearly with the safety factor. Example: a factor of 4 gives four times the
            // range and double the speed.
            var vel = Math.Sqrt(velocitySquared * safetyFactor);

            var list = new List<T3DVector>();
            bool topDown = false;
            // The end test allows the final angle only if the accumulated alpha does not overshoot
            // it.
            for (double alpha = startAngle; alpha <= startAngle + sweep; alpha += sweepAngleDelta)
            {
                list.AddRange(GetSweepArcTrajectoryLocal(centre,
                    sinLaunchAngle, cosLaunchAngle, vel, Math.Sin(alpha), Math.Cos(alpha),
                    trajectoryTimeStep, surface, topDown));
                // Alternating the start between launch and apex keeps the point order of
                // neighbouring rays from running the same way, which feeds the later
                // triangulation.
                topDown = !topDown;
            }

            return list;
        }

        /// <summary>
        /// For each ray, drapes a ring point at the constant range onto the surface. It then solves
        /// for a launch that passes through the given apex and lands at that point's height, and
        /// traces the ray against the surface.
        /// </summary>
        private static IEnumerable<T3DVector> GetSweepArcTrajectorySurface(
            T3DVector centre,
            double safetyFactor,
            double constantRange,
            double constantApex,
            double startAngle, double sweep, double sweepAngleDelta, double trajectoryTimeStep, ISurface surface = null)
        {
            var list = new List<T3DVector>();
            bool topDown = false;

            for (double alpha = startAngle; alpha <= startAngle + sweep; alpha += sweepAngleDelta)
            {
                // Ring point at the constant range along the ray, before its height is taken from
                // the surface.
                T3DVector p = centre + constantRange * new T3DVector(Math.Cos(alpha), Math.Sin(alpha), 0);
                // The ring point takes its elevation from the surface; deltaH below measures the
                // landing height relative to the hole collar.
                surface.DrapePointOnSurface(p);
                
                double apex = constantApex;
                double horizDistance = constantRange;
                var deltaH = p.Z - centre.Z;
                // Example: apex 50, range 100, landing 10 below the collar: √(2500+500) ≈ 54.77,
                // so horizRange = 2·100·(50−54.77)/(−10) ≈ 95.4. Landing 10 above gives √2000 ≈
                // 44.72 and about 105.6.
                double horizRange = horizDistance;

                // The condition apex*apex - apex*deltaH > 0 means deltaH must be below the apex
                // (for a positive apex), otherwise the square root has no real value.
                if (Math.Abs(deltaH) > 0.01 && apex*apex - (apex*deltaH) > 0)
                {
                    // Corrects the horizontal distance for a landing point higher or lower than
                    // the hole, using the parabola through apex height and range; skipped when the
                    // height difference is under 0.01 or the root would be negative or zero, in
                    // which case the flat range is kept.
                    horizRange = 2.0 * horizDistance * (apex - Math.Sqrt((apex * apex) - (apex * deltaH))) / (deltaH);
                }

                // For a parabola with apex height H and range R, tan(launch) = 4H/R. Example: H =
                // 50, R = 100 gives atan(2), about 63.4 degrees.
                double launchAngle = Math.Atan(4 * constantApex / horizRange);

                // Speed squared comes from R = v² sin(2θ)/g with H = R·tanθ/4, so v² = gR²/(8H
                // cos²θ). Example: R = 100, H = 50, θ = atan(2) gives cos²θ = 0.2, so v² =
                // 9.8·10000/(8·50·0.2) = 1225 and v = 35.
                var initialSpeedSquared = GRAVITATIONAL_CONSTANT * Math.Pow(horizRange, 2) /
                                      (8 * constantApex * Math.Pow(Math.Cos(launchAngle), 2));

                // Each ray gets its own launch angle and speed, so rays toward higher ground
                // launch differently from rays toward lower ground.
                var sinLaunchAngle = Math.Sin(launchAngle);
                var cosLaunchAngle = Math.Cos(launchAngle);
                // The safety factor multiplies the speed squared, so distances and heights grow by
                // the factor itself while the speed grows only by its square root.
                var vel = Math.Sqrt(initialSpeedSquared * safetyFactor);

                // The trajectory starts at the collar centre, not at the ring point, and stops
                // where it meets the surface.
                list.AddRange(GetSweepArcTrajectoryLocal(centre,
                    sinLaunchAngle, cosLaunchAngle, vel, Math.Sin(alpha), Math.Cos(alpha),
                    trajectoryTimeStep, surface, topDown));
                topDown = !topDown;
            }

            return list;
        }

        /// <summary>
        /// Samples one ray's path at fixed time steps from the collar or, with startAtTop, from its
        /// apex. The path ends where it drops below the collar plane, or below the surface when one
        /// is given. Sampling stops at 30 s even without a landing.
        /// </summary>
        public static List<T3DVector> GetSweepArcTrajectoryLocal(T3DVector centre, double sinLaunch, double cosLaunch, double vel,
            double sinBearing, double cosBearing, double TrajectoryTimeStep, ISurface surface = null, bool startAtTop = false)
        {
            // Half of FindIntercept's 60 s limit. A path still airborne at 30 s simply ends at its
            // last sample.
            const double MAX_TIME = 30;

            T3DVector loc(double t)
            {
                var x = vel * cosLaunch * t;
                var h = vel * sinLaunch * t - 0.5 * GRAVITATIONAL_CONSTANT * t * t;

                return centre + new T3DVector(x * cosBearing, x * sinBearing, h);
            }

            // Starting at the apex time t = v·sinθ/g keeps only the falling half of the path for
            // this ray.
            double start = startAtTop ? vel * sinLaunch / GRAVITATIONAL_CONSTANT : 0;
            // prevPnt stays null until the first point is kept. Both landing branches check it
            // before stepping back.
            var list = new List<T3DVector>();
            T3DVector prevPnt = null;
            if (surface == null)
            {
                // Flat case: the first sample below the collar ends the path, after adding the
                // interpolated landing point.
                for (double t = start; t < MAX_TIME; t += TrajectoryTimeStep)
                {
                    T3DVector curPos = loc(t);
                    // The test is strict, so the t = 0 collar point itself is kept.
                    if (curPos.Z < centre.Z)
                    {
                        // Interpolates back to the collar elevation so the last point sits on the
                        // launch plane; a near-zero step in height is treated as a steep drop and
                        // no interpolation is done.
                        if (prevPnt != null && Math.Abs(prevPnt.Z - curPos.Z) > 0.001) // assume that if vertical rate of change is very small - we are travelling down rapidly, no need to linear interpolate
                        {
                            // Example: collar at 100, previous sample at 102 and current at 99
                            // give ratio 2/3, two thirds of the way along the last step.
                            double ratio = (centre.Z - prevPnt.Z) / (curPos.Z - prevPnt.Z);
                            list.Add(prevPnt + (ratio) * (curPos - prevPnt));
                        }
                        break;
                    }

                    list.Add(curPos);
                    prevPnt = curPos;
                }
            }
            else
            {
                // Surface case: the landing time is refined by bisection between the last kept
                // sample and the first one below ground.
                double prevT = 0;
                for (double t = start; t < MAX_TIME; t += TrajectoryTimeStep)
                {
                    T3DVector pnt = loc(t);
                    // Hits on the surface during the first second are ignored so the path is not
                    // stopped by ground right next to the collar.
                    if (t > 1 && !IsAbove(pnt, surface, centre.Z))
                    {
                        // With startAtTop the first sample can already be below ground, and there
                        // is no earlier point to bisect from.
                        if (prevPnt == null)
                        {
                            break;
                        }
                        // prevT holds the time of the last kept sample, so the window is one time
                        // step wide.
                        double left = prevT;
                        double right = t;

                        int c = 0;
                        // Bisection between the last point above ground and the first point below
                        // it; it stops at a 0.01 s window or after 100 halvings, and in the second
                        // case nothing is added.
                        do
                        {
                            if (right - left < 0.01)
                            {
                                // The added point lies within 0.005 s of the crossing time found
                                // by the bisection.
                                list.Add(loc((left + right) / 2.0));
                                break;
                            }

                            var mid = (left + right) / 2.0;
                            if (IsAbove(loc(mid), surface, centre.Z))
                                left = mid;
                            else
                                right = mid;
                        } while (++c != 100);
                        // Ends the path after the landing search, whether or not a point was
                        // added.
                        break;
                    }

                    list.Add(pnt);
                    prevPnt = pnt;
                    prevT = t;
                }
            }

            return list;
        }
        /// <summary>
        /// Intercept arc for draped outlines. Example: speed squared 4420 with factor 4 gives
        /// √17680 ≈ 133 m/s along each ray.
        /// </summary>
        private static List<T3DVector> GetSweepArc(T3DVector centre, double velocitySquared, double safetyFactor,
            double launchAngle, ISurface surface,
            double startAngle, double sweep, double sweepAngleDelta)
        {
            var list = new List<T3DVector>();
            var vel = Math.Sqrt(velocitySquared * safetyFactor);

            // Rays that find no ground intercept are dropped, so the arc can have gaps or be
            // empty.
            for (double alpha = startAngle; alpha <= startAngle + sweep; alpha += sweepAngleDelta)
            {
                var p = FindIntercept(centre, alpha, vel, launchAngle, surface);
                if (p != null)
                {
                    list.Add(p);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds one surface for a set of points, each treated as a front-row hole with the
        /// calculator's own charge fields and blast direction. All trajectory points go into one
        /// triangulation. Returns null if nothing was traced.
        /// </summary>
        public EVDelaunay GetExclusionSurface(IEnumerable<T3DVector> coords, CalculationBasis calculationBasis, bool drapeOnSurface = false, ISurface surface = null)
        {
            var list = new List<T3DVector>();
            foreach (var hole in coords)
            {
                // Uses the surface safety factor and the resolution-dependent sweep and time step,
                // unlike the outlines.
                var coordlist = GetExclusionTrajectory(hole, _SafetyFactorSurface,
                    _BlastDirection,
                    _KFactor_Burden, _KFactor_Ejection, _KFactor_Cratering,
                    _ChargeMassPerMetre,
                    _Burden,
                    _StemmingHeight,
                    _LaunchAngle, _DispersionAngle,
                    true,
                    SweepAngleDelta, TrajectoryTimeStep,
                    calculationBasis,
                    drapeOnSurface, surface);

                // Any and AddRange each enumerate the returned sequence, which for the All basis
                // is a lazy concatenation built afresh on each pass.
                if (coordlist.Any())
                    list.AddRange(coordlist);
            }

            // With null inputs on the calculator, every point yields nothing and this returns
            // null.
            if (list.Count == 0)
                return null;

            // Duplicate points are merged with their mean elevation before triangulating.
            var t = new EVDelaunay(list, EVDelaunay.HandleDuplicates.UseAverageZ);
            // Simplified with SIMPLIFY_RADIUS; the result only needs the overall shape.
            return EVDelaunay.SimplifyDelaunay(t, EVDelaunay.SimplifyOptions.None, SIMPLIFY_RADIUS);
        }

        /// <summary>
        /// Per-hole counterpart of the coordinate surface. Each charged hole supplies its own
        /// burden, charge mass, stemming, angle, direction and front-row flag. No metrics or maxima
        /// are produced.
        /// </summary>
        public EVDelaunay GetExclusionSurface(IEnumerable<BaseHole> holes,
            CalculationBasis calculationBasis, bool drapeOnSurface = false, ISurface surface = null)
        {
            double GetHoleDirection(SPHole hole)
            {
                switch (_HoleDirectionSource)
                {
                    case HoleDirectionType.Slice: return hole.SliceDir;
                    case HoleDirectionType.Bearing: return hole.Bearing;
                    case HoleDirectionType.Manual: return _BlastDirection;
                    default: return hole.SliceDir;
                }
            }
            var list = new List<T3DVector>();
            // The explicit SPHole cast throws if any non-SPHole is in the list; the polygon
            // overload filters with OfType instead.
            foreach (SPHole hole in holes.Where(x => !x.Loading.IsEmpty))
            {
                // As in the outline overload, the trackType returned by the burden call feeds the
                // charge-mass lookup next.
                double burden = hole.GetFlyrockBurden(hole.HoleType == _FrontRowHoleType,
                    _UseActualHoleTrack.GetValueOrDefault(),
                    out int trackType);

                var massPerMetre = hole.ChargeMassPerMetre(_UseActualChargeWeight.GetValueOrDefault(), trackType);

                // Stemming is read inline with the same actual-charge option as the charge mass.
                var coordlist = GetExclusionTrajectory(hole.Coords, _SafetyFactorSurface,
                    GetHoleDirection(hole),
                    _KFactor_Burden, _KFactor_Ejection, _KFactor_Cratering,
                    massPerMetre,
                    burden,
                    hole.FlyrockStemmingDepth(_UseActualChargeWeight.GetValueOrDefault()),
                    hole.Angle, _DispersionAngle,
                    hole.HoleType == _FrontRowHoleType,
                    SweepAngleDelta, TrajectoryTimeStep,
                    calculationBasis,
                    drapeOnSurface, surface);

                if (coordlist.Any())
                    list.AddRange(coordlist);
            }

            // Null when no hole is charged or none traced any points.
            if (list.Count == 0)
                return null;

            // The same duplicate handling and simplification radius are used in every surface
            // overload.
            var t = new EVDelaunay(list, EVDelaunay.HandleDuplicates.UseAverageZ);

            // doesn't need to be too smooth, quite often do not have many values to start with, get an idea of overall point though
            return EVDelaunay.SimplifyDelaunay(t, EVDelaunay.SimplifyOptions.None, SIMPLIFY_RADIUS);
        }
        /// <summary>
        /// Constant-radius surface: every point gets the same range and apex, scaled by the surface
        /// safety factor, with no charge data involved.
        /// </summary>
        public EVDelaunay GetExclusionSurface(IEnumerable<T3DVector> coords, bool drapeOnSurface = false, ISurface surface = null)
        {
            // A zero range or height would make atan and the speed divide by zero, so no surface
            // is produced.
            if (_ConstantRadiusRange == 0 || _ConstantRadiusHeight == 0)
                return null;

            var list = new List<T3DVector>();
            foreach (var hole in coords)
            {
                // No emptiness check per point, since the constant trajectories always return a
                // list.
                list.AddRange(GetExclusionTrajectory(hole, _SafetyFactorSurface,
                      _ConstantRadiusRange,
                      _ConstantRadiusHeight,
                      SweepAngleDelta, TrajectoryTimeStep,
                      drapeOnSurface, surface));
            }

            if (list.Count == 0)
                return null;

            var t = new EVDelaunay(list, EVDelaunay.HandleDuplicates.UseAverageZ);

            // doesn't need to be too smooth, quite often do not have many values to start with, get an idea of overall point though
            return EVDelaunay.SimplifyDelaunay(t, EVDelaunay.SimplifyOptions.None, SIMPLIFY_RADIUS);
        }

        #region IXmlSerializable

        /// <summary>
        /// Returning null from GetSchema is the usual practice for IXmlSerializable.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader is cast with as and used without a null check, so it must be an
        /// XmlExtendedReader. Keys are read in the same order WriteXml writes them, so keep the two
        /// methods aligned when adding a key.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var r = reader as XmlExtendedReader;
            // Most reads pass the current field as the fallback, so missing keys keep the defaults
            // or earlier values.
            _FrontRowHoleType = r.ReadInt("HoleType", _FrontRowHoleType);
            // An old single KFactor, when non-zero, overrides all three separate factors read
            // below.
            var kFactor = r.ReadDouble("KFactor", 0);
            // The older non-nullable values are skipped; the "2" keys below carry the nullable
            // values.
            r.SkipValue("StemmingHeight");
            r.SkipValue("LaunchAngle");
            // Dispersion is read between the two skipped keys, matching its position in WriteXml.
            _DispersionAngle = r.ReadDouble("Dispersion", _DispersionAngle);
            r.SkipValue("Burden");
            r.SkipValue("ChargeMassPerMetre");
            _SafetyFactorPolygon = r.ReadDouble("SafetyFactor", _SafetyFactorPolygon);
            _BlastDirection = r.ReadDouble("BlastDirection", _BlastDirection);
            _SafetyFactorSurface = r.ReadDouble("SafetyFactorSurface", _SafetyFactorSurface);

            _UseVerticalDistance = r.ReadBool("UseVerticalDistance", _UseVerticalDistance);
            _ConstantRadiusRange = r.ReadDouble("ConstantRadiusRange", _ConstantRadiusRange);
            _ConstantRadiusHeight = r.ReadDouble("ConstantRadiusHeight", _ConstantRadiusHeight);
            // Read with no fallback, so the stored XML must include this key.
            _HoleDirectionSource = (HoleDirectionType)r.ReadEnum("HoleDirectionSource", typeof(HoleDirectionType));

            // The nullable reads have no fallback, and this one sets the field directly. The
            // setter's pairing with the hole-track option is therefore not applied. That option is
            // read on its own at the end.
            _UseActualChargeWeight = r.ReadNullableBool("UseActualChargeWeight");
            _StemmingHeight = r.ReadNullableDouble("StemmingHeight2");
            _LaunchAngle = r.ReadNullableDouble("LaunchAngle2");
            _Burden = r.ReadNullableDouble("Burden2");
            _ChargeMassPerMetre = r.ReadNullableDouble("ChargeMassPerMetre2");

            // Per-factor keys come after the shared factor was read but before it is applied.
            _KFactor_Burden = r.ReadDouble("KFactorBurden", _KFactor_Burden);
            _KFactor_Ejection = r.ReadDouble("KFactorEjection", _KFactor_Ejection);
            _KFactor_Cratering = r.ReadDouble("KFactorCratering", _KFactor_Cratering);

            // Example: a stored KFactor of 30 replaces all three values just read. A stored 0, or
            // a missing key, keeps them.
            if (kFactor != 0)
            {
                _KFactor_Burden = kFactor;
                _KFactor_Ejection = kFactor;
                _KFactor_Cratering = kFactor;
            }

            // Read last, matching its position as the last key in WriteXml.
            _UseActualHoleTrack = r.ReadNullableBool("UseActualHoleTrack");
        }

        public void WriteXml(XmlWriter writer)
        {
            // Cast with as and used without a null check, so the writer must be an
            // XmlExtendedWriter.
            var w = writer as XmlExtendedWriter;

            w.WriteValue("HoleType", _FrontRowHoleType);
            // Writing 0 means a reader never applies the shared-factor override.
            w.WriteValue("KFactor", 0);
            // The fixed numbers only fill the older non-nullable keys; ReadXml skips them.
            w.WriteValue("StemmingHeight", !_StemmingHeight.HasValue ? 3 : _StemmingHeight.Value);
            w.WriteValue("LaunchAngle", !_LaunchAngle.HasValue ? 0 : _LaunchAngle.Value);
            w.WriteValue("Dispersion", _DispersionAngle);
            w.WriteValue("Burden", !_Burden.HasValue ? 5 : _Burden.Value);
            w.WriteValue("ChargeMassPerMetre", !_ChargeMassPerMetre.HasValue ? 10 : _ChargeMassPerMetre.Value);
            w.WriteValue("SafetyFactor", _SafetyFactorPolygon);
            w.WriteValue("BlastDirection", _BlastDirection);
            w.WriteValue("SafetyFactorSurface", _SafetyFactorSurface);
            w.WriteValue("UseVerticalDistance", _UseVerticalDistance);
            w.WriteValue("ConstantRadiusRange", _ConstantRadiusRange);
            w.WriteValue("ConstantRadiusHeight", _ConstantRadiusHeight);
            // Written through the property, which returns the same field value.
            w.WriteValue("HoleDirectionSource", HoleDirectionSource);
            w.WriteValue("UseActualChargeWeight", _UseActualChargeWeight);
            w.WriteValue("StemmingHeight2", _StemmingHeight);
            w.WriteValue("LaunchAngle2", _LaunchAngle);
            w.WriteValue("Burden2", _Burden);
            w.WriteValue("ChargeMassPerMetre2", _ChargeMassPerMetre);

            w.WriteValue("KFactorBurden", _KFactor_Burden);
            w.WriteValue("KFactorEjection", _KFactor_Ejection);
            w.WriteValue("KFactorCratering", _KFactor_Cratering);

            w.WriteValue("UseActualHoleTrack", _UseActualHoleTrack);
        }

        #endregion

        #region ICloneable
        /// <summary>
        /// Every copied field is a value type, enum or nullable value, so the clone and the source
        /// change independently afterwards.
        /// </summary>
        public object Clone()
        {
            var ret = new FlyrockCalculator();
            ret.AssignData(this);
            return ret;
        }
        #endregion

        #region IAssign

        /// <summary>
        /// Metrics and HiResolution are not copied, so a clone starts with empty metrics and low
        /// resolution.
        /// </summary>
        public void AssignData(object anObj)
        {
            // Both a null argument and a different type fail the as cast and raise the
            // ArgumentException.
            var obj = anObj as FlyrockCalculator;
            if (obj == null)
                throw new ArgumentException("Attempted AssignData from non FlyrockCalculator object");

            // Fields are copied directly, so the UseActualChargeWeight setter's pairing is
            // bypassed and the hole-track option keeps the source's own value.
            _FrontRowHoleType = obj._FrontRowHoleType;
            _StemmingHeight = obj._StemmingHeight;
            _LaunchAngle = obj._LaunchAngle;
            _DispersionAngle = obj._DispersionAngle;
            _Burden = obj._Burden;
            _ChargeMassPerMetre = obj._ChargeMassPerMetre;
            _SafetyFactorPolygon = obj._SafetyFactorPolygon;
            _SafetyFactorSurface = obj._SafetyFactorSurface;
            _BlastDirection = obj._BlastDirection;
            _UseVerticalDistance = obj._UseVerticalDistance;
            _ConstantRadiusRange = obj._ConstantRadiusRange;
            _ConstantRadiusHeight = obj._ConstantRadiusHeight;
            _HoleDirectionSource = obj._HoleDirectionSource;
            _UseActualChargeWeight = obj._UseActualChargeWeight;
            _UseActualHoleTrack = obj._UseActualHoleTrack;
            _KFactor_Burden = obj._KFactor_Burden;
            _KFactor_Ejection = obj._KFactor_Ejection;
            _KFactor_Cratering = obj._KFactor_Cratering;
        }
        #endregion

        /// <summary>
        /// All is the union of the three bases, but the switches match exact values only, so other
        /// combinations produce nothing.
        /// </summary>
        [Flags]
        public enum CalculationBasis
        {
            /// <summary>
            /// Zero. Passing it makes every outline null and every trajectory empty.
            /// </summary>
            None,
            FaceBurst = 1,
            Cratering = 2,
            StemmingEjection = 4,
            All = FaceBurst | Cratering | StemmingEjection
        }

        /// <summary>
        /// Source of each hole's blast direction in the hole-based overloads. The coordinate-based
        /// and centre overloads always use BlastDirection.
        /// </summary>
        public enum HoleDirectionType
        {
            None,
            Slice,
            Bearing,
            Manual
        }
    }
}
