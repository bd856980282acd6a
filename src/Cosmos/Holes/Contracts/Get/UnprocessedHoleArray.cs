/*
 * Wraps a list of holes with a HoleCount and a MaxLastEventNumber.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class UnprocessedHoleArray
    {
        /// <summary>
        /// Holes is a public field, not a property, and it starts as an empty list.
        /// </summary>
        public List<UnprocessedHole> Holes = new List<UnprocessedHole>();
        public int HoleCount { get; set; }
        public long MaxLastEventNumber { get; set; }
    }
}
