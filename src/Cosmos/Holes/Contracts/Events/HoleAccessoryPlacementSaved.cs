using System;

namespace Cosmos.Holes.Contracts.Events
{
    /// <summary>
    /// Event that places or removes one accessory on a hole, with IsDeleted marking the removal.
    /// </summary>
    public class HoleAccessoryPlacementSaved
    {
        // Common with Plan And Hole level accessories
        public Guid Id { get; set; }
        /// <summary>
        /// Accessory product.
        /// </summary>
        public Guid ProductId { get; set; }
        /// <summary>
        /// Variant of said product.
        /// </summary>
        public Guid? VariantId { get; set; }

        public bool IsDeleted { get; set; }

        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }

        /// <summary>
        /// Id identifies the event, while HoleAccessoryId identifies the accessory across
        /// successive saves.
        /// </summary>
        public Guid HoleAccessoryId { get; set; }
        public Guid HoleId { get;  set;}
        public string HoleName { get;  set;}
        public string RingName { get; set; }

        /// <summary>
        /// Depth (current/actual) in meters. Null means bottom of hole.
        /// </summary>
        public decimal? Depth { get; set; }
        /// <summary>
        /// If depth is null then assume the depth was this.
        /// </summary>
        public decimal? AssumedDepth { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived {get; set; }

        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
