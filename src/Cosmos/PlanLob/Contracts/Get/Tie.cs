/*
 * Tie read shape, with the same fields as Lobs.Tie and TiePost.
 */
namespace Cosmos.PlanLob.Contracts.Get
{
    public class Tie
    {
        public int Node { get; set; }
        public int Type { get; set; }
        public BendType BendType { get; set; }
    }
}
