/*
 * Records one measurement event on a hole: which HoleMeasurementProperty it concerns, its value,
 * when it occurred and was received, and the device and user behind it.
 */
using System;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleMeasurement
    {
        /// <summary>
        /// Id is a string here, while the related ids are Guids; Value is likewise a string
        /// whatever the Property.
        /// </summary>
        public string Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public Guid HoleId { get; set; }
        public string HoleName { get; set; }
        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }
        public HoleMeasurementProperty Property { get; set; }
        public string Value { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
