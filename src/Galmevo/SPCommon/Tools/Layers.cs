using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Tools
{
    /// <summary>
    /// Layer ids the harness and reference point tools use (the ids are those of <see cref="SPLayerDefs"/>).
    /// </summary>
    public enum Layers
    {
        /// <summary>Non-electric surface connectors go on the initiation system layer.</summary>
        Nonel = SPLayerDefs.INIT_SYSLAYER,
        /// <summary>Wire harness lines.</summary>
        Wire = SPLayerDefs.TUN_HARNESS_LAYER,
        /// <summary>Detonating cord harness lines.</summary>
        Cord = SPLayerDefs.TUN_HARNESS_LAYER,
        /// <summary>Reference points are survey items.</summary>
        Reference = SPLayerDefs.SURVEY_LAYER
    }
}
