using System.Collections.Generic;

namespace Cosmos.PlanLob.Contracts.Get
{
    /// <summary>
    /// One node of the tie-up: a hole or, with no hole, a connection point. Ties refer to nodes
    /// by Number.
    /// </summary>
    public class TieUpNode
    {
        public int Number { get; set; }
        public TieUpHole Hole { get; set; }
        public List<Tie> OutgoingTies { get; set; } = new List<Tie>();
    }
}
