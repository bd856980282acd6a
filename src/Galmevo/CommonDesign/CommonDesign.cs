/*
 * Shared enumerations and interfaces for blast-hole design, covering rule conditions and data
 * values, water and loading states, initiation positions, profile kinds and logging exceptions,
 * plus hole parameter, snapshot, loading, initiator, resource and surface contracts. ISnapshot and
 * IHoleSnapshotData both extend IHoleParameters, and IHoleLoading hands out sequences of ISnapshot
 * for its available, design and updated loadings. Only LoggingExceptionType gives explicit values;
 * every other enumeration is numbered by declaration order, so inserting or reordering members
 * shifts its stored numbers.
 */
using System;
using System.Collections.Generic;
using Galmevo.EVLibrary;
using QuateLio;
using Calnoza.Utils.IO;

/// <summary>
/// Class that encapsulates all functions an interfaces to support common design objects such as
/// designs, items, designers and maps
/// </summary>
namespace Galmevo.CommonDesign
{
    #region Enumerations

    /// <summary>
    /// NotMeasured is 0, so it is the value of any WetStateType field never assigned; KnownWater is
    /// 3 and WetSides 4.
    /// </summary>
    [XSerializable]
    public enum WetStateType
    {
        NotMeasured,
        NoWater,
        AssumeWet,
        KnownWater,
        WetSides
    }

    /// <summary>
    /// Top is 0 through PERCENTAGE_AUTO at 7, with Grade 3 and Custom 4.
    /// </summary>
    public enum InitPointPosition
    {
        Top,
        Middle,
        Bottom,
        Grade,
        Custom,
        Surface,
        ABSOLUTE_DEPTH,
        PERCENTAGE_AUTO
    }

    /// <summary>
    /// Positions run from X = 0 up to HoleType = 7.
    /// </summary>
    public enum ImportedData
    {
        X, Y, Z, Angle, Bearing, Length, Diameter, HoleType
    }

    /// <summary>
    /// rcLessThan is 0 and NotEqualTo 6.
    /// </summary>
    public enum RuleCondition
    {
        rcLessThan,
        rcEqual,
        rcGreaterThan,
        rcIncludes,
        rcMatches,
        Is_Initiation,
        NotEqualTo
    }

    /// <summary>
    /// Values follow declaration order from HoleLength = 0 to WaterLevelMetres = 112, and related
    /// groups are split: SegLength1–7 are 13–19, SegLength8–13 are 47–52 and SegLength14–25 are
    /// 93–104, so no single offset maps a segment number to its value.
    /// </summary>
    public enum RuleDataValue
    {
        HoleLength,
        WaterColLength,
        HoleDiameter,
        HoleAngle,
        AvHoleBurden,
        AvHoleSpacing,
        BenchHeight,
        RowNumber,
        RevRowNumber,
        HoleType,
        BackFill,
        HoleArea,
        WetSideLen,
        SegLength1,
        SegLength2,
        SegLength3,
        SegLength4,
        SegLength5,
        SegLength6,
        SegLength7,
        MaterialType,
        HoleID,
        /// <summary>
        /// InterceptA to InterceptF take 22 to 27 and their Toe forms 28 to 33; the letters resume
        /// at InterceptG = 35, after Temperature at 34.
        /// </summary>
        InterceptA,
        InterceptB,
        InterceptC,
        InterceptD,
        InterceptE,
        InterceptF,
        InterceptAToe,
        InterceptBToe,
        InterceptCToe,
        InterceptDToe,
        InterceptEToe,
        InterceptFToe,
        Temperature,
        InterceptG,
        InterceptH,
        InterceptI,
        InterceptJ,
        InterceptK,
        InterceptL,
        InterceptGToe,
        InterceptHToe,
        InterceptIToe,
        InterceptJToe,
        InterceptKToe,
        InterceptLToe,
        SegLength8,
        SegLength9,
        SegLength10,
        SegLength11,
        SegLength12,
        SegLength13,
        FirstIntercept,
        CrossesGrade,
        IsWet,
        IsCordTraced,
        DeckLength,
        ChargeNumber,
        DeckStart,
        DeckEnd,
        DeckMiddle,
        NumInitiators,
        NumEBS,
        MaxProfile,
        MinProfile,
        AverageProfile,
        SpecificEnergy,
        IsDry,
        /// <summary>
        /// InterceptM to InterceptX are 69 to 80 and their Toe forms 81 to 92, followed directly by
        /// SegLength14 at 93.
        /// </summary>
        InterceptM,
        InterceptN,
        InterceptO,
        InterceptP,
        InterceptQ,
        InterceptR,
        InterceptS,
        InterceptT,
        InterceptU,
        InterceptV,
        InterceptW,
        InterceptX,
        InterceptMToe,
        InterceptNToe,
        InterceptOToe,
        InterceptPToe,
        InterceptQToe,
        InterceptRToe,
        InterceptSToe,
        InterceptTToe,
        InterceptUToe,
        InterceptVToe,
        InterceptWToe,
        InterceptXToe,
        SegLength14,
        SegLength15,
        SegLength16,
        SegLength17,
        SegLength18,
        SegLength19,
        SegLength20,
        SegLength21,
        SegLength22,
        SegLength23,
        SegLength24,
        SegLength25,
        Pattern,
        MeasuredLength,
        NumberMM,
        Number,
        Delay,
        Factor,
        Grouping,
        WaterLevelMetres
    }

