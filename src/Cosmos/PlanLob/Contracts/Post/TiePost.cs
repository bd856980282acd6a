/*
 * Tie input with the same fields as the read-side Tie shapes.
 */
namespace Cosmos.PlanLob.Contracts.Post
{
    public class TiePost
    {
        public int Node { get; set; }
        public int Type { get; set; }
        public BendType BendType { get; set; }
    }
}
