using System;

namespace Cosmos.Holes.Contracts.Events
{
    /// <summary>
    /// Plan-level placement with a quantity rather than a depth, since it is not tied to a hole.
    /// </summary>
    public class PlanAccessoryPlacementSaved
    {
        // Common with Plan And Hole level accessories
        public Guid Id { get; set; }
        public Guid PlanAccessoryId { get; set; }
        public bool IsDeleted { get; set; }

        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }

        /// <summary>
        /// Accessory product.
        /// </summary>
        public Guid ProductId { get; set; }
        /// <summary>
        /// Variant of said product.
        /// </summary>
        public Guid? VariantId { get; set; }
        /// <summary>
        /// The quantity.
        /// </summary>
        public int Quantity { get; set; }

        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived {get; set; }

        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
