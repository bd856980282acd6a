using Cosmos.PlanLob.Contracts.Post;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi
{
    /// <summary>
    /// Tie-up nodes, numbered by their place in the blast's node list, with their outgoing ties.
    /// </summary>
    public static class TieUpNodePostDto
    {
        /// <summary>
        /// Ties whose product has no tie type are left out (MissingSurfaceProducts reports them).
        /// </summary>
        public static TieUpNodePost FromShotPlus(BaseNode node, TieUpHolePost hole, List<TieTypePost> tieTypes, IList<BaseNode> nodes)
        {
            var post = new TieUpNodePost { Number = nodes.IndexOf(node), Hole = hole };
            foreach (SPTie tie in node.ForwardTies.OfType<SPTie>())
            {
                var type = FindTieType(tie, tieTypes);
                if (type == null)
                    continue;
                post.OutgoingTies.Add(new TiePost
                {
                    Node = nodes.IndexOf(tie.Node2),
                    Type = type.Number,
                    BendType = tie.Bent.ToCosmosBendType()
                });
            }
            return post;
        }

        public static bool HasTieAnyLength(SPTie tie, List<TieTypePost> tieTypes)
        {
            return Candidates(tie, tieTypes).Any();
        }

        public static bool HasTieSufficientLength(SPTie tie, List<TieTypePost> tieTypes)
        {
            return Candidates(tie, tieTypes).Any(x => x.Key == null || x.Key.UnitLength >= tie.Length);
        }

        /// <summary>
        /// The type of the shortest product long enough for the tie; failing that, the longest.
        /// </summary>
        private static TieTypePost FindTieType(SPTie tie, List<TieTypePost> tieTypes)
        {
            var candidates = Candidates(tie, tieTypes).ToList();
            if (candidates.Count == 0)
                return null;
            var longEnough = candidates.FirstOrDefault(x => x.Key == null || x.Key.UnitLength >= tie.Length);
            return (longEnough.Value != null ? longEnough : candidates.Last()).Value;
        }

        /// <summary>
        /// Matching (product, tie type) pairs of the tie's selector, shortest product first; a
        /// product pair gives one entry with no product.
        /// </summary>
        private static IEnumerable<KeyValuePair<ISResource, TieTypePost>> Candidates(SPTie tie, List<TieTypePost> tieTypes)
        {
            var selector = tie.GetSelector();
            if (selector == null)
                yield break;
            if (selector.ItemType == SelectorType.ISPAL_CORDDEL)
            {
                var type = tieTypes.FirstOrDefault(x => TieTypePostDto.Matches(x, selector.GetFirstResource(), selector.GetSecondResource()));
                if (type != null)
                    yield return new KeyValuePair<ISResource, TieTypePost>(null, type);
                yield break;
            }
            foreach (var res in selector.Resources.OrderBy(x => x.UnitLength))
            {
                var type = tieTypes.FirstOrDefault(x => TieTypePostDto.Matches(x, res, null));
                if (type != null)
                    yield return new KeyValuePair<ISResource, TieTypePost>(res, type);
            }
        }
    }
}
