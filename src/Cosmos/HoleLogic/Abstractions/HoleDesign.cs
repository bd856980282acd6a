/*
 * Describes a designed hole's diameter, length, angle, collar and breakthrough flag.
 */
namespace Cosmos.HoleLogic.Abstractions
{
	public class HoleDesign
	{
		public decimal Diameter { get; set; }
		public decimal Length { get; set; }
		public decimal Angle { get; set; }
		public Position Collar { get; set; }
		public bool Breakthrough { get; set; }

		public HoleDesign DeepCopy()
		{
			// Collar must be set before copying, because DeepCopy is called on it without the null
			// check that HoleDrillActual uses.
			return new HoleDesign()
			{
				Breakthrough = this.Breakthrough,
				Diameter = this.Diameter,
				Length = this.Length,
				Angle = this.Angle,
				Collar = this.Collar.DeepCopy()
			};
		}
	}
}
