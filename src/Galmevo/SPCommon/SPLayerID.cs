using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Layer ids the row tools use (the ids are those of <see cref="SPLayerDefs"/>).
    /// </summary>
    public enum SPLayerID
    {
        /// <summary>The layer new holes go on (collars).</summary>
        LAYER_NEW = SPLayerDefs.COLLAR_LAYER,
        /// <summary>The layer rows go on.</summary>
        LAYER_ENTITIES = SPLayerDefs.ROW_LAYER,
        /// <summary>The baselines layer.</summary>
        LAYER_BASELINES = SPLayerDefs.BASELINE_LAYER
    }
}
