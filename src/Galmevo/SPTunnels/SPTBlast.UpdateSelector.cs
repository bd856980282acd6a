using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>
        /// After the selectors changed: every node takes its product lengths again, and the node
        /// labels, quantities, timing and hook-up are redone.
        /// </summary>
        public void UpdateSelector()
        {
            foreach (BaseNode node in _Nodes)
            {
                node.UpdateProductLength();
            }
            this.LayerManager.LayerByID(StandardLayerID.NodeLaybels).Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
            this.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            this.Invalidate(SPInvalidationSet.INVLD_TIMING);
            this.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
        }
    }
}