    /// <summary>
    /// Selects which series IBlastHoleData.GetProfileData returns; Burden is 0 and AVERAGE_BURDEN
    /// 7.
    /// </summary>
    public enum ProfileDataType
    {
        Burden,
        Spacing,
        Area,
        PerpUnderBurden,
        AbsUnderBurden,
        Mwd,
        MARKOUT_BURDEN,
        AVERAGE_BURDEN
    }

    /// <summary>
    /// Each member is a distinct power of two from 1 to 0x40, so values combine with bitwise OR,
    /// e.g. ExtraHole | MissingDet = 5; without a [Flags] attribute, ToString on such a combination
    /// gives the number rather than member names, and 0 has no name.
    /// </summary>
    public enum LoggingExceptionType
    {
        ExtraHole = 1,
        ExtraDet = 2,
        MissingDet = 4,
        BlockedHole = 8,
        NotDrilled = 0x10,
        NoLog = 0x20,
        Deleted = 0x40
    }


    public enum ItemCountRounding
    {
        Truncate,
        RoundNearest,
        RoundToHalf
    }

    /// <summary>
    /// None is 0 and Both is 3, which equals Start | End (1 | 2) numerically although the type is
    /// not marked [Flags].
    /// </summary>
    public enum RowSquareOffOptions
    {
        None,
        Start,
        End,
        Both
    }

    public delegate void LoadingEditorUpdateEventHandler(object sender, LoadingEditorUpdateEventArgs args);

    /// <summary>
    /// Design is 0 and so the default; WetActual is 4, after Final.
    /// </summary>
    public enum LoadingStateType
    {
        Design,
        UpdatedDesign,
        Actual,
        Final,
        WetActual
    }

    #endregion

    #region Interfaces

    namespace Interfaces
    {
        /// <summary>
        /// Extending IHoleParameters means a snapshot exposes every hole parameter alongside its
        /// own description, loading and timestamp.
        /// </summary>
        public interface ISnapshot : IHoleParameters
        {
            string Description { get; }
            HoleLoading Loading { get; }
            DateTime Timestamp { get; }
        }

        /// <summary>
        /// Shares the IHoleParameters members with ISnapshot but adds a design mode and a second
        /// parameter set for the undo mark in place of a description and timestamp.
        /// </summary>
        public interface IHoleSnapshotData : IHoleParameters
        {
            DesignModeType DesignMode { get; }

            HoleLoading Loading { get; }

            /// <summary>
            /// Returns the last undo marked parameters of the hole being enumerated. This object
            /// will return a null values for any members that have no undo mark set
            /// </summary>
            IHoleParameters UndoMarkedParameters { get; }
        }

