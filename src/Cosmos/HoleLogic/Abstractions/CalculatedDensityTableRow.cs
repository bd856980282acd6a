/*
 * One table row that pairs a deck height with a density and a minimum diameter.
 */
namespace Cosmos.HoleLogic.Abstractions
{
	public class CalculatedDensityTableRow
	{
		public decimal DeckHeight { get; set; }

		public decimal Density { get; set; }

		public decimal MinimumDiameter { get; set; }
	}
}
