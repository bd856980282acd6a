/*
 * Event recording one saved measurement of a hole property, with the value kept as text, plus the
 * site, plan and hole, the reporting device and user, and timing.
 */
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class HoleMeasurementSaved
    {
        /// <summary>
        /// Id is a string, while OriginalEventId is a separate Guid.
        /// </summary>
        public string Id { get; set; }
        public Guid OriginalEventId { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public Guid HoleId { get; set; }
        public string HoleName { get; set; }
        public string RingName { get; set; }
        public HoleMeasurementProperty Property { get; set; }
        /// <summary>
        /// Value holds every property as text, so readers convert it according to Property.
        /// </summary>
        public string Value { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
