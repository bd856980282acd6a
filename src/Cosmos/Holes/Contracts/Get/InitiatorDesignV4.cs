/*
 * Same initiator fields as InitiatorDesign without InitiatorVariantId and BoosterVariantId; it is
 * the element type of HoleV4's DesignInitiators and AdjustedDesignInitiators.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class InitiatorDesignV4
    {
        public int Number { get; set; }
        public Guid InitiatorProductId { get; set; }
        public int EbsOffset { get; set; }
        public Guid? BoosterProductId { get; set; }
        public int BoosterCount { get; set; }
        public Guid? WirelessAssemblyId { get; set; }
        public decimal Depth { get; set; }
        public InitiatorPosition Position { get; set; }
        public decimal PercentageDepth { get; set; }
    }
}
