/*
 * Incoming tag category with its tags. Id is nullable for new categories, and Tags starts empty,
 * so an omitted list is not null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class PlanTagCategoryDefinitionPost
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public bool AreTagsMutuallyExclusive { get; set; }
        public bool IsDeleted { get; set; }
        public List<PlanTagDefinitionPost> Tags { get; set; } = new List<PlanTagDefinitionPost>();
    }
}
