using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// The custom profile editor's layers: the profile goes on the tunnel profile layer, shapes
    /// imported only to trace over on the construction layer.
    /// </summary>
    public enum SPT_LayerType
    {
        IrregularProfile = SPLayerDefs.TUN_PROFILE_LAYER,
        IrregularProfileBackground = SPLayerDefs.TUN_CONSTRUCTION_LAYER
    }
}
