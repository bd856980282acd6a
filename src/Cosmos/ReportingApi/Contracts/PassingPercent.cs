/*
 * Configures one percent value with four decimal bounds, Minimum, Low, High and Maximum, and a
 * default flag. Nothing here enforces the order of the bounds.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PassingPercent
    {
        public Guid Id { get; set; }
        public decimal Percent { get; set; }
        public decimal Minimum { get; set; }
        public decimal Low { get; set; }
        public decimal High { get; set; }
        public decimal Maximum { get; set; }
        public bool IsDefault { get; set; }
    }
}
