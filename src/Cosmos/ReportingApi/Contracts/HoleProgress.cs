/*
 * Holds one hole's progress as plain settable properties with no logic: a Guid, name and ring
 * text, independent boolean stage flags, and decimal lengths and weights. Nothing ties the flags
 * together, so any mix of them can be set at once.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleProgress
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Ring { get; set; }
        public bool NotDrilled { get; set; }
        public bool Abandoned { get; set; }
        public bool DrillingDesigned { get; set; }
        /// <summary>
        /// Both lengths are non-nullable decimals, so a length that was never set reads as 0, not
        /// null.
        /// </summary>
        public decimal DesignLength { get; set; }
        public decimal ActualLength { get; set; }
        public bool Drilled { get; set; }
        public bool Measured { get; set; }
        public bool PartiallyLoaded { get; set; }
        public bool Loaded { get; set; }
        public decimal ActualWeight { get; set; }
        public decimal WeightToLoad { get; set; }
        public bool Stemmed { get; set; }
        public bool Reused { get; set; }
    }
}
