/*
 * Design of one initiator: initiator product and variant, offset, optional booster product and
 * variant with a count, optional wireless assembly, and placement as depth, position and
 * percentage depth.
 */
using System;

namespace Cosmos.Holes.Contracts.Post
{
    public class InitiatorDesignPost
    {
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
    }
}
