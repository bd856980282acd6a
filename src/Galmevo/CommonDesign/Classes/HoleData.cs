using System;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign.Initiation;
using QuateLio;
using System.Security.Policy;
using System.Runtime.InteropServices.ComTypes;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Parameter identifiers supported by the hole editor classes.
    /// </summary>
    public enum HoleParamType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 means no parameter. The trailing comments give the value
        /// type each parameter carries in updates.
        /// </summary>
        X = 1,              // single
        Y,                  // single
        Z,                  // single
        ToeX,               // single
        ToeY,               // single
        ToeZ,               // single
        DesignLength,       // single
        Angle,              // single
        Bearing,            // single
        HoleType,           // integer
        MatType,            // integer
        AmtWater,           // single
        WetSides,           // single
        Temperature,        // single
        SpecificEnergy,     // single
        Diameter,           // single
        Backfill,           // single
        Stemming,           // single
        DippedLength,       // single
        WetState,           // int (GalmevoAddin.Map.HoleData.WetState)
        Comment,            // string
        /// <summary>
        /// CollarLocked keeps its own update path, as its comment states.
        /// </summary>
        CollarLocked,       // bool (boolian has unique update procedures so cannot use T3DParamType)
        DrillLength,        // single
        actualLoading,      // HoleLoading
        NotDrilled,         // bool
        Abandoned,          // bool
        FirstLength,        // single
        PotentialMisfire,   // bool
        SubDrill,           // single
        GradeRL,            // single
        AdjustedDesignLength, // single
        WaterStart,         // single
        WaterAfter,         // int
        /// <summary>
        /// Members such as WaterStart, WaterAfter and WaterConflict have no matching bit in
        /// HoleParamChangeMask.
        /// </summary>
        WaterConflict       // bool
    }

    /// <summary>
    /// Flags to indicate the type of change of some parameter within the program, important to assist in selecting the correct response
    /// </summary>
    [Flags]
    public enum HoleParamChangeMask
    {
        Intercepts = 0x00000001,
        Gamma = 0x00000002,
        Collar = 0x00000004,
        Length = 0x00000008,
        Angle = 0x00000010,
        Bearing = 0x00000020,
        HoleType = 0x00000040,
        MatType = 0x00000080,
        AmtWater = 0x00000100,
        WetSides = 0x00000200,
        Temperature = 0x00000400,
        SpecificEnergy = 0x00000800,
        Diameter = 0x00001000,
        DesignLength = 0x00002000,
        DippedLength = 0x00004000,
        ToePt = 0x00008000,
        NewHole = 0x00010000,
        Loading = 0x00020000,
        WetState = 0x00040000,
        Comment = 0x00080000,
        CollarLocked = 0x00100000,
        DrillLength = 0x00200000,
        ActualLoading = 0x00400000,
        NotDrilled = 0x00800000,
        Abandoned = 0x01000000,
        FirstLength = 0x02000000,
        PotentialMisfire = 0x04000000,
        SubDrill = 0x08000000,
        GradeRL = 0x10000000,
        AdjustedDesignLength = 0x20000000,
    }

    /// <summary>
    /// Values from User to FloorSurfaceUpdate are fixed at 1 to 7; the later members continue
    /// implicitly from 8 onward, so insert new sources only at the end.
    /// </summary>
    public enum HoleUpdateSource { User = 1, Import = 2, Cosmos = 3, ManualLoading = 4, RulesLoading = 5, BenchSurfaceUpdate = 6, FloorSurfaceUpdate = 7, EBS, StrataCalc, CosmosDesign, CosmosUpdated }

    public enum LoadingSchemeType { CollarRegion, Strata, ToeRegion }
}
