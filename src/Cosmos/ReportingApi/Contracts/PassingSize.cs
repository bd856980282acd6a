/*
 * Mirrors PassingPercent, but is keyed by a FragmentationConfigType and optional GreaterThan and
 * LessThan limits, with the same four bounds and default flag. None of these values are checked
 * against each other.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PassingSize
    {
        public Guid Id { get; set; }
        public FragmentationConfigType Type { get; set; }
        public decimal? GreaterThan { get; set; }
        public decimal? LessThan { get; set; }
        public decimal Minimum { get; set; }
        public decimal Low { get; set; }
        public decimal High { get; set; }
        public decimal Maximum { get; set; }
        public bool IsDefault { get; set; }
    }
}
