using System;
namespace Cosmos.Holes.Contracts.Events
{
    /// <summary>
    /// EndDepth minus StartDepth normally matches Length, but this class does not enforce it.
    /// </summary>
    public class ObservationInterval
    {
        /// <summary>
        /// Might be used for other things beyond door key.
        /// </summary>
        public Guid Id { get; set; }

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

        /// <summary>
        /// Length measurements along the hole.
        /// </summary>
        public decimal Length { get; set; }
    }
}
