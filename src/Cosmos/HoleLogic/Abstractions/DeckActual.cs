/*
 * Records a deck as actually loaded, keeping two values each for length and for horizon: one set
 * directly and one inferred. Setting Length or Horizon also overwrites the inferred copy. The
 * inferred setters are refused once a direct value exists, so inferred values can only fill gaps
 * where nothing was recorded directly. Callers must therefore set direct values first, or expect
 * an inferred value to be replaced later.
 */
using System;
using System.Diagnostics;

namespace Cosmos.HoleLogic.Abstractions
{
	[DebuggerDisplay("#:{Number}, H:{Horizon}, IH:{InferredHorizon} L:{Length}, IL:{InferredLength} W:{Weight}")]
	public class DeckActual
	{
		#region Private Fields

		private decimal? horizon;

		private decimal? inferredHorizon;

		private decimal? inferredLength;

		private decimal? length;

		#endregion Private Fields

		#region Public Properties

		public int Number { get; set; }
		public Guid? ProductId { get; set; }

		public Guid? VariantId { get; set; }

		public decimal? Weight { get; set; }

		public decimal? Length
		{
			get => this.length;
			// Mirrors the value into inferredLength, so InferredLength reads the direct length
			// whenever one is set; assigning null clears both.
			set
			{
				this.length = value;
				this.inferredLength = value;
			}
		}

		public decimal? InferredLength
		{
			get => this.inferredLength;
			set
			{
				// Throws while a direct length is held, which stops inferredLength from drifting
				// away from length.
				if (this.length.HasValue)
				{
					throw new ArgumentOutOfRangeException(nameof(value), "Only can set InferredLength if Length is not set.");
				}

				this.inferredLength = value;
			}
		}

		public decimal? Horizon
		{
			get => this.horizon;
			set
			{
				// Works like Length: the value is also written to inferredHorizon, and assigning
				// null clears both.
				this.horizon = value;
				this.inferredHorizon = value;
			}
		}

		public decimal? InferredHorizon
		{
			get => this.inferredHorizon;
			set
			{
				// Same guard as InferredLength: an inferred horizon is accepted only while no
				// direct horizon is held.
				if (this.horizon.HasValue)
				{
					throw new ArgumentOutOfRangeException(nameof(value), "Only can set InferredHorizon if Horizon is not set.");
				}

				this.inferredHorizon = value;
			}
		}

		public int? ItemCount { get; set; }

		public bool NotLoaded { get; set; }

		public bool LoadedNotMeasured { get; set; }

		/// <summary>
		/// Deck number 0 marks the backfill deck, the same rule DeckDesign and DeckMeasured use.
		/// </summary>
		public bool IsBackfill => this.Number == 0;

		#endregion Public Properties

		#region Public Methods

		public DeckActual DeepCopy()
		{
			// Assigns the backing fields directly rather than going through the setters. This
			// keeps an inferred value next to a null direct value and avoids the guard exception
			// that the inferred setters would throw.
			return new DeckActual
			{
				Number = this.Number,
				ProductId = this.ProductId,
				VariantId = this.VariantId,
				Weight = this.Weight,
				length = this.length,
				inferredLength = this.inferredLength,
				horizon = this.horizon,
				inferredHorizon = this.inferredHorizon,
				ItemCount = this.ItemCount,
				NotLoaded = this.NotLoaded,
				LoadedNotMeasured = this.LoadedNotMeasured
			};
		}

		#endregion Public Methods
	}
}
