/*
 * Surface tie-up read shape, matching Lobs.SurfaceTieUp plus created and modified timestamps. The
 * lists start empty, so an unset collection reads as empty, not null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.PlanLob.Contracts.Get
{
    public class SurfaceTieUp
    {
        public SurfaceTieUpType Type { get; set; }
        public List<TieType> TieTypes { get; set; } = new List<TieType>();
        public List<LeadIn> LeadIns { get; set; } = new List<LeadIn>();
        public List<TieUpNode> Nodes { get; set; } = new List<TieUpNode>();
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
    }
}
