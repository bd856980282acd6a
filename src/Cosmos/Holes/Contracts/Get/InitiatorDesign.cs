/*
 * Describes one designed initiator in a hole, with product and variant ids, booster details, and
 * placement given by Depth, PercentageDepth and an InitiatorPosition.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class InitiatorDesign
    {
        public int Number { get; set; }
        public Guid InitiatorProductId { get; set; }
        public Guid InitiatorVariantId { get; set; }
        public int EbsOffset { get; set; }
        /// <summary>
        /// Booster ids are nullable, while BoosterCount is a plain int that defaults to 0.
        /// </summary>
        public Guid? BoosterProductId { get; set; }
        public Guid? BoosterVariantId { get; set; }
        public int BoosterCount { get; set; }
        public Guid? WirelessAssemblyId { get; set; }
        public decimal Depth { get; set; }
        public InitiatorPosition Position { get; set; }
        public decimal PercentageDepth { get; set; }
    }
}
