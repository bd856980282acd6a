/*
 * One tag within a plan tag category definition, with a deletion flag.
 */
namespace Cosmos.SiteConfig.Contracts.Get
{
    public class PlanTagDefinition
    {
        public string Name { get; set; }

        public string Tag { get; set; }

        public bool IsDeleted { get; set; }
    }
}
