/*
 * Records one loading mismatch: the dip order and deck index it belongs to, a message, and a
 * timestamp that may be null. The parameterless constructor leaves all four at their defaults.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>A loading measurement of a hole that did not match its design.</summary>
    public class RPTLoadingError
    {
        public int DipOrder { get; set; }
        public int DeckIndex { get; set; }
        public string Message { get; set; }
        public DateTime? Timestamp { get; set; }

        public RPTLoadingError()
        {
        }

        public RPTLoadingError(int dipOrder, int deckIndex, string message, DateTime? timestamp)
        {
            DipOrder = dipOrder;
            DeckIndex = deckIndex;
            Message = message;
            Timestamp = timestamp;
        }
    }
}
