/*
 * Data for deck layouts that apply over a length span, where each deck has a product, a start and
 * end deck length, and a loading factor. DeepCopy methods copy every field into new objects.
 */
using System;
using System.Linq;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
	public class ChangeDesignRangeDeck
	{
		public Guid ProductId { get; set; }
		public Guid? VariantId { get; set; }
		public decimal StartDeckLength { get; set; }
		public decimal EndDeckLength { get; set; }
		/// <summary>
		/// Defaults to 1, as ChangeDesignDeck.LoadingFactor does.
		/// </summary>
		public decimal LoadingFactor { get; set; } = 1;
		public ChangeDesignRangeDeck DeepCopy()
		{
			return new ChangeDesignRangeDeck()
			{
				ProductId = this.ProductId,
				VariantId = this.VariantId,
				EndDeckLength = this.EndDeckLength,
				StartDeckLength = this.StartDeckLength,
				LoadingFactor = this.LoadingFactor
			};
		}
	}

	public class ChangeDesignRange
	{
		public decimal StartLength { get; set; }
		public decimal EndLength { get; set; }
		public ChangeDesignRangeDeck[] Decks { get; set; }
		public ChangeDesignRange DeepCopy()
		{
			return new ChangeDesignRange()
			{
				Decks = this.Decks?.Select(x => x?.DeepCopy()).ToArray(),
				EndLength = this.EndLength,
				StartLength = this.StartLength,
			};
		}
	}
}
