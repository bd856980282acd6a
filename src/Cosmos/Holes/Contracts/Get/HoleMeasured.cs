/*
 * Holds a hole's measured values and status flags, the same set as HoleActualV4 without
 * AmountOfWater and LengthOfWetSides.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
	public class HoleMeasured
	{
		public decimal? Length { get; set; }
		public decimal? FirstLength { get; set; }
		public bool NotDrilled { get; set; }
		public decimal? Diameter { get; set; }
		public PositionOptionalZ Collar { get; set; }
		public decimal? DepthToWater { get; set; }
		public decimal? Temperature { get; set; }
		[MiningMethodSpecific("surface")]
		public decimal? DepthToWetSides { get; set; }
		[MiningMethodSpecific("surface")]
		public decimal? DepthToFirstIntercept { get; set; }
		/// <summary>
		/// Abandoned, Blocked, PotentialMisfire and Checked are plain bools that default to false,
		/// while Wet and Breakthrough are nullable and can be left unknown.
		/// </summary>
		public bool Abandoned { get; set; }
		public bool? Wet { get; set; }
		public int? WaterAfterDeck { get; set; }
		[MiningMethodSpecific("underground")]
		public bool? Breakthrough { get; set; }
		[MiningMethodSpecific("underground")]
		public bool Blocked { get; set; }
		public bool PotentialMisfire { get; set; }
		[MiningMethodSpecific("underground")]
		public bool Checked { get; set; }
	}
}
