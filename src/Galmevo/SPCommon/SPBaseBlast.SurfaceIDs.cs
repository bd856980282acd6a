using System.Collections.Generic;
using System.Linq;

using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    public abstract partial class SPBaseBlast
    {
        /// <summary>The initiation points on the surface ties into and out of the hole.</summary>
        private static IEnumerable<InitiationPoint> SurfaceInitPoints(BaseHole hole)
        {
            return hole.BackwardTies.Concat(hole.ForwardTies).Select(x => x.InitiationPt).Where(x => x != null);
        }

        /// <summary>IDs (8 hex digits) of the electronic initiators on the hole's surface ties.</summary>
        private static IEnumerable<string> GetSurfaceInitIDs(BaseHole hole)
        {
            return SurfaceInitPoints(hole).Select(x => x.DisplayIkonID).Where(x => !string.IsNullOrEmpty(x));
        }

        /// <summary>IDs of the wireless boosters on the hole's surface ties.</summary>
        private static IEnumerable<string> GetSurfaceWirelessBoosterIDs(BaseHole hole)
        {
            return SurfaceInitPoints(hole).Select(x => x.BoosterID).Where(x => !string.IsNullOrEmpty(x));
        }

        /// <summary>IDs of the wireless receivers (DRX) on the hole's surface ties.</summary>
        private static IEnumerable<string> GetSurfaceWirelessDrxIDs(BaseHole hole)
        {
            return SurfaceInitPoints(hole).Select(x => x.DrxID).Where(x => !string.IsNullOrEmpty(x));
        }
    }
}
