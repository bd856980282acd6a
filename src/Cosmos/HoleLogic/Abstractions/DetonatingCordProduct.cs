/*
 * Identifies a detonating cord product and variant, with its name and consumption mode.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
	public class DetonatingCordProduct
	{
		public Guid ProductId { get; set; }
		public Guid VariantId { get; set; }
		public string Name { get; set; }
		public ConsumptionMode ConsumptionMode { get; set; }
	}
}
