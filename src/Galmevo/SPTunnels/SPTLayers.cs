using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Layer ids of a tunnel blast that the electronic (EDEV II E) hook-up uses: ties to the
    /// harness go on the initiation system layer, the harness lines on the tunnel harness layer.
    /// </summary>
    public enum SPTLayers
    {
        EDEVIIE_HOOK = SPLayerDefs.INIT_SYSLAYER,
        EDEVIIE_HARNESS = SPLayerDefs.TUN_HARNESS_LAYER
    }
}
