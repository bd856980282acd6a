/*
 * Builds the surface tie-up payload for a blast. The constructor sets the tie-up type, checking
 * EBS first, then detonating cord, and falling back to non-electric. It then builds the tie types,
 * lead-ins and nodes, and finally drops tie types that no node's outgoing tie uses. The nodes are
 * built from the tie type list, so that list must exist before GetNodes runs. The two
 * MissingSurfaceProducts checks build the same data and walk every forward tie of every node,
 * adding a message for each tie whose products fail the length check. Each returns true only when
 * at least one message was added.
 */
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Get;
using Cosmos.PlanLob.Contracts;
using Cosmos.PlanLob.Contracts.Post;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi        
{
    public class SurfaceTieUpPostDto
    {
        private SurfaceTieUpType _Type;
        /// <summary>
        /// Tie type numbers start at 1 and run without gaps when built. Pruning can leave gaps
        /// later, such as 1 and 3.
        /// </summary>
        private List<TieTypePost> _TieTypes;
        private List<LeadInPost> _Leadins;
        private List<TieUpNodePost> _Nodes;

        public SurfaceTieUpPostDto(SPBlast blast)
        {
            // main blast node type (EBS, Detcord, Surface)
            if (blast.IsEBS())
                _Type = SurfaceTieUpType.Ebs;
            else if (blast.IsDetonatingCord())
                _Type = SurfaceTieUpType.DetonatingCord;
            else _Type = SurfaceTieUpType.NonElectric;

            // tie types
            _TieTypes = GetTieTypes(blast);
           
            // Leadins
            _Leadins = GetLeadins(blast);

            // nodes
            _Nodes = GetNodes(blast);

            // clean up stale tie types
            List<int> used = _Nodes.SelectMany(x => x.OutgoingTies).Select(x => x.Type).Distinct().ToList();
            // Pruning happens after the nodes are built, so the surviving types keep the numbers
            // the nodes refer to. If types 1, 2 and 3 exist and only 1 and 3 are used, type 2 is
            // removed.
            _TieTypes.RemoveAll( x =>!used.Contains(x.Number));
        }

        public static SurfaceTieUpPost FromBlast(SPBlast blast)
        {
            return FromBlast(new SurfaceTieUpPostDto(blast));
        }

        /// <summary>
        /// The payload is given the same list instances this object holds, not copies.
        /// </summary>
        public static SurfaceTieUpPost FromBlast(SurfaceTieUpPostDto s)
        {
            return new SurfaceTieUpPost()
            {
                Type = s._Type,
                LeadIns = s._Leadins,
                Nodes = s._Nodes,
                TieTypes = s._TieTypes
            };
        }

        /// <summary>
        /// True when at least one tie type is still used after pruning.
        /// </summary>
        public bool HasData()
        {
            return _TieTypes.Count > 0;
        }

        #region Tie Types
        private static List<TieTypePost> GetTieTypes(SPBlast blast)
        {
            var types = new List<TieTypePost>();
            // Each selector that is distinct under CosmosSurfaceSelectorComparer is handled once,
            // in the order it first appears in the ties.
            foreach (var selectorA in blast.Ties.Select(x => x.GetSelector()).Distinct(new CosmosSurfaceSelectorComparer()))
            {
                // A multi-select becomes a single type, and only when both its first and second
                // resources have a CosmosID.
                if (selectorA.ItemType == SelectorType.MultiSelect)
                {
                    var res1 = selectorA.GetFirstResource();
                    if (((BaseResource)res1).CosmosID == null)
                        continue;
                    var res2 = selectorA.GetSecondResource();
                    if (((BaseResource)res2).CosmosID == null)
                        continue;

                    // Numbers come from the current count plus one, so skipped selectors and
                    // resources leave no gaps.
                    types.Add(TieTypePostDto.FromShotPlus(types.Count + 1, selectorA));
                }
                else
                {
                    // Otherwise each resource with a CosmosID becomes its own tie type.
                    foreach (var res in selectorA.Resources)
                    {
                        if (((BaseResource)res).CosmosID == null)
                            continue;
                        types.Add(TieTypePostDto.FromShotPlus(types.Count + 1, res));
                    }
                }
                
            }

            return types;
        }

        #endregion Tie Types

        #region LeadIns
        private List<LeadInPost> GetLeadins(SPBlast blast)
        {
            // n is the lead-in's position, passed to the logger conversion. Node is the position
            // of the lead-in's node in blast.Nodes. Lead-ins that are not SPEBSLeadin get no
            // logger and a detonator count of 0.
            var list = blast.Leadins.Select((x, n) => new LeadInPost()
            {
                Logger = (x as SPEBSLeadin == null) ? null : LeadInLoggerPostDto.FromLeadin(n, (SPEBSLeadin)x, 0),
                Node = blast.Nodes.IndexOf(x.Node),
                TotalDets = (x as SPEBSLeadin == null) ? 0 : ((SPEBSLeadin)x).Count
            });

            return list.ToList();
        }

        #endregion LeadIns

        #region Nodes
        private List<TieUpNodePost> GetNodes(SPBlast blast)
        {
            return blast.Nodes.Select(x =>
            {
                // Only nodes that are BaseHole carry hole data. Other nodes are converted with a
                // null hole.
                TieUpHolePost hole = 
                    (x as BaseHole == null) 
                    ? null 
                    : TieUpHolePostDto.FromShotPlus((BaseHole)x);

                return TieUpNodePostDto.FromShotPlus(x, hole, _TieTypes, blast.Nodes);
            }).ToList();
        }

        #endregion Nodes
        /// <summary>
        /// Checks every forward SPTie against the pruned tie types using HasTieAnyLength. Non-hole
        /// ends are labelled CP, and the message uses the third and fourth comma-separated parts of
        /// the selector's XRID.
        /// </summary>
        public static bool MissingSurfaceProducts(SPBlast blast, out List<string> errors)
        {
            var dto = new SurfaceTieUpPostDto(blast);
            errors = new List<string>();
            var res = false;
            foreach (var node in blast.Nodes)
            {
                foreach (SPTie tie in node.ForwardTies.OfType<SPTie>())
                {
                    if(!TieUpNodePostDto.HasTieAnyLength(tie, dto._TieTypes))
                    {
                        // get product string
                        var start = tie.Node1 is BaseHole ? ((BaseHole)tie.Node1).HoleID : "CP";
                        var end = tie.Node2 is BaseHole ? ((BaseHole)tie.Node2).HoleID : "CP";
                        var sel = tie.GetSelector();
                        var xrid = sel.XRID.Split(',');
                        // A tie whose XRID has four or fewer parts adds no message and does not
                        // set the result, even though it failed the check.
                        if(xrid.Length > 3)
                        {
                            var msg = string.Format("{0} > {1} {2} {3}, length required: {4:F2}m", start, end, xrid[2], xrid[3], tie.Length);
                            errors.Add(msg);
                            res = true;
                        }

                    }
                }
            }
            return res;

        }
        /// <summary>
        /// Runs the same walk as MissingSurfaceProducts but uses HasTieSufficientLength. For each
        /// failing tie, it reports the longest resource by UnitLength that has both a CosmosID and
        /// a CosmosVariantID.
        /// </summary>
        public static bool MissingSurfaceProductsLength(SPBlast blast, out List<string> errors)
        {
            var dto = new SurfaceTieUpPostDto(blast);
            errors = new List<string>();
            var res = false;
            foreach (var node in blast.Nodes)
            {
                foreach (SPTie tie in node.ForwardTies.OfType<SPTie>())
                {
                    if(!TieUpNodePostDto.HasTieSufficientLength(tie, dto._TieTypes))
                    {
                        // get product string
                        var start = tie.Node1 is BaseHole ? ((BaseHole)tie.Node1).HoleID : "CP";
                        var end = tie.Node2 is BaseHole ? ((BaseHole)tie.Node2).HoleID : "CP";
                        var sel = tie.GetSelector();
                        var maxLengthRes = sel.Resources.Where(x => ((BaseResource)x).CosmosID != null && ((BaseResource)x).CosmosVariantID != null).OrderByDescending(x => x.UnitLength).FirstOrDefault();
                        // A failing tie with no such resource adds no message and does not set the
                        // result.
                        if (maxLengthRes != null)
                        {
                            var msg = string.Format("{0} > {1} {2} Max. length available: {3}m. Length required: {4:F2}m", start, end, maxLengthRes.PackName, maxLengthRes.UnitLength, tie.Length);
                            errors.Add(msg);
                            res = true;
                        }
                    }
                }
            }
            return res;

        }
    }
}
