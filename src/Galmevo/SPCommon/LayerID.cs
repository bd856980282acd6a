using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Ids of the standard layers of a blast drawing, as the blast model asks its layer manager for them
    /// (the ids are those of <see cref="SPLayerDefs"/>).
    /// </summary>
    public enum LayerID
    {
        /// <summary>Blast bounds (outlines) layer.</summary>
        OutLines = SPLayerDefs.BOUNDS_LAYER,
        /// <summary>The holes (collars) layer that holes added in a group go on.</summary>
        HoleGrouping = SPLayerDefs.COLLAR_LAYER,
        /// <summary>Initiation system layer.</summary>
        InitSystem = SPLayerDefs.INIT_SYSLAYER,
        /// <summary>Ties between holes go on the initiation system layer.</summary>
        Ties = SPLayerDefs.INIT_SYSLAYER,
        /// <summary>Harness lines.</summary>
        Harness = SPLayerDefs.TUN_HARNESS_LAYER,
        /// <summary>Clearance zones.</summary>
        ClearanceZones = SPLayerDefs.CLEARANCE_ZONE_LAYER
    }
}
