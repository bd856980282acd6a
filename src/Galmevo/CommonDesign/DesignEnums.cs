/*
 * Enumerations used by the design code. Most have no explicit values, so each member's number
 * follows declaration order from 0, and inserting or reordering members changes those numbers.
 * ClearActualsOptions and DeckProperties are [Flags] types whose members are combined with bitwise
 * OR.
 */
using System;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Special is 0 and Detnet is 17, so default(ActualInitiatorType) is Special, not Unknown,
    /// which is 9.
    /// </summary>
    public enum ActualInitiatorType
    {
        Special,
        Booster,
        Detonator,
        SurfaceConnector,
        Accessory,
        CombinationDetonator,
        DetonatingCord,
        WirelessAssembly,
        Supplementary,
        Unknown,
        WeakenerHole,
        WeakenerTrim,
        Distributor,
        Contamination,
        Elanium,
        Modified,
        Pentex,
        Detnet
    }

    /// <summary>
    /// Bit flags can be combined; All (2047) is the OR of every flag from Comments through
    /// NotDrilled.
    /// </summary>
    [Flags]
    public enum ClearActualsOptions
    {
        /// <summary>
        /// None is 0, so HasFlag(None) is true for every value.
        /// </summary>
        None = 0,
        Comments = 1,
        DipLength = 2,
        DrilledLength = 4,
        Water = 8,
        Temperature = 16,
        ActualLoading = 32,
        DrillActuals = 64,
        MeasuredCollar = 128,
        MeasuredDiameter = 256,
        Abandoned = 512,
        NotDrilled = 1024,
        All = 2047,
        /// <summary>
        /// Tracking is 2048, above All, so a mask of All leaves Tracking clear; clearing everything
        /// including tracking needs All | Tracking, which is 4095.
        /// </summary>
        Tracking = 2048
    }

    public enum CollarTieMethod
    {
        All,
        BottomUp,
        TopDown
    }

    /// <summary>
    /// Values run from nHoles at 0 to nRedrillOf at 14, which makes 15 members.
    /// </summary>
    public enum CountHoleTypes
    {
        nHoles,
        nBlast,
        nIkon,
        nDummy,
        nNotFire,
        nNotConn,
        nNoLeadin,
        nNoLogger,
        nEBSSurfNoLog,
        nCharged,
        nAbandoned,
        nNotDrilled,
        nOther,
        nPotentialMisfire,
        nRedrillOf
    }

    public enum DeckExplosiveType
    {
        Empty,
        BulkStemming,
        AirBagDeck,
        DecoupledPackaged,
        CoupledPackaged,
        DecoupledBulk,
        Bulk,
        PackagedPrimer,
        Primer,
        StemmingDevice,
        StringCharge,
        BlastingCapsule,
        Cords,
        Emulsion,
        ColumnEmulsion,
        ConventionalPrimeCharge,
        NonStandardPrimeCharge,
        Detonator,
        Liquid,
        Block,
        Nonel,
        Electric,
        PrimedTop
    }

    /// <summary>
    /// Bit flags can be combined; each value is a distinct power of two.
    /// </summary>
    [Flags]
    public enum DeckProperties
    {
        None = 0,
        Horizon = 1,
        NItems = 2,
        Weight = 4,
        NameExpl = 8,
        Length = 16,
        Cosmos = 32,
        /// <summary>
        /// All seven non-zero flags together give 127.
        /// </summary>
        Stemming = 64
    }

    public enum DelayFiringMethod
    {
        Up,
        Down,
        /// <summary>
        /// None is 2 here, so an unset DelayFiringMethod defaults to Up, not None.
        /// </summary>
        None,
        Galmevo61,
        Galmevo65
    }

    public enum DesignModeType
    {
        Design,
        Updated,
        Actual,
        Nothing
    }

    public enum DesignStateType
    {
        Design,
        UpdatedDesign,
        DesignAndActuals
    }

    public enum DrillingMethodType
    {
        DrillToLength,
        DrillToBenchHeight,
        DrillToRL,
        DrillToFloor,
        DrillMaxAdvance,
        dmAntiAngle,
        DirectToSurface,
        /// <summary>
        /// None is 7, so the default DrillingMethodType is DrillToLength.
        /// </summary>
        None,
        Normal,
        Rotary,
        Vertical,
        Straight,
        Blasthole,
        InclinedBench,
        DrillMethod_Push,
        TOP_HAMMER,
        dmtNotDrilled
    }

    public enum HoleDeckType
    {
        Unknown,
        Standard,
        Pillow,
        BackFill,
        CoalBackFill,
        Primer
    }

    public enum HoleFiringType
    {
        /// <summary>
        /// Unlike several enums here, None is 0, so it is the default HoleFiringType.
        /// </summary>
        None,
        No,
        Yes,
        Question,
        Cross,
        DetFire,
        DetSmoke,
        DeckFire,
        Exclamation,
        Electric,
        E,
        C,
        H,
        L,
        M,
        S,
        M1,
        M2,
        M23,
        eCharged,
        eTagged,
        eFired,
        eDestroyed,
        eVented,
        eMeasureUp,
        eMeasureDown
    }

    public enum HoleLoadingType
    {
        Template,
        Design,
        Actual,
        Manual,
        Simple,
        Advanced,
        ManualStrict,
        Mass,
        NumItems,
        MIXED
    }

    public enum HoleProgramState
    {
        Unprogrammed,
        Manual,
        Auto
    }

    public enum HoleStateType
    {
        Designed,
        Dipped,
        Released,
        Loaded,
        /// <summary>
        /// All is a plain value of 4, not a combination of the other states, because this enum is
        /// not [Flags].
        /// </summary>
        All,
        notDrilled,
        reDrilled
    }

    public enum HotSpotMovementDir
    {
        Vertical,
        Horizontal,
        /// <summary>
        /// None is 2, so an unset HotSpotMovementDir is Vertical.
        /// </summary>
        None
    }
}
