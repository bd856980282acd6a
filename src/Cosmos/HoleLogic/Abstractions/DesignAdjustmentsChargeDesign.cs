/*
 * Describes an adjusted charge by its horizons and position depths, and carries the initiators and
 * decks placed in it as an IInitiatorHoleSection.
 */
using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
	public class DesignAdjustmentsChargeDesign : IInitiatorHoleSection
	{
		#region Public Properties

		public int Number { get; set; }

		public decimal BottomHorizon { get; set; }

		public decimal TopHorizon { get; set; }

		/// <summary>
		/// Computed from the horizons on every read, so it follows any change to either one.
		/// </summary>
		public decimal Length => this.BottomHorizon - this.TopHorizon;

		public decimal PositionTopDepth { get; set; }

		public decimal PositionMiddleDepth { get; set; }

		public decimal PositionBottomDepth { get; set; }

		/// <summary>
		/// Flags whether a variable deck lies above this charge.
		/// </summary>
		public bool IsVariableDeckAboveCharge { get; set; }

		public List<InitiatorDesign> Initiators { get; set; } = new List<InitiatorDesign>();

		public List<DeckDesign> Decks { get; set; } = new List<DeckDesign>();

		#endregion Public Properties
	}
}
