/*
 * Builds a PlanNotePost from either a CosmosPlanNote or plain text. Only the note text is carried
 * over, so the ids, times, device and user fields of a CosmosPlanNote are dropped.
 */
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCommon.Cosmos.XApi;

namespace Cosmos.XApi
{
    public static class PlanNotePostDto
    {
        public static PlanNotePost PostFromShotplus(CosmosPlanNote planNote)
        {
            var retVal = new PlanNotePost()
            {
                Note = planNote.Note,
            };
            return retVal;
        }

        public static PlanNotePost PostFromShotplus(string planNote)
        {
            var retVal = new PlanNotePost()
            {
                Note = planNote,
            };
            return retVal;
        }
    }
}
