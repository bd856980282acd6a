using System.Collections.Generic;
using System.Linq;
using Cosmos.Holes;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon
{
    public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint, IResourceOwner, IHoleVisibilityOwner
    {
        /// <summary>
        ///     Returns the DRX IDs of all init points against a blast hole that have designated EBS leadins.
        /// </summary>
        internal static IEnumerable<string> EBSDrx(BaseHole hole)
        {
            // Init points not flagged EBS, and those with a null or empty DRX ID, are dropped;
            // duplicate IDs are kept. The query is lazy, so it reads hole.InitPoints when
            // enumerated, not when this is called.
            return hole.InitPoints.Where(y => y.EBS).Where(y => !string.IsNullOrEmpty(y.InitPt.DrxID)).Select(y => y.InitPt.DrxID);
        }

        /// <summary>
        ///     Returns the booster IDs of all init points against a blast hole that have designated EBS leadins.
        /// </summary>
        internal static IEnumerable<string> EBSBoosters(BaseHole hole)
        {
            // Same filter as EBSDrx but on BoosterID, so a point can contribute a DRX ID without a
            // booster ID or the reverse.
            return hole.InitPoints.Where(y => y.EBS).Where(y => !string.IsNullOrEmpty(y.InitPt.BoosterID)).Select(y => y.InitPt.BoosterID);
        }
    }
}
