/*
 * Holds one blast hole's design, drilled and measured geometry, its water and temperature
 * readings, and its design, template and actual loadings, and works out in-hole firing times from
 * them. UpdateBestAvailableData is the central step: it takes measured, then drilled, then design
 * values for collar, diameter, angle, bearing and length, derives backfill and adjusted design
 * length, rebuilds toe points, keeps _Loading in step and sets DesignMode. DrillHole first adjusts
 * the design collar and derives design length or grade from the drilling method, then calls it.
 * CalcInholeTiming groups loading decks into charges, times each initiation point through
 * SetInitPt, then adds the hole's own times in UpdateChargeFiringTimes. ReadXml and WriteXml must
 * keep the same key order, legacy keys included.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Calnoza;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.RMLibrary;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Classes;

namespace Galmevo.CommonDesign
{
    /// <summary> 
    /// A generic hole object containing all the programmable attributes.
    /// </summary>
    [XSerializable]
    abstract public partial class BaseHole : BaseNode, IHoleLoading, ICoordinateList
    {
        /// <summary>
        /// Logger flag codes matched against each EBS initiation point's IkonFlag in
        /// UpdateLoggingExceptions. Several of them are also OR-ed into LoggingException there as
        /// bit values, so changing a number changes both the matching and the stored bits.
        /// </summary>
        public const int FLAG_OK = 0;
        public const int FLAG_BLOCKAGE = 16;
        public const int FLAG_NOHOLE = 17;
        public const int FLAG_MISSING = 18;
        public const int FLAG_NOLOG = 19;
        public const int FLAG_DELETED = 20;
        public const int FLAG_NOTLOGGED2 = 21;
        public const int FLAG_EXTRADET = 32;
        public const int FLAG_EXTRAHOLE = 33;
        public const int FLAG_NOTLOGGED = 255;
        public const int FLAG_EXTRADETMISSING = 8;
        public const int FLAG_EXTRAHOLEMISSING = 9;
        public const int FLAG_NOPROG = 254;
        public const int FLAG_NOTDRILLED = 48;
        public const int FLAG_CANNOTLOG = 49;
        /// <summary>
        /// Written to the legacy "Temperature" XML value when _Temperature is null, and mapped back
        /// to null by ReadXml. When the nullable design block is present, the later "Temperature2"
        /// value replaces whatever that legacy read produced.
        /// </summary>
        public const double UNKNOWN_TEMPERATURE = -300;

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public BaseHole()
        {
            // Each new hole gets its own Guid. AssignData and ReadXml overwrite it, so copies and
            // loaded holes keep the source identity.
            _Guid = Guid.NewGuid();
            // New holes start in Design mode. UpdateBestAvailableData moves them to Updated or
            // Actual once drill, dip or charging data arrive.
            _DesignMode = DesignModeType.Design;
            // Null temperature means "not measured". HasUpdatedHoleData treats any non-null value
            // as updated data.
            _Temperature = null;
            // Floor surface index used by DrillToFloor in DrillHole. ReadXml uses the same default
            // of 1 when the key is absent.
            _DrillSurface = 1;

            // Filled by Link and AfterLoad of holes whose RedrillOf points at this hole, and
            // emptied again by their Unlink.
            _Redrills = new List<BaseHole>();
            // Starts valid. HoleDataUpdated clears the flag and RuleApplied sets it again; it is
            // persisted under the "RuleInvalid" key.
            _LoadingRuleValid = true;
        }
        #endregion Constructor

        /// <summary>
        /// The base version returns the current collar. AfterLoad uses it to seed _DesignCoords for
        /// files without the nullable design block.
        /// </summary>
        public virtual Galmevo.EVLibrary.T3DVector GetOldDesignCoords()
        {
            return _Coords;
        }
        /// <summary>
        /// When set, TransformMove returns without moving the hole. ResetDesignTrack, both
        /// ClearActuals overloads and UpdateBestAvailableData (when no updated data exist) clear
        /// it.
        /// </summary>
        protected bool _CollarLocked;
        /// <summary>
        /// Redrill sequence number. GetRedrillId takes the highest value among this hole's redrills
        /// and adds one.
        /// </summary>
        private int _RedrillNum;
        /// <summary>
        /// Parent hole when this hole is a redrill. It is set through SetRedrillOf so that the
        /// parent's ReDrills list stays consistent.
        /// </summary>
        private BaseHole _RedrillOf;
        private List<BaseHole> _Redrills;
        private bool _CollarFixedToBench;
        /// <summary>
        /// Guid read from the legacy "RedrillOf" key. WriteXml always writes null there and stores
        /// the parent object under "Redrill" instead.
        /// </summary>
        public Guid? _OldRedrill;
        /// <summary>
        /// Verify accepts 0..PI. ReadXml clamps negative stored values to 0, and CalcToePoints uses
        /// cos of this angle for the vertical drop, so 0 points straight down.
        /// </summary>
        private double _Angle;								 //Vertical angle in radians
        /// <summary>
        /// SetBearing keeps it in 0..2PI. CalcToePoints puts sin(bearing) on X and cos(bearing) on
        /// Y, so a bearing of 0 points along +Y and PI/2 along +X.
        /// </summary>
        private double _Bearing;							 //Horizontal angle in radians
        /// <summary>
        /// Best available length. SetLength and UpdateBestAvailableData keep it at least 0.1 and
        /// copy it into _Loading.Length, which Verify expects to match within 0.1.
        /// </summary>
        private double _Length;								 //Desired or nominal length in meters
        /// <summary>
        /// Follows the bearing while the hole is in design state (SetBearing, SetDesignBearing),
        /// and follows the row direction in TransformMove. Verify accepts -2PI..2PI.
        /// </summary>
        private double _SliceDir;                           //ABB Hole Slice line
        /// <summary>
        /// ReadXml replaces this with the "UseNullableDesign" value, defaulting to false when the
        /// key is missing. AfterLoad then rebuilds design and drilled values from the current ones
        /// for such files.
        /// </summary>
        protected bool _HasNullableDesign = true;   //needed for compatibility - temp solution
        #region Design Properties
        /// <summary>
        /// Design values are nullable. A null input makes CalcToePoints, DrillHole and the Modify
        /// methods skip the calculation that needs it.
        /// </summary>
        protected double? _DesignLength;
        public double? _DesignDiameter;
        /// <summary>
        /// MoveHole and the Modify methods change this collar, and UpdateBestAvailableData copies
        /// it into _Coords only when no measured or drilled collar exists.
        /// </summary>
        protected T3DVector _DesignCoords;
        /// <summary>
        /// Computed only by CalcToePoints and set to null unless design coords, length, angle and
        /// bearing are all present.
        /// </summary>
        protected T3DVector _DesignToe;
        private string _DesignComment;
        private double? _DesignAngle;
        private double? _DesignBearing;
        private double? _DesignGradeRL;
        private double? _DesignSubDrill;
        private double? _DesignBenchHeight;
        /// <summary>
        /// UpdateBestAvailableData sets it to |(drilled collar Z - design toe Z) / cos(angle)|. For
        /// example, a drilled collar at 100, a design toe at 88 and a vertical hole give 12. It is
        /// null when either input is missing.
        /// </summary>
        private double? _AdjustedDesignLength;  //Design Length adjusted to toeRL if avail.  Used for tracking and loading calc
        #endregion

        #region Drill Data
        /// <summary>
        /// Values reported from drilling. In UpdateBestAvailableData they win over design values
        /// but lose to measured ones.
        /// </summary>
        protected T3DVector _DrilledCoords;
        protected T3DVector _DrilledToe;
        protected double? _DrilledAngle;
        protected double? _DrilledBearing;
        protected double? _DrilledDiameter;
        /// <summary>
        /// A non-null drilled length takes the hole out of design state (HoleInDesignState)
        /// together with a measured length.
        /// </summary>
        protected double? _DrilledLength;
        #endregion

        #region Measured Hole Properties
        /// <summary>
        /// Measured values have the highest priority in UpdateBestAvailableData. A measured or
        /// drilled collar also blocks Move and stops AfterMove from copying the collar back into
        /// the design.
        /// </summary>
        protected T3DVector _MeasuredCoords;
        /// <summary>
        /// Stored as given by SetMeasuredBearing. ReadXml limits the stored value to 0..2PI.
        /// </summary>
        protected double? _MeasuredBearing;					//Bearing of hole in Radians. positive from X axis.
        protected double? _MeasuredAngle;                   //AccurateAngle of hole. 0== vertical, pi/2 == horizontal
        protected T3DVector _MeasuredToe;                    //location of point at bottom of hole.
        /// <summary>
        /// Dipped length. SetDipLength keeps it at least 0.1 and records the first reading in
        /// _FirstLength.
        /// </summary>
        protected double? _MeasuredLength;
        /// <summary>
        /// Set only once, by the first non-null dip through SetDipLength. Only ClearActuals with
        /// the DipLength option resets it; FirstLengthToe projects it along the current hole track.
        /// </summary>
        protected double? _FirstLength;
        protected double? _MeasuredDiameter;
        protected bool _IsPotentialMisfire;
        /// <summary>
        /// Reset to false by ClearActuals when the Abandoned option is given.
        /// </summary>
        protected bool _IsAbandoned;
        /// <summary>
        /// Reset to false by ClearActuals when the NotDrilled option is given.
        /// </summary>
        protected bool _NotDrilled;
        #endregion Measured Hole Properties

        /// <summary>
        /// Excess of hole length over design (or adjusted design) length, derived in SetLength and
        /// UpdateBestAvailableData. The Backfill getter reports 0 unless this exceeds the
        /// tolerance.
        /// </summary>
        private double _Backfill;			//length of backfill material in the hole (NOT IN SP)
        /// <summary>
        /// Only persisted and copied. The UseBackfill property reads the hole-type default through
        /// GetUseBackfill rather than this field.
        /// </summary>
        private bool _UseBackfill;			//does this hole use Backfill?
        /// <summary>
        /// In DrillHole it selects ProjectPointOnBench along the design angle and bearing instead
        /// of DrapePointOnBench for the design collar.
        /// </summary>
        private bool _MaintainTrack;

        #region Hole Environment
        /// <summary>
        /// The setters clamp it to Length. SetWetSides, SetDepthToWater and ReadXml keep it
        /// exclusive of _DepthToWater and _AssumeWet.
        /// </summary>
        private double? _WetSides;
        /// <summary>
        /// SetTemperature only stores changes larger than 0.1, or changes to or from null, and then
        /// triggers AfterLengthChange.
        /// </summary>
        private double? _Temperature;
        private double? _SpecificEnergy;
        /// <summary>
        /// Depth from the collar down to the water surface. The water amount is Length - depth -
        /// _WaterStart, floored at 0.
        /// </summary>
        private double? _DepthToWater;
        /// <summary>
        /// When set, GetAmtWater and GetAmtWaterEx report 0 water whatever the depth.
        /// </summary>
        private bool _ConflictWaterMeasure;
        /// <summary>
        /// Overrides the measurements: IsWet is true, AmtWater is the full length, and its setters
        /// clear depth to water and wet sides.
        /// </summary>
        protected bool _AssumeWet;
        /// <summary>
        /// Subtracted from the water column. It is reset to 0 whenever _WaterAfter is null while
        /// the water amount is read or set.
        /// </summary>
        protected double _WaterStart;
        /// <summary>
        /// Charge index associated with _WaterStart. While it is null, _WaterStart is forced to 0.
        /// </summary>
        protected int? _WaterAfter;
        #endregion

        #region Drilling Parameters
        /// <summary>
        /// Best available diameter. It is pushed into both _Loading and _ActualLoading only when it
        /// changes by more than 0.1.
        /// </summary>
        private double _DrillDiameter;
        /// <summary>
        /// Chooses which design value DrillHole derives from the others. ReadXml forces
        /// DrillToLength when advanced drilling is off.
        /// </summary>
        private DrillingMethodType _DrillMethod;
        /// <summary>
        /// With a bench surface available and design coords set, DrillHole moves the design collar
        /// onto the bench.
        /// </summary>
        private bool _DrillFromBench;
        /// <summary>
        /// Floor surface index passed to FloorSurfaceAvailable and DrapePointOnFloor. Verify bounds
        /// it by MAX_DRILL_SURFACES + MAX_STRATA.
        /// </summary>
        private int _DrillSurface;
        #endregion

        #region Calculated values within CosmosMgr
        // new additions made in V 4.00.  These are calculated during the CCalcInHoleFiringTiming function, i.e. during a rule application
        // the total number and amount of charges (decks & initiators) are calculated at this time.  Not saved to database, calculate for current hole, and only calculated for the Actual, Final & Updated designs.
        protected int _HoleException;

        /// <summary>
        /// Only stored and returned through HoleFiringState. It is not persisted or copied by
        /// AssignData.
        /// </summary>
        private HoleFiringType _HoleFiringState;
        #endregion Calculated values within CProfile

        /// <summary>
        /// Only stored and returned through HoleFiringOverlap.
        /// </summary>
        private bool _HoleFiringOverlap;
        private bool _Isolated;
        public bool _CosmosPreventReapplyRules;
        /// <summary>
        /// Cleared by Move, TransformMove, MoveHole and the Modify methods, so that profiles are
        /// worked out again after geometry changes.
        /// </summary>
        protected bool _ProfileIsCalced;                    //Signal that floors and profiles are calculated.
        /// <summary>
        /// Cleared together with _ProfileIsCalced whenever the collar, angle, depth, bearing or
        /// slice direction changes.
        /// </summary>
        protected bool _DistToFaceIsCalced;                 //Signal that distance to face calc has been done for rotation.

        #region Firing Time Parameters in Shot Plus holes
        /// <summary>
        /// Output of UpdateChargeFiringTimes: the earliest non-negative charge mean time, or
        /// MAX_FIRING_TIME when no charge qualifies.
        /// </summary>
        private double _FirstFiringTime;
        /// <summary>
        /// Index into _Charges of that earliest charge, or -1 when there is none. GetFiringCharge
        /// reads it after the HasInHoleFiringEvent check.
        /// </summary>
        private int _FirstFiringCharge;
        public double FirstFiringTime { get { return _FirstFiringTime; } }
        public int FirstFiringCharge { get { return _FirstFiringCharge; } }
        #endregion

        #region Save restore information
        /// <summary>
        /// Restore data filled by SaveInitiatorTimes, one slot per initiation point in depth order.
        /// RestoreInitiatorTimes matches slots to points by charge number.
        /// </summary>
        private int[] _SaveInitHorizons;
        private int[] _SaveInitChargeNum;
        private int[] _SaveInitChargeInx;
        /// <summary>
        /// A null value means there is nothing to restore: RestoreInitiatorTimes returns at once,
        /// and ClearInitiatorTimes sets it null. Slots holding EBS_UNDEF_TIME are skipped.
        /// </summary>
        protected double[] _SaveInitTimes;
        private double[] _SaveInitOfs;
        private int[] _SaveInitDecks;
        /// <summary>
        /// Saved per point with the times and written back by RestoreInitiatorTimes when the
        /// point's time is still undefined.
        /// </summary>
        private uint[] _SaveIkonIDs;
        private int[][] _SaveIkonData;
        private int[] _SaveMissingIkon;
        private bool[] _SaveAutoTime;
        private bool[] _SaveEditted;

        /// <summary>
        /// Second set of restore arrays. SaveIkonProperties copies the first set here, and
        /// RestoreIkonProperties puts these back before restoring.
        /// </summary>
        private int[] _SaveInitHorizons2;
        private int[] _SaveInitChargeNum2;
        private int[] _SaveInitChargeInx2;
        private double[] _SaveInitTimes2;
        private double[] _SaveInitOfs2;
        private int[] _SaveInitDecks2;
        private uint[] _SaveIkonIDs2;
        private int[][] _SaveIkonData2;
        private int[] _SaveMissingIkon2;
        private bool[] _SaveAutoTime2;
        private bool[] _SaveEditted2;
        #endregion Save restore information
    }

    abstract public partial class BaseHole
    {
        #region Abstract Methods
        public abstract bool IsFindable();

        public abstract void ShowHistory();

        /// <param name="source"></param>
        /// <param name="username"></param>
        /// <param name="timestamp"></param>
        /// <param name="extra"></param>
        /// <param name="force"></param>
        /// <returns></returns>
        public abstract bool MakeSnapshot(HoleUpdateSource source, string username = null, DateTime? timestamp = null, string extra = null, bool force = false);

        /// <summary>
        /// TransformMove calls this with the same transform it applies to the collar, so stored
        /// snapshots move with the hole.
        /// </summary>
        protected abstract void TransformMoveSnapshots(T3DTransform trans);

        /// <summary>
        /// GetHoleDiaJpegStream encodes the returned bitmap and returns null when this returns
        /// null.
        /// </summary>
        public abstract System.Drawing.Bitmap GetHoleDiagramBitmapStream(int aheight, int awidth, LoadingChartPrefs chartPrefs);

        public abstract TextBlock GetExceptionLegendText(Color foreColor, Color backColor, int mode, int submode);
        public abstract Color ExceptionColour(int exceptionMode);

        public abstract void ClearHoleException();

        public abstract void SetHoleException(int exceptionType, int submode);
        #endregion
    }

    abstract public partial class BaseHole
    {
        #region Public Properties

        //The Id. User can set this ouside of spdrill by bulk load. Used in bulkload geometry as the collar identifier.
        private string _HoleID = "";
        //Unique Id or for links to SPData.    
        public Guid? HoleGuid { get; set; }
        /// <summary>
        /// HoleID used in the application
        /// </summary>
        public string HoleID { get { return _HoleID; } set { _HoleID = value.ToUpper(); } }
        /// <summary>
        /// The external system identifier for this hole.
        /// </summary>
        private string _ExternalID = "";
        /// <summary>
        /// Stored as given, unlike HoleID, whose setter upper-cases the value.
        /// </summary>
        public string ExternalID { get { return _ExternalID; } set { _ExternalID = value; } }

        /// <summary>
        /// Flag used by spdrill callibrate to Cosmos to tage holes in the Cosmos cloud not in spdrill. Obsolete.
        /// </summary>
        public bool Isolated { get { return _Isolated; } set { _Isolated = value; } }

        //The type of the hole such as the type of row in the blastplan
        private int _HoleType;
        /// <summary>
        /// Index into HoleDefaults and the tolerance lookups (backfill, redrill, wet hole). Verify
        /// rejects values outside 0..MAX_HOLE_TYPES-1, and IsFrontRowHole treats 0 as the front
        /// row.
        /// </summary>
        public int HoleType { get { return _HoleType; } set { _HoleType = value; } }

        //The rock material type of the hole.
        private int _MaterialType;
        /// <summary>
        /// Verify rejects values outside 0..MAX_MATERIAL_TYPES-1.
        /// </summary>
        public int MaterialType { get { return _MaterialType; } set { _MaterialType = value; } }

        //Automatic design comment such as "Rule applied R1.1 FRONT ROW".
        private string _Comment = "";
        /// <summary>
        /// Cleared by both ClearActuals overloads (the options overload only with the Comments
        /// flag).
        /// </summary>
        public string Comment { get { return _Comment; } set { _Comment = value; } }

        //Loading comment from 1.3 data.
        private string _LoadingComment = "";
        public string LoadingComment { get { return _LoadingComment; } set { _LoadingComment = value; } }



        /// <summary>
        /// The setter goes through SetAngle, which keeps _Loading.Angle equal to the hole angle.
        /// </summary>
        public double Angle
        {
            get { return _Angle; }
            set { SetAngle(value); }
        }

        /// <summary>
        /// The setter normalises into 0..2PI. For example, -0.5 becomes about 5.783, and in design
        /// state the slice direction follows.
        /// </summary>
        public double Bearing
        {
            get { return _Bearing; }
            set { SetBearing(value); }
        }

        /// <summary>
        /// The setter goes through SetLength, which clamps the value, syncs the loading length and
        /// works out backfill.
        /// </summary>
        public double Length
        {
            get { return _Length; }
            set { SetLength(value); }
        }

        private DesignModeType _DesignMode;
        /// <summary>
        /// SetDesignMode only assigns. EnterUpdatedMode and EnterActualsMode also write the field
        /// directly.
        /// </summary>
        public DesignModeType DesignMode
        {
            get { return _DesignMode; }
            set { SetDesignMode(value); }
        }

        /// <summary>
        /// The setter calls the virtual SetSliceDir, which limits the angle and invalidates the
        /// owner's markout.
        /// </summary>
        public double SliceDir
        {
            get { return _SliceDir; }
            set { SetSliceDir(value); }
        }

        /// <summary>
        /// The setter clamps non-null values below 0.1 up to 0.1; null is kept.
        /// </summary>
        public double? DesignLength
        {
            get { return _DesignLength; }
            set { SetDesignLength(value); }
        }

        /// <summary>
        /// Set directly. It reaches _DrillDiameter only through UpdateBestAvailableData, and only
        /// when no measured or drilled diameter exists.
        /// </summary>
        public double? DesignDiameter
        {
            get { return _DesignDiameter; }
            set { _DesignDiameter = value; }
        }

        /// <summary>
        /// Set directly with no range check. ModifyAngle clamps its own changes at 0.
        /// </summary>
        public double? DesignAngle
        {
            get { return _DesignAngle; }
            set { _DesignAngle = value; }
        }

        /// <summary>
        /// The setter stores the value unnormalised, and in design state also copies it into the
        /// slice direction.
        /// </summary>
        public double? DesignBearing
        {
            get { return _DesignBearing; }
            set { SetDesignBearing(value); }
        }

        /// <summary>
        /// The setter assigns the reference. SetCommonValues instead copies values into an existing
        /// vector.
        /// </summary>
        public T3DVector DesignCoords
        {
            get { return _DesignCoords; }
            set { _DesignCoords = value; }
        }

        /// <summary>
        /// Read-only. CalcToePoints rebuilds it, or sets it to null, whenever toe points are worked
        /// out.
        /// </summary>
        public T3DVector DesignToe
        {
            get { return _DesignToe; }
        }

        /// <summary>
        /// Normally set by UpdateBestAvailableData. When not null and the setting is enabled,
        /// backfill and redrill metrics compare against it instead of DesignLength.
        /// </summary>
        public double? AdjustedDesignLength
        {
            get { return _AdjustedDesignLength; }
            set { _AdjustedDesignLength = value; }
        }

        public double? DesignSubDrill
        {
            get { return _DesignSubDrill; }
            set { _DesignSubDrill = value; }
        }

        public double? DesignBenchHeight
        {
            get { return _DesignBenchHeight; }
            set { _DesignBenchHeight = value; }
        }

        /// <summary>
        /// When set, CalcToePoints projects the grade point to this elevation and passes the length
        /// to grade to the loading. DrillHole may rewrite it from the drilling method.
        /// </summary>
        public double? DesignGradeRL
        {
            get { return _DesignGradeRL; }
            set { _DesignGradeRL = value; }
        }

        /// <summary>
        /// The plain setter does not touch Length; SetDrillLength also updates the hole length when
        /// no dip exists.
        /// </summary>
        public double? DrilledLength
        {
            get { return _DrilledLength; }
            set { _DrilledLength = value; }
        }

        public T3DVector DrilledCoords
        {
            get { return _DrilledCoords; }
            set { _DrilledCoords = value; }
        }

        /// <summary>
        /// Can be set directly, or computed by CalcToePoints and CalculateDrillToe.
        /// </summary>
        public T3DVector DrilledToe
        {
            get { return _DrilledToe; }
            set { _DrilledToe = value; }
        }

        public double? DrilledAngle
        {
            get { return _DrilledAngle; }
            set { _DrilledAngle = value; }
        }

        public double? DrilledDiameter
        {
            get { return _DrilledDiameter; }
            set { _DrilledDiameter = value; }
        }

        public double? DrilledBearing
        {
            get { return _DrilledBearing; }
            set { _DrilledBearing = value; }
        }

        /// <summary>
        /// Only copied by AssignData and persisted under "DrillDataUtc".
        /// </summary>
        public DateTime? DrillDataUtc { get; set; }

        /// <summary>
        /// The setter clamps non-null values below 0.01 up to 0.01.
        /// </summary>
        public double? MeasuredDiameter
        {
            get { return _MeasuredDiameter; }
            set { SetActualDiameter(value); }
        }

        /// <summary>
        /// The setter clamps to at least 0.1 and records the first dip.
        /// </summary>
        public double? MeasuredLength
        {
            get { return _MeasuredLength; }
            set { SetDipLength(value); }
        }

        public double? FirstLength
        {
            get { return _FirstLength; }
            set { _FirstLength = value; }
        }

        public T3DVector MeasuredCoords
        {
            get { return _MeasuredCoords; }
            set { _MeasuredCoords = value; }
        }

        public T3DVector MeasuredToe
        {
            get { return _MeasuredToe; }
            set { _MeasuredToe = value; }
        }

        /// <summary>
        /// Stored as given, and preferred over drilled and design bearing in
        /// UpdateBestAvailableData.
        /// </summary>
        public double? MeasuredBearing
        {
            get { return _MeasuredBearing; }
            set { SetMeasuredBearing(value); }
        }

        /// <summary>
        /// Stored as given, and preferred over drilled and design angle in UpdateBestAvailableData.
        /// </summary>
        public double? MeasuredAngle
        {
            get { return _MeasuredAngle; }
            set { SetMeasuredAngle(value); }
        }


        /// <summary>
        /// collar is locked - it is not different to the design position (guaranteed not different to 1mm).
        /// The collars bearing and angle will also get locked if the track is not being maintained.
        /// </summary>
        public bool CollarLocked { get { return _CollarLocked; } set { _CollarLocked = value; } }
        // the adjusted collar backed off the bench. All calcs should assume collars are always this one.
        public bool CollarFixedToBench { get { return _CollarFixedToBench; } set { _CollarFixedToBench = value; } }

        // if this hole was redrilled. May be any of the hole types.
        public int RedrillNum { get { return _RedrillNum; } set { _RedrillNum = value; } }
        /// <summary>
        /// The setter unlinks from the old parent before linking to the new one, so both parents'
        /// ReDrills lists stay consistent.
        /// </summary>
        public BaseHole RedrillOf { get { return _RedrillOf; } set { SetRedrillOf(value); } }
        /// <summary>
        /// True when this hole is a redrill of another hole, not when other holes redrill this one.
        /// </summary>
        public bool IsRedrilled { get { return _RedrillOf != null; } }

        // all of the holes that are a redrill of this guy. When deleted from topology it will remove itself from this list.
        public List<BaseHole> ReDrills { get { return _Redrills; } }

        /// <summary>
        /// The getter hides backfill at or below tolerance through GetBackfill, while the setter
        /// writes the raw field.
        /// </summary>
        public double Backfill
        {
            get { return GetBackfill(); }
            set { _Backfill = value; }
        }

        /// <summary>
        /// Raw backfill, with no tolerance or feature checks.
        /// </summary>
        public double DesignBackfill
        {
            get { return _Backfill; }
            set { _Backfill = value; }
        }

        /// <summary>
        /// Comes from the hole-type defaults for HoleType, not from _UseBackfill.
        /// </summary>
        public bool UseBackfill
        {
            get { return GetUseBackfill(); }
        }

        /// <summary>
        /// Meters of redrill if there is, zero if not found in the [Record/design state)
        /// </summary>
        public double Redrill
        {
            // Redrill metres from GetRedrillMetric, or 0 when the hole is within tolerance.
            get { double redrill; GetRedrillMetric(out redrill); return redrill; }
        }

        /// <summary>
        /// Means that the Internal Collar of this is the same as the toe of to the initial drill.
        /// Not used often, but means that during initial drilll this hole will track onto the other.
        /// </summary>
        public bool MaintainTrack
        {
            // Read by DrillHole to choose bench projection over draping.
            get { return _MaintainTrack; }
            set { _MaintainTrack = value; }
        }

        /// <summary>
        /// The setter clears wet sides and AssumeWet for a non-null value, and recalculates through
        /// AfterLengthChange when the stored depth changes.
        /// </summary>
        public double? DepthToWater
        {
            get
            {
                return _DepthToWater;
            }
            set
            {
                SetDepthToWater(value);
            }
        }

        /// <summary>
        /// The depth to water of the lower section that does not have the new water condition on top
        /// </summary>
        public double? DepthToWaterEx
        {
            // Same field as DepthToWater, but the setter skips AfterLengthChange.
            // ClearAssignedHoleData and HasUpdatedHoleData use this form.
            get
            {
                return _DepthToWater;
            }
            set
            {
                SetDepthToWaterEx(value);
            }
        }

        /// <summary>
        /// A change triggers AfterLengthChange. Setting it true also clears depth to water and wet
        /// sides.
        /// </summary>
        public bool AssumeWet
        {
            get { return _AssumeWet; }
            set { SetAssumeWet(value); }
        }
        /// <summary>
        /// Set the water state of the lower section that does not have the new water condition on top
        /// </summary>
        public bool AssumeWetEx
        {
            // Same as AssumeWet without the recalculation.
            get { return _AssumeWet; }
            set { SetAssumeWetEx(value); }
        }
        /// <summary>
        /// Derived from depth to water and _WaterStart. The setter converts an amount back into a
        /// depth.
        /// </summary>
        public double? AmtWater
        {
            get { return GetAmtWater(); }
            set { SetAmtWater(value); }
        }
        /// <summary>
        /// Set the water state of the lower section that does not have the new water condition on top
        /// </summary>
        public double? AmtWaterEx
        {
            // Like AmtWater, but it ignores AssumeWet and its setter skips recalculation.
            get { return GetAmtWaterEx(); }
            set { SetAmtWaterEx(value); }
        }

        /// <summary>
        /// The setter clamps to Length and resets every depth-to-water field, then recalculates.
        /// </summary>
        public double? WetSides
        {
            get
            {
                return _WetSides;
            }
            set
            {
                SetWetSides(value);
            }
        }

        /// <summary>
        /// The depth to water of the lower section that does not have the new water condition on top
        /// </summary>
        public double? WetSidesEx
        {
            get
            {
                return _WetSides;
            }
            set
            {
                SetWetSidesEx(value);
            }
        }

        /// <summary>
        /// is any compatible/solvory water system/products applicable. Assume wet = true
        /// </summary>
        public bool IsWet { get { return GetIsWet(); } }

        /// <summary>
        /// State from GetWetState. AssumeWet is checked first, then NotMeasured, KnownWater,
        /// WetSides and NoWater.
        /// </summary>
        public WetStateType WetState { get { return GetWetState(); } }

        /// <summary>
        /// if a water measurement has a conflicting prior min (for powercord top leader case) this is set non zero) which makes all subsequent measures suspect since they are now relative
        /// </summary>
        public double WaterStart { get { return _WaterStart; } set { _WaterStart = value; } }
        /// <summary>
        /// is the index of the charge that has the condition on top.
        /// </summary>
        public int? WaterAfter { get { return _WaterAfter; } set { _WaterAfter = value; } }

        /// <summary>
        /// the last measure of huole water depth id confilcting wiht the postprior part of this hole.
        /// </summary>
        public bool WaterConflict {  get { return _ConflictWaterMeasure; } set { _ConflictWaterMeasure = value; } }

        /// <summary>
        /// the temperature of the water in this hole
        /// </summary>
        public double? Temperature
        {
            // The setter ignores changes of 0.1 or less between two non-null values.
            get { return _Temperature; }
            set { SetTemperature(value); }
        }

        public double? SpecificEnergy
        {
            // The setter ignores changes of 0.01 or less; setting null clears without
            // recalculating.
            get { return _SpecificEnergy; }
            set { SetSpecificEnergy(value); }
        }

        /// <summary>
        /// Read by DrillHole to decide which design value to derive.
        /// </summary>
        public DrillingMethodType DrillMethod
        {
            get { return _DrillMethod; }
            set { _DrillMethod = value; }
        }

        public bool DrillFromBench
        {
            get { return _DrillFromBench; }
            set { _DrillFromBench = value; }
        }

        /// <summary>
        /// Benching or bulk surfaces only.
        /// </summary>
        public int DrillSurface { get { return _DrillSurface; } set { _DrillSurface = value; } }

        /// <summary>
        /// Calculated error type. This uses classic programming mode to encapcusulate it.
        /// </summary>
        public int HoleException { get { return _HoleException; } }
        #endregion

        #region Public Functions
        /// <summary>
        /// horizontal angle of the vector on the bench. Stored in radians.
        /// </summary>
        public double HorizontalAngle
        {
            // asin of the X offset of the toe over the hole length. For example, a toe 3 m east on
            // a 6 m hole gives asin(0.5), which is 30 degrees.
            get
            {
                T3DVector vec = ToePt - Coords;

                // Holes shorter than 1 mm return 0 instead of dividing by a near-zero length.
                if (Math.Abs(Length) < 0.001)
                    return 0;
                return Math.Asin((vec.X) / (Length));
            }
        }

        /// <summary>
        /// vertical angle of the vector on the bench
        /// </summary>
        public double VerticalAngle
        {
            // Same construction as HorizontalAngle but with the Y offset. For example, 3 m north
            // on a 6 m hole gives 30 degrees.
            get
            {
                T3DVector vec = ToePt - Coords;

                if (Math.Abs(Length) < 0.001)
                    return 0;
                return Math.Asin((vec.Y) / (Length));
            }
        }


        /// <summary>
        /// Design loading. The property setter copies data into this existing object, while ReadXml
        /// replaces the object.
        /// </summary>
        HoleLoading _Loading = new HoleLoading();
        /// <summary>
        /// The loading stored for this hole from the blasplan database
        /// </summary>
        public HoleLoading Loading { get { return _Loading; } set { _Loading.AssignData(value); } }

        /// <summary>
        /// Template loading. EmptyHole empties it together with the design loading.
        /// </summary>
        HoleLoading _LoadingTemplate = new HoleLoading();
        /// <summary>
        /// the stored template from the database.
        /// </summary>
        public HoleLoading LoadingTemplate { get { return _LoadingTemplate; } set { _LoadingTemplate.AssignData(value); } }

        /// <summary>
        /// Actual loading, typed Actual. When it is not empty, UpdateBestAvailableData puts the
        /// hole in Actual mode.
        /// </summary>
        HoleLoading _ActualLoading = new HoleLoading() { LoadingType = HoleLoadingType.Actual };
        /// <summary>
        /// The id stored loading of this hole component.
        /// </summary>
        public HoleLoading ActualLoading { get { return _ActualLoading; } set { _ActualLoading.AssignData(value); } }

        private bool _LoadingRuleValid;
        /// <summary>
        /// Read-only here; RuleApplied and HoleDataUpdated change it.
        /// </summary>
        public bool LoadingRuleValid { get { return _LoadingRuleValid; } }


        /// <summary>
        /// Copied by AssignData through CopyList, and emptied by ClearAssignedHoleData.
        /// </summary>
        List<FileAttachment> _Attachments = new List<FileAttachment>();
        public List<FileAttachment> Attachments { get { return _Attachments; } }

        #region Calculated Values within CosmosMgr
        /// <summary>
        /// Stored and returned without calculation.
        /// </summary>
        public HoleFiringType HoleFiringState
        {
            get { return _HoleFiringState; }
            set { _HoleFiringState = value; }
        }

        /// <summary>
        /// If this hole is currently overlapping with another one, set true.
        /// </summary>
        public bool HoleFiringOverlap
        {
            get { return _HoleFiringOverlap; }
            set { _HoleFiringOverlap = value; }
        }

        /// <summary>
        /// Written by CalcToePoints. It equals the toe point when no design grade RL is set.
        /// </summary>
        private T3DVector _GradePt = new T3DVector();
        /// <summary>
        /// Grade of the hole.
        /// </summary>
        public T3DVector GradePt
        {
            get { return _GradePt; }
            set { _GradePt.AssignData(value); }
        }

        /// <summary>
        /// The toe of the Design tracking
        /// </summary>
        private T3DVector _ToePt = new T3DVector();
        /// <summary>
        /// The toe of the best-available track, rebuilt by CalcToePoints. Its setter copies values
        /// into this same vector.
        /// </summary>
        public T3DVector ToePt
        {
            get { return _ToePt; }
            set { _ToePt.AssignData(value); }
        }

        /// <summary>
        /// The setter ignores changes of 0.1 or less and otherwise updates both loadings.
        /// </summary>
        public double Diameter
        {
            get { return _DrillDiameter; }
            set { SetDrillDiameter(value); }
        }

        /// <summary>
        /// Design length minus subdrill when both exist, else the current length.
        /// </summary>
        public double Grade
        {
            get { return GetGrade(); }
        }

        /// <summary>
        /// In a double loaded hole, the lower backfill is the stemming in the borehole under the upper part of column. Which may be the primmary backfill
        /// </summary>
        public double LowerBackfill
        {
            // Length of a coal backfill deck at the top index of the loading, capped at Backfill.
            get { return GetBackFill2(); }
        }

        /// <summary>
        /// Each read clones _Loading and joins its decks, so callers get a fresh copy.
        /// </summary>
        public HoleLoading FinalLoading
        {
            get { return GetFinalLoading(); }
        }

        /// <summary>
        /// Parsed from HoleID with SplitHoleID on every read. For example, "AB12" gives row "AB".
        /// </summary>
        public string RowID
        {
            get { return GetRowID(); }
            set { SetRowID(value); }
        }

        /// <summary>
        /// Also parsed on every read. For example, "R10-A3" gives "A3".
        /// </summary>
        public string HoleInRowID
        {
            get { return GetHoleInRowID(); }
            set { SetHoleInRowID(value); }
        }

        /// <summary>
        /// Rebuilt by CalcInholeTiming from _Loading; the array is replaced each time rather than
        /// updated.
        /// </summary>
        ChargeInfo[] _Charges = new ChargeInfo[0];
        /// <summary>
        /// A list of charges for the firing times.
        /// </summary>
        public ChargeInfo[] Charges { get { return _Charges; } }
        /// <summary>
        /// Empty unless DesignMode is Actual and the actual loading has content when
        /// CalcInholeTiming runs.
        /// </summary>
        ChargeInfo[] _ActualCharges = new ChargeInfo[0];
        InitPointInfo[] _InitPoints = new InitPointInfo[0];
        /// <summary>
        /// A list of initpoints for the firing times and to according to the SP forwards or backwards ties.
        /// </summary>
        public InitPointInfo[] InitPoints { get { return _InitPoints; } }
        InitPointInfo[] _ActualInitPoints = new InitPointInfo[0];
        public ChargeInfo[] ActualCharges { get { return _ActualCharges; } }
        public InitPointInfo[] ActualInitPoints { get { return _ActualInitPoints; } }
        #endregion

        /// <summary>
        /// ICoordinateList members come from the virtual GetCoordsList.
        /// </summary>
        public List<T3DVector> CoordsList //implement ICoordinateList
        {
            get { return GetCoordsList(); }
        }
        #endregion

        #region Private and Protected methods & properties

        /// <summary>
        /// Changes the design state
        /// </summary>
        /// <param name="value"></param>
        private void SetDesignMode(DesignModeType value)
        {
            // Only assigns the mode; no mode-change side effects happen here.
            _DesignMode = value;
        }

        //Set the redrill reference of this hole to a previus blasthole. WIll clear any prior one I imagine.
        private void SetRedrillOf(BaseHole value)
        {
            // Unlink removes this hole from the old parent's ReDrills before the field changes.
            // Link then adds it to the new parent and rebinds detonator ties.
            Unlink();
            _RedrillOf = value;
            Link();
        }

        private class DeckCordInfo
        {
            public HoleLoadingDeck Deck { get; set; }
            public double CordTime { get; set; }
            public InitiationPoint FiringPt { get; set; }
        };

        /// <summary>
        /// Override this function to return all coords of this type of hole for a given selection box/topology bounding box etc.
        /// </summary>
        /// <returns></returns>
        protected virtual List<T3DVector> GetCoordsList()
        {
            // Collar and toe by default. Derived hole types override this to give more points for
            // selection and bounds.
            List<T3DVector> lCoordinates = new List<T3DVector>();
            lCoordinates.Add(_Coords);
            lCoordinates.Add(_ToePt);
            return lCoordinates;
        }

        /// <summary>
        /// Calc the in hole location of the shock tube accounting for non uniform detonation.
        /// </summary>
        /// <param name="loading"></param>
        /// <param name="initPoints"></param>
        /// <param name="ipt"></param>
        /// <param name="pts"></param>
        /// <param name="delayAtNode"></param>
        /// <param name="horizonProgramState"></param>
        /// <param name="nodeMean"></param>
        /// <param name="nodeNominal"></param>
        /// <param name="nodeVariance"></param>
        private static void SetInitPt(HoleLoading loading, InitPointInfo[] initPoints, int ipt, IList<InitiationPoint> pts,
            bool delayAtNode, HoleProgramState[] horizonProgramState, ref double nodeMean, ref double nodeNominal, ref double nodeVariance)
        {
            // initPoints and pts share indices, so each InitPointInfo describes the point at the
            // same position in the sorted list.
            InitiationPoint initPt = pts[ipt];
            initPoints[ipt].Depth = initPt.Depth;
            // Charge weight plus primer weight of the initiation point.
            initPoints[ipt].PrimerWeight = initPt.ExplWeight() + initPt.PrimerWeight();
            // Starts true. It is cleared here for points in non-explosive decks, and later in
            // CalcInholeTiming for the earliest-firing point of each charge.
            initPoints[ipt].Safety = true;
            if (initPt.DeckInx < loading.Decks.Count && loading.Decks[initPt.DeckInx].IsNonExplosive)
            {
                initPoints[ipt].Safety = false;
            }
            initPoints[ipt].EBS = false;
            initPoints[ipt].CordInit = false;
            // Reset to defaults before the selector branches, so selector types not listed below
            // end with zero times.
            initPoints[ipt].IkonID = ISResource.EBS_UNDEF_ID;
            initPoints[ipt].NomTime = 0;
            initPoints[ipt].MeanTime = 0;
            initPoints[ipt].Variance = 0;
            initPoints[ipt].ChargeIndex = -1;
            initPoints[ipt].DelayNum = initPt.Selector != null ? initPt.Selector.DelayNumber : "";
            initPoints[ipt].InitPt = initPt;
            // Horizon is 1-based, while horizonProgramState is 0-based. A horizon of 0 is clamped
            // to slot 0.
            int horizon = initPt.Horizon-1;
            if (horizon < 0)
                horizon = 0;
            // The point is auto-timed when its horizon's program state is Auto.
            initPoints[ipt].AutoTime = horizonProgramState[horizon] == HoleProgramState.Auto;

            // No selector, instant and other selectors keep the zero times set above.
            if (initPt.Selector == null || initPt.Selector.ItemType == SelectorType.ISPAL_INSTANT ||
                initPt.Selector.ItemType == SelectorType.ISPAL_OTHER)
            {
                // no action to take ... simply next shocktube out
            }
            else if (initPt.Selector.ItemType == SelectorType.ISPAL_EBS ||
                initPt.Selector.ItemType == SelectorType.ISPAL_WIRELESS)
            {
                // EBS and wireless: the programmed time is both nominal and mean, and the variance
                // comes from a percentage CV of it. For example, ProgramTime 500 with PropCV 0.01
                // gives sd 0.05 and variance 0.0025.
                initPoints[ipt].EBS = true;
                initPoints[ipt].IkonID = initPt.IkonID;
                initPoints[ipt].NomTime = initPt.ProgramTime;
                initPoints[ipt].MeanTime = initPt.ProgramTime;
                initPoints[ipt].Variance = Math.Pow(initPt.ProgramTime * initPt.Selector.DeviceResource.PropCV / 100.0, 2);
                //NB...Is this gauranteed to be over-ridden later for the time-chart used per TZ?
                if (initPoints[ipt].Variance < Math.Pow(initPt.Selector.DeviceResource.PropDel, 2))    //Variance can't be 0 coz its a divisor
                    initPoints[ipt].Variance = Math.Pow(initPt.Selector.DeviceResource.PropDel, 2);
            }
            else if (initPt.Selector.ItemType == SelectorType.ISPAL_GOLDDET)
            {
                // When delayAtNode is set, the surface delay is added into the node totals passed
                // by ref, so it builds up along the tie order. With three dets of Nom1 25 and Nom2
                // 500, the nominal times come out 500, 525 and 550.
                if (delayAtNode)
                {
                    nodeNominal = nodeNominal + initPt.Selector.DeviceResource.Nom1;
                    nodeMean = nodeMean + initPt.Selector.DeviceResource.Mean1;
                    nodeVariance = nodeVariance + Math.Pow(initPt.Selector.DeviceResource.Std1, 2);
                }
                initPoints[ipt].NomTime = nodeNominal + initPt.Selector.DeviceResource.Nom2;
                // Adds propagation along the depth beyond the compensation length. For example,
                // depth 12, compensation 10 and PropDel 0.5 add 1.
                initPoints[ipt].MeanTime = nodeMean + initPt.Selector.DeviceResource.Mean2 +
                    (initPt.Depth - initPt.Selector.CompensationLength) * initPt.Selector.DeviceResource.PropDel;
                // Variance is node variance plus Std2 squared plus the propagation variance over
                // the full depth.
                initPoints[ipt].Variance = nodeVariance + Math.Pow(initPt.Selector.DeviceResource.Std2, 2)
                    + Math.Pow(initPt.Depth * initPt.Selector.DeviceResource.PropDel * initPt.Selector.DeviceResource.PropCV / 100.0, 2);
            }
            else if (initPt.Selector.ItemType == SelectorType.ISPAL_USERDEF ||
                initPt.Selector.ItemType == SelectorType.ISPAL_SIGTUBE ||
                initPt.Selector.ItemType == SelectorType.ISPAL_ELECTRIC)
            {
                // Single-delay devices take Nom1 as nominal; no node delay is added.
                initPoints[ipt].NomTime = initPt.Selector.DeviceResource.Nom1;
                // Signal tube uses the compensation length like gold dets. The other two multiply
                // the full depth by the selector's PropagationDelay.
                if (initPt.Selector.ItemType == SelectorType.ISPAL_SIGTUBE)
                {
                    initPoints[ipt].MeanTime = initPt.Selector.DeviceResource.Mean1 +
                        (initPt.Depth - initPt.Selector.CompensationLength) * initPt.Selector.DeviceResource.PropDel;
                }
                else
                {
                    initPoints[ipt].MeanTime = initPt.Selector.DeviceResource.Mean1 + initPt.Depth * initPt.Selector.PropagationDelay;
                }
                initPoints[ipt].Variance = Math.Pow(initPt.Selector.DeviceResource.Std1, 2) +
                    Math.Pow(initPt.Depth * initPt.Selector.DeviceResource.PropDel * initPt.Selector.DeviceResource.PropCV / 100.0, 2);
            }
            else if (initPt.Selector.ItemType == SelectorType.ISPAL_CORD)
            {
                // Cord-initiated points start undefined. The cord tracing in CalcInholeTiming may
                // later give them a time.
                initPoints[ipt].CordInit = true;
                initPoints[ipt].NomTime = ISResource.EBS_UNDEF_TIME;
                initPoints[ipt].MeanTime = ISResource.EBS_UNDEF_TIME;
            }
            else if (initPt.Selector.ItemType == SelectorType.ISPAL_CORDDEL ||
                initPt.Selector.ItemType == SelectorType.ISPAL_CORDINIT)
            {
                // Looks for the first later point in the sorted list whose selector exists and is
                // neither cord delay nor cord init. That point sets the base time.
                InitiationPoint dlDet = null;
                for (int i = ipt + 1; i < pts.Count; i++)
                {
                    if (pts[i].Selector != null && pts[i].Selector.ItemType != SelectorType.ISPAL_CORDDEL &&
                        pts[i].Selector.ItemType != SelectorType.ISPAL_CORDINIT)
                    {
                        dlDet = pts[i];
                        break;
                    }
                }
                // The base time is only used when uplines are enabled; otherwise the fallback
                // timing below applies.
                if (dlDet != null && loading.UseUplines)
                {
                    if (dlDet.Selector.ItemType == SelectorType.ISPAL_GOLDDET)
                    {
                        // A gold det base takes its in-hole delay (Mean2/Nom2/Std2).
                        initPoints[ipt].MeanTime = dlDet.Selector.DeviceResource.Mean2 + dlDet.Depth * dlDet.Selector.PropagationDelay;
                        initPoints[ipt].NomTime = dlDet.Selector.DeviceResource.Nom2;
                        initPoints[ipt].Variance = Math.Pow(dlDet.Selector.DeviceResource.Std2, 2)
                            + Math.Pow(dlDet.Depth * dlDet.Selector.PropagationDelay * dlDet.Selector.PropagationCV / 100.0, 2);
                    }
                    else
                    {
                        // Any other base uses its single delay (Mean1/Nom1/Std1).
                        initPoints[ipt].MeanTime = dlDet.Selector.DeviceResource.Mean1 + dlDet.Depth * dlDet.Selector.PropagationDelay;
                        initPoints[ipt].NomTime = dlDet.Selector.DeviceResource.Nom1;
                        initPoints[ipt].Variance = Math.Pow(dlDet.Selector.DeviceResource.Std1, 2)
                            + Math.Pow(dlDet.Depth * dlDet.Selector.PropagationDelay * dlDet.Selector.PropagationCV / 100.0, 2);
                    }
                    // Adds cord travel between the two depths. For example, a base at 15 m, this
                    // point at 5 m and cord PropDel 0.2 add 2.
                    initPoints[ipt].MeanTime += ((dlDet.Depth - initPt.Depth) * initPt.Selector.CordResource.PropDel);
                    initPoints[ipt].Variance += Math.Pow((dlDet.Depth - initPt.Depth) * initPt.Selector.CordResource.PropDel *
                        initPt.Selector.CordResource.PropCV / 100.0, 2);
                    // A cord delay adds its own device delay on top of the cord travel.
                    if (initPt.Selector.ItemType == SelectorType.ISPAL_CORDDEL)
                    {
                        initPoints[ipt].NomTime = initPoints[ipt].NomTime + initPt.Selector.DeviceResource.Nom1;
                        initPoints[ipt].MeanTime = initPoints[ipt].MeanTime + initPt.Selector.DeviceResource.Mean1;
                        initPoints[ipt].Variance = initPoints[ipt].Variance + Math.Pow(initPt.Selector.DeviceResource.Std1, 2);
                    }
                }
                else
                {   // Unknown surface det - not worth investigating any more at this time
                    // Fallback: the time is cord travel from the collar to this depth, with
                    // nominal 0.
                    initPoints[ipt].NomTime = 0;
                    initPoints[ipt].MeanTime = (initPt.Depth) * initPt.Selector.CordResource.PropDel;
                    initPoints[ipt].Variance = Math.Pow(initPt.Depth * initPt.Selector.CordResource.PropDel *
                        initPt.Selector.CordResource.PropCV / 100.0, 2);
                    if (initPt.Selector.ItemType == SelectorType.ISPAL_CORDDEL)
                    {
                        initPoints[ipt].NomTime = initPoints[ipt].NomTime + initPt.Selector.DeviceResource.Nom1;
                        initPoints[ipt].MeanTime = initPoints[ipt].MeanTime + initPt.Selector.DeviceResource.Mean1;
                        initPoints[ipt].Variance = initPoints[ipt].Variance + Math.Pow(initPt.Selector.DeviceResource.Std1, 2);
                    }
                }
            }
            // With nominal-only timing, every point's mean is replaced by its nominal, whatever
            // branch ran above.
            if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
            {
                initPoints[ipt].MeanTime = initPoints[ipt].NomTime;
            }
        }

        /// <summary>
        /// The two furthest apart ends of the hole. 
        /// </summary>
        protected virtual void CalcToePoints()
        {
            // Horizontal offset = length × sin(angle). X takes sin(bearing), Y cos(bearing), and Z
            // drops by length × cos(angle). For example, length 10, angle 30° and bearing 90° put
            // the toe 5 east and 8.66 below the collar.
            double proj;
            proj = _Length * Math.Sin(_Angle);
            _ToePt.X = _Coords.X + proj * Math.Sin(_Bearing);
            _ToePt.Y = _Coords.Y + proj * Math.Cos(_Bearing);
            _ToePt.Z = _Coords.Z - _Length * Math.Cos(_Angle);
            // The design toe is built from design values only when all four exist, else it is
            // null.
            if (_DesignCoords != null && _DesignLength != null && _DesignAngle != null && _DesignBearing != null)
            {
                proj = (double)_DesignLength * Math.Sin((double)_DesignAngle);
                _DesignToe = new T3DVector();
                _DesignToe.X = _DesignCoords.X + proj * Math.Sin((double)_DesignBearing);
                _DesignToe.Y = _DesignCoords.Y + proj * Math.Cos((double)_DesignBearing);
                _DesignToe.Z = _DesignCoords.Z - (double)_DesignLength * Math.Cos((double)_DesignAngle);
            }
            else
            {
                _DesignToe = null;
            }
            // The drilled toe needs collar and length; missing angle or bearing fall back to the
            // current hole values.
            if (_DrilledCoords != null && _DrilledLength != null)
            {
                proj = ((double)_DrilledLength) * Math.Sin((_DrilledAngle != null) ? (double)_DrilledAngle : _Angle);
                _DrilledToe = new T3DVector();
                _DrilledToe.X = _DrilledCoords.X + proj * Math.Sin((_DrilledBearing != null) ? (double)_DrilledBearing : _Bearing);
                _DrilledToe.Y = _DrilledCoords.Y + proj * Math.Cos((_DrilledBearing != null) ? (double)_DrilledBearing : _Bearing);
                _DrilledToe.Z = _DrilledCoords.Z - ((double)_DrilledLength) * Math.Cos((_DrilledAngle != null) ? (double)_DrilledAngle : _Angle);
            }
            else
            {
                _DrilledToe = null;
            }
            // Same fallback rule for the measured toe.
            if (_MeasuredCoords != null && _MeasuredLength != null)
            {
                proj = ((double)_MeasuredLength) * Math.Sin((_MeasuredAngle != null) ? (double)_MeasuredAngle : _Angle);
                _MeasuredToe = new T3DVector();
                _MeasuredToe.X = _MeasuredCoords.X + proj * Math.Sin((_MeasuredBearing != null) ? (double)_MeasuredBearing : _Bearing);
                _MeasuredToe.Y = _MeasuredCoords.Y + proj * Math.Cos((_MeasuredBearing != null) ? (double)_MeasuredBearing : _Bearing);
                _MeasuredToe.Z = _MeasuredCoords.Z - ((double)_MeasuredLength) * Math.Cos((_MeasuredAngle != null) ? (double)_MeasuredAngle : _Angle);
            }
            else
            {
                _MeasuredToe = null;
            }
            // backup calc to toe point to grade line if specified
            double tmpLen = _Length;
            // The length to grade along the hole axis is (collar Z - grade RL) / cos(angle). For
            // example, collar 100, grade 88 and vertical give 12.
            if (_DesignGradeRL != null)
            {
                tmpLen = (_Coords.Z - (double)_DesignGradeRL) / Math.Cos(Angle); 
                proj = tmpLen * Math.Sin(Angle);
                _GradePt.X = _Coords.X + proj * Math.Sin(Bearing);
                _GradePt.Y = _Coords.Y + proj * Math.Cos(Bearing);
                _GradePt.Z = _Coords.Z - tmpLen * Math.Cos(Angle);
            }
            else
            {
                // Without a grade RL the grade point copies the toe, and tmpLen stays the full
                // length.
                _GradePt.AssignData(_ToePt);
            }
            if (_Loading != null)
            {
                // The loading receives the length to grade, or the full length when no grade RL is
                // set.
                _Loading.Grade = tmpLen;
                _Loading.GradeRL = _DesignGradeRL;
            }
        }

        /// <summary>
        /// Projects design length, angle and bearing from the current collar _Coords rather than
        /// the design collar. It returns null if any of the three is missing.
        /// </summary>
        public T3DVector DesignTrackToe()
        {
            if (_DesignLength != null && _DesignAngle != null)
            {
                if (DesignBearing != null)
                {
                    T3DVector toePt = new T3DVector();
                    double proj = (double)_DesignLength * Math.Sin((double)_DesignAngle);
                    toePt.X = _Coords.X + proj * Math.Sin((double)_DesignBearing);
                    toePt.Y = _Coords.Y + proj * Math.Cos((double)_DesignBearing);
                    toePt.Z = _Coords.Z - ((double)_DesignLength) * Math.Cos((double)_DesignAngle);
                    return toePt;
                }
            }
            return null;
        }

        public HoleLoading GetFinalLoading()
        {
            // Works on a clone so that joining decks does not change the stored design loading.
            HoleLoading loading = (HoleLoading)_Loading.Clone();
            loading.ConcatenateDecks(false);
            return loading;
        }

        public bool HasActualChargingData(String createdBy = null)
        {
            // True once the actual loading has any content.
            return !_ActualLoading.IsEmpty;
        }

        public virtual IEnumerable<ISnapshot> AvailableLoadings() 
        {
            // The base returns null. Derived holes override these to supply snapshot histories
            // that UpdateConsumption walks.
            return null;
        }

        /// <summary>
        /// This is just a disjunction from hole editing in compact and expanded forms.
        /// </summary>
        /// <param name="template"></param>
        public void SetCommonValues(BaseHole template)
        {
            // Copies design-side settings from a template hole. The template's current Angle,
            // Bearing and Length become this hole's design values.
            Diameter = template.Diameter;
            HoleType = template.HoleType;
            MaterialType = template.MaterialType;
            // When a design collar already exists, values are copied into it rather than replacing
            // the object.
            if (DesignCoords == null)
            {
                DesignCoords = new T3DVector(template.DesignCoords);
            }
            else
            {
                DesignCoords.AssignData(template.DesignCoords);
            }
            DesignAngle = template.Angle;
            DesignBearing = template.Bearing;
            DesignLength = template.Length;
            DesignSubDrill = template.DesignSubDrill;
            DesignBenchHeight = template.DesignBenchHeight;
            DesignGradeRL = template.DesignGradeRL;
            DrillMethod = template.DrillMethod;
            DrillFromBench = template.DrillFromBench;
            // Writes the field directly, so the owner is not invalidated here.
            _SliceDir = template.SliceDir;
            DrillSurface = template.DrillSurface;
            CollarFixedToBench = template.CollarFixedToBench;
            MaintainTrack = template.MaintainTrack;
            // Works out the best values, toe and mode once, after all fields are copied.
            UpdateBestAvailableData(false);
        }

        public virtual IEnumerable<ISnapshot> AvailableFinalLoadings() { return null; }
        
        public virtual IEnumerable<ISnapshot> AvailableDesignLoadings() { return null; }

        public virtual IEnumerable<ISnapshot> AvailableUpdatedLoadings() { return null; } 

        #region Set Property Methods
        private void SetAngle(double value)
        {

            // The loading angle is written only when it differs.
            _Angle = value;
            if (_Loading.Angle != value)
            {
                _Loading.Angle = value;
            }
        }

        /// <summary>
        /// Wraps the bearing into range by whole turns. For example, 7.0 becomes 7.0 - 2PI, about
        /// 0.717; an exact 2PI is left as is.
        /// </summary>
        private void SetBearing(double value)
        {
            //Normalise the bearing angle
            double bearing = value;
            //Set to a degree less than 360 degrees
            while (bearing > 2 * Math.PI)
            {
                bearing -= 2 * Math.PI;
            }
            //Add to a positive degree greater then zero
            while (bearing < 0)
            {
                bearing += 2 * Math.PI;
            }
            // While nothing is drilled or dipped, the slice direction follows the bearing.
            if (HoleInDesignState())
            {
                _SliceDir = bearing;
            }
            _Bearing = bearing;
        }

        private void SetDesignBearing(double? value)
        {
            // Stored without normalisation. Only in design state, and only for non-null values,
            // does the slice direction follow.
            _DesignBearing = value;
            if (HoleInDesignState() && value != null)
            {
                _SliceDir = (double)value;
            }
        }

        /// <summary>
        /// Changes of 0.1 or less are ignored, so both loadings keep their current diameter.
        /// </summary>
        private void SetDrillDiameter(double drillDiameter)
        {
            // NB: drill hole set length also adjusts backfill
            if (Math.Abs(drillDiameter - _DrillDiameter) > 0.1)
            {
                _DrillDiameter = drillDiameter;
                _Loading.Diameter = drillDiameter;
                _ActualLoading.Diameter = drillDiameter;
            }
        }

        private void SetDesignLength(double? length)
        {
            // Null clears the design length; other values are clamped to at least 0.1.
            if (length == null)
            {
                _DesignLength = length;
            }
            else
            {
                if (length < 0.1)
                {
                    length = 0.1;
                }
                _DesignLength = length;
            }
        }

        private void SetLength(double length)
        {
            // The hole length never falls below 0.1, and the loading length follows it.
            if (length < 0.1)
            {
                length = 0.1;
            }
            _Loading.Length = length;
            // In design state the new length is the design length, and there is no backfill.
            if (HoleInDesignState())
            {
                _Backfill = 0;
                _DesignLength = length;
            }
            else
            {
                // Otherwise backfill is the excess over the adjusted design length when the
                // setting allows it, else over the design length. For example, design 10 and new
                // length 11.5 give 1.5, while 9.5 gives 0.
                if (BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength &&
                    _AdjustedDesignLength != null)
                {
                    if (_AdjustedDesignLength != null && length > _AdjustedDesignLength)
                    {
                        _Backfill = (double)(length - _AdjustedDesignLength);
                    }
                    else
                    {
                        _Backfill = 0;
                    }
                }
                else
                {
                    // A null design length makes this false, so backfill is 0.
                    if (_DesignLength != null && length > _DesignLength)
                    {
                        _Backfill = (double)(length - _DesignLength);
                    }
                    else
                    {
                        _Backfill = 0;
                    }
                }
            }
            // The field is written last, after backfill was derived from the old design values.
            _Length = length;
        }

        #endregion

        /// <summary>
        /// Order matters: the collar and then the angle are set before the adjusted design length
        /// needs _Angle, and length and backfill are set before CalcToePoints. In each group
        /// measured beats drilled, which beats design, and a missing value keeps the current one.
        /// </summary>
        public void UpdateBestAvailableData(bool withUpdate = false, bool alwaysUpdate = false)
        {
            // first collar
            if (MeasuredCoords != null) 
                _Coords.AssignValues(MeasuredCoords);
            else if(DrilledCoords != null) 
                _Coords.AssignValues(DrilledCoords);
            else if (DesignCoords != null)
                _Coords.AssignValues(DesignCoords);

            // then angles
            double oldDiameter = _DrillDiameter;
            // Diameter priority is measured, then drilled, then design.
            if (MeasuredDiameter != null)
                _DrillDiameter = (double)MeasuredDiameter;
            else if (DrilledDiameter != null)
                _DrillDiameter = (double)DrilledDiameter;
            else if (DesignDiameter != null)
                _DrillDiameter = (double)DesignDiameter;
            // The loadings are only updated when the diameter moves by more than 0.1, matching
            // SetDrillDiameter.
            if (Math.Abs(oldDiameter - _DrillDiameter) > 0.1)
            {
                _Loading.Diameter = _DrillDiameter;
                _ActualLoading.Diameter = _DrillDiameter;
            }
            // Angle priority is measured, drilled, design. The loading angle follows only when it
            // differs.
            if (MeasuredAngle != null)
                _Angle = (double)MeasuredAngle;
            else if (DrilledAngle != null)
                _Angle = (double)DrilledAngle;
            else if (DesignAngle != null)
                _Angle = (double)DesignAngle;
            if (_Loading.Angle != _Angle)
            {
                _Loading.Angle = _Angle;
            }
            // Bearing priority is the same. Unlike SetBearing, no normalisation and no slice
            // direction update happen here.
            if (MeasuredBearing != null)
                _Bearing = (double)MeasuredBearing;
            else if (DrilledBearing != null)
                _Bearing = (double)DrilledBearing;
            else if (DesignBearing != null)
                _Bearing = (double)DesignBearing;

            // then lengths
            double newLength = _Length;
            // Length priority is measured, drilled, design. The result is clamped to 0.1 below.
            if (MeasuredLength != null)
                newLength = (double)MeasuredLength;
            else if (DrilledLength != null)
                newLength = (double)DrilledLength;
            else if (DesignLength != null)
                newLength = (double)DesignLength;
            if (newLength < 0.1)
                newLength = 0.1;


            // only change bottom of hole not collar so exit door samples don't plot

            if (DesignToe != null && DrilledCoords != null)
            {
                // Vertical distance from the drilled collar to the design toe, scaled along the
                // hole. For example, 100 to 88 at 0° gives 12, and at 60° gives 24.
                _AdjustedDesignLength = Math.Abs((
                    (DrilledCoords.Z - DesignToe.Z) / Math.Cos(_Angle)));
            }
            else
            {
                _AdjustedDesignLength = null;
            }
            // adjust the backfill metric
            if (HoleInDesignState())
            {
                // Design state has no backfill.
                _Backfill = 0;
            }
            else if (BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength &&
                _AdjustedDesignLength != null)
            {
                // For example, adjusted length 12 and new length 13.2 give backfill 1.2.
                if (newLength > _AdjustedDesignLength)
                {
                    _Backfill = (double)(newLength - _AdjustedDesignLength);
                }
                else
                {
                    _Backfill = 0;
                }
            }
            else
            {
                // A null _DesignLength makes the comparison false, so backfill becomes 0.
                if (newLength > _DesignLength)
                {
                    _Backfill = (double)(newLength - _DesignLength);
                }
                else
                {
                    _Backfill = 0;
                }
            }

            // Any change over 1 cm counts as a length change for the later AfterLengthChange call.
            bool notch = Math.Abs(_Length - newLength) > 0.01; // use length change to mark need for tie update
            _Length = newLength;

            // A backfill deck is removed once the backfill falls below 0.1.
            if (_Loading.HasBackFill())
                if (_Backfill < 0.1)
                    _Loading.DeleteBackFill();
            _Loading.Length = newLength;

            // Toe, design toe, drilled toe, measured toe and grade point are rebuilt from the
            // values chosen above.
            CalcToePoints();
            // & binds tighter than |, so this reads (notch & withUpdate) | alwaysUpdate.
            // AfterLengthChange runs on a real length change when updates are wanted, or every
            // time when alwaysUpdate is set.
            if (notch & withUpdate | alwaysUpdate)
            {
                AfterLengthChange(true, true);
            }

            // Finally update the data mode
            if (ActualLoading != null && !ActualLoading.IsEmpty)
            {
                // Finished!
                DesignMode = DesignModeType.Actual;
            }
            else 
            {
                // With drill, dip or water data, a hole still in Design moves to Updated. An
                // Updated or Actual hole keeps its mode here.
                if (HasUpdatedHoleData())
                {
                    if (DesignMode == DesignModeType.Design)
                    {
                        // Rules are applied, and a forced snapshot is taken, only when the design
                        // loading is empty, not hand-edited, and withUpdate is set.
                        if (Loading.IsEmpty && !Loading.ManuallyEditted && withUpdate)
                        {
                            ReapplyRules(true, true);
                            MakeSnapshot(HoleUpdateSource.RulesLoading, null, null, null, true);
                        }
                        DesignMode = DesignModeType.Updated;
                    }
                }
                else
                {
                    // nothing updated, so mark everything design.
                    _CollarLocked = false;
                    // With no updated data the collar lock is released and the hole falls back to
                    // Design.
                    DesignMode = DesignModeType.Design;
                }

            }
        }

        /// <summary>
        /// True for any drilled or measured value, temperature, specific energy, wet sides or depth
        /// to water. AssumeWet alone does not count.
        /// </summary>
        public virtual bool HasUpdatedHoleData()
        {
            //Checking whether drilled data (unprojected, projected, or measured data) exists
            if ((DrilledCoords != null) ||
                (DrilledLength != null) ||
                (DrilledAngle != null) ||
                (DrilledBearing != null) ||
                (DrilledDiameter != null) ||
                (MeasuredCoords != null) ||
                (MeasuredLength != null) ||
                (MeasuredAngle != null) ||
                (MeasuredBearing != null) ||
                (MeasuredDiameter != null) ||
                (Temperature != null) ||
                (SpecificEnergy != null) ||
                (WetSides != null) ||
                (DepthToWaterEx != null))
            {
                return true;
            }
            return false;
        }

        private T3DVector ProjectHole(T3DVector collar, double angle, double bearing, double length)
        {
            double proj2d = Math.Sin(angle);
            return collar + length * new T3DVector(proj2d * Math.Sin(bearing), proj2d * Math.Cos(bearing), - Math.Cos(angle));
        }

        /// <summary>
        /// Only in Design mode. It writes both length fields and rebuilds toe points without
        /// clamping or syncing the loading; in other modes the call has no effect.
        /// </summary>
        public void LengthSetter(double value)
        {
            if (_DesignMode == DesignModeType.Design)
            {
                _Length = value;
                _DesignLength = value;
                CalcToePoints();
            }
        }

        /// <summary>
        /// Only a Design hole changes mode. Rules are reapplied first only when the design loading
        /// is empty and not hand-edited.
        /// </summary>
        public void EnterUpdatedMode(bool reapplyrules = true)
        {
            if (DesignMode == DesignModeType.Design)
            {
                if (Loading.IsEmpty && !Loading.ManuallyEditted && reapplyrules)
                {
                    ReapplyRules(true, true);
                    MakeSnapshot(HoleUpdateSource.RulesLoading, null, null, null, true);
                }
                _DesignMode = DesignModeType.Updated;
            }
        }

        /// <summary>
        /// Ends in Actual mode from any mode. Rules run only when leaving Design with an empty,
        /// unedited loading.
        /// </summary>
        public void EnterActualsMode()
        {
            if (DesignMode == DesignModeType.Design &&
                Loading.IsEmpty && !Loading.ManuallyEditted)
            {
                ReapplyRules(true, true);
                MakeSnapshot(HoleUpdateSource.RulesLoading, null, null, null, true);
            }
            _DesignMode = DesignModeType.Actual;
        }

        /// <summary>
        /// All four drilled values are needed; otherwise DrilledToe keeps its previous value.
        /// </summary>
        public void CalculateDrillToe()
        {
            if (DrilledAngle != null)
            {
                if (DrilledBearing != null)
                {
                    if (DrilledCoords != null)
                    {
                        if (DrilledLength != null)
                        {
                            double proj = Math.Sin((double)DrilledAngle);
                            DrilledToe = DrilledCoords + ((double)DrilledLength) * new T3DVector(proj * Math.Sin((double)DrilledBearing),
                                proj * Math.Cos((double)DrilledBearing), -Math.Cos((double)DrilledAngle));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Alternative - dont start with DrilledCoords if Measured is there
        /// </summary>
        /// <returns></returns>
        public T3DVector BestDrillToe()
        {
            // Uses the drilled length, taking the current collar, angle and bearing for any
            // missing drilled value. It returns null without a drilled length.
            if (DrilledLength != null)
            {
                T3DVector collar = DrilledCoords ?? Coords;
                double angle = DrilledAngle ?? Angle;
                double bearing = DrilledBearing ?? Bearing;
                double length = (double)DrilledLength;

                double proj = Math.Sin(angle);
                return collar + length * new T3DVector(proj * Math.Sin(bearing),proj * Math.Cos(bearing), - Math.Cos(angle));
            }
            return null;
        }

        /// <summary>
        /// Projects the first dipped length along the current collar, angle and bearing.
        /// </summary>
        public T3DVector FirstLengthToe()
        {
            if (FirstLength == null)
                return null;

            T3DVector collar = Coords;
            double angle = Angle;
            double bearing = Bearing;
            double length = (double)FirstLength;

            double proj = Math.Sin(angle);
            return collar + length * new T3DVector(proj * Math.Sin(bearing),proj * Math.Cos(bearing), - Math.Cos(angle));
        }

        /// <summary>
        /// Alternative - dont start with DrilledCoords if Measured is there
        /// </summary>
        /// <returns></returns>
        public T3DVector BestDippedToe()
        {
            // Measured length projected along the drilled collar and direction where present, else
            // the current ones.
            if (MeasuredLength != null)
            {
                T3DVector collar = DrilledCoords ?? Coords;
                double angle = DrilledAngle ?? Angle;
                double bearing = DrilledBearing ?? Bearing;
                double length = (double)MeasuredLength;

                double proj = Math.Sin(angle);
                return collar + length * new T3DVector(proj * Math.Sin(bearing),proj * Math.Cos(bearing), -Math.Cos(angle));
            }
            return null;
        }

        /// <summary>
        /// Null clears the dipped length but keeps _FirstLength. Other values are clamped to 0.1,
        /// and the first one is remembered.
        /// </summary>
        protected void SetDipLength(double? value)
        {
            if (value == null)
            {
                _MeasuredLength = value;
            }
            else
            {
                if (value < 0.1)
                {
                    value = 0.1;
                }
                _MeasuredLength = value;
                if (_FirstLength == null)
                    _FirstLength = _MeasuredLength;
            }
        }

        /// <summary>
        /// Null clears the value; otherwise at least 0.01.
        /// </summary>
        protected void SetActualDiameter(double? value)
        {
            if (value == null)
            {
                _MeasuredDiameter = null;
            }
            else
            {
                if (value < 0.01)
                {
                    value = 0.01;
                }
                _MeasuredDiameter = value;
            }
        }

        /// <summary>
        /// The value is stored as given, null included. Range limiting happens only in ReadXml.
        /// </summary>
        protected void SetMeasuredAngle(double? value)
        {
            if (value != null)
            {
                _MeasuredAngle = value;
            }
            else
            {
                _MeasuredAngle = value;
            }
        }

        /// <summary>
        /// Stored as given. ReadXml is where stored bearings are limited to 0..2PI.
        /// </summary>
        protected void SetMeasuredBearing(double? value)
        {
            if (value != null)
            {
                _MeasuredBearing = value;
            }
            else
            {
                _MeasuredBearing = value;
            }
        }

        /// <summary>
        /// Null is ignored and keeps the old drilled length. Zero is kept as 0, and other values
        /// below 0.1 become 0.1.
        /// </summary>
        protected void SetDrillLength(double? value)
        {
            if (value != null)
            {
                if (value != 0)
                {
                    if (value < 0.1)
                    {
                        value = 0.1;
                    }
                }
                _DrilledLength = value;
                // Without a dip, the hole length follows the drilled length through SetLength,
                // which also works out backfill.
                if (_MeasuredLength == null && _DrilledLength != null)            // If no dipped length, assume design depth = drilled depth.
                {
                    SetLength((double)value);
                }
            }
        }

        /// <summary>
        /// Recalculates when the value appears, disappears, or moves by more than 0.1. For example,
        /// 20.0 to 20.05 is ignored.
        /// </summary>
        public void SetTemperature(double? value)
        {
            if (value != null && _Temperature == null || value == null && _Temperature != null
                || value != null && _Temperature != null && Math.Abs((double)value - (double)_Temperature) > 0.1)
            {
                _Temperature = value;
                AfterLengthChange(true, true);
            }
        }

        /// <summary>
        /// Null clears without recalculating. Non-null values recalculate on a first value or a
        /// change above 0.01.
        /// </summary>
        public void SetSpecificEnergy(double? value)
        {
            if (value == null)
            {
                _SpecificEnergy = null;
            }
            else
            {
                if (_SpecificEnergy == null || Math.Abs((double)value - (double)_SpecificEnergy) > 0.01)
                {
                    _SpecificEnergy = value;
                    AfterLengthChange(true, true);
                }
            }
        }

        /// <summary>
        /// AssumeWet wins. Otherwise the hole is wet when the water amount or the wet sides exceed
        /// the hole-type tolerance.
        /// </summary>
        private bool GetIsWet()
        {
            if (_AssumeWet)
            {
                return true;
            }
            double wetHoleTol = BlastContext.Context.SPDesignData.GetWetHoleTolerance(HoleType);
            if (AmtWater != null)
            {
                if (AmtWater > wetHoleTol)
                {
                    return true;
                }
            }
            if (_WetSides != null && _WetSides > wetHoleTol)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null clears depth to water, recalculating only when there was a depth.
        /// </summary>
        public void SetAmtWater(double? value)
        {
            if (value == null)
            {
                if (_DepthToWater != null)
                {
                    _DepthToWater = null;
                    AfterLengthChange(true, true);
                }
            }
            else
            {
                // A water amount replaces the AssumeWet state.
                _AssumeWet = false;
                if (_WaterAfter == null)
                {
                    _WaterStart = 0;
                }
                // Converts the amount to depth = Length - amount - WaterStart, clamped to
                // 0..Length. For example, length 12, amount 3 and start 0 give depth 9; an amount
                // over the length gives depth 0.
                if (Math.Abs(AmtWater.GetValueOrDefault() - (double)value) > 0.01)
                {
                    _DepthToWater = Math.Max(0, Math.Min(Length, (double)(Length - value - _WaterStart)));
                    AfterLengthChange(true, true);
                }
            }
        }
        /// <summary>
        /// Same conversion as SetAmtWater without the change check or recalculation.
        /// </summary>
        public void SetAmtWaterEx(double? value)
        {
            if (value == null)
            {
                _DepthToWater = null;
            }
            else
            {
                if (_WaterAfter == null)
                {
                    _WaterStart = 0;
                }
                _AssumeWet = false;
                _DepthToWater = Math.Max(0, Math.Min(Length, (double)(Length - value - _WaterStart)));
            }
        }

        /// <summary>
        /// A wet-sides reading replaces every depth-to-water field and is clamped to Length. The
        /// recalculation runs even when the value is null.
        /// </summary>
        public void SetWetSides(double? value)
        {
            if (value != null)
            {
                _WetSides = Math.Min((double)value, Length);
                _AssumeWet = false;
                _DepthToWater = null;
                _WaterStart = 0;
                _ConflictWaterMeasure = false;
                _WaterAfter = null;
            }
            else
            {
                _WetSides = null;
            }
            AfterLengthChange(true, true);
        }

        /// <summary>
        /// Same as SetWetSides without AfterLengthChange.
        /// </summary>
        public void SetWetSidesEx(double? value)
        {
            if (value != null)
            {
                _WetSides = Math.Min((double)value, Length);
                _AssumeWet = false;
                _DepthToWater = null;
                _WaterStart = 0;
                _ConflictWaterMeasure = false;
                _WaterAfter = null;
            }
            else
            {
                _WetSides = null;
            }
        }

        /// <summary>
        /// NotMeasured needs both depth to water and wet sides null. The tolerance comparisons then
        /// mirror GetIsWet.
        /// </summary>
        private WetStateType GetWetState()
        {
            if (_AssumeWet)
            {
                return WetStateType.AssumeWet;
            }
            if (_DepthToWater == null && _WetSides == null)
            {
                return WetStateType.NotMeasured;
            }
            double wetHoleTol = BlastContext.Context.SPDesignData.GetWetHoleTolerance(HoleType);

            if (AmtWater != null)
            {
                if (AmtWater > wetHoleTol)
                {
                    return WetStateType.KnownWater;
                }
            }
            if (_WetSides != null && _WetSides > wetHoleTol)
            {
                return WetStateType.WetSides;
            }
            return WetStateType.NoWater;
        }

        /// <summary>
        /// Recalculates only on change. Whenever the result is true, depth and wet sides are
        /// cleared.
        /// </summary>
        private void SetAssumeWet(bool value)
        {
            if (_AssumeWet != value)
            {
                _AssumeWet = value;
                AfterLengthChange(true, true);
            }
            if (_AssumeWet)
            {
                _DepthToWater = null;
                _WetSides = null;
            }
        }

        /// <summary>
        /// Same clearing as SetAssumeWet, without the recalculation.
        /// </summary>
        private void SetAssumeWetEx(bool value)
        {
            if (_AssumeWet != value)
            {
                _AssumeWet = value;
            }
            if (_AssumeWet)
            {
                _DepthToWater = null;
                _WetSides = null;
            }
        }

        /// <summary>
        /// Null clears the depth, recalculating only when one was set. A value clears wet sides and
        /// AssumeWet and recalculates when it differs.
        /// </summary>
        private void SetDepthToWater(double? value)
        {
            if (value == null)
            {
                if (_DepthToWater != null)
                {
                    _DepthToWater = null;
                    AfterLengthChange(true, true);
                }
            }
            else
            {
                _WetSides = null;
                _AssumeWet = false;
                if (_DepthToWater != value)
                {
                    _DepthToWater = value;
                    AfterLengthChange(true, true);
                }
            }
        }
        /// <summary>
        /// Same field updates as SetDepthToWater, without the change check or recalculation.
        /// </summary>
        private void SetDepthToWaterEx(double? value)
        {
            if (value != null)
            {
                _DepthToWater = (double)value;
                _AssumeWet = false;
                _WetSides = null;
            }
            else
            {
                _DepthToWater = null;
            }
        }

        /// <summary>
        /// AssumeWet reports the whole length as water. Note that this getter resets _WaterStart to
        /// 0 when _WaterAfter is null.
        /// </summary>
        private double? GetAmtWater()
        {
            if (_AssumeWet)
            {
                return _Length;
            }
            if (_DepthToWater != null)
            {
                if (_ConflictWaterMeasure)
                {
                    return 0;
                }
                if (_WaterAfter == null)
                {
                    _WaterStart = 0;
                }
                // For example, length 12, depth 9 and start 0 give 3. A depth beyond length minus
                // start gives 0.
                return Math.Max(0, _Length - (double)_DepthToWater - _WaterStart);
            }
            return null;
        }
        /// <summary>
        /// Same as GetAmtWater, but AssumeWet is not considered.
        /// </summary>
        private double ?GetAmtWaterEx()
        {
            if (_DepthToWater != null)
            {
                if (_ConflictWaterMeasure)
                {
                    return 0;
                }
                if (_WaterAfter == null)
                {
                    _WaterStart = 0;
                }
                return Math.Max(0, _Length - (double)_DepthToWater - _WaterStart);
            }
            return null;
        }

        private double GetGrade()
        {
            if (_DesignLength != null && _DesignSubDrill != null)
            {
                return (double)_DesignLength - (double)_DesignSubDrill;
            }
            return _Length;
        }

        protected virtual bool GetUseBackfill()
        {
            // Indexed by HoleType, so HoleType must be a valid HoleDefaults index.
            return BlastContext.Context.SPDesignData.HoleDefaults[(int)_HoleType].UseBackfill;
        }

        /// <summary>
        /// Returns 0 when backfill tolerance is switched off, else the hole-type tolerance.
        /// </summary>
        public virtual double GetBackfillTol()
        {
            if (!BlastContext.Context.SPDesignData.UseBackfillTolerance)
            {
                return 0;
            }
            return BlastContext.Context.SPDesignData.GetBackfillTolerance(_HoleType);
        }

        /// <summary>
        /// With the tolerance switched off, or no tolerance for the hole type, the 10000 default
        /// means any backfill up to 10000 is reported as 0.
        /// </summary>
        private double GetBackfill()
        {
            // check for backfill tolerance
            double BackFillTol = 10000; // default to large value if no check enabled

            if (BlastContext.Context.SPDesignData != null &&
                BlastContext.Context.SPDesignData.UseBackfillTolerance)
            {
                if (BlastContext.Context.SPDesignData.HoleDefaults[(int)_HoleType].BackfillTolerance != null)
                {
                    BackFillTol = BlastContext.Context.SPDesignData.GetBackfillTolerance(_HoleType);
                }
            }

            // Backfill is reported only when the hole type uses backfill and advanced loading
            // rules are enabled.
            if (UseBackfill && SPFeatures.AdvLoadingRules)      // NB: Does anyone use backfill in 2.04 and prior?
            {
                if (_Backfill <= BackFillTol)
                {
                    return 0;
                }
                return (_Backfill);
            }
            return 0;
        }

        /// <summary>
        /// Get the second Backfill length
        /// </summary>
        /// <returns></returns>
        private double GetBackFill2()
        {
            // Counts only a coal backfill stemming deck at the top deck index, capped at Backfill.
            // For example, Backfill 2 with a 3 m deck gives 2.
            double backfill2 = 0.0;
            if (Backfill > 0.001 && SPFeatures.AdvLoadingRules)     // NB: Does anyone use backfill in 2.04 and prior?
            {
                HoleLoadingDeck topBackfill = _Loading.Decks[_Loading.NumDecks - 1];
                if (topBackfill.IsStemming && topBackfill.DeckType == HoleDeckType.CoalBackFill)
                {
                    backfill2 = topBackfill.Length;
                }
                if (backfill2 > Backfill)
                    backfill2 = Backfill;
            }
            return backfill2;
        }

        /// <summary>
        /// Returns -1 for an empty actual loading. Otherwise it sums contiguous stemming decks from
        /// the last deck inward, stopping at empty, non-stemming or air-bag decks; deck 0 is never
        /// counted.
        /// </summary>
        public double ActualBackfill()
        {
            HoleLoading loading = ActualLoading;
            if (loading.IsHoleEmpty())
                return -1;

            double actbackfill = 0;
            for (int i = loading.NumDecks - 1; i > 0; i--)
            {
                if (!loading.Decks[i].IsStemming || loading.Decks[i].IsEmpty ||
                    HoleLoadingDeck.ExplosiveType(loading.Decks[i].Explosive) == DeckExplosiveType.AirBagDeck)
                {
                    break;
                }
                actbackfill += loading.Decks[i].Length;
            }

            return actbackfill;
        }

        /// <summary>
        /// ideck counts decks from the last one, and the offsets skip backfill decks. For example,
        /// with 5 design decks, ideck 0 and backfillOffset 1 read deck index 3. Any value that
        /// cannot be supplied stays null.
        /// </summary>
        public void GetDeckValues(int backfillOffset, int actualBackfillOffset, int ideck, out string product, out double? length, out double? weight,
            out double? horizon, out string actproduct, out double? actlength, out double? actweight, out double? acthorizon, out bool? IsValid)
        {
            product = null;
            actproduct = null;
            length = null;
            actlength = null;
            weight = null;
            actweight = null;
            horizon = null;
            acthorizon = null;
            IsValid = null;

            // FinalLoading clones and joins decks, so design values come from the joined view.
            HoleLoading loading = FinalLoading;
            if (ideck + backfillOffset >= 0 && ideck + backfillOffset < loading.Decks.Count)
            {
                HoleLoadingDeck deck = loading.Decks[loading.Decks.Count - ideck - 1 - backfillOffset];
                product = deck.Explosive?.Abbrev;
                IsValid = deck.Explosive?.IsValidCosmos;
                length = UnitsMgr.Convert(deck.Length, UnitType.Length);
                weight = UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight);
                horizon = UnitsMgr.Convert(deck.DeckStart, UnitType.Length);
            }

            if (ideck + actualBackfillOffset >= 0 && ideck + actualBackfillOffset < ActualLoading.Decks.Count)
            {
                // Actual deck picked with the same reverse counting, but using the actual offset.
                HoleLoadingDeck adeck = ActualLoading.Decks[ActualLoading.Decks.Count - ideck - actualBackfillOffset - 1];

                double? bottomdeck = null;
                // The deepest actual deck ends at the loading length. Other decks end at the start
                // of the next deeper deck, but only if that deck's horizon was entered.
                if (ideck + actualBackfillOffset == 0)
                {
                    bottomdeck = ActualLoading.Length;
                }
                else if (ActualLoading.Decks[ActualLoading.Decks.Count - ideck - actualBackfillOffset].ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon))
                {
                    bottomdeck = ActualLoading.Decks[ActualLoading.Decks.Count - ideck - actualBackfillOffset].DeckStart;
                }

                // Each actual value is returned only when its property was entered for the deck.
                if (adeck.ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl))
                {
                    actproduct = adeck.Explosive?.Abbrev;
                }
                if (adeck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) && bottomdeck != null)
                {
                    // NB: backdoor hack for long decks entered on the top.
                    if (adeck.CosmosLoadedNotMeasured != true)
                    {
                        // For example, a bottom of 10 and a deck start of 6 give an actual length
                        // of 4, in display units.
                        actlength = bottomdeck - UnitsMgr.Convert(adeck.DeckStart, UnitType.Length);
                    }
                }
                if (adeck.ActualsEnteredForProperties.HasFlag(DeckProperties.Weight))
                {
                    actweight = UnitsMgr.Convert(adeck.Weight, UnitType.DeckWeight);
                }
                if (adeck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon))
                {
                    if (adeck.CosmosLoadedNotMeasured != true)
                    {
                        acthorizon = UnitsMgr.Convert(adeck.DeckStart, UnitType.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when empty. Otherwise it returns the length of the highest-DeckInx deck if
        /// that is a non-empty coal backfill stemming deck, else 0.
        /// </summary>
        public double ActualAltBackfill()
        {
            HoleLoading loading = ActualLoading;
            if (loading.IsHoleEmpty())
                return -1;

            HoleLoadingDeck topBackfill = loading.Decks.OrderBy(d => d.DeckInx).LastOrDefault();
            if (!topBackfill.IsEmpty && topBackfill.IsStemming && topBackfill.DeckType == HoleDeckType.CoalBackFill)
            {
                return topBackfill.Length;
            }
            return 0;
        }

        public virtual void RemoveFromHarness() { }

        public virtual void InsertInHarnessAfter(BaseHole node) { }

        /// <summary>
        /// Collar and toe bound the hole for extent calculations.
        /// </summary>
        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            yield return _Coords;
            yield return _ToePt;
        }

        /// <summary>
        /// Matches by row: the same row object, or, when both holes have no row, equal row-ID text.
        /// </summary>
        public virtual bool IsExact(BaseHole testHole)
        {
            if (testHole == null)
            {
                return false;
            }
            if (Row == null && testHole.Row == null)
            {
                return string.Equals(RowID, testHole.RowID);
            }
            return ReferenceEquals(Row, testHole.Row);
        }

        public override bool IsExact(IEntity testEntity)
        {
            return IsExact(testEntity as BaseHole);
        }

        public override int GetHoleType()
        {
            return _HoleType;
        }

        public override int GetMaterialType()
        {
            return _MaterialType;
        }

        /// <summary>
        /// Without a drilled or measured collar, the design collar takes the moved position.
        /// DrillHole then adjusts it before the snapshot, the timing recalculation and the markout
        /// invalidation.
        /// </summary>
        public override void AfterMove()
        {
            if (!HasActualCollar() && _DesignCoords != null)
            {
                _DesignCoords.AssignData(_Coords);
            }
            DrillHole();
            MakeSnapshot(HoleUpdateSource.User, null, null, Galmevo.CommonDesign.Properties.StrResources.stMovedHole);
            base.AfterMove();
            this.CalcInholeTiming();
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
        }

        /// <summary>
        /// Files without the nullable design block get design values, and drilled values when a
        /// drilled length exists, copied from the current hole values.
        /// </summary>
        public override void AfterLoad()
        {
            base.AfterLoad();
            if (!_HasNullableDesign)
            {
                _DesignCoords = GetOldDesignCoords();
                _DesignDiameter = Diameter;
                _DesignComment = "";
                if (_DrilledLength != null)
                {
                    _DrilledCoords = new T3DVector(_Coords);
                    _DrilledAngle = _Angle;
                    _DrilledBearing = _Bearing;
                    _DrilledDiameter = _DrillDiameter;
                }
            }
            // Derived state is rebuilt in order: collar and design via DrillHole, the loading
            // length through SetLength, then toes, horizons, timing and logged dets.
            DrillHole();
            SetDrillDiameter(_DrillDiameter);
            SetLength(_Length);
            CalcToePoints();
            SetInitPointHorizons();
            this.CalcInholeTiming();
            _Loading?.IgnoreDesignChanges();
            AddLoggedDetsToActual();
            // Registers this hole with its parent directly; Link does the same with a Contains
            // guard.
            if (_RedrillOf != null)
            {
                _RedrillOf.ReDrills.Add(this);
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Copies every persisted field from another BaseHole. Vectors are cloned, and loadings are
        /// copied into the existing loading objects.
        /// </summary>
        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            BaseHole source = anObj as BaseHole;
            if (source == null)
            {
                // Any source that is not a BaseHole throws, after the base class has already
                // copied its part.
                throw new Exception("BaseHole.AssignData anObj is not a BaseHole");
            }
            _HoleID = source._HoleID;
            _ExternalID = source._ExternalID;
            _HoleType = source._HoleType;
            _MaterialType = source._MaterialType;
            _CollarLocked = source._CollarLocked;
            _RedrillNum = source._RedrillNum;
            _RedrillOf = source._RedrillOf;
            _Comment = source._Comment;
            _LoadingComment = source._LoadingComment;
            _Guid = source._Guid;
            _Angle = source._Angle;
            _Bearing = source._Bearing;
            _Length = source._Length;
            _DesignMode = source._DesignMode;
            _DesignAngle = source._DesignAngle;
            _DesignBearing = source._DesignBearing;
            _DesignLength = source._DesignLength;
            _Backfill = source._Backfill;
            _UseBackfill = source._UseBackfill;
            _DesignSubDrill = source._DesignSubDrill;
            _DesignBenchHeight = source._DesignBenchHeight;
            _DesignGradeRL = source._DesignGradeRL;
            _WetSides = source._WetSides;
            _AssumeWet = source._AssumeWet;
            _Temperature = source._Temperature;
            _SpecificEnergy = source._SpecificEnergy;
            _DrillDiameter = source._DrillDiameter;
            _DrillMethod = source._DrillMethod;
            _DrillFromBench = source._DrillFromBench;
            _MeasuredLength = source._MeasuredLength;
            _FirstLength = source._FirstLength;
            _DrilledLength = source._DrilledLength;
            _MeasuredDiameter = source._MeasuredDiameter;
            _Loading.AssignData(source._Loading, assignType);
            // Clones keep the source and the copy independent; null stays null.
            _DrilledCoords = (T3DVector)source._DrilledCoords?.Clone();
            _DrilledToe = (T3DVector)source._DrilledToe?.Clone();
            _DrilledAngle = source._DrilledAngle;
            _DrilledBearing = source._DrilledBearing;
            _DesignDiameter = source._DesignDiameter;
            DrillDataUtc = source.DrillDataUtc;
            _MeasuredCoords = (T3DVector)source._MeasuredCoords?.Clone();
            _MeasuredToe = (T3DVector)source._MeasuredToe?.Clone();
            _MeasuredAngle = source._MeasuredAngle;
            _MeasuredBearing = source._MeasuredBearing;
            // A missing source template empties this template rather than keeping stale decks.
            if (source._LoadingTemplate == null)
            {
                _LoadingTemplate.EmptyHole();
            }
            else
            {
                _LoadingTemplate.AssignData(source._LoadingTemplate, assignType);
            }
            CalnozaUtils.CopyList<FileAttachment>(_Attachments, source._Attachments);
            _ToePt.AssignData(source._ToePt);
            _GradePt.AssignData(source._GradePt);
            // Only undo recomputes in-hole timing here.
            if (assignType == UndoManager.AssignDataType.Undo)
            {
                this.CalcInholeTiming();
            }
            _SliceDir = source._SliceDir;
            _DrillSurface = source._DrillSurface;
            // A missing source actual loading becomes a fresh empty Actual loading sized to the
            // design diameter.
            if (source._ActualLoading == null)
            {
                _ActualLoading = new HoleLoading() { LoadingType = HoleLoadingType.Actual };
                _ActualLoading.Diameter = Loading.Diameter;
            }
            else
            {
                _ActualLoading.AssignData(source._ActualLoading, assignType);
            }
            _CollarFixedToBench = source._CollarFixedToBench;
            _MaintainTrack = source._MaintainTrack;
            _LoadingRuleValid = source._LoadingRuleValid;
            _DepthToWater = source._DepthToWater;
            _DesignCoords = (T3DVector)source._DesignCoords?.Clone();
            _DesignToe = (T3DVector)source._DesignToe?.Clone();
            _DesignDiameter = source._DesignDiameter;
            _DesignComment = source._DesignComment;
            _DrilledDiameter = source._DrilledDiameter;
            _WaterAfter = source._WaterAfter;
            _WaterStart = source._WaterStart;
            _ConflictWaterMeasure = source._ConflictWaterMeasure;
        }

        /// <summary>
        /// Returns the hole to Design and drops drilled, measured, temperature, water and
        /// attachment data. The Ex setters skip recalculation.
        /// </summary>
        public override void ClearAssignedHoleData()
        {
            base.ClearAssignedHoleData();
            _DesignMode = DesignModeType.Design;
            _DrilledAngle = null;
            _DrilledBearing = null;
            _DrilledCoords = null;
            _DrilledDiameter = null;
            _DrilledLength = null;
            _MeasuredAngle = null;
            _MeasuredBearing = null;
            _MeasuredCoords = null;
            _MeasuredDiameter = null;
            _MeasuredLength = null;
            _Temperature = null;
            DepthToWaterEx = null;
            WetSidesEx = null;
            _WaterAfter = null;
            _WaterStart = 0;
            _ConflictWaterMeasure = false;
            _Attachments.Clear();
        }

        public override bool Delete(bool withUndo, bool massive)
        {
            return base.Delete(withUndo, massive);
        }

        /// <summary>
        /// Timing is recomputed before timing, quantities and markout are invalidated.
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
            this.CalcInholeTiming();
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            Invalidate(SPInvalidationSet.INVLD_MARKOUT);
        }

        /// <summary>
        /// Invalidates timing and quantities without recomputing in-hole timing.
        /// </summary>
        public void InvalidateLoading()
        {
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            InvalidateDisplay();
        }

        /// <summary>
        /// The Contains check prevents double registration with the parent. Ties are then rebound
        /// to the loading's detonators.
        /// </summary>
        public override void Link()
        {
            base.Link();
            if (_RedrillOf != null && !_RedrillOf.ReDrills.Contains(this))
            {
                _RedrillOf.ReDrills.Add(this);
            }
            UpdateGolddetsAfterEdit(false);
        }

        /// <summary>
        /// Removes this hole from the parent's redrill list only when it is listed.
        /// </summary>
        public override void Unlink()
        {
            base.Unlink();
            if (_RedrillOf != null && _RedrillOf.ReDrills.Contains(this))
            {
                _RedrillOf.ReDrills.Remove(this);
            }
        }

        /// <summary>
        /// Reads values in the exact order WriteXml writes them; many legacy keys are read or
        /// skipped just to keep position. The extended reader is required.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xreader = reader as XmlExtendedReader;
            base.ReadXml(reader);
            xreader.ReadWrapper();
            _HoleID = xreader.ReadString("HoleID");
            _HoleType = xreader.ReadInt("HoleType");
            _MaterialType = xreader.ReadInt("MaterialType");
            _Comment = xreader.ReadString("Comment");
            _Guid = xreader.ReadGuid("Guid");
            // Negative angles are clamped to 0, and bearings are limited to 0..2PI.
            _Angle = Math.Max(0, xreader.ReadDouble("Angle"));
            _Bearing = EVVectorLib.LimitAngleRange2PI(xreader.ReadDouble("Bearing"));
            _Length = xreader.ReadDouble("Length");
            _DesignAngle = Math.Max(0, xreader.ReadDouble("DesignAngle"));
            _DesignBearing = xreader.ReadDouble("DesignBearing");
            if (_DesignBearing != null)
            {
                _DesignBearing = EVVectorLib.LimitAngleRange2PI((double)_DesignBearing);
            }
            _DesignLength = xreader.ReadDouble("DesignLength");
            _Backfill = xreader.ReadDouble("Backfill");
            _UseBackfill = xreader.ReadBool("UseBackfill");
            _DesignSubDrill = xreader.ReadDouble("SubDrill");
            _DesignBenchHeight = xreader.ReadDouble("BenchHeight");
            // Legacy water amount, turned into a depth further down when no DepthToWater value
            // exists.
            double amtWater = xreader.ReadDouble("AmtWater");
            if (amtWater < 0)
            {
                amtWater = 0;
            }
            double wetSides = xreader.ReadDouble("WetSides");
            WetStateType wetState = (WetStateType)xreader.ReadEnum("WetState", typeof(WetStateType));
            _Temperature = xreader.ReadDouble("Temperature");
            // The unknown-temperature sentinel becomes null.
            if (_Temperature == UNKNOWN_TEMPERATURE)
            {
                _Temperature = null;
            }
            // Legacy drill resource. Its diameter seeds the hole and loading diameter.
            DrillResource drill = (DrillResource)xreader.ReadObjectValue("Drill");
            if (drill != null)
            {
                _DrillDiameter = drill.Diameter;
            }
            _DrillMethod = (DrillingMethodType)xreader.ReadEnum("DrillMethod", typeof(DrillingMethodType));
            // Without advanced drilling every hole drills to length.
            if (!SPFeatures.AdvDrilling)
            {
                _DrillMethod = DrillingMethodType.DrillToLength;
            }
            _DrillFromBench = xreader.ReadBool("DrillFromBench");
            // The loading is forced to Design type and synced with the hole angle. Deck indices
            // are renumbered after loading.
            _Loading = (HoleLoading)xreader.ReadObjectValue("Loading");
            _Loading.LoadingType = HoleLoadingType.Design;
            _Loading.Angle = _Angle;
            if (drill != null)
            {
                _Loading.Diameter = drill.Diameter;
            }
            _Loading.UpdateDeckInx();
            // A missing actual loading becomes an empty Actual loading with the design loading's
            // diameter.
            _ActualLoading = xreader.ReadObjectValue("ActualLoading") as HoleLoading;
            if (_ActualLoading == null)
            {
                _ActualLoading = new HoleLoading() { LoadingType = HoleLoadingType.Actual };
                _ActualLoading.Diameter = Loading.Diameter;
            }
            xreader.SkipValue("TempHistory");
            xreader.SkipValue("DepthHistory");
            xreader.SkipValue("WaterDepthHistory");
            xreader.SkipValue("WetSideHistory");
            xreader.SkipValue("CommentHistory");
            xreader.SkipValue("WetStateHistory");
            xreader.SkipValue("LoadingTransHistory");
            xreader.ReadList("Attachments", _Attachments);
            xreader.ReadDouble("ToeRL");
            xreader.SkipValue("DesignCoords");
            xreader.SkipValue("BMLCreatedBy");
            xreader.SkipValue("HoleState");
            // Read only to advance; the mode comes from "DesignModeX" below.
            xreader.ReadBool("DesignMode", _DesignMode == DesignModeType.Design);
            _SliceDir = xreader.ReadDouble("SliceDir");
            _DrillSurface = xreader.ReadInt("DrillSurface", 1);
            xreader.SkipValue("IntersectsHistory");
            xreader.SkipValue("MaterialHistory");
            xreader.SkipValue("IntialMaterialType");
            _ExternalID = xreader.ReadString("ExternalID");
            // Nullable specific energy wins when present. Otherwise the legacy value is used if it
            // was found.
            double specificEnergy = xreader.ReadDouble("SpecificEnergy", _SpecificEnergy.GetValueOrDefault());
            bool specificEnergyFound = xreader.Found;
            _SpecificEnergy = xreader.ReadNullableDouble("NullableSpecificEnergy");
            if (!xreader.Found && specificEnergyFound)
            {
                _SpecificEnergy = specificEnergy;
            }
            _LoadingTemplate = (HoleLoading)xreader.ReadObjectValue("LoadingTemplate");
            if (_LoadingTemplate == null)
            {
                _LoadingTemplate = new HoleLoading();
            }
            _DesignMode = (DesignModeType)xreader.ReadEnum("DesignModeX", typeof(DesignModeType));
            // Legacy updated values are skipped only when their Valid flag is true; WriteXml
            // always writes false.
            bool valid = xreader.ReadBool("UpdatedLengthValid", false);
            if (valid)
            {
                xreader.SkipValue("UpdatedLength");
            }
            xreader.SkipValue("UpdateCoords");
            valid = xreader.ReadBool("UpdatedAngleValid", false);
            if (valid)
            {
                xreader.SkipValue("UpdatedAngle");
            }
            valid = xreader.ReadBool("UpdatedBearingValid", false);
            if (valid)
            {
                xreader.SkipValue("UpdatedBearing");
            }
            xreader.SkipValue("DesignDiameter");
            xreader.SkipValue("DesignHoleType");
            valid = xreader.ReadBool("UpdatedDiameterValid", false);
            if (valid)
            {
                xreader.SkipValue("UpdatedDiameter");
            }
            valid = xreader.ReadBool("UpdatedHoleTypeValid", false);
            if (valid)
            {
                xreader.SkipValue("UpdatedHoleType");
            }
            // Keeps the drill resource diameter when the key is missing.
            _DrillDiameter = xreader.ReadDouble("DrillDiameter", _DrillDiameter);
            _CollarLocked = xreader.ReadBool("CollarLocked");
            _MeasuredLength = xreader.ReadNullableDouble("DipLength");
            _DrilledLength = xreader.ReadNullableDouble("DrillLength");
            _MeasuredDiameter = xreader.ReadNullableDouble("ActualDiameter");
            _LoadingComment = xreader.ReadString("LoadingComment");
            _DrilledCoords = (T3DVector)xreader.ReadObjectValue("DrillCollar");
            _DrilledToe = (T3DVector)xreader.ReadObjectValue("DrillToe");
            _DrilledAngle = xreader.ReadNullableDouble("DrillAngle");
            _DrilledBearing = xreader.ReadNullableDouble("DrillBearing");
            if (_DrilledBearing != null)
            {
                _DrilledBearing = EVVectorLib.LimitAngleRange2PI((double)_DrilledBearing);
            }
            // Defaults to the current Diameter, which is _DrillDiameter at this point.
            _DesignDiameter = xreader.ReadDouble("DesignDiameter", Diameter);
            DrillDataUtc = xreader.ReadNullableDateTime("DrillDataUtc");
            xreader.SkipValue("IsRedrilled");
            _CollarFixedToBench = xreader.ReadBool("CollarMoved", _CollarFixedToBench);
            _RedrillNum = xreader.ReadInt("RedrillNum", _RedrillNum);
            xreader.ReadBool("DrillDataSentToCosmos", false);
            _OldRedrill = xreader.ReadNullableGuid("RedrillOf");
            _MaintainTrack = xreader.ReadBool("MaintainTrack", _MaintainTrack);
            _RedrillOf = (BaseHole)xreader.ReadObjectValue("Redrill");
            _FirstLength = xreader.ReadNullableDouble("FirstLength");
            // The key holds the validity flag itself, exactly as WriteXml writes
            // _LoadingRuleValid.
            _LoadingRuleValid = xreader.ReadBool("RuleInvalid", true);
            bool gradeKnown = xreader.ReadBool("GradeKnown", false);
            _DesignGradeRL = xreader.ReadNullableDouble("GradeRL");
            if (!gradeKnown)
            {
                // Older files derive the grade from the collar. For example, collar Z 100, design
                // length 12, subdrill 1 and vertical give 89.
                _DesignGradeRL = _Coords.Z - (DesignLength - _DesignSubDrill) * Math.Cos(Angle);
            }
            _DepthToWater = xreader.ReadNullableDouble("DepthToWater");
            _AssumeWet = xreader.ReadBool("AssumeWet");
            _WetSides = xreader.ReadNullableDouble("WetSides2");
            // Legacy amount to depth. For example, length 12 and amount 3 give depth 9.
            if (_DepthToWater == null && amtWater > 0.01)
            {
                _DepthToWater = Math.Max(0, Math.Min(Length, Length - amtWater));
            }
            if (_WetSides == null && wetSides > 0.01)
            {
                _WetSides = Math.Min(Length, wetSides);
            }
            if (wetState == WetStateType.AssumeWet)
            {
                _AssumeWet = true;
            }
            // Exclusivity order: AssumeWet clears both readings, then depth to water wins over wet
            // sides.
            if (AssumeWet)
            {
                _DepthToWater = null;
                _WetSides = null;
            }
            else if (_DepthToWater != null)
            {
                _WetSides = null;
            }
            else if (_WetSides != null)
            {
                _DepthToWater = null;
            }
            // Zero wet sides are treated as no reading.
            if (_WetSides == 0)
            {
                _WetSides = null;
            }
            // Depths more than 1 cm beyond the hole length are dropped.
            if (_DepthToWater > Length + 0.01)
            {
                _DepthToWater = null;
            }
            _HasNullableDesign = xreader.ReadBool("UseNullableDesign", false);
            // The nullable design block overrides the legacy design values read earlier.
            if (_HasNullableDesign)
            {
                _DesignCoords = xreader.ReadObjectValue("DesignCoords") as T3DVector;
                _DesignToe = xreader.ReadObjectValue("DesignToe") as T3DVector;
                _DesignDiameter = xreader.ReadNullableDouble("DesignDiameter");
                _DesignComment = xreader.ReadString("DesignComment");
                _DesignAngle = xreader.ReadNullableDouble("DesignAngle");
                _DesignBearing = xreader.ReadNullableDouble("DesignBearing");
                if (_DesignBearing != null)
                {
                    _DesignBearing = EVVectorLib.LimitAngleRange2PI((double)_DesignBearing);
                }
                _DesignLength = xreader.ReadNullableDouble("DesignLength");
                _DesignSubDrill = xreader.ReadNullableDouble("DesignSubDrill");
                _DesignBenchHeight = xreader.ReadNullableDouble("DesignBenchHeight");
                _DesignGradeRL = xreader.ReadNullableDouble("DesignGradeRL");
                _DrilledDiameter = xreader.ReadNullableDouble("DrilledDiameter");
                _MeasuredAngle = xreader.ReadNullableDouble("MeasuredAngle");
                _MeasuredBearing = xreader.ReadNullableDouble("MeasuredBearing");
                if (_MeasuredBearing != null)
                {
                    _MeasuredBearing = EVVectorLib.LimitAngleRange2PI((double)_MeasuredBearing);
                }
                _Temperature = xreader.ReadNullableDouble("Temperature2");
            }
            // Defaults keep the water split off when the keys are missing.
            _WaterStart = xreader.ReadDouble("WaterStart", 0);
            _WaterAfter = xreader.ReadNullableInt("WaterAfter");
            _ConflictWaterMeasure = xreader.ReadBool("ConflictedWater", false);
            if (_HasNullableDesign)
            {
                // Measured coords are read last, and only in files with the nullable design block.
                _MeasuredCoords = xreader.ReadObjectValue("MeasuredCoords") as T3DVector;
            }
            xreader.EndWrapper();
        }

        /// <summary>
        /// Writes every key in the order ReadXml expects. Legacy slots get fallbacks or fixed
        /// placeholder values so older readers stay positioned.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
            base.WriteXml(writer);
            xwriter.WriteWrapper("BaseHole");
            xwriter.WriteValue("HoleID", _HoleID);
            xwriter.WriteValue("HoleType", _HoleType);
            xwriter.WriteValue("MaterialType", _MaterialType);
            xwriter.WriteValue("Comment", _Comment);
            xwriter.WriteValue("Guid", _Guid);
            xwriter.WriteValue("Angle", _Angle);
            xwriter.WriteValue("Bearing", _Bearing);
            xwriter.WriteValue("Length", _Length);
            if (_DesignAngle != null)
            {
                xwriter.WriteValue("DesignAngle", _DesignAngle);
            }
            else
            {
                // A missing design angle falls back to the current angle.
                xwriter.WriteValue("DesignAngle", _Angle);
            }
            if (_DesignBearing != null)
            {
                xwriter.WriteValue("DesignBearing", (double)_DesignBearing);
            }
            else
            {
                xwriter.WriteValue("DesignBearing", _Bearing);
            }
            if (_DesignLength != null)
            {
                xwriter.WriteValue("DesignLength", _DesignLength);
            }
            else
            {
                // A missing design length is written as the vertical depth. For example, 10 m at
                // 30° writes 8.66.
                xwriter.WriteValue("DesignLength", _Length * Math.Cos(_Angle));
            }
            xwriter.WriteValue("Backfill", _Backfill);
            xwriter.WriteValue("UseBackfill", _UseBackfill);
            if (_DesignSubDrill != null)
            {
                xwriter.WriteValue("SubDrill", (double)_DesignSubDrill);
            }
            else
            {
                xwriter.WriteValue("SubDrill", 0);
            }
            if (_DesignBenchHeight != null)
            {
                xwriter.WriteValue("BenchHeight", (double)_DesignBenchHeight);
            }
            else
            {
                xwriter.WriteValue("BenchHeight", _Length);
            }
            // Legacy water and drill slots are written as zero or null; the real water state goes
            // in later keys.
            xwriter.WriteValue("AmtWater", 0);
            xwriter.WriteValue("WetSides", 0);
            xwriter.WriteValue("WetState", 0);
            // A null temperature is written as the sentinel.
            xwriter.WriteValue("Temperature", _Temperature == null ? UNKNOWN_TEMPERATURE : (double)_Temperature);
            xwriter.WriteValue("Drill", null);
            xwriter.WriteValue("DrillMethod", _DrillMethod);
            xwriter.WriteValue("DrillFromBench", _DrillFromBench);
            xwriter.WriteValue("Loading", _Loading);
            xwriter.WriteValue("ActualLoading", _ActualLoading);
            xwriter.WriteValue("TempHistory", null);
            xwriter.WriteValue("DepthHistory", null);
            xwriter.WriteValue("WaterDepthHistory", null);
            xwriter.WriteValue("WetSideHistory", null);
            xwriter.WriteValue("CommentHistory", null);
            xwriter.WriteValue("WetStateHistory", null);
            xwriter.WriteValue("LoadingTransHistory", null);
            xwriter.WriteList("Attachments", _Attachments);
            // ToeRL prefers the grade RL, then a design-collar calculation with at least 0.01 of
            // length, then the toe elevation.
            if (_DesignGradeRL != null)
            {
                xwriter.WriteValue("ToeRL", (double)_DesignGradeRL);
            }
            else if (DesignLength != null && _DesignSubDrill != null && _DesignCoords != null)
            {
                xwriter.WriteValue("ToeRL", _DesignCoords.Z - Math.Cos(Angle) * Math.Max(0.01, (double)_DesignLength - (double)_DesignSubDrill));
            }
            else
            {
                xwriter.WriteValue("ToeRL", _ToePt.Z);
            }
            xwriter.WriteValue("DesignCoords", null);
            xwriter.WriteValue("BMLCreatedBy", "");
            xwriter.WriteValue("HoleState", 0);
            // Kept for older readers; the full mode is written under "DesignModeX".
            xwriter.WriteValue("DesignMode", _DesignMode == DesignModeType.Design);
            xwriter.WriteValue("SliceDir", _SliceDir);
            xwriter.WriteValue("DrillSurface", _DrillSurface);
            xwriter.WriteValue("IntersectsHistory", null);
            xwriter.WriteValue("MaterialHistory", null);
            xwriter.WriteValue("IntialMaterialType", 0);
            xwriter.WriteValue("ExternalID", _ExternalID);
            xwriter.WriteValue("SpecificEnergy", _SpecificEnergy == null ? 0.0 : (double)_SpecificEnergy);
            xwriter.WriteValue("NullableSpecificEnergy", _SpecificEnergy);
            xwriter.WriteValue("LoadingTemplate", _LoadingTemplate);
            xwriter.WriteValue("DesignModeX", _DesignMode);
            xwriter.WriteValue("UpdatedLengthValid", false);
            xwriter.WriteValue("UpdateCoords", null);
            xwriter.WriteValue("UpdatedAngleValid", false);
            xwriter.WriteValue("UpdatedBearingValid", false);
            // "DesignDiameter" appears three times: a 0.0 placeholder, the value or Diameter, and
            // the nullable value. ReadXml skips, reads and reads them in that order.
            xwriter.WriteValue("DesignDiameter", 0.0);
            xwriter.WriteValue("DesignHoleType", 0);
            xwriter.WriteValue("UpdatedDiameterValid", false);
            xwriter.WriteValue("UpdatedHoleTypeValid", false);
            xwriter.WriteValue("DrillDiameter", _DrillDiameter);
            xwriter.WriteValue("CollarLocked", _CollarLocked);
            xwriter.WriteValue("DipLength", _MeasuredLength);
            xwriter.WriteValue("DrillLength", _DrilledLength);
            xwriter.WriteValue("ActualDiameter", _MeasuredDiameter);
            xwriter.WriteValue("LoadingComment", _LoadingComment);
            xwriter.WriteValue("DrillCollar", DrilledCoords);
            xwriter.WriteValue("DrillToe", DrilledToe);
            xwriter.WriteValue("DrillAngle", DrilledAngle);
            xwriter.WriteValue("DrillBearing", DrilledBearing);
            xwriter.WriteValue("DesignDiameter", _DesignDiameter == null ? Diameter : (double)_DesignDiameter);
            xwriter.WriteValue("DrillDataUtc", DrillDataUtc);
            xwriter.WriteValue("IsRedrilled", _RedrillOf != null);
            xwriter.WriteValue("CollarMoved", _CollarFixedToBench);
            xwriter.WriteValue("RedrillNum", _RedrillNum);
            xwriter.WriteValue("DrillDataSentToCosmos", false);
            xwriter.WriteValue("RedrillOf", null);
            xwriter.WriteValue("MaintainTrack", _MaintainTrack);
            xwriter.WriteValue("Redrill", _RedrillOf);
            xwriter.WriteValue("FirstLength", _FirstLength);
            xwriter.WriteValue("RuleInvalid", _LoadingRuleValid);
            // Always true, so ReadXml takes GradeRL instead of deriving it.
            xwriter.WriteValue("GradeKnown", true);
            xwriter.WriteValue("GradeRL", _DesignGradeRL);
            xwriter.WriteValue("DepthToWater", _DepthToWater);
            xwriter.WriteValue("AssumeWet", _AssumeWet);
            xwriter.WriteValue("WetSides2", _WetSides);
            // Always true, so ReadXml reads the nullable design block that follows.
            xwriter.WriteValue("UseNullableDesign", true);
            xwriter.WriteValue("DesignCoords", _DesignCoords);
            xwriter.WriteValue("DesignToe", _DesignToe);
            xwriter.WriteValue("DesignDiameter", _DesignDiameter);
            xwriter.WriteValue("DesignComment", _DesignComment);
            xwriter.WriteValue("DesignAngle", _DesignAngle);
            xwriter.WriteValue("DesignBearing", _DesignBearing);
            xwriter.WriteValue("DesignLength", _DesignLength);
            xwriter.WriteValue("DesignSubDrill", _DesignSubDrill);
            xwriter.WriteValue("DesignBenchHeight", _DesignBenchHeight);
            xwriter.WriteValue("DesignGradeRL", _DesignGradeRL);
            xwriter.WriteValue("DrilledDiameter", _DrilledDiameter);
            xwriter.WriteValue("MeasuredAngle", _MeasuredAngle);
            xwriter.WriteValue("MeasuredBearing", _MeasuredBearing);
            xwriter.WriteValue("Temperature2", _Temperature);
            xwriter.WriteValue("WaterStart", _WaterStart);
            xwriter.WriteValue("WaterAfter", _WaterAfter);
            xwriter.WriteValue("ConflictedWater", _ConflictWaterMeasure);
            xwriter.WriteValue("MeasuredCoords", _MeasuredCoords);
            xwriter.EndWrapper();
        }

        public override void Move(T3DVector offset, int grip)
        {
            // Holes with a drilled or measured collar cannot be moved.
            if (!HasActualCollar())
            {
                base.Move(offset, grip);
                _ProfileIsCalced = false;
                _DistToFaceIsCalced = false;
            }
        }

        /// <summary>
        /// Moves the collar with the transform and recomputes the bearing. With a row, the bearing
        /// is perpendicular to the row; otherwise the rotation angle is subtracted. For example,
        /// bearing 0.5 and angle 0.2 give 0.3.
        /// </summary>
        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotation, bool provUndo)
        {
            if (CollarLocked)
            {
                return;
            }
            // The transform is applied to a copy, so the new collar can be set through SetCoords
            // after the base move.
            T3DVector newCoords = new T3DVector(_Coords);
            aMoveTrans.ApplyTransform(newCoords);
            base.TransformMove(aMoveTrans, scale, angle, rotation, provUndo);
            SetCoords(newCoords);
            TransformMoveSnapshots(aMoveTrans);
            if (Row != null)
            {
                DesignBearing = EVVectorLib.LimitAngleRange2PI(Row.HorizontalAnglePlus90());
                _SliceDir = (double)DesignBearing;
                aMoveTrans.ApplyTransform(NotionalCoords);
            }
            else
            {
                if (_DesignBearing != null)
                {
                    _DesignBearing = EVVectorLib.LimitAngleRange2PI((double)_DesignBearing - angle);
                }
                _Bearing = EVVectorLib.LimitAngleRange2PI(_Bearing - angle);
                _SliceDir = _Bearing;
            }
            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            // Adjusts the collar to the bench and re-derives best values before invalidating.
            DrillHole();
            UpdateBestAvailableData(false);
            InvalidateDisplay();
            InvalidateCalculations();
        }

        /// <summary>
        /// Checks every rule and keeps going after failures, adding one message per failed check.
        /// </summary>
        public override bool Verify(List<string> messages)
        {
            bool valid = base.Verify(messages);
            if (_HoleType >= CDDefinitions.MAX_HOLE_TYPES || _HoleType < 0)
            {
                messages.Add(string.Format("Hole {0} invalid hole type {1}", GetID(), _HoleType));
                valid = false;
            }
            if (_MaterialType >= CDDefinitions.MAX_MATERIAL_TYPES || _MaterialType < 0)
            {
                messages.Add(string.Format("Hole {0} invalid material type {1}", GetID(), _MaterialType));
                valid = false;
            }
            if (_Guid == Guid.Empty)
            {
                messages.Add(string.Format("Hole {0} invalid guid", GetID()));
                valid = false;
            }
            if (_Angle > Math.PI || _Angle < 0)
            {
                messages.Add(string.Format("Hole {0} invalid hole angle {1}", GetID(), UnitsMgr.Convert(_Angle, UnitType.Angle)));
                valid = false;
            }
            if (_Bearing > 2 * Math.PI || _Bearing < -2 * Math.PI)
            {
                messages.Add(string.Format("Hole {0} invalid bearing angle {1}", GetID(), UnitsMgr.Convert(_Bearing, UnitType.Bearing)));
                valid = false;
            }
            if (_Length < 0 || _Length > CDDefinitions.MAX_HOLE_LENGTH)
            {
                messages.Add(string.Format("Hole {0} invalid hole length {1}", GetID(), _Length));
                valid = false;
            }
            // Design mode requires the length to equal the design length exactly.
            if (_DesignMode == DesignModeType.Design && _Length != _DesignLength)
            {
                messages.Add(string.Format("Hole {0} in design mode but design length {2} not equal to length {1}", GetID(), _Length, _DesignLength));
                valid = false;
            }
            if (_DesignLength < 0 || _DesignLength > CDDefinitions.MAX_HOLE_LENGTH)
            {
                messages.Add(string.Format("Hole {0} invalid design hole length {1}", GetID(), _DesignLength));
                valid = false;
            }
            if (_MeasuredLength != null)
            {
                if ((double)_MeasuredLength < 0 || (double)_MeasuredLength > CDDefinitions.MAX_HOLE_LENGTH)
                {
                    messages.Add(string.Format("Hole {0} invalid dipped hole length {1}", GetID(), _MeasuredLength));
                    valid = false;
                }
            }
            if (_DrilledLength != null)
            {
                if ((double)_DrilledLength < 0 || (double)_DrilledLength > CDDefinitions.MAX_HOLE_LENGTH)
                {
                    messages.Add(string.Format("Hole {0} invalid drilled hole length {1}", GetID(), _DrilledLength));
                    valid = false;
                }
            }
            if (_Backfill < 0 || _Backfill > _Length)
            {
                messages.Add(string.Format("Hole {0} invalid backfill length {1}", GetID(), _Backfill));
                valid = false;
            }
            if (_DesignSubDrill < -CDDefinitions.MAX_HOLE_LENGTH || _DesignSubDrill > CDDefinitions.MAX_HOLE_LENGTH)
            {
                messages.Add(string.Format("Hole {0} invalid subdrill length {1}", GetID(), _DesignSubDrill));
                valid = false;
            }
            if (_DesignBenchHeight < 0 || _DesignBenchHeight > CDDefinitions.MAX_HOLE_LENGTH)
            {
                messages.Add(string.Format("Hole {0} invalid bench height {1}", GetID(), _DesignBenchHeight));
                valid = false;
            }
            if (_DepthToWater != null)
            {
                if ((double)_DepthToWater > 1000 || (double)_DepthToWater < 0)
                {
                    messages.Add(string.Format("Hole {0} invalid depth to water {1}", GetID(), (double)_DepthToWater));
                    valid = false;
                }
            }
            if (_WetSides < 0 || _WetSides > CDDefinitions.MAX_HOLE_LENGTH)
            {
                messages.Add(string.Format("Hole {0} invalid wet sides {1}", GetID(), _WetSides));
                valid = false;
            }
            if (_Temperature != null)
            {
                if (_Temperature < CDDefinitions.MIN_HOLE_TEMP || _Temperature > CDDefinitions.MAX_HOLE_TEMP)
                {
                    messages.Add(string.Format("Hole {0} invalid temperature {1}", GetID(), _Temperature));
                    valid = false;
                }
            }
            if (_Loading == null)
            {
                messages.Add(string.Format("Hole {0} null loading", GetID()));
                valid = false;
            }
            else
            {
                // Note that verification also sets the loading type to Design.
                _Loading.LoadingType = HoleLoadingType.Design;
                valid &= _Loading.Verify(messages, _HoleID + " design");
                // Loading diameter and length must match the hole within 0.1.
                if (Math.Abs(_Loading.Diameter - _DrillDiameter) > 0.1)
                {
                    messages.Add(string.Format("Hole {0} loading dia doesnt match hole diameter", GetID()));
                    valid = false;
                }
                if (Math.Abs(_Loading.Length - _Length) > 0.1)
                {
                    messages.Add(string.Format("Hole {0} loading length doesnt match hole length", GetID()));
                    valid = false;
                }
            }
            if (_SliceDir > 2 * Math.PI || _SliceDir < -2 * Math.PI)
            {
                messages.Add(string.Format("Hole {0} invalid slice direction {1}", GetID(), UnitsMgr.Convert(_SliceDir, UnitType.Bearing)));
                valid = false;
            }
            if (_DrillSurface < 0 || _DrillSurface > CDDefinitions.MAX_DRILL_SURFACES + CDDefinitions.MAX_STRATA)
            {
                messages.Add(string.Format("Hole {0} invalid drill surface {1}", GetID(), _DrillSurface));
                valid = false;
            }
            return valid;
        }

        public override string GetID()
        {
            return _HoleID;
        }

        /// <summary>
        /// Return the colour as determined by the calced exception condition of this node. Used in a few UIs, but mostly it is overridden for the outr func.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public Color GetLoadingExceptionColor(int n)
        {
            // Finds the bit position of the (n+1)-th set bit in _HoleException and uses it to
            // index the colours. For example, bits 0b1010 with n 0 stop at bit 1 and return
            // ExceptionColours[1].
            int i = 1;
            int j = 0;
            int k = 0;
            while (j < n + 1)
            {
                if ((_HoleException & i) == i)
                {
                    j++;
                }
                i = i << 1;
                k++;
            }
            return ExceptionColours[k - 1];
        }
        /// <summary>
        /// Indexed by exception bit position in GetLoadingExceptionColor.
        /// </summary>
        public static Color[] ExceptionColours = new Color[] { Color.Red, Color.Yellow, Color.Green, Color.Blue };

        /// <summary>
        /// Colour coded exceptions
        /// </summary>
        public static Color[] ExceptionColoursFull = new Color[] {
            Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Blue, Color.Indigo, Color.Violet, Color.Gray, Color.Pink, Color.Magenta,
            Color.Cyan, Color.DarkOliveGreen, Color.FromArgb(3381759), Color.FromArgb(13395456), Color.FromArgb(65382),
            Color.FromArgb(13408665), Color.FromArgb(6697728), Color.FromArgb(6737151), Color.FromArgb(16737945),
            Color.FromArgb(13209), Color.FromArgb(3394764), Color.FromArgb(10027008), Color.FromArgb(10053375), Color.FromArgb(13369497)
        };

        public static Color[] ExceptionColoursBlastIQ = new Color[] {
            Color.FromArgb(12702427),   // Default
            Color.FromArgb(16500006),
            Color.FromArgb(16547630),
            Color.FromArgb(14245656),
            Color.FromArgb(13893719),
            Color.FromArgb(11941803)
        };

        public static Color ExceptionColoursUnderdrilledRedrill = Color.FromArgb(14105420);

        public static Color ExceptionColoursOverdrilledBackfill = Color.FromArgb(13485222);

        public static Color ExceptionColoursWithinTolerance = Color.FromArgb(6996347);

        public static Color ExceptionColoursDrillDepthUnder = Color.FromArgb(13893719);

        public static Color ExceptionColoursDrillDepthOutside = Color.FromArgb(6996347);
 
        public static Color ExceptionColoursDrillDepthOver = Color.FromArgb(16547630);

        /// <summary>
        /// Compares HoleID with StringLogicalComparer.
        /// </summary>
        public static Comparison<BaseHole> BaseHoleIDComparison = (p1, p2) => StringLogicalComparer.Compare(p1.HoleID, p2.HoleID);

        /// <summary>
        /// Equal HoleIDs are ordered by UniqueRowId.
        /// </summary>
        public static Comparison<BaseHole> BaseHoleIDComparisonEx = (p1, p2) =>
        {
            int result = StringLogicalComparer.Compare(p1.HoleID, p2.HoleID);
            if (result == 0)
            {
                result = p1.UniqueRowId().CompareTo(p2.UniqueRowId());
            }
            return result;
        };

        /// <summary>
        /// Is the hole in the front row?
        /// </summary>
        /// <returns></returns>
        public bool IsFrontRowHole()
        {
            // Hole type 0 is the front row.
            return _HoleType == 0;
        }

        /// <summary>
        /// Draw the loading of this hole according to the consumption and colouring paramters given.
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="tabs"></param>
        /// <param name="vtabs"></param>
        /// <param name="font"></param>
        /// <param name="lengthScale"></param>
        /// <param name="deck"></param>
        protected virtual void DrawDeck(System.Drawing.Graphics gr, int[] tabs, int[] vtabs, Font font, double lengthScale, HoleLoadingDeck deck)
        {
            // Deck depths scaled into pixels from vtabs[2]. For example, a deck from 2 to 5 m at
            // scale 20 spans vtabs[2]+40 to +100, drawn between tabs[2] and tabs[3].
            int left = tabs[2];
            int width = tabs[3] - tabs[2];
            int top = vtabs[2] + Convert.ToInt32(deck.DeckStart * lengthScale);
            int bottom = vtabs[2] + Convert.ToInt32(deck.DeckEnd * lengthScale);
            // Loose stemming other than air is filled solid.
            if (deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.IsAir())
            {
                using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                {
                    gr.FillRectangle(deckBrush, left + 1, top + 1, width - 2, bottom - top - 1);
                }
            }
            else if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
            {
                // Packaged decoupled stemming is drawn as an 8-pixel ellipse at the deck top.
                gr.DrawEllipse(Pens.Black, left + 1, top + 1, width - 3, 8);
            }
            else if (!deck.Explosive.Stemming && deck.Explosive.Packaged &&
                (deck.Explosive.Decoupled || deck.Decoupled))
            {
                // Packaged decoupled explosive is inset 4 pixels, with a white line every 10
                // pixels.
                using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                {
                    gr.FillRectangle(deckBrush, left + 4, top + 1, width - 8, bottom - top - 1);
                }

                for (int i = top + 10; i < bottom; i += 10)
                {
                    gr.DrawLine(Pens.White, left + 4, i, left + width - 5, i);
                }
            }
            else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && !deck.Explosive.Decoupled && !deck.Decoupled)
            {
                // Packaged coupled explosive fills the column.
                using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                {
                    gr.FillRectangle(deckBrush, left + 1, top + 1, width - 2, bottom - top - 1);
                }
            }
            else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
            {
                // Bulk decoupled explosive is hatched, inset and outlined.
                using (Brush deckBrush = new HatchBrush(HatchStyle.ForwardDiagonal,
                    LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                {
                    gr.FillRectangle(deckBrush, left + 4, top + 1, width - 9, bottom - top - 1);
                }
                gr.DrawRectangle(Pens.Black, left + 4, top, width - 9, bottom - top);
            }
            else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
            {
                // Bulk coupled explosive is hatched across the full column width.
                using (Brush deckBrush = new HatchBrush(HatchStyle.ForwardDiagonal,
                    LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                {
                    gr.FillRectangle(deckBrush, left + 1, top + 1, width - 2, bottom - top - 1);
                }
            }

            gr.DrawRectangle(Pens.Black, tabs[2], top, tabs[3] - tabs[2], bottom - top);
            SizeF sz = gr.MeasureString("0", font);
            int middle = (top + bottom) / 2;
            // Stemming shows only its name, centred. Explosive shows its name above the middle and
            // its weight below.
            if (deck.Explosive.Stemming)
            {
                gr.DrawString(deck.Explosive.Abbrev, font, Brushes.Black, new PointF(tabs[4],
                    middle - sz.Height / 2));
            }
            else
            {
                gr.DrawString(deck.Explosive.Abbrev, font, Brushes.Black, new PointF(tabs[4],
                    middle - sz.Height));
                string s = "? " + UnitsMgr.UnitStr(UnitType.DeckWeight);
                int decs;
                if (UnitsMgr.IsMetric)
                {
                    decs = (UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT") as UINumberEditSettings).NumDecimal;
                }
                else
                {
                    decs = (UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT") as UINumberEditSettings).NumDecimalImperial;
                }
                // Weights below 10 get one extra decimal place.
                if (deck.Weight < 10)
                {
                    decs = decs + 1;
                }
                s = String.Format("{0:F" + decs.ToString() + "} {1}", UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight),
                    UnitsMgr.UnitStr(UnitType.DeckWeight));
                gr.DrawString(s, font, Brushes.Black, new PointF(tabs[4], middle));
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// True when any EBS initiation point in the design loading has a defined ID.
        /// </summary>
        public bool HasEBSLogged()
        {
            return _Loading.InitPoints.Where(x => x.Selector.IsEBS()).Where(x => x.IkonID != ISResource.EBS_UNDEF_ID).Any();
        }

        /// <summary>
        /// MidLocation is a 0..1 fraction of the loading length, and the range test includes both
        /// ends.
        /// </summary>
        public bool ChargeInHorizonLoc(ChargeInfo[] charges, int iCharge, double startloc, double endloc)
        {
            return iCharge >= 0 && iCharge < charges.Length &&
                charges[iCharge].MidLocation >= startloc && charges[iCharge].MidLocation <= endloc;
        }

        /// <summary>
        /// Counts charges whose midpoint fraction lies in the inclusive range.
        /// </summary>
        public int NumChargesHorizonLoc(ChargeInfo[] charges, double startLoc, double endLoc)
        {
            int count = 0;
            foreach (ChargeInfo charge in charges)
            {
                if (charge.MidLocation >= startLoc && charge.MidLocation <= endLoc)
                {
                    count++;
                }
            }
            return count;
        }

        public bool VerifyLoading(out string errorMsg)
        {
            return _Loading.VerifyLoading(out errorMsg);
        }

        public void UpdateLoggingExceptions()
        {
            // Keeps only the low two bits, then ORs a value in for each EBS point's flag.
            // FLAG_NOHOLE and FLAG_NOTDRILLED add FLAG_BLOCKAGE's value, and FLAG_NOLOG and
            // FLAG_CANNOTLOG add FLAG_EXTRADET's.
            LoggingException &= 3;
            foreach (InitiationPoint pt in _Loading.InitPoints)
            {
                if (!pt.Selector.IsEBS())
                {
                    continue;
                }
                switch (pt.IkonFlag)
                {
                    case FLAG_BLOCKAGE:
                        LoggingException |= 8;
                        break;
                    case FLAG_NOLOG:
                    case FLAG_CANNOTLOG:
                        LoggingException |= FLAG_EXTRADET;
                        break;
                    case FLAG_DELETED:
                        LoggingException |= 64;
                        break;
                    case FLAG_EXTRADET:
                        LoggingException |= 2;
                        break;
                    case FLAG_EXTRADETMISSING:
                    case FLAG_EXTRAHOLEMISSING:
                        LoggingException |= 4;
                        break;
                    case FLAG_EXTRAHOLE:
                        LoggingException |= 1;
                        break;
                    case FLAG_MISSING:
                        LoggingException |= 4;
                        break;
                    case FLAG_NOHOLE:
                    case FLAG_NOTDRILLED:
                        LoggingException |= FLAG_BLOCKAGE;
                        break;
                }
            }
        }

        public virtual void AfterLengthChange(bool applyToEmpty = true, bool applyToManual = true) { }

        /// <summary>
        /// Keeps the row and separator. For example, "R10-A3" with "A4" becomes "R10-A4".
        /// </summary>
        public void SetHoleInRowID(string value)
        {
            string rowID, sep, holeID;
            SplitHoleID(_HoleID, out rowID, out sep, out holeID);
            _HoleID = rowID + sep + value;
        }

        /// <summary>
        /// Keeps the separator and hole part. For example, "R10-A3" with "R11" becomes "R11-A3".
        /// </summary>
        public void SetRowID(string value)
        {
            string rowID, sep, holeID;
            SplitHoleID(_HoleID, out rowID, out sep, out holeID);
            _HoleID = value + sep + holeID;
        }

        public string GetRowID()
        {
            string rowID, sep, holeID;
            SplitHoleID(_HoleID, out rowID, out sep, out holeID);
            return rowID;
        }

        public string GetHoleInRowID()
        {
            string rowID, sep, holeID;
            SplitHoleID(_HoleID, out rowID, out sep, out holeID);
            return holeID;
        }

        /// <summary>
        /// Drops measured and drilled collar, toe and direction, plus the measured length, then
        /// re-derives everything with withUpdate set.
        /// </summary>
        public void ResetDesignTrack()
        {
            _MeasuredAngle = null;
            _MeasuredBearing = null;
            _MeasuredCoords = null;
            _MeasuredToe = null;
            _MeasuredLength = null;
            _DrilledAngle = null;
            _DrilledBearing = null;
            _DrilledCoords = null;
            _DrilledToe = null;
            DrillHole();
            UpdateBestAvailableData(true);
            _CollarLocked = false;
        }

        /// <summary>
        /// Full reset of actual data. The new actual loading takes the design diameter when one is
        /// known.
        /// </summary>
        public virtual void ClearActuals()
        {
            _CollarLocked = false;
            _ActualLoading = new HoleLoading() { LoadingType = HoleLoadingType.Actual };
            if (_DesignDiameter != null)
            {
                _ActualLoading.Diameter = (double)_DesignDiameter;
            }
            _Comment = "";
            _LoadingComment = "";
            _MeasuredLength = null;
            _MeasuredCoords = null;
            _MeasuredToe = null;
            _MeasuredAngle = null;
            _MeasuredBearing = null;
            _MeasuredDiameter = null;
            _DrilledLength = null;
            _DrilledCoords = null;
            _DrilledAngle = null;
            _DrilledBearing = null;
            _DrilledToe = null;
            _DrilledDiameter = null;
            _DepthToWater = null;
            _WaterStart = 0;
            _ConflictWaterMeasure = false;
            _WaterAfter = null;
            _AssumeWet = false;
            _WetSides = null;
            _Temperature = null;
            _SpecificEnergy = null;
            // Re-derives the best values (and hence the mode) before copying logged detonators
            // back into the fresh actual loading.
            UpdateBestAvailableData(true);
            AddLoggedDetsToActual();
        }

        /// <summary>
        /// Each option clears its own group. DipLength also clears the water fields and first
        /// length.
        /// </summary>
        public virtual void ClearActuals(ClearActualsOptions options)
        {
            if (options.HasFlag(ClearActualsOptions.Comments))
            {
                _Comment = "";
                _LoadingComment = "";
            }
            if (options.HasFlag(ClearActualsOptions.DipLength))
            {
                _MeasuredLength = null;
                _FirstLength = null;
                _DepthToWater = null;
                _WetSides = null;
                _WaterAfter = null;
                _WaterStart = 0;
                _ConflictWaterMeasure = false;
            }
            if (options.HasFlag(ClearActualsOptions.DrillActuals))
            {
                _CollarLocked = false;
                _DrilledAngle = null;
                _DrilledBearing = null;
                _DrilledCoords = null;
                _DrilledToe = null;
                _DrilledDiameter = null;
                _DrilledLength = null;
            }
            if (options.HasFlag(ClearActualsOptions.Water))
            {
                _DepthToWater = null;
                _WetSides = null;
                _WaterAfter = null;
                _WaterStart = 0;
                _ConflictWaterMeasure = false;
            }
            if (options.HasFlag(ClearActualsOptions.Temperature))
            {
                _Temperature = null;
            }
            if (options.HasFlag(ClearActualsOptions.ActualLoading))
            {
                _ActualLoading = new HoleLoading() { LoadingType = HoleLoadingType.Actual };
                _ActualLoading.Diameter = Loading.Diameter;
                AddLoggedDetsToActual();
            }
            if (options.HasFlag(ClearActualsOptions.MeasuredDiameter))
            {
                _MeasuredDiameter = null;
            }
            if (options.HasFlag(ClearActualsOptions.MeasuredCollar))
            {
                _MeasuredCoords = null;
            }
            if (options.HasFlag(ClearActualsOptions.DrilledLength))
            {
                _DrilledLength = null;
            }
            if (options.HasFlag(ClearActualsOptions.Abandoned))
            {
                _IsAbandoned = false;
            }
            if (options.HasFlag(ClearActualsOptions.NotDrilled))
            {
                _NotDrilled = false;
            }
            // alwaysUpdate makes AfterLengthChange run even when the length did not change.
            UpdateBestAvailableData(true, true);
        }

        /// <summary>
        /// Copies logged EBS detonators from the design loading into the actual loading, replacing
        /// its initiation system. It does nothing when no EBS point has an ID.
        /// </summary>
        public virtual void AddLoggedDetsToActual()
        {
            if (!Loading.InitPoints.Any(x => x.Selector.IsEBS() && x.IkonID != ISResource.EBS_UNDEF_ID))
            {
                return;
            }
            _ActualLoading.ClearIS();
            foreach (InitiationPoint pt in Loading.InitPoints)
            {
                if (pt.Selector.IsEBS() && pt.IkonID != ISResource.EBS_UNDEF_ID)
                {
                    InitiationPoint actualPt = (InitiationPoint)pt.Clone();
                    // Depth is clamped to the actual loading length, and the deck index is clamped
                    // into the existing decks.
                    if (actualPt.Depth > _ActualLoading.Length)
                    {
                        actualPt.Depth = _ActualLoading.Length;
                    }
                    actualPt.FixedCustomDepth();
                    _ActualLoading.InitPoints.Add(actualPt);
                    if (actualPt.DeckInx < 0)
                    {
                        actualPt.DeckInx = 0;
                    }
                    if (actualPt.DeckInx >= _ActualLoading.Decks.Count)
                    {
                        actualPt.DeckInx = _ActualLoading.Decks.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Direction cosine along X: sin(angle)·sin(bearing). For example, angle 90° and bearing
        /// 90° give 1.
        /// </summary>
        public double GetCosX()
        {
            return Math.Sin(Angle) * Math.Sin(Bearing);
        }

        public double GetCosY()
        {
            return Math.Sin(Angle) * Math.Cos(Bearing);
        }

        /// <summary>
        /// Negative, because the hole runs down from the collar.
        /// </summary>
        public double GetCosZ()
        {
            return -Math.Cos(Angle);
        }

        /// <summary>
        /// Length of the first deck when it is stemming, else 0.
        /// </summary>
        public double StemmingDepth()
        {
            if (_Loading.IsEmpty)
            {
                return 0;
            }
            if (_Loading.Decks[(int)0].Explosive != null && _Loading.Decks[(int)0].Explosive.Stemming)
            {
                return _Loading.Decks[(int)0].Length;
            }
            return 0;
        }

        public double StemmingDepthActual()
        {
            if (_ActualLoading.IsEmpty)
            {
                return 0;
            }
            if (_ActualLoading.Decks[(int)0].Explosive != null && _ActualLoading.Decks[(int)0].Explosive.Stemming)
            {
                return _ActualLoading.Decks[(int)0].Length;
            }
            return 0;
        }

        /// <summary>
        /// The actual loading is used only when requested and non-empty.
        /// </summary>
        public double FlyrockStemmingDepth(bool useActuals)
        {
            if (useActuals && ActualLoading != null && !ActualLoading.IsEmpty)
            {
                return ActualLoading.FlyrockStemmingDepth();
            }
            return _Loading.FlyrockStemmingDepth();
        }

        /// <summary>
        /// Sums stemming decks from the collar until air, a non-stemming deck or a later pillow
        /// deck.
        /// </summary>
        public double StemmingDepth2()
        {
            if (_Loading.IsEmpty)
            {
                return 0;
            }
            double length = 0;
            for (int i = 0; i < _Loading.Decks.Count; i++)
            {
                if (!_Loading.Decks[i].Explosive.Stemming || _Loading.Decks[i].Explosive.IsAir())
                {
                    break;
                }
                if (i > 0 && _Loading.Decks[i].IsPillow)    //Jira # 35019 this is no longer contiguous!
                {
                    break;
                }
                length = (double)(length + Loading.Decks[i].Length);
            }
            return length;
        }

        /// <summary>
        /// Same walk as ActualBackfill on the design loading, but an empty hole gives 0 rather than
        /// -1.
        /// </summary>
        public double BackFill2()
        {
            if (_Loading.IsEmpty)
            {
                return 0;
            }
            double backFill = 0;
            for (int i = _Loading.NumDecks - 1; i > 0; i--)
            {
                if (!_Loading.Decks[i].IsStemming || _Loading.Decks[i].IsEmpty ||
                    HoleLoadingDeck.ExplosiveType(_Loading.Decks[i].Explosive) == DeckExplosiveType.AirBagDeck)
                {
                    break;
                }
                backFill = (double)(backFill + _Loading.Decks[i].Length);
            }
            return backFill;
        }

        public virtual double GetHoleDepth(bool useBoreTrak)
        {
            return Length;
        }

        /// <summary>
        /// down the hole to a depth. Translated from interface, but missing cpp implementation.
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public virtual T3DVector GetPositionDownHole(double depth)
        {
            // Unit direction from angle and bearing, scaled by depth and added to the collar.
            T3DVector pos = new T3DVector(Math.Sin(_Bearing) * Math.Sin(_Angle), Math.Cos(_Bearing) * Math.Sin(_Angle),
                -Math.Cos(_Angle));
            pos.Scale(depth);
            return _Coords.Add(pos);
        }

        public virtual T3DVector GetDesignPointDownHole(double depth, bool useBoretrack)
        {
            // Needs a design collar and design toe. Depths past Length return a copy of the design
            // toe.
            if (_DesignCoords == null || DesignToe == null)
            {
                return null;
            }
            if (depth > Length)
            {
                return new T3DVector(DesignToe);
            }
            return T3DVector.FindIntermediateAtStep(DesignCoords, DesignToe, depth);
        }

        public virtual T3DVector GetPointDownHole(double depth, bool useBoretrack)
        {
            return T3DVector.FindIntermediateAtStep(Coords, ToePt, depth);
        }

        public virtual T3DVector CalculatePointAtElevation(double elevation, bool useActual)
        {
            // Uses the current toe or the design-track toe. It returns null above the collar,
            // below the toe, or for a flat hole.
            T3DVector toe = useActual ? ToePt : DesignTrackToe();
            if (elevation > _Coords.Z || Math.Abs(_Coords.Z - toe.Z) < 0.001)
            {
                return null;
            }
            if (elevation < toe.Z)
            {
                return null;
            }
            // For example, collar 100, toe 88 and elevation 94 give the fraction 0.5.
            return T3DVector.FindIntermediate(Coords, toe, (_Coords.Z - elevation) / (_Coords.Z - toe.Z));
        }

        /// <summary>
        /// Interpolate between point a and b by length l
        /// </summary>
        /// <param name="coords"></param>
        /// <param name="toe"></param>
        /// <param name="elevation"></param>
        /// <returns></returns>
        public static T3DVector CalculatePointAtElevation(T3DVector coords, T3DVector toe, double elevation)
        {
            // Same rules as the instance version, for any collar and toe pair.
            if (elevation > coords.Z || Math.Abs(coords.Z - toe.Z) < 0.001)
            {
                return null;
            }

            if (elevation < toe.Z)
            {
                return null;
            }

            return T3DVector.FindIntermediate(coords, toe, (coords.Z - elevation) / (coords.Z - toe.Z));
        }
        /// <summary>
        /// Clear all the programmed information in this hole. Does not priovide an undo.
        /// </summary>
        public void UnProgramEBS()
        {
            // Program state is cleared as well as the loading times, then timing is recomputed.
            _Loading.UnProgramEBS();
            ClearHorizonProgramState();

            this.CalcInholeTiming();
        }

        public void SetFirstFiringTimeLessOffset()
        {
            _ProgramTime = _Loading.FirstFiringTimeLessOffset();
        }

        /// <summary>
        /// zero out the delays of the blastholes horizon in the in-hole loading. If the horizon is out of bounds then it is the same as unprogram ebs.
        /// </summary>
        /// <param name="horizon"></param>
        public void UnProgramEBSHorizon(int horizon)
        {
            // Horizons are 1-based, and anything below 1 unprograms the whole hole.
            if (horizon < 1)
            {
                UnProgramEBS();
            }
            else
            {
                _Loading.UnProgramEBSHorizon(horizon);
                HorizonProgramState[horizon - 1] = HoleProgramState.Unprogrammed;
            }

            this.CalcInholeTiming();
        }

        /// <summary>
        /// Empty the hole and unprogrm its in-hole loading. Force means ignore loading manually.
        /// </summary>
        /// <param name="provUndo"></param>
        /// <param name="force"></param>
        public void EmptyHole(bool provUndo, bool force)
        {
            // Hand-edited loadings survive unless force is set.
            if (!force && _Loading.ManuallyEditted)
            {
                return;
            }
            // Saved restore times are dropped unless logged EBS detonators remain.
            if (!HasEBSLogged())
            {
                ClearInitiatorTimes();
            }

            // Walks in reverse, so deleting ties does not skip entries.
            for (int i = _ForwardTies.Count - 1; i >= 0; i--)
            {
                if (_ForwardTies[i].InitiationPt != null)
                {
                    _ForwardTies[i].Delete(provUndo, false);
                }
            }
            _Loading.EmptyHole();
            // The emptied loading keeps the hole length.
            _Loading.Length = _Length;
            _LoadingTemplate.EmptyHole();
            UpdateLoggingExceptions();
        }

        public virtual void AddUserSnapShot(string extra) { }

        /// <summary>
        /// Ensure the loading in this hole is empty or legal.
        /// </summary>
        /// <param name="provUndo"></param>
        public void CheckForValidLoadingElseClear(bool provUndo)
        {
            // Any deck of zero or negative length forces a full empty.
            bool emptyIt = false;
            foreach (HoleLoadingDeck deck in _Loading.Decks)
            {
                if (deck.Length <= 0)
                {
                    emptyIt = true;
                }
            }
            if (emptyIt)
            {
                EmptyHole(provUndo, true);
            }
        }

        /// <summary>
        /// Gives EBS points without a time one. With strata timing, a point takes the first timed
        /// point of its horizon minus that point's design offset; otherwise it takes the hole
        /// program time.
        /// </summary>
        public void SetUnassignedTimes()
        {
            SetInitPointHorizons();
            foreach (InitiationPoint pt in Loading.InitPoints)
            {
                if (pt.Selector.IsEBS() && pt.ProgramTime == ISResource.EBS_UNDEF_TIME)
                {
                    if (BlastContext.Context.SPDesignData.EBSStrataTiming)
                    {
                        InitiationPoint firstpt = Loading.InitPoints.Where(x => x.Selector.IsEBS()
                            && x.ProgramTime != ISResource.EBS_UNDEF_TIME && x.Horizon == pt.Horizon).FirstOrDefault();
                        if (firstpt != null)
                        {
                            pt.SetAutoTime(firstpt.ProgramTime - firstpt.DesignOffset);
                        }
                        else
                        {
                            pt.SetAutoTime(ProgramTime);
                        }
                    }
                    else if (ProgramTime != ISResource.EBS_UNDEF_TIME)
                    {
                        pt.SetAutoTime(ProgramTime);
                    }
                }
            }
        }

        /// <summary>
        /// When loading in sp design, we invalidate the calcs after a rule application rather than reapplying the rules. This marks the hole such that the reapply Invalid is not tripped.
        /// </summary>
        public void RuleApplied()
        {
            _LoadingRuleValid = true;
        }

        public void HoleDataUpdated()
        {
            _LoadingRuleValid = false;
        }

        public override bool IsDisconnected()
        {
            return false;
        }

        public override void SetHorizonProgramTime(double value, int iHorizon)
        {
            SetHorizonProgramTime(value, iHorizon, true);
        }

        /// <summary>
        /// Up adds the configured delay and Down subtracts it. For example, an inter-deck delay of
        /// 5 with Down gives -5.
        /// </summary>
        public virtual void SetHorizonProgramTime(double value, int iHorizon, bool useIncrements)
        {
            base.SetHorizonProgramTime(value, iHorizon);
            double interDeck = 0;
            double inTrayDelay = 0;
            if (useIncrements)
            {
                if (BlastContext.Context.SPDesignData.EBSInterDeckMethod == DelayFiringMethod.Up)
                {
                    interDeck = BlastContext.Context.SPDesignData.EBSInterDeckDelay;
                }
                else if (BlastContext.Context.SPDesignData.EBSInterDeckMethod == DelayFiringMethod.Down)
                {
                    interDeck = -BlastContext.Context.SPDesignData.EBSInterDeckDelay;
                }
                if (BlastContext.Context.SPDesignData.EBSIntraDeckMethod == DelayFiringMethod.Up)
                {
                    inTrayDelay = BlastContext.Context.SPDesignData.EBSIntraDeckDelay;
                }
                else if (BlastContext.Context.SPDesignData.EBSIntraDeckMethod == DelayFiringMethod.Down)
                {
                    inTrayDelay = -BlastContext.Context.SPDesignData.EBSIntraDeckDelay;
                }
            }

            _Loading.SetEBSTimes(value, BlastContext.Context.SPDesignData.EBSUseOffsets, interDeck, inTrayDelay, iHorizon);
            this.CalcInholeTiming();

            Invalidate(SPInvalidationSet.INVLD_TIMING);
            InvalidateDisplay();
        }


        /// <summary>
        /// Add a delay of value to the hole loading time and all initiators for the given horizon.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="iHorizon"></param>
        public void AddHorizonProgramTime(double value, int iHorizon)
        {
            SetInitPointHorizons();

            // The hole program time is clamped at 0 before the same value is added to the
            // horizon's EBS times.
            _ProgramTime += value;
            if (_ProgramTime < 0)
                _ProgramTime = 0;

            _Loading.AddEBSTimes(value, iHorizon);
            this.CalcInholeTiming();

            Invalidate(SPInvalidationSet.INVLD_TIMING);
            InvalidateDisplay();
        }

        /// <summary>
        /// Same increments as SetHorizonProgramTime, applied to the active horizon.
        /// </summary>
        protected override void SetProgramTime(double time)
        {
            base.SetProgramTime(time);
            double interDeck = 0;
            double inTrayDelay = 0;
            if (BlastContext.Context.SPDesignData.EBSInterDeckMethod == DelayFiringMethod.Up)
            {
                interDeck = BlastContext.Context.SPDesignData.EBSInterDeckDelay;
            }
            else if (BlastContext.Context.SPDesignData.EBSInterDeckMethod == DelayFiringMethod.Down)
            {
                interDeck = -BlastContext.Context.SPDesignData.EBSInterDeckDelay;
            }
            if (BlastContext.Context.SPDesignData.EBSIntraDeckMethod == DelayFiringMethod.Up)
            {
                inTrayDelay = BlastContext.Context.SPDesignData.EBSIntraDeckDelay;
            }
            else if (BlastContext.Context.SPDesignData.EBSIntraDeckMethod == DelayFiringMethod.Down)
            {
                inTrayDelay = -BlastContext.Context.SPDesignData.EBSIntraDeckDelay;
            }
            _Loading.SetEBSTimes(time, BlastContext.Context.SPDesignData.EBSUseOffsets, interDeck, inTrayDelay, BlastContext.Context.ActiveHorizon);
            this.CalcInholeTiming();
            Invalidate(SPInvalidationSet.INVLD_TIMING);
        }


        #region IkonColorcode Import

        /// <summary>
        /// IDs are hexadecimal. The i-th ID goes to the i-th point counted from the deepest, so
        /// with 3 points ids[0] is the deepest; "1A" becomes 26. Unparsable IDs become undefined.
        /// </summary>
        public virtual void SetEBSIds(string[] ids)
        {
            if (ContainsEBS() && Loading.NumInitPoints > 0)
            {
                int nIds = ids.Length;
                for (int i = 0; i < nIds; i++)
                {
                    if (i < Loading.NumInitPoints)
                    {
                        InitiationPoint initpt = Loading.InitPointsByDepth(Loading.NumInitPoints - i - 1);
                        uint UID;
                        if (UInt32.TryParse(ids[i], System.Globalization.NumberStyles.HexNumber,
                            System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out UID))
                        {
                            initpt.IkonID = UID;
                        }
                        else
                        {
                            initpt.IkonID = ISResource.EBS_UNDEF_ID;
                        }
                    }
                    else
                    {
                        // Extra IDs create new points copying the first point's selector, depth
                        // and deck.
                        InitiationPoint initpt = new InitiationPoint(Loading.InitPoints[0].Selector, Loading.InitPoints[0].Depth);
                        Loading.AddInitPt(initpt, Loading.InitPoints[0].DeckInx);
                        uint UID;
                        if (UInt32.TryParse(ids[i], System.Globalization.NumberStyles.HexNumber,
                            System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out UID))
                        {
                            initpt.IkonID = UID;
                        }
                        else
                        {
                            initpt.IkonID = ISResource.EBS_UNDEF_ID;
                        }
                    }
                }
            }
            InvalidateCalculations();
        }

        /// <summary>
        /// Smallest defined EBS program time in the horizon, or MAX_FIRING_TIME when none.
        /// </summary>
        public double FirstIkonTime(int horizon)
        {
            double time = MAX_FIRING_TIME;
            for (int i = 0; i < _Loading.NumInitPoints; i++)
            {
                InitiationPoint ipt = _Loading.InitPointsByDepth(i);
                if (ipt.Selector != null && ipt.Selector.IsEBS() && ipt.ProgramTime != ISResource.EBS_UNDEF_TIME && ipt.Horizon == horizon)
                {
                    if (ipt.ProgramTime < time)
                    {
                        time = ipt.ProgramTime;
                    }
                }
            }
            return time;
        }

        /// <summary>
        /// ToArray copies the outer arrays, so a later SaveInitiatorTimes does not change this
        /// second set; the inner DetData arrays are shared.
        /// </summary>
        public void SaveIkonProperties()
        {
            SaveInitiatorTimes();
            _SaveInitHorizons2 = _SaveInitHorizons.ToArray();
            _SaveInitChargeNum2 = _SaveInitChargeNum.ToArray();
            _SaveInitChargeInx2 = _SaveInitChargeInx.ToArray();
            _SaveInitOfs2 = _SaveInitOfs.ToArray();
            _SaveInitTimes2 = _SaveInitTimes.ToArray();
            _SaveInitDecks2 = _SaveInitDecks.ToArray();
            _SaveIkonIDs2 = _SaveIkonIDs.ToArray();
            _SaveIkonData2 = _SaveIkonData.ToArray();
            _SaveMissingIkon2 = _SaveMissingIkon.ToArray();
            _SaveAutoTime2 = _SaveAutoTime.ToArray();
            _SaveEditted2 = _SaveEditted.ToArray();
        }

        /// <summary>
        /// Every program time is made undefined first, because RestoreInitiatorTimes only fills
        /// undefined times. SetUnassignedTimes then fills what remains.
        /// </summary>
        public void RestoreIkonProperties()
        {
            _SaveInitHorizons = _SaveInitHorizons2;
            _SaveInitChargeNum = _SaveInitChargeNum2;
            _SaveInitChargeInx = _SaveInitChargeInx2;
            _SaveInitOfs = _SaveInitOfs2;
            _SaveInitTimes = _SaveInitTimes2;
            _SaveInitDecks = _SaveInitDecks2;
            _SaveIkonIDs = _SaveIkonIDs2;
            _SaveIkonData = _SaveIkonData2;
            _SaveMissingIkon = _SaveMissingIkon2;
            _SaveAutoTime = _SaveAutoTime2;
            _SaveEditted = _SaveEditted2;
            foreach (InitiationPoint initPt in Loading.InitPoints)
            {
                initPt.ProgramTime = ISResource.EBS_UNDEF_TIME;
            }
            RestoreInitiatorTimes();
            SetUnassignedTimes();
        }

        /// <summary>
        /// Save the information needed to restore ebs timings after a ikon upload only.
        /// </summary>
        public virtual void SaveInitiatorTimes()
        {
            // Saves each point in depth order. Times and offsets are kept only for EBS points with
            // a defined time, and edit flags are reset after saving.
            SetInitPointHorizons();
            _SaveInitHorizons = new int[_Loading.NumInitPoints];
            _SaveInitChargeNum = new int[_Loading.NumInitPoints];
            _SaveInitChargeInx = new int[_Loading.NumInitPoints];
            _SaveInitOfs = new double[_Loading.NumInitPoints];
            _SaveInitTimes = new double[_Loading.NumInitPoints];
            _SaveInitDecks = new int[_Loading.NumInitPoints];
            _SaveIkonIDs = new uint[_Loading.NumInitPoints];
            _SaveIkonData = new int[_Loading.NumInitPoints][];
            _SaveMissingIkon = new int[_Loading.NumInitPoints];
            _SaveAutoTime = new bool[_Loading.NumInitPoints];
            _SaveEditted = new bool[_Loading.NumInitPoints];
            for (int i = 0; i < _Loading.NumInitPoints; i++)
            {
                InitiationPoint ip = _Loading.InitPointsByDepth(i);
                _SaveInitTimes[i] = ISResource.EBS_UNDEF_TIME;
                _SaveInitOfs[i] = 0;
                _SaveInitHorizons[i] = ip.Horizon;
                _SaveInitChargeNum[i] = ip.ChargeNum;
                _SaveInitChargeInx[i] = ip.ChargeIndex;
                _SaveInitDecks[i] = ip.HorizonIndex;
                _SaveIkonIDs[i] = ip.IkonID;
                _SaveIkonData[i] = ip.DetData;
                _SaveAutoTime[i] = ip.AutoTime;
                _SaveEditted[i] = ip.Editted;

                _SaveMissingIkon[i] = ip.IkonFlag;
                if (ip.Selector != null && ip.Selector.IsEBS() && ip.ProgramTime != ISResource.EBS_UNDEF_TIME)
                {
                    _SaveInitTimes[i] = ip.ProgramTime;
                    _SaveInitOfs[i] = ip.DesignOffset;
                }
                ip.Editted = false;
            }
        }

        /// <summary>
        /// Restore the information needed to restore ebs timings after a ikon upload only.
        /// </summary>
        public virtual void RestoreInitiatorTimes()
        {
            // A null save means nothing to restore.
            if (_SaveInitTimes == null)
            {
                return;
            }
            SetInitPointHorizons();
            for (int i = 0; i < _SaveInitTimes.Length; i++)
            {
                if (_SaveInitTimes[i] != ISResource.EBS_UNDEF_TIME)
                {
                    InitiationPoint ip = null;
                    foreach (InitiationPoint pt in Loading.InitPoints)
                    {
                        // The first point with the saved charge number receives the values.
                        if (pt.ChargeNum == _SaveInitChargeNum[i])
                        {
                            ip = pt;
                            break;
                        }
                    }
                    if (ip != null && ip.Selector != null && ip.Selector.IsEBS())
                    {
                        // Only points still without a time are restored. Edited ones switch their
                        // horizon to manual.
                        if (ip.ProgramTime == ISResource.EBS_UNDEF_TIME)
                        {
                            if (ip.Editted)
                            {
                                SetHorizonToManual(ip.Horizon);
                            }
                            ip.IkonID = _SaveIkonIDs[i];
                            ip.DetData = _SaveIkonData[i];
                            ip.IkonFlag = _SaveMissingIkon[i];
                            ip.AutoTime = false;
                            ip.DesignOffset = _SaveInitOfs[i];
                            ip.ProgramTime = _SaveInitTimes[i];
                            ip.AutoTime = _SaveAutoTime[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear the initiator time restore information so we dont restore.
        /// </summary>
        public void ClearInitiatorTimes()
        {
            _SaveInitTimes = null;
        }

        public bool HasSavedInitatorTimes
        {
            get
            {
                // True when at least one saved time is defined; false when nothing is saved.
                return _SaveInitTimes?.Any(x => x != ISResource.EBS_UNDEF_TIME) ?? false;
            }
        }

        #endregion

        #region Explosive amount calcs

        public double ExplWeight => _Loading.ExplosiveWeight;

        /// <summary>
        /// NB ABB Code doesnt not seem to take single deck primed blastholes into account when calculating the mass per meter.
        /// </summary>
        public virtual double ChargeMassPerMetre(bool useActuals, int deckInx)
        {
            // -1 means the first charge: its weight over its length. For example, 200 over 8 m
            // gives 25. Zero-length decks give 0.
            if (deckInx == -1)
            {
                if (_Charges.Length > 0)
                    return _Charges[0].ExplWeight / (_Charges[0].EndDepth - _Charges[0].StartDepth);
                return 0;
            }

            if (_Loading.Decks[deckInx].Length != 0)
            {
                return (_Loading.Decks[deckInx].Weight / _Loading.Decks[deckInx].Length);
            }
            return 0;
        }
        #endregion

        public string DrillMethodName
        {
            get
            {
                return DrillMethod_Name(_DrillMethod);
            }
        }

        /// <summary>
        /// Return status of design mode
        /// </summary>
        /// <returns></returns>
        public bool IsDesignMode
        {
            get
            {
                return (DesignMode == DesignModeType.Design);
            }
        }

        /// <summary>
        /// Return the name of the drilling method
        /// </summary>
        /// <returns></returns>
        public static string DrillMethod_Name(DrillingMethodType _DrillMethod)
        {
            // Drill-to-length and any other method fall to the default name.
            switch (_DrillMethod)
            {
                case DrillingMethodType.DrillToBenchHeight:
                    return Galmevo.CommonDesign.Properties.StrResources.stDrillBenchHeight;
                case DrillingMethodType.DrillToFloor:
                    return Galmevo.CommonDesign.Properties.StrResources.stDrillToFloor;
                case DrillingMethodType.DrillToRL:
                    return Galmevo.CommonDesign.Properties.StrResources.stDrillToRL;
                default:
                    return Galmevo.CommonDesign.Properties.StrResources.stDrillFixedLength;
            }
        }

        public double GetLastEBSTime()
        {
            return _Loading.GetLastEBSTime();
        }

        /// <summary>
        /// For detonator and cord boosters, the closest to the collar legal firing point.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="charge"></param>
        /// <returns></returns>
        public virtual bool GetFiringCharge(out T3DVector location, out ChargeInfo charge)
        {
            // Interpolates between collar and toe at the first firing charge's midpoint. For
            // example, MidLocation 0.75 with collar Z 100 and toe Z 88 gives Z 91.
            location = null;
            charge = null;
            if (!HasInHoleFiringEvent())
            {
                return false;
            }
            int chargeInx = _FirstFiringCharge;
            charge = _Charges[chargeInx];
            double ratio = charge.MidLocation;
            double oneMinusRatio = 1.0 - ratio;
            location = new T3DVector(Coords.X * oneMinusRatio + ToePt.X * ratio, Coords.Y * oneMinusRatio + ToePt.Y * ratio,
                Coords.Z * oneMinusRatio + ToePt.Z * ratio);
            return true;

        }

        /// <summary>
        /// For detonator and cord boosters, the closest to the collar legal firing point for the first charge given.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="horizon"></param>
        /// <returns></returns>
        public virtual bool GetFiringCharge(out T3DVector location, int horizon)
        {
            // Horizon 0 takes all charges. The point sits midway between the first matching top
            // and the last matching bottom; for example, 0.3 and 0.9 give 0.6.
            location = null;
            int cnt = 0;
            double ratioT = 0.0;
            double ratioB = 0.0;
            foreach (ChargeInfo c in _Charges)
            {
                if (horizon == 0 || c.Horizon == horizon)
                {
                    ++cnt;
                    if (cnt == 1)
                    {
                        ratioT = c.TopLocation;
                    }
                    ratioB = c.BottomLocation;
                }
            }
            if (cnt == 0)
            {
                return false;
            }
            double ratio = (ratioB + ratioT) / 2.0;
            double oneMinusRatio = 1.0 - ratio;
            location = new T3DVector(Coords.X * oneMinusRatio + ToePt.X * ratio, Coords.Y * oneMinusRatio + ToePt.Y * ratio,
                Coords.Z * oneMinusRatio + ToePt.Z * ratio);
            return true;

        }

        /// <summary>
        /// Perform in hole timing calculation
        /// </summary>
        public void CalcInholeTiming()
        {
            // The actual loading is timed only in Actual mode with actual data; its duplicate
            // outputs go to scratch variables. The design loading always sets the node and
            // first-firing values.
            if (DesignMode == DesignModeType.Actual && !_ActualLoading.IsEmpty)
            {
                double mt, nt, vt;
                int fc;
                CalcInholeTiming(_ActualLoading, HasIntercepts(), HorizonProgramState, ref _MeanTime, ref _NominalTime, ref _Variance,
                    out _ActualCharges, out _ActualInitPoints, out mt, out nt, out vt, out mt, out fc);
            }
            else
            {
                _ActualCharges = new ChargeInfo[0];
                _ActualInitPoints = new InitPointInfo[0];
            }

            CalcInholeTiming(_Loading, HasIntercepts(), HorizonProgramState, ref _MeanTime, ref _NominalTime, ref _Variance,
                out _Charges, out _InitPoints, out _NodeMean, out _NodeNominal, out _NodeVariance, out _FirstFiringTime, out _FirstFiringCharge);
        }

        /// <summary>
        /// STATIC Copy the standard ABB algortithm for tie calculation in-hole. This allows us to use different species of loading. Because SP Drill uses a tweaked
        /// version with entire charge response to shock tube, the Shot Plus model and SP Design model may differ. Use shot plus model for CCX exports.
        /// </summary>
        /// <param name="loading">prefrred loading for the calc, Design, Actual, Final etc.</param>
        /// <param name="meanTime">first detonator ResTime</param>
        /// <param name="variance">first detonator Variance</param>
        /// <param name="charges">initiators of each charge</param>
        /// <param name="initPoints">all initiators in ascending depth</param>
        /// <param name="nodeMean">hole fire time</param>
        /// <param name="nodeNominal">nominal time</param>
        /// <param name="nodeVariance">hole fire timing variance</param>
        /// <param name="firstFiringTime">time until first charge fires inhole</param>
        /// <param name="firstFiringCharge">charge that fires first inhole from overall list.</param>
        public static void CalcInholeTiming(HoleLoading loading, bool hasIntercepts, HoleProgramState[] horizonProgramState,
            ref double meanTime, ref double nominalTime, ref double variance,
            out ChargeInfo[] charges, out InitPointInfo[] initPoints, out double nodeMean, out double nodeNominal, out double nodeVariance,
            out double firstFiringTime, out int firstFiringCharge)
        {
            // Node totals start at zero and build up in SetInitPt.
            nodeNominal = 0;
            nodeMean = 0;
            nodeVariance = 0;
            initPoints = new InitPointInfo[loading.NumInitPoints];
            for (int i = 0; i < initPoints.Length; i++)
            {
                initPoints[i] = new InitPointInfo();
            }
            // The charge count from NumberOfCharges must match the deck grouping below, which
            // fills charges by index.
            charges = new ChargeInfo[loading.NumberOfCharges()];
            for (int i = 0; i < charges.Length; i++)
            {
                charges[i] = new ChargeInfo();
            }

            // Sorted points. initPoints uses the same indices.
            IList<InitiationPoint> pts = loading.GetSortedInitPoints(true);
            if (loading.CollarTieUp == CollarTieMethod.BottomUp)
            {
                // Bottom-up timing processes from the last point, adding node delays for every
                // point after the first one processed.
                for (int ipt = pts.Count - 1; ipt > -1; ipt--)
                {
                    SetInitPt(loading, initPoints, ipt, pts, (ipt != pts.Count - 1), horizonProgramState, ref nodeMean, ref nodeNominal,
                        ref nodeVariance);
                }
            }
            else if (loading.CollarTieUp == CollarTieMethod.TopDown)
            {
                // Top-down timing adds node delays after the first point.
                for (int ipt = 0; ipt < pts.Count; ipt++)
                {
                    SetInitPt(loading, initPoints, ipt, pts, (ipt != 0), horizonProgramState, ref nodeMean, ref nodeNominal, ref nodeVariance);
                }
            }
            else
            {
                // Other tie methods add no node delay.
                for (int ipt = 0; ipt < pts.Count; ipt++)
                {
                    SetInitPt(loading, initPoints, ipt, pts, false, horizonProgramState, ref nodeMean, ref nodeNominal, ref nodeVariance);
                }
            }

            if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
            {
                nodeMean = nodeNominal;
            }

            // cord tracing in the deck...
            if (loading.CordTracing != null)
            {
                // Cord tracing: each timed non-cord point pushes times to cord points deck by
                // deck, first toward higher deck indices and then toward lower ones. It stops at
                // non-upline stemming. For example, mean 500 at 10 m, a cord point at 14 m and
                // PropDel 0.2 give 500.8.
                bool hasDetonators = false;
                foreach (InitPointInfo ipi in initPoints)
                {
                    if (ipi.InitPt.Selector.ItemType != SelectorType.ISPAL_CORD && ipi.MeanTime != ISResource.EBS_UNDEF_TIME)
                    {
                        hasDetonators = true;
                        for (int i = ipi.InitPt.DeckInx; i < loading.NumDecks; i++)
                        {
                            if (!loading.Decks[i].Upline && loading.Decks[i].Explosive.Stemming)
                                break;
                            foreach (InitPointInfo ipi2 in initPoints)
                            {
                                double time = ipi.MeanTime + Math.Abs((ipi.InitPt.Depth - ipi2.InitPt.Depth)) *
                                    loading.CordTracing.PropDel;
                                if (ipi != ipi2 && ipi2.InitPt.Selector.ItemType == SelectorType.ISPAL_CORD &&
                                    ipi2.InitPt.DeckInx == i)
                                {
                                    // A cord point keeps the earliest arrival found.
                                    if (ipi2.MeanTime == ISResource.EBS_UNDEF_TIME ||
                                        ipi2.MeanTime > time)
                                    {
                                        ipi2.NomTime = ipi.NomTime;
                                        ipi2.MeanTime = time;
                                        if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                                        {
                                            ipi2.MeanTime = ipi2.NomTime;
                                        }
                                        ipi2.Variance = Math.Pow(ipi.Variance, 2.0) + Math.Pow(Math.Abs((ipi.InitPt.Depth - ipi2.InitPt.Depth)) *
                                            loading.CordTracing.PropDel * loading.CordTracing.PropCV / 100.0, 2.0);
                                        ipi2.EBS = ipi.EBS;
                                    }
                                }
                            }
                        }
                        for (int i = ipi.InitPt.DeckInx - 1; i > -1; i--)
                        {
                            if (!loading.Decks[i].Upline && loading.Decks[i].Explosive.Stemming)
                                break;
                            foreach (InitPointInfo ipi2 in initPoints)
                            {
                                double time = ipi.MeanTime + Math.Abs((ipi.InitPt.Depth - ipi2.InitPt.Depth)) *
                                    loading.CordTracing.PropDel;
                                if (ipi != ipi2 && ipi2.InitPt.Selector.ItemType == SelectorType.ISPAL_CORD &&
                                    ipi2.InitPt.DeckInx == i)
                                {
                                    if (ipi2.MeanTime == ISResource.EBS_UNDEF_TIME ||
                                        ipi2.MeanTime > time)
                                    {
                                        ipi2.NomTime = ipi.NomTime;
                                        ipi2.MeanTime = time;
                                        if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                                        {
                                            ipi2.MeanTime = ipi2.NomTime;
                                        }
                                        ipi2.Variance = Math.Pow(ipi.Variance, 2.0) + Math.Pow(Math.Abs((ipi.InitPt.Depth - ipi2.InitPt.Depth)) *
                                            loading.CordTracing.PropDel * loading.CordTracing.PropCV / 100.0, 2.0);
                                        ipi2.EBS = ipi.EBS;
                                    }
                                }
                            }
                        }
                    }
                }
                // Without detonators, cord timing starts from the hole node time at the collar.
                if (!hasDetonators)
                {
                    for (int i = 0; i < loading.NumDecks; i++)
                    {
                        if (!loading.Decks[i].Upline && loading.Decks[i].Explosive.Stemming)
                            break;
                        foreach (InitPointInfo ipi2 in initPoints)
                        {
                            double time = nodeMean + ipi2.InitPt.Depth * loading.CordTracing.PropDel;
                            if (ipi2.InitPt.Selector.ItemType == SelectorType.ISPAL_CORD && ipi2.InitPt.DeckInx == i)
                            {
                                if (ipi2.MeanTime == ISResource.EBS_UNDEF_TIME ||
                                    ipi2.MeanTime > time)
                                {
                                    ipi2.NomTime = nodeNominal;
                                    ipi2.MeanTime = time;
                                    if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                                    {
                                        ipi2.MeanTime = ipi2.NomTime;
                                    }
                                    ipi2.Variance = Math.Pow(nodeVariance, 2.0) + Math.Pow(ipi2.InitPt.Depth * loading.CordTracing.PropDel *
                                        loading.CordTracing.PropCV / 100.0, 2.0);
                                    ipi2.EBS = false;
                                }
                            }
                        }
                    }
                }
            }

            int iDeck = 0;
            int iend;
            int icharge = 0;
            int horizon = 0;

            while (iDeck < loading.Decks.Count)
            {
                // Non-explosive decks are skipped, unless empty with an initiator; such a deck
                // becomes its own charge.
                if (loading.Decks[iDeck].IsNonExplosive && (!loading.Decks[iDeck].HasInitiator() || !loading.Decks[iDeck].IsEmpty))
                {
                    ++iDeck;
                    continue;
                }
                iend = iDeck;
                // Adjacent explosive decks join into one charge. For example, decks stem, ANFO,
                // emulsion, stem, ANFO give charges spanning decks 1–2 and 4.
                if (!loading.Decks[iDeck].IsNonExplosive)
                {
                    while (iend < loading.Decks.Count - 1 && !loading.Decks[iend + 1].IsNonExplosive)
                    {
                        ++iend;
                    }
                }
                charges[icharge].FirstDeck = iDeck;
                charges[icharge].LastDeck = iend;
                charges[icharge].StartDepth = loading.Decks[iDeck].DeckStart;
                charges[icharge].EndDepth = loading.Decks[iend].DeckEnd;
                charges[icharge].MidDepth = ((charges[icharge].EndDepth) + (charges[icharge].StartDepth)) / 2.0;
                // Location fractions of the loading length. For example, 4 to 10 on 12 m gives a
                // midpoint of 0.583; a zero length gives 0.
                if (loading.Length > 0)
                {
                    charges[icharge].MidLocation = charges[icharge].MidDepth / loading.Length;
                    charges[icharge].TopLocation = charges[icharge].StartDepth / loading.Length;
                    charges[icharge].BottomLocation = charges[icharge].EndDepth / loading.Length;
                }
                else
                {
                    charges[icharge].MidLocation = 0;
                    charges[icharge].TopLocation = 0;
                    charges[icharge].BottomLocation = 0;
                }

                charges[icharge].ExplWeight = 0;
                for (int i = iDeck; i <= iend; i++)
                {
                    charges[icharge].ExplWeight = charges[icharge].ExplWeight + loading.Decks[i].ExplWeight();
                }

                // MAX_FIRING_TIME marks a charge with no usable initiator.
                charges[icharge].FirstInitPt = -1;
                charges[icharge].LastInitPt = -1;
                charges[icharge].NomInholeTime = MAX_FIRING_TIME;
                charges[icharge].MeanInholeTime = MAX_FIRING_TIME;
                charges[icharge].VarianceInholeTime = 0;
                charges[icharge].Sequence = -1;
                charges[icharge].DelayNum = "";
                int ipt = 0;
                int minTimeInspt = -1;
                foreach (InitiationPoint pt in pts)
                {
                    if (pt.DeckInx < iDeck)
                    {
                        ++ipt;
                        continue;
                    }
                    // The early break assumes pts is ordered by deck index.
                    if (pt.DeckInx > iend)
                    {
                        break;
                    }
                    if (charges[icharge].FirstInitPt == -1)
                    {
                        charges[icharge].FirstInitPt = ipt;
                        horizon = pt.Horizon;
                    }
                    initPoints[ipt].ChargeIndex = icharge;
                    charges[icharge].LastInitPt = ipt;
                    // The earliest mean time wins. EBS points count only when their mean time is
                    // above -1.
                    if (initPoints[ipt].MeanTime < charges[icharge].MeanInholeTime)
                    {
                        if (!initPoints[ipt].EBS || initPoints[ipt].MeanTime > -1)
                        {
                            charges[icharge].NomInholeTime = initPoints[ipt].NomTime;
                            charges[icharge].MeanInholeTime = initPoints[ipt].MeanTime;
                            charges[icharge].VarianceInholeTime = initPoints[ipt].Variance;
                            charges[icharge].InitiationDepth = initPoints[ipt].Depth;
                            charges[icharge].EBS = initPoints[ipt].EBS;
                            charges[icharge].CordInit = initPoints[ipt].CordInit;
                            charges[icharge].DelayNum = initPoints[ipt].DelayNum;
                            minTimeInspt = ipt;
                        }
                    }
                    ++ipt;
                }
                if (hasIntercepts)
                {
                    charges[icharge].Horizon = horizon;
                }
                else
                {
                    charges[icharge].Horizon = 1;
                }
                // The first-firing point of each charge loses its Safety flag.
                if (minTimeInspt > -1)
                {
                    initPoints[minTimeInspt].Safety = false; // initPoints are in ascending depth order
                }
                iDeck = iend + 1;
                ++icharge;
            }

            UpdateChargeFiringTimes(charges, initPoints, nominalTime, meanTime, variance,
                out firstFiringTime, out firstFiringCharge);
        }

        public virtual bool HasIntercepts()
        {
            return false;
        }

        public void UpdateChargeFiringTimes()
        {
            UpdateChargeFiringTimes(_Charges, _InitPoints, _NominalTime, _MeanTime, _Variance,
                out _FirstFiringTime, out _FirstFiringCharge);
        }
        public static void UpdateChargeFiringTimes(ChargeInfo[] charges, InitPointInfo[] initPoints, double nominalTime, double meanTime, double variance,
            out double firstFiringTime, out int firstFiringCharge)
        {

            firstFiringTime = MAX_FIRING_TIME;
            firstFiringCharge = -1;
            for (int i = 0; i < charges.Length; i++)
            {
                // EBS charges fire at their absolute programmed time. Others add the hole's times,
                // e.g. hole nominal 100 plus in-hole 25 gives 125.
                if (charges[i].EBS)
                {
                    charges[i].NomTime = charges[i].NomInholeTime;
                    charges[i].MeanTime = charges[i].MeanInholeTime;
                    charges[i].VarianceTime = charges[i].VarianceInholeTime;
                    if (charges[i].MeanTime >= 0 && charges[i].MeanTime < firstFiringTime)
                    {
                        firstFiringTime = charges[i].MeanTime;
                        firstFiringCharge = i;
                    }
                }
                else if (charges[i].CordInit)
                {
                    // Untimed cord charges keep the undefined marker.
                    if (charges[i].MeanInholeTime == ISResource.EBS_UNDEF_TIME)
                    {
                        charges[i].NomTime = charges[i].NomInholeTime;
                        charges[i].MeanTime = charges[i].MeanInholeTime;
                        charges[i].VarianceTime = charges[i].VarianceInholeTime;
                    }
                    else
                    {
                        if (nominalTime < MAX_FIRING_TIME && charges[i].NomInholeTime < MAX_FIRING_TIME)
                        {
                            charges[i].NomTime = nominalTime + charges[i].NomInholeTime;
                            charges[i].MeanTime = meanTime + charges[i].MeanInholeTime;
                            charges[i].VarianceTime = variance + charges[i].VarianceInholeTime;
                            if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                            {
                                charges[i].MeanTime = charges[i].NomTime;
                            }
                            if (charges[i].MeanTime >= 0 && charges[i].MeanTime < firstFiringTime)
                            {
                                firstFiringTime = charges[i].MeanTime;
                                firstFiringCharge = i;
                            }
                        }
                    }
                }
                else if (nominalTime < MAX_FIRING_TIME && charges[i].NomInholeTime < MAX_FIRING_TIME)
                {
                    charges[i].NomTime = nominalTime + charges[i].NomInholeTime;
                    charges[i].MeanTime = meanTime + charges[i].MeanInholeTime;
                    charges[i].VarianceTime = variance + charges[i].VarianceInholeTime;
                    if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                    {
                        charges[i].MeanTime = charges[i].NomTime;
                    }
                    if (charges[i].MeanTime >= 0 && charges[i].MeanTime < firstFiringTime)
                    {
                        firstFiringTime = charges[i].MeanTime;
                        firstFiringCharge = i;
                    }
                }
                else
                {
                    // Charges whose hole or in-hole time is at MAX_FIRING_TIME stay unfired.
                    charges[i].NomTime = MAX_FIRING_TIME;
                    charges[i].MeanTime = MAX_FIRING_TIME;
                    charges[i].VarianceTime = 0;
                }
            }
            // Now we know the firing times which are derived from the nominal times from 
            // firing time, we know the Display charge number, and also rank the Blastholes.

            int chargeNum = 1;
            int currCharge = 0;
            int horNum = 0;
            int Hor = 1;
            // Walks points from last to first. Charge numbers run from charges.Length down, so
            // index 0 gets the highest number; positions restart per charge and per horizon.
            for (int i = initPoints.Length - 1; i >= 0; i--)
            {
                InitPointInfo initPt = initPoints[i];
                initPt.DisplayChargeNum = charges.Length - initPt.ChargeIndex;
                if (initPt.ChargeIndex != currCharge)
                {
                    chargeNum = 1;
                    currCharge = initPt.ChargeIndex;
                }
                initPt.DetPosInCharge = chargeNum;
                ++chargeNum;

                if (initPt.InitPt.Horizon != horNum)
                {
                    horNum = initPt.InitPt.Horizon;
                    Hor = 1;
                }
                initPt.DetPosInHorizon = Hor;
                ++Hor;
            }
        }

        /// <summary>
        /// Calculate an interpolated XYZ position for the ChargeInfo structure.
        /// </summary>
        /// <param name="aCharge"></param>
        /// <param name="ax"></param>
        /// <param name="ay"></param>
        /// <param name="az"></param>
        /// <param name="chargeLength"></param>
        public void CalcNotionalChargeCoord(ChargeInfo aCharge, out double ax, out double ay, out double az, out double chargeLength)
        {
            // Charge midpoint interpolated along collar-to-toe, plus the charge length.
            double ratio = aCharge.MidLocation;
            double oneMinusRatio = 1.0 - ratio;
            ax = _Coords.X * oneMinusRatio + _ToePt.X * ratio;
            ay = _Coords.Y * oneMinusRatio + _ToePt.Y * ratio;
            az = _Coords.Z * oneMinusRatio + _ToePt.Z * ratio;
            chargeLength = aCharge.EndDepth - aCharge.StartDepth;
        }

        /// <summary>
        /// Calculate an interpolated XYZ position for the ChargeInfo structure. Provide within function for notional bigbinx box calculation.
        /// </summary>
        /// <param name="icharge"></param>
        /// <param name="chargeLength"></param>
        /// <returns></returns>
        public T3DVector CalcNotionalChargeCoord(int icharge, out double chargeLength)
        {
            ChargeInfo charge = _Charges[icharge];
            double ratio = charge.MidLocation;
            double oneMinusRatio = 1.0 - ratio;
            chargeLength = charge.EndDepth - charge.StartDepth;
            return new T3DVector(_Coords.X * oneMinusRatio + _ToePt.X * ratio, _Coords.Y * oneMinusRatio + _ToePt.Y * ratio,
                _Coords.Z * oneMinusRatio + _ToePt.Z * ratio);
        }

        /// <summary>
        /// Calculate an interpolated XYZ position for the ChargeInfo structure. Provide within function for notional bigbinx box calculation.
        /// </summary>
        /// <param name="icharge"></param>
        /// <param name="chargeLength"></param>
        /// <returns></returns>
        public T3DVector CalcNotionalActualChargeCoord(int icharge, out double chargeLength)
        {
            // Same as the design version, but indexing _ActualCharges.
            ChargeInfo charge = _ActualCharges[icharge];
            double ratio = charge.MidLocation;
            double oneMinusRatio = 1.0 - ratio;
            chargeLength = charge.EndDepth - charge.StartDepth;
            return new T3DVector(_Coords.X * oneMinusRatio + _ToePt.X * ratio, _Coords.Y * oneMinusRatio + _ToePt.Y * ratio,
                _Coords.Z * oneMinusRatio + _ToePt.Z * ratio);
        }

        /// <summary>
        /// Move this hole by a world space amount.
        /// </summary>
        /// <param name="amount">in world x,y,z</param>
        public void MoveHole(double amount, double bearing, double angle)
        {
            // Needs design collar, bearing and angle. The design collar moves by a polar offset
            // and everything is re-derived.
            if (_DesignCoords == null || _DesignBearing == null || _DesignAngle == null)
            {
                return;
            }

            PolarVector polar = new PolarVector();
            polar.AssignStart(_DesignCoords);
            polar.AssignFromAngles(bearing, angle, amount);
            _DesignCoords = polar.GetEndPoint();

            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            MakeSnapshot(HoleUpdateSource.User, null, null, null);
            DrillHole();
            UpdateBestAvailableData(false);
            Owner.IsDirty = true;
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            InvalidateDisplay();
        }

        public void ModifyAngle(double amount)
        {
            if (_DesignAngle == null)
            {
                return;
            }
            // Clamped at 0.
            _DesignAngle = _DesignAngle + amount;
            if (_DesignAngle < 0)
            {
                _DesignAngle = 0;
            }
            DrillHole();
            UpdateBestAvailableData(false);

            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            Owner.IsDirty = true;
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            InvalidateDisplay();
        }

        public void ModifyCollarElevation(double amount)
        {
            if (_DesignCoords == null)
            {
                return;
            }
            _DesignCoords.Z = _DesignCoords.Z + amount;
            DrillHole();
            UpdateBestAvailableData(false);

            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            Owner.IsDirty = true;
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            InvalidateDisplay();
        }

        public void ModifyDepth(double amount)
        {
            if (_DesignLength == null)
            {
                return;
            }
            // Below zero the property setter gives 0.1.
            _DesignLength = _DesignLength + amount;
            if (_DesignLength < 0)
            {
                DesignLength = 0.1;
            }
            DrillHole();
            UpdateBestAvailableData(false);
            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            Owner.IsDirty = true;
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            InvalidateDisplay();
        }

        public void ModifyBearing(double amount)
        {
            if (_DesignBearing == null)
            {
                return;
            }
            _DesignBearing = _DesignBearing + amount;
            // The bearing is limited and the slice direction follows it.
            _DesignBearing = EVGeometricAlgor.LimitAngle((double)_DesignBearing);
            _SliceDir = (double)_DesignBearing;
            DrillHole();
            UpdateBestAvailableData(false);
            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            Owner.IsDirty = true;
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            InvalidateDisplay();
        }

        public void ModifySliceDir(double amount)
        {
            // Only the slice direction changes; geometry is untouched.
            _SliceDir = _SliceDir + amount;
            _SliceDir = EVGeometricAlgor.LimitAngle(_SliceDir);
            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            Owner.IsDirty = true;
            Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            InvalidateDisplay();
        }

        /// <summary>
        /// In the case of a snap to a face poly after the points have been dragged in Area Topology Manager this function is called to fix the markout.
        /// </summary>
        /// <param name="sliceDir"></param>
        public virtual void SetSliceDir(double sliceDir)
        {
            // Owner invalidation is skipped when the hole has no owner.
            _SliceDir = sliceDir;
            _SliceDir = EVGeometricAlgor.LimitAngle(_SliceDir);
            _ProfileIsCalced = false;
            _DistToFaceIsCalced = false;
            if (Owner != null)
            {
                Owner.IsDirty = true;
                Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
                InvalidateDisplay();
            }
        }

        /// <summary>
        /// Override in derived holes to reset the key counter.
        /// </summary>
        public virtual void MarkForSnapshot() { }
        
        /// <summary>
        /// Override in derived holes to set the most recent Snapshot to Source = Design Change.
        /// </summary>
        public virtual void AddDesignLengthUpdate(HoleUpdateSource source, string extra) { }

        /// <summary>
        /// Empty and then check the design state of the blasthole to determine if the redrill rules should be applied.
        /// </summary>
        /// <param name="applyToEmpty"></param>
        /// <param name="overwriteManual"></param>
        public virtual void ReapplyRules(bool applyToEmpty, bool overwriteManual) { }

        /// <summary>
        /// Only runs with advanced drilling.
        /// </summary>
        /// <param name="calculation"></param>
        /// <returns></returns>
        public bool CheckForReDrill(bool calculation = false)
        {
            // Without advanced drilling the hole counts as in tolerance.
            if (!SPFeatures.AdvDrilling)
            {
                return true;
            }

            //Save state to see if it is updated
            T3DVector _OldCoords = new T3DVector(_Coords);
            T3DVector _oldToe = new T3DVector(_ToePt);

            if (calculation)
            {
                MarkForSnapshot();       //Save the snapshot
            }

            /*Perform drill calcs ever time a calc is done, drilled depth can change even
            * eg. when measuredCollar is 0.1 and drilled Collar is 0.9 only at this point is the hole
            * considered in actual mode*/
            bool inTol = DrillHole();
            if (calculation)
            {
                // Changes over 1 cm in collar or toe trigger rules, timing and a floor snapshot.
                if (!_OldCoords.Equals(_Coords, 0.01) || 
                    !_oldToe.Equals(_ToePt, 0.01))    //Only update the floor if we are doing a calculation
                {
                    if (GetUseManualIntercepts())
                    {
                        Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                    } 
                    ReapplyRules(true, true);
                    this.CalcInholeTiming();
                    MakeSnapshot(HoleUpdateSource.FloorSurfaceUpdate, null, null, Galmevo.CommonDesign.Properties.StrResources.stFloor);
                }
            }
            return inTol;
        }

        public virtual bool GetUseManualIntercepts() { return false; }

        /// <summary>
        /// Process the hole coordinates having performed measurement/design/toe calculation.
        /// </summary>
        /// <returns></returns>
        public virtual bool DrillHole()
        {
            // The bench flag is recalculated on every call. The bench step runs before the
            // drilling method, so derived lengths use the adjusted collar.
            _CollarFixedToBench = false;
            bool retval = true;
            if (SPFeatures.AdvDrilling && BlastContext.Context.SurfaceMgr != null)
            {
                if (BlastContext.Context.SurfaceMgr.BenchSurfaceAvailable && _DrillFromBench && _DesignCoords != null)
                {
                    if (_MaintainTrack)
                    {
                        T3DVector benchProjResult;
                        if (BlastContext.Context.SurfaceMgr.ProjectPointOnBench(_DesignCoords, (double)_DesignAngle,
                            (double)_DesignBearing, out benchProjResult))
                        {
                            _CollarFixedToBench = true;
                            _DesignCoords.AssignData(benchProjResult);
                        }
                        else
                        {
                            retval = false;
                        }
                    }
                    else
                    {
                        T3DVector benchCollar = new T3DVector(_DesignCoords);
                        if (BlastContext.Context.SurfaceMgr.DrapePointOnBench(benchCollar))
                        {
                            _CollarFixedToBench = true;
                            _DesignCoords.AssignData(benchCollar);
                        }
                        else
                        {
                            retval = false;
                        }
                    }
                }
            }
            
            if (SPFeatures.AdvDrilling && BlastContext.Context.SurfaceMgr != null)
            {   // if design drilling method is not given, then just use what ever information is available.
                switch (_DrillMethod)
                {
                    case DrillingMethodType.DrillToLength:
                        // Drill to length. For example, collar 100, length 13, subdrill 1 and
                        // vertical give grade 88 and bench height 12.
                        if (_DesignCoords != null && _DesignAngle != null && Math.Cos((double)_DesignAngle) != 0.0 && 
                            DesignLength != null && _DesignSubDrill != null)
                        {
                            _DesignGradeRL = _DesignCoords.Z - ((double)(_DesignLength - _DesignSubDrill)) * Math.Cos((double)_DesignAngle);
                            _DesignBenchHeight = _DesignCoords.Z - _DesignGradeRL;
                        }
                        break;
                    case DrillingMethodType.DrillToBenchHeight:
                        if (_DesignBenchHeight != null && _DesignSubDrill != null && _DesignAngle != null &&
                            (double)_DesignAngle < Math.PI / 2.0)
                        {
                            // For example, bench 12, vertical and subdrill 1 give length 13; at
                            // 20° the bench part is 12.77.
                            _DesignLength = ((double)_DesignBenchHeight) / Math.Cos((double)_DesignAngle) + ((double)_DesignSubDrill);
                            if (_DesignGradeRL != null)
                            {
                                // The grade RL is updated only when one is already set.
                                _DesignGradeRL = _DesignCoords.Z - (double)_DesignBenchHeight;
                            }
                        }
                        break;
                    case DrillingMethodType.DrillToRL:
                        if (_DesignGradeRL != null && _DesignSubDrill != null && _DesignGradeRL < _DesignCoords.Z)
                        {
                            if (_DesignAngle < Math.PI / 2.0)
                            {
                                // For example, collar 100 and grade 88, vertical with subdrill 1,
                                // give 13.
                                _DesignLength = (_DesignCoords.Z - (double)_DesignGradeRL) / Math.Cos((double)_DesignAngle) + ((double)_DesignSubDrill);
                            }
                            _DesignBenchHeight = _DesignCoords.Z - (double)_DesignGradeRL;
                        }
                        break;
                    case DrillingMethodType.DrillToFloor:
                        if (BlastContext.Context.SurfaceMgr.FloorSurfaceAvailable(_DrillSurface) && _DesignSubDrill != null &&
                            _DesignAngle != null && _DesignBearing != null)
                        {
                            T3DVector floorProj = new T3DVector();
                            if (BlastContext.Context.SurfaceMgr.DrapePointOnFloor(_DesignCoords, (double)_DesignAngle, (double)_DesignBearing,
                                out floorProj, _DrillSurface))
                            {
                                // The floor hit must lie below the current collar. The length is
                                // then the distance to it plus subdrill.
                                if (floorProj.Z < _Coords.Z)
                                {
                                    _DesignLength = floorProj.Sub(_DesignCoords).Magnitude() + ((double)_DesignSubDrill);
                                    if (_DesignGradeRL != null)
                                    {
                                        _DesignGradeRL = floorProj.Z;
                                    }
                                }
                            }
                            else
                            {
                                retval = false;
                            }
                            if (_DesignGradeRL != null && _DesignCoords != null && _DesignCoords.Z > (double)_DesignGradeRL)
                            {
                                _DesignBenchHeight = _DesignCoords.Z - (double)_DesignGradeRL;
                            }
                        }
                        break;
                }
            }
            UpdateBestAvailableData(false);
            return retval;
        }
        /// <summary>
        /// Design state means no dipped and no drilled length.
        /// </summary>
        public bool HoleInDesignState()
        {
            return _MeasuredLength == null && _DrilledLength == null;
        }
        public bool HasActualCollar()
        {
            return _MeasuredCoords != null || _DrilledCoords != null;
        }

        /// <summary>
        /// Fake drill using collar location as drilled location. For proposed second drill programs until thei are positioned.
        /// </summary>
        /// <param name="collar"></param>
        /// <param name="toe"></param>
        public void DrillHole(T3DVector collar, T3DVector toe)
        {
            // Angle from vertical is asin(horizontal/length), and bearing is PI/2 - atan2(dy, dx).
            // For example, 3 east and 4 down give length 5, angle 36.87° and bearing PI/2.
            double length = T3DVector.Distance3D(collar, toe);

            T3DVector vect = new T3DVector(toe).Sub(collar);
            _Angle = Math.Asin(Math.Sqrt(vect.X * vect.X + vect.Y * vect.Y) / length);
            _Bearing = Math.PI / 2.0 - Math.Atan2(vect.Y, vect.X);
            _DesignLength = length;
            _Length = length;
            _Loading.Length = length;
            CalcToePoints();
        }

        /// <summary>
        /// Fake drill using collar location as drilled location. For proposed second drill programs until thei are positioned.
        /// </summary>
        /// <param name="collar"></param>
        /// <param name="toe"></param>
        public void DrillHoleNotDesign(T3DVector collar, T3DVector toe)
        {
            // Same as DrillHole(collar, toe) but leaves the design length alone.
            double length = T3DVector.Distance3D(collar, toe);

            T3DVector vect = new T3DVector(toe).Sub(collar);
            _Angle = Math.Asin(Math.Sqrt(vect.X * vect.X + vect.Y * vect.Y) / length);
            _Bearing = Math.PI / 2.0 - Math.Atan2(vect.Y, vect.X);
            _Length = length;
            _Loading.Length = length;
            CalcToePoints();
        }
        /// <summary>
        /// Reproduce the logic for finding a unassigned goldDet based in the CollarTie state, and tie it to
        /// any forward ties with no initiator.
        /// </summary>
        /// <param name="provUndo"></param>
        public void UpdateGolddetsAfterEdit(bool provUndo)
        {
            // Rebinds each tie in reverse. Gold det ties take an untied gold det, and signal-tube
            // downlines the first matching untied point; a tie with no match is deleted.
            foreach (InitiationPoint pt in Loading.InitPoints)
            {
                pt.DLineExt = null;
            }
            for (int i = ForwardTies.Count - 1; i >= 0; i--)
            {
                BaseTie tie = ForwardTies[i];
                if (tie.InitiationPt != null && tie.GetSelector().ItemType == SelectorType.ISPAL_GOLDDET)
                {
                    InitiationPoint det = null;
                    det = GetUnassignedGolddet(tie.GetSelector());
                    if (det != null)
                    {
                        tie.InitiationPt = det;
                    }
                    else
                    {
                        tie.Delete(provUndo, provUndo);
                    }
                }
                else if (tie.InitiationPt != null && tie.TieType == BaseTie.InholeTieType.Downline &&
                    tie.GetSelector().ItemType == SelectorType.ISPAL_SIGTUBE)
                {
                    InitiationPoint bst = null;
                    foreach (InitiationPoint point in Loading.InitPoints)
                    {
                        if (point.DLineExt == null && point.Selector.XRID == tie.GetRID())
                        {
                            bst = point;
                            break;
                        }
                    }
                    if (bst != null)
                    {
                        tie.InitiationPt = bst;
                    }
                    else
                    {
                        tie.Delete(provUndo, provUndo);
                    }
                }
            }
            for (int i = BackwardTies.Count - 1; i >= 0; i--)
            {
                BaseTie tie = BackwardTies[i];
                if (tie.TieType == BaseTie.InholeTieType.Downline &&
                    tie.GetSelector().ItemType == SelectorType.ISPAL_SIGTUBE)
                {
                    InitiationPoint bst = null;
                    foreach (InitiationPoint point in Loading.InitPoints)
                    {
                        if (point.DLineExt == null && point.Selector.XRID == tie.GetRID())
                        {
                            bst = point;
                            break;
                        }
                    }
                    if (bst != null)
                    {
                        tie.InitiationPt = bst;
                    }
                    else
                    {
                        tie.Delete(provUndo, provUndo);
                    }
                }
            }
        }

        /// <summary>
        /// Find a gold detonator in the in-hole loading of this hole that has not been tied using dlineExt. 
        /// In the case of intercepts this may not be correct, as the initiators may not be sorted in depth.
        /// </summary>
        /// <param name="selector">the encasing selector</param>
        /// <returns>the top/bottom det that is not tied down the line.</returns>
        public InitiationPoint GetUnassignedGolddet(RMISSelector selector)
        {
            // top is the first matching det, topLowest the last untied one, and bottom the last
            // one. Tied top or bottom results are discarded.
            int top = -1;
            int topLowest = -1;
            int bottom = -1;
            for (int i = 0; i < Loading.NumInitPoints; i++)
            {
                if (Loading.InitPoints[i].Selector.ItemType == SelectorType.ISPAL_GOLDDET)
                {
                    if (selector == null || Loading.InitPoints[i].Selector == selector)
                    {
                        if (top == -1)
                        {
                            top = i;
                        }
                        if (Loading.InitPoints[i].DLineExt == null)
                        {
                            topLowest = i;
                        }
                        bottom = i;
                    }
                }
            }
            if (top > -1 && Loading.InitPoints[top].DLineExt != null)
            {
                top = -1;
            }
            if (bottom > -1 && Loading.InitPoints[bottom].DLineExt != null)
            {
                bottom = -1;
            }
            int inx = -1;
            // Bottom-up takes topLowest, top-down takes bottom, and other methods take top.
            if (Loading.CollarTieUp == CollarTieMethod.BottomUp)
            {
                inx = topLowest;
            }
            else if (Loading.CollarTieUp == CollarTieMethod.TopDown)
            {
                inx = bottom;
            }
            else
            {
                inx = top;
            }
            if (inx == -1)
            {
                return null;
            }
            return Loading.InitPoints[inx];
        }

        /// <summary>
        /// Returns the coordinate of the bottom charge in the EBS decks - best match location
        /// </summary>
        /// <returns></returns>
        public T3DVector GetEBSTimingCoords()
        {
            // Notional coords when enabled and the hole has a row; otherwise the firing charge,
            // then the collar.
            if (SPFeatures.AdvHoleLayout && BlastContext.Context.SPDefaultValues.EBSUseNotionalCoords && Row != null)
            {
                return NotionalCoords;
            }
            T3DVector location;
            if (GetFiringCharge(out location, BlastContext.Context.ActiveHorizon))
            {
                return location;
            }
            return base.Coords;
        }

        public double GetHorizonEBSFirstTime(int ihorizon)
        {
            double firstTime = _Loading.GetHorizonEBSFirstTime(ihorizon);
            return firstTime;
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// used in Loading Templates, and SPDesign, etc
        /// </summary>
        /// <returns></returns>
        public virtual bool UpdateTracking(HoleUpdateSource source, string username, DateTime? timestamp, String extra, bool force = false)
        {
            return false;
        }

        public virtual IViewObject GetTimingViewObject(IDataView viewer, object data) { return null; }

        public virtual bool ShowEdevDeck(ChargeInfo charge) { return true; }
        #endregion Virtual Methods

        /// <summary>
        /// Redefine for each class that can be redrilled.
        /// </summary>
        /// <param name="redrill">the metres of redrill</param>
        /// <returns></returns>
        public bool GetRedrillMetric(out double redrill)
        {
            // The adjusted length is checked first when enabled. For example, design 12, tolerance
            // 0.5 and length 11 give redrill 1, while 11.6 gives none.
            if (_AdjustedDesignLength != null && Length < _AdjustedDesignLength - BlastContext.Context.SPDesignData.GetRedrillTolerance(HoleType) &&
                BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength)
            {
                redrill = (double)_AdjustedDesignLength - Length;
                return true;
            }

            if (_DesignLength != null && Length < (double)_DesignLength - BlastContext.Context.SPDesignData.GetRedrillTolerance(HoleType))
            {
                redrill = (double)_DesignLength - Length;
                return true;
            }

            redrill = 0;
            return false;
        }

        public bool GetBackfillMetric(out double backfill)
        {
            // For example, design 10, tolerance 0.5 and length 11 give backfill 1.
            if (_AdjustedDesignLength != null && Length > _AdjustedDesignLength +
                BlastContext.Context.SPDesignData.GetBackfillTolerance(HoleType) &&
                BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength)
            {
                backfill = Length - (double)_AdjustedDesignLength;
                return true;
            }

            if (_DesignLength != null && Length > _DesignLength + BlastContext.Context.SPDesignData.GetBackfillTolerance(HoleType))
            {
                backfill = Length - (double)_DesignLength;
                return true;
            }

            backfill = 0;
            return false;
        }

        public override bool IsLoaded()
        {
            // Any actual content, or an inconsistent actual loading, counts as loaded.
            HoleLoading loading = ActualLoading;
            if (loading.IsEmpty && !loading.Inconsistent)
                return false;
            return true;
        }

        public override bool IsPartiallyLoaded()
        {
            // True for actual content or inconsistency.
            HoleLoading loading = ActualLoading;
            if (!loading.IsEmpty || loading.Inconsistent)
                return true;
            return false;
        }

        protected byte[] GetHoleDiaJpegStream(int aheight, int awidth, LoadingChartPrefs chartPrefs, bool actuals = false)
        {
            // Sets ShowActual on the caller's prefs object. The bitmap is saved as JPEG quality
            // 95.
            chartPrefs.ShowActual = actuals; 
            System.Drawing.Bitmap bm = GetHoleDiagramBitmapStream(aheight, awidth, chartPrefs);
            if (bm != null)
            {
                return Utilities.SaveJpeg(bm, 95).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Used for digital blasts.
        /// </summary>
        /// <param name="redrillNum"></param>
        /// <returns></returns>
        public string GetRedrillId(out int redrillNum)
        {
            // Next number is the highest redrill number plus one. For example, "A5" with redrills
            // 1 and 2 gives "A5R3", or "R3A5" when prepending.
            redrillNum = 0;
            foreach (BaseHole hole in _Redrills)
            {
                if (hole.RedrillNum > redrillNum)
                {
                    redrillNum = hole.RedrillNum;
                }
            }
            ++redrillNum;
            if (BlastContext.Context.SPDesignData.PrependRedrillID)
            {
                return String.Format("R{0}{1}", redrillNum, HoleID);
            }
            else
            {
                return String.Format("{0}R{1}", HoleID, redrillNum);
            }
        }
    }
}
