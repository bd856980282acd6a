/*
 * Turns a hole's comments into HoleCommentPost objects for posting. FromSPHole lazily yields only
 * the comments not yet synced, up to MAX_COMMENTS_PER_HOLE of them, and stamps each one with the
 * hole's CosmosGuid. FromSPComment maps a single comment and uses that comment's own HoleId.
 */
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi
{
    public static class HoleCommentPostDto
    {
        internal static IEnumerable<HoleCommentPost> FromSPHole(SPHole hole)
        {
            var count = 0;
            // The method is an iterator, so this filter and the CosmosGuid read run only when the
            // caller enumerates, and again on every enumeration.
            foreach (var comment in hole.HoleComments.AsReadOnlyCollection().Where(x => !x.SyncedWithCosmos))
            {
                yield return new HoleCommentPost
                {
                    Comment = comment.TrimmedComment,
                    HoleId = hole.CosmosGuid.Value,
                    Task = MultipleHoleComment.ToCosmosHoleCommentTask(comment.Task),
                    TimeOccurred = comment.TimeOccured
                };

                // The count is checked after the yield, so up to MAX_COMMENTS_PER_HOLE
                // comments are emitted; with a limit of 10, ten come out before the break.
                count++;
                if (count >= MultipleHoleComments.MAX_COMMENTS_PER_HOLE)
                    break;
            }
        }
        internal static HoleCommentPost FromSPComment(MultipleHoleComment comment)
        {
            return new HoleCommentPost
            {
                Comment = comment.TrimmedComment,
                HoleId = comment.HoleId,
                Task = MultipleHoleComment.ToCosmosHoleCommentTask(comment.Task),
                TimeOccurred = comment.TimeOccured
            };
        }
    }
}
