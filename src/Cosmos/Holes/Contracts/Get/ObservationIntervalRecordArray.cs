/*
 * Wraps ObservationIntervalRecord entries; Records starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class ObservationIntervalRecordArray
    {
        public List<ObservationIntervalRecord> Records { get; set; } = new List<ObservationIntervalRecord>();
    }
}
