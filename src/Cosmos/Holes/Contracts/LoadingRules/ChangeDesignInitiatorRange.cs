/*
 * Data for the ChangeInitiatorDesign hole action. Each range holds a charge number, start and end
 * lengths, and the initiators for that range. Each initiator has a product, delays, EbsOffset, a
 * booster, a wireless assembly, a position and a percentage depth. The V4 forms drop
 * BoosterVariantId and use the V4 initiator type.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    using System;
    using Cosmos.Contracts.Api.Swagger;
    using Cosmos.Holes.Contracts.Get;

    public class ChangeDesignInitiator
    {
        public int Number { get; set; }

        public Guid InitiatorProductId { get; set; }

        /// <summary>
        /// The delays and EbsOffset are plain ints, so they read 0 when omitted.
        /// </summary>
        public int InitiatorDelay { get; set; }

        public int InitiatorSurfaceDelay { get; set; }

        public int EbsOffset { get; set; }

        public Guid? BoosterProductId { get; set; }

        public Guid? BoosterVariantId { get; set; }

        public int BoosterCount { get; set; }

        public Guid? WirelessAssemblyId { get; set; }

        /// <summary>
        /// InitiatorPosition comes from Cosmos.Holes.Contracts.Get, hence that using directive.
        /// </summary>
        public InitiatorPosition Position { get; set; }

        public decimal PercentageDepth { get; set; }
    }

    public class ChangeDesignInitiatorV4
    {
        public int Number { get; set; }

        public Guid InitiatorProductId { get; set; }

        public int InitiatorDelay { get; set; }

        public int InitiatorSurfaceDelay { get; set; }

        public int EbsOffset { get; set; }

        public Guid? BoosterProductId { get; set; }

        public int BoosterCount { get; set; }

        public Guid? WirelessAssemblyId { get; set; }

        public InitiatorPosition Position { get; set; }

        public decimal PercentageDepth { get; set; }
    }

    public class ChangeDesignInitiatorRange
    {
        public int ChargeNumber { get; set; }

        public decimal StartLength { get; set; }

        public decimal EndLength { get; set; }

        /// <summary>
        /// Null unless set; as an array, its size is fixed once assigned.
        /// </summary>
        public ChangeDesignInitiator[] Initiators { get; set; }
    }

    public class ChangeDesignInitiatorRangeV4
    {
        public int ChargeNumber { get; set; }

        public decimal StartLength { get; set; }

        public decimal EndLength { get; set; }

        /// <summary>
        /// Uses the V4 initiator, which has no BoosterVariantId.
        /// </summary>
        public ChangeDesignInitiatorV4[] Initiators { get; set; }
    }
}
