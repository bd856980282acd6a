/*
 * Carries the list of PlanGroup1 strings; unlike most wrappers here, the list has no initializer
 * and is null until set.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    [MiningMethodSpecific("underground")]
    [ExcludeFromApiDocument(new[] { "customer" })]
    public class PlanGroup1List
    {
        public List<string> PlanGroup1s { get; set; }
    }
}
