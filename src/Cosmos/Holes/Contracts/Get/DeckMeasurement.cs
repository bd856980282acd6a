/*
 * One timestamped measurement of a single deck property, located by site, plan, hole and deck
 * number, along with the device and user that sent it. DeckMeasurementArray wraps a list of these.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;
    using System.Collections.Generic;
    using Cosmos.Contracts.Api.Swagger;

    public class DeckMeasurement
    {
        /// <summary>
        /// A string, unlike the Guid ids used elsewhere in these records.
        /// </summary>
        public string Id { get; set; }

        public Guid SiteId { get; set; }

        public Guid PlanId { get; set; }

        public Guid HoleId { get; set; }

        public string HoleName { get; set; }

        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }

        public int DeckNumber { get; set; }

        /// <summary>
        /// Selects which property Value holds. Value is kept as text, so how it is parsed depends
        /// on this.
        /// </summary>
        public DeckMeasurementProperty Property { get; set; }

        public string Value { get; set; }

        public DateTime TimeOccurred { get; set; }

        public DateTime TimeReceived { get; set; }

        public Guid DeviceId { get; set; }

        public string UserName { get; set; }

        public string DeviceName { get; set; }

        public string EquipmentName { get; set; }
    }

    public class DeckMeasurementArray
    {
        /// <summary>
        /// A new instance starts with an empty list rather than null.
        /// </summary>
        public List<DeckMeasurement> Measurements { get; set; } = new List<DeckMeasurement>();
    }
}
