/*
 * Gives a short listing of one hole: Id, Name, an underground-tagged Ring, and the IsDeleted flag.
 */
using System;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
		[MiningMethodSpecific("underground")]
		public string Ring { get; set; }
        public bool IsDeleted { get; set; }
    }
}
