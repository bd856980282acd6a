/*
 * Result listing ids of holes with excessive comments, empty by default.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class HoleCommentsSaved
    {
        public List<Guid> HolesWithExcessiveComments { get; set; } = new List<Guid>();
    }
}
