/*
 * Carries the best available diameter, length, optional angle, collar and breakthrough flag, the
 * same shape as DesignAdjustmentsBestAvailable.
 */
namespace Cosmos.HoleLogic.Abstractions
{
	public class HoleBestAvailable
	{
		public decimal Diameter { get; set; }
		public decimal Length { get; set; }
		public decimal? Angle { get; set; }
		public PositionOptionalZ Collar { get; set; }
		public bool Breakthrough { get; set; }
	}
}
