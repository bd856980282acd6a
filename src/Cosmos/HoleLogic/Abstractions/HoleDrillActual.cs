/*
 * Holds a hole's drilled diameter, length, angle and collar, along with a copy method.
 */
namespace Cosmos.HoleLogic.Abstractions
{
	public class HoleDrillActual
	{
		public decimal? Diameter { get; set; }
		public decimal Length { get; set; }
		public decimal? Angle { get; set; }
		public Position Collar { get; set; }

		public HoleDrillActual DeepCopy()
		{
			// A null collar is allowed and stays null in the copy.
			return new HoleDrillActual()
			{
				Diameter = this.Diameter,
				Length = this.Length,
				Angle = this.Angle,
				Collar = this.Collar?.DeepCopy()
			};
		}
	}
}
