using System.Collections.Generic;
using System.Linq;

using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    public abstract partial class SPBaseBlast
    {
        /// <summary>
        /// Counts the blast's holes by state (see <see cref="CountHoles(IEnumerable{BaseHole})"/>).
        /// </summary>
        public Dictionary<CountHoleTypes, int> CountHoles()
        {
            return CountHoles(Holes());
        }

        /// <summary>
        /// Counts the given holes by state. Every key of <see cref="CountHoleTypes"/> is present:
        /// all holes, loaded (blast) holes, electronic (EBS) holes, empty (dummy) holes, loaded holes
        /// without a firing event, disconnected holes, EBS holes whose firing path has no lead-in,
        /// EBS holes with no logged detonator, surface EBS nodes, holes with actual charging, abandoned,
        /// not drilled, loaded holes with other (non-EBS) initiation, potential misfires and redrills.
        /// </summary>
        public Dictionary<CountHoleTypes, int> CountHoles(IEnumerable<BaseHole> holes)
        {
            var result = new Dictionary<CountHoleTypes, int>();
            foreach (CountHoleTypes key in System.Enum.GetValues(typeof(CountHoleTypes)))
                result[key] = 0;

            var leadinNodes = new HashSet<BaseNode>(_Leadins.Where(x => x.Node != null).Select(x => x.Node));

            foreach (BaseHole hole in holes)
            {
                result[CountHoleTypes.nHoles]++;
                bool loaded = hole.IsLoaded();
                bool ebs = hole.ContainsEBS();
                if (loaded)
                    result[CountHoleTypes.nBlast]++;
                else
                    result[CountHoleTypes.nDummy]++;
                if (ebs)
                {
                    result[CountHoleTypes.nIkon]++;
                    if (!hole.HasEBSLogged())
                        result[CountHoleTypes.nNoLogger]++;
                    if (!HasLeadinUpstream(hole, leadinNodes))
                        result[CountHoleTypes.nNoLeadin]++;
                }
                else if (loaded)
                    result[CountHoleTypes.nOther]++;
                if (loaded && !hole.HasInHoleFiringEvent())
                    result[CountHoleTypes.nNotFire]++;
                if (hole.IsDisconnected())
                    result[CountHoleTypes.nNotConn]++;
                if (hole.HasActualChargingData())
                    result[CountHoleTypes.nCharged]++;
                if (hole.IsRedrilled)
                    result[CountHoleTypes.nRedrillOf]++;
                if (hole is SPHole spHole)
                {
                    if (spHole.IsAbandoned)
                        result[CountHoleTypes.nAbandoned]++;
                    if (spHole.NotDrilled)
                        result[CountHoleTypes.nNotDrilled]++;
                    if (spHole.IsPotentialMisfire)
                        result[CountHoleTypes.nPotentialMisfire]++;
                }
            }

            // Surface EBS: nodes that are not holes (connection points) carrying electronic detonators.
            result[CountHoleTypes.nEBSSurfNoLog] = _Nodes.Count(x => !(x is BaseHole) && x.ContainsEBS());
            return result;
        }

        /// <summary>
        /// How many holes there are of each hole type; the index is the hole type.
        /// </summary>
        public int[] CountHolesByType()
        {
            int[] result = new int[System.Math.Max(HoleTypeNames.Length, CDDefinitions.MAX_HOLE_TYPES)];
            foreach (BaseHole hole in Holes())
                if (hole.HoleType >= 0 && hole.HoleType < result.Length)
                    result[hole.HoleType]++;
            return result;
        }

        /// <summary>Walks the firing path back from the node (first backward tie each step) looking for a lead-in.</summary>
        private static bool HasLeadinUpstream(BaseNode node, HashSet<BaseNode> leadinNodes)
        {
            var visited = new HashSet<BaseNode>();
            while (node != null && visited.Add(node))
            {
                if (leadinNodes.Contains(node))
                    return true;
                node = node.BackwardTies.Count > 0 ? node.BackwardTies[0].Node1 : null;
            }
            return false;
        }
    }
}
