/*
 * Event describing drilling data saved for one hole: the length, optional diameter, bearing and
 * angle, drill and operator, collar position, timing and penetration rate, and for a redrill the
 * other hole's id, name and ring.
 */
using Position = Cosmos.Holes.Contracts.Get.Position;
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class DrillDataSaved
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public Guid HoleId { get;  set;}
        public string HoleName { get;  set;}
        public string RingName { get; set; }
        public DrillDataType Type { get; set; }
        /// <summary>
        /// Length is required, while diameter, bearing and angle are nullable, so a record can
        /// carry a length with no direction data.
        /// </summary>
        public decimal Length { get; set; }
        public decimal? Diameter { get; set; }
        public decimal ?Bearing { get; set; }
        public decimal? Angle { get; set; }
        public string DrillName { get; set; }
        public string DrillOperator { get; set; }
        /// <summary>
        /// RedrillOfHoleId is nullable, and the name and ring strings beside it identify the same
        /// other hole by name.
        /// </summary>
        public Guid? RedrillOfHoleId { get; set; }
        public string RedrillOfHoleName { get; set; }
        public string RedrillOfRingName { get; set; }
        public Position Collar {get;set;}
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived {get; set; }
        /// <summary>
        /// StartTime and EndTime are nullable on their own, so one may be known without the other.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public decimal? AveragePenetrationRate { get; set; }
    }
}
