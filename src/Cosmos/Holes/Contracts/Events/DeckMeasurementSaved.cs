/*
 * Event recording one saved measurement of a single deck property, naming the site, plan, hole and
 * deck, the reporting device and user, and when the measurement occurred and was received.
 */
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class DeckMeasurementSaved
    {
        public string Id { get; set; }
        public Guid OriginalEventId { get; set; }
        public Guid PlanId { get; set; }
        public Guid SiteId { get; set; }
        public Guid HoleId { get; set; }
        public string HoleName { get; set; }
        public string RingName { get; set; }
        /// <summary>
        /// DeckNumber is unsigned, so it cannot carry a negative deck number.
        /// </summary>
        public uint DeckNumber { get; set; }
        public DeckMeasurementProperty Property { get; set; }
        /// <summary>
        /// Value is text for every Property, so readers must convert it according to the property
        /// named.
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
