/*
 * One comment for a hole by id, with an optional task and a timestamp.
 */
using System;

namespace Cosmos.Holes.Contracts.Post
{
    public class HoleCommentPost
    {
        public Guid HoleId { get; set; }
        public string Comment { get; set; }
        public HoleCommentTask? Task { get; set; }
        public DateTime TimeOccurred { get; set; }
    }
}
