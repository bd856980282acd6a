/*
 * One tag within a plan tag category, with a deletion flag.
 */
namespace Cosmos.SiteConfig.Contracts.Events
{
    public class PlanTag
    {
        public string Name { get; set; }

        public string Tag { get; set; }

        public bool IsDeleted { get; set; }
    }
}
