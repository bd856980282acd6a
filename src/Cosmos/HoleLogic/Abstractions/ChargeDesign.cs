/*
 * Describes one charge by its bottom and top horizons and three position depths, and can produce
 * an independent copy of itself.
 */
namespace Cosmos.HoleLogic.Abstractions
{
	public class ChargeDesign
	{
        public int Number { get; set; }
	    public decimal BottomHorizon { get; set; }
		public decimal TopHorizon { get; set; }
		/// <summary>
		/// Derived rather than stored: a bottom horizon of 12.5 and a top horizon of 4.0 give 8.5,
		/// and the result is negative if TopHorizon exceeds BottomHorizon.
		/// </summary>
		public decimal Length => this.BottomHorizon - this.TopHorizon;
		public decimal PositionTopDepth { get; set; }
		public decimal PositionMiddleDepth { get; set; }
		public decimal PositionBottomDepth { get; set; }


		/// <summary>
		/// Return a deep copy of this <see cref="ChargeDesign"/>
		/// </summary>
		public ChargeDesign DeepCopy()
		{
			// Length is left out because the copy recomputes it from the two horizons.
			return new ChargeDesign()
			{
				Number = this.Number,
				BottomHorizon = this.BottomHorizon,
				TopHorizon = this.TopHorizon,
				PositionTopDepth = this.PositionTopDepth,
				PositionMiddleDepth = this.PositionMiddleDepth,
				PositionBottomDepth = this.PositionBottomDepth
			};
		}
	}
}
