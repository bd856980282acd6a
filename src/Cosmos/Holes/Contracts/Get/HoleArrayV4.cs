/*
 * Wraps HoleV4 items in a public field that starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleArrayV4
    {
        public List<HoleV4> Holes = new List<HoleV4>();
    }
}
