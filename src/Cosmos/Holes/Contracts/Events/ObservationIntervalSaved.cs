using System;

namespace Cosmos.Holes.Contracts.Events
{
    /// <summary>
    /// Represents Observation Interval event (saved version is a record in DB).
    /// </summary>
    public class ObservationIntervalSaved
    {
        #region Common with Plan And Hole level accessories
        /// <summary>
        /// Might be used for other things beyond door key.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Id identifies the event, while ObservationIntervalId identifies the interval across
        /// saves.
        /// </summary>
        public Guid ObservationIntervalId { get; set; }
        public bool IsDeleted { get; set; }

        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }

        public Guid HoleId { get;  set;}
        public string HoleName { get;  set;}
        public string RingName { get; set; }

        /// <summary>
        /// WARNING: DO NOT REORDER. There is a mapping on API side.
        /// </summary>
        public ObservationIntervalType IntervalType { get; set; }
        /// <summary>
        /// This is a hole depth in meters.
        /// </summary>
        public decimal StartDepth { get; set; }
        /// <summary>
        /// This is a hole depth in meters.
        /// </summary>
        public decimal EndDepth { get; set; }

        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived {get; set; }

        #endregion Common with Plan And Hole level accessories

        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
    }
}
