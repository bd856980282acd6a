/*
 * A named, deletable group of plan tags with a mutual-exclusivity flag; the tag list starts empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class PlanTagCategory
    {
        public Guid Id { get; set; }
        
        public string Name { get; set; }

        public bool AreTagsMutuallyExclusive { get; set; }

        public bool IsDeleted { get; set; }

        public List<PlanTag> Tags { get; set; } = new List<PlanTag>();
    }
}
