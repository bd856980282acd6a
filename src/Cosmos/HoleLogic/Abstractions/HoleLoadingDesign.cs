/*
 * Bundles a loading design's decks, initiators, charges and tags under one id, with each
 * collection created empty.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
	public class HoleLoadingDesign
	{
		public Guid Id { get; set; }

		public List<DeckDesign> DesignDecks { get; set; } = new List<DeckDesign>();

		public List<InitiatorDesign> DesignInitiators { get; set; } = new List<InitiatorDesign>();

		public List<ChargeDesign> DesignCharges { get; set; } = new List<ChargeDesign>();

		public HashSet<string> Tags { get; set; } = new HashSet<string>();
	}
}
