/*
 * A single tag with a name and tag text; it has no Id.
 */
namespace Cosmos.SiteConfig.Contracts.Post
{
    public class PlanTagDefinitionPost
    {
        public string Name { get; set; }
        public string Tag { get; set; }
        public bool IsDeleted { get; set; }
    }
}
