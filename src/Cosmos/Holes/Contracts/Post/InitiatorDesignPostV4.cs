/*
 * V4 initiator design, matching InitiatorDesignPost but without the initiator and booster variant
 * ids.
 */
using System;

namespace Cosmos.Holes.Contracts.Post
{
    public class InitiatorDesignPostV4
    {
        public Guid InitiatorProductId { get; set; }

        /// <summary>
        /// Non-nullable numbers such as this one read as 0 when omitted.
        /// </summary>
        public int EbsOffset { get; set; }

        public Guid? BoosterProductId { get; set; }

        public int BoosterCount { get; set; }

        public Guid? WirelessAssemblyId { get; set; }

        public decimal Depth { get; set; }

        public InitiatorPosition Position { get; set; }

        public decimal PercentageDepth { get; set; }
    }
}
