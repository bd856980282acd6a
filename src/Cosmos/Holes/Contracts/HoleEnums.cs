/*
 * Enums for hole comments, observation intervals and hole measurements. Some measurement members
 * are tagged by mining method: surface or underground. The members of HoleMeasurementProperty have
 * no explicit values, so each number follows from its place: Unknown is 0 and TriggerLengthSent is
 * 17. Inserting or reordering members shifts every member after it.
 */
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts
{
	public enum HoleCommentTask
	{
		Unknown = 0,
		Design = 1,
		Drill = 2,
		Measure = 3,
		Load = 4
	}

	public enum ObservationIntervalType
	{
		Unknown = 0,
		Cavity = 1
	}

	public enum HoleMeasurementProperty
	{
		Unknown,
		Length,
		DepthToWater,
		Diameter,
		/// <summary>
		/// Deprecated: Use Abandoned or Blocked
		/// </summary>
		NotDrilled,
		Temperature,
		[MiningMethodSpecific("surface")]
		DepthToWetSides,
		Collar,
		[MiningMethodSpecific("surface")]
		DepthToFirstIntercept,
		Abandoned,
		Wet,
		[MiningMethodSpecific("underground")]
		Breakthrough,
		[MiningMethodSpecific("underground")]
		Blocked,
		PotentialMisfire,
		WaterAfterDeck,
		[MiningMethodSpecific("underground")]
		Checked,
		HoleProperty,
		TriggerLengthSent
	}
}
