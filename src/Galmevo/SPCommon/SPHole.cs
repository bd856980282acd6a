/*
 * Models one blasthole in a pit-face blast, holding its design geometry and loading alongside
 * measured, actual and tracked history data. Construction runs through InternalCreate, which
 * copies HoleDesignData into the design fields, may drape the collar onto the bench, picks either
 * the hole's loading template or the loading rules, and derives the design grade RL. Queries such
 * as ChargeToe, AutoChargeToe and ChargeMassPerMetre choose between the design Loading and
 * ActualLoading according to the hole's drilled and abandoned state. Edits are recorded in two
 * steps: MarkForSnapshot stores a parameter snapshot in UndoMarkedParameters before a change, and
 * MakeSnapshot or UpdateTracking afterwards writes an entry into _Tracking and marks again. Design
 * defaults, loading rules and the surface manager come from the shared BlastContext.Context, and
 * several members assume Owner is an SPBlast.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using Cosmos.Authentication;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using static Galmevo.SPCommon.Forms.ucFilterAndSearch;
using Galmevo.SPCommon.HoleTracking;
using QuateLio;
using Galmevo.CommonDesign.Interfaces;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// SPHole represents the blastholes on the pit face
    /// </summary>
    [XSerializable]
    public partial class SPHole :
        BaseHole,
        ILoadingRulesHoleData,
        IInitiationRulesHoleData,
        IBlastHoleData,
        IHoleLoading,
        IHoleSnapshotData,
        IHoleParameters,
        IVoronoiHole
    {
        /// <summary>
        /// Both constructors fill every intercept slot with MIN_INTERCEPT, so -1000 is the value a
        /// slot starts with.
        /// </summary>
        public const double MIN_INTERCEPT = -1000.0f;
        public const double MAX_INTERCEPT = 1000.0f;

        private const string UNKNOWN_VALUE = "?";
        private const string UNASSIGNED_TIME = "-";
        private const string UNPROGRAMMED_DET = "?";
        private const string TEXT_SEPARATOR = ",";
        private const string TEXT_SEPARATOR2 = "/";
        public const double EXCEPTION_COLLAR_PROXIMITY = 0.90;

        private const double TOPOFBORETRACK = 3.0;

        // TU 443 (cosmos only)
        private readonly T3DVector _NotionalCoords = new T3DVector(); // cosmos planned coordinates; this value is replaced with dev coords when deviation is imported

        // Cosmos only properties to link a hole to a cosmos database.
        private Guid? _CosmosGuid;

        private int _DipOrder;						// order that diped, 0-n (0 is first)
        private int _LoadingOrder;					// order for firing, 0-n (0 is first) (used for depth factor calc) 
        private bool _PositionOptimized;			// flagged if hole has been relocated

        private bool _UseManualIntercepts; 			// TRUE if user wishes to use manual intercepts
        private double[] _Intercepts = new double[CDDefinitions.MAX_STRATA]; // intercepts data (depths below hole collar)
        private bool[] _ActualIntercepts = new bool[CDDefinitions.MAX_STRATA];
        private bool[] _CosmosIntercepts = new bool[CDDefinitions.MAX_STRATA];
        private int _IgnoreInterceptsAbove;			// this value used for checking muD MPH data, and clearing muD MPH entries

        private SPBoreTrack _Boretrack; 			// borehole track data
        private SPProfile _BaseProfile;			// measured profile calculated from Boretrack data
        private SPProfile _DevProfile;				// deviated profile calculated from measured profile
        private SPHoleAverageData _AverageData;		// "average" information, calculated for a grid during vibration model calcs

        // hole group returned from group calcs
        internal SPHoleGroup _HoleGroup;				//holegroup that current hole belongs

        private string _LastError;					// stores last relevant holelogic error message

        private int _MarkoutDelIndex = -1;			// markout delay index

        private readonly List<SPEncoderLink> _NextEncoderLinks = new List<SPEncoderLink>();	// encoder link to following holes
        private readonly List<SPEncoderLink> _PrevEncoderLinks = new List<SPEncoderLink>();	// encoder link from previous holes
        private SPEbsHoleProperties _EbsHoleProperties = new SPEbsHoleProperties();           // ebs data	

        private readonly int[] _TriLocSeed = new int[CDDefinitions.MAX_STRATA];				// generately random noise for vibration estimation - normalised between -1.0f and 1.0f

        private Classes.SPGammaLog _GammaLog;

        // Loading Flags
        private bool[] _Flags = new bool[4];

        // Tracking
        private HoleLoadingTracking _Tracking = new HoleLoadingTracking();
        /// <summary>
        /// MarkForSnapshot replaces this with a BaseHoleParamsSnapshot of the hole, so it holds the
        /// state as of the most recent mark.
        /// </summary>
        public IHoleParameters UndoMarkedParameters { get; set; }

        private SPCosmosMeasurements _CosmosMeasurements = new SPCosmosMeasurements();
        private MultipleHoleComments _HoleComments = new MultipleHoleComments();

        public string HoleTypeName
        {
            get
            {
                // Owner is cast with 'as', so if it is not an SPBlast the chain throws
                // NullReferenceException; GetHoleType() must also be a valid index into HoleTypes.
                return (Owner as SPBlast).SPDesignData.HoleDefaults.HoleTypes[GetHoleType()].Name;
            }
        }

        public string MaterialTypeName
        {
            get
            {
                // Depends on Owner being an SPBlast and GetMaterialType() being a valid index into
                // MaterialTypes, in the same way as HoleTypeName.
                return (Owner as SPBlast).SPDefaultValues.MaterialTypes[GetMaterialType()];
            }
        }

        public Guid? CosmosGuid
        {
            get { return _CosmosGuid; }
            set { _CosmosGuid = value; }
        }

        public double AverageDepth
        {
            get
            {
                return GetAverageDepth();
            }
        }

        public double AverageBearing
        {
            get
            {
                return GetAverageBearing();
            }
        }

        public double AverageAngle
        {
            get
            {
                return GetAverageAngle();
            }
        }

        public SPHoleAverageData AverageData
        {
            get
            {
                return _AverageData;
            }
        }

        public bool AverageCalculated
        {
            get
            {
                return _AverageData != null;
            }
        }

        public bool ProfileIsCalced
        {
            get { return _ProfileIsCalced; }
            set { _ProfileIsCalced = value; }
        }

        public bool DistToFaceIsCalced
        {
            get { return _DistToFaceIsCalced; }
            set { _DistToFaceIsCalced = value; }
        }

        public int DipOrder
        {
            get { return _DipOrder; }
            set { _DipOrder = value; }
        }

        public int LoadingOrder
        {
            get { return _LoadingOrder; }
            set { _LoadingOrder = value; }
        }

        public SPHoleGroup HoleGroup
        {
            get { return _HoleGroup; }
            // Writes go through SetHoleGroup, whereas internal code that sets _HoleGroup directly
            // skips whatever SetHoleGroup does.
            set { SetHoleGroup(value); }
        }

        public bool UseManualIntercepts
        {
            get { return _UseManualIntercepts; }
            set { _UseManualIntercepts = value; }
        }

        public double[] Intercepts
        {
            // Returns the hole's own array, not a copy, so a caller that writes an element changes
            // the stored intercept; ActualIntercepts and CosmosIntercepts behave the same way.
            get { return _Intercepts; }
        }

        public int IgnoreInterceptsAbove
        {
            get { return _IgnoreInterceptsAbove; }
            set { _IgnoreInterceptsAbove = value; }
        }

        public bool[] ActualIntercepts
        {
            get { return _ActualIntercepts; }
        }

        public bool[] CosmosIntercepts
        {
            get { return _CosmosIntercepts; }
        }

        public bool HasCosmosIntercepts
        {
            // True as soon as at least one stratum is flagged; an all-false array gives false.
            get { return _CosmosIntercepts.Any(x => x); }
        }

        public bool IncompleteActuals
        {
            get { return ActualLoading.IncompleteLoading; }
        }

        public bool HasComments
        {
            // A null comment collection is treated as a count of zero, so this never throws.
            get { return (_HoleComments?.Count ?? 0) > 0; }
        }

        public SPBoreTrack Boretrack
        {
            get { return _Boretrack; }
        }

        public SPProfile BaseProfile
        {
            get { return _BaseProfile; }
        }

        public SPProfile DevProfile
        {
            get { return _DevProfile; }
        }

        public SPGammaLog SPGammaLog
        {
            get { return _GammaLog; }
            set { _GammaLog = value; }
        }

        public BaseGammaLog GammaLog
        {
            get { return _GammaLog; }
        }

        public IEnumerable<IActualInitiatorClass> ActualInitiators
        {
            // Null when _CosmosMeasurements is null, so callers must check before enumerating.
            get { return _CosmosMeasurements?.Initiators; }
        }


        public int RowNum
        {
            get { return GetRowNum(); }
        }

        public int RevRowNum
        {
            get { return GetReverseRowNum(); }
        }

        public double Burden
        {
            get { return GetBurden(); }
        }

        public double Spacing
        {
            get { return GetSpacing(); }
        }

        public double HoleArea
        {
            get { return GetHoleArea(); }
        }

        public double CollarRL
        {
            // Reads the current collar coordinates, not _DesignCoords, so it follows draping and
            // any later relocation.
            get { return _Coords.Z; }
        }

        public int MarkoutDelIndex
        {
            get { return _MarkoutDelIndex; }
            set { _MarkoutDelIndex = value; }
        }

        public bool PositionOptimized
        {
            get { return _PositionOptimized; }
            set { _PositionOptimized = value; }
        }

        public string LastError
        {
            get { return _LastError; }
        }

        public bool[] Flags
        {
            get { return _Flags; }
        }

        public HoleLoadingTracking LoadingTracking
        {
            get { return _Tracking; }
        }

        public SPCosmosMeasurements CosmosMeasurements
        {
            get { return _CosmosMeasurements; }
        }

        public MultipleHoleComments HoleComments
        {
            get { return _HoleComments; }
        }

        public bool IsPotentialMisfire
        {
            get { return _IsPotentialMisfire; }
            set { _IsPotentialMisfire = value; }
        }

        public bool IsAbandoned
        {
            get { return _IsAbandoned; }
            set { _IsAbandoned = value; }
        }

        public bool NotDrilled
        {
            get { return _NotDrilled; }
            set { _NotDrilled = value; }
        }

        public string LoadingRuleName
        {
            get { return Loading.TemplateName; }
        }

        public List<SPEncoderLink> NextEncoderLinks
        {
            get { return _NextEncoderLinks; }
        }

        public List<SPEncoderLink> PrevEncoderLinks
        {
            get { return _PrevEncoderLinks; }
        }

        /// <summary>	Gets or sets EBS hole properties.  </summary>
        /// <value>	EBS hole properties. </value>
        public SPEbsHoleProperties EbsHoleProperties
        {
            get
            {
                return _EbsHoleProperties;
            }
            set
            {
                _EbsHoleProperties = value;
            }
        }

        // NOTE: this is for Cosmos ONLY
        public bool CosmosDisableChangeDesignRules
        {
            get
            {
                // By De Morgan, a is true when any of these holds: the loading was edited by hand,
                // there is at least one stratum, the hole is assumed wet, or a non-Cosmos, MWD or
                // SDOB rule was applied. A packaged explosive in any deck also disables the
                // change; a deck with no explosive counts as not packaged.
                var a = !(!Loading.ManuallyEditted && Loading.StrataCount <= 0 && !AssumeWet && !Loading.NonCosmosRuleApplied
                          && !Loading.MwdRulesApplied && !Loading.SdobRulesApplied);
                return (a ||
                    Loading.Decks.Any(y => y.Explosive?.Packaged ?? false));
            }
        }

        public bool EbsExceptionIsPresent(EbsExceptions exception)
        {
            // LoggingException is read as a bit mask: ExtraHole 1, ExtraDetonator 2,
            // MissingDetontator 4, BlockedHole 8, NotDrilled 16, NoLog 32, Deleted 64. The result
            // is true if any flag requested in exception has its bit set. For example, asking for
            // ExtraHole|NoLog when LoggingException is 32 returns true through the NoLog test
            // alone.
            return (exception.HasFlag(EbsExceptions.ExtraHole) && (LoggingException & 1) != 0) ||
                   (exception.HasFlag(EbsExceptions.ExtraDetonator) && (LoggingException & 2) != 0) ||
                   (exception.HasFlag(EbsExceptions.MissingDetontator) && (LoggingException & 4) != 0) ||
                   (exception.HasFlag(EbsExceptions.Deleted) && (LoggingException & 64) != 0) ||
                   (exception.HasFlag(EbsExceptions.BlockedHole) && (LoggingException & 8) != 0) ||
                   (exception.HasFlag(EbsExceptions.NotDrilled) && (LoggingException & 16) != 0) ||
                   (exception.HasFlag(EbsExceptions.NoLog) && (LoggingException & 32) != 0);
        }

        public T3DVector ChargeToe
        {
            get
            {
                // An empty design loading, an undrilled hole or an abandoned hole has no charge
                // toe, and null is returned.
                if (Loading.IsEmpty || _NotDrilled || _IsAbandoned) return null;

                // work out the charge toe, with stemming allowed

                var explDeck = Loading.Decks.LastOrDefault(x => x.IsNonExplosive == false);

                // The last deck in the list that is not non-explosive sets the toe. When there is
                // no such deck, the hole's toe point is returned in its place.
                if (explDeck == null) return ToePt;

                return GetPointDownHole(explDeck.DeckEnd, true);
            }
        }

        public T3DVector AutoChargeToe
        {
            get
            {
                // Unlike ChargeToe, this never returns null and falls back to the collar. The
                // empty-loading test comes before the abandoned test, so an abandoned hole with an
                // empty design loading returns the collar even when ActualLoading has decks.
                if (_NotDrilled || Loading.IsEmpty) return Coords;
                if (_IsAbandoned)
                {
                    // For an abandoned hole, the charge toe is taken from what was actually loaded
                    // rather than from the design.
                    var explDeck = ActualLoading.Decks.LastOrDefault(x => x.IsNonExplosive == false);
                    return explDeck == null ? Coords : GetPointDownHole(explDeck.DeckEnd, true);
                }

                var modelDeck = Loading.Decks.LastOrDefault(x => x.IsNonExplosive == false);
                return modelDeck == null ? Coords : GetPointDownHole(modelDeck.DeckEnd, true);
            }
        }

        public T3DVector GetAutoSurfacePoint(SPAutoSurfaceType surface)
        {
            switch (surface)
            {
                case SPAutoSurfaceType.DesignToe:
                    // The design toe is returned whatever the drilled state, unlike the other
                    // cases, which fall back to the collar for undrilled holes.
                    return _DesignToe;
                case SPAutoSurfaceType.BestDipped:
                    if (_NotDrilled) return Coords;
                    return BestDippedToe();
                case SPAutoSurfaceType.BestDrilled:
                    if (_NotDrilled) return Coords;
                    return BestDrillToe();
                case SPAutoSurfaceType.LenDrilled:
                    if (_NotDrilled) return Coords;
                    return FirstLengthToe();
                case SPAutoSurfaceType.Grade:
                    // Grade is the only case here besides the default that gives null, and it does
                    // so for both undrilled and abandoned holes.
                    if (_NotDrilled || _IsAbandoned) return null;
                    return GradePt;
                case SPAutoSurfaceType.ChargeToe:
                    if (_NotDrilled) return Coords;
                    return AutoChargeToe;
                default:
                    return null;
            }
        }

        public int GammaLogHash
        {
            // A hole with no gamma log hashes to 0.
            get { return _GammaLog?.GetHashCode() ?? 0; }
        }

        public SPHole()
        {
            // The parameterless constructor only sets defaults. The other constructors chain to it
            // and then fill in design data through InternalCreate.
            _IsEditableReadOnly = true;

            // defaults
            for (var inx = 0; inx < CDDefinitions.MAX_INTERCEPTS; inx++)
            {
                // The loop is bounded by MAX_INTERCEPTS while the array is sized by MAX_STRATA.
                _Intercepts[inx] = MIN_INTERCEPT;
            }
        }

        public SPHole(T3DVector coords, HoleDesignData data)
            : this()
        {
            // Intercept defaults from this() are applied first, and InternalCreate applies them
            // again before loading design data.
            InternalCreate(coords, data);
        }

        public SPHole(T3DVector coords, HoleDesignData data, Guid guid)
            : this()
        {
            InternalCreate(coords, data);
            // The guid is assigned after InternalCreate, so the caller's value is the one the hole
            // keeps.
            _Guid = guid; // this is used when the check file is imported and the hole gets "broken up"
        }

        private void InternalCreate(T3DVector coords, HoleDesignData data)
        {
            // defaults
            for (var inx = 0; inx < CDDefinitions.MAX_INTERCEPTS; inx++)
            {
                _Intercepts[inx] = MIN_INTERCEPT;
            }

            // The design coordinates are copied from the argument before any draping, so they keep
            // the requested position.
            _DesignCoords = new T3DVector(coords);

            // Bug Id 1769: if the hole is not locked to grid, and is drilled from bench, drape it
            if (QuateLio.SPFeatures.AdvDrilling &&
                !data.MaintainTrack && data.DrillFromBench)
            {
                // Draping happens only when the advanced drilling feature is on, the hole is not
                // held to its track and it is drilled from the bench.
                BlastContext.Context.SurfaceMgr.DrapePointOnBench(_Coords);
            }

            // This copy is taken after the optional drape, so the notional coordinates record the
            // draped collar.
            _NotionalCoords.AssignData(_Coords); // Cosmos planned coordinates

            _DesignLength = data.Length;
            DesignDiameter = data.DrillDiameter;
            // The loading diameter is set before the template is assigned below.
            Loading.Diameter = data.DrillDiameter;

            DesignLength = data.Length;
            DesignAngle = data.Angle;
            DesignSubDrill = data.Subdrill;
            DesignBenchHeight = data.BenchHeight;
            if (data.IsWet)
            {
                _AssumeWet = true;
            }

            Diameter = data.DrillDiameter;
            if (QuateLio.SPFeatures.AdvDrilling)
            {
                DrillMethod = data.DrillMethod;
            }
            // A template is assigned only when the hole does not go through the BDA path and the
            // design data does not ask for rules. BDA holes get their loading from ApplyRules
            // further down.
            if (!BlastContext.Context.SPDesignData.HoleDefaults.UseBDATemplate ||
                !data.IsBDA)
            {
                if (!data.UseRules)
                {

                    Loading.AssignTemplate(
                    data.Loading, this, POINT_TOLERANCE, false);
                }
            }

            if (QuateLio.SPFeatures.AdvDrilling)
            {
                // The design bearing is normalised with LimitAngleRange2PI, while SliceDir below
                // takes the raw data.Bearing.
                DesignBearing = EVVectorLib.LimitAngleRange2PI(data.Bearing);
            }
            SliceDir = data.Bearing;
            DrillFromBench = data.DrillFromBench;
            DrillSurface = data.DrillSurface;

            MaterialType = data.MaterialType;
            HoleType = data.HoleType;
            MaintainTrack = data.MaintainTrack;
            // Diped
            DrillHole();

            // now resolve the grades
            if (DrillMethod != DrillingMethodType.DrillToRL)
            {
                // The grade lies at the vertical depth of (length − subdrill) along the hole's
                // angle from vertical, measured from the passed collar Z rather than any draped Z.
                // For example, Z=100, length 12 and subdrill 1 at angle 0 give 100 − 11·1 = 89; at
                // 0.2 rad, cos ≈ 0.980 gives about 89.22.
                DesignGradeRL = coords.Z -
                                ((DesignLength - DesignSubDrill) * Math.Cos(DesignAngle ?? Angle));
            }
            else
            {
                // When drilling to an RL, the grade is taken from the design data as given.
                DesignGradeRL = data.GradeRL;
            }
            if (BlastContext.Context.SPDesignData.HoleDefaults.UseBDATemplate &&
                data.IsBDA)
            {
                bool deckTooShort, removedForExplosiveValidation;
                // Rules are applied only after DrillHole and the grade RL are resolved, because
                // the stemming and grade calculations depend on them. On success the loading is
                // validated, and excess backfill is trimmed to the hole type's tolerance when
                // backfill is in use.
                if (BlastContext.Context.SPDesignData.LoadingRules.ApplyRules(
                    Loading, this, true, true, out deckTooShort, out removedForExplosiveValidation))
                {//Apply the rule here to trigger stemming and gradeLPS calcs. Make null list at the end.
                    CheckForValidLoadingElseClear(false);
                    if (UseBackfill)
                        Loading.RemoveExcessBackfill(BlastContext.Context.SPDesignData.GetBackfillTolerance(HoleType));
                } //else the actual loading will be cleared by the previous create hole method
            }
        }



        public override bool IsAvailableForVibModels(DesignStateType? designState)
        {
            // An undrilled or abandoned hole is never available. Otherwise, the loading for the
            // requested design state (or the current Loading when none is given) must be
            // available, or the hole must have at least one backward tie.
            var available = (!NotDrilled && !IsAbandoned) &&
                   ((!designState.HasValue ? Loading.IsAvailableForVibModels() : GetDesignStateLoading(designState.Value).IsAvailableForVibModels()) ||
                    BackwardTies.Count > 0);
            return available;
        }

        public override bool HasUpdatedHoleData()
        {
            // Undrilled and abandoned flags count as updated data even when the base class finds
            // none.
            return base.HasUpdatedHoleData() ||
               NotDrilled ||
               IsAbandoned;
        }

        public bool HasActualBlastholeData()
        {
            // Any single drilled or measured value, or boretrack data, is enough to count as
            // actual blasthole data.
            return DrilledCoords != null || DrilledToe != null ||
                DrilledLength != null || DrilledAngle != null || DrilledBearing != null ||
                MeasuredLength != null || HasBoretrakData();
        }

        public bool HasActualData()
        {
            // Actual loading also counts, on top of everything HasUpdatedHoleData reports.
            return !ActualLoading.IsEmpty || HasUpdatedHoleData();
        }

        public bool HasActualInitiators()
        {
            // Only these five initiator types count. When _CosmosMeasurements is null the result
            // is false.
            return _CosmosMeasurements?.Initiators.Any(x =>
                x.InitiatorType == ActualInitiatorType.Contamination ||
                x.InitiatorType == ActualInitiatorType.Elanium ||
                x.InitiatorType == ActualInitiatorType.Modified ||
                x.InitiatorType == ActualInitiatorType.Pentex ||
                x.InitiatorType == ActualInitiatorType.Detnet) ?? false;
        }

        public override void UpdateConsumption(RMConsumption consumption, LoadingStateType loadingState = LoadingStateType.Design)
        {
            base.UpdateConsumption(consumption, loadingState);
            // Measured consumption is added only for actual states. Design-state consumption comes
            // from the base class alone.
            if (loadingState == LoadingStateType.Actual || loadingState == LoadingStateType.WetActual)
            {
                _CosmosMeasurements.UpdateConsumption(consumption);
            }
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            // Both loops run from the end, so the indices stay valid if DeleteOnly takes the link
            // out of these lists while looping.
            for (var i = _NextEncoderLinks.Count - 1; i >= 0; i--)
            {
                _NextEncoderLinks[i].DeleteOnly(withUndo, massive);
            }
            for (var i = _PrevEncoderLinks.Count - 1; i >= 0; i--)
            {
                _PrevEncoderLinks[i].DeleteOnly(withUndo, massive);
            }

            // Volume and markout results are invalidated before the base delete runs.
            Owner.Invalidate(SPInvalidationSet.INVLD_VOLUME_CALC);
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);

            return base.Delete(withUndo, massive);
        }

        public override double ChargeMassPerMetre(bool useActuals, int deckInx)
        {
            double rtnVal;
            double length;
            double weight;
            // Gives weight per metre for one deck of the given loading. A deck shorter than one
            // metre returns its whole weight, so 10 kg in 0.5 m gives 10, the same as 40 kg in 4
            // m. deckInx must be a valid index into that loading's Decks.
            double cmpm(HoleLoading loading)
            {
                // An air deck is assigned the larger per-metre weight of the decks directly next
                // to it, and 0 when neither neighbour has length. For example, neighbours of 20
                // kg/4 m and 6 kg/0.5 m give max(5, 6) = 6.
                if (loading.Decks[deckInx].Explosive.IsAir())
                {
                    // weight is zero or close to it, so get the weight per length of the adjacent decks
                    // if no deck above or below, then pwc should be 0.
                    var deckBelows = 0d;
                    if (deckInx > 0 && loading.Decks[deckInx - 1].Length > 0f)
                    {
                        deckBelows = loading.Decks[deckInx - 1].Length < 1
                            ? loading.Decks[deckInx - 1].Weight
                            : loading.Decks[deckInx - 1].Weight / loading.Decks[deckInx - 1].Length;
                    }

                    if (deckInx < loading.Decks.Count - 1 && loading.Decks[deckInx + 1].Length > 0f)
                    {
                        var deckBelowb = loading.Decks[deckInx + 1].Length < 1
                            ? loading.Decks[deckInx + 1].Weight
                            : loading.Decks[deckInx + 1].Weight / loading.Decks[deckInx + 1].Length;
                        deckBelows = Math.Max(deckBelows, deckBelowb);
                    }

                    return deckBelows;
                }

                // A packaged explosive with a nonzero pack length is worked out from the pack
                // weight and pack length, and a deck under one metre returns the pack weight
                // itself.
                if (loading.Decks[deckInx].Explosive.Packaged &&
                    loading.Decks[deckInx].Explosive.PackLen != 0)
                {
                    return loading.Decks[deckInx].Length < 1
                        ? loading.Decks[deckInx].Explosive.PackWght
                        : (loading.Decks[deckInx].Explosive.PackWght * MAX_INTERCEPT) /
                        loading.Decks[deckInx].Explosive.PackLen;
                }

                // A zero-length deck returns 0, which also avoids dividing by zero below.
                if (loading.Decks[deckInx].Length == 0) return 0;
                return loading.Decks[deckInx].Length < 1
                    ? loading.Decks[deckInx].Weight
                    : loading.Decks[deckInx].Weight / loading.Decks[deckInx].Length;
            }
            // deckInx of -1 asks for the top charge of the whole hole rather than for a single
            // deck.
            if (deckInx != -1) // get a particular deck
            {
                // The actual deck is used only when actuals are requested, the actual loading has
                // that many decks and the deck is explosive. In every other case the design deck
                // at the same index is used.
                if (useActuals && ActualLoading != null && !ActualLoading.IsEmpty &&
                    deckInx < ActualLoading.NumDecks && !ActualLoading.Decks[deckInx].IsNonExplosive)
                {
                    return cmpm(ActualLoading);
                }
                return cmpm(Loading);
            }

            if (useActuals && ActualLoading != null && !ActualLoading.IsEmpty)
            {
                if (ActualLoading.IsTopChargePackaged())
                    return ActualLoading.TopChargeWeightPerMetre();
                length = ActualLoading.LengthTopCharge();
                weight = ActualLoading.WeightTopCharge();
                // If the actual top charge has zero length or zero weight, control falls through
                // to the design loading rather than returning 0.
                if (length != 0 && weight != 0)
                {
                    if (length >= 1)
                    {
                        rtnVal = weight / length;
                    }
                    else
                    {
                        rtnVal = weight;
                    }

                    return rtnVal;
                }
            }

            if (Loading.IsTopChargePackaged())
                return Loading.TopChargeWeightPerMetre();
            length = Loading.LengthTopCharge();
            weight = Loading.WeightTopCharge();
            // The design top charge returns 0 for zero length. As with decks, a charge under one
            // metre returns its weight unscaled.
            if (length == 0) return 0;
            if (length >= 1)
            {
                rtnVal = weight / length;
            }
            else
            {
                rtnVal = weight;
            }

            return rtnVal;
        }

        public override bool GetUseManualIntercepts()
        {
            return _UseManualIntercepts;
        }

        public override bool UpdateTracking(HoleUpdateSource source, string username, DateTime? timestamp, string extra, bool force = false)
        {
            // A missing username is taken from the active login and otherwise becomes "Unknown",
            // so each snapshot has a name.
            if (string.IsNullOrEmpty(username))
            {
                username = CosmosAuthenticator.Instance?.ActiveLogin?.Username;
                if (string.IsNullOrEmpty(username))
                    username = "Unknown";
            }

            // A missing timestamp is taken as the current local time.
            if (timestamp == null)
                timestamp = DateTime.Now;

            return _Tracking.AddSnapShot(this, timestamp.Value, source, username, extra, force);
        }

        // clear all actuals and then include tracking
        public override void ClearActuals()
        {
            // Measurement lists are cleared here but Initiators are kept, unlike the options
            // overload with the Tracking flag.
            base.ClearActuals();
            _Tracking.ClearActuals();
            if (_CosmosMeasurements != null)
            {
                _CosmosMeasurements.HoleMeasurements.Clear();
                _CosmosMeasurements.DeckMeasurements.Clear();
            }
        }

        public override void ClearActuals(ClearActualsOptions options)
        {
            // Parameters are marked before anything is cleared, so the snapshot taken at the end
            // has the pre-clear state to pair with.
            MarkForSnapshot();
            if (options.HasFlag(ClearActualsOptions.Tracking))
            {
                _Tracking.ClearActuals();
            }
            if (_CosmosMeasurements != null)
            {
                _CosmosMeasurements.HoleMeasurements.Clear();
                _CosmosMeasurements.DeckMeasurements.Clear();
                if (options.HasFlag(ClearActualsOptions.Tracking))
                {
                    // Initiators are removed only when tracking is being cleared as well.
                    _CosmosMeasurements.Initiators.Clear();
                }
            }
            base.ClearActuals(options);
            // The clear is recorded as a user update, and the hole is then marked again through
            // MakeSnapshot.
            MakeSnapshot(HoleUpdateSource.User, null, null, null);
        }

        public override void MarkEdit()
        {
            base.MarkEdit();
            MarkForSnapshot();
        }

        // mark for snap shot logging
        public override void MarkForSnapshot()
        {
            // Call this before changing the hole. Each call overwrites the previous mark.
            UndoMarkedParameters = new BaseHoleParamsSnapshot(this);
        }

        // this is called after the amendment has been made
        public override bool MakeSnapshot(HoleUpdateSource source, string username = null, DateTime? timestamp = null, string extra = null, bool force = false)
        {
            // Tracking is written first, and the mark is then refreshed, so the next edit is
            // measured from the state just recorded.
            var r = UpdateTracking(source, username, timestamp, extra, force);
            MarkForSnapshot();
            return r;
        }

        protected override void TransformMoveSnapshots(T3DTransform trans)
        {
            // Stored snapshots are moved with the same transform as the hole, so their coordinates
            // stay aligned with it.
            foreach (var snapshot in _Tracking.Snapshots)
            {
                snapshot.TransformMove(trans);
            }
        }

        // add a snap-shot of the current state of user changes..
        public override void AddUserSnapShot(string extra)
        {
            // Uses the same username fallback as UpdateTracking, but always stamps the current
            // time and never forces the snapshot.
            var username = CosmosAuthenticator.Instance?.ActiveLogin?.Username;
            if (string.IsNullOrEmpty(username))
                username = "Unknown";

            var timestamp = DateTime.Now;
            _Tracking.AddSnapShot(this, timestamp, HoleUpdateSource.User, username, extra, false);
            MarkForSnapshot();
        }

        public override void AddDesignLengthUpdate(HoleUpdateSource source, string extra)
        {
            var username = CosmosAuthenticator.Instance?.ActiveLogin?.Username;
            if (string.IsNullOrEmpty(username))
                username = "Unknown";

            var timestamp = DateTime.Now;
            // The design snapshot is forced, unlike user snapshots.
            _Tracking.AddDesignSnapShot(this, timestamp, source, username, extra, true);

            // MODIFY THE LAST HISTORY SNAPSHOT TO HAVE THE UPDATED COORDINATES
            var lastSnap = _Tracking.Snapshots.LastOrDefault();
            // The last snapshot in the history is given the collar and toe of the design state
            // returned by GetDesignState(1), unless the two are the same object.
            var designSnap = _Tracking.GetDesignState(1);
            if (lastSnap != null && designSnap != null && lastSnap != designSnap)
            {
                lastSnap.Coords.AssignData(designSnap.Coords);
                lastSnap.ToePt.AssignData(designSnap.ToePt);
            }

            MarkForSnapshot();//Adding this, to support SitePlan UndoRedoCutHoleAction to work FIXED BUG : 5096 - New BUG : 992316
        }

        // get all available final (non intermediate) loadings
        public override IEnumerable<ISnapshot> AvailableFinalLoadings()
        {
            // Each of these three methods passes straight through to the matching history query on
            // _Tracking.
            return _Tracking.GetFinalHistory();
        }

        public override IEnumerable<ISnapshot> AvailableDesignLoadings()
        {
            return _Tracking.GetDesignHistory();
        }

        public override IEnumerable<ISnapshot> AvailableUpdatedLoadings()
        {
            return _Tracking.GetUpdatedHistory();
        }

        public override T3DVector GetOldDesignCoords()
        {
            // In Design mode the live coordinate object is returned, not a copy, so changes to it
            // move the hole.
            if (DesignMode == DesignModeType.Design) return _Coords; // return current, if no new design mode is set
            var lastSnap = _Tracking.Snapshots.Where(s => s.DesignMode == DesignModeType.Design).LastOrDefault(); // last snapshot originally designed
            // Otherwise a clone of the collar from the latest Design-mode snapshot is returned,
            // with the base result used when there is none.
            return lastSnap?.Coords.Clone() as T3DVector ?? base.GetOldDesignCoords();
        }

        public override HoleLoading LastActiveLoading()
        {
            // active iff not abandoned or not drilled
            if (IsAbandoned || NotDrilled)
            {
                // For an abandoned or undrilled hole, the last active tracked loading (or
                // FinalLoading when there is none) is cloned, so callers cannot change the stored
                // one.
                return (HoleLoading)(_Tracking.GetLastActiveLoading() ?? FinalLoading).Clone();
            }
            // For an active hole, FinalLoading itself is returned without cloning.
            return FinalLoading;
        }

    } // end of class


}
