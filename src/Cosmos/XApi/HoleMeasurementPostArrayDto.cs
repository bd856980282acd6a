/*
 * Builds the measurement payload for a blast. GetMeasurementData gathers measurements from each
 * SPHole that passes HolePostDto.IsValidToSend, drops nulls and anything 30 days old or older, and
 * orders the rest oldest first. FromBlast materialises that query into a HoleMeasurementPostArray,
 * while FromMeasurements wraps a sequence that is already built.
 */
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCommon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi
{
    public static class HoleMeasurementPostArrayDto
    {
        public static HoleMeasurementPostArray FromBlast(SPBlast blast)
        {
            var result = new HoleMeasurementPostArray();

            result.Measurements = GetMeasurementData(blast)
                .ToList();

            return result;
        }

        public static HoleMeasurementPostArray FromMeasurements(IEnumerable<HoleMeasurementPost> measurements)
        {
            var result = new HoleMeasurementPostArray();

            result.Measurements = measurements
                .ToList();

            return result;
        }

        public static IEnumerable<HoleMeasurementPost> GetMeasurementData(SPBlast blast)
        {
            return blast.Holes().OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .SelectMany(x => HoleMeasurementPostDto.FromSPHole(x))
                .Where(x => x != null && x.TimeOccurred > DateTime.UtcNow.AddDays(-30))
                .OrderBy(x => x.TimeOccurred);
        }
    }
}
