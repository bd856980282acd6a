/*
 * Names a tag category by Guid and holds its tag strings in a list that starts empty and allows
 * duplicates.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanTagCategory
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<string> Tags { get; set; } = new List<string>();
    }
}