        /// <summary>
        /// Length is the only member with a setter; nullable members such as DesignLength or
        /// WaterAfter can report null, while Diameter, Angle, Bearing and WaterStart always yield a
        /// double.
        /// </summary>
        public interface IHoleParameters
        {
            T3DVector Coords { get; }
            T3DVector ToePt { get; }
            double Length { get; set; }
            double? DesignSubDrill { get; }
            double? DesignGradeRL { get; }
            double? AdjustedDesignLength { get; }
            double? DesignLength { get; }
            double? MeasuredLength { get; }
            double? FirstLength { get; }
            double? DrilledLength { get; }
            double Diameter { get; }
            double Angle { get; }
            double Bearing { get; }
            int HoleType { get; }
            int MaterialType { get; }
            double? AmtWater { get; }
            double WaterStart { get; }
            bool WaterConflict { get; }
            int? WaterAfter { get; }
            double? WetSides { get; }
            double? Temperature { get; }
            double? SpecificEnergy { get; }
            double[] Intercepts { get; }
            bool[] CosmosIntercepts { get; }
            WetStateType WetState { get; }
            bool CollarLocked { get; }
            string Comment { get; }
            HoleLoading ActualLoading { get; }
            bool NotDrilled { get; }
            bool IsAbandoned { get; }
            bool IsPotentialMisfire { get; }
            int GammaLogHash { get; }
        }

        /// <summary>
        /// The null default of HasActualChargingData is compiled into each call site, so callers
        /// that omit the argument pass null.
        /// </summary>
        public interface IHoleLoading
        {
            HoleLoading Loading { get; }
            HoleLoading DesignLoading { get; }
            HoleLoading ActualLoading { get; }
            bool HasActualChargingData(string createdByUser = null);
            IEnumerable<ISnapshot> AvailableLoadings();
            IEnumerable<ISnapshot> AvailableDesignLoadings();
            IEnumerable<ISnapshot> AvailableUpdatedLoadings();
            void ShowHistory();
            bool IsDesignMode { get; }
        }

        /// <summary>
        /// ProductId and VariantId are nullable, so an initiator may carry neither key into the
        /// explosive definitions.
        /// </summary>
        public interface IActualInitiatorClass
        {
            /// <summary>
            /// Key into the product list from the explosive definition
            /// </summary>
            Guid? ProductId { get; }

            /// <summary>
            /// Key into the variant type from the explosive definitions
            /// </summary>
            Guid? VariantId { get; }
            
            ActualInitiatorType InitiatorType { get; }

            /// <summary>
            /// Name of the explosive associated that is tagged in the charging map
            /// </summary>
            string ProductName { get; }

            /// <summary>
            /// Id of the actual picked variant being tagged in the loading map
            /// </summary>
            string PackName { get; }
            
            /// <summary>
            /// Abbreviation code associated with this initiator type
            /// </summary>
            string Abbreviation { get; }

            /// <summary>
            /// Depth of this initiator charge in the loading map, if null, then likely that there
            /// are no radials above/below this initiator
            /// </summary>
            double? Depth { get; }
        }

        public interface IResourceOwner
        {
            RMLibrary.RMSelectorMgr Resources { get; }
        }
    }

    /// <summary>
    /// RegisterSurface and SurfaceByID both take an SPSurfaceType id, floor methods take an integer
    /// floor index, and ProjectPointOnBench, DrapePointOnFloor and FindCollarZ return a bool with
    /// their computed point or Z in an out parameter.
    /// </summary>
    public interface ISurfaceMgr
    {
        IEnumerable<ISurface> Surfaces();
        ISurface SurfaceByID(SPSurfaceType id);
        bool FaceSurfaceAvailable { get; }
        bool BenchSurfaceAvailable { get; }
        bool FloorSurfaceAvailable(int floor);
        bool DrapePointOnBench(T3DVector point);
        bool ProjectPointOnBench(T3DVector point, double angle, double bearing, out T3DVector result);
        bool DrapePointOnFloor(T3DVector point, double angle, double bearing, out T3DVector result, int floor);
        bool FindCollarZ(double x, double y, out double z);
        void RegisterSurface(SPSurfaceType id, ISurface surface, IUndoManager undoMgr);
        bool BenchIsActual();
        bool FloorIsActual(int floor);
        SPSurfaceType GetStrataSurfaceID(int istrata);
        void SetRecalcFlags(double[] intercepts, double[] oldIntercepts);
    }

    #endregion
}
