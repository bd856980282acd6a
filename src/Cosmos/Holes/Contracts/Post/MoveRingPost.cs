/*
 * One ring move: name, new name, holes considered and a rename map; neither collection has a
 * default, so both are null if omitted.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    [MiningMethodSpecific("underground")]
    public class MoveRingPost
    {
        public string Name { get; set; }

        public string NewName { get; set; }

        public List<string> HolesConsidered { get; set; }

        public Dictionary<string, string> HoleRenames { get; set; }
    }
}
