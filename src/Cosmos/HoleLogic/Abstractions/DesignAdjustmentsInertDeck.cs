/*
 * Describes an inert deck after adjustment: its own horizons, position depths and the initiators
 * placed in it. Its number and original length are read live from the design deck supplied at
 * construction.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
	public class DesignAdjustmentsInertDeck : IInitiatorHoleSection
	{
		public DesignAdjustmentsInertDeck(DeckDesign sourceDeck)
		{
			// A null source deck is refused here, so Number and SourceDeckLength can always
			// dereference it.
			this.sourceDeck = sourceDeck ?? throw new ArgumentNullException(nameof(sourceDeck));
		}

		private readonly DeckDesign sourceDeck;

		public List<InitiatorDesign> Initiators { get; set; } = new List<InitiatorDesign>();

		public int Number => this.sourceDeck.Number;

		public decimal BottomHorizon { get; set; }

		public decimal TopHorizon { get; set; }

		public decimal Length => this.BottomHorizon - this.TopHorizon;

		/// <summary>
		/// Reads the source deck's length, which can differ from Length, the span between the
		/// adjusted horizons.
		/// </summary>
		public decimal SourceDeckLength => this.sourceDeck.Length;

		public decimal PositionTopDepth { get; set; }

		public decimal PositionMiddleDepth { get; set; }

		public decimal PositionBottomDepth { get; set; }

		public bool IsVariableDeckAbove { get; set; }
	}
}
