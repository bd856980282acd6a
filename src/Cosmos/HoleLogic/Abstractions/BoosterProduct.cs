/*
 * Holds the product and variant identifiers and the display name of a booster.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
	public class BoosterProduct
	{
		public Guid ProductId { get; set; }
		public Guid VariantId { get; set; }
		public string Name { get; set; }
	}
}
