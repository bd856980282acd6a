using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>
        /// Drills every hole of the blast again, so each reaches the (changed) end plane.
        /// </summary>
        public void RedrillHolesToEndPlane()
        {
            foreach (SPTHole hole in _Nodes.OfType<SPTHole>())
            {
                hole.DrillHole();
                hole.Invalidate(SPInvalidationSet.INVLD_ALL);
            }
            IsDirty = true;
        }
    }
}
