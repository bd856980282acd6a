/*
 * Pairs a density with the diameter range, MinDiameter to MaxDiameter, that it applies to.
 */
namespace Cosmos.HoleLogic.Abstractions
{
	public class CriticalDensity
	{
		public decimal MinDiameter { get; set; }

		public decimal MaxDiameter { get; set; }

		public decimal Density { get; set; }
	}
}
