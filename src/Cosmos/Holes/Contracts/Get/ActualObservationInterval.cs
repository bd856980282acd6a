/*
 * Holds one observed depth interval of a hole, typed by ObservationIntervalType, as a plain
 * data-transfer object.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;

    public class ActualObservationInterval
    {
        public Guid Id { get; set; }

        public ObservationIntervalType IntervalType { get; set; }

        public decimal StartDepth { get; set; }

        public decimal EndDepth { get; set; }

        /// <summary>
        /// Stored on its own, so nothing here keeps it equal to EndDepth minus StartDepth.
        /// </summary>
        public decimal Length { get; set; }
    }
}
