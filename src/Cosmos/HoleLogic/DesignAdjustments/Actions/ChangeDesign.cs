/*
 * Replaces a hole's adjusted deck layout with a caller-supplied list of decks, then fills in each
 * deck's length, item count and weight. ChangeDesignHoleAction.Validate checks the requested decks
 * against the product set. Apply then builds new DeckDesign objects and may keep the existing
 * first deck as a backfill sized to the overdrill. It stretches the single variable deck to fill
 * the hole and writes the list back to AdjustedDesignDecks. ChangeDesignDeck holds one requested
 * deck and is copied field by field by DeepCopy.
 */
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.Calculators;
using Cosmos.HoleLogic.DesignAdjustments.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
	public class ChangeDesignDeck
	{
		public decimal Length { get; set; }
		public Guid ProductId { get; set; }
		public Guid? VariantId { get; set; }
		public bool IsVariable { get; set; }
		/// <summary>
		/// Defaults to 1; Validate accepts values above 0 and up to 3, and Apply passes it to the
		/// product calculators.
		/// </summary>
		public decimal LoadingFactor { get; set; } = 1;
		public ChangeDesignDeck DeepCopy()
		{
			return new ChangeDesignDeck
			{
				Length = this.Length,
				ProductId = this.ProductId,
				VariantId = this.VariantId,
				IsVariable = this.IsVariable,
				LoadingFactor = this.LoadingFactor,
			};
		}

		public override string ToString() => $"({this.ProductId},{this.VariantId},{this.Length},{this.IsVariable},{this.LoadingFactor})";
	}

	public class ChangeDesignHoleAction : IHoleAction
	{
		public string Name => "ChangeDesign";
		public HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeDesign;

		public ChangeDesignDeck[] Decks { get; set; }

		/// <summary>
		/// The plan settings argument is dropped; only the hole, product set and options reach the
		/// public Apply.
		/// </summary>
		void IHoleAction.Apply(DesignAdjustmentsHole designAdjustmentsHole, PlanSettings planSettings, LogicProductSet logicProductSet, LogicOptions logicOptions) =>
			Apply(designAdjustmentsHole, logicProductSet, logicOptions);

		public void Apply(DesignAdjustmentsHole designAdjustmentsHole, LogicProductSet logicProductSet, LogicOptions logicOptions)
		{
			var decks = new List<DeckDesign>();

			// The existing first deck object is reused and mutated, not copied. It is kept only
			// when the hole has a backfill deck and a positive overdrill; otherwise it is left out
			// of the new layout.
			if (designAdjustmentsHole.HasBackfillDeck)
			{
				if (designAdjustmentsHole.OverdrillLength > 0)
				{
					var backfillDeck = designAdjustmentsHole.AdjustedDesignDecks[0];
					backfillDeck.Length = designAdjustmentsHole.OverdrillLength.Value;
					decks.Add(backfillDeck);
				}
			}

			// Requested decks are numbered from 1 in array order, so a kept backfill deck keeps
			// whatever number it already had.
			decks.AddRange(Decks.Select((changeDesignDeck, i) => new DeckDesign
			{
				Number = i + 1,
				ProductId = changeDesignDeck.ProductId,
				VariantId = changeDesignDeck.VariantId,
				Length = changeDesignDeck.Length,
				IsVariable = changeDesignDeck.IsVariable,
				LoadingFactor = changeDesignDeck.LoadingFactor,
			}));

			foreach(var deck in decks)
			{
				if(deck.IsVariable)
				{
					// CalculateDeckLength sums every deck in the list, both before and after this
					// one. The fixed decks' lengths must therefore already be in place, which is
					// why the list is complete before this loop runs.
					deck.Length = CalculateDeckLength(designAdjustmentsHole.BestAvailable.Length, decks, deck);
				}

				var deckProduct = logicProductSet.GetDeckProduct(deck.ProductId, deck.VariantId);
				if (deckProduct == null)
				{
					// A missing product leaves that deck's weight and item count unset but does
					// not stop the loop; Add is called for each such deck.
					designAdjustmentsHole.Tags.Add("product_unavailable");
				}
				else
				{
					if (deckProduct.IsPackaged)
					{
						deck.ItemCount = PackagedProductCalculator.CalculateItemCount(deckProduct, deck.Length, deck.LoadingFactor);
						deck.Weight = PackagedProductCalculator.CalculateWeight(deckProduct, deck.ItemCount);
					}
					else
					{
						deck.Weight = BulkProductCalculator.CalculateDeckWeight(designAdjustmentsHole, deckProduct, deck.Length, deck.LoadingFactor, logicOptions);
					}
				}
			}

			// Assigning the list last replaces the previous layout as a whole.
			designAdjustmentsHole.AdjustedDesignDecks = decks;
		}

		/// <summary>
		/// Checks run in order and the first failure returns false with its message. Deck numbers
		/// in messages count from 1 over the requested decks only.
		/// </summary>
		public bool Validate(LogicProductSet logicProductSet, out string errorMessage)
		{
			if (logicProductSet is null)
				throw new ArgumentNullException(nameof(logicProductSet));

			if (Decks == null || !Decks.Any())
			{
				errorMessage = $"Decks must not be null or empty in action '{Name}'.";
				return false;
			}

			if (Decks.Any(deck => deck == null))
			{
				errorMessage = $"Decks must not contain null elements in action '{Name}'.";
				return false;
			}

			var i = 1;
			foreach(var deck in Decks)
			{
				if (!logicProductSet.ContainsDeckProduct(deck.ProductId, deck.VariantId))
				{
					var variant = deck.VariantId.HasValue ? $", variant {deck.VariantId}" : string.Empty;
					errorMessage = $"Product {deck.ProductId}{variant} of deck {i} in action '{Name}' is not available for the site.";
					return false;
				}

				if (deck.Length < 0)
				{
					errorMessage = $"{nameof(deck.Length)} must be greater than or equal to zero (0) for deck {i} in action '{Name}'. (Found {deck.Length})";
					return false;
				}

				if(deck.LoadingFactor <= 0)
				{
					errorMessage = $"{nameof(deck.LoadingFactor)} must be greater than 0 for deck {i} in action '{Name}'. (Found {deck.LoadingFactor})";
					return false;
				}

				if (deck.LoadingFactor > 3)
				{
					errorMessage = $"{nameof(deck.LoadingFactor)} must be less than or equal to 3 for deck {i} in action '{Name}'. (Found {deck.LoadingFactor})";
					return false;
				}

				++i;
			}

			// Exactly one variable deck is required, since Apply stretches that deck to take up
			// whatever hole length the fixed decks leave.
			var count = Decks.Count(x => x.IsVariable);
			if (count != 1)
			{
				errorMessage = $"Action '{Name}' must have exactly one variable deck. (Found {count})";
				return false;
			}

			errorMessage = null;
			return true;
		}

		IHoleAction IHoleAction.DeepCopy() => DeepCopy();
		/// <summary>
		/// A null Decks array and null entries carry over as null, so a copy fails Validate the
		/// same way the source would.
		/// </summary>
		public ChangeDesignHoleAction DeepCopy()
		{
			return new ChangeDesignHoleAction
			{
				Decks = this.Decks?.Select(x => x?.DeepCopy()).ToArray(),
			};
		}
		public override string ToString() => $"{Name}:({string.Join(",", Decks.Select(x => x.ToString()))})";

		/// <summary>
		/// Returns the hole length minus the lengths of all other decks, or 0 when the others
		/// already exceed the hole. Example: hole 10, other decks 3 and 2, this deck nominally 4
		/// gives total 9, rest 1, result 5. If the others sum to 12, total is 16 and rest is -6;
		/// -6/4 = -1.5 is below -1, so the result is 0. The zero-length branch avoids dividing by
		/// the deck's own length.
		/// </summary>
		private static decimal CalculateDeckLength(decimal holeLength, List<DeckDesign> decks, DeckDesign deck)
		{
			var total = decks.Select(x => x.Length).DefaultIfEmpty().Sum();
			var rest = holeLength - total;
			if (deck.Length == 0 && rest < 0)
				return 0;

			if (deck.Length != 0 && rest / deck.Length < -1)
				return 0;

			return deck.Length + rest;
		}
	}
}
