/*
 * Holds the identity, hole and material types, truncation permission and design of a hole given as
 * design input.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
	public class DesignInputHole
	{
		public Guid Id { get; set; }

		public string Name { get; set; }

		public string HoleType { get; set; }

		public string MaterialType { get; set; }

		public bool AllowTruncatedDesign { get; set; }

		public HoleDesign Design { get; set; }
	}
}
