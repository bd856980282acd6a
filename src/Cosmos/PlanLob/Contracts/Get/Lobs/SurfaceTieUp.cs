/*
 * Surface tie-up shape inside a lob, with no dates. Every list starts empty, so a new instance has
 * no null collections.
 */
using System.Collections.Generic;

namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class SurfaceTieUp
    {
        public SurfaceTieUpType Type { get; set; }
        public List<TieType> TieTypes { get; set; } = new List<TieType>();
        public List<LeadIn> LeadIns { get; set; } = new List<LeadIn>();
        public List<TieUpNode> Nodes { get; set; } = new List<TieUpNode>();
    }
}
