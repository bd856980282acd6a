/*
 * Wraps HoleListItem entries in a property that starts as an empty list.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleList
    {
        public List<HoleListItem> Holes { get; set; } = new List<HoleListItem>();
    }
}
