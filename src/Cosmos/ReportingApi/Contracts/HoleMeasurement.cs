/*
 * Holds one property reading as text, with user, equipment and device, plus both occurrence and
 * receipt times. DeckNumber is nullable, and IsLatest is a flag carried by each entry.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleMeasurement
    {
        public int? DeckNumber { get; set; }
        public string Property { get; set; }
        public string Value { get; set; }
        public string User { get; set; }
        public string Equipment { get; set; }
        public string Device { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
        public bool IsLatest { get; set; }
    }
}
