/*
 * Batch of measurements; the list has no default and is null if omitted.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class HoleMeasurementPostArray
    {
        public List<HoleMeasurementPost> Measurements { get; set; }
    }
}
