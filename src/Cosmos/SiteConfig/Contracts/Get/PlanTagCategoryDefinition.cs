/*
 * Site config form of a plan tag category, with a mutual-exclusivity flag; Tags starts empty.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class PlanTagCategoryDefinition
    {
        /// <summary>
        /// Nullable, unlike the event PlanTagCategory's Id, so a category can arrive without an id.
        /// </summary>
        public Guid? Id { get; set; }
        
        public string Name { get; set; }

        public bool AreTagsMutuallyExclusive { get; set; }

        public bool IsDeleted { get; set; }

        public List<PlanTagDefinition> Tags { get; set; } = new List<PlanTagDefinition>();
    }
}
