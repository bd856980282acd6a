/*
 * Marks one observed depth range in a hole by its type, with StartDepth and EndDepth as
 * non-nullable decimals.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class MeasuredObservationInterval
    {
        public Guid Id { get; set; }
        public ObservationIntervalType IntervalType { get; set; }
        public decimal StartDepth { get; set; }
        public decimal EndDepth { get; set; }
    }
}
