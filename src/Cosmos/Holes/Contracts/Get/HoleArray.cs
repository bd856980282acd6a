/*
 * Wraps a list of Hole; Holes is a public field that starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleArray
    {
        public List<Hole> Holes = new List<Hole>();
    }
}
