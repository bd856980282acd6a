/*
 * Records one observation-interval event: the interval's type and depth range, plus hole, plan,
 * site, device, user and timing context.
 */
using System;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class ObservationIntervalRecord
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Id and ObservationIntervalId are separate Guids, so the record's own id is distinct from
        /// the interval id it carries.
        /// </summary>
        public Guid ObservationIntervalId { get; set; }
        public bool IsDeleted { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public Guid HoleId { get; set; }
        public string HoleName { get; set; }
        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }
        public ObservationIntervalType IntervalType { get; set; }
        public decimal StartDepth { get; set; }
        public decimal EndDepth { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
