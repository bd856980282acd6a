/*
 * Describes one designed initiator in a hole: the initiator product and variant, an optional
 * booster and wireless assembly, and its depth, position and percentage depth.
 */
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class InitiatorDesign
    {
        public int Number { get; set; }
        public Guid InitiatorProductId { get; set; }
        /// <summary>
        /// InitiatorVariantId is required, while the booster's product and variant are nullable.
        /// </summary>
        public Guid InitiatorVariantId { get; set; }
        public int EbsOffset { get; set; }
        public Guid? BoosterProductId { get; set; }
        public Guid? BoosterVariantId { get; set; }
        /// <summary>
        /// BoosterCount is a plain int, so it reads 0 when not set.
        /// </summary>
        public int BoosterCount { get; set; }
        public Guid? WirelessAssemblyId { get; set; }
        public decimal Depth { get; set; }
        public InitiatorPosition Position { get; set; }
        public decimal PercentageDepth { get; set; }
    }
}
