/*
 * Outgoing tie from a node, with a numeric tie type and a bend direction.
 */
namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class Tie
    {
        public int Node { get; set; }
        public int Type { get; set; }
        public BendType BendType { get; set; }
    }
}
