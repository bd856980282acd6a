/*
 * Holds one deck's field measurements with nullable values, so anything not measured stays empty.
 * Unlike DeckActual, it keeps a single horizon and length with no inferred copies.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
	public class DeckMeasured
	{
		#region Public Properties

		public int Number { get; set; }

		public Guid? ProductId { get; set; }
		public Guid? VariantId { get; set; }

		public decimal? Weight { get; set; }

		public decimal? Length { get; set; }

		public decimal? Horizon { get; set; }

		public int? ItemCount { get; set; }

		public bool NotLoaded { get; set; }

		/// <summary>
		/// A length, not a flag like DeckActual.LoadedNotMeasured, so it can record how far a
		/// loaded but unmeasured deck extends.
		/// </summary>
		public decimal? LoadedNotMeasuredLength { get; set; }

		public bool IsBackfill => this.Number == 0;

		#endregion Public Properties

		#region Public Methods

		public DeckMeasured DeepCopy()
		{
			// Copies every settable property one to one.
			return new DeckMeasured
			{
				Number = this.Number,
				ProductId = this.ProductId,
				VariantId = this.VariantId,
				Weight = this.Weight,
				Length = this.Length,
				Horizon = this.Horizon,
				ItemCount = this.ItemCount,
				NotLoaded = this.NotLoaded,
				LoadedNotMeasuredLength = this.LoadedNotMeasuredLength
			};
		}

		#endregion Public Methods
	}
}
