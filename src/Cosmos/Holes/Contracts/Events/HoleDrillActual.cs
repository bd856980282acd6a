/*
 * Holds drilling results for a hole: collar, length, optional diameter, angle and bearing, start
 * and end times, and penetration rate.
 */
using Position = Cosmos.Holes.Contracts.Get.Position;
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class HoleDrillActual
    {
        public Position Collar { get; set; }
        public decimal? Diameter { get; set; }
        /// <summary>
        /// Length is the only required measurement; the others are nullable and may be unknown.
        /// </summary>
        public decimal Length { get; set; }
        public decimal? Angle { get; set; }
        public decimal? Bearing { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public decimal? AveragePenetrationRate { get; set; }   // in meters per second
    }
}
