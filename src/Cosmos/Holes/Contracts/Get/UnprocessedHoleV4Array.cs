/*
 * Wraps a list of V4 holes with a HoleCount and a MaxLastEventNumber, in the same shape as
 * UnprocessedHoleArray.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class UnprocessedHoleV4Array
    {
        /// <summary>
        /// Holes is a public field, not a property, and it starts as an empty list.
        /// </summary>
        public List<UnprocessedHoleV4> Holes = new List<UnprocessedHoleV4>();
        public int HoleCount { get; set; }
        public long MaxLastEventNumber { get; set; }
    }
}
