/*
 * Describes one designed deck: its product and variant, length, weight, item count, a variable
 * flag, an optional ungassed horizon and length, and a loading factor, along with a copy method
 * that carries over every settable value.
 */
using System;
using System.Diagnostics;

namespace Cosmos.HoleLogic.Abstractions
{
	[DebuggerDisplay("#:{Number}, P:{ProductId}, V:{VariantId}, L:{Length}, W:{Weight}, Var:{IsVariable}, IC:{ItemCount}, LF:{LoadingFactor}")]
	public class DeckDesign
	{
		public int Number { get; set; }

		public Guid ProductId { get; set; }
		public Guid? VariantId { get; set; }

		public decimal Weight { get; set; }

		public decimal Length { get; set; }

		public int ItemCount { get; set; }

		public bool IsVariable { get; set; }

		public bool IsBackfill => this.Number == 0;

		/// <summary>
		/// A new deck starts with a factor of 1 rather than 0.
		/// </summary>
		public decimal LoadingFactor { get; set; } = decimal.One;

		public decimal? UngassedHorizon { get; set; }

		public decimal? UngassedLength { get; set; }

		public DeckDesign DeepCopy()
		{
			return new DeckDesign()
			{
				Number = this.Number,
				ProductId = this.ProductId,
				VariantId = this.VariantId,
				Weight = this.Weight,
				Length = this.Length,
				ItemCount = this.ItemCount,
				IsVariable = this.IsVariable,
				UngassedHorizon = this.UngassedHorizon,
				UngassedLength = this.UngassedLength,
				LoadingFactor = this.LoadingFactor
			};
		}
	}
}
