using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Layer ids the blast tools place their entities on (the ids are those of <see cref="SPLayerDefs"/>).
    /// </summary>
    public enum SPLayerType
    {
        /// <summary>The holes (collars) layer.</summary>
        Holes = SPLayerDefs.COLLAR_LAYER,
        /// <summary>The shot's holes (collars) layer.</summary>
        SHOT = SPLayerDefs.COLLAR_LAYER,
        /// <summary>EBS data (opening points, sets).</summary>
        EBS = SPLayerDefs.EBS_LAYER,
        /// <summary>Measurement links between two points.</summary>
        Links = SPLayerDefs.TUN_DIMENSION_LAYER,
        /// <summary>The vibration boundary (domain) polygon.</summary>
        VibrationBoundary = SPLayerDefs.VIB_BOUNDS_LAYER,
        /// <summary>The monitor points made from the domain's modelling locations.</summary>
        VibrationBoundaryModelLocations = SPLayerDefs.MONITOR_PT_LAYER
    }
}
