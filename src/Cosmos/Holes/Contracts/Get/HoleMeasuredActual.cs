/*
 * Extends the HoleMeasured set with comment data and three child lists for decks, accessories and
 * observation intervals, giving one hole's measured state in a single object.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
	public class HoleMeasuredActual
	{
		public decimal? Length { get; set; }
		public decimal? FirstLength { get; set; }
		public bool NotDrilled { get; set; }
		public decimal? Diameter { get; set; }
		public PositionOptionalZ Collar { get; set; }
		public decimal? DepthToWater { get; set; }
		public string Comment { get; set; }
		/// <summary>
		/// CommentCount and CommentEventCount are separate ints that default to 0, and nothing in
		/// the class ties either of them to Comment.
		/// </summary>
		public int CommentCount { get; set; }
		public int CommentEventCount { get; set; }
		public decimal? Temperature { get; set; }
		[MiningMethodSpecific("surface")]
		public decimal? DepthToWetSides { get; set; }
		[MiningMethodSpecific("surface")]
		public decimal? DepthToFirstIntercept { get; set; }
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
		/// <summary>
		/// Decks, Accessories and ObservationIntervals start as empty lists, so callers can add to
		/// them or enumerate them without first creating the list.
		/// </summary>
		public List<DeckMeasuredActual> Decks { get; set; } = new List<DeckMeasuredActual>();
		public List<HoleMeasuredAccessory> Accessories { get; set; } = new List<HoleMeasuredAccessory>();
		public List<MeasuredObservationInterval> ObservationIntervals { get; set; } = new List<MeasuredObservationInterval>();
	}
}
