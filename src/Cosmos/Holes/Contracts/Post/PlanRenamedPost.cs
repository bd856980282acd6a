/*
 * Body carrying only a new plan name, null if omitted.
 */
namespace Cosmos.Holes.Contracts.Post
{
    public class PlanRenamedPost
    {
        public string Name { get; set; }
    }
}
