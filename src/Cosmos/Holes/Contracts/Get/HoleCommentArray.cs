/*
 * Wraps HoleComment entries; Comments starts as an empty list rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleCommentArray
    {
        public List<HoleComment> Comments { get; set; } = new List<HoleComment>();
    }
}
