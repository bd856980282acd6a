using Cosmos.Holes.Contracts.Post;
using Cosmos.PlanMetadata.Contracts;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using System.Collections.Generic;
using System.Linq;



namespace Cosmos.XApi
{
    public static class HoleCommentPostArrayDto
    {
        /// <summary>
        /// Creates a <see cref="HoleCommentArrayPost"/> instance from a <see cref="SPBlast"/> instance
        /// </summary>
        /// <param name="blast"></param>
        public static HoleCommentArrayPost FromBlast(SPBlast blast)
        {
            var array = new HoleCommentArrayPost();

            // The comments are materialised here so the post holds a fixed list.
            array.Comments = GetCommentData(blast).ToList();

            return array;
        }

        /// <summary>
        /// Creates a new <see cref="HoleCommentArrayPost"/> instance from a list of <see cref="HoleCommentPost"/> instances
        /// </summary>
        /// <param name="comments"></param>
        public static HoleCommentArrayPost FromComments(IEnumerable<HoleCommentPost> comments)
        {
            var array = new HoleCommentArrayPost();

            array.Comments = comments.ToList();

            return array;
        }

        /// <summary>
        /// Prepares a list of comments from a <see cref="SPBlast"/> instance
        /// </summary>
        /// <param name="blast"></param>
        /// <returns>The <see cref="HoleCommentPost"/> instances for all holes linked to Cosmos</returns>
        public static IEnumerable<HoleCommentPost> GetCommentData(SPBlast blast)
        {
            // Fetch the hole comments that need to be sent to Cosmos
            return blast.Holes().OfType<SPHole>().Where(x => x.CosmosGuid != null).SelectMany(x => HoleCommentPostDto.FromSPHole(x));
        }

        /// <summary>
        /// Fetch the hole comments that need to be sent to Cosmos
        /// </summary>
        /// <param name="blast"></param>
        /// <returns>List of comments with <see cref="MultipleHoleComment"/></returns>
        public static IEnumerable<MultipleHoleComment> GetCommentDataToSend(SPBlast blast)
        {
            // Only comments not yet marked SyncedWithCosmos are returned; marking them synced
            // after sending is the caller's job.
            return blast.Holes().OfType<SPHole>().Where(x => x.CosmosGuid != null)?.SelectMany(x => x.HoleComments.AsReadOnlyCollection()).Where(x => !x.SyncedWithCosmos);
        }
    }
}
