/*
 * Holds the best available diameter, length, optional angle, collar and breakthrough flag, which
 * DesignAdjustmentsHole reads to derive DepthToGrade and BestLengthMinusBackfillLength.
 */
namespace Cosmos.HoleLogic.Abstractions
{
	public class DesignAdjustmentsBestAvailable
	{
		#region Public Properties

		public decimal Diameter { get; set; }

		public decimal Length { get; set; }

		public decimal? Angle { get; set; }

		public PositionOptionalZ Collar { get; set; }

		public bool Breakthrough { get; set; }

		#endregion Public Properties
	}
}
