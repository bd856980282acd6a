/*
 * Batch of HoleCommentPost items; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class HoleCommentArrayPost
    {
        public List<HoleCommentPost> Comments { get; set; } = new List<HoleCommentPost>();
    }
}
