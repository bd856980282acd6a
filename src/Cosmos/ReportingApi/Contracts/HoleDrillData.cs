/*
 * Holds one drill record for a hole: geometry, redrill link, drill and operator, and timing. Every
 * measurement and time is nullable, and DrillDataId may be null even though the hole Id is
 * required.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleDrillData
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid? DrillDataId { get; set; }
        public string DrillDataType { get; set; }
        public string RingName { get; set; }
        public decimal? Diameter { get; set; }
        public decimal? Length { get; set; }
        public decimal? Angle { get; set; }
        public decimal? Bearing { get; set; }
        public decimal? X { get; set; }
        public decimal? Y { get; set; }
        public decimal? Z { get; set; }
        public Guid? RedrillOfHoleId { get; set; }
        public string RedrillOfHoleName { get; set; }
        public string RedrillOfRingName { get; set; }
        public string DrillName { get; set; }
        public string DrillOperator { get; set; }
        /// <summary>
        /// TimeOccurred and TimeReceived are kept separately, so the two can differ for one record.
        /// </summary>
        public DateTime? TimeOccurred { get; set; }
        public DateTime? TimeReceived { get; set; }
        public decimal? AveragePenetrationRate { get; set; }
        /// <summary>
        /// Start and end times are independently nullable.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }
}
