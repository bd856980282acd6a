/*
 * A new comment on a named file within a plan.
 */
using System;

namespace Cosmos.Files.Contracts.Post
{
    public class FileCommentPost
    {
        public Guid PlanId { get; set; }
        public string FileName { get; set; }
        public string Comment { get; set; }
    }
}
