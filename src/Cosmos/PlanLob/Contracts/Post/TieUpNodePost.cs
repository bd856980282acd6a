using System.Collections.Generic;

namespace Cosmos.PlanLob.Contracts.Post
{
    /// <summary>
    /// One node of the tie-up: a hole or, with no hole, a connection point. Ties refer to nodes
    /// by Number.
    /// </summary>
    public class TieUpNodePost
    {
        public int Number { get; set; }
        public TieUpHolePost Hole { get; set; }
        public List<TiePost> OutgoingTies { get; set; } = new List<TiePost>();
    }
}
