/*
 * Defines one KPI's display settings together with its current value: units, a Min-to-Max range,
 * decimal places, up to four optional interval endpoints and a palette name.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class Kpi
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Units { get; set; }
        public decimal Min { get; set; }
        public decimal Max { get; set; }
        public int DecimalPlaces { get; set; }
        public decimal? IntervalEndpoint1 { get; set; }
        public decimal? IntervalEndpoint2 { get; set; }
        public decimal? IntervalEndpoint3 { get; set; }
        public decimal? IntervalEndpoint4 { get; set; }
        public string Palette { get; set; }

        /// <summary>
        /// Value is not checked against Min or Max, so a value outside that range passes through as
        /// it is.
        /// </summary>
        public decimal Value { get; set; }
    }
}
