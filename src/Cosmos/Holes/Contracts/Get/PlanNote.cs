/*
 * Records one note on a plan with its text, a deleted flag, user and device details, and the times
 * it occurred and was received.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanNote
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public string Note { get; set; }
        public bool IsDeleted { get; set; }
        public string UserName { get; set; }
        public Guid DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
    }
}
