/*
 * Holds drilled geometry and timing for one hole; Length is the only non-nullable value, so every
 * other reading, including StartTime and EndTime, can be null.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleDrillActual
    {
		public Position Collar { get; set; }
        public decimal? Diameter { get; set; }
        public decimal Length { get; set; }
        public decimal? Angle { get; set; }
        public decimal? Bearing { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public decimal? AveragePenetrationRate { get; set; }
    }
}
