/*
 * Records one accessory placement event on a plan: the PlanAccessoryId it affects, the product,
 * variant and quantity, and the timing, user and device details.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanAccessoryPlacement
    {
        /// <summary>
        /// Id belongs to the placement record itself and is kept separate from PlanAccessoryId.
        /// </summary>
        public Guid Id { get; set; }
        public Guid PlanAccessoryId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public Guid ProductId { get; set; }
        public Guid? VariantId { get; set; }
        public int Quantity { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
