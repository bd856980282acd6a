/*
 * Describes one designed initiator: its product and variant, an optional booster product with a
 * count, an optional wireless assembly, an EBS offset, and where it sits as a depth, a position
 * and a percentage depth.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
	public class InitiatorDesign
	{
		public int Number { get; set; }

		/// <summary>
		/// ChargeNumber and DeckNumber are both nullable, so an initiator may point to a charge, a
		/// deck, both or neither.
		/// </summary>
		public int? ChargeNumber { get; set; }

		public int? DeckNumber { get; set; }

		public Guid InitiatorProductId { get; set; }

		public Guid InitiatorVariantId { get; set; }

		public int EbsOffset { get; set; }

		public Guid? BoosterProductId { get; set; }

		public Guid? BoosterVariantId { get; set; }

		public int BoosterCount { get; set; }

		public Guid? WirelessAssemblyId { get; set; }

		public decimal Depth { get; set; }

		public InitiatorPosition Position { get; set; }

		public decimal PercentageDepth { get; set; }

		public InitiatorDesign DeepCopy()
		{
			// Copies all thirteen properties one by one.
			return new InitiatorDesign()
			{
				Number = this.Number,
				ChargeNumber = this.ChargeNumber,
				DeckNumber = this.DeckNumber,
				InitiatorProductId = this.InitiatorProductId,
				InitiatorVariantId = this.InitiatorVariantId,
				EbsOffset = this.EbsOffset,
				BoosterProductId = this.BoosterProductId,
				BoosterVariantId = this.BoosterVariantId,
				BoosterCount = this.BoosterCount,
				WirelessAssemblyId = this.WirelessAssemblyId,
				Depth = this.Depth,
				Position = this.Position,
				PercentageDepth = this.PercentageDepth
			};
		}
	}
}
