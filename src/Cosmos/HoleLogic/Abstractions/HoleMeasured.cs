	/*
	 * Holds a hole's field measurements, with nullable values so anything unrecorded stays empty,
	 * plus flags such as not drilled, abandoned and blocked, and a copy method.
	 */
	namespace Cosmos.HoleLogic.Abstractions
{
	public class HoleMeasured
	{
		public decimal? Diameter { get; set; }
		public decimal? Length { get; set; }
		public decimal? DepthToWater { get; set; }
		public decimal? DepthToWetSides { get; set; }
		public bool NotDrilled { get; set; }
		public bool Abandoned { get; set; }
		public PositionOptionalZ Collar { get; set; }

		public decimal? DepthToFirstIntercept { get; set; }

		public bool? Wet { get; set; }

		public bool Blocked { get; set; }

		public bool? Breakthrough { get; set; }

		public int? WaterAfterDeck { get; set; }

		public HoleMeasured DeepCopy()
		{
			// Copies every property, using the collar's own DeepCopy and leaving the collar null
			// when it is absent.
			return new HoleMeasured
			{
				Diameter = this.Diameter,
				Length = this.Length,
				DepthToWater = this.DepthToWater,
				DepthToWetSides = this.DepthToWetSides,
				NotDrilled = this.NotDrilled,
				Abandoned = this.Abandoned,
				Collar = this.Collar?.DeepCopy(),
				DepthToFirstIntercept = this.DepthToFirstIntercept,
				Wet = this.Wet,
				Blocked = this.Blocked,
				Breakthrough = this.Breakthrough,
				WaterAfterDeck = this.WaterAfterDeck
			};
		}
	}
}
