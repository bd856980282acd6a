/*
 * Identifies a hole by id, name and ring; returned inside PlanCreated, PlanUpdated and
 * DrillDataImported.
 */
using System;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class HoleSummary
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        [MiningMethodSpecific("underground")]
        public string Ring { get; set; }
    }
}
