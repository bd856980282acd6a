/*
 * Plain data describing initiators to place in a hole and the charge length spans they belong to.
 * DeepCopy methods let an action be duplicated without sharing mutable objects.
 */
using Cosmos.HoleLogic.Abstractions;
using System;
using System.Linq;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
	public class ChangeDesignInitiator
	{
		public int Number { get; set; }
		public Guid InitiatorProductId { get; set; }
		public int InitiatorDelay { get; set; }
		public int InitiatorSurfaceDelay { get; set; }

		public int EbsOffset { get; set; }

		public Guid? BoosterProductId { get; set; }
		public Guid? BoosterVariantId { get; set; }
		public int BoosterCount { get; set; }

		public Guid? WirelessAssemblyId { get; set; }

		public InitiatorPosition Position { get; set; }
		public decimal PercentageDepth { get; set; }

		public ChangeDesignInitiator DeepCopy()
		{
			return new ChangeDesignInitiator()
			{
				Number = this.Number,
				InitiatorProductId = this.InitiatorProductId,
				InitiatorDelay = this.InitiatorDelay,
				InitiatorSurfaceDelay = this.InitiatorSurfaceDelay,
				EbsOffset = this.EbsOffset,
				BoosterProductId = this.BoosterProductId,
				BoosterVariantId = this.BoosterVariantId,
				BoosterCount = this.BoosterCount,
				WirelessAssemblyId = this.WirelessAssemblyId,
				Position = this.Position,
				PercentageDepth = this.PercentageDepth,
			};
		}
	}


	/// <summary>
	/// Groups the initiators for one charge, identified by ChargeNumber, over the span from
	/// StartLength to EndLength.
	/// </summary>
	public class ChangeDesignInitiatorRange
	{
		public int ChargeNumber { get; set; }
		public decimal StartLength { get; set; }
		public decimal EndLength { get; set; }
		public ChangeDesignInitiator[] Initiators { get; set; }
		public ChangeDesignInitiatorRange DeepCopy()
		{
			return new ChangeDesignInitiatorRange()
			{
				ChargeNumber = this.ChargeNumber,
				StartLength = this.StartLength,
				EndLength = this.EndLength,
				Initiators = this.Initiators?.Select(x => x.DeepCopy()).ToArray(),
			};
		}
	}
}
